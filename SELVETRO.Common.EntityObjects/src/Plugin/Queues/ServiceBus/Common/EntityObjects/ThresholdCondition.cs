/*
 * Defines two threshold rule records that derive from Issue, serialize as data contracts and
 * notify subscribers of edits. ThresholdCondition combines a monitor status, a metric, a
 * comparison operator, expected and actual values held as text, a size suffix and an operation,
 * plus an additionalCondition value of type AdditionalThresholdConditions.
 * AdditionalThresholdCondition repeats the rule fields without monitorStatus or that extra value.
 * Nearly every setter compares, stores and then raises PropertyChanged with the property's name;
 * additionalCondition just stores. Neither class evaluates a rule, and no value is parsed or
 * validated here.
 */
using System;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0")]
    public class ThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are written only through their setters in this class, so the notification
        /// pattern holds as long as that stays true.
        /// </summary>
        private Guid idField;
        private MonitorStatus monitorStatusField;
        private ThresholdMetric metricField;
        private ThresholdOperator thresholdOperatorField;
        /// <summary>
        /// Expected and actual values are plain strings, so any text, including null or empty, is
        /// accepted without parsing or range checks.
        /// </summary>
        private string expectedValueField;
        private string actualValueField;
        private QueueSizeSuffix sizeSuffixField;
        private ThresholdOperation operationField;
        private AdditionalThresholdConditions additionalConditionField;

        /// <summary>
        /// IsRequired makes deserialization fail when the id element is absent; the Guid comparison
        /// is by value, so re-assigning an equal id raises nothing.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get { return idField; }
            set
            {
                if ((idField.Equals(value) == false))
                {
                    idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember()]
        public MonitorStatus monitorStatus
        {
            get { return monitorStatusField; }
            set
            {
                // Enum Equals compares underlying values, so assigning the current monitorStatus
                // again raises no event.
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        [DataMember()]
        public ThresholdMetric metric
        {
            get { return metricField; }
            set
            {
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [DataMember()]
        public ThresholdOperator thresholdOperator
        {
            get { return thresholdOperatorField; }
            set
            {
                if ((this.thresholdOperatorField.Equals(value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        [DataMember()]
        public string expectedValue
        {
            get { return expectedValueField; }
            set
            {
                // Reference comparison: assigning a runtime-built "5" over a stored "5" from
                // another source is a new instance and raises expectedValue even though the text
                // matches.
                if ((object.ReferenceEquals(expectedValueField, value) != true))
                {
                    expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [DataMember()]
        public string actualValue
        {
            get { return actualValueField; }
            set
            {
                // Actual values written repeatedly as freshly formatted strings therefore raise on
                // every write, even when the text is unchanged.
                if ((object.ReferenceEquals(actualValueField, value) != true))
                {
                    actualValueField = value;
                    this.RaisePropertyChanged("actualValue");
                }
            }
        }

        [DataMember()]
        public QueueSizeSuffix sizeSuffix
        {
            get { return sizeSuffixField; }
            set
            {
                // The suffix is stored as given and does not alter expectedValue or actualValue.
                if ((this.sizeSuffixField.Equals(value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [DataMember()]
        public ThresholdOperation operation
        {
            get { return operationField; }
            set
            {
                // Like the other enum properties, an unchanged operation returns without
                // notifying.
                if ((this.operationField.Equals(value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        /// <summary>
        /// Unlike every other property here, this setter assigns without comparing or calling
        /// RaisePropertyChanged, so subscribers are not told when the value is replaced.
        /// </summary>
        [DataMember()]
        public AdditionalThresholdConditions additionalCondition
        {
            get { return additionalConditionField; }
            set { additionalConditionField = value; }
        }

        /// <summary>
        /// Declared by this class itself and raised only through RaisePropertyChanged below.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the invocation on the same delegate even if
            // handlers are removed concurrently.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Carries the same rule fields as ThresholdCondition but has no monitorStatus and no nested
    /// condition property, so nothing in it links to a further condition.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0")]
    public class AdditionalThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue, System.ComponentModel.INotifyPropertyChanged
    {
        private Guid idField;
        private ThresholdMetric metricField;
        private ThresholdOperator thresholdOperatorField;
        private string expectedValueField;
        private string actualValueField;
        private QueueSizeSuffix sizeSuffixField;
        private ThresholdOperation operationField;

        /// <summary>
        /// As above, a missing id element fails deserialization, and an equal Guid assignment is
        /// silent.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get { return idField; }
            set
            {
                if ((idField.Equals(value) == false))
                {
                    idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember()]
        public ThresholdMetric metric
        {
            get { return metricField; }
            set
            {
                // Enum comparison by value; only a different metric raises "metric".
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [DataMember()]
        public ThresholdOperator thresholdOperator
        {
            get { return thresholdOperatorField; }
            set
            {
                if ((this.thresholdOperatorField.Equals(value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        [DataMember()]
        public string expectedValue
        {
            get { return expectedValueField; }
            set
            {
                // Reference comparison again: equal text in a new string instance still raises
                // expectedValue.
                if ((object.ReferenceEquals(expectedValueField, value) != true))
                {
                    expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [DataMember()]
        public string actualValue
        {
            get { return actualValueField; }
            set
            {
                // Same as expectedValue: equal text held in a different instance is treated as a
                // change.
                if ((object.ReferenceEquals(actualValueField, value) != true))
                {
                    actualValueField = value;
                    this.RaisePropertyChanged("actualValue");
                }
            }
        }

        [DataMember()]
        public QueueSizeSuffix sizeSuffix
        {
            get { return sizeSuffixField; }
            set
            {
                // Setting the same suffix value returns early and does not notify.
                if ((this.sizeSuffixField.Equals(value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [DataMember()]
        public ThresholdOperation operation
        {
            get { return operationField; }
            set
            {
                if ((this.operationField.Equals(value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        /// <summary>
        /// A separate event from ThresholdCondition's, so subscribing to a parent condition does
        /// not deliver changes made on an AdditionalThresholdCondition instance.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reads the delegate once so a concurrent unsubscribe cannot turn the checked handler
            // null before the call.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
