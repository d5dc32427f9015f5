/*
 * Carries the connection and login values for a proxy as a serializable contract whose members
 * DataContractSerializer writes in Order sequence. Each setter stores its value and then reports
 * the property name through RaisePropertyChanged to any PropertyChanged subscribers. Nothing here
 * checks the values or combines them; readers of the object decide how to use them.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    [DataContract(Name = "ProxySettings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class ProxySettings : INotifyPropertyChanged
    {
        private string proxyServerNameField;

        private int proxyPortField;

        private bool enabledField;

        private string proxyUserNameField;

        private string proxyPasswordField;

        private string proxyDomainField;

        private bool useGatewayProxyField;
        /// <summary>
        /// Every member is optional with EmitDefaultValue true. Null strings are written as nil
        /// elements, and a missing element leaves the field at its default.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public string proxyServerName
         {
            get
             {
                return this.proxyServerNameField;
              }
                    set {
                if ((object)this.proxyServerNameField != (object)value) {
                    this.proxyServerNameField = value;
                    this.RaisePropertyChanged("proxyServerName");
                    }
                }
        }

        /// <summary>
        /// proxyPort has no range check. A value outside 0 to 65535, or a negative one, is stored
        /// and serialized as is. A missing element leaves it at 0.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public int proxyPort {
            get
                {
                return this.proxyPortField;
                    }
            set
                {
                if ((object)this.proxyPortField != (object)value)
                {
                    this.proxyPortField = value;
                    this.RaisePropertyChanged("proxyPort");
                } 
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public bool enabled {
            get{
                return this.enabledField;
                }
            set {
                if ((object)this.enabledField != (object)value) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                    }
                }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public string proxyUserName {
            get {
                return this.proxyUserNameField;
                    }
            set{
                if ((object)this.proxyUserNameField != (object)value){
                    this.proxyUserNameField = value;
                    this.RaisePropertyChanged("proxyUserName");
                    }
                }
        }

        /// <summary>
        /// The password string is written into the XML exactly as it is held, the same as the other
        /// string members.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 5)]
        public string proxyPassword {
                get {
                return this.proxyPasswordField;
                    }
            set {
                if ((object)this.proxyPasswordField != (object)value)
                    {
                    this.proxyPasswordField = value;
                    this.RaisePropertyChanged("proxyPassword");
                    }
                }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 6)]
        public string proxyDomain
         {
            get{
                return this.proxyDomainField;
                }
            set {
                if ((object)this.proxyDomainField != (object)value) {
                    this.proxyDomainField = value;
                    this.RaisePropertyChanged("proxyDomain");
                    }
                }
        }
        /// <summary>
        /// This member shares Order 3 with enabled. DataContractSerializer sorts by Order and
        /// breaks ties alphabetically, so the written sequence is proxyServerName, proxyPort,
        /// enabled, useGatewayProxy, proxyUserName, proxyPassword, proxyDomain. The reader expects
        /// that same sequence.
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
                // As in the other setters, the comparison goes through object references, and a
                // different reference stores the value and raises the event.
                if ((object)this.useGatewayProxyField != (object)value)
                {
                    this.useGatewayProxyField = value;
                    this.RaisePropertyChanged("useGatewayProxy");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is read once into a local, so it cannot become null between the test and the
        /// invocation. With no subscribers nothing is raised.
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
