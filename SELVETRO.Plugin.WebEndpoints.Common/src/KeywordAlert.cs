/*
 * Stores whether keyword alerting is on together with a keywordAlerts object, as an
 * optional-member data contract that notifies listeners of reassignment through PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "KeywordAlert", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class KeywordAlert : INotifyPropertyChanged
    {
        private bool enabledField;

        private KeywordAlertObjects keywordAlertsField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Because IsRequired is false, input lacking this element reads as false. EmitDefaultValue
        /// true keeps false in the output.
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
                // The event fires only when the stored bool differs from the new one.
                if ((this.enabledField.Equals(value) != true))
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// This member is omitted from the output when at its default value and tolerated as absent
        /// on input.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public KeywordAlertObjects keywordAlerts
        {
            get
            {
                return this.keywordAlertsField;
            }
            set
            {
                // Handing over the same instance again raises nothing, and neither does changing
                // that instance's contents.
                if ((object.ReferenceEquals(this.keywordAlertsField, value) != true))
                {
                    this.keywordAlertsField = value;
                    this.RaisePropertyChanged("keywordAlerts");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
