/*
 * Holds proxy connection settings: server name and port, an enabled flag, an optional user name,
 * password and domain, and a useGatewayProxy flag. Setters follow the change-check-then-notify
 * pattern, comparing value types with Equals and strings by reference. The server, port and
 * credential members are left out of the output at their defaults, while both boolean flags are
 * always written. enabled and useGatewayProxy share Order 3, and the data contract serializer
 * breaks such ties alphabetically. The written order is therefore proxyServerName, proxyPort,
 * enabled, useGatewayProxy, proxyUserName, proxyPassword, proxyDomain.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "ProxySettings", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class ProxySettings : INotifyPropertyChanged
    {
        private string proxyServerNameField;

        private int proxyPortField;

        private bool enabledField;

        private string proxyUserNameField;

        private string proxyPasswordField;

        private string proxyDomainField;

        private bool useGatewayProxyField;

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string proxyServerName
        {
            get
            {
                return this.proxyServerNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.proxyServerNameField, value) != true))
                {
                    this.proxyServerNameField = value;
                    this.RaisePropertyChanged("proxyServerName");
                }
            }
        }

        /// <summary>
        /// Because EmitDefaultValue is false, a port of 0 is omitted entirely. A reader then sees 0
        /// again, since the field keeps its default.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public int proxyPort
        {
            get
            {
                return this.proxyPortField;
            }
            set
            {
                // Setting 8080 twice raises the event once: on the second call, the Equals check
                // finds the field already holds 8080.
                if ((this.proxyPortField.Equals(value) != true))
                {
                    this.proxyPortField = value;
                    this.RaisePropertyChanged("proxyPort");
                }
            }
        }

        /// <summary>
        /// Written even when false, unlike the name and port members above.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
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

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public string proxyUserName
        {
            get
            {
                return this.proxyUserNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.proxyUserNameField, value) != true))
                {
                    this.proxyUserNameField = value;
                    this.RaisePropertyChanged("proxyUserName");
                }
            }
        }

        /// <summary>
        /// A null password is skipped on output, and only a different string reference triggers the
        /// notification.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public string proxyPassword
        {
            get
            {
                return this.proxyPasswordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.proxyPasswordField, value) != true))
                {
                    this.proxyPasswordField = value;
                    this.RaisePropertyChanged("proxyPassword");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public string proxyDomain
        {
            get
            {
                return this.proxyDomainField;
            }
            set
            {
                if ((object.ReferenceEquals(this.proxyDomainField, value) != true))
                {
                    this.proxyDomainField = value;
                    this.RaisePropertyChanged("proxyDomain");
                }
            }
        }

        /// <summary>
        /// Shares Order 3 with enabled. Because it comes later alphabetically, it is written after
        /// enabled and before proxyUserName at Order 4.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public bool useGatewayProxy
        {
            get
            {
                return this.useGatewayProxyField;
            }
            set
            {
                if ((this.useGatewayProxyField.Equals(value) != true))
                {
                    this.useGatewayProxyField = value;
                    this.RaisePropertyChanged("useGatewayProxy");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the call on the same delegate if subscribers
            // change concurrently.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
