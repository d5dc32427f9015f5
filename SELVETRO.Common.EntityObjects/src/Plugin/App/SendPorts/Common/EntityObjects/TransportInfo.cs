/*
 * Holds the address of a send port transport as a data contract that raises PropertyChanged when
 * the address changes.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "TransportInfo")]
    public class TransportInfo : INotifyPropertyChanged
    {
        private string addressField;
        /// <summary>
        /// Required and not emitted when null, so a TransportInfo with no address cannot be
        /// serialized, and incoming XML must include it.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate locally so the null check and the invocation agree.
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
