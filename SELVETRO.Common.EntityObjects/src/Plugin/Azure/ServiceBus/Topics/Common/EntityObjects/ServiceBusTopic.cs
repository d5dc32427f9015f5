/*
 * Describes one Service Bus topic, with its identity, connection string, namespace, status, size,
 * scheduled messages, orphan flag, subscription count and the subscriptions being monitored.
 * DataContractSerializer reads and writes it. Every property setter stores the new value and calls
 * RaisePropertyChanged under the property's own name, so a bound view or other listener can follow
 * edits. The size figure and its sizeSuffix are kept as separate members and nothing here converts
 * between them. The type has no other behavior and no call order beyond setting properties.
 */
using Microsoft.ServiceBus.Messaging;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    /// <summary>
    /// The name and namespace form the serialized contract; altering them breaks reading data
    /// written under the current ones.
    /// </summary>
    [DataContractAttribute(Name = "ServiceBusTopic", Namespace = "http://www.vendor.example/renretro/schemas/plugin/Topics/ServiceBusTopic/1.0")]
    public class ServiceBusTopic : INotifyPropertyChanged
    {
        #region fields
        private System.Guid idField;
        private string nameField;
        private string connectionStringField;
        private string namespaceField;
        private EntityStatus statusField;
        private double sizeField;
        private TopicSizeSuffix sizeSuffixField;
        private double scheduledMessageCountField;
        private bool isOrphanedField;
        private int subscriptionCountField;
        /// <summary>
        /// The field name is spelled differently from its property isSubscriptionMonitoringEnabled;
        /// only the property name appears in the serialized form and the event.
        /// </summary>
        private SubscriptionMonitoringEnabled isSusbscriptionMonitoringEnabledField;
        private MonitoringSubscriptions subscriptionsField;
        #endregion
        /// <summary>
        /// With IsRequired and EmitDefaultValue false, writing a topic whose id is Guid.Empty makes
        /// the serializer throw, so an id must be set before serialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public System.Guid id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // Guid.Equals compares values, so setting the same id again raises nothing.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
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

        /// <summary>
        /// Required and not emitted when null, so a null connection string makes serialization
        /// throw; the same holds for name above.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string connectionString
        {
            get
            {
                return this.connectionStringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.connectionStringField, value) != true))
                {
                    this.connectionStringField = value;
                    this.RaisePropertyChanged("connectionString");
                }
            }
        }

        /// <summary>
        /// The plain attribute makes this member optional and always written, null included, under
        /// the name namespaceName rather than the field's name.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string namespaceName
        {
            get
            {
                return this.namespaceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.namespaceField, value) != true))
                {
                    this.namespaceField = value;
                    this.RaisePropertyChanged("namespaceName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public EntityStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.statusField, value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// The number alone has no unit; sizeSuffix must be read with it, and a caller updating one
        /// should update the other.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.sizeField, value) != true))
                {
                    this.sizeField = value;
                    this.RaisePropertyChanged("size");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public TopicSizeSuffix sizeSuffix
        {
            get
            {
                return this.sizeSuffixField;
            }
            set
            {
                if ((object.ReferenceEquals(this.sizeSuffixField, value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        /// <summary>
        /// Stored as a double even though it holds a count, so whole-number callers must convert.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double scheduledMessages
        {
            get
            {
                return this.scheduledMessageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.scheduledMessageCountField, value) != true))
                {
                    this.scheduledMessageCountField = value;
                    this.RaisePropertyChanged("scheduledMessages");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((object.ReferenceEquals(this.isOrphanedField, value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int subscriptionCount
        {
            get
            {
                return this.subscriptionCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.subscriptionCountField, value) != true))
                {
                    this.subscriptionCountField = value;
                    this.RaisePropertyChanged("subscriptionCount");
                }
            }
        }

        /// <summary>
        /// Not required and omitted when null, so a topic without monitored subscriptions
        /// serializes without this element and reads back as null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false)]
        public MonitoringSubscriptions subscriptions
        {
            get
            {
                return this.subscriptionsField;
            }
            set
            {
                if ((object.ReferenceEquals(this.subscriptionsField, value) != true))
                {
                    this.subscriptionsField = value;
                    this.RaisePropertyChanged("subscriptions");
                }
            }
        }
        /// <summary>
        /// No Order is given on any member of this type, so all are written in alphabetical order
        /// of their serialized names.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SubscriptionMonitoringEnabled isSubscriptionMonitoringEnabled
        {
            get
            {
                return this.isSusbscriptionMonitoringEnabledField;
            }
            set
            {
                if ((object.ReferenceEquals(this.isSusbscriptionMonitoringEnabledField, value) != true))
                {
                    this.isSusbscriptionMonitoringEnabledField = value;
                    this.RaisePropertyChanged("isSubscriptionMonitoringEnabled");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local so that a concurrent unsubscribe between the null check
        /// and the call cannot produce a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
