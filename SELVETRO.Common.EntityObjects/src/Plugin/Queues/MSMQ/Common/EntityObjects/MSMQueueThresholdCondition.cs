/*
 * Holds a threshold check for a queue as a serializable data contract. It carries the same members
 * as MSMQueueAdditionalThresholdCondition plus a monitor status and an additionalCondition value.
 * Like that type, it derives from Issue, is serialized through its DataMember properties, and
 * raises PropertyChanged from setters that first compare old and new values. additionalCondition
 * is the exception: its setter stores the value without comparing and never raises the event, so a
 * listener bound to it is not told when it is replaced.
 */
using System;
using SELVETRO.Common.EntityObjects.Plugin;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    [DataContract(Name = "MSMQueueThresholdCondition", Namespace = "http://www.contoso.example/schemas/plugin/Queues/MSMQ/1.0")]
    public class MSMQueueThresholdCondition : Issue, INotifyPropertyChanged
    {
        Guid idField;
        MonitorStatus monitorStatusField;
        MSMQueueThresholdMetric metricField;
        MSMQueueThresholdOperator thresholdOperatorField;
        string expectedValueField;
        string actualValueField;
        MSMQueueThresholdOperation operationField;
        /// <summary>
        /// Stored as assigned, with no comparison or notification on change.
        /// </summary>
        MSMQueueAdditionalThresholdConditions additionalConditionField;
        MSMQueueSizeSuffix sizeSuffixField;
        MSMQueueTimeSuffix timeSuffixField;

        /// <summary>
        /// IsRequired with EmitDefaultValue false makes Guid.Empty unserializable here, so id must
        /// hold a real Guid before the condition is written.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get { return this.idField; }
            set
            {
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember]
        public MonitorStatus monitorStatus
        {
            get { return this.monitorStatusField; }
            set
            {
                // Comparison is by value through Equals; reassigning the same status raises
                // nothing.
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        [DataMember]
        public MSMQueueThresholdMetric metric
        {
            get { return this.metricField; }
            set
            {
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [DataMember]
        public MSMQueueThresholdOperator thresholdOperator
        {
            get { return this.thresholdOperatorField; }
            set
            {
                if ((this.thresholdOperatorField.Equals(value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        [DataMember]
        public string expectedValue
        {
            get { return this.expectedValueField; }
            set
            {
                // Compared by reference: the same text in a new string instance still raises
                // expectedValue.
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [DataMember]
        public string actualValue
        {
            get { return this.actualValueField; }
            set
            {
                if ((object.ReferenceEquals(this.actualValueField, value) != true))
                {
                    this.actualValueField = value;
                    this.RaisePropertyChanged("actualValue");
                }
            }
        }

        [DataMember]
        public MSMQueueSizeSuffix sizeSuffix
        {
            get { return this.sizeSuffixField; }
            set
            {
                if ((this.sizeSuffixField.Equals(value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [DataMember]
        public MSMQueueThresholdOperation operation
        {
            get { return this.operationField; }
            set
            {
                if ((this.operationField.Equals(value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        [DataMember]
        public MSMQueueAdditionalThresholdConditions additionalCondition
        {
            get { return this.additionalConditionField; }
            set
            {
                // Unlike every other setter in this class, this one raises no PropertyChanged, so
                // swapping the value is invisible to subscribers.
                this.additionalConditionField = value;
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy guards against a handler being removed on another thread between the
            // null check and the invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Declared after the event but serialized like the other members. Members without an
        /// explicit Order are written alphabetically, so their position in the file does not change
        /// the XML.
        /// </summary>
        [DataMember]
        public MSMQueueTimeSuffix timeSuffix
        {
            get { return this.timeSuffixField; }
            set
            {
                // Enum comparison by value means reassigning the same time suffix raises no event.
                if ((this.timeSuffixField.Equals(value) != true))
                {
                    this.timeSuffixField = value;
                    this.RaisePropertyChanged("timeSuffix");
                }
            }
        }
    }
}
