/*
 * Models a receive location as a data contract with per-property change notification, and a list
 * type that serializes each entry under a receiveLocation element. Each setter compares old and
 * new values and calls RaisePropertyChanged with the property name only on a change, so listeners
 * see one event per real update. Explicit Order values fix the element sequence: name, which has
 * no Order, comes first, then description through isOrphaned at Order 1 to 7, then receiveHandler
 * at 16. The gap before 16 changes nothing, because only relative order counts. Derived contracts
 * append their own members after all of these.
 */
namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ReceiveLocation")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed and suppressed!")]
    public class ReceiveLocation : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Required and omitted at default: a null name makes serialization throw, and incoming XML
        /// must carry it.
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


        private string descriptionField;
        /// <summary>
        /// Optional and omitted when null, so a location without a description writes no element
        /// and reads back as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                if ((this.descriptionField != value))
                {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }


        private string receivePortNameField;
        /// <summary>
        /// Required but not emitted at default, so receivePortName must be non-null before
        /// serializing or the serializer throws.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2, IsRequired = true)]
        public string receivePortName
        {
            get
            {
                return this.receivePortNameField;
            }
            set
            {
                if ((this.receivePortNameField != value))
                {
                    this.receivePortNameField = value;
                    this.RaisePropertyChanged("receivePortName");
                }
            }
        }


        private string addressField;
        /// <summary>
        /// Same constraint as receivePortName: a null address fails serialization, and a missing
        /// one fails deserialization.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3, IsRequired = true)]
        public string address
        {
            get
            {
                return this.addressField;
            }
            set
            {
                if ((this.addressField != value))
                {
                    this.addressField = value;
                    this.RaisePropertyChanged("address");
                }
            }
        }

        private bool isPrimaryField;
        /// <summary>
        /// Required booleans are always written, false included, because EmitDefaultValue keeps its
        /// default of true.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public bool isPrimary
        {
            get
            {
                return this.isPrimaryField;
            }
            set
            {
                if ((this.isPrimaryField.Equals(value) != true))
                {
                    this.isPrimaryField = value;
                    this.RaisePropertyChanged("isPrimary");
                }
            }
        }

        private bool isEnabledField;
        [DataMember(Order = 5, IsRequired = true)]
        public bool isEnabled
        {
            get
            {
                return this.isEnabledField;
            }
            set
            {
                if ((this.isEnabledField.Equals(value) != true))
                {
                    this.isEnabledField = value;
                    this.RaisePropertyChanged("isEnabled");
                }
            }
        }

        private bool isTwoWayField;
        [DataMember(Order = 6, IsRequired = true)]
        public bool isTwoWay
        {
            get
            {
                return this.isTwoWayField;
            }
            set
            {
                if ((this.isTwoWayField.Equals(value) != true))
                {
                    this.isTwoWayField = value;
                    this.RaisePropertyChanged("isTwoWay");
                }
            }
        }

        private bool isOrphanedField;
        /// <summary>
        /// Not required, so documents without isOrphaned deserialize with it left false.
        /// </summary>
        [DataMember(Order = 7, IsRequired = false)]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        private ReceiveHandler receiveHandlerField;
        /// <summary>
        /// Optional and omitted when null; the handler's own required members are checked only when
        /// one is present.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 16)]
        public ReceiveHandler receiveHandler
        {
            get
            {
                return this.receiveHandlerField;
            }
            set
            {
                // Compares references, so only a different ReceiveHandler instance raises the
                // event; edits inside the current handler raise nothing here.
                if ((this.receiveHandlerField != value))
                {
                    this.receiveHandlerField = value;
                    this.RaisePropertyChanged("receiveHandler");
                }
            }
        }

        /// <summary>
        /// The event is not a data member, so subscribers are not serialized.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; copying the delegate to a local keeps the
        /// null check and the call consistent if subscribers change concurrently.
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

    [CollectionDataContract(ItemName = "receiveLocation", Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ReceiveLocationCollection")]
    [SuppressMessage("Microsoft.Usage", "CA2232:MarkWindowsFormsEntryPointsWithStaThread")]
    public class ReceiveLocationCollection : List<ReceiveLocation>
    {
    }
}
