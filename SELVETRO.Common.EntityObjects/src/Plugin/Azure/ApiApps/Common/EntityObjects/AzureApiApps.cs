/*
 * Holds one Azure API app record as a WCF data contract that also tells listeners when its
 * properties change. Each setter compares the incoming value with the stored one. Only when they
 * differ does it store the value and call RaisePropertyChanged with the property's name, which
 * raises PropertyChanged to any subscribers. The DataContract Name and Namespace, not the class
 * name, fix the XML element the serializer reads and writes, so renaming the class leaves the wire
 * format unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContractAttribute(Name = "ApiApps", Namespace = "http://schemas.vendor.example/plugin/AzureServices/ApiApps/1.0")]
    public class AzureApiApps : System.ComponentModel.INotifyPropertyChanged
    {
        private string nameField;
        private ApiAppstatus statusField;
        private bool isOrphanedField;
        private SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints webEndpointsField;

        /// <summary>
        /// IsRequired combined with EmitDefaultValue false means a null name cannot be serialized:
        /// the DataContractSerializer throws rather than leave out a required member, and a payload
        /// without name fails to deserialize.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Strings are compared by reference here, so assigning an equal but separate
                // string instance still raises PropertyChanged.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false)]
        public SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints webEndpoints
        {
            get
            {
                return this.webEndpointsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.webEndpointsField, value) != true))
                {
                    this.webEndpointsField = value;
                    this.RaisePropertyChanged("webEndpoints");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public ApiAppstatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                if ((this.statusField.Equals(value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// Order 6 places isOrphaned after the members without an Order, which the serializer
        /// writes alphabetically: name, status, webEndpoints, then isOrphaned.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, Order = 6)]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
