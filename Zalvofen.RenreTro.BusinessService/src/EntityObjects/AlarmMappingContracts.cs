// Alarm mapping and filter data contracts (artifact mappings per monitor group, filters, user access lists).

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ApplicationArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string artifactNameField;
        private string transportTypeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string artifactName
        {
            get
            {
                return this.artifactNameField;
            }
            set
            {
                this.artifactNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string transportType
        {
            get
            {
                return this.transportTypeField;
            }
            set
            {
                this.transportTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ApplicationArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="applicationArtifactsMapping")]
    public class ApplicationArtifactsMappings : System.Collections.Generic.List<ApplicationArtifactsMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ApplicationMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="applicationMapping")]
    public class ApplicationMappings : System.Collections.Generic.List<ApplicationMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiAppsArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ApiAppsArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ApiAppsArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="apiAppsArtifactsMapping")]
    public class ApiAppsArtifactsMappings : System.Collections.Generic.List<ApiAppsArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceBusTopicsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ServiceBusTopicsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ServiceBusTopicsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="serviceBusTopicsMapping")]
    public class ServiceBusTopicsMappings : System.Collections.Generic.List<ServiceBusTopicsMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BizTalkEnvironmentMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="bizTalkEnvironmentMapping")]
    public class BizTalkEnvironmentMappings : System.Collections.Generic.List<BizTalkEnvironmentMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostInstanceArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class HostInstanceArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string serverNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serverName
        {
            get
            {
                return this.serverNameField;
            }
            set
            {
                this.serverNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="HostInstanceArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="hostInstanceArtifactsMapping")]
    public class HostInstanceArtifactsMappings : System.Collections.Generic.List<HostInstanceArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HostThrottlingArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class HostThrottlingArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="HostThrottlingArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="hostThrottlingArtifactsMapping")]
    public class HostThrottlingArtifactsMappings : System.Collections.Generic.List<HostThrottlingArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebEndpointsArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class WebEndpointsArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string endPointField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string endPoint
        {
            get
            {
                return this.endPointField;
            }
            set
            {
                this.endPointField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="WebEndpointsArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="webEndpointsArtifactsMapping")]
    public class WebEndpointsArtifactsMappings : System.Collections.Generic.List<WebEndpointsArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseQueryArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class DatabaseQueryArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string sqlInstanceNameField;
        private string sqlDatabaseNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlInstanceName
        {
            get
            {
                return this.sqlInstanceNameField;
            }
            set
            {
                this.sqlInstanceNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlDatabaseName
        {
            get
            {
                return this.sqlDatabaseNameField;
            }
            set
            {
                this.sqlDatabaseNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DatabaseQueryArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="databaseQueryArtifactsMapping")]
    public class DatabaseQueryArtifactsMappings : System.Collections.Generic.List<DatabaseQueryArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseSizeArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class DatabaseSizeArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string sqlInstanceNameField;
        private string databaseNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sqlInstanceName
        {
            get
            {
                return this.sqlInstanceNameField;
            }
            set
            {
                this.sqlInstanceNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string databaseName
        {
            get
            {
                return this.databaseNameField;
            }
            set
            {
                this.databaseNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DatabaseSizeArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="databaseSizeArtifactsMapping")]
    public class DatabaseSizeArtifactsMappings : System.Collections.Generic.List<DatabaseSizeArtifactsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkHealthMonitorArtifactsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class BizTalkHealthMonitorArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string profileNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string profileName
        {
            get
            {
                return this.profileNameField;
            }
            set
            {
                this.profileNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BizTalkHealthMonitorArtifactsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="bizTalkHealthMonitorArtifactsMapping")]
    public class BizTalkHealthMonitorArtifactsMappings : System.Collections.Generic.List<BizTalkHealthMonitorArtifactsMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BizTalkServerMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="bizTalkServerMapping")]
    public class BizTalkServerMappings : System.Collections.Generic.List<BizTalkServerMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NTServiceMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class NTServiceMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string serverNameField;
        private string logOnAsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serverName
        {
            get
            {
                return this.serverNameField;
            }
            set
            {
                this.serverNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string logOnAs
        {
            get
            {
                return this.logOnAsField;
            }
            set
            {
                this.logOnAsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="NTServiceMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="ntServiceMapping")]
    public class NTServiceMappings : System.Collections.Generic.List<NTServiceMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventLogsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventLogsMapping")]
    public class EventLogsMappings : System.Collections.Generic.List<EventLogsMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ServerMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string groupNameField;
        private string pluginNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string groupName
        {
            get
            {
                return this.groupNameField;
            }
            set
            {
                this.groupNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string pluginName
        {
            get
            {
                return this.pluginNameField;
            }
            set
            {
                this.pluginNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ServerMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="serverMapping")]
    public class ServerMappings : System.Collections.Generic.List<ServerMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SQLServersMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="sqlServersMapping")]
    public class SQLServersMappings : System.Collections.Generic.List<SQLServersMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SQLServerMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="sqlServerMapping")]
    public class SQLServerMappings : System.Collections.Generic.List<SQLServerMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SQLJobsMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class SQLJobsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SQLJobsMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="sqlJobsMapping")]
    public class SQLJobsMappings : System.Collections.Generic.List<SQLJobsMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileLocationMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="fileLocationMapping")]
    public class FileLocationMappings : System.Collections.Generic.List<FileLocationMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class FileMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string uriField;
        private string applicationNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                this.applicationNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FileMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="fileMapping")]
    public class FileMappings : System.Collections.Generic.List<FileMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FTPMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class FTPMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string uriField;
        private string applicationNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                this.applicationNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FTPMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="ftpMapping")]
    public class FTPMappings : System.Collections.Generic.List<FTPMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SFTPMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class SFTPMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string uriField;
        private string applicationNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                this.applicationNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SFTPMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="sftpMapping")]
    public class SFTPMappings : System.Collections.Generic.List<SFTPMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="QueuesMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="queuesMapping")]
    public class QueuesMappings : System.Collections.Generic.List<QueuesMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MSMQMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class MSMQMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string queuePathField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string queuePath
        {
            get
            {
                return this.queuePathField;
            }
            set
            {
                this.queuePathField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MSMQMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="msmqMapping")]
    public class MSMQMappings : System.Collections.Generic.List<MSMQMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="IBMMQMappings", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="ibmmqMapping")]
    public class IBMMQMappings : System.Collections.Generic.List<IBMMQMapping>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MappingKeyValue", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class MappingKeyValue : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string keyField;
        private StringList valueTypeField;
        private StringList mappedValueField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList valueType
        {
            get
            {
                return this.valueTypeField;
            }
            set
            {
                this.valueTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList mappedValue
        {
            get
            {
                return this.mappedValueField;
            }
            set
            {
                this.mappedValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MappingKeyValueList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0", ItemName="mappingKeyValue")]
    public class MappingKeyValueList : System.Collections.Generic.List<MappingKeyValue>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BizTalkReleaseCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0", ItemName="bizTalkRelease")]
    public class BizTalkReleaseCollection : System.Collections.Generic.List<BizTalkRelease>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BizTalkRelease", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public partial class BizTalkRelease : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string idField;
        private string versionField;
        private string biztalkMajorField;
        private string biztalkEditionField;
        private System.DateTime releaseDateField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string biztalkMajor
        {
            get
            {
                return this.biztalkMajorField;
            }
            set
            {
                this.biztalkMajorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string biztalkEdition
        {
            get
            {
                return this.biztalkEditionField;
            }
            set
            {
                this.biztalkEditionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime releaseDate
        {
            get
            {
                return this.releaseDateField;
            }
            set
            {
                this.releaseDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="KBSourceMappingCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0", ItemName="kbSourceMapping")]
    public class KBSourceMappingCollection : System.Collections.Generic.List<KBSourceMapping>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="FilterDescriptorCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0", ItemName="filterDescriptor")]
    public class FilterDescriptorCollection : System.Collections.Generic.List<FilterDescriptor>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CompositeFilterCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0", ItemName="compositeFilter")]
    public class CompositeFilterCollection : System.Collections.Generic.List<CompositeFilter>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeFilterLogicalOperator", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public enum CompositeFilterLogicalOperator : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        And,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Or,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="TrackingMessageEvents", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0", ItemName="trackingMessageEvent")]
    public class TrackingMessageEvents : System.Collections.Generic.List<TrackingMessageEvent>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecuteTrackingMessageEventQueryResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class ExecuteTrackingMessageEventQueryResponse : BaseResponse
    {
        private TrackingMessageEvents trackingMessageEventsField;
        private string trackingMessageEventsAsXElementField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TrackingMessageEvents trackingMessageEvents
        {
            get
            {
                return this.trackingMessageEventsField;
            }
            set
            {
                this.trackingMessageEventsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string trackingMessageEventsAsXElement
        {
            get
            {
                return this.trackingMessageEventsAsXElementField;
            }
            set
            {
                this.trackingMessageEventsAsXElementField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSubscriptionFilterExpressionResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/biztalkQuery/1.0")]
    public partial class GetSubscriptionFilterExpressionResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActivityMonitoringRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/activityMonitoring/1.0")]
    public partial class ActivityMonitoringRequest : BaseRequest
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="uapApplicationList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="application")]
    public class uapApplicationList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="uapPartiesList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="party")]
    public class uapPartiesList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="uapSQLQueryList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="query")]
    public class uapSQLQueryList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="dashboardList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="dashboard")]
    public class dashboardList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="identifierList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="identifier")]
    public class identifierList : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="dotNetTypesList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName="dotNetTypes")]
    public class dotNetTypesList : System.Collections.Generic.List<dotNetTypes>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FilterType", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum FilterType : int
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventServerTypes", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventServerType")]
    public class EventServerTypes : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventServerNames", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventServerName")]
    public class EventServerNames : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventSources", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventSource")]
    public class EventSources : System.Collections.Generic.List<string>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventTypes", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventType")]
    public class EventTypes : System.Collections.Generic.List<string>
    {
    }
}
