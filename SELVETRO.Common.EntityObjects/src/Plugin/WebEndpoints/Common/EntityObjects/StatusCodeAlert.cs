/*
 * Groups an on/off flag with a StatusAlertObjects collection as a serializable contract for
 * status-code alerts. Each setter checks for a real change, by value for the flag and by reference
 * for the collection, before storing and notifying. Neither member is required, so missing
 * elements deserialize to false and null.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="StatusCodeAlert", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class StatusCodeAlert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private StatusAlertObjects statusCodeAlertsField;
        
        /// <summary>
        /// Setting enabled to its current value is a no-op and raises no event.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        /// <summary>
        /// EmitDefaultValue=false omits a null collection from serialized output. Since only the
        /// reference is compared, mutating the existing collection does not notify.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public StatusAlertObjects statusCodeAlerts {
            get {
                return this.statusCodeAlertsField;
            }
            set {
                if ((object.ReferenceEquals(this.statusCodeAlertsField, value) != true)) {
                    this.statusCodeAlertsField = value;
                    this.RaisePropertyChanged("statusCodeAlerts");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local so that removal of the last subscriber on another
        /// thread cannot null it after the check.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
