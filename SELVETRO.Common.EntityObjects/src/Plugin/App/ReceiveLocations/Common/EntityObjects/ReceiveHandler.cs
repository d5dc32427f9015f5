/*
 * Describes the handler of a receive location, a host name and a ProtocolType, as a data contract
 * whose setters notify listeners only on change.
 */
namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ReceiveHandler")]
    public class ReceiveHandler: INotifyPropertyChanged
    {
        private string hostNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string hostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                // Ordinal string comparison by content; setting the same host name again does
                // nothing.
                if ((this.hostNameField != value))
                {
                    this.hostNameField = value;
                    this.RaisePropertyChanged("hostName");
                }
            }
        }

        private ProtocolType transportTypeField;
        /// <summary>
        /// Required and omitted at default, so a null transportType cannot be serialized.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public ProtocolType transportType
        {
            get
            {
                return this.transportTypeField;
            }
            set
            {
                // Reference comparison: a new ProtocolType with the same name still raises the
                // event, while changes made inside the current ProtocolType never reach this
                // object's listeners.
                if ((this.transportTypeField != value))
                {
                    this.transportTypeField = value;
                    this.RaisePropertyChanged("transportType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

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
