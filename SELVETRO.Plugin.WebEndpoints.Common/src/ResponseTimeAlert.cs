/*
 * Pairs an enabled flag with a responseTimeAlerts list of ResponseAlertObject items. Both members
 * are optional in the contract, and reassigning either one raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "ResponseTimeAlert", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class ResponseTimeAlert : INotifyPropertyChanged
    {

        private bool enabledField;

        private ResponseAlertObjects responseTimeAlertsField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Input without this element deserializes as false. Output always includes it, false
        /// included.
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
                // bool.Equals guards the event: setting false while false is already held does
                // nothing.
                if ((this.enabledField.Equals(value) != true))
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// The list is skipped in the output when at its default value. Because the member is
        /// optional, input may leave it out entirely.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public ResponseAlertObjects responseTimeAlerts
        {
            get
            {
                return this.responseTimeAlertsField;
            }
            set
            {
                // Adding to or removing from the held list does not come through here. Only
                // assigning a different list instance raises responseTimeAlerts.
                if ((object.ReferenceEquals(this.responseTimeAlertsField, value) != true))
                {
                    this.responseTimeAlertsField = value;
                    this.RaisePropertyChanged("responseTimeAlerts");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Taking a local copy of the handler avoids invoking a delegate that became null after
            // the check.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
