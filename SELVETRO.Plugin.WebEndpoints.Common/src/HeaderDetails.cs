/*
 * Pairs an on/off flag with a Headers object in a serializable contract. Each property assignment
 * stores the value and announces the property's name through PropertyChanged.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.Runtime.Serialization.DataContractAttribute(Name = "HeaderDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class HeaderDetails : INotifyPropertyChanged
    {
        private bool enabledField;

        private Headers headersField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public bool enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                if ((object)this.enabledField != (object)value)
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue is false here, so a null headers value produces no element at all.
        /// Reading XML without the element leaves headers null, so code using it must test for null
        /// even when enabled is true.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false, Order = 2)]      
        public Headers headers
        {
            get
            {
                return this.headersField;
            }
            set
            {
                // Only a different Headers reference counts as a change. Altering the existing
                // Headers object in place raises nothing on this instance.
                if ((object)(this.headersField) != (object)(value))
                {
                    this.headersField = value;
                    this.RaisePropertyChanged("headers");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler to a local means a subscriber detached between the check and the
        /// call does not lead to a call through null.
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
