/*
 * Wraps a single required transport protocol name as a data contract that notifies listeners when
 * the name changes.
 */
namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ProtocolType")]
    public class ProtocolType : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Required with EmitDefaultValue false: a null name fails serialization, and a missing
        /// name element fails deserialization.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Reads the event into a local first so the null check and the invocation see the same
        /// delegate.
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
