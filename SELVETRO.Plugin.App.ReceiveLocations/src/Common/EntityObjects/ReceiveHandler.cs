/*
 * Pairs a host name with a ProtocolType for one receive location. ExplorerOMManager fills it from
 * the BizTalk handler. Both members are required and not emitted when null, so serializing an
 * instance with either one unset throws.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ReceiveHandler",
        Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0")]
    public class ReceiveHandler : INotifyPropertyChanged
    {
        private string hostNameField;
        private ProtocolType transportTypeField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string hostName
        {
            get { return hostNameField; }
            set { if ((object.ReferenceEquals(hostNameField, value) != true)) { hostNameField = value; this.RaisePropertyChanged("hostName"); } }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public ProtocolType transportType
        {
            get { return transportTypeField; }
            // Only replacing the ProtocolType instance raises this event; renaming the existing
            // ProtocolType raises an event on that object, not on this one.
            set { if ((object.ReferenceEquals(transportTypeField, value) != true)) { transportTypeField = value; this.RaisePropertyChanged("transportType"); } }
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
