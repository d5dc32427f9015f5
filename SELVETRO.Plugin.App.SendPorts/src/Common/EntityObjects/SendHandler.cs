/*
 * Describes the handler that sends a port's messages: a default flag, a host name and a nested
 * ProtocolType for the transport. Every setter skips the event when the value is unchanged and
 * otherwise raises PropertyChanged with that property's name through RaisePropertyChanged. The
 * host name and transport type are required and are never written as null, while the flag has no
 * EmitDefaultValue setting, so false is still serialized.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "SendHandler", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class SendHandler : INotifyPropertyChanged
    {
        private bool IsDefaultField;
        private string hostNameField;
        private ProtocolType transportTypeField;

        /// <summary>
        /// Required without EmitDefaultValue=false, so a false value is written out and does not
        /// trip the required check.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsDefault
        {
            get { return this.IsDefaultField; }
            set
            {
                if ((this.IsDefaultField.Equals(value) != true))
                {
                    this.IsDefaultField = value;
                    this.RaisePropertyChanged(nameof(this.IsDefault));
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string hostName
        {
            get { return this.hostNameField; }
            set
            {
                if ((object.ReferenceEquals(this.hostNameField, value) != true))
                {
                    this.hostNameField = value;
                    this.RaisePropertyChanged(nameof(this.hostName));
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public ProtocolType transportType
        {
            get { return this.transportTypeField; }
            set
            {
                // Compares object identity, so replacing the ProtocolType with a new instance that
                // holds the same name still counts as a change and raises the event.
                if ((object.ReferenceEquals(this.transportTypeField, value) != true))
                {
                    this.transportTypeField = value;
                    this.RaisePropertyChanged(nameof(this.transportType));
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
