/*
 * Holds a send port's primary transport for serialization; only the address is exposed as a data
 * member and raises PropertyChanged on change. The remaining fields have no property or DataMember
 * attribute, so they are neither serialized nor reachable from outside the class.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "TransportInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class TransportInfo : INotifyPropertyChanged
    {
        private string addressField;
        private bool isPrimaryField;
        private long retryCountField;
        private long retryIntervalField;
        private bool serviceWindowEnabledField;
        private DateTime fromTimeField;
        private DateTime toTimeField;
        private ProtocolType transportTypeField;
        private SendHandler sendHandlerField;

        /// <summary>
        /// Required and never written as null, so a TransportInfo without an address cannot be
        /// serialized.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string address
        {
            get { return this.addressField; }
            set
            {
                if ((object.ReferenceEquals(this.addressField, value) != true))
                {
                    this.addressField = value;
                    this.RaisePropertyChanged(nameof(this.address));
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
