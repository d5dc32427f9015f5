/*
 * Describes one alert entry as a data contract: an IssueType, an expected and a current numeric
 * state, and a string value. Members serialize in Order 1 to 4, which differs from the order the
 * backing fields are declared in. None are required, so absent elements read back as the enum's
 * zero value, 0.0 and null. Each setter raises PropertyChanged only when the stored value changes.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="ResponseAlertObject", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class ResponseAlertObject : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string valueField;
        
        private double expectedStateField;
        
        private double currentStateField;
        
        private SELVETRO.Common.EntityObjects.Plugin.IssueType alertTypeField;
        
        /// <summary>
        /// The enum's Equals compares by value, so reassigning the same IssueType member is silent.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true, Order=1)]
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
        /// double.Equals treats NaN as equal to NaN, so setting NaN twice raises the event only the
        /// first time; 0.0 and -0.0 also compare equal, so switching between them raises nothing.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public double expectedState {
            get {
                return this.expectedStateField;
            }
            set {
                if ((this.expectedStateField.Equals(value) != true)) {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }
        
        /// <summary>
        /// Same value comparison as expectedState: assigning 5.0 when 5.0 is already stored does
        /// not notify.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public double currentState {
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
        
        /// <summary>
        /// Strings are compared by reference, so a new string with identical characters still
        /// counts as a change.
        /// </summary>
        [DataMember(IsRequired=false, EmitDefaultValue=true, Order=4)]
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
        
        /// <summary>
        /// The handler is copied to a local so that an unsubscribe on another thread cannot null it
        /// between the test and the call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
