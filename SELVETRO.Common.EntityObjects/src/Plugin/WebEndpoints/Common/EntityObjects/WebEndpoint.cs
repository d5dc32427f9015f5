/*
 * Defines the data contracts for a monitored web endpoint and the credentials used to reach it,
 * plus four named list types for alert objects, all under one shared XML namespace. WebEndpoint
 * holds identity, scheduling and last-run state, and keeps the nested credential, proxy, header,
 * payload, response and issue objects by reference. Each setter stores the new value and then
 * raises PropertyChanged so listeners see the update. Scalar setters skip the event when the value
 * is unchanged, while setters for nested objects always raise it. The DataMember Order values fix
 * the element sequence the serializer writes and expects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using SELVETRO.Common.EntityObjects.Plugin;

    #region Web Endpoint
    /// <summary>
    /// DataContractSerializer matches elements by name and namespace, so both sides of the exchange
    /// must use this same namespace string.
    /// </summary>
    [DataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint")]
    public class WebEndpoint : INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Only the properties carry DataMember, so the serializer reads and writes these fields
        /// through the accessors. During deserialization the setters run while PropertyChanged has
        /// no subscribers, so no events reach anyone.
        /// </summary>
        private Guid idField;
        private string nameField;
        private string endPointField;
        private int httpVersionField;
        private int monitoringIntervalField;
        private bool isEnabledForMonitoringField;
        private MonitorStatus lastRunStateField;
        private DateTime lastRunTimeField;
        private Credential credentialField;

        private ProxySettings proxySettingsField;
        private HeaderDetails headerDetailsField;
        private PayloadDetails payloadDetailsField;
        private ResponseDetails responseDetailsField;

        private Issue issueField;       

        #endregion

        #region Public Properties

        /// <summary>
        /// IsRequired with EmitDefaultValue false means Guid.Empty cannot be serialized.
        /// DataContractSerializer throws a SerializationException rather than omit a required
        /// member, so id must be set before sending. On read, a missing id element also fails.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get { return idField; }
            set
            {
                if (this.idField.Equals(value) != true)
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        /// <summary>
        /// Same rule as id: a null name cannot be serialized, and a missing name element fails
        /// deserialization.
        /// </summary>
        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return this.nameField; }
            set
            {
                // ReferenceEquals compares instances, not text. Assigning an equal string that is
                // a separate instance still raises PropertyChanged; only the same instance, or
                // null over null, is suppressed.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = false)]
        public string endPoint
        {
            get { return this.endPointField; }
            set
            {
                if ((object.ReferenceEquals(this.endPointField, value) != true))
                {
                    this.endPointField = value;
                    this.RaisePropertyChanged("endPoint");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue true writes 0 as an element. IsRequired false lets a payload without
        /// this element deserialize to 0.
        /// </summary>
        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public int httpVersion
        {
            get { return this.httpVersionField; }
            set
            {
                if (this.httpVersionField != value)
                {
                    this.httpVersionField = value;
                    this.RaisePropertyChanged("httpVersion");
                }
            }
        }

        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public int monitoringInterval
        {
            get { return this.monitoringIntervalField; }
            set
            {
                if (this.monitoringIntervalField != value)
                {
                    this.monitoringIntervalField= value;
                    this.RaisePropertyChanged("monitoringInterval");
                }
            }
        }

        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public bool isEnabledForMonitoring
        {
            get { return this.isEnabledForMonitoringField; }
            set
            {
                if (this.isEnabledForMonitoringField != value)
                {
                    this.isEnabledForMonitoringField = value;
                    this.RaisePropertyChanged("isEnabledForMonitoring");
                }
            }
        }

        /// <summary>
        /// Omitted when it holds its default value, so a reader cannot tell an unset state from a
        /// written default; both come back as the default.
        /// </summary>
        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = false)]
        public MonitorStatus lastRunState
        {
            get { return this.lastRunStateField; }
            set
            {
                if (this.lastRunStateField != value)
                {
                    this.lastRunStateField = value;
                    this.RaisePropertyChanged("lastRunState");
                }
            }
        }

        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = false)]
        public DateTime lastRunTime 
        {
            get { return this.lastRunTimeField; }
            set
            {
                // DateTime != compares ticks and ignores Kind. Setting the same instant with a
                // different DateTimeKind raises no event and keeps the old Kind. DateTime.MinValue
                // is the default, so it is left out of the output.
                if (this.lastRunTimeField != value)
                {
                    this.lastRunTimeField = value;
                    this.RaisePropertyChanged("lastRunTime");
                }
            }
        }

        /// <summary>
        /// Unlike the scalar setters, this raises PropertyChanged on every assignment, even when
        /// the same reference is set again. Edits made inside the nested object are not forwarded
        /// by this class.
        /// </summary>
        [DataMember(Order = 9, IsRequired = false, EmitDefaultValue = false)]
        public Credential credential
        {
            get { return credentialField; }
            set
            {
                credentialField = value;
                this.RaisePropertyChanged("credential");
            }
        }

        [DataMember(Order = 10, IsRequired = false, EmitDefaultValue = false)]
        public ProxySettings proxySettings
        {
            get { return proxySettingsField; }
            set
            {
                proxySettingsField = value;
                this.RaisePropertyChanged("proxySettings");
            }
        }
       
        [DataMember(Order = 11, IsRequired = false, EmitDefaultValue = false)]
        public HeaderDetails headerDetails
        {
            get { return headerDetailsField; }
            set
            {
                headerDetailsField = value;
                this.RaisePropertyChanged("headerDetails");
            }
        }

        [DataMember(Order = 12, IsRequired = false, EmitDefaultValue = false)]
        public PayloadDetails payloadDetails
        {
            get { return payloadDetailsField; }
            set
            {
                payloadDetailsField = value;
                this.RaisePropertyChanged("payloadDetails");
            }
        }

        [DataMember(Order = 13, IsRequired = false, EmitDefaultValue = false)]
        public ResponseDetails responseDetails
        {
            get { return responseDetailsField; }
            set
            {
                responseDetailsField = value;
                this.RaisePropertyChanged("responseDetails");
            }
        }

        /// <summary>
        /// No EmitDefaultValue is given, so the default of true applies: a null issue is written as
        /// an explicit nil element, while the other nested objects are left out when null.
        /// </summary>
        [DataMember(Order = 14, IsRequired = false)]
        public Issue issue
        {
            get { return issueField; }
            set
            {
                issueField = value;
                this.RaisePropertyChanged("issue");
            }
        }

        #endregion  

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so a subscriber removing itself on another
        /// thread between the null check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // The argument is the literal string passed by each setter; it must match the
                // property name exactly, including the lower camel case, or bound views will not
                // refresh.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    #endregion

    #region Credential
    /// <summary>
    /// Shares the WebEndpoint namespace so it serializes within the same contract when nested under
    /// credential. Its PropertyChanged event is separate from the owner's.
    /// </summary>
    [DataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint")]
    public class Credential : INotifyPropertyChanged
    {
        #region Private Variables
        private string userNameField;
        private string passwordField;
        private string domainField;
        private string clientCertificateThumbprintField;
        private string tenantIdField;
        private string clientIdField;
        private string secretKeyField;
        private bool enabledField;
        private int authenticationTypeField;

        #endregion

        #region Public Properties

        /// <summary>
        /// Required, but EmitDefaultValue is true, so null is written as a nil element and the
        /// first three members always appear in the output. A payload missing any of them fails to
        /// deserialize.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = true)]
        public string userName
        {
            get { return this.userNameField; }
            set
            {
                if ((object.ReferenceEquals(this.userNameField, value) != true))
                {
                    this.userNameField = value;
                    this.RaisePropertyChanged("userName");
                }
            }
        }

        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = true)]
        public string password
        {
            get { return this.passwordField; }
            set
            {
                if ((object.ReferenceEquals(this.passwordField, value) != true))
                {
                    this.passwordField = value;
                    this.RaisePropertyChanged("password");
                }
            }
        }

        [DataMember(Order = 3, IsRequired = true, EmitDefaultValue = true)]
        public string domain
        {
            get { return this.domainField; }
            set
            {
                if ((object.ReferenceEquals(this.domainField, value) != true))
                {
                    this.domainField = value;
                    this.RaisePropertyChanged("domain");
                }
            }
        }

        [DataMember(Order = 4, IsRequired = false, EmitDefaultValue = true)]
        public bool enabled
        {
            get { return this.enabledField; }
            set
            {
                if (this.enabledField != value)
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        /// <summary>
        /// Optional members here also use EmitDefaultValue true, so null strings, false and a zero
        /// authenticationType are still written out.
        /// </summary>
        [DataMember(Order = 5, IsRequired = false, EmitDefaultValue = true)]
        public string clientCertificateThumbprint
        {
            get { return this.clientCertificateThumbprintField; }
            set
            {
                if ((object.ReferenceEquals(this.clientCertificateThumbprintField, value) != true))
                {
                    this.clientCertificateThumbprintField = value;
                    this.RaisePropertyChanged("clientCertificateThumbprint");
                }
            }
        }


        [DataMember(Order = 6, IsRequired = false, EmitDefaultValue = true)]
        public string tenantId
        {
            get { return this.tenantIdField; }
            set
            {
                if ((object.ReferenceEquals(this.tenantIdField, value) != true))
                {
                    this.tenantIdField = value;
                    this.RaisePropertyChanged("tenantId");
                }
            }
        }

        [DataMember(Order = 7, IsRequired = false, EmitDefaultValue = true)]
        public string clientId
        {
            get { return this.clientIdField; }
            set
            {
                if ((object.ReferenceEquals(this.clientIdField, value) != true))
                {
                    this.clientIdField = value;
                    this.RaisePropertyChanged("clientId");
                }
            }
        }

        [DataMember(Order = 8, IsRequired = false, EmitDefaultValue = true)]
        public string secretKey
        {
            get { return this.secretKeyField; }
            set
            {
                if ((object.ReferenceEquals(this.secretKeyField, value) != true))
                {
                    this.secretKeyField = value;
                    this.RaisePropertyChanged("secretKey");
                }
            }
        }

        [DataMember(Order = 9, IsRequired = false, EmitDefaultValue = true)]
        public int authenticationType
        {
            get { return this.authenticationTypeField; }
            set
            {
                if (this.authenticationTypeField != value)
                {
                    this.authenticationTypeField = value;
                    this.RaisePropertyChanged("authenticationType");
                }
            }
        }



#endregion  

#region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Same pattern as WebEndpoint.RaisePropertyChanged; the two classes share no base class,
        /// so each keeps its own copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

    #endregion

    #region Status Alert Object List
    /// <summary>
    /// An empty List subclass that gives the list its own data contract. ItemName fixes the tag of
    /// each element; otherwise it behaves exactly as a List.
    /// </summary>
    [CollectionDataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint", ItemName = "StatusAlertObject")]
    public class StatusAlertObjects : List<StatusAlertObject>
    {

    }
    #endregion

    #region Keyword Alert Object List
    [CollectionDataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint", ItemName = "KeywordAlertObject")]
    public class KeywordAlertObjects : List<KeywordAlertObject>
    {

    }
    #endregion

    #region Xml Alert Object List
    [CollectionDataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint", ItemName = "XmlAlertObject")]
    public class XmlAlertObjects : List<XmlAlertObject>
    {

    }
    #endregion

    #region Json Alert Object List
    /// <summary>
    /// Same pattern as the other three lists, with JsonAlertObject as the element tag.
    /// </summary>
    [CollectionDataContract(Namespace = "http://schemas.monitoring.example/plugin/WebEndpoint", ItemName = "JsonAlertObject")]
    public class JsonAlertObjects : List<JsonAlertObject>
    {

    }
    #endregion
}
