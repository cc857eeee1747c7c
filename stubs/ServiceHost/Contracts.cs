// STAND-IN, not the product's code: the service side of the two WCF contracts that the LandeRen Windows
// service serves to the GUI. Names, namespaces and actions are copied from the client's declarations in
// LandeRen/: ServiceContracts.cs (IDriverCommunicationService, its callback, ICyberLock),
// DriverCommService/DriverComm.cs (ProcessCreationCtx), DriverCommService/DriverCommunicationService.cs
// (ProcessInfo), LandeRenService/LandeRenService.cs (ProcessIdentity) and SharedTypes.cs
// (ProcessIdentityKind). If one of those attributes changes, change it here too, or the messages no longer match.
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ServiceHostStub
{
    [ServiceContract(Name = "IDriverCommunicationService", Namespace = "http://tempuri.org/",
        CallbackContract = typeof(IDriverCommunicationServiceCallback), SessionMode = SessionMode.Required)]
    public interface IDriverCommunicationService
    {
        [OperationContract(Action = "http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction = "http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        bool Connect(int threads);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        void CompleteProcess(ulong ctxId, bool allow);

        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IDriverCommunicationService/Disconnect")]
        void Disconnect();
    }

    public interface IDriverCommunicationServiceCallback
    {
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IDriverCommunicationService/OnProcessCreation")]
        void OnProcessCreation(ProcessCreationCtx context);
    }

    // The operations of ICyberLock that the GUI calls (all but GetUserByProcessID).
    [ServiceContract(Name = "ICyberLock", Namespace = "http://tempuri.org/")]
    public interface ICyberLock
    {
        [OperationContract(Action = "http://tempuri.org/ICyberLock/UserExited", ReplyAction = "http://tempuri.org/ICyberLock/UserExitedResponse")]
        void UserExited(bool Exited);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/AllowUSBAccess", ReplyAction = "http://tempuri.org/ICyberLock/AllowUSBAccessResponse")]
        bool AllowUSBAccess(bool bAllowAccess);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/TakeSnapshot", ReplyAction = "http://tempuri.org/ICyberLock/TakeSnapshotResponse")]
        void TakeSnapshot(bool OfflineMode);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/CleanupWhitelist", ReplyAction = "http://tempuri.org/ICyberLock/CleanupWhitelistResponse")]
        void CleanupWhitelist();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/QuarantineFile", ReplyAction = "http://tempuri.org/ICyberLock/QuarantineFileResponse")]
        void QuarantineFile(string Source, string Destination);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/RestoreQuarantineFile", ReplyAction = "http://tempuri.org/ICyberLock/RestoreQuarantineFileResponse")]
        void RestoreQuarantineFile(string Source, string Destination);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetMachineGUID", ReplyAction = "http://tempuri.org/ICyberLock/GetMachineGUIDResponse")]
        string GetMachineGUID();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/IsDriverInstalled", ReplyAction = "http://tempuri.org/ICyberLock/IsDriverInstalledResponse")]
        bool IsDriverInstalled();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/IsDriverStarted", ReplyAction = "http://tempuri.org/ICyberLock/IsDriverStartedResponse")]
        bool IsDriverStarted();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/InstallDriver", ReplyAction = "http://tempuri.org/ICyberLock/InstallDriverResponse")]
        bool InstallDriver();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/StartDriverService", ReplyAction = "http://tempuri.org/ICyberLock/StartDriverServiceResponse")]
        bool StartDriverService();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetProcessIdentity", ReplyAction = "http://tempuri.org/ICyberLock/GetProcessIdentityResponse")]
        ProcessIdentity GetProcessIdentity(int processId, string expectedImagePath, long receivedAtFileTimeUtc);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetGUIProcessHash", ReplyAction = "http://tempuri.org/ICyberLock/GetGUIProcessHashResponse")]
        string GetGUIProcessHash(string processPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/HasValidCatalogSignature", ReplyAction = "http://tempuri.org/ICyberLock/HasValidCatalogSignatureResponse")]
        bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetGUIDigitalSignature", ReplyAction = "http://tempuri.org/ICyberLock/GetGUIDigitalSignatureResponse")]
        string GetGUIDigitalSignature(string processPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetGUIFileSize", ReplyAction = "http://tempuri.org/ICyberLock/GetGUIFileSizeResponse")]
        long GetGUIFileSize(string processPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/GetApplicationName", ReplyAction = "http://tempuri.org/ICyberLock/GetApplicationNameResponse")]
        string GetApplicationName(string ProcessPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/CleanTemporaryFolders", ReplyAction = "http://tempuri.org/ICyberLock/CleanTemporaryFoldersResponse")]
        void CleanTemporaryFolders(string UserTempPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/EnableWindowsSandbox", ReplyAction = "http://tempuri.org/ICyberLock/EnableWindowsSandboxResponse")]
        void EnableWindowsSandbox(bool Enabled);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/EnableWindowsFirewall", ReplyAction = "http://tempuri.org/ICyberLock/EnableWindowsFirewallResponse")]
        void EnableWindowsFirewall();

        [OperationContract(Action = "http://tempuri.org/ICyberLock/CheckAddFirewallRule", ReplyAction = "http://tempuri.org/ICyberLock/CheckAddFirewallRuleResponse")]
        bool CheckAddFirewallRule(string RulePrefix, string processPath, int FirewallStatus);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/CheckRemoveFirewallRule", ReplyAction = "http://tempuri.org/ICyberLock/CheckRemoveFirewallRuleResponse")]
        bool CheckRemoveFirewallRule(string RulePrefix, string processPath);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/ClearFirewallRules", ReplyAction = "http://tempuri.org/ICyberLock/ClearFirewallRulesResponse")]
        bool ClearFirewallRules(string RulePrefix);

        [OperationContract(Action = "http://tempuri.org/ICyberLock/CreateSmartFirewallRules", ReplyAction = "http://tempuri.org/ICyberLock/CreateSmartFirewallRulesResponse")]
        bool CreateSmartFirewallRules(int Mode);
    }

    [DataContract(Name = "ProcessCreationCtx", Namespace = "http://schemas.datacontract.org/2004/07/CyberLockService")]
    public class ProcessCreationCtx
    {
        [DataMember(IsRequired = true)] public ulong Id { get; set; }
        [DataMember(IsRequired = true)] public ProcessInfo Info { get; set; }
    }

    [DataContract(Name = "ProcessInfo", Namespace = "http://schemas.datacontract.org/2004/07/LandeRenService")]
    public class ProcessInfo
    {
        [DataMember] public string CommandLine { get; set; }
        [DataMember] public string ExecutablePath { get; set; }
        [DataMember] public long FileSize { get; set; }
        [DataMember] public int FileType { get; set; }
        [DataMember] public string IdentityImagePath { get; set; }
        [DataMember] public long IdentityReceivedAtFileTimeUtc { get; set; }
        [DataMember] public uint ParentProcessID { get; set; }
        [DataMember] public string ParentProcessName { get; set; }
        [DataMember] public string ParentProcessPath { get; set; }
        [DataMember] public string ProcessHash { get; set; }
        [DataMember(IsRequired = true)] public uint ProcessID { get; set; }
        [DataMember] public string ProcessName { get; set; }
        [DataMember] public string ProcessPath { get; set; }
        [DataMember] public string ProcessPublisher { get; set; }
    }

    [DataContract(Name = "ProcessIdentity", Namespace = "urn:landeren:execution-identity:v1")]
    public class ProcessIdentity
    {
        [DataMember] public ProcessIdentityKind Classification { get; set; }
        [DataMember(Order = 1)] public string AccountName { get; set; }
        [DataMember(Order = 2)] public string ProcessSid { get; set; }
    }

    [DataContract(Name = "ProcessIdentityKind", Namespace = "urn:cyberlock:execution-identity:v1")]
    public enum ProcessIdentityKind
    {
        [EnumMember] Unknown = 0,
        [EnumMember] InteractiveUser = 1,
        [EnumMember] SystemIdentity = 2,
        [EnumMember] OtherExecutionIdentity = 3,
    }
}
