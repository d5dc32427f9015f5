/*
 * Combines an enabled switch and a statusCodeAlerts object into a data contract whose members are
 * both optional. Listeners learn of each real reassignment through PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "StatusCodeAlert", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class StatusCodeAlert : INotifyPropertyChanged
    {
        private bool enabledField;

        private StatusAlertObjects statusCodeAlertsField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Absent input leaves this false, and EmitDefaultValue true writes false out rather than
        /// omitting it.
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
                // Assigning the same bool again fires no event, because the value is compared with
                // Equals first.
                if ((this.enabledField.Equals(value) != true))
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// The serializer omits this member when it holds its default value, and accepts input that
        /// lacks it.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public StatusAlertObjects statusCodeAlerts
        {
            get
            {
                return this.statusCodeAlertsField;
            }
            set
            {
                // Reference equality decides here, so reassigning the instance already held is
                // silent. Mutating that instance's contents is also silent.
                if ((object.ReferenceEquals(this.statusCodeAlertsField, value) != true))
                {
                    this.statusCodeAlertsField = value;
                    this.RaisePropertyChanged("statusCodeAlerts");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is read once into a local, so the null test and the invocation see the
            // same delegate.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
