/*
 * Wraps a transport protocol's name in its own serializable contract, so the transport type sits
 * as a nested element under its owner. The setter raises PropertyChanged only when a different
 * string instance is assigned.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "ProtocolType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class ProtocolType : INotifyPropertyChanged
    {
        private string nameField;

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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the event into a local before checking it, so the check and the call see the same
        /// handler list.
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
