/*
 * Describes receive locations as data contracts. ExplorerOMManager.MapReceiveLocations fills
 * ReceiveLocation from BizTalk's catalog: it sets the name, address, primary and enabled flags,
 * the port name, the two-way flag and the handler. MonitoringReceiveLocation adds expectedState
 * and setToExpectedState, which ChangeReceiveLocationStatus reads together with the inherited name
 * to decide whether to toggle a location. The two list types give the serialized element name of
 * each item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ReceiveLocation",
        Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0")]
    public class ReceiveLocation : INotifyPropertyChanged
    {
        private string nameField;
        private string descriptionField;
        private string receivePortNameField;
        private string addressField;
        private bool isPrimaryField;
        private bool isEnabledField;
        private bool isTwoWayField;
        private bool isOrphanedField;
        private ReceiveHandler receiveHandlerField;

        /// <summary>
        /// ChangeReceiveLocationStatus uses name as the key to find the location in BizTalk's
        /// receive ports.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            set { if ((object.ReferenceEquals(nameField, value) != true)) { nameField = value; this.RaisePropertyChanged("name"); } }
        }

        /// <summary>
        /// The Order values fix the element sequence in serialized XML. name has no Order, so it is
        /// written before these.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string description
        {
            get { return descriptionField; }
            set { if ((object.ReferenceEquals(descriptionField, value) != true)) { descriptionField = value; this.RaisePropertyChanged("description"); } }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string receivePortName
        {
            get { return receivePortNameField; }
            set { if ((object.ReferenceEquals(receivePortNameField, value) != true)) { receivePortNameField = value; this.RaisePropertyChanged("receivePortName"); } }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string address
        {
            get { return addressField; }
            set { if ((object.ReferenceEquals(addressField, value) != true)) { addressField = value; this.RaisePropertyChanged("address"); } }
        }

        /// <summary>
        /// Booleans keep the default EmitDefaultValue, so false is still written. IsRequired makes
        /// deserialization fail if the element is absent.
        /// </summary>
        [DataMember(IsRequired = true, Order = 4)]
        public bool isPrimary
        {
            get { return isPrimaryField; }
            set { if ((isPrimaryField.Equals(value) != true)) { isPrimaryField = value; this.RaisePropertyChanged("isPrimary"); } }
        }

        [DataMember(IsRequired = true, Order = 5)]
        public bool isEnabled
        {
            get { return isEnabledField; }
            set { if ((isEnabledField.Equals(value) != true)) { isEnabledField = value; this.RaisePropertyChanged("isEnabled"); } }
        }

        [DataMember(IsRequired = true, Order = 6)]
        public bool isTwoWay
        {
            get { return isTwoWayField; }
            set { if ((isTwoWayField.Equals(value) != true)) { isTwoWayField = value; this.RaisePropertyChanged("isTwoWay"); } }
        }

        /// <summary>
        /// MapReceiveLocations never sets isOrphaned, so locations it builds carry false here.
        /// </summary>
        [DataMember(IsRequired = false, Order = 7)]
        public bool isOrphaned
        {
            get { return isOrphanedField; }
            set { if ((isOrphanedField.Equals(value) != true)) { isOrphanedField = value; this.RaisePropertyChanged("isOrphaned"); } }
        }

        /// <summary>
        /// This member is null, and therefore left out of the XML, when MapReceiveLocations found
        /// no handler on the BizTalk location.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 16)]
        public ReceiveHandler receiveHandler
        {
            get { return receiveHandlerField; }
            set { if ((object.ReferenceEquals(receiveHandlerField, value) != true)) { receiveHandlerField = value; this.RaisePropertyChanged("receiveHandler"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The automatic properties here do not raise PropertyChanged; only the inherited members do.
    /// When serialized, the base-class members come before these.
    /// </summary>
    [DataContract(Name = "MonitoringReceiveLocation",
        Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0")]
    public class MonitoringReceiveLocation : ReceiveLocation
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// When this is false, ChangeReceiveLocationStatus still looks the location up but never
        /// changes its state, whatever expectedState says.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        /// <summary>
        /// This member is not required, so it may be null after deserialization.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ProcessMonitorConfigCollection processMonitorConfigCollection { get; set; }
    }

    [CollectionDataContract(Name = "MonitoringReceiveLocationCollection",
         Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0",
         ItemName = "monitoringReceiveLocation")]
    public class MonitoringReceiveLocationCollection : List<MonitoringReceiveLocation>
    {

    }

    [CollectionDataContract(Name = "ReceiveLocationCollection",
         Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0",
         ItemName = "receiveLocation")]
    public class ReceiveLocationCollection : List<ReceiveLocation>
    {
    }
}
