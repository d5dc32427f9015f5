/*
 * Holds one set of login and client credential values as a data contract for
 * DataContractSerializer, which writes the members in the sequence set by each Order value. Each
 * public property wraps a private backing field. Its setter stores the new value and then passes
 * the property's name to RaisePropertyChanged, which forwards it to any PropertyChanged
 * subscribers. No validation or interpretation of the values happens here; they are stored and
 * serialized exactly as assigned.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract(Name = "Credential", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class Credential : INotifyPropertyChanged
    {
        private string userNameField;

        private string passwordField;

        private string domainField;

        private string clientCertificateThumbprintField;

        private string tenantIdField;

        private string clientIdField;

        private string secretKeyField;

        private bool enabledField;

        private int authenticationTypeField;

        /// <summary>
        /// The first three members are marked IsRequired, so reading XML that lacks a userName,
        /// password or domain element throws. Because EmitDefaultValue is true, a null value is
        /// still written, as an empty element marked nil. A round trip therefore keeps the element
        /// even when the value is null.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 1)]
        public string userName
                {
            get
                    {
                return this.userNameField;
                    }
            set
                    {
                // The cast makes this a reference comparison. Assigning the same string instance
                // does nothing. A different instance with identical text still replaces the field
                // and raises the event.
                if ((object)this.userNameField != (object)value)
                        {
                    this.userNameField = value;
                    this.RaisePropertyChanged("userName");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 2)]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                if ((object)this.passwordField != (object)value)
                {
                    this.passwordField = value;
                    this.RaisePropertyChanged("password");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 3)]
        public string domain
        {
            get
            {
                return this.domainField;
            }
            set
            {
                if ((object)this.domainField != (object)value)
                {
                    this.domainField = value;
                    this.RaisePropertyChanged("domain");
                }
            }
        }

        /// <summary>
        /// From here on the members are optional. When one is missing from the XML its field keeps
        /// the default of a freshly created object: false for enabled, null for the strings and 0
        /// for authenticationType.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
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

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 5)]
        public string clientCertificateThumbprint
        {
            get
            {
                return this.clientCertificateThumbprintField;
            }
            set
            {
                if ((object)this.clientCertificateThumbprintField != (object)value)
                {
                    this.clientCertificateThumbprintField = value;
                    this.RaisePropertyChanged("clientCertificateThumbprint");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 6)]
        public string tenantId
        {
            get
            {
                return this.tenantIdField;
            }
            set
            {
                if ((object)this.tenantIdField != (object)value)
                {
                    this.tenantIdField = value;
                    this.RaisePropertyChanged("tenantId");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 7)]
        public string clientId
        {
            get
            {
                return this.clientIdField;
            }
            set
            {
                if ((object)this.clientIdField != (object)value)
                {
                    this.clientIdField = value;
                    this.RaisePropertyChanged("clientId");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 8)]
        public string secretKey
        {
            get
            {
                return this.secretKeyField;
            }
            set
            {
                if ((object)this.secretKeyField != (object)value)
                {
                    this.secretKeyField = value;
                    this.RaisePropertyChanged("secretKey");
                }
            }
        }

        /// <summary>
        /// authenticationType is a raw integer with no range check. Any value, including a negative
        /// one, is stored and serialized unchanged. This class gives its values no meaning.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 9)]
        public int authenticationType
        {
            get
            {
                return this.authenticationTypeField;
            }
            set
            {
                if ((object)this.authenticationTypeField != (object)value)
                {
                    this.authenticationTypeField = value;
                    this.RaisePropertyChanged("authenticationType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied into a local before the null test, so a subscriber removed on
        /// another thread between the test and the call cannot cause a call through null. With no
        /// subscribers nothing happens. The serializer creates instances without running
        /// constructors and assigns members through these setters. At that point no handlers are
        /// attached, so deserializing raises no events.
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
