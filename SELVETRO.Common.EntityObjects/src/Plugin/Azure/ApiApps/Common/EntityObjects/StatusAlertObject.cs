/*
 * Holds a float value, boolean expected and current states, and an alert type as an optional data
 * contract with change notification. Unlike the other alert objects in this namespace, value comes
 * first and alertType last in the serialized order. All members are compared with Equals. Each is
 * written even at its default, so a new instance serializes 0, false, false and the alert type's
 * default.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "StatusAlertObject", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class StatusAlertObject : INotifyPropertyChanged
    {
        private float valueField;

        private bool expectedStateField;

        private bool currentStateField;

        private IssueType alertTypeField;

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public float value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                // float.Equals treats NaN as equal to NaN, so assigning NaN again raises nothing,
                // while changing 1.0f to 1.5f fires one event.
                if ((this.valueField.Equals(value) != true))
                {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public bool expectedState
        {
            get
            {
                return this.expectedStateField;
            }
            set
            {
                // Booleans default to false, so a first assignment of false raises no event; only
                // true does.
                if ((this.expectedStateField.Equals(value) != true))
                {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public bool currentState
        {
            get
            {
                return this.currentStateField;
            }
            set
            {
                if ((this.currentStateField.Equals(value) != true))
                {
                    this.currentStateField = value;
                    this.RaisePropertyChanged("currentState");
                }
            }
        }

        /// <summary>
        /// Order 4 places alertType after the value and both states.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoked once per real change, with the member's contract name.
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
