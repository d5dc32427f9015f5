/*
 * Holds a single required transport name as a data contract, and raises PropertyChanged when a
 * different string instance is assigned. ExplorerOMManager creates one from a BizTalk transport
 * type and attaches it to a ReceiveHandler.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ProtocolType", Namespace = "http://schemas.example/plugin/Application/ReceiveLocations/1.0")]
    public class ProtocolType : INotifyPropertyChanged
    {
        private string nameField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            // A null name is accepted here, but serializing it throws because the member is
            // required and not emitted when default.
            set { if ((object.ReferenceEquals(nameField, value) != true)) { nameField = value; this.RaisePropertyChanged("name"); } }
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
