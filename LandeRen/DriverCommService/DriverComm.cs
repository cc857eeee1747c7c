/*
 * Defines a serializable data contract for a process-creation record, holding a required unsigned
 * 64-bit identifier and a ProcessInfo under the CyberLockService data-contract namespace. Each
 * property setter stores a new value only when it differs from the current one and then raises
 * PropertyChanged with that property's name. Handlers for that event live in one delegate field,
 * which is updated by lock-free compare-and-swap loops and read once by RaisePropertyChanged.
 * Members the contract does not know are kept in ExtensionData.
 */
namespace CyberLock.DriverCommService {
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="ProcessCreationCtx", Namespace="http://schemas.datacontract.org/2004/07/CyberLockService")]
    public class ProcessCreationCtx : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// NonSerialized keeps this blob out of Serializable-style formatters, while the data
        /// contract serializer reaches it through IExtensibleDataObject.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Because Id is marked IsRequired, an incoming message without it fails deserialization
        /// instead of leaving zero here.
        /// </summary>
        private ulong IdField;
        
        /// <summary>
        /// Changes to Info are detected by reference, so the setter compares object identity rather
        /// than contents.
        /// </summary>
        private CyberLock.DriverCommService.ProcessInfo InfoField;

        /// <summary>
        /// Holds every subscribed handler as one combined delegate, or null when there are none.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

        /// <remarks/>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public ulong Id {
            get {
                return this.IdField;
            }
            set {
                // This is a value comparison, so setting Id from 5 to 5 stores nothing and raises
                // no event.
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }

        /// <remarks/>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public CyberLock.DriverCommService.ProcessInfo Info {
            get {
                return this.InfoField;
            }
            set {
                // A different instance with identical contents still counts as a change, while
                // assigning null over null raises nothing.
                if ((object.ReferenceEquals(this.InfoField, value) != true)) {
                    this.InfoField = value;
                    this.RaisePropertyChanged("Info");
                }
            }
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler;
                global::System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler2 = this.PropertyChangedEvent;
                // The compare-and-swap installs the combined delegate only if the field still
                // holds the snapshot. If another thread got in first, it returns that newer value,
                // and the loop retries from it, so no concurrent subscription is lost.
                do {
                    propertyChangedEventHandler = propertyChangedEventHandler2;
                    global::System.ComponentModel.PropertyChangedEventHandler value2 = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(propertyChangedEventHandler, value);
                    propertyChangedEventHandler2 = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEventHandler2 != propertyChangedEventHandler);
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler;
                global::System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler2 = this.PropertyChangedEvent;
                // This mirrors add. Removing a handler that is not subscribed leaves the list
                // unchanged, and removing the last one leaves null.
                do {
                    propertyChangedEventHandler = propertyChangedEventHandler2;
                    global::System.ComponentModel.PropertyChangedEventHandler value2 = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(propertyChangedEventHandler, value);
                    propertyChangedEventHandler2 = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, propertyChangedEventHandler);
                }
                while ((object)propertyChangedEventHandler2 != propertyChangedEventHandler);
            }
        }

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            // Reading the field once into a local means a concurrent removal of the last handler
            // cannot turn the call below into a null invocation.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
