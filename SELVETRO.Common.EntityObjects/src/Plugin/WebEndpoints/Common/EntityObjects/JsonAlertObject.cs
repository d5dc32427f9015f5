/*
 * Carries one JSON-based alert rule: an IssueType classification, expected and current state
 * strings, and a value string. All are serialized in member Order 1 to 4, and PropertyChanged
 * subscribers are told whenever a setter actually changes a field.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="JsonAlertObject", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class JsonAlertObject : object, System.ComponentModel.INotifyPropertyChanged {

        private string valueField;

        private string expectedStateField;

        private string currentStateField;

        private SELVETRO.Common.EntityObjects.Plugin.IssueType alertTypeField;

        /// <summary>
        /// EmitDefaultValue=true writes this member even at its default. IsRequired=false lets a
        /// payload without it deserialize with the field left at default(IssueType).
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public SELVETRO.Common.EntityObjects.Plugin.IssueType alertType {
            get {
                return this.alertTypeField;
            }
            set {
                // Equals on the stored value, not reference identity, decides whether to notify,
                // so re-assigning an equal IssueType raises nothing.
                if ((this.alertTypeField.Equals(value) != true)) {
                    this.alertTypeField = value;
                    this.RaisePropertyChanged("alertType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public string expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                // String members compare by reference. Setting a string when the field already
                // holds that same instance skips the event, but an equal string built at run time,
                // such as by concatenation, is a different instance and still raises
                // "expectedState".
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
                if ((object.ReferenceEquals(this.valueField, value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			// The handler is copied to a local first, so a subscriber removed on another thread
			// between the null check and the call cannot leave a null delegate to invoke.
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
