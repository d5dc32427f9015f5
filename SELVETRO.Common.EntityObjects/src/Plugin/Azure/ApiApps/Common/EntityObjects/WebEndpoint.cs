/*
 * Describes one monitored web endpoint as the root data contract that ties the other entity types
 * together. It holds an id, name and address, an HTTP version number, credential, proxy, header,
 * payload and response sections, an issue, and a monitoring flag. Scalar setters store and notify
 * only on a real change. The setters for the nested sections and issue always store and raise
 * PropertyChanged, even when the same reference is assigned again. The nested objects' own events
 * are not forwarded, so a listener on the endpoint learns when a section is replaced, not when a
 * section is edited.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "WebEndpoint", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class WebEndpoint : INotifyPropertyChanged
    {
        private Guid idField;

        private string nameField;

        private string endPointField;

        private int httpVersionField;

        private bool isEnabledForMonitoringField;

        private Credential credentialField;

        private ProxySettings proxySettingsField;

        private HeaderDetails headerDetailsField;

        private PayloadDetails payloadDetailsField;

        private ResponseDetails responseDetailsField;

        private Issue issueField;

        /// <summary>
        /// Required with EmitDefaultValue false: the data contract serializer throws when writing
        /// an endpoint whose id is Guid.Empty, so an id must be assigned before serializing.
        /// Likewise, name and endPoint must not be null.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public Guid id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // Guid.Equals compares the 128-bit value, so assigning a different Guid instance
                // with the same value raises nothing.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string endPoint
        {
            get
            {
                return this.endPointField;
            }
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
        /// Zero is written rather than omitted, and this class places no range on the number.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public int httpVersion
        {
            get
            {
                return this.httpVersionField;
            }
            set
            {
                if ((this.httpVersionField.Equals(value) != true))
                {
                    this.httpVersionField = value;
                    this.RaisePropertyChanged("httpVersion");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public Credential credential
        {
            get
            {
                return this.credentialField;
            }
            set
            {
                // There is no change check: reassigning the current credential still raises the
                // event, so listeners can receive repeated notifications for one object.
                this.credentialField = value;
                this.RaisePropertyChanged("credential");
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public ProxySettings proxySettings
        {
            get
            {
                return this.proxySettingsField;
            }
            set
            {
                this.proxySettingsField = value;
                this.RaisePropertyChanged("proxySettings");
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 7)]
        public HeaderDetails headerDetails
        {
            get
            {
                return this.headerDetailsField;
            }
            set
            {
                this.headerDetailsField = value;
                this.RaisePropertyChanged("headerDetails");
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 8)]
        public PayloadDetails payloadDetails
        {
            get
            {
                return this.payloadDetailsField;
            }
            set
            {
                this.payloadDetailsField = value;
                this.RaisePropertyChanged("payloadDetails");
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 9)]
        public ResponseDetails responseDetails
        {
            get
            {
                return this.responseDetailsField;
            }
            set
            {
                this.responseDetailsField = value;
                this.RaisePropertyChanged("responseDetails");
            }
        }

        /// <summary>
        /// EmitDefaultValue is not set and so defaults to true. A null issue is therefore written
        /// as an explicit null entry, whereas the null sections above are omitted.
        /// </summary>
        [DataMember(IsRequired = false, Order = 10)]
        public Issue issue
        {
            get
            {
                return this.issueField;
            }
            set
            {
                this.issueField = value;
                this.RaisePropertyChanged("issue");
            }
        }

        /// <summary>
        /// Written last at Order 11 even though its field is declared earlier, because
        /// serialization follows Order, not declaration order.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 11)]
        public bool isEnabledForMonitoring
        {
            get
            {
                return this.isEnabledForMonitoringField;
            }
            set
            {
                if ((this.isEnabledForMonitoringField.Equals(value) != true))
                {
                    this.isEnabledForMonitoringField = value;
                    this.RaisePropertyChanged("isEnabledForMonitoring");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Shared by every setter. The local copy guards against a handler being removed
            // between the null test and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
