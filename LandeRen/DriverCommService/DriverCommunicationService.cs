using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace CyberLock.DriverCommService;

[DebuggerStepThrough]
[GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
[DataContract(Name = "ProcessInfo", Namespace = "http://schemas.datacontract.org/2004/07/LandeRenService")]
[Serializable]
public class ProcessInfo : IExtensibleDataObject, INotifyPropertyChanged
{
	[NonSerialized]
	private ExtensionDataObject extensionDataField;

	[OptionalField]
	private string CommandLineField;

	[OptionalField]
	private string ExecutablePathField;

	[OptionalField]
	private long FileSizeField;

	[OptionalField]
	private int FileTypeField;

	[OptionalField]
	private string IdentityImagePathField;

	[OptionalField]
	private long IdentityReceivedAtFileTimeUtcField;

	[OptionalField]
	private uint ParentProcessIDField;

	[OptionalField]
	private string ParentProcessNameField;

	[OptionalField]
	private string ParentProcessPathField;

	[OptionalField]
	private string ProcessHashField;

	private uint ProcessIDField;

	[OptionalField]
	private string ProcessNameField;

	[OptionalField]
	private string ProcessPathField;

	[OptionalField]
	private string ProcessPublisherField;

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
	public string CommandLine
	{
		get
		{
			return CommandLineField;
		}
		set
		{
			if ((object)CommandLineField != value)
			{
				CommandLineField = value;
				RaisePropertyChanged("CommandLine");
			}
		}
	}

	[DataMember]
	public string ExecutablePath
	{
		get
		{
			return ExecutablePathField;
		}
		set
		{
			if ((object)ExecutablePathField != value)
			{
				ExecutablePathField = value;
				RaisePropertyChanged("ExecutablePath");
			}
		}
	}

	[DataMember]
	public long FileSize
	{
		get
		{
			return FileSizeField;
		}
		set
		{
			if (!FileSizeField.Equals(value))
			{
				FileSizeField = value;
				RaisePropertyChanged("FileSize");
			}
		}
	}

	[DataMember]
	public int FileType
	{
		get
		{
			return FileTypeField;
		}
		set
		{
			if (!FileTypeField.Equals(value))
			{
				FileTypeField = value;
				RaisePropertyChanged("FileType");
			}
		}
	}

	[DataMember]
	public string IdentityImagePath
	{
		get
		{
			return IdentityImagePathField;
		}
		set
		{
			if ((object)IdentityImagePathField != value)
			{
				IdentityImagePathField = value;
				RaisePropertyChanged("IdentityImagePath");
			}
		}
	}

	[DataMember]
	public long IdentityReceivedAtFileTimeUtc
	{
		get
		{
			return IdentityReceivedAtFileTimeUtcField;
		}
		set
		{
			if (!IdentityReceivedAtFileTimeUtcField.Equals(value))
			{
				IdentityReceivedAtFileTimeUtcField = value;
				RaisePropertyChanged("IdentityReceivedAtFileTimeUtc");
			}
		}
	}

	[DataMember]
	public uint ParentProcessID
	{
		get
		{
			return ParentProcessIDField;
		}
		set
		{
			if (!ParentProcessIDField.Equals(value))
			{
				ParentProcessIDField = value;
				RaisePropertyChanged("ParentProcessID");
			}
		}
	}

	[DataMember]
	public string ParentProcessName
	{
		get
		{
			return ParentProcessNameField;
		}
		set
		{
			if ((object)ParentProcessNameField != value)
			{
				ParentProcessNameField = value;
				RaisePropertyChanged("ParentProcessName");
			}
		}
	}

	[DataMember]
	public string ParentProcessPath
	{
		get
		{
			return ParentProcessPathField;
		}
		set
		{
			if ((object)ParentProcessPathField != value)
			{
				ParentProcessPathField = value;
				RaisePropertyChanged("ParentProcessPath");
			}
		}
	}

	[DataMember]
	public string ProcessHash
	{
		get
		{
			return ProcessHashField;
		}
		set
		{
			if ((object)ProcessHashField != value)
			{
				ProcessHashField = value;
				RaisePropertyChanged("ProcessHash");
			}
		}
	}

	[DataMember(IsRequired = true)]
	public uint ProcessID
	{
		get
		{
			return ProcessIDField;
		}
		set
		{
			if (!ProcessIDField.Equals(value))
			{
				ProcessIDField = value;
				RaisePropertyChanged("ProcessID");
			}
		}
	}

	[DataMember]
	public string ProcessName
	{
		get
		{
			return ProcessNameField;
		}
		set
		{
			if ((object)ProcessNameField != value)
			{
				ProcessNameField = value;
				RaisePropertyChanged("ProcessName");
			}
		}
	}

	[DataMember]
	public string ProcessPath
	{
		get
		{
			return ProcessPathField;
		}
		set
		{
			if ((object)ProcessPathField != value)
			{
				ProcessPathField = value;
				RaisePropertyChanged("ProcessPath");
			}
		}
	}

	[DataMember]
	public string ProcessPublisher
	{
		get
		{
			return ProcessPublisherField;
		}
		set
		{
			if ((object)ProcessPublisherField != value)
			{
				ProcessPublisherField = value;
				RaisePropertyChanged("ProcessPublisher");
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
public class DriverCommunicationServiceClient : DuplexClientBase<IDriverCommunicationService>, IDriverCommunicationService
{
	public DriverCommunicationServiceClient(InstanceContext callbackInstance)
		: this(callbackInstance, "WSDualHttpBinding_IDriverCommunicationService")
	{
	}

	public DriverCommunicationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName)
		: base(callbackInstance, endpointConfigurationName)
	{
	}

	public DriverCommunicationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress)
		: base(callbackInstance, endpointConfigurationName, remoteAddress)
	{
	}

	public DriverCommunicationServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
		: base(callbackInstance, endpointConfigurationName, remoteAddress)
	{
	}

	public DriverCommunicationServiceClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
		: base(callbackInstance, binding, remoteAddress)
	{
	}

	public bool Connect(int threads)
	{
		return base.Channel.Connect(threads);
	}

	public Task<bool> ConnectAsync(int threads)
	{
		return base.Channel.ConnectAsync(threads);
	}

	public void CompleteProcess(ulong ctxId, bool allow)
	{
		base.Channel.CompleteProcess(ctxId, allow);
	}

	public Task CompleteProcessAsync(ulong ctxId, bool allow)
	{
		return base.Channel.CompleteProcessAsync(ctxId, allow);
	}

	public void Disconnect()
	{
		base.Channel.Disconnect();
	}

	public Task DisconnectAsync()
	{
		return base.Channel.DisconnectAsync();
	}
}
