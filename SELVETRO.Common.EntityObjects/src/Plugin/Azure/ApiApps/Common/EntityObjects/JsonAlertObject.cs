/*
 * Carries an alert type together with expected and current states and a value, all strings apart
 * from the alert type, for data contract serialization and change notification. Setters skip both
 * the store and the event when the incoming value matches, using Equals for alertType and
 * reference identity for the strings. Every member is optional and emitted even when null, so an
 * empty instance still writes all four entries in the order alertType, expectedState,
 * currentState, value.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "JsonAlertObject", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class JsonAlertObject : INotifyPropertyChanged
    {
        private string valueField;

        private string expectedStateField;

        private string currentStateField;

        private IssueType alertTypeField;

        /// <summary>
        /// Written first. Because EmitDefaultValue is true, its default value appears in the output
        /// instead of being dropped.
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
                // A null expectedState is serialized as an explicit null entry rather than
                // omitted. Setting null over null raises nothing, since the references match.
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
                if ((object.ReferenceEquals(this.currentStateField, value) != true))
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
                // Two distinct string instances holding the same text count as a change here and
                // fire the event.
                if ((object.ReferenceEquals(this.valueField, value) != true))
                {
                    this.valueField = value;
                    this.RaisePropertyChanged("value");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only setters whose value actually changed call this, passing the member's name as it
        /// appears in the contract.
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
