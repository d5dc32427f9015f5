/*
 * Describes a status alert rule with a float value, boolean expected and current states, and an
 * IssueType. Unlike the keyword, XML and JSON alert objects, value comes first and alertType last
 * in the serialized Order. Setters compare with Equals and raise PropertyChanged only on a change.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusAlertObject", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class StatusAlertObject : object, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Defaults to 0f, which is also what a payload lacking the value element deserializes to.
        /// </summary>
        private float valueField;
        
        private bool expectedStateField;
        
        private bool currentStateField;
        
        private SELVETRO.Common.EntityObjects.Plugin.IssueType alertTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public float value {
            get {
                return this.valueField;
            }
            set {
                // float.Equals treats NaN as equal to NaN and 0f as equal to -0f. Setting NaN
                // twice therefore raises "value" once, and switching between 0 and -0 raises
                // nothing.
                if ((this.valueField.Equals(value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public bool expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                // Moving from false to true raises "expectedState", while assigning the value
                // already held is silent.
                if ((this.expectedStateField.Equals(value) != true)) {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public bool currentState {
            get {
                return this.currentStateField;
            }
            set {
                if ((this.currentStateField.Equals(value) != true)) {
                    this.currentStateField = value;
                    this.RaisePropertyChanged("currentState");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=4)]
        public SELVETRO.Common.EntityObjects.Plugin.IssueType alertType {
            get {
                return this.alertTypeField;
            }
            set {
                // alertType is compared with Equals, so storing an equal IssueType again raises no
                // event.
                if ((this.alertTypeField.Equals(value) != true)) {
                    this.alertTypeField = value;
                    this.RaisePropertyChanged("alertType");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			// Reading the event into a local means a handler removed concurrently cannot turn the
			// checked delegate null before it is invoked.
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
