/*
 * Has the same shape as the JSON alert contract, but expectedState and currentState are booleans
 * compared with Equals, while value stays a string compared by reference. Each setter assigns and
 * notifies only on a real change. All four members are optional with defaults emitted, so false
 * states appear in the output. The member order on the wire is alertType, expectedState,
 * currentState, value.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "KeywordAlertObject", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class KeywordAlertObject : INotifyPropertyChanged
    {
        private string valueField;

        private bool expectedStateField;

        private bool currentStateField;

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
        /// Both states default to false, so a fresh object serializes them as false. Setting
        /// expectedState to false then raises nothing, because the value is unchanged.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public bool expectedState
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
        public bool currentState
        {
            get
            {
                return this.currentStateField;
            }
            set
            {
                // Going from false to true raises one event; assigning true again raises none.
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
                // This is a reference check: two distinct string instances with equal text count
                // as a change and fire the event.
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
            // Snapshots the handler list so the null test and the invocation act on the same
            // delegate.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
