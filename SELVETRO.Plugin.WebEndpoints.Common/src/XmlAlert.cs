/*
 * Joins an enabled flag and an xmlAlerts object in an optional-member data contract. A
 * PropertyChanged event carrying the member's name is raised when a setter stores a changed value.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "XmlAlert", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class XmlAlert : INotifyPropertyChanged
    {
        private bool enabledField;

        private XmlAlertObjects xmlAlertsField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When this element is missing on read, the flag stays false. It is written even when
        /// false.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public bool enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                // The event fires only on a real change, for example false to true, not true to
                // true.
                if ((this.enabledField.Equals(value) != true))
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// Default values are not emitted for this member, and input may omit it.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public XmlAlertObjects xmlAlerts
        {
            get
            {
                return this.xmlAlertsField;
            }
            set
            {
                // Only a new reference passes this test. Changes inside the current object raise
                // no xmlAlerts event.
                if ((object.ReferenceEquals(this.xmlAlertsField, value) != true))
                {
                    this.xmlAlertsField = value;
                    this.RaisePropertyChanged("xmlAlerts");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a concurrent unsubscribe from leaving a null
            // handler between the check and the call.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
