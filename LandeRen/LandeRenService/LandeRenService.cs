using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;
using CyberLock.CyberLockService;

namespace CyberLock.LandeRenService;

[DebuggerStepThrough]
[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
[DataContract(Name = "ProcessIdentity", Namespace = "urn:landeren:execution-identity:v1")]
[Serializable]
public class ProcessIdentity : IExtensibleDataObject, INotifyPropertyChanged
{
	[NonSerialized]
	private ExtensionDataObject extensionDataField;

	[OptionalField]
	private ProcessIdentityKind ClassificationField;

	[OptionalField]
	private string AccountNameField;

	[OptionalField]
	private string ProcessSidField;

	[Browsable(false)]
	public ExtensionDataObject ExtensionData
	{
		get
		{
			return extensionDataField;
		}
		set
		{
			extensionDataField = value;
		}
	}

	[DataMember]
	public ProcessIdentityKind Classification
	{
		get
		{
			return ClassificationField;
		}
		set
		{
			if (!ClassificationField.Equals(value))
			{
				ClassificationField = value;
				RaisePropertyChanged("Classification");
			}
		}
	}

	[DataMember(Order = 1)]
	public string AccountName
	{
		get
		{
			return AccountNameField;
		}
		set
		{
			if ((object)AccountNameField != value)
			{
				AccountNameField = value;
				RaisePropertyChanged("AccountName");
			}
		}
	}

	[DataMember(Order = 2)]
	public string ProcessSid
	{
		get
		{
			return ProcessSidField;
		}
		set
		{
			if ((object)ProcessSidField != value)
			{
				ProcessSidField = value;
				RaisePropertyChanged("ProcessSid");
			}
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	protected void RaisePropertyChanged(string propertyName)
	{
		PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
		if (propertyChanged != null)
		{
			propertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
public class LanroTor : ClientBase<ICyberLock>, ICyberLock
{
	public LanroTor()
	{
	}

	public LanroTor(string endpointConfigurationName)
		: base(endpointConfigurationName)
	{
	}

	public LanroTor(string endpointConfigurationName, string remoteAddress)
		: base(endpointConfigurationName, remoteAddress)
	{
	}

	public LanroTor(string endpointConfigurationName, EndpointAddress remoteAddress)
		: base(endpointConfigurationName, remoteAddress)
	{
	}

	public LanroTor(Binding binding, EndpointAddress remoteAddress)
		: base(binding, remoteAddress)
	{
	}

	public void UserExited(bool Exited)
	{
		base.Channel.UserExited(Exited);
	}

	public Task UserExitedAsync(bool Exited)
	{
		return base.Channel.UserExitedAsync(Exited);
	}

	public bool AllowUSBAccess(bool bAllowAccess)
	{
		return base.Channel.AllowUSBAccess(bAllowAccess);
	}

	public Task<bool> AllowUSBAccessAsync(bool bAllowAccess)
	{
		return base.Channel.AllowUSBAccessAsync(bAllowAccess);
	}

	public void TakeSnapshot(bool OfflineMode)
	{
		base.Channel.TakeSnapshot(OfflineMode);
	}

	public Task TakeSnapshotAsync(bool OfflineMode)
	{
		return base.Channel.TakeSnapshotAsync(OfflineMode);
	}

	public void CleanupWhitelist()
	{
		base.Channel.CleanupWhitelist();
	}

	public Task CleanupWhitelistAsync()
	{
		return base.Channel.CleanupWhitelistAsync();
	}

	public void QuarantineFile(string Source, string Destination)
	{
		base.Channel.QuarantineFile(Source, Destination);
	}

	public Task QuarantineFileAsync(string Source, string Destination)
	{
		return base.Channel.QuarantineFileAsync(Source, Destination);
	}

	public void RestoreQuarantineFile(string Source, string Destination)
	{
		base.Channel.RestoreQuarantineFile(Source, Destination);
	}

	public Task RestoreQuarantineFileAsync(string Source, string Destination)
	{
		return base.Channel.RestoreQuarantineFileAsync(Source, Destination);
	}

	public string GetMachineGUID()
	{
		return base.Channel.GetMachineGUID();
	}

	public Task<string> GetMachineGUIDAsync()
	{
		return base.Channel.GetMachineGUIDAsync();
	}

	public bool IsDriverInstalled()
	{
		return base.Channel.IsDriverInstalled();
	}

	public Task<bool> IsDriverInstalledAsync()
	{
		return base.Channel.IsDriverInstalledAsync();
	}

	public bool IsDriverStarted()
	{
		return base.Channel.IsDriverStarted();
	}

	public Task<bool> IsDriverStartedAsync()
	{
		return base.Channel.IsDriverStartedAsync();
	}

	public bool InstallDriver()
	{
		return base.Channel.InstallDriver();
	}

	public Task<bool> InstallDriverAsync()
	{
		return base.Channel.InstallDriverAsync();
	}

	public bool StartDriverService()
	{
		return base.Channel.StartDriverService();
	}

	public Task<bool> StartDriverServiceAsync()
	{
		return base.Channel.StartDriverServiceAsync();
	}

	public string GetUserByProcessID(int processId)
	{
		return base.Channel.GetUserByProcessID(processId);
	}

	public Task<string> GetUserByProcessIDAsync(int processId)
	{
		return base.Channel.GetUserByProcessIDAsync(processId);
	}

	public ProcessIdentity GetProcessIdentity(int processId, string expectedImagePath, long receivedAtFileTimeUtc)
	{
		return base.Channel.GetProcessIdentity(processId, expectedImagePath, receivedAtFileTimeUtc);
	}

	public Task<ProcessIdentity> GetProcessIdentityAsync(int processId, string expectedImagePath, long receivedAtFileTimeUtc)
	{
		return base.Channel.GetProcessIdentityAsync(processId, expectedImagePath, receivedAtFileTimeUtc);
	}

	public string GetGUIProcessHash(string processPath)
	{
		return base.Channel.GetGUIProcessHash(processPath);
	}

	public Task<string> GetGUIProcessHashAsync(string processPath)
	{
		return base.Channel.GetGUIProcessHashAsync(processPath);
	}

	public bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner)
	{
		return base.Channel.HasValidCatalogSignature(filePath, requireMicrosoftSigner);
	}

	public Task<bool> HasValidCatalogSignatureAsync(string filePath, bool requireMicrosoftSigner)
	{
		return base.Channel.HasValidCatalogSignatureAsync(filePath, requireMicrosoftSigner);
	}

	public string GetGUIDigitalSignature(string processPath)
	{
		return base.Channel.GetGUIDigitalSignature(processPath);
	}

	public Task<string> GetGUIDigitalSignatureAsync(string processPath)
	{
		return base.Channel.GetGUIDigitalSignatureAsync(processPath);
	}

	public long GetGUIFileSize(string processPath)
	{
		return base.Channel.GetGUIFileSize(processPath);
	}

	public Task<long> GetGUIFileSizeAsync(string processPath)
	{
		return base.Channel.GetGUIFileSizeAsync(processPath);
	}

	public string GetApplicationName(string ProcessPath)
	{
		return base.Channel.GetApplicationName(ProcessPath);
	}

	public Task<string> GetApplicationNameAsync(string ProcessPath)
	{
		return base.Channel.GetApplicationNameAsync(ProcessPath);
	}

	public void CleanTemporaryFolders(string UserTempPath)
	{
		base.Channel.CleanTemporaryFolders(UserTempPath);
	}

	public Task CleanTemporaryFoldersAsync(string UserTempPath)
	{
		return base.Channel.CleanTemporaryFoldersAsync(UserTempPath);
	}

	public void EnableWindowsSandbox(bool Enabled)
	{
		base.Channel.EnableWindowsSandbox(Enabled);
	}

	public Task EnableWindowsSandboxAsync(bool Enabled)
	{
		return base.Channel.EnableWindowsSandboxAsync(Enabled);
	}

	public void EnableWindowsFirewall()
	{
		base.Channel.EnableWindowsFirewall();
	}

	public Task EnableWindowsFirewallAsync()
	{
		return base.Channel.EnableWindowsFirewallAsync();
	}

	public bool CheckAddFirewallRule(string RulePrefix, string processPath, int FirewallStatus)
	{
		return base.Channel.CheckAddFirewallRule(RulePrefix, processPath, FirewallStatus);
	}

	public Task<bool> CheckAddFirewallRuleAsync(string RulePrefix, string processPath, int FirewallStatus)
	{
		return base.Channel.CheckAddFirewallRuleAsync(RulePrefix, processPath, FirewallStatus);
	}

	public bool CheckRemoveFirewallRule(string RulePrefix, string processPath)
	{
		return base.Channel.CheckRemoveFirewallRule(RulePrefix, processPath);
	}

	public Task<bool> CheckRemoveFirewallRuleAsync(string RulePrefix, string processPath)
	{
		return base.Channel.CheckRemoveFirewallRuleAsync(RulePrefix, processPath);
	}

	public bool ClearFirewallRules(string RulePrefix)
	{
		return base.Channel.ClearFirewallRules(RulePrefix);
	}

	public Task<bool> ClearFirewallRulesAsync(string RulePrefix)
	{
		return base.Channel.ClearFirewallRulesAsync(RulePrefix);
	}

	public bool CreateSmartFirewallRules(int Mode)
	{
		return base.Channel.CreateSmartFirewallRules(Mode);
	}

	public Task<bool> CreateSmartFirewallRulesAsync(int Mode)
	{
		return base.Channel.CreateSmartFirewallRulesAsync(Mode);
	}
}
