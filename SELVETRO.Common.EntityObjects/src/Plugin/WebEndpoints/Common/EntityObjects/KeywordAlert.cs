/*
 * Combines an enabled flag with a KeywordAlertObjects collection in a serializable contract. Each
 * setter stores the new value and raises PropertyChanged only if it differs from the old one, by
 * value for the flag and by reference for the collection. Both members are optional when reading.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="KeywordAlert", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class KeywordAlert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private KeywordAlertObjects keywordAlertsField;
        
        /// <summary>
        /// bool.Equals compares by value, so setting true twice notifies listeners once.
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
        /// A null collection is omitted when serializing because EmitDefaultValue is false. Edits
        /// made inside the same instance raise no event here, since only the reference is compared.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public KeywordAlertObjects keywordAlerts {
            get {
                return this.keywordAlertsField;
            }
            set {
                if ((object.ReferenceEquals(this.keywordAlertsField, value) != true)) {
                    this.keywordAlertsField = value;
                    this.RaisePropertyChanged("keywordAlerts");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Reading the event into a local first means the handler cannot become null between the
        /// check and the call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
