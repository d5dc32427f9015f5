/*
 * Has the same four members and order as the JSON alert contract: alertType, then expectedState,
 * currentState and value as strings. Setters compare alertType with Equals and the strings by
 * reference, and only a detected change stores the value and raises PropertyChanged. All members
 * are optional and written even when null, so every instance writes all four entries.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "XmlAlertObject", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class XmlAlertObject : INotifyPropertyChanged
    {
        private string valueField;

        private string expectedStateField;

        private string currentStateField;

        private IssueType alertTypeField;

        /// <summary>
        /// First on the wire, and its default value is emitted rather than skipped.
        /// </summary>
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

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public string expectedState
        {
            get
            {
                return this.expectedStateField;
            }
            set
            {
                // A separately allocated string with the same text as the current one still passes
                // this check, which stores the new instance and raises the event.
                if ((object.ReferenceEquals(this.expectedStateField, value) != true))
                {
                    this.expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public string currentState
        {
            get
            {
                return this.currentStateField;
            }
            set
            {
                // Assigning null over null is skipped, since both references are null.
                if ((object.ReferenceEquals(this.currentStateField, value) != true))
                {
                    this.currentStateField = value;
                    this.RaisePropertyChanged("currentState");
                }
            }
        }

        /// <summary>
        /// Null values appear as explicit null entries because EmitDefaultValue is true.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.valueField, value) != true))
                {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reads the event field once, so the null check and the call use the same delegate.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
