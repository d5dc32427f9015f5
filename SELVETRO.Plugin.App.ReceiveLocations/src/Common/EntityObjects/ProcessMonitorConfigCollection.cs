/*
 * Defines the serializable shape of process-monitoring settings. The shape is a list type whose
 * entries are written under the element "processMonCollection", and each entry holds a name,
 * csvMonitoringDays, minimumInstCount, businessDayStart, businessDayEnd and a monitoringType. Each
 * setter stores the value and raises PropertyChanged through RaisePropertyChanged. Most setters do
 * this only when the value differs: strings are compared by reference and ints by Equals.
 * monitoringType raises the event on every assignment.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    /// <summary>
    /// ItemName sets the XML element name used for each ProcessMonitorConfig entry when the list is
    /// serialized.
    /// </summary>
    [CollectionDataContract(Name = "ProcessMonitorConfigCollection", Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0",
        ItemName = "processMonCollection")]
    public class ProcessMonitorConfigCollection : List<ProcessMonitorConfig>
    { }

    [DataContract(Name = "ProcessMonitorConfig", Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0")]
    public class ProcessMonitorConfig : INotifyPropertyChanged
    {
        private string nameField;
        private string csvMonitoringDaysField;
        private int minimumInstCountField;
        private int businessDayStartField;
        private int businessDayEndField;
        private ProcessMonitoringType monitoringTypeField;

        /// <summary>
        /// IsRequired with EmitDefaultValue false means a null name makes DataContractSerializer
        /// throw on serialization, and a payload missing the element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            // Strings are compared by reference, so a different instance with the same text still
            // counts as a change and raises the event.
            set { if ((object.ReferenceEquals(nameField, value) != true)) { nameField = value; this.RaisePropertyChanged("name"); } }
        }

        [DataMember]
        public int minimumInstCount
        {
            get { return minimumInstCountField; }
            // Ints are compared by value, so assigning the current number again raises nothing.
            set { if ((minimumInstCountField.Equals(value) != true)) { minimumInstCountField = value; this.RaisePropertyChanged("minimumInstCount"); } }
        }

        [DataMember]
        public int businessDayStart
        {
            get { return businessDayStartField; }
            set { if ((businessDayStartField.Equals(value) != true)) { businessDayStartField = value; this.RaisePropertyChanged("businessDayStart"); } }
        }

        [DataMember]
        public int businessDayEnd
        {
            get { return businessDayEndField; }
            set { if ((businessDayEndField.Equals(value) != true)) { businessDayEndField = value; this.RaisePropertyChanged("businessDayEnd"); } }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string csvMonitoringDays
        {
            get { return csvMonitoringDaysField; }
            set { if ((object.ReferenceEquals(csvMonitoringDaysField, value) != true)) { csvMonitoringDaysField = value; this.RaisePropertyChanged("csvMonitoringDays"); } }
        }

        [DataMember]
        public ProcessMonitoringType monitoringType
        {
            get { return monitoringTypeField; }
            // There is no equality check, so assigning the same value still raises
            // PropertyChanged.
            set { monitoringTypeField = value; this.RaisePropertyChanged("monitoringType"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so that an unsubscribe between the null check and
        /// the call cannot leave a null delegate to invoke.
        /// </summary>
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
