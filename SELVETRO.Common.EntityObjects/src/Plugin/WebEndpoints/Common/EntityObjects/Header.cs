/*
 * Holds one name/value pair as a data contract and tells listeners whenever either string is
 * replaced. Both members are required, so deserializing a payload that lacks either element fails,
 * and a null value is still written out as a nil element rather than skipped.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [DataContract(Name="Header", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class Header : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string headerNameField;
        
        private string headerValueField;
        
        /// <summary>
        /// The setter compares by reference, so assigning a different string instance with the same
        /// text still counts as a change and raises PropertyChanged.
        /// </summary>
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=1)]
        public string headerName {
            get {
                return this.headerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.headerNameField, value) != true)) {
                    this.headerNameField = value;
                    this.RaisePropertyChanged("headerName");
                }
            }
        }
        
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=2)]
        public string headerValue {
            get {
                return this.headerValueField;
            }
            set {
                if ((object.ReferenceEquals(this.headerValueField, value) != true)) {
                    this.headerValueField = value;
                    this.RaisePropertyChanged("headerValue");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copying the handler into a local before the null check means a subscriber removed on
        /// another thread between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
