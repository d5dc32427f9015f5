/*
 * Holds one threshold-style check on a queue as a serializable data contract: the metric tested,
 * an operator and an operation, expected and actual values kept as strings, and size and time
 * suffixes. It derives from Issue and implements change notification itself. Each setter compares
 * the incoming value with the stored one and, only when they differ, stores it and raises
 * PropertyChanged with the property's name.
 */
using System;
using SELVETRO.Common.EntityObjects.Plugin;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    /// <summary>
    /// Shares its contract namespace with MSMQueue and MSMQueueThresholdCondition. The name and
    /// namespace together identify this type on the wire, so renaming either breaks existing peers.
    /// </summary>
    [DataContract(Name = "MSMQueueAdditionalThresholdCondition", Namespace = "http://www.contoso.example/schemas/plugin/Queues/MSMQ/1.0")]
    public class MSMQueueAdditionalThresholdCondition : Issue, INotifyPropertyChanged
    {
        Guid idField;
        MSMQueueThresholdMetric metricField;
        MSMQueueThresholdOperator thresholdOperatorField;
        /// <summary>
        /// Expected and actual values are held as text whatever the metric. Nothing in this class
        /// parses or validates them, and a null is stored as given.
        /// </summary>
        string expectedValueField;
        string actualValueField;
        MSMQueueThresholdOperation operationField;
        MSMQueueSizeSuffix sizeSuffixField;
        MSMQueueTimeSuffix timeSuffixField;

        /// <summary>
        /// The serializer refuses to write an id equal to Guid.Empty and requires the element when
        /// reading, so id must be set before an instance is sent.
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
        public MSMQueueThresholdMetric metric
        {
            get { return this.metricField; }
            set
            {
                // Enum values compare by value, so setting the current metric again raises no
                // event.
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
                // Reference comparison means a new string with identical text still raises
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
                // The size suffix travels as a separate member next to the string values; nothing
                // here ties it to the metric chosen.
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
        public MSMQueueTimeSuffix timeSuffix
        {
            get { return this.timeSuffixField; }
            set
            {
                if ((this.timeSuffixField.Equals(value) != true))
                {
                    this.timeSuffixField = value;
                    this.RaisePropertyChanged("timeSuffix");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a concurrent unsubscribe between the null check and
            // the call from causing a null dereference. When no handler is attached, nothing
            // happens.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
