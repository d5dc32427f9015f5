/*
 * Defines the data contracts for SFTP folder monitoring: a monitor's server, credential and proxy
 * settings, a derived monitoring record that adds run state and threshold conditions, the
 * threshold conditions themselves with their additional conditions, and list wrappers for each.
 * These are plain property bags. Setters only store values, and none validates input, raises
 * change events or keeps related members in step. Data moves between peers through
 * DataContractSerializer, so the Name and Namespace values in the attributes fix the XML shape,
 * while the C# property names can differ freely.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using System;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects
{
    /// <summary>
    /// No member sets Order, so DataContractSerializer writes the elements alphabetically by their
    /// wire names, and only members marked DataMember are written or read.
    /// </summary>
    [DataContract(Name = "SFTPMonitor", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/SFTP/1.0")]
    public class SFTPMonitor
    {
        /// <summary>
        /// Each field starts at its type default (null, false, 0 or Guid.Empty) until a setter
        /// runs, because no constructor assigns anything.
        /// </summary>
        private Guid idField;

        private string nameField;

        private string applicationNameField;

        private bool canMonitorField;

        private string fileMaskField;

        private string folderSizeField;

        private string folderLocationField;

        private string serverAddressField;

        private int fileCountField;

        private int sftpPortField;

        private string sftpUserField;

        private string sftpPasswordField;

        private string proxyAddressField;

        private string proxyUserField;

        private string proxyPasswordField;

        private int proxyPortField;

        private bool acceptAnySSHserverHostKeyField;

        private string clientAuthenticationModeField;

        private string privateKeyField;

        private string privateKeyPasswordField;

        private string sshServerHostKeyFingerPrintField;

        private string monitorErrorDetailsField;

        private bool useGatewayProxyField;

        private string artifactTypeField;

        /// <summary>
        /// Backs ConnectionTimeOut under the spelling shown; it reads 0 until the property setter
        /// runs.
        /// </summary>
        private int connectionTimeeOutField;

        /// <summary>
        /// Reached only through DirectorySize, which is not a data member, so this value exists in
        /// memory only and never appears in serialized output.
        /// </summary>
        private double directorySizeField;

        private string URIField;

        private string receivePortNameField;

        private string sftpAdapterTypeField;

        /// <summary>
        /// The Name values are the wire names, so renaming a C# property is harmless, but changing
        /// a Name changes the XML.
        /// </summary>
        [DataMember(Name = "useGatewayProxy")]
        public bool UseGatewayProxy
        {
            get
            {
                return this.useGatewayProxyField;
            }
            set
            {
                if (this.useGatewayProxyField != value)
                {
                    this.useGatewayProxyField = value;
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue stays at its default here, so a null value is still written, as an
        /// empty nil element, not left out.
        /// </summary>
        [DataMember(Name = "monitorErrorDetails")]
        public string MonitorErrorDetails
        {
            get
            {
                return this.monitorErrorDetailsField;
            }
            set
            {
                this.monitorErrorDetailsField = value;
            }
        }

        /// <summary>
        /// Required with EmitDefaultValue false: serializing a monitor whose Id is still Guid.Empty
        /// throws, and reading XML without an id element throws too.
        /// </summary>
        [DataMember(IsRequired = true, Name = "id", EmitDefaultValue = false)]
        public Guid Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if (this.idField.Equals(value) == false)
                {
                    this.idField = value;
                }
            }
        }

        [DataMember(Name = "name")]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                if (this.nameField != value)
                {
                    this.nameField = value;
                }
            }
        }

        [DataMember(Name = "applicationName")]
        public string ApplicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                // The guard reads the current value through the getter, which returns the backing
                // field, so it behaves like the other setters' direct field checks.
                if (this.ApplicationName != value)
                {
                    this.applicationNameField = value;
                }
            }
        }

        [DataMember(Name = "canMonitor")]
        public bool CanMonitor
        {
            get
            {
                return this.canMonitorField;
            }
            set
            {
                if (this.canMonitorField != value)
                {
                    this.canMonitorField = value;
                }
            }
        }

        [DataMember(Name = "fileMask")]
        public string FileMask
        {
            get
            {
                return this.fileMaskField;
            }
            set
            {
                if (this.fileMaskField != value)
                {
                    this.fileMaskField = value;
                }
            }
        }

        /// <summary>
        /// FolderSize is kept as a string, while DirectorySize is a double, and nothing in this
        /// class converts between them.
        /// </summary>
        [DataMember(Name = "folderSize")]
        public string FolderSize
        {
            get
            {
                return this.folderSizeField;
            }
            set
            {
                if (this.folderSizeField != value)
                {
                    this.folderSizeField = value;
                }
            }
        }

        [DataMember(Name = "proxyAddress")]
        public string ProxyAddress
        {
            get
            {
                return this.proxyAddressField;
            }
            set
            {
                if (this.proxyAddressField != value)
                {
                    this.proxyAddressField = value;
                }
            }
        }

        /// <summary>
        /// Any int is accepted, including 0 and negatives; an unset port reads 0.
        /// </summary>
        [DataMember(Name = "proxyPort")]
        public int ProxyPort
        {
            get
            {
                return this.proxyPortField;
            }
            set
            {
                if (this.proxyPortField != value)
                {
                    this.proxyPortField = value;
                }
            }
        }

        [DataMember(Name = "proxyUser")]
        public string ProxyUser
        {
            get
            {
                return this.proxyUserField;
            }
            set
            {
                if (this.proxyUserField != value)
                {
                    this.proxyUserField = value;
                }
            }
        }

        [DataMember(Name = "proxyPassword")]
        public string ProxyPassword
        {
            get
            {
                return this.proxyPasswordField;
            }
            set
            {
                if (this.proxyPasswordField != value)
                {
                    this.proxyPasswordField = value;
                }
            }
        }

        /// <summary>
        /// An auto-property with no explicit backing field. The enum carries no contract
        /// attributes, so the serializer writes it by member name, for example Socks_5, and an
        /// unset value is None.
        /// </summary>
        [DataMember(Name = "proxyType")]
        public firewallProxyType ProxyType { get; set; }

        [DataMember(Name = "serverAddress")]
        public string ServerAddress
        {
            get
            {
                return this.serverAddressField;
            }
            set
            {
                if (this.serverAddressField != value)
                {
                    this.serverAddressField = value;
                }
            }
        }

        /// <summary>
        /// No range check and no default: a monitor that never had its port set carries 0.
        /// </summary>
        [DataMember(Name = "sftpPort")]
        public int SftpPort
        {
            get
            {
                return this.sftpPortField;
            }
            set
            {
                if (this.sftpPortField != value)
                {
                    this.sftpPortField = value;
                }
            }
        }

        [DataMember(Name = "sftpUser")]
        public string SftpUser
        {
            get
            {
                return this.sftpUserField;
            }
            set
            {
                if (this.sftpUserField != value)
                {
                    this.sftpUserField = value;
                }
            }
        }

        [DataMember(Name = "sftpPassword")]
        public string SftpPassword
        {
            get
            {
                return this.sftpPasswordField;
            }
            set
            {
                if (this.sftpPasswordField != value)
                {
                    this.sftpPasswordField = value;
                }
            }
        }



        /// <summary>
        /// Stored apart from SSHServerHostKeyFingerPrint; this class does not tie the flag to
        /// whether a fingerprint is present.
        /// </summary>
        [DataMember(Name = "acceptAnySSHserverHostKey")]
        public bool AcceptAnySSHserverHostKey
        {
            get
            {
                return this.acceptAnySSHserverHostKeyField;
            }
            set
            {
                if (this.acceptAnySSHserverHostKeyField != value)
                {
                    this.acceptAnySSHserverHostKeyField = value;
                }
            }
        }

        /// <summary>
        /// A free-form string with no check against PrivateKey or SftpPassword, so any mode text is
        /// stored as given.
        /// </summary>
        [DataMember(Name = "clientAuthenticationMode")]
        public string ClientAuthenticationMode
        {
            get
            {
                return this.clientAuthenticationModeField;
            }
            set
            {
                if (this.clientAuthenticationModeField != value)
                {
                    this.clientAuthenticationModeField = value;
                }
            }
        }

        [DataMember(Name = "privateKey")]
        public string PrivateKey
        {
            get
            {
                return this.privateKeyField;
            }
            set
            {
                if (this.privateKeyField != value)
                {
                    this.privateKeyField = value;
                }
            }
        }

        [DataMember(Name = "privateKeyPassword")]
        public string PrivateKeyPassword
        {
            get
            {
                return this.privateKeyPasswordField;
            }
            set
            {
                if (this.privateKeyPasswordField != value)
                {
                    this.privateKeyPasswordField = value;
                }
            }
        }

        [DataMember(Name = "sshServerHostKeyFingerPrint")]
        public string SSHServerHostKeyFingerPrint
        {
            get
            {
                return this.sshServerHostKeyFingerPrintField;
            }
            set
            {
                if (this.sshServerHostKeyFingerPrintField != value)
                {
                    this.sshServerHostKeyFingerPrintField = value;
                }
            }
        }

        /// <summary>
        /// A plain int with no lower bound, so a negative count is stored as given.
        /// </summary>
        [DataMember(Name = "fileCount")]
        public int FileCount
        {
            get
            {
                return fileCountField;
            }
            set
            {
                if (this.fileCountField != value)
                {
                    this.fileCountField = value;
                }
            }
        }

        [DataMember(Name = "folderLocation")]
        public string FolderLocation
        {
            get
            {
                return folderLocationField;
            }
            set
            {
                if (this.folderLocationField != value)
                {
                    this.folderLocationField = value;
                }
            }
        }

        [DataMember(Name = "artifactType")]
        public string ArtifactType
        {
            get
            {
                return artifactTypeField;
            }
            set
            {
                if (this.artifactTypeField != value)
                {
                    this.artifactTypeField = value;
                }
            }
        }

        /// <summary>
        /// The wire name is connectionTimeOut, while the backing field keeps the spelling shown;
        /// the getter returns 0 for a monitor whose setter never ran, including one read from XML
        /// without this element.
        /// </summary>
        [DataMember(Name = "connectionTimeOut")]
        public int ConnectionTimeOut
        {
            get
            {
                return connectionTimeeOutField;
            }
            set
            {
                connectionTimeeOutField = (connectionTimeeOutField == 0) ? 5 : connectionTimeeOutField;
                if (this.connectionTimeeOutField != value)
                {
                    this.connectionTimeeOutField = value;
                }
            }
        }

        /// <summary>
        /// Has no DataMember, so it is neither written nor read by the serializer, and a monitor
        /// sent to a peer arrives with 0 here.
        /// </summary>
        public double DirectorySize
        {
            get
            {
                return directorySizeField;
            }
            set
            {
                directorySizeField = value;
            }
        }

        /// <summary>
        /// DataMember without a Name makes the element name the property name, so it is written as
        /// URI in capitals, unlike the camel-case members.
        /// </summary>
        [DataMember]
        public string URI
        {
            get
            {
                return URIField;
            }
            set
            {
                URIField = value;
            }

        }

        /// <summary>
        /// The wire name portName differs from the property name, so XML producers must use
        /// portName.
        /// </summary>
        [DataMember(Name = "portName")]
        public string ReceivePortName
        {
            get
            {
                return receivePortNameField;
            }
            set
            {
                receivePortNameField = value;
            }
        }

        /// <summary>
        /// A free-form string; no set of allowed adapter types is enforced here.
        /// </summary>
        [DataMember(Name = "sftpAdapterType")]
        public string SftpAdapterType
        {
            get
            {
                return sftpAdapterTypeField;
            }
            set
            {
                sftpAdapterTypeField = value;
            }
        }

        /// <summary>
        /// Members take 0 to 3 in declaration order, so None is the value of any ProxyType never
        /// assigned.
        /// </summary>
        public enum firewallProxyType
        {
            None,
            Http,
            Socks_4,
            Socks_5,

        }

    }

    /// <summary>
    /// Each item element reuses the collection's own name, MonitoringSFTPList.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringSFTPList", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/SFTP/1.0", ItemName = "MonitoringSFTPList")]
    public class MonitoringSFTPList : System.Collections.Generic.List<MonitoringSFTP>
    {
    }

    /// <summary>
    /// Adds run state and threshold conditions to a monitor. Base class members go first in the
    /// XML, then these members, sorted alphabetically by wire name.
    /// </summary>
    [DataContract(Name = "MonitoringSFTP", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/SFTP/1.0")]
    public class MonitoringSFTP : SFTPMonitor
    {
        private MonitorStatus monitorStatusField;

        private System.DateTime lastRunField;

        private SFTPMonitorThresholdConditions thresholdConditionsField;

        private bool isOrphanedField;

        private bool isNotConfiguredField;

        private MonitorStatus lastRunStateField;

        private System.DateTime lastRunTimeField;

        private System.Collections.Generic.List<Issue> issueField;

        [System.Runtime.Serialization.DataMemberAttribute(Name = "monitorStatus")]
        public MonitorStatus MonitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        /// <summary>
        /// LastRun and lastRunTime use separate fields, and setting one leaves the other unchanged.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "lastRun")]
        public System.DateTime LastRun
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                if ((this.lastRunField.Equals(value) != true))
                {
                    this.lastRunField = value;
                }
            }
        }

        /// <summary>
        /// Starts null because no constructor creates the list, so code that adds conditions must
        /// assign a list first.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "thresholdConditions")]
        public SFTPMonitorThresholdConditions ThresholdConditions
        {
            get
            {
                return this.thresholdConditionsField;
            }
            set
            {
                this.thresholdConditionsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "isOrphaned")]
        public bool IsOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "isNotConfigured")]
        public bool IsNotConfigured
        {
            get
            {
                return this.isNotConfiguredField;
            }
            set
            {
                this.isNotConfiguredField = value;
            }
        }

        /// <summary>
        /// With EmitDefaultValue false this element is left out while the status holds the enum's
        /// zero value, and a missing element reads back as that same zero value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "lastRunState", IsRequired = false, EmitDefaultValue = false)]
        public MonitorStatus lastRunState
        {
            get
            {
                return this.lastRunStateField;
            }
            set
            {
                this.lastRunStateField = value;
            }
        }

        /// <summary>
        /// Left out of the XML while it holds default(DateTime), which is also what a missing
        /// element produces on read.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "lastRunTime", IsRequired = false, EmitDefaultValue = false)]
        public System.DateTime lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                this.lastRunTimeField = value;
            }
        }

        /// <summary>
        /// Null until assigned; because EmitDefaultValue is not turned off, a null list is written
        /// as a nil element, not omitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "issue", IsRequired = false)]
        public System.Collections.Generic.List<Issue> issue
        {
            get
            {
                return this.issueField;
            }
            set
            {
                this.issueField = value;
            }
        }
    }

    /// <summary>
    /// Holds one threshold check: a metric, an operator, an expected and an actual value, an
    /// operation, a size suffix and a status, and it can carry a list of additional conditions.
    /// </summary>
    [DataContract(Name = "SFTPMonitorThresholdCondition", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/SFTP/1.0")]
    public class SFTPMonitorThresholdCondition : Issue
    {
        private System.Guid idField;

        private MonitorStatus monitorStatusField;

        private SFTPMonitorThresholdMetric metricField;

        private SFTPMonitorThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private SFTPMonitorThresholdOperation operationField;

        private SFTPMonitorAdditionalThresholdConditions additionalConditionField;

        private DirectorySizeSuffix SizeSuffixField;

        /// <summary>
        /// Same rule as the monitor id: a Guid.Empty id makes serialization throw, and a missing id
        /// element fails on read.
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
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdMetric metric
        {
            get
            {
                return this.metricField;
            }
            set
            {
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdOperator thresholdOperator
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
                }
            }
        }

        /// <summary>
        /// The wire name is the property name, so all unnamed members of this class keep their
        /// lower-case C# names in the XML.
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
                // With the null-conditional call, a null field gives null, which is not true, so
                // the value is stored; if the field holds "10", assigning "10" compares equal and
                // nothing is written.
                if ((this.expectedValueField?.Equals(value) != true))
                {
                    this.expectedValueField = value;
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
                // String != compares contents, so assigning an equal string leaves the field as it
                // is.
                if ((this.actualValueField != value))
                {
                    this.actualValueField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdOperation operation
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
                }
            }
        }

        /// <summary>
        /// No guard and no default list, so this is null until set; a null list is still written as
        /// a nil element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorAdditionalThresholdConditions additionalCondition
        {
            get
            {
                return this.additionalConditionField;
            }
            set
            {
                this.additionalConditionField = value;
            }
        }

        /// <summary>
        /// Only this member gets an explicit lower-case wire name; its property name starts with a
        /// capital.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name = "sizeSuffix")]
        public DirectorySizeSuffix SizeSuffix
        {
            get
            {
                return this.SizeSuffixField;
            }
            set
            {
                if ((this.SizeSuffixField.Equals(value) != true))
                {
                    this.SizeSuffixField = value;
                }
            }
        }
    }

    /// <summary>
    /// Its XML namespace is the FTP one, while its item type's contract uses the SFTP namespace;
    /// each is a separate contract, so changing either changes the XML.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "SFTPMonitorThresholdConditions", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "SFTPMonitorThresholdConditions")]
    public class SFTPMonitorThresholdConditions : System.Collections.Generic.List<SFTPMonitorThresholdCondition>
    {
    }

    /// <summary>
    /// Carries the same check members as SFTPMonitorThresholdCondition, minus monitorStatus and
    /// additionalCondition, so it declares no further nesting of its own.
    /// </summary>
    [DataContract(Name = "SFTPMonitorAdditionalThresholdCondition", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/FTP/1.0")]
    public class SFTPMonitorAdditionalThresholdCondition : Issue
    {
        private System.Guid idField;

        private SFTPMonitorThresholdMetric metricField;

        private SFTPMonitorThresholdOperator thresholdOperatorField;

        private string expectedValueField;

        private string actualValueField;

        private SFTPMonitorThresholdOperation operationField;

        private DirectorySizeSuffix SizeSuffixField;

        /// <summary>
        /// Required with EmitDefaultValue false, so an id left at Guid.Empty makes serialization
        /// throw.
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
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdMetric metric
        {
            get
            {
                return this.metricField;
            }
            set
            {
                if ((this.metricField.Equals(value) != true))
                {
                    this.metricField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdOperator thresholdOperator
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
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public string expectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                // Compares with string != where the main condition class uses a null-conditional
                // Equals, but both store the value only when the contents differ.
                if ((this.expectedValueField != value))
                {
                    this.expectedValueField = value;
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
                if ((this.actualValueField != value))
                {
                    this.actualValueField = value;
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute]
        public SFTPMonitorThresholdOperation operation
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
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "sizeSuffix")]
        public DirectorySizeSuffix SizeSuffix
        {
            get
            {
                return this.SizeSuffixField;
            }
            set
            {
                if ((this.SizeSuffixField.Equals(value) != true))
                {
                    this.SizeSuffixField = value;
                }
            }
        }
    }

    /// <summary>
    /// Also uses the FTP namespace, and each item element takes the collection's own name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "SFTPMonitorAdditionalThresholdConditions", Namespace = "http://schemas.example/renretro/schemas/plugin/Folder/FTP/1.0", ItemName = "SFTPMonitorAdditionalThresholdConditions")]
    public class SFTPMonitorAdditionalThresholdConditions : System.Collections.Generic.List<SFTPMonitorAdditionalThresholdCondition>
    {
    }

}
