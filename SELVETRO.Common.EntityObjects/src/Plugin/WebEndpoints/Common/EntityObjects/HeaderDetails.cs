/*
 * Holds a serializable on/off flag plus a Headers object for a web endpoint. It is exchanged
 * through DataContractSerializer under the fixed contract name and namespace below, and reports
 * each real change to bound listeners through PropertyChanged.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="HeaderDetails", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class HeaderDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private Headers headersField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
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
        /// With EmitDefaultValue=false a null headers value is left out of the output entirely.
        /// Because IsRequired=false, a missing element deserializes back to null, so callers must
        /// handle null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public Headers headers {
            get {
                return this.headersField;
            }
            set {
                // Compared by reference, so assigning the same instance does nothing, while any
                // other instance, even one with equal contents, raises "headers".
                if ((object.ReferenceEquals(this.headersField, value) != true)) {
                    this.headersField = value;
                    this.RaisePropertyChanged("headers");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
