/*
 * Carries a send port transport protocol name as a data contract that tells listeners when the
 * name actually changes.
 */
namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Diagnostics.CodeAnalysis;

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPorts/1.0", Name = "ProtocolType")]
    public class ProtocolType : INotifyPropertyChanged
    {
        private string nameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Strings are compared by content, so only a different name raises
                // PropertyChanged.
                if ((this.nameField != value))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes a local copy of the delegate before testing it for null, so the invocation cannot
        /// hit a handler list emptied in between.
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
