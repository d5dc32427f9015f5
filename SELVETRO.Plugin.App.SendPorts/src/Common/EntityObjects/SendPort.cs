/*
 * Serializable description of a send port, used as the element type of SendPortCollection and as
 * the base of MonitoringSendPort. Its properties hold the name, status, owning application, the
 * dynamic and two-way flags and the primary transport, and each one raises PropertyChanged through
 * RaisePropertyChanged when its value changes. Strings and the transport object are compared by
 * reference, while the enum and the flags are compared by value. Order values on some members fix
 * the element sequence, so a reader of the XML has to expect members in that order.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "SendPort", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class SendPort : INotifyPropertyChanged
    {
        private string nameField;
        private PortStatus statusField;
        private bool isDynamicField;
        private bool isTwoWayField;
        private string applicationNameField;
        /// <summary>
        /// descriptionField has no property and no DataMember, so it is never serialized.
        /// </summary>
        private string descriptionField;
        private TransportInfo primaryTransportField;

        /// <summary>
        /// With IsRequired and EmitDefaultValue=false, a port whose name is null cannot be written,
        /// and input without a name is rejected.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return this.nameField; }
            set
            {
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged(nameof(this.name));
                }
            }
        }

        /// <summary>
        /// With no Order set, name and status are written before the ordered members, which then
        /// follow in ascending order 2, 3, 4, 13.
        /// </summary>
        [DataMember]
        public PortStatus status
        {
            get { return this.statusField; }
            set
            {
                // Boxed Equals on the enum compares values, so reassigning the same status raises
                // nothing.
                if ((this.statusField.Equals(value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged(nameof(this.status));
                }
            }
        }

        [DataMember(Order = 2)]
        public bool isDynamic
        {
            get { return this.isDynamicField; }
            set
            {
                if ((this.isDynamicField.Equals(value) != true))
                {
                    this.isDynamicField = value;
                    this.RaisePropertyChanged(nameof(this.isDynamic));
                }
            }
        }

        [DataMember(Order = 3)]
        public bool isTwoWay
        {
            get { return this.isTwoWayField; }
            set
            {
                if ((this.isTwoWayField.Equals(value) != true))
                {
                    this.isTwoWayField = value;
                    this.RaisePropertyChanged(nameof(this.isTwoWay));
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue=false omits this element entirely when it is null, so a reader sees it
        /// as missing rather than empty.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string applicationName
        {
            get { return this.applicationNameField; }
            set
            {
                if ((object.ReferenceEquals(this.applicationNameField, value) != true))
                {
                    this.applicationNameField = value;
                    this.RaisePropertyChanged(nameof(this.applicationName));
                }
            }
        }

        /// <summary>
        /// Omitted from the output when null; ExplorerOMManager leaves it null for a port that
        /// reports no primary transport.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 13)]
        public TransportInfo primaryTransport
        {
            get { return this.primaryTransportField; }
            set
            {
                if ((object.ReferenceEquals(this.primaryTransportField, value) != true))
                {
                    this.primaryTransportField = value;
                    this.RaisePropertyChanged(nameof(this.primaryTransport));
                }
            }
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
}
