/*
 * Defines the threshold rules for Service Bus topics as WCF data contracts.
 * TopicThresholdCondition is the main rule: a metric, an operator, expected and actual values, a
 * monitor status, a size suffix and a link to further conditions.
 * TopicAdditionalThresholdCondition repeats that shape without monitorStatus or
 * additionalCondition. Both derive from Issue and implement INotifyPropertyChanged the same way:
 * most setters compare with the stored value and, on a change, store it and raise PropertyChanged
 * with the property's name. They share an XML namespace distinct from the subscription contracts'
 * namespace, so topic and subscription conditions never match on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    /// <summary>
    /// Differs from the subscription variant in its metric type, its additional-condition type and
    /// the extra sizeSuffix member; the other member names are the same.
    /// </summary>
    [DataContractAttribute(Name = "TopicThresholdCondition", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusTopic/1.0")]
    public class TopicThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;

        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;

        private TopicThresholdMetric metricField;

        private ThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private ThresholdOperation operationField;

        private TopicAdditionalThresholdConditions additionalConditionField;

        private TopicSizeSuffix sizeSuffixField;

        /// <summary>
        /// Required, and left out when it is Guid.Empty, so an unset id makes serialization throw.
        /// Because Guids compare by value, setting the same id again raises no event.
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
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatus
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
        /// Typed as TopicThresholdMetric, so a subscription metric cannot be assigned here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TopicThresholdMetric metric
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
        /// Stored as text with no parsing; sizeSuffix is a separate member, and the class never
        /// applies it to this string or to actualValue.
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
        public TopicAdditionalThresholdConditions additionalCondition
        {
            get
            {
                return this.additionalConditionField;
            }
            // Assigns directly with no comparison and no PropertyChanged, so bound listeners are
            // not told when the additional conditions are replaced.
            set
            {
                this.additionalConditionField = value;
            }
        }

        /// <summary>
        /// Uses the bare DataMember defaults, so it is optional on input and always written on
        /// output, even at its default value.
        /// </summary>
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
    /// Unlike the subscription's additional condition, this one keeps sizeSuffix, so each
    /// additional rule carries its own suffix. It has neither monitorStatus nor a further
    /// additionalCondition.
    /// </summary>
    [DataContractAttribute(Name = "TopicAdditionalThresholdCondition", Namespace = "http://schemas.vendor.example/plugin/Topics/ServiceBusTopic/1.0")]
    public class TopicAdditionalThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;

        private TopicThresholdMetric metricField;

        private ThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private ThresholdOperation operationField;

        private TopicSizeSuffix sizeSuffixField;

        /// <summary>
        /// Same id rule as the main condition: Guid.Empty cannot be serialized, and a payload
        /// without an id fails to deserialize.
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
        public TopicThresholdMetric metric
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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes subscribers synchronously after the backing field is updated, so a handler that
        /// reads the property sees the new value. The local copy keeps a concurrent unsubscribe
        /// from causing a NullReferenceException.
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
