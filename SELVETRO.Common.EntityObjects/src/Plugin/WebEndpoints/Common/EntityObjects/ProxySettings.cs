/*
 * Stores proxy configuration for a web endpoint: server name, port, on/off flag, user name,
 * password, domain and a gateway-proxy flag. Every member is serialized with
 * EmitDefaultValue=true, so defaults are written. Each setter raises PropertyChanged only when it
 * stores a different value, using Equals for the int and bool members and reference identity for
 * the strings.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="ProxySettings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class ProxySettings : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string proxyServerNameField;
        
        /// <summary>
        /// The class sets no bounds on the port, so 0, negative numbers or values above 65535 are
        /// stored and serialized as given.
        /// </summary>
        private int proxyPortField;
        
        private bool enabledField;
        
        private string proxyUserNameField;
        
        private string proxyPasswordField;
        
        private string proxyDomainField;
        
        private bool useGatewayProxyField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public string proxyServerName {
            get {
                return this.proxyServerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.proxyServerNameField, value) != true)) {
                    this.proxyServerNameField = value;
                    this.RaisePropertyChanged("proxyServerName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public int proxyPort {
            get {
                return this.proxyPortField;
            }
            set {
                // Only a numeric change notifies: 8080 to 8080 is silent, while 8080 to 3128
                // raises "proxyPort".
                if ((this.proxyPortField.Equals(value) != true)) {
                    this.proxyPortField = value;
                    this.RaisePropertyChanged("proxyPort");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=4)]
        public string proxyUserName {
            get {
                return this.proxyUserNameField;
            }
            set {
                // The user name, password and domain are independent strings. Nothing here keeps
                // them consistent with each other or with enabled, so any combination can be
                // stored.
                if ((object.ReferenceEquals(this.proxyUserNameField, value) != true)) {
                    this.proxyUserNameField = value;
                    this.RaisePropertyChanged("proxyUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=5)]
        public string proxyPassword {
            get {
                return this.proxyPasswordField;
            }
            set {
                // Compared by reference like the other strings, so a value rebuilt from the same
                // characters still raises "proxyPassword".
                if ((object.ReferenceEquals(this.proxyPasswordField, value) != true)) {
                    this.proxyPasswordField = value;
                    this.RaisePropertyChanged("proxyPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=6)]
        public string proxyDomain {
            get {
                return this.proxyDomainField;
            }
            set {
                if ((object.ReferenceEquals(this.proxyDomainField, value) != true)) {
                    this.proxyDomainField = value;
                    this.RaisePropertyChanged("proxyDomain");
                }
            }
        }

        /// <summary>
        /// This member shares Order=3 with enabled. DataContractSerializer orders members with
        /// equal Order alphabetically, so enabled is written before useGatewayProxy, and both come
        /// before the Order 4 members.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public bool useGatewayProxy {
            get {
                return this.useGatewayProxyField;
            }
            set {
                if ((this.useGatewayProxyField.Equals(value) != true)) {
                    this.useGatewayProxyField = value;
                    this.RaisePropertyChanged("useGatewayProxy");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			// Copying the event delegate to a local means the check and the call see the same
			// handler list even if another thread unsubscribes in between.
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
