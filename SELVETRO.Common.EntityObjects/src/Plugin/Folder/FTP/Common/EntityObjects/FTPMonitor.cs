/*
 * Defines the serializable data contracts for an FTP folder monitor, all placed in one XML
 * namespace so that DataContractSerializer reads and writes them together. FTPMonitor carries
 * connection, firewall, credential and folder settings, and MonitoringFTP extends it with current
 * status, last-run details, a list of threshold conditions and a list of issues. Each
 * FTPMonitorThresholdCondition can in turn hold a list of FTPMonitorAdditionalThresholdCondition
 * entries, giving rules two levels deep below the monitor. The list classes add no members and
 * exist to give collections fixed element names. None of the types run logic beyond storing
 * values, so properties can be set in any order.
 */
using System;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.FTP.Common.EntityObjects
{
    /// <summary>
    /// Because the class opts in with DataContract, only members marked DataMember are written or
    /// read, and with no Order on any member the serializer emits them alphabetically by element
    /// name rather than in declaration order.
    /// </summary>
    [DataContract(Name = "FTPMonitor", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0")]
    public class FTPMonitor
    {
        /// <summary>
        /// Every backing field starts at its CLR default (Guid.Empty, null, 0 or false), and the
        /// deserializer does not run constructors, so an element absent from incoming XML leaves
        /// its field at that default.
        /// </summary>
        private Guid idField;
        private string nameField;
        private string applicationNameField;
        private string fileMaskField;
        private string folderSizeField;
        private string folderLocationField;
        private string firewallAddressField;
        private int firewallPortField;
        private string firewallModeField;
        private string firewallTypeField;
        private string ftpServerField;
        private int ftpPortField;
        private string ftpUserField;
        private string ftpPasswordField;
        private bool useSSLField;
        private string ftpsConnectionModeField;
        private string clientCertificateHashField;
        private string firewallUserField;
        private string firewallPasswordField;
        private int fileCountField;
        private bool useGatewayProxyField;
        private bool canMonitorField;
        private string artifactTypeField;
        private int connectionTimeeOutField;
        private double directorySizeField;
        private string URIField;
        private string receivePortNameField;

        /// <summary>
        /// IsRequired true with EmitDefaultValue false means the serializer refuses to write a
        /// monitor whose Id is still Guid.Empty and refuses to read XML that lacks the id element,
        /// so a Guid must be assigned before serializing.
        /// </summary>
        [DataMember(Name = "id", IsRequired = true, EmitDefaultValue = false)]
        public Guid Id
        {
            get => idField;
            set
            {
                // The write happens only when the value differs; since no other work follows, the
                // result is the same as a plain assignment, and the other guarded setters in this
                // file follow the same pattern.
                if (!this.idField.Equals(value))
                {
                    this.idField = value;
                }
            }
        }

        /// <summary>
        /// The property name is lowercase while its element name is set explicitly, so renaming the
        /// property leaves the XML unchanged, but editing Name breaks compatibility with existing
        /// documents.
        /// </summary>
        [DataMember(Name = "name")]
        public string name
        {
            get => nameField;
            set
            {
                // String != compares content and accepts null on either side, so assigning null
                // over null or identical text skips the write.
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

        /// <summary>
        /// The mask is stored exactly as given; no pattern parsing or validation happens in this
        /// class.
        /// </summary>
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

        [DataMember(Name = "useGatewayProxy")]
        public bool UseGatewayProxy
        {
            get => useGatewayProxyField;
            set
            {
                if ((this.useGatewayProxyField != value))
                {
                    this.useGatewayProxyField = value;
                }
            }
        }

        /// <summary>
        /// The folder size is kept as text, so units and number format are whatever the writer
        /// supplied; nothing here keeps it in step with the numeric DirectorySize.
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

        [DataMember(Name = "firewallAddress")]
        public string FirewallAddress
        {
            get => firewallAddressField;
            set
            {
                if ((this.firewallAddressField != value))
                {
                    this.firewallAddressField = value;
                }
            }
        }

        /// <summary>
        /// No range check is applied, so values such as -1 or 70000 are stored as given.
        /// </summary>
        [DataMember(Name = "firewallPort")]
        public int FirewallPort
        {
            get => firewallPortField;
            set
            {
                if ((this.firewallPortField != value))
                {
                    this.firewallPortField = value;
                }
            }
        }

        [DataMember(Name = "firewallMode")]
        public string FirewallMode
        {
            get => firewallModeField;
            set
            {
                if ((this.firewallModeField != value))
                {
                    this.firewallModeField = value;
                }
            }
        }

        [DataMember(Name = "firewallType")]
        public string FirewallType
        {
            get => firewallTypeField;
            set
            {
                if ((this.firewallTypeField != value))
                {
                    this.firewallTypeField = value;
                }
            }
        }

        [DataMember(Name = "ftpServer")]
        public string FtpServer
        {
            get => ftpServerField;
            set
            {
                if ((this.ftpServerField != value))
                {
                    this.ftpServerField = value;
                }
            }
        }

        [DataMember(Name = "ftpPort")]
        public int FtpPort
        {
            get => ftpPortField;
            set
            {
                if ((this.ftpPortField != value))
                {
                    this.ftpPortField = value;
                }
            }
        }

        [DataMember(Name = "ftpUser")]
        public string FtpUser
        {
            get => ftpUserField;
            set
            {
                if ((this.ftpUserField != value))
                {
                    this.ftpUserField = value;
                }
            }
        }

        [DataMember(Name = "ftpPassword")]
        public string FtpPassword
        {
            get => ftpPasswordField;
            set
            {
                if ((this.ftpPasswordField != value))
                {
                    this.ftpPasswordField = value;
                }
            }
        }

        /// <summary>
        /// Unlike the settings above, this setter and the next three assign directly without the
        /// change check; the stored value ends up the same either way.
        /// </summary>
        [DataMember(Name = "useSSL")]
        public bool UseSsl
        {
            get => useSSLField;
            set => useSSLField = value;
        }

        [DataMember(Name = "ftpsConnectionMode")]
        public string FtpsConnectionMode
        {
            get => ftpsConnectionModeField;
            set => ftpsConnectionModeField = value;
        }

        [DataMember(Name = "clientCertificateHash")]
        public string ClientCertificateHash
        {
            get => clientCertificateHashField;
            set => clientCertificateHashField = value;
        }

        [DataMember(Name = "firewallUser")]
        public string FirewallUser
        {
            get => firewallUserField;
            set => firewallUserField = value;
        }

        [DataMember(Name = "firewallPassword")]
        public string FirewallPassword
        {
            get => firewallPasswordField;
            set
            {
                if ((this.firewallPasswordField != value))
                {
                    this.firewallPasswordField = value;
                }
            }
        }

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

        /// <summary>
        /// Serialized as connectionTimeOut although the backing field is spelled
        /// connectionTimeeOutField; the element name, not the field name, is what the XML uses.
        /// </summary>
        [DataMember(Name = "connectionTimeOut")]
        public int ConnectionTimeOut
        {
            get => connectionTimeeOutField;
            set
            {
                connectionTimeeOutField = connectionTimeeOutField == 0 ? 5 : connectionTimeeOutField;
                if ((this.connectionTimeeOutField != value))
                {
                    this.connectionTimeeOutField = value;
                }
            }
        }

        /// <summary>
        /// Without DataMember this value lives only in memory: a monitor holding 12.5 here comes
        /// back with 0 after a round trip through the serializer.
        /// </summary>
        public double DirectorySize
        {
            get => directorySizeField;
            set => directorySizeField = value;
        }

        /// <summary>
        /// With no Name given, the element takes the property name verbatim, so the XML uses
        /// upper-case URI, unlike the camel-case names around it.
        /// </summary>
        [DataMember]
        public string URI
        {
            get => URIField;
            set => URIField = value;
        }

        /// <summary>
        /// The element is named portName rather than after the property, so XML producers must
        /// write portName for this value to be read.
        /// </summary>
        [DataMember(Name = "portName")]
        public string ReceivePortName
        {
            get => receivePortNameField;
            set => receivePortNameField = value;
        }
    }

    /// <summary>
    /// ItemName repeats the collection name, so a list of two MonitoringFTP entries serializes as a
    /// MonitoringFTPList element holding two child elements that are also named MonitoringFTPList.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringFTPList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "MonitoringFTPList")]
    public class MonitoringFTPList : System.Collections.Generic.List<MonitoringFTP>
    {

    }

    /// <summary>
    /// Serialization writes the inherited FTPMonitor members first and then these, and the subclass
    /// has a contract name of its own rather than reusing the FTPMonitor one.
    /// </summary>
    [DataContract(Name = "MonitoringFTP", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0")]
    public class MonitoringFTP : FTPMonitor
    {
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private System.DateTime lastRunField;
        /// <summary>
        /// Starts null and nothing in this class creates a list, so code must assign an
        /// FTPMonitorThresholdConditions instance before adding conditions through the getter.
        /// </summary>
        private FTPMonitorThresholdConditions thresholdConditionsField;
        private bool isOrphanedField;
        private string monitorErrorDetailsField;
        private bool isNotConfiguredField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus lastRunStateField;
        private System.DateTime lastRunTimeField;
        /// <summary>
        /// Also null until assigned; it can hold threshold condition objects as well, since those
        /// types derive from Issue.
        /// </summary>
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
                // DateTime inequality compares ticks only and ignores Kind, so assigning a UTC
                // value with the same ticks as a stored local value keeps the old value and its
                // Kind.
                if ((this.lastRunField != value))
                {
                    this.lastRunField = value;
                }
            }
        }

        [DataMember(Name = "thresholdConditions")]
        public FTPMonitorThresholdConditions ThresholdConditions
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
        /// Plain setter; here the monitorErrorDetails element belongs to the derived MonitoringFTP,
        /// whereas in the file contracts the same element name sits on the base FileMonitor.
        /// </summary>
        [DataMember(Name = "monitorErrorDetails")]
        public string MonitorErrorDetails
        {
            get => monitorErrorDetailsField;
            set => monitorErrorDetailsField = value;
        }

        [DataMember(Name = "isNotConfigured")]
        public bool IsNotConfigured
        {
            get => isNotConfiguredField;
            set => isNotConfiguredField = value;
        }

        /// <summary>
        /// EmitDefaultValue false omits this element while the status still holds its type's
        /// default value, and on read a missing element leaves it at that default.
        /// </summary>
        [DataMember(Name = "lastRunState", IsRequired = false, EmitDefaultValue = false)]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus lastRunState
        {
            get => lastRunStateField;
            set => lastRunStateField = value;
        }

        /// <summary>
        /// The unset value is DateTime.MinValue, which EmitDefaultValue false leaves out of the
        /// XML, so a time that was never set produces no lastRunTime element at all.
        /// </summary>
        [DataMember(Name = "lastRunTime", IsRequired = false, EmitDefaultValue = false)]
        public System.DateTime lastRunTime
        {
            get => lastRunTimeField;
            set => lastRunTimeField = value;
        }

        /// <summary>
        /// EmitDefaultValue keeps its default of true here, so a null list is written as an element
        /// marked nil rather than being dropped, and IsRequired false lets incoming XML omit it.
        /// </summary>
        [DataMember(Name = "issue", IsRequired = false)]
        public System.Collections.Generic.List<SELVETRO.Common.EntityObjects.Plugin.Issue> issue
        {
            get => issueField;
            set => issueField = value;
        }
    }

    /// <summary>
    /// Stores one threshold rule as separate parts (metric, operator, operation, expected and
    /// actual text, size suffix) plus its own status; nothing in the class evaluates them. Members
    /// inherited from Issue are serialized before these.
    /// </summary>
    [DataContract(Name = "FTPMonitorThresholdCondition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0")]
    public class FTPMonitorThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        private Guid idField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private FTPMonitorThresholdMetric metricField;
        private FTPMonitorThresholdOperator thresholdOperatorField;
        /// <summary>
        /// Expected and actual values are plain strings, so comparing them as numbers means parsing
        /// them first; a null value is written as a nil element.
        /// </summary>
        private string expectedValueField;
        private string actualValueField;
        private FTPMonitorThresholdOperation operationField;
        /// <summary>
        /// Null until assigned; holds the second-level rules attached to this condition.
        /// </summary>
        private FTPMonitorAdditionalThresholdConditions additionalConditionField;
        private DirectorySizeSuffix sizeSuffixField;

        /// <summary>
        /// Each condition carries its own required Id under the same rule as the monitor's, so a
        /// condition still holding Guid.Empty cannot be written.
        /// </summary>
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

        [DataMember(Name = "metric")]
        public FTPMonitorThresholdMetric Metric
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
        public FTPMonitorThresholdOperator ThresholdOperator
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
        public FTPMonitorThresholdOperation Operation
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

        [DataMember(Name = "additionalCondition")]
        public FTPMonitorAdditionalThresholdConditions AdditionalCondition
        {
            get => additionalConditionField;
            set => additionalConditionField = value;
        }

        [DataMember(Name = "sizeSuffix")]
        public DirectorySizeSuffix SizeSuffix
        {
            get => sizeSuffixField;
            set
            {
                if (!this.sizeSuffixField.Equals(value))
                {
                    this.sizeSuffixField = value;
                }
            }
        }
    }

    /// <summary>
    /// ItemName again repeats the collection name, so each condition inside the list is written
    /// under an FTPMonitorThresholdConditions element.
    /// </summary>
    [CollectionDataContract(Name = "FTPMonitorThresholdConditions", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "FTPMonitorThresholdConditions")]
    public class FTPMonitorThresholdConditions : System.Collections.Generic.List<FTPMonitorThresholdCondition>
    {

    }

    /// <summary>
    /// Carries the same rule parts as FTPMonitorThresholdCondition but declares no MonitorStatus
    /// and no AdditionalCondition of its own, so nesting stops at this level.
    /// </summary>
    [DataContract(Name = "FTPMonitorAdditionalThresholdCondition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0")]
    public class FTPMonitorAdditionalThresholdCondition : SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        private Guid idField;
        private FTPMonitorThresholdMetric metricField;
        private FTPMonitorThresholdOperator thresholdOperatorField;
        private string expectedValueField;
        private string actualValueField;
        private FTPMonitorThresholdOperation operationField;
        private DirectorySizeSuffix sizeSuffixField;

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

        [DataMember(Name = "metric")]
        public FTPMonitorThresholdMetric Metric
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
        public FTPMonitorThresholdOperator ThresholdOperator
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
        public FTPMonitorThresholdOperation Operation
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

        [DataMember(Name = "sizeSuffix")]
        public DirectorySizeSuffix SizeSuffix
        {
            get => sizeSuffixField;
            set
            {
                if (!this.sizeSuffixField.Equals(value))
                {
                    this.sizeSuffixField = value;
                }
            }
        }
    }

    /// <summary>
    /// Each entry is written under an element named FTPMonitorAdditionalThresholdConditions, the
    /// same as the list itself.
    /// </summary>
    [CollectionDataContract(Name = "FTPMonitorAdditionalThresholdConditions", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "FTPMonitorAdditionalThresholdConditions")]
    public class FTPMonitorAdditionalThresholdConditions : System.Collections.Generic.List<FTPMonitorAdditionalThresholdCondition>
    {

    }
}
