/*
 * Wraps an enabled flag and a ResponseAlertObjects collection for response-time alerts in a data
 * contract. Both members are optional on input, and a setter raises PropertyChanged only when its
 * new value differs from the current one. The collection type is shared by name with
 * ResponseAlertObject entries, while the flag is always written out.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="ResponseTimeAlert", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class ResponseTimeAlert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private ResponseAlertObjects responseTimeAlertsField;
        
        /// <summary>
        /// The flag is serialized even when false, because EmitDefaultValue is true.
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
        /// A null collection is dropped from the output because EmitDefaultValue is false;
        /// replacing it with the same reference, or editing it in place, raises no event.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public ResponseAlertObjects responseTimeAlerts {
            get {
                return this.responseTimeAlertsField;
            }
            set {
                if ((object.ReferenceEquals(this.responseTimeAlertsField, value) != true)) {
                    this.responseTimeAlertsField = value;
                    this.RaisePropertyChanged("responseTimeAlerts");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Reading the event into a local first keeps a concurrent unsubscribe from causing a null
        /// invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
