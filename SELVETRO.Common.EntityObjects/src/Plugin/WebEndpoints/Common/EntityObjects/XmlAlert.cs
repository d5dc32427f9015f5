/*
 * Pairs an enabled flag with an XmlAlertObjects collection as a data contract, raising
 * PropertyChanged only when a setter actually changes the stored value. Both members are optional,
 * so absent elements read back as false and null.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="XmlAlert", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class XmlAlert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private XmlAlertObjects xmlAlertsField;
        
        /// <summary>
        /// With EmitDefaultValue=true, false is still written, so the flag is present in every
        /// serialized instance.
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
        /// A null collection is left out of the output. Reassigning the same instance, or changing
        /// its items in place, raises no event because only the reference is compared.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public XmlAlertObjects xmlAlerts {
            get {
                return this.xmlAlertsField;
            }
            set {
                if ((object.ReferenceEquals(this.xmlAlertsField, value) != true)) {
                    this.xmlAlertsField = value;
                    this.RaisePropertyChanged("xmlAlerts");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copying the event to a local before testing it prevents a null call if a subscriber
        /// leaves concurrently.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
