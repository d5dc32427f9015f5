using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Web;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "OrdinalType", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum OrdinalType
    {
        [EnumMember]None = 0,
        [EnumMember]First = 1,
        [EnumMember]Second = 2,
        [EnumMember]Third = 3,
        [EnumMember]Fourth = 4,
        [EnumMember]SecondLast = 5,
        [EnumMember]Last = 6
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "OverwriteOption", Namespace = "http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum OverwriteOption
    {
        [EnumMember]Create = 0,
        [EnumMember]Overwrite = 1,
        [EnumMember]Duplicate = 2,
        [EnumMember]ThrowError = 3,
        [EnumMember]Merge = 4,
        [EnumMember]Ignore = 5
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PartContentType", Namespace = "http://www.vendor.example/renretro/schemas/entity/querybasetypes/1.0")]
    public enum PartContentType
    {
        [EnumMember]Xml = 0,
        [EnumMember]FlatFile = 1,
        [EnumMember]Unknown = 2
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PermissionStatus", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public enum PermissionStatus
    {
        [EnumMember]Good = 0,
        [EnumMember]Error = 1,
        [EnumMember]Warning = 2,
        [EnumMember]Unknown = 3
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PipelineType", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum PipelineType
    {
        [EnumMember]Receive = 0,
        [EnumMember]Send = 1,
        [EnumMember]Transform = 2,
        [EnumMember]Unknown = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PollingMonitoringModule", Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum PollingMonitoringModule
    {
        [EnumMember]LogicApps = 0,
        [EnumMember]APIApps = 1,
        [EnumMember]WebEndpoints = 2,
        [EnumMember]File = 3,
        [EnumMember]FTP = 4,
        [EnumMember]SFTP = 5,
        [EnumMember]MSMQ = 6,
        [EnumMember]AzureServiceBusQueue = 7,
        [EnumMember]IBMQueue = 8,
        [EnumMember]DatabaseQuery = 9,
        [EnumMember]AzureServiceBusTopics = 10
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PortStatus", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum PortStatus
    {
        [EnumMember]Bound = 0,
        [EnumMember]Started = 1,
        [EnumMember]Stopped = 2
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PredicateComparison", Namespace = "http://www.vendor.example/renretro/schemas/entity/querybasetypes/1.0")]
    public enum PredicateComparison
    {
        [EnumMember]Equals = 0,
        [EnumMember]LessThan = 1,
        [EnumMember]LessThanOrEquals = 2,
        [EnumMember]GreaterThan = 3,
        [EnumMember]GreaterThanOrEquals = 4,
        [EnumMember]NotEquals = 5,
        [EnumMember]Exists = 6,
        [EnumMember]BitwiseAND = 7
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ProcessMonitoringStatus", Namespace = "http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum ProcessMonitoringStatus
    {
        [EnumMember]Failure = 0,
        [EnumMember]Exception = 1,
        [EnumMember]Unknown = 2,
        [EnumMember]Success = 3,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ProductLicenseType", Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum ProductLicenseType
    {
        [EnumMember]Unknown = 0,
        [EnumMember]Trial = 1,
        [EnumMember]Commercial = 2,
        [EnumMember]Partner = 3,
        [EnumMember]ProductSpecialist = 4,
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PropertyDataType", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum PropertyDataType
    {
        [EnumMember]DateTime = 0,
        [EnumMember]String = 1,
        [EnumMember]Integer = 2,
        [EnumMember]Boolean = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PulseMonStatus", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum PulseMonStatus
    {
        [EnumMember]Yes = 0,
        [EnumMember]No = 1,
        [EnumMember]Partial = 2,
        [EnumMember]Unknown = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "QueryType", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum QueryType
    {
        [EnumMember]AllInProgressServiceInstances = 0,
        [EnumMember]RunningServiceInstances = 1,
        [EnumMember]SuspendedServiceInstances = 2,
        [EnumMember]Messages = 3,
        [EnumMember]Subscriptions = 4,
        [EnumMember]Completed = 5
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ReceiveLocationOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum ReceiveLocationOperation
    {
        [EnumMember]Enable = 0,
        [EnumMember]Disable = 1,
        [EnumMember]SetIgnoreMonitoring = 2,
        [EnumMember]ReleaseIgnoreMonitoring = 3,
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "RecurrenceType", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum RecurrenceType
    {
        [EnumMember]None = 0,
        [EnumMember]Day = 1,
        [EnumMember]Week = 2,
        [EnumMember]Month = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ReportWidgets", Namespace = "http://www.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public enum ReportWidgets
    {
        [EnumMember]GetBizTalkHostsReportByCpu = 0,
        [EnumMember]GetBizTalkHostsReportByMemory = 1,
        [EnumMember]GetBizTalkServersPerformance = 2,
        [EnumMember]GetSQLServersPerformance = 3,
        [EnumMember]GetIISServersPerformance = 4,
        [EnumMember]GetMessageDatabaseDiskUsages = 5,
        [EnumMember]GetTrackingDatabaseDiskUsages = 6,
        [EnumMember]GetMessageDatabaseTopTables = 7,
        [EnumMember]GetTrackingDatabaseTopTables = 8,
        [EnumMember]GetBizTalkMessagingPerformance = 9,
        [EnumMember]GetMessageVolumeBySchema = 10,
        [EnumMember]GetFailureRateBySchema = 11,
        [EnumMember]GetFailureRateByPort = 12,
        [EnumMember]GetEventLogsDataCount = 13,
        [EnumMember]GetMessageBoxKPI = 14,
        [EnumMember]GetSecureSQLQueryResult = 15,
        [EnumMember]GetPerformanceData = 16,
        [EnumMember]SystemOverview = 17,
        [EnumMember]TopDatabases = 18,
        [EnumMember]EventLogHits = 19
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "RuleAuditOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/rulesEngine/1.0")]
    public enum RuleAuditOperation
    {
        [EnumMember]Save = 0,
        [EnumMember]Rename = 1,
        [EnumMember]Delete = 2,
        [EnumMember]Publish = 3,
        [EnumMember]Deploy = 4,
        [EnumMember]Undeploy = 5
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SMTPAuthentication", Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum SMTPAuthentication
    {
        [EnumMember]Anonymous = 0,
        [EnumMember]UsernamePassword = 1,
        [EnumMember]IntegratedWindowsAuthOverNtlm = 2
    }


    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SQLJobStatus", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public enum SQLJobStatus
    {
        [EnumMember]Failed = 0,
        [EnumMember]Succeeded = 1,
        [EnumMember]Retry = 2,
        [EnumMember]Canceled = 3,
        [EnumMember]Unknown = 4
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SaveQueryType", Namespace = "http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum SaveQueryType
    {
        [EnumMember]MessageBoxServiceInstance = 0,
        [EnumMember]AdvancedEventViewer = 1,
        [EnumMember]TrackingDataServiceInstance = 2,
        [EnumMember]GovernanceData = 3,
        [EnumMember]ESB = 4,
        [EnumMember]BAMView = 5,
        [EnumMember]EDI = 6,
        [EnumMember]LogicApps = 7
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ScheduleOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum ScheduleOperation
    {
        [EnumMember]Add = 0,
        [EnumMember]Edit = 1,
        [EnumMember]Delete = 2,
        [EnumMember]Unknown = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ScheduleType", Namespace = "http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum ScheduleType
    {
        [EnumMember]D = 0,
        [EnumMember]W = 1,
        [EnumMember]M = 2,
        [EnumMember]MR = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SchedulerType", Namespace = "http://www.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public enum SchedulerType
    {
        [EnumMember]Daily = 0,
        [EnumMember]Weekly = 1,
        [EnumMember]Monthly = 2
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SearchArtifactQueryType", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum SearchArtifactQueryType
    {
        [EnumMember]Application = 0,
        [EnumMember]Orchestration = 1,
        [EnumMember]ReceivePort = 2,
        [EnumMember]ReceiveLocation = 3,
        [EnumMember]SendPort = 4,
        [EnumMember]SendPortGroup = 5,
        [EnumMember]Schema = 6,
        [EnumMember]Pipeline = 7,
        [EnumMember]Transform = 8
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SendPortGroupOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum SendPortGroupOperation
    {
        [EnumMember]Start = 0,
        [EnumMember]Stop = 1,
        [EnumMember]Enlist = 2,
        [EnumMember]Unenlist = 3,
        [EnumMember]Delete = 4,
        [EnumMember]SetIgnoreMonitoring = 5,
        [EnumMember]ReleaseIgnoreMonitoring = 6
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "SendPortOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/application/1.0")]
    public enum SendPortOperation
    {
        [EnumMember]Start = 0,
        [EnumMember]Stop = 1,
        [EnumMember]Enlist = 2,
        [EnumMember]Unenlist = 3,
        [EnumMember]Delete = 4,
        [EnumMember]SetIgnoreMonitoring = 5,
        [EnumMember]ReleaseIgnoreMonitoring = 6
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceBusPortalOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum ServiceBusPortalOperation
    {
        [EnumMember]Add = 0,
        [EnumMember]Update = 1,
        [EnumMember]Delete = 2,
        [EnumMember]Change = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceBusRegistrationOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum ServiceBusRegistrationOperation
    {
        [EnumMember]Add = 0,
        [EnumMember]Update = 1,
        [EnumMember]Delete = 2
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceClass", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum ServiceClass
    {
        [EnumMember]IsolatedAdapter = 0,
        [EnumMember]Messaging = 1,
        [EnumMember]MessagingAndIsolatedAdapter = 2,
        [EnumMember]Orchestration = 3,
        [EnumMember]MSMQT = 4,
        [EnumMember]RoutingFailureReport = 5
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceInstanceAssociation", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum ServiceInstanceAssociation
    {
        [EnumMember]Orchestration = 0,
        [EnumMember]SendPort = 1,
        [EnumMember]ReceivePort = 2,
        [EnumMember]Unknown = 3
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceInstanceFilter", Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum ServiceInstanceFilter
    {
        [EnumMember]ApplicationName = 0,
        [EnumMember]CreationTime = 1,
        [EnumMember]GroupResultsBy = 2,
        [EnumMember]HostName = 3,
        [EnumMember]InstanceStatus = 4,
        [EnumMember]MaximumMatches = 5,
        [EnumMember]PendingOperations = 6,
        [EnumMember]ServiceClass = 7,
        [EnumMember]ServiceName = 8,
        [EnumMember]ServiceTypeId = 9
    }

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceInstanceOperation", Namespace = "http://www.vendor.example/renretro/schemas/entity/querybasetypes/1.0")]
    public enum ServiceInstanceOperation
    {
        [EnumMember]Resume = 0,
        [EnumMember]Terminate = 1,
        [EnumMember]Suspend = 2,
        [EnumMember]View = 3
    }

    internal enum PluginNameList
    {
        MSMQ,
        AzureServiceBusQueue,
        IBMMQ,
        File,
        FTP,
        SFTP
    }
}
