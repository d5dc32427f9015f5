/*
 * Describes Service Bus topic subscriptions and the threshold rules attached to them as WCF data
 * contracts that notify listeners of changes. ServiceBusSubscription carries a subscription's
 * identity, entity status and message counts. MonitoringSubscriptions is a list of
 * MonitoringSubscription items with one extra monitorStatus value. SubscriptionThresholdCondition
 * pairs a metric, an operator and expected and actual values, and links to a
 * SubscriptionAdditionalThresholdConditions value, while SubscriptionAdditionalThresholdCondition
 * has the same shape without monitorStatus or that link. Most setters compare the incoming value,
 * store it and raise PropertyChanged through the class's own RaisePropertyChanged. All four
 * contracts share one XML namespace, which the other side must use for payloads to deserialize.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    /// <summary>
    /// Element names on the wire are the property names, so activeMessages, scheduledMessages and
    /// the other counts travel under names that differ from their backing fields; renaming a
    /// property changes the contract.
    /// </summary>
    [DataContractAttribute(Name = "ServiceBusSubscription", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusSubscription/1.0")]
    public class ServiceBusSubscription : System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;

        private string nameField;

        private string entityFullNameField;

        private Microsoft.ServiceBus.Messaging.EntityStatus statusField;

        /// <summary>
        /// The counts are held as double, so a fractional value round-trips unchanged; nothing here
        /// checks that they are whole or non-negative.
        /// </summary>
        private double messageCountField;

        private double activeMessageCountField;

        private double scheduledMessageCountField;

        private double deadLetterMessageCountField;

        private double transferMessageCountField;

        private double transferDeadLetterMessageCountField;

        private bool isEnabledForMonitoringField;

        /// <summary>
        /// Not required, and not written when it is Guid.Empty, so a payload without an id
        /// deserializes to Guid.Empty instead of failing.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false)]
        public Guid id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // Guid comparison is by value, so assigning the id it already holds raises no
                // event.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        /// <summary>
        /// Left out of the output when null and optional on input, so a missing name simply stays
        /// null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = false)]
        public string entityFullName
        {
            get
            {
                return this.entityFullNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.entityFullNameField, value) != true))
                {
                    this.entityFullNameField = value;
                    this.RaisePropertyChanged("entityFullName");
                }
            }
        }

        /// <summary>
        /// EntityStatus is the Service Bus client library's enum; a bare DataMember is optional and
        /// always emitted, so even the default status is written.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Microsoft.ServiceBus.Messaging.EntityStatus status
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double messageCount
        {
            get
            {
                return this.messageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.messageCountField, value) != true))
                {
                    this.messageCountField = value;
                    this.RaisePropertyChanged("messageCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double activeMessages
        {
            get
            {
                return this.activeMessageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.activeMessageCountField, value) != true))
                {
                    this.activeMessageCountField = value;
                    this.RaisePropertyChanged("activeMessages");
                }
            }
        }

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
        public double deadLetterMessages
        {
            get
            {
                return this.deadLetterMessageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.deadLetterMessageCountField, value) != true))
                {
                    this.deadLetterMessageCountField = value;
                    this.RaisePropertyChanged("deadLetterMessages");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double transferMessages
        {
            get
            {
                return this.transferMessageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.transferMessageCountField, value) != true))
                {
                    this.transferMessageCountField = value;
                    this.RaisePropertyChanged("transferMessages");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public double transferDeadLetterMessages
        {
            get
            {
                return this.transferDeadLetterMessageCountField;
            }
            set
            {
                if ((object.ReferenceEquals(this.transferDeadLetterMessageCountField, value) != true))
                {
                    this.transferDeadLetterMessageCountField = value;
                    this.RaisePropertyChanged("transferDeadLetterMessages");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue true is also the serializer's default, so false is written explicitly
        /// rather than dropped; a missing element deserializes as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false, EmitDefaultValue = true)]
        public bool isEnabledForMonitoring
        {
            get
            {
                return this.isEnabledForMonitoringField;
            }
            set
            {
                if ((object.ReferenceEquals(this.isEnabledForMonitoringField, value) != true))
                {
                    this.isEnabledForMonitoringField = value;
                    this.RaisePropertyChanged("isEnabledForMonitoring");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local before testing it, so a subscriber that detaches on
        /// another thread between the null check and the call cannot cause a
        /// NullReferenceException. Nothing is raised when no one has subscribed.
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

    /// <summary>
    /// Items serialize as repeated elements named ServiceBusSubscriptions inside a
    /// ServiceBusSubscriptions element. Inherited List operations such as Add or Remove raise no
    /// PropertyChanged; only assigning monitorStatus goes through RaisePropertyChanged.
    /// </summary>
    [CollectionDataContractAttribute(Name = "ServiceBusSubscriptions", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusSubscription/1.0", ItemName = "ServiceBusSubscriptions")]
    public class MonitoringSubscriptions : System.Collections.Generic.List<MonitoringSubscription>, System.ComponentModel.INotifyPropertyChanged
    {
        private MonitorStatus monitorStatusField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Derives from Issue, so a condition can be passed wherever an Issue is expected. The class
    /// does not evaluate the rule itself: metric, thresholdOperator, expectedValue and actualValue
    /// are only stored, announced and serialized.
    /// </summary>
    [DataContractAttribute(Name = "SubscriptionThresholdCondition", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusSubscription/1.0")]
    public class SubscriptionThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;

        private MonitorStatus monitorStatusField;

        private SubscriptionThresholdMetric metricField;

        private ThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private ThresholdOperation operationField;

        private SubscriptionAdditionalThresholdConditions additionalConditionField;

        /// <summary>
        /// Required, and never written when it is Guid.Empty. Serializing a condition whose id was
        /// never set therefore throws, and a payload without an id fails to deserialize, so assign
        /// a real Guid before sending.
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
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((object.ReferenceEquals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        /// <summary>
        /// Typed as SubscriptionThresholdMetric, while the topic conditions use
        /// TopicThresholdMetric, so subscription and topic conditions cannot be swapped for each
        /// other in code or on the wire.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SubscriptionThresholdMetric metric
        {
            get
            {
                return this.metricField;
            }
            set
            {
                if ((object.ReferenceEquals(this.metricField, value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThresholdOperator thresholdOperator
        {
            get
            {
                return this.thresholdOperatorField;
            }
            set
            {
                if ((object.ReferenceEquals(this.thresholdOperatorField, value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        /// <summary>
        /// Expected and actual values are kept as text. This class neither parses them nor checks
        /// that they suit the metric, so any code comparing them must convert them itself.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string expectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string actualValue
        {
            get
            {
                return this.actualValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.actualValueField, value) != true))
                {
                    this.actualValueField = value;
                    this.RaisePropertyChanged("actualValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThresholdOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                if ((object.ReferenceEquals(this.operationField, value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public SubscriptionAdditionalThresholdConditions additionalCondition
        {
            get
            {
                return this.additionalConditionField;
            }
            // Stores the value with no comparison and raises no PropertyChanged, so listeners
            // bound to this property are not told when it is replaced.
            set
            {
                this.additionalConditionField = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Matches SubscriptionThresholdCondition member for member, except that it has no
    /// monitorStatus and no additionalCondition. An additional condition therefore carries no
    /// status of its own and links to no further conditions.
    /// </summary>
    [DataContractAttribute(Name = "SubscriptionAdditionalThresholdCondition", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusSubscription/1.0")]
    public class SubscriptionAdditionalThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;

        private SubscriptionThresholdMetric metricField;

        private ThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private ThresholdOperation operationField;

        /// <summary>
        /// Same rule as the primary condition: Guid.Empty cannot be serialized, and a missing id
        /// fails deserialization.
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
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        /// <summary>
        /// Reassigning the same metric instance is a no-op; any other value is stored and announced
        /// under the name "metric".
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SubscriptionThresholdMetric metric
        {
            get
            {
                return this.metricField;
            }
            set
            {
                if ((object.ReferenceEquals(this.metricField, value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThresholdOperator thresholdOperator
        {
            get
            {
                return this.thresholdOperatorField;
            }
            set
            {
                if ((object.ReferenceEquals(this.thresholdOperatorField, value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string expectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string actualValue
        {
            get
            {
                return this.actualValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.actualValueField, value) != true))
                {
                    this.actualValueField = value;
                    this.RaisePropertyChanged("actualValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThresholdOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                if ((object.ReferenceEquals(this.operationField, value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the same copy-then-invoke order as the other classes. Handlers run synchronously on
        /// the setter's thread after the field already holds the new value.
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
