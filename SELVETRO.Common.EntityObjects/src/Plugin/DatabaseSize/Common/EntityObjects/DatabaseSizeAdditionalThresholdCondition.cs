/*
 * Represents one extra threshold condition for a database-size check. It holds a metric, a
 * comparison operator, an expected and an actual value as text, a size suffix and an operation,
 * and it derives from Issue. Each setter compares the stored value with the new one and raises
 * PropertyChanged only on a difference. Strings are compared by reference, other members by
 * Equals. DataContractSerializer writes the members, and id must be non-empty for that to succeed.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    /// <summary>
    /// The contract namespace identifies this type in serialized data; changing it breaks
    /// round-trips with data already written.
    /// </summary>
    [DataContractAttribute(Name = "DatabaseSizeAdditionalThresholdCondition", Namespace = "http://www.vendor.example/renretro/schemas/plugin/DatabaseSize")]
    public class DatabaseSizeAdditionalThresholdCondition : Issue, INotifyPropertyChanged
    {
        private System.Guid idField;
        private DatabaseSizeThresholdMetric metricField;
        private DatabaseSizeThresholdOperator thresholdOperatorField;
        private string expectedValueField;
        private string actualValueField;
        private DatabaseSizeThresholdOperation operationField;
        private DatabaseSizeSuffix sizeSuffixField;

        /// <summary>
        /// Required and not emitted at Guid.Empty, so serializing a condition whose id was never
        /// set throws.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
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

        [System.Runtime.Serialization.DataMemberAttribute]
        public DatabaseSizeThresholdMetric metric
        {
            get
            {
                return this.metricField;
            }

            set
            {
                // Equals gives value comparison here, so reassigning the same metric raises no
                // event; the operator, suffix and operation setters follow the same rule.
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                    this.RaisePropertyChanged("metric");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public DatabaseSizeThresholdOperator thresholdOperator
        {
            get
            {
                return this.thresholdOperatorField;
            }

            set
            {
                if ((this.thresholdOperatorField.Equals(value) != true))
                {
                    this.thresholdOperatorField = value;
                    this.RaisePropertyChanged("thresholdOperator");
                }
            }
        }

        /// <summary>
        /// Expected and actual values are kept as text; nothing here parses them or checks them
        /// against thresholdOperator or sizeSuffix.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public string expectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                // A different string instance with the same text counts as a change and still
                // raises the event.
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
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

        [System.Runtime.Serialization.DataMemberAttribute]
        public DatabaseSizeSuffix sizeSuffix
        {
            get
            {
                return this.sizeSuffixField;
            }

            set
            {
                if ((this.sizeSuffixField.Equals(value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public DatabaseSizeThresholdOperation operation
        {
            get
            {
                return this.operationField;
            }

            set
            {
                if ((this.operationField.Equals(value) != true))
                {
                    this.operationField = value;
                    this.RaisePropertyChanged("operation");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy guards against the handler list becoming null between the check and the
        /// invocation.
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
