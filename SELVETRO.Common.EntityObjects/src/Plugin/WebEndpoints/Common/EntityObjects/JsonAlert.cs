/*
 * Pairs an on/off flag with a JsonAlertObjects collection as a data contract, raising
 * PropertyChanged only when a setter actually changes what is stored. Neither member is required,
 * so a missing element deserializes to false or null.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="JsonAlert", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class JsonAlert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private JsonAlertObjects jsonAlertsField;
        
        /// <summary>
        /// EmitDefaultValue=true keeps false in the serialized output, so the flag is written even
        /// when alerts are off.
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
        /// With EmitDefaultValue=false a null collection is left out of the output. The reference
        /// check means reassigning the same instance, or changing its contents in place, raises no
        /// event.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public JsonAlertObjects jsonAlerts {
            get {
                return this.jsonAlertsField;
            }
            set {
                if ((object.ReferenceEquals(this.jsonAlertsField, value) != true)) {
                    this.jsonAlertsField = value;
                    this.RaisePropertyChanged("jsonAlerts");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The local copy of the handler keeps a concurrent unsubscribe from turning the null check
        /// into a stale one.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
