/*
 * Holds an XML alert rule with the same shape as the JSON one: an IssueType plus expected state,
 * current state and value strings in Order 1 to 4. Each setter stores and notifies PropertyChanged
 * only when the new value differs, by Equals for alertType and by reference for the strings.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="XmlAlertObject", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class XmlAlertObject : object, System.ComponentModel.INotifyPropertyChanged {

        private string valueField;

        private string expectedStateField;

        private string currentStateField;

        private SELVETRO.Common.EntityObjects.Plugin.IssueType alertTypeField;

        /// <summary>
        /// Being non-required, a missing alertType element leaves default(IssueType) in place after
        /// deserialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public SELVETRO.Common.EntityObjects.Plugin.IssueType alertType {
            get {
                return this.alertTypeField;
            }
            set {
                if ((this.alertTypeField.Equals(value) != true)) {
                    this.alertTypeField = value;
                    this.RaisePropertyChanged("alertType");
                }
            }
        }
        
        /// <summary>
        /// A null expectedState is serialized as a nil element because EmitDefaultValue=true, so
        /// readers see it explicitly rather than by omission.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public string expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                if ((object.ReferenceEquals(this.expectedStateField, value) != true)) {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public string currentState {
            get {
                return this.currentStateField;
            }
            set {
                // Assigning a string equal in text but a distinct instance still raises
                // "currentState". The event is skipped only for the same instance or for null over
                // null.
                if ((object.ReferenceEquals(this.currentStateField, value) != true)) {
                    this.currentStateField = value;
                    this.RaisePropertyChanged("currentState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=4)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                // value follows the same reference rule, so listeners may get an event even when
                // the text is unchanged.
                if ((object.ReferenceEquals(this.valueField, value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			// The local copy avoids a null reference if the last subscriber detaches between the
			// check and the call.
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
