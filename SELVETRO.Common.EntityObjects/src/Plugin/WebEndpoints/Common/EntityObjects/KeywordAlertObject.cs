/*
 * Describes a keyword alert rule in which expected and current state are booleans rather than
 * strings, paired with an IssueType and the keyword text in value. Setters notify PropertyChanged
 * only on a real change, and the serializer emits the four members in Order 1 to 4.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="KeywordAlertObject", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class KeywordAlertObject : object, System.ComponentModel.INotifyPropertyChanged {

        private string valueField;

        /// <summary>
        /// A bool that is absent from incoming data deserializes as false, the same as an explicit
        /// false, since IsRequired=false and nothing else records whether it was present.
        /// </summary>
        private bool expectedStateField;

        private bool currentStateField;

        private SELVETRO.Common.EntityObjects.Plugin.IssueType alertTypeField;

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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public bool expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                // Because bool.Equals decides notification, true to true is silent while false to
                // true raises "expectedState" exactly once.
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
        public string value {
            get {
                return this.valueField;
            }
            set {
                // Unlike the bool members, value is compared by reference, so null to null raises
                // nothing while null to any string instance raises "value".
                if ((object.ReferenceEquals(this.valueField, value) != true)) {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			// Reading PropertyChanged into a local keeps the null check and the invocation on the
			// same delegate even if subscribers change in between.
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
