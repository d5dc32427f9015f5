/*
 * Describes one extra threshold check for file monitoring as a data contract. It extends Issue
 * with an id, a metric, a comparison operator, expected and actual values kept as strings, an
 * operation and a size suffix; FileMonitorAdditionalThresholdConditions wraps a list of them.
 * Setters store a value only when it differs and raise no change notification. The DataMember
 * names give camel-case element names, while the properties keep Pascal-case names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.File.Common.EntityObjects
{
    #region --FileMonitorAdditionalThresholdConditionSerialization--

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0", Name = "FileMonitorAdditionalThresholdCondition")]
    public class FileMonitorAdditionalThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        /// <summary>
        /// Adds nothing beyond the base constructor. The data-contract serializer creates instances
        /// without running constructors, so deserialized objects get their field values only from
        /// the incoming data.
        /// </summary>
        public FileMonitorAdditionalThresholdCondition() : base()
        {
        }

        private System.Guid idField;

        private FileMonitorThresholdMetric metricField;

        private FileMonitorThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private FileMonitorThresholdOperation operationField;

        /// <summary>
        /// This field is public and is also exposed through sizeSuffix. Only the property carries
        /// DataMember, so under the DataContract the field is not serialized a second time. Code
        /// that writes the field directly skips the setter.
        /// </summary>
        public DirectorySizeSuffix sizeSuffixField;

        /// <summary>
        /// Name = "id" keeps the element name camel case. Because the member is required and has
        /// EmitDefaultValue = false, a Guid.Empty id makes serialization throw.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, Name = "id", EmitDefaultValue = false)]
        public System.Guid Id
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
                }
            }
        }

        [DataMemberAttribute(Name = "metric")]
        public FileMonitorThresholdMetric Metric
        {
            get
            {
                return this.metricField;
            }
            set
            {
                if ((this.metricField.Equals((object)value) != true))
                {
                    this.metricField = value;
                }
            }
        }

        [DataMemberAttribute(Name = "thresholdOperator")]
        public FileMonitorThresholdOperator ThresholdOperator
        {
            get
            {
                return this.thresholdOperatorField;
            }
            set
            {
                if ((this.thresholdOperatorField.Equals((object)value) != true))
                {
                    this.thresholdOperatorField = value;
                }
            }
        }

        /// <summary>
        /// The expected and actual values are plain strings; nothing here converts them to numbers
        /// or checks them against Metric.
        /// </summary>
        [DataMemberAttribute(Name = "expectedValue")]
        public string ExpectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                if ((object)(this.expectedValueField) != (object)(value))
                {
                    this.expectedValueField = value;
                }
            }
        }

        [DataMemberAttribute(Name = "actualValue")]
        public string ActualValue
        {
            get
            {
                return this.actualValueField;
            }
            set
            {
                if ((object)(this.actualValueField) != (object)(value))
                {
                    this.actualValueField = value;
                }
            }
        }

        [DataMemberAttribute(Name = "operation")]
        public FileMonitorThresholdOperation Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                if ((this.operationField.Equals((object)value) != true))
                {
                    this.operationField = value;
                }
            }
        }

        [DataMemberAttribute(Name = "sizeSuffix")]
        public DirectorySizeSuffix sizeSuffix
        {
            get
            {
                return this.sizeSuffixField;
            }
            set
            {
                if ((object)(this.sizeSuffixField) != (object)(value))
                {
                    this.sizeSuffixField = value;
                }
            }
        }


    }


    /// <summary>
    /// Each condition element in the list is named FileMonitorAdditionalThresholdConditions, the
    /// same name as the container.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0", ItemName = "FileMonitorAdditionalThresholdConditions", Name = "FileMonitorAdditionalThresholdConditions")]
    public class FileMonitorAdditionalThresholdConditions : List<FileMonitorAdditionalThresholdCondition>
    {
    }
    #endregion

}
