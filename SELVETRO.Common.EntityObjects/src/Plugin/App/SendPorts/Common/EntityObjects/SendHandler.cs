/*
 * Describes the handler of a send port, a default flag, a host name and a ProtocolType, as a
 * change-notifying data contract. Setters raise PropertyChanged only when the new value differs;
 * for transportType that means a different instance.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "SendHandler")]
    public class SendHandler : INotifyPropertyChanged
    {
        private bool IsDefaultField;
        /// <summary>
        /// Required, and still emitted when false because EmitDefaultValue is not turned off; a
        /// document without IsDefault fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDefault
        {
            get
            {
                return this.IsDefaultField;
            }
            set
            {
                if ((this.IsDefaultField.Equals(value) != true))
                {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged("IsDefault");
                }
            }
        }

        private string hostNameField;
        /// <summary>
        /// Required and not emitted at default, so hostName and transportType must both be non-null
        /// before serializing.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string hostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                if ((this.hostNameField != value))
                {
                    this.hostNameField = value;
                    this.RaisePropertyChanged("hostName");
                }
            }
        }

        private ProtocolType transportTypeField;
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public ProtocolType transportType
        {
            get
            {
                return this.transportTypeField;
            }
            set
            {
                // Reference inequality: replacing the ProtocolType with a new object holding the
                // same name still raises the event.
                if ((this.transportTypeField != value))
                {
                    this.transportTypeField = value;
                    this.RaisePropertyChanged("transportType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate to a local before the null test.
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
