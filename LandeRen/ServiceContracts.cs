using System;
using System.ServiceModel;
using CyberLock.LandeRenService;

namespace CyberLock.DriverCommService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DriverCommService.IDriverCommunicationService", CallbackContract=typeof(IDriverCommunicationServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDriverCommunicationService
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction="http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        bool Connect(int threads);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction="http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        System.Threading.Tasks.Task<bool> ConnectAsync(int threads);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        void CompleteProcess(ulong ctxId, bool allow);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        System.Threading.Tasks.Task CompleteProcessAsync(ulong ctxId, bool allow);

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/Disconnect")]
        void Disconnect();

        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/Disconnect")]
        System.Threading.Tasks.Task DisconnectAsync();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDriverCommunicationServiceCallback
    {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDriverCommunicationService/OnProcessCreation")]
        void OnProcessCreation(ProcessCreationCtx context);
    }
}

namespace CyberLock.CyberLockService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CyberLockService.ICyberLock")]
    public interface ICyberLock
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/UserExited", ReplyAction="http://tempuri.org/ICyberLock/UserExitedResponse")]
        void UserExited(bool Exited);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/UserExited", ReplyAction="http://tempuri.org/ICyberLock/UserExitedResponse")]
        System.Threading.Tasks.Task UserExitedAsync(bool Exited);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/AllowUSBAccess", ReplyAction="http://tempuri.org/ICyberLock/AllowUSBAccessResponse")]
        bool AllowUSBAccess(bool bAllowAccess);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/AllowUSBAccess", ReplyAction="http://tempuri.org/ICyberLock/AllowUSBAccessResponse")]
        System.Threading.Tasks.Task<bool> AllowUSBAccessAsync(bool bAllowAccess);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/TakeSnapshot", ReplyAction="http://tempuri.org/ICyberLock/TakeSnapshotResponse")]
        void TakeSnapshot(bool OfflineMode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/TakeSnapshot", ReplyAction="http://tempuri.org/ICyberLock/TakeSnapshotResponse")]
        System.Threading.Tasks.Task TakeSnapshotAsync(bool OfflineMode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CleanupWhitelist", ReplyAction="http://tempuri.org/ICyberLock/CleanupWhitelistResponse")]
        void CleanupWhitelist();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CleanupWhitelist", ReplyAction="http://tempuri.org/ICyberLock/CleanupWhitelistResponse")]
        System.Threading.Tasks.Task CleanupWhitelistAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/QuarantineFile", ReplyAction="http://tempuri.org/ICyberLock/QuarantineFileResponse")]
        void QuarantineFile(string Source, string Destination);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/QuarantineFile", ReplyAction="http://tempuri.org/ICyberLock/QuarantineFileResponse")]
        System.Threading.Tasks.Task QuarantineFileAsync(string Source, string Destination);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/RestoreQuarantineFile", ReplyAction="http://tempuri.org/ICyberLock/RestoreQuarantineFileResponse")]
        void RestoreQuarantineFile(string Source, string Destination);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/RestoreQuarantineFile", ReplyAction="http://tempuri.org/ICyberLock/RestoreQuarantineFileResponse")]
        System.Threading.Tasks.Task RestoreQuarantineFileAsync(string Source, string Destination);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetMachineGUID", ReplyAction="http://tempuri.org/ICyberLock/GetMachineGUIDResponse")]
        string GetMachineGUID();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetMachineGUID", ReplyAction="http://tempuri.org/ICyberLock/GetMachineGUIDResponse")]
        System.Threading.Tasks.Task<string> GetMachineGUIDAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/IsDriverInstalled", ReplyAction="http://tempuri.org/ICyberLock/IsDriverInstalledResponse")]
        bool IsDriverInstalled();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/IsDriverInstalled", ReplyAction="http://tempuri.org/ICyberLock/IsDriverInstalledResponse")]
        System.Threading.Tasks.Task<bool> IsDriverInstalledAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/IsDriverStarted", ReplyAction="http://tempuri.org/ICyberLock/IsDriverStartedResponse")]
        bool IsDriverStarted();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/IsDriverStarted", ReplyAction="http://tempuri.org/ICyberLock/IsDriverStartedResponse")]
        System.Threading.Tasks.Task<bool> IsDriverStartedAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/InstallDriver", ReplyAction="http://tempuri.org/ICyberLock/InstallDriverResponse")]
        bool InstallDriver();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/InstallDriver", ReplyAction="http://tempuri.org/ICyberLock/InstallDriverResponse")]
        System.Threading.Tasks.Task<bool> InstallDriverAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/StartDriverService", ReplyAction="http://tempuri.org/ICyberLock/StartDriverServiceResponse")]
        bool StartDriverService();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/StartDriverService", ReplyAction="http://tempuri.org/ICyberLock/StartDriverServiceResponse")]
        System.Threading.Tasks.Task<bool> StartDriverServiceAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetUserByProcessID", ReplyAction="http://tempuri.org/ICyberLock/GetUserByProcessIDResponse")]
        string GetUserByProcessID(int processId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetUserByProcessID", ReplyAction="http://tempuri.org/ICyberLock/GetUserByProcessIDResponse")]
        System.Threading.Tasks.Task<string> GetUserByProcessIDAsync(int processId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetProcessIdentity", ReplyAction="http://tempuri.org/ICyberLock/GetProcessIdentityResponse")]
        ProcessIdentity GetProcessIdentity(int processId, string expectedImagePath, long receivedAtFileTimeUtc);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetProcessIdentity", ReplyAction="http://tempuri.org/ICyberLock/GetProcessIdentityResponse")]
        System.Threading.Tasks.Task<ProcessIdentity> GetProcessIdentityAsync(int processId, string expectedImagePath, long receivedAtFileTimeUtc);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIProcessHash", ReplyAction="http://tempuri.org/ICyberLock/GetGUIProcessHashResponse")]
        string GetGUIProcessHash(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIProcessHash", ReplyAction="http://tempuri.org/ICyberLock/GetGUIProcessHashResponse")]
        System.Threading.Tasks.Task<string> GetGUIProcessHashAsync(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/HasValidCatalogSignature", ReplyAction="http://tempuri.org/ICyberLock/HasValidCatalogSignatureResponse")]
        bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/HasValidCatalogSignature", ReplyAction="http://tempuri.org/ICyberLock/HasValidCatalogSignatureResponse")]
        System.Threading.Tasks.Task<bool> HasValidCatalogSignatureAsync(string filePath, bool requireMicrosoftSigner);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIDigitalSignature", ReplyAction="http://tempuri.org/ICyberLock/GetGUIDigitalSignatureResponse")]
        string GetGUIDigitalSignature(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIDigitalSignature", ReplyAction="http://tempuri.org/ICyberLock/GetGUIDigitalSignatureResponse")]
        System.Threading.Tasks.Task<string> GetGUIDigitalSignatureAsync(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIFileSize", ReplyAction="http://tempuri.org/ICyberLock/GetGUIFileSizeResponse")]
        long GetGUIFileSize(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetGUIFileSize", ReplyAction="http://tempuri.org/ICyberLock/GetGUIFileSizeResponse")]
        System.Threading.Tasks.Task<long> GetGUIFileSizeAsync(string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetApplicationName", ReplyAction="http://tempuri.org/ICyberLock/GetApplicationNameResponse")]
        string GetApplicationName(string ProcessPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/GetApplicationName", ReplyAction="http://tempuri.org/ICyberLock/GetApplicationNameResponse")]
        System.Threading.Tasks.Task<string> GetApplicationNameAsync(string ProcessPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CleanTemporaryFolders", ReplyAction="http://tempuri.org/ICyberLock/CleanTemporaryFoldersResponse")]
        void CleanTemporaryFolders(string UserTempPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CleanTemporaryFolders", ReplyAction="http://tempuri.org/ICyberLock/CleanTemporaryFoldersResponse")]
        System.Threading.Tasks.Task CleanTemporaryFoldersAsync(string UserTempPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/EnableWindowsSandbox", ReplyAction="http://tempuri.org/ICyberLock/EnableWindowsSandboxResponse")]
        void EnableWindowsSandbox(bool Enabled);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/EnableWindowsSandbox", ReplyAction="http://tempuri.org/ICyberLock/EnableWindowsSandboxResponse")]
        System.Threading.Tasks.Task EnableWindowsSandboxAsync(bool Enabled);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/EnableWindowsFirewall", ReplyAction="http://tempuri.org/ICyberLock/EnableWindowsFirewallResponse")]
        void EnableWindowsFirewall();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/EnableWindowsFirewall", ReplyAction="http://tempuri.org/ICyberLock/EnableWindowsFirewallResponse")]
        System.Threading.Tasks.Task EnableWindowsFirewallAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CheckAddFirewallRule", ReplyAction="http://tempuri.org/ICyberLock/CheckAddFirewallRuleResponse")]
        bool CheckAddFirewallRule(string RulePrefix, string processPath, int FirewallStatus);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CheckAddFirewallRule", ReplyAction="http://tempuri.org/ICyberLock/CheckAddFirewallRuleResponse")]
        System.Threading.Tasks.Task<bool> CheckAddFirewallRuleAsync(string RulePrefix, string processPath, int FirewallStatus);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CheckRemoveFirewallRule", ReplyAction="http://tempuri.org/ICyberLock/CheckRemoveFirewallRuleResponse")]
        bool CheckRemoveFirewallRule(string RulePrefix, string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CheckRemoveFirewallRule", ReplyAction="http://tempuri.org/ICyberLock/CheckRemoveFirewallRuleResponse")]
        System.Threading.Tasks.Task<bool> CheckRemoveFirewallRuleAsync(string RulePrefix, string processPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/ClearFirewallRules", ReplyAction="http://tempuri.org/ICyberLock/ClearFirewallRulesResponse")]
        bool ClearFirewallRules(string RulePrefix);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/ClearFirewallRules", ReplyAction="http://tempuri.org/ICyberLock/ClearFirewallRulesResponse")]
        System.Threading.Tasks.Task<bool> ClearFirewallRulesAsync(string RulePrefix);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CreateSmartFirewallRules", ReplyAction="http://tempuri.org/ICyberLock/CreateSmartFirewallRulesResponse")]
        bool CreateSmartFirewallRules(int Mode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICyberLock/CreateSmartFirewallRules", ReplyAction="http://tempuri.org/ICyberLock/CreateSmartFirewallRulesResponse")]
        System.Threading.Tasks.Task<bool> CreateSmartFirewallRulesAsync(int Mode);
    }
}

namespace CyberLock.ExecutionIdentity
{
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "urn:cyberlock:execution-identity:v1")]
    public enum ProcessIdentityKind
    {
        [System.Runtime.Serialization.EnumMember]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember]
        InteractiveUser = 1,

        [System.Runtime.Serialization.EnumMember]
        SystemIdentity = 2,

        [System.Runtime.Serialization.EnumMember]
        OtherExecutionIdentity = 3,
    }
}
