/*
 * Adds monitoring fields to a service instance, with setters that reuse the inherited
 * RaisePropertyChanged and fire it only when a value changes. Its members serialize after the base
 * members, alphabetically: currentMonitoringStatus, errorLevel, isMonitoringRequired,
 * warningLevel.
 */
namespace SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ServiceInstance/1.0", Name = "MonitoringServiceInstance")]
    public class MonitoringServiceInstance : ServiceInstance
    {
        private bool isMonitoringRequiredField;
        /// <summary>
        /// EmitDefaultValue false: a false value writes no element, and reading a document without
        /// it leaves the flag false, so both true and false round-trip.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isMonitoringRequired
        {
            get
            {
                return this.isMonitoringRequiredField;
            }
            set
            {
                // Same test as the setters written with Equals: assigning true twice raises one
                // event.
                if (!this.isMonitoringRequiredField.Equals(value))
                {
                    this.isMonitoringRequiredField = value;
                    this.RaisePropertyChanged("isMonitoringRequired");
                }
            }
        }

        private int warningLevelField;
        /// <summary>
        /// warningLevel and errorLevel are independent ints; setting one never touches the other,
        /// and both are written even when 0.
        /// </summary>
        [DataMember]
        public int warningLevel
        {
            get
            {
                return this.warningLevelField;
            }
            set
            {
                if ((this.warningLevelField.Equals(value) != true))
                {
                    this.warningLevelField = value;
                    this.RaisePropertyChanged("warningLevel");
                }
            }
        }

        private int errorLevelField;
        [DataMember]
        public int errorLevel
        {
            get
            {
                return this.errorLevelField;
            }
            set
            {
                if ((this.errorLevelField.Equals(value) != true))
                {
                    this.errorLevelField = value;
                    this.RaisePropertyChanged("errorLevel");
                }
            }
        }

        private CurrentMonitoringStatus currentMonitoringStatusField;
        [DataMember]
        public CurrentMonitoringStatus currentMonitoringStatus
        {
            get
            {
                return this.currentMonitoringStatusField;
            }
            set
            {
                // Uses Equals on the stored value, so only a differing status raises
                // currentMonitoringStatus.
                if ((this.currentMonitoringStatusField.Equals(value) != true))
                {
                    this.currentMonitoringStatusField = value;
                    this.RaisePropertyChanged("currentMonitoringStatus");
                }
            }
        }
    }
}
