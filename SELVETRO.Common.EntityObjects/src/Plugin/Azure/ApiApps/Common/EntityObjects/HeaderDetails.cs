/*
 * Pairs an enabled flag with a Headers object as a serializable, change-notifying contract, using
 * the same store-then-notify setter pattern as the other entity types in this namespace.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "HeaderDetails", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class HeaderDetails : INotifyPropertyChanged
    {
        private bool enabledField;

        private Headers headersField;

        /// <summary>
        /// EmitDefaultValue is true, so false is still written rather than omitted.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public bool enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                if ((this.enabledField.Equals(value) != true))
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// A null headers reference is left out of the output. Replacing it with a different
        /// instance raises the event even if its contents match, because only references are
        /// compared.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public Headers headers
        {
            get
            {
                return this.headersField;
            }
            set
            {
                if ((object.ReferenceEquals(this.headersField, value) != true))
                {
                    this.headersField = value;
                    this.RaisePropertyChanged("headers");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null test and the invocation on the same delegate.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
