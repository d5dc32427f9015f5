/*
 * Represents a service instance with a state, a description and a count as a change-notifying data
 * contract. KnownType lets the serializer accept a MonitoringServiceInstance where a
 * ServiceInstance is declared, so monitoring data survives a round trip through the base type.
 * Subclasses raise their own change events through the protected RaisePropertyChanged.
 */
namespace SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ServiceInstance/1.0", Name = "ServiceInstance")]
    [KnownType(typeof(MonitoringServiceInstance))]
    public class ServiceInstance : INotifyPropertyChanged
    {
        private ServiceInstanceState serviceInstanceStateField;
        [DataMember]
        public ServiceInstanceState serviceInstanceState
        {
            get
            {
                return this.serviceInstanceStateField;
            }
            set
            {
                if ((this.serviceInstanceStateField.Equals(value) != true))
                {
                    this.serviceInstanceStateField = value;
                    this.RaisePropertyChanged("serviceInstanceState");
                }
            }
        }

        private string serviceInstanceDescField;
        /// <summary>
        /// The element is named serviceInstanceDescription after the property, not the field, and a
        /// null value is still written because EmitDefaultValue is left on.
        /// </summary>
        [DataMember]
        public string serviceInstanceDescription
        {
            get
            {
                return this.serviceInstanceDescField;
            }
            set
            {
                // Content comparison: the event fires only when the description text changes.
                if ((this.serviceInstanceDescField != value))
                {
                    this.serviceInstanceDescField = value;
                    this.RaisePropertyChanged("serviceInstanceDescription");
                }
            }
        }

        private int currentCountField;
        [DataMember]
        public int currentCount
        {
            get
            {
                return this.currentCountField;
            }
            set
            {
                if ((this.currentCountField.Equals(value) != true))
                {
                    this.currentCountField = value;
                    this.RaisePropertyChanged("currentCount");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before checking it, which keeps the call consistent if a
        /// handler is removed meanwhile.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = this.PropertyChanged;
            if ((eh != null))
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
