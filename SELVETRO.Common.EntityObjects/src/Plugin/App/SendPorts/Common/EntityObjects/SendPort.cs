/*
 * Models a send port as a data contract with change notification, and a list type whose items
 * serialize under a sendPort element. Each setter raises PropertyChanged with its property name
 * only on a real change. Strings are compared by content, value members with Equals and
 * primaryTransport by reference. The unordered name and status are written first, alphabetically,
 * then isDynamic, isTwoWay, applicationName and primaryTransport by their Order values; gaps
 * between Order numbers have no effect.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "SendPort")]
    public class SendPort : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Required with EmitDefaultValue false, so a null name throws during serialization and a
        /// missing one throws during deserialization.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = true)]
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

        private PortStatus statusField;
        /// <summary>
        /// status is always written; Equals decides whether a new value differs from the stored
        /// one.
        /// </summary>
        [DataMember]
        public PortStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                if ((this.statusField.Equals(value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        private bool isDynamicField;
        /// <summary>
        /// Optional flags with default emission: false is written, and a missing element leaves the
        /// flag false.
        /// </summary>
        [DataMember(Order = 2)]
        public bool isDynamic
        {
            get
            {
                return this.isDynamicField;
            }
            set
            {
                if ((this.isDynamicField.Equals(value) != true))
                {
                    this.isDynamicField = value;
                    this.RaisePropertyChanged("isDynamic");
                }
            }
        }

        private bool isTwoWayField;
        [DataMember(Order = 3)]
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

        private string applicationNameField;
        /// <summary>
        /// Optional and omitted when null, so it reads back as null if not sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                if ((this.applicationNameField != value))
                {
                    this.applicationNameField = value;
                    this.RaisePropertyChanged("applicationName");
                }
            }
        }

        private TransportInfo primaryTransportField;
        /// <summary>
        /// Omitted when null; when set, the TransportInfo's required address must itself be
        /// non-null.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public TransportInfo primaryTransport
        {
            get
            {
                return this.primaryTransportField;
            }
            set
            {
                // Reference comparison: a new TransportInfo with the same address still raises the
                // event, and edits to the current one do not.
                if ((this.primaryTransportField != value))
                {
                    this.primaryTransportField = value;
                    this.RaisePropertyChanged("primaryTransport");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reading the event into a local makes the null check and the call use the same delegate,
        /// even if handlers are removed concurrently.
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

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "SendPortCollection", ItemName = "sendPort")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    public class SendPortCollection : List<SendPort>
    {
    }
}
