/*
 * Carries the outcome of one request: a numeric returned code, a description, the response text
 * and the response time. All four members are required, so deserializing a payload that lacks any
 * of them throws, and null strings are emitted rather than skipped. Setters fire PropertyChanged
 * only when the stored value changes, by value for the numbers and by reference for the strings.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [DataContract(Name="Header", Namespace="http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class ResponseResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private float returnedCodeField;
        
        private string responseDescField;
        
        private string responseTextField;
        
        private double responseTimeField;
        
        /// <summary>
        /// The code is held as a float, which stores integer codes such as 404 exactly;
        /// float.Equals then compares by value, so setting 404 twice raises one event.
        /// </summary>
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=1)]
        public float returnedCode {
            get {
                return this.returnedCodeField;
            }
            set {
                if ((this.returnedCodeField.Equals(value) != true)) {
                    this.returnedCodeField = value;
                    this.RaisePropertyChanged("returnedCode");
                }
            }
        }
        
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=2)]
        public string responseDesc {
            get {
                return this.responseDescField;
            }
            set {
                if ((object.ReferenceEquals(this.responseDescField, value) != true)) {
                    this.responseDescField = value;
                    this.RaisePropertyChanged("responseDesc");
                }
            }
        }
        
        /// <summary>
        /// Reference comparison: replacing the text with an equal but separate string instance
        /// still notifies listeners.
        /// </summary>
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=3)]
        public string responseText {
            get {
                return this.responseTextField;
            }
            set {
                if ((object.ReferenceEquals(this.responseTextField, value) != true)) {
                    this.responseTextField = value;
                    this.RaisePropertyChanged("responseText");
                }
            }
        }
        
        /// <summary>
        /// double.Equals compares by value and treats NaN as equal to itself, so repeating the same
        /// time, NaN included, raises nothing.
        /// </summary>
        [DataMember(IsRequired=true, EmitDefaultValue=true, Order=4)]
        public double responseTime {
            get {
                return this.responseTimeField;
            }
            set {
                if ((this.responseTimeField.Equals(value) != true)) {
                    this.responseTimeField = value;
                    this.RaisePropertyChanged("responseTime");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Taking a local copy of the event avoids a null call if the last subscriber detaches
        /// between the check and the invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
