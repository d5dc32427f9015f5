/*
 * Holds one process monitoring setting for send ports as a change-notifying data contract, along
 * with a list type whose entries serialize under a fixed item name. Setters store the value and
 * raise PropertyChanged with the property's name, but skip the event when the new value equals the
 * current one; monitoringType is the exception. No member sets Order, so elements appear
 * alphabetically, from businessDayEnd to name. Its contract namespace differs from the
 * ReceiveLocations type of the same name, so the two are distinct on the wire.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "ProcessMonitorConfigCollection", ItemName = "processMonCollection")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    public class ProcessMonitorConfigCollection : List<ProcessMonitorConfig>
    {
    }

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "ProcessMonitorConfig")]
    public class ProcessMonitorConfig : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Required with EmitDefaultValue false: a null name throws on serialization, and an absent
        /// one throws on deserialization.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((this.nameField != value))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        private int minimumInstCountField;
        [DataMember]
        public int minimumInstCount
        {
            get
            {
                return this.minimumInstCountField;
            }
            set
            {
                // Value comparison on the int: assigning 3 when 3 is stored raises nothing, while
                // assigning 4 raises once.
                if ((this.minimumInstCountField.Equals(value) != true))
                {
                    this.minimumInstCountField = value;
                    this.RaisePropertyChanged("minimumInstCount");
                }
            }
        }

        private int businessDayStartField;
        /// <summary>
        /// businessDayStart and businessDayEnd are independent ints; nothing here checks their
        /// range or that one precedes the other.
        /// </summary>
        [DataMember]
        public int businessDayStart
        {
            get
            {
                return this.businessDayStartField;
            }
            set
            {
                if ((this.businessDayStartField.Equals(value) != true))
                {
                    this.businessDayStartField = value;
                    this.RaisePropertyChanged("businessDayStart");
                }
            }
        }

        private int businessDayEndField;
        [DataMember]
        public int businessDayEnd
        {
            get
            {
                return this.businessDayEndField;
            }
            set
            {
                if ((this.businessDayEndField.Equals(value) != true))
                {
                    this.businessDayEndField = value;
                    this.RaisePropertyChanged("businessDayEnd");
                }
            }
        }

        private string csvMonitoringDaysField;

        /// <summary>
        /// Must be non-null to serialize and present to deserialize; the string is kept exactly as
        /// given, with no check of its contents.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string csvMonitoringDays
        {
            get
            {
                return this.csvMonitoringDaysField;
            }
            set
            {
                if ((this.csvMonitoringDaysField != value))
                {
                    this.csvMonitoringDaysField = value;
                    this.RaisePropertyChanged("csvMonitoringDays");
                }
            }
        }

        private ProcessMonitoringType monitoringTypeField;
        [DataMember]
        public ProcessMonitoringType monitoringType
        {
            get
            {
                return monitoringTypeField;
            }
            // No equality check here, so every assignment, even of the current value, notifies
            // listeners.
            set
            {
                monitoringTypeField = value;
                RaisePropertyChanged("monitoringType");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Works on a local copy of the event delegate, so a concurrent unsubscribe after the null
        /// check cannot leave a null to invoke.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if ((eh != null))
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
