/*
 * Records a numeric alert: an alert type, expected and current states held as doubles, and a
 * string value, serialized as an optional data contract with change notification. The doubles and
 * the alert type are compared with Equals before storing, and the string by reference. An event
 * fires only when the stored value changes. All members are written even at their defaults, so
 * zero states appear as 0.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "ResponseAlertObject", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class ResponseAlertObject : INotifyPropertyChanged
    {
        private string valueField;

        private double expectedStateField;

        private double currentStateField;

        private IssueType alertTypeField;

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public IssueType alertType
        {
            get
            {
                return this.alertTypeField;
            }
            set
            {
                if ((this.alertTypeField.Equals(value) != true))
                {
                    this.alertTypeField = value;
                    this.RaisePropertyChanged("alertType");
                }
            }
        }

        /// <summary>
        /// double.Equals treats 0.0 and -0.0 as equal and NaN as equal to NaN. Moving from 0.0 to
        /// -0.0, or assigning NaN a second time, therefore raises nothing.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public double expectedState
        {
            get
            {
                return this.expectedStateField;
            }
            set
            {
                if ((this.expectedStateField.Equals(value) != true))
                {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public double currentState
        {
            get
            {
                return this.currentStateField;
            }
            set
            {
                // Same rule as expectedState: a value that compares equal leaves both the field
                // and any listeners untouched.
                if ((this.currentStateField.Equals(value) != true))
                {
                    this.currentStateField = value;
                    this.RaisePropertyChanged("currentState");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                // Strings compare by reference here, unlike the doubles above.
                if ((object.ReferenceEquals(this.valueField, value) != true))
                {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called with the contract member name, so listeners can tell which of the four values
        /// moved.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
