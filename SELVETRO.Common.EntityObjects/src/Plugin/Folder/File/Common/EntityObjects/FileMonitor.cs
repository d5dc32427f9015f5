/*
 * Defines the serializable data contracts for a file-folder monitor in their own XML namespace,
 * separate from the FTP contracts. FileMonitor carries the folder, mask, count, size, credential
 * and error settings, and FileMonitoringProcess extends it with status, last-run details,
 * threshold conditions and issues. Each FileMonitorThresholdCondition stores one rule and may hold
 * a list of additional conditions. The list classes add no members and only fix the element names
 * used for collections, and since nothing runs beyond storing values, properties can be set in any
 * order.
 */
using System;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.File.Common.EntityObjects
{
    /// <summary>
    /// ItemName matches the collection name, so a list of three monitors is written as a
    /// FileMonitors element containing three child elements also named FileMonitors.
    /// </summary>
    [CollectionDataContract(Name = "FileMonitors", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0", ItemName = "FileMonitors")]
    public class FileMonitors : System.Collections.Generic.List<FileMonitor>
    {

    }

    /// <summary>
    /// Only DataMember properties cross the serializer, and DirectorySizeWithoutUnits is the one
    /// property of this class left out.
    /// </summary>
    [DataContract(Name = "FileMonitor", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0")]
    public class FileMonitor
    {
        private Guid idField;
        private string nameField;
        private string folderLocationField;
        private string fileMaskField;
        private int fileCountField;
        private string folderSizeField;
        private string userNameField;
        private string passwordField;
        private string applicationNameField;
        private bool canMonitorField;
        private string monitorErrorField;
        private string artifactTypeField;
        private double DirectorySizeField;

        /// <summary>
        /// Required with EmitDefaultValue false: a monitor still holding Guid.Empty cannot be
        /// serialized, and XML without an id element fails to deserialize.
        /// </summary>
        [DataMember(Name = "id", IsRequired = true, EmitDefaultValue = false)]
        public Guid Id
        {
            get => idField;
            set
            {
                // The change check only skips an identical write, so every guarded setter here
                // ends with the field equal to the assigned value.
                if (!this.idField.Equals(value))
                {
                    this.idField = value;
                }
            }
        }

        /// <summary>
        /// Shares the element name name with the FTP contract's lowercase name property, yet the
        /// two contracts use different XML namespaces, so XML written for one is not read as the
        /// other.
        /// </summary>
        [DataMember(Name = "name")]
        public string Name
        {
            get => nameField;
            set
            {
                if ((this.nameField != value))
                {
                    this.nameField = value;
                }
            }
        }

        [DataMember(Name = "applicationName")]
        public string ApplicationName
        {
            get => applicationNameField;
            set
            {
                if ((this.applicationNameField != value))
                {
                    this.applicationNameField = value;
                }
            }
        }

        [DataMember(Name = "folderLocation")]
        public string FolderLocation
        {
            get => folderLocationField;
            set
            {
                if ((this.folderLocationField != value))
                {
                    this.folderLocationField = value;
                }
            }
        }

        [DataMember(Name = "fileMask")]
        public string FileMask
        {
            get => fileMaskField;
            set
            {
                if ((this.fileMaskField != value))
                {
                    this.fileMaskField = value;
                }
            }
        }

        /// <summary>
        /// No range check: negative counts are stored as given, and 0 is what an absent element
        /// leaves.
        /// </summary>
        [DataMember(Name = "fileCount")]
        public int FileCount
        {
            get => fileCountField;
            set
            {
                if ((this.fileCountField != value))
                {
                    this.fileCountField = value;
                }
            }
        }

        /// <summary>
        /// Kept as text with whatever units the writer used; nothing here parses it or updates
        /// DirectorySizeWithoutUnits.
        /// </summary>
        [DataMember(Name = "folderSize")]
        public string FolderSize
        {
            get => folderSizeField;
            set
            {
                if ((this.folderSizeField != value))
                {
                    this.folderSizeField = value;
                }
            }
        }
        /// <summary>
        /// Holds a size as a bare number, separate from the FolderSize text; a monitor set to 3.75
        /// here deserializes with 0 because this property has no DataMember.
        /// </summary>
        public double DirectorySizeWithoutUnits
        {
            get => DirectorySizeField;
            set => DirectorySizeField = value;
        }
        [DataMember(Name = "userName")]
        public string UserName
        {
            get => userNameField;
            set
            {
                if ((this.userNameField != value))
                {
                    this.userNameField = value;
                }
            }
        }

        [DataMember(Name = "password")]
        public string Password
        {
            get => passwordField;
            set
            {
                if ((this.passwordField != value))
                {
                    this.passwordField = value;
                }
            }
        }

        [DataMember(Name = "canMonitor")]
        public bool CanMonitor
        {
            get => canMonitorField;
            set
            {
                if ((this.canMonitorField != value))
                {
                    this.canMonitorField = value;
                }
            }
        }

        /// <summary>
        /// The backing field is monitorErrorField while the element is monitorErrorDetails,
        /// matching the element name used by MonitoringFTP, so renaming the field changes nothing
        /// in the XML.
        /// </summary>
        [DataMember(Name = "monitorErrorDetails")]
        public string MonitorErrorDetails
        {
            get => monitorErrorField;
            set
            {
                if ((this.monitorErrorField != value))
                {
                    this.monitorErrorField = value;
                }
            }
        }

        [DataMember(Name = "artifactType")]
        public string ArtifactType
        {
            get => artifactTypeField;
            set
            {
                if ((this.artifactTypeField != value))
                {
                    this.artifactTypeField = value;
                }
            }
        }
    }

    /// <summary>
    /// The contract name MonitoringFiles differs from the class name and ItemName repeats it, so
    /// each entry is written under a MonitoringFiles element inside a MonitoringFiles element.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringFiles", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0", ItemName = "MonitoringFiles")]
    public class FileMonitoringProcessList : System.Collections.Generic.List<FileMonitoringProcess>
    {

    }
    /// <summary>
    /// Inherited FileMonitor members are serialized before the ones declared here.
    /// </summary>
    [DataContract(Name = "FileMonitoringProcess ", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0")]
    public class FileMonitoringProcess : FileMonitor
    {
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private System.DateTime lastRunField;
        /// <summary>
        /// Starts null and nothing here creates it, so a caller must assign a
        /// FileMonitorThresholdConditions list before adding to it; issueField behaves the same
        /// way.
        /// </summary>
        private FileMonitorThresholdConditions thresholdConditionsField;
        private bool isOrphanedField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus lastRunStateField;
        private System.DateTime lastRunTimeField;
        private System.Collections.Generic.List<SELVETRO.Common.EntityObjects.Plugin.Issue> issueField;

        [DataMember(Name = "monitorStatus")]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus MonitorStatus
        {
            get => monitorStatusField;
            set
            {
                if (!this.monitorStatusField.Equals(value))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        [DataMember(Name = "lastRun")]
        public System.DateTime LastRun
        {
            get => lastRunField;
            set
            {
                // DateTime.Equals, like != in the FTP version, compares ticks and ignores Kind, so
                // an equal-tick value with a different Kind leaves the stored Kind in place.
                if (!this.lastRunField.Equals(value))
                {
                    this.lastRunField = value;
                }
            }
        }

        [DataMember(Name = "thresholdConditions")]
        public FileMonitorThresholdConditions ThresholdConditions
        {
            get => thresholdConditionsField;
            set => thresholdConditionsField = value;
        }

        [DataMember(Name = "isOrphaned")]
        public bool IsOrphaned
        {
            get => isOrphanedField;
            set
            {
                if ((this.isOrphanedField != value))
                {
                    this.isOrphanedField = value;
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue false drops the element while it holds its default, and a reader then
        /// leaves the field at that default.
        /// </summary>
        [DataMember(Name = "lastRunState", IsRequired = false, EmitDefaultValue = false)]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus lastRunState
        {
            get => lastRunStateField;
            set => lastRunStateField = value;
        }

        /// <summary>
        /// DateTime.MinValue, the unset value, is omitted from the XML, so a time that was never
        /// set produces no lastRunTime element.
        /// </summary>
        [DataMember(Name = "lastRunTime", IsRequired = false, EmitDefaultValue = false)]
        public System.DateTime lastRunTime
        {
            get => lastRunTimeField;
            set => lastRunTimeField = value;
        }

        /// <summary>
        /// A null list is still written, as a nil element, because EmitDefaultValue stays true;
        /// since FileMonitorThresholdCondition derives from Issue, conditions can be placed here
        /// too.
        /// </summary>
        [DataMember(Name = "issue", IsRequired = false)]
        public System.Collections.Generic.List<SELVETRO.Common.EntityObjects.Plugin.Issue> issue
        {
            get => issueField;
            set => issueField = value;
        }
    }

    /// <summary>
    /// Stores one rule as metric, operator, operation, expected and actual text, size suffix and
    /// status, after the members inherited from Issue; no evaluation happens in the class.
    /// </summary>
    [DataContract(Name = "FileMonitorThresholdCondition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0")]
    public class FileMonitorThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        private Guid idField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private FileMonitorThresholdMetric metricField;
        private FileMonitorThresholdOperator thresholdOperatorField;
        private string expectedValueField;
        private string actualValueField;
        private FileMonitorThresholdOperation operationField;
        private DirectorySizeSuffix sizeSuffixField;
        private FileMonitorAdditionalThresholdConditions additionalConditionField;

        [DataMember(Name = "id", IsRequired = true, EmitDefaultValue = false)]
        public Guid Id
        {
            get => idField;
            set
            {
                if (!this.idField.Equals(value))
                {
                    this.idField = value;
                }
            }
        }

        /// <summary>
        /// The property name is lowercase, unlike MonitorStatus on the FTP condition, but both
        /// serialize under the element name monitorStatus.
        /// </summary>
        [DataMember(Name = "monitorStatus")]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatus
        {
            get => monitorStatusField;
            set
            {
                if (!this.monitorStatusField.Equals(value))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        [DataMember(Name = "metric")]
        public FileMonitorThresholdMetric Metric
        {
            get => metricField;
            set
            {
                if (!this.metricField.Equals(value))
                {
                    this.metricField = value;
                }
            }
        }

        [DataMember(Name = "thresholdOperator")]
        public FileMonitorThresholdOperator ThresholdOperator
        {
            get => thresholdOperatorField;
            set
            {
                if (!this.thresholdOperatorField.Equals(value))
                {
                    this.thresholdOperatorField = value;
                }
            }
        }

        /// <summary>
        /// Both expected and actual values are text, so numeric checks require parsing them first.
        /// </summary>
        [DataMember(Name = "expectedValue")]
        public string ExpectedValue
        {
            get => expectedValueField;
            set
            {
                if ((this.expectedValueField != value))
                {
                    this.expectedValueField = value;
                }
            }
        }

        [DataMember(Name = "actualValue")]
        public string ActualValue
        {
            get => actualValueField;
            set
            {
                if ((this.actualValueField != value))
                {
                    this.actualValueField = value;
                }
            }
        }

        [DataMember(Name = "operation")]
        public FileMonitorThresholdOperation Operation
        {
            get => operationField;
            set
            {
                if (!this.operationField.Equals(value))
                {
                    this.operationField = value;
                }
            }
        }

        /// <summary>
        /// Null until assigned; holds further rules attached to this condition.
        /// </summary>
        [DataMember(Name = "additionalCondition")]
        public FileMonitorAdditionalThresholdConditions AdditionalCondition
        {
            get => additionalConditionField;
            set => additionalConditionField = value;
        }

        [DataMember(Name = "sizeSuffix")]
        public DirectorySizeSuffix sizeSuffix
        {
            get => sizeSuffixField;
            set
            {
                if ((this.sizeSuffixField != value))
                {
                    this.sizeSuffixField = value;
                }
            }
        }
    }

    /// <summary>
    /// Each condition in the list is written under an element named FileMonitorThresholdConditions,
    /// repeating the collection name.
    /// </summary>
    [CollectionDataContract(Name = "FileMonitorThresholdConditions", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FileMonitor/1.0", ItemName = "FileMonitorThresholdConditions")]
    public class FileMonitorThresholdConditions : System.Collections.Generic.List<FileMonitorThresholdCondition>
    {

    }
}
