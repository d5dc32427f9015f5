namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ChoiceYesUnknownNotApplicable", Namespace="http://www.vendor.example/renretro/schemas/entity/common/1.0")]
    public enum ChoiceYesUnknownNotApplicable : int {
        
        [EnumMemberAttribute()]
        Yes = 0,
        
        [EnumMemberAttribute()]
        No = 1,
        
        [EnumMemberAttribute()]
        Unknown = 2,
        
        [EnumMemberAttribute()]
        NotApplicable = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ClusterType", Namespace="http://www.vendor.example/renretro/schemas/entity/common/1.0")]
    public enum ClusterType : int {
        
        [EnumMemberAttribute()]
        Clustered = 0,
        
        [EnumMemberAttribute()]
        UnClustered = 1,
        
        [EnumMemberAttribute()]
        Unknown = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CommercialLicenseType", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum CommercialLicenseType : int {
        
        [EnumMemberAttribute()]
        Unknown = 0,
        
        [EnumMemberAttribute()]
        NotApplicable = 1,
        
        [EnumMemberAttribute()]
        Perpetual = 2,
        
        [EnumMemberAttribute()]
        Subscription = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="CustomSQLOperation", Namespace="http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public enum CustomSQLOperation : int {
        
        [EnumMemberAttribute()]
        Add = 0,
        
        [EnumMemberAttribute()]
        Modify = 1,
        
        [EnumMemberAttribute()]
        Delete = 2,
        
        [EnumMemberAttribute()]
        Export = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitorActionOutcome", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum DataMonitorActionOutcome : int {
        
        [EnumMemberAttribute()]
        Success = 0,
        
        [EnumMemberAttribute()]
        Failure = 1,
        
        [EnumMemberAttribute()]
        Unknown = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitorActionWhen", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum DataMonitorActionWhen : int {
        
        [EnumMemberAttribute()]
        EveryTime = 0,
        
        [EnumMemberAttribute()]
        OnErrorCondition = 1,
        
        [EnumMemberAttribute()]
        OnWarningCondition = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitorQueryType", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum DataMonitorQueryType : int {
        
        [EnumMemberAttribute()]
        MessageBoxQuery = 0,
        
        [EnumMemberAttribute()]
        TrackingDataQuery = 1,
        
        [EnumMemberAttribute()]
        BAMQuery = 2,
        
        [EnumMemberAttribute()]
        ESBQuery = 3,
        
        [EnumMemberAttribute()]
        EDIQuery = 4,
        
        [EnumMemberAttribute()]
        LogicAppsQuery = 5,
        
        [EnumMemberAttribute()]
        EventLogQuery = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitoringStatus", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum DataMonitoringStatus : int {
        
        [EnumMemberAttribute()]
        Failure = 0,
        
        [EnumMemberAttribute()]
        Exception = 1,
        
        [EnumMemberAttribute()]
        Unknown = 2,
        
        [EnumMemberAttribute()]
        Success = 3,
        
        [EnumMemberAttribute()]
        Warning = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DayName", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum DayName : int {
        
        [EnumMemberAttribute()]
        Sun = 0,
        
        [EnumMemberAttribute()]
        Mon = 1,
        
        [EnumMemberAttribute()]
        Tue = 2,
        
        [EnumMemberAttribute()]
        Wed = 3,
        
        [EnumMemberAttribute()]
        Thu = 4,
        
        [EnumMemberAttribute()]
        Fri = 5,
        
        [EnumMemberAttribute()]
        Sat = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DayOccurence", Namespace="http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum DayOccurence : int {
        
        [EnumMemberAttribute()]
        First = 0,
        
        [EnumMemberAttribute()]
        Second = 1,
        
        [EnumMemberAttribute()]
        Third = 2,
        
        [EnumMemberAttribute()]
        Fourth = 3,
        
        [EnumMemberAttribute()]
        Last = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DayOfWeek", Namespace="http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum DayOfWeek : int {
        
        [EnumMemberAttribute()]
        Sunday = 0,
        
        [EnumMemberAttribute()]
        Monday = 1,
        
        [EnumMemberAttribute()]
        Tuesday = 2,
        
        [EnumMemberAttribute()]
        Wednesday = 3,
        
        [EnumMemberAttribute()]
        Thursday = 4,
        
        [EnumMemberAttribute()]
        Friday = 5,
        
        [EnumMemberAttribute()]
        Saturday = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DownloadType", Namespace="http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum DownloadType : int {
        
        [EnumMemberAttribute()]
        File = 0,
        
        [EnumMemberAttribute()]
        Email = 1,
        
        [EnumMemberAttribute()]
        ServerDownload = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="EDIQueryType", Namespace="http://www.vendor.example/renretro/schemas/entity/ediManagement/1.0")]
    public enum EDIQueryType : int {
        
        [EnumMemberAttribute()]
        InterchangeAckStatus = 0,
        
        [EnumMemberAttribute()]
        BatchStatus = 1,
        
        [EnumMemberAttribute()]
        AS2MDNStatus = 2,
        
        [EnumMemberAttribute()]
        TransactionSetDetails = 3,
        
        [EnumMemberAttribute()]
        InterchangeAggregateReport = 4,
        
        [EnumMemberAttribute()]
        TransactionSetAggregateReport = 5,
        
        [EnumMemberAttribute()]
        FunctionalAckStatus = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ESBFaultFilterColumn", Namespace="http://www.vendor.example/renretro/schemas/entity/esbManagement/1.0")]
    public enum ESBFaultFilterColumn : int {
        
        [EnumMemberAttribute()]
        Application = 0,
        
        [EnumMemberAttribute()]
        FaultCode = 1,
        
        [EnumMemberAttribute()]
        FailureCategory = 2,
        
        [EnumMemberAttribute()]
        ErrorType = 3,
        
        [EnumMemberAttribute()]
        ExceptionMessage = 4,
        
        [EnumMemberAttribute()]
        ExceptionStackTrace = 5,
        
        [EnumMemberAttribute()]
        FaultSeverity = 6,
        
        [EnumMemberAttribute()]
        Datetime = 7,
        
        [EnumMemberAttribute()]
        Description = 8,
        
        [EnumMemberAttribute()]
        ServiceName = 9,
        
        [EnumMemberAttribute()]
        MachineName = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ESBFaultSeverity", Namespace="http://www.vendor.example/renretro/schemas/entity/esbManagement/1.0")]
    public enum ESBFaultSeverity : int {
        
        [EnumMemberAttribute()]
        Information = 0,
        
        [EnumMemberAttribute()]
        Warning = 1,
        
        [EnumMemberAttribute()]
        Error = 2,
        
        [EnumMemberAttribute()]
        Severe = 3,
        
        [EnumMemberAttribute()]
        Critical = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ESBMessageContentType", Namespace="http://www.vendor.example/renretro/schemas/entity/esbManagement/1.0")]
    public enum ESBMessageContentType : int {
        
        [EnumMemberAttribute()]
        xml = 0,
        
        [EnumMemberAttribute()]
        flatFile = 1,
        
        [EnumMemberAttribute()]
        unknown = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ESBResubmitType", Namespace="http://www.vendor.example/renretro/schemas/entity/esbManagement/1.0")]
    public enum ESBResubmitType : int {
        
        [EnumMemberAttribute()]
        WCF = 0,
        
        [EnumMemberAttribute()]
        SOAP = 1,
        
        [EnumMemberAttribute()]
        ItineraryWCF = 2,
        
        [EnumMemberAttribute()]
        ItinerarySOAP = 3,
        
        [EnumMemberAttribute()]
        HTTP = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ErrorCodeOperator", Namespace="http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum ErrorCodeOperator : int {
        
        [EnumMemberAttribute()]
        Equals = 0,
        
        [EnumMemberAttribute()]
        NotEquals = 1,
        
        [EnumMemberAttribute()]
        IsNull = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ErrorDescriptionOperator", Namespace="http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum ErrorDescriptionOperator : int {
        
        [EnumMemberAttribute()]
        Contains = 0,
        
        [EnumMemberAttribute()]
        Equals = 1,
        
        [EnumMemberAttribute()]
        IsNull = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="EventLogDataImageType", Namespace="http://www.vendor.example/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum EventLogDataImageType : int {
        
        [EnumMemberAttribute()]
        Error = 0,
        
        [EnumMemberAttribute()]
        Information = 1,
        
        [EnumMemberAttribute()]
        Warning = 2,
        
        [EnumMemberAttribute()]
        SuccessAudit = 3,
        
        [EnumMemberAttribute()]
        FailureAudit = 4,
        
        [EnumMemberAttribute()]
        Unknown = 5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="EventLogFilterColumn", Namespace="http://www.vendor.example/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum EventLogFilterColumn : int {
        
        [EnumMemberAttribute()]
        EventLog = 0,
        
        [EnumMemberAttribute()]
        Type = 1,
        
        [EnumMemberAttribute()]
        Source = 2,
        
        [EnumMemberAttribute()]
        EventId = 3,
        
        [EnumMemberAttribute()]
        User = 4,
        
        [EnumMemberAttribute()]
        Computer = 5,
        
        [EnumMemberAttribute()]
        Category = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="EventLogMetrics", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum EventLogMetrics : int {
        
        [EnumMemberAttribute()]
        EventLog = 0,
        
        [EnumMemberAttribute()]
        EventId = 1,
        
        [EnumMemberAttribute()]
        Type = 2,
        
        [EnumMemberAttribute()]
        Category = 3,
        
        [EnumMemberAttribute()]
        Message = 4,
        
        [EnumMemberAttribute()]
        Source = 5,
        
        [EnumMemberAttribute()]
        ServerName = 6,
        
        [EnumMemberAttribute()]
        User = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="FileUpload", Namespace="http://www.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public enum FileUpload : int {
        
        [EnumMemberAttribute()]
        ProfileSettings = 0,
        
        [EnumMemberAttribute()]
        NotificationChannelDll = 1,
        
        [EnumMemberAttribute()]
        NotificationChannelLogo = 2,
        
        [EnumMemberAttribute()]
        CustomWidgets = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="FilterMemberType", Namespace="http://www.vendor.example/renretro/schemas/entity/compositefilter/1.0")]
    public enum FilterMemberType : int {
        
        [EnumMemberAttribute()]
        DateTime = 0,
        
        [EnumMemberAttribute()]
        String = 1,
        
        [EnumMemberAttribute()]
        Int = 2,
        
        [EnumMemberAttribute()]
        Boolean = 3,
        [EnumMemberAttribute()] Standard = 4,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="FilterOperator", Namespace="http://www.vendor.example/renretro/schemas/entity/compositefilter/1.0")]
    public enum FilterOperator : int {
        
        [EnumMemberAttribute()]
        IsLessThan = 0,
        
        [EnumMemberAttribute()]
        IsLessThanOrEqualTo = 1,
        
        [EnumMemberAttribute()]
        IsEqualTo = 2,
        
        [EnumMemberAttribute()]
        IsNotEqualTo = 3,
        
        [EnumMemberAttribute()]
        IsGreaterThanOrEqualTo = 4,
        
        [EnumMemberAttribute()]
        IsGreaterThan = 5,
        
        [EnumMemberAttribute()]
        StartsWith = 6,
        
        [EnumMemberAttribute()]
        EndsWith = 7,
        
        [EnumMemberAttribute()]
        Contains = 8,
        
        [EnumMemberAttribute()]
        DoesNotContain = 9,
        
        [EnumMemberAttribute()]
        IsContainedIn = 10,
        
        [EnumMemberAttribute()]
        IsNull = 11,
        
        [EnumMemberAttribute()]
        IsNotNull = 12,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="FunctionalAckStatus", Namespace="http://www.vendor.example/renretro/schemas/entity/ediManagement/1.0")]
    public enum FunctionalAckStatus : int {
        
        [EnumMemberAttribute()]
        Rejected = 0,
        
        [EnumMemberAttribute()]
        Accepted = 1,
        
        [EnumMemberAttribute()]
        PartiallyAccepted = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="GovernanceAuditType", Namespace="http://www.vendor.example/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum GovernanceAuditType : int {
        
        [EnumMemberAttribute()]
        Application = 0,
        
        [EnumMemberAttribute()]
        ServiceInstance = 1,
        
        [EnumMemberAttribute()]
        HostInstance = 2,
        
        [EnumMemberAttribute()]
        ESBData = 3,
        
        [EnumMemberAttribute()]
        RuleInstance = 4,
        
        [EnumMemberAttribute()]
        BizTalkActivities = 5,
        
        [EnumMemberAttribute()]
        Server = 6,
        
        [EnumMemberAttribute()]
        Alarm = 7,
        
        [EnumMemberAttribute()]
        SecureSQLQuery = 8,
        
        [EnumMemberAttribute()]
        ArtifactsMapping = 9,
        
        [EnumMemberAttribute()]
        License = 10,
        
        [EnumMemberAttribute()]
        UserAccessPolicy = 11,
        
        [EnumMemberAttribute()]
        RenreTroActivities = 12,
        
        [EnumMemberAttribute()]
        TrackingManager = 13,
        
        [EnumMemberAttribute()]
        LogicApps = 14,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="GovernanceDataType", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum GovernanceDataType : int {
        
        [EnumMemberAttribute()]
        ServiceInstance = 0,
        
        [EnumMemberAttribute()]
        HostInstance = 1,
        
        [EnumMemberAttribute()]
        ApplicationArtifact = 2,
        
        [EnumMemberAttribute()]
        ESBAction = 3,
        
        [EnumMemberAttribute()]
        Rules = 4,
        
        [EnumMemberAttribute()]
        Server = 5,
        
        [EnumMemberAttribute()]
        Alarm = 6,
        
        [EnumMemberAttribute()]
        SecureSQLQuery = 7,
        
        [EnumMemberAttribute()]
        ArtifactsMapping = 8,
        
        [EnumMemberAttribute()]
        License = 9,
        
        [EnumMemberAttribute()]
        UserAccessPolicy = 10,
        
        [EnumMemberAttribute()]
        LogicApps = 11,
        
        [EnumMemberAttribute()]
        TrackingManager = 12,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="IgnoreMonitoringArtifactType", Namespace="http://www.vendor.example/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum IgnoreMonitoringArtifactType : int {
        
        [EnumMemberAttribute()]
        SendPort = 0,
        
        [EnumMemberAttribute()]
        ReceiveLocation = 1,
        
        [EnumMemberAttribute()]
        Orchestration = 2,
        
        [EnumMemberAttribute()]
        HostInstance = 3,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ImportStatus", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum ImportStatus : int {
        
        [EnumMemberAttribute()]
        Failure = 0,
        
        [EnumMemberAttribute()]
        Success = 1,
        
        [EnumMemberAttribute()]
        PartialSuccess = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="InstanceStatus", Namespace="http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum InstanceStatus : int {
        
        [EnumMemberAttribute()]
        AllRunning = 0,
        
        [EnumMemberAttribute()]
        AllSuspended = 1,
        
        [EnumMemberAttribute()]
        Active = 2,
        
        [EnumMemberAttribute()]
        Dehydrated = 3,
        
        [EnumMemberAttribute()]
        ReadToRun = 4,
        
        [EnumMemberAttribute()]
        Scheduled = 5,
        
        [EnumMemberAttribute()]
        SuspendedResumable = 6,
        
        [EnumMemberAttribute()]
        SuspendedNonResumable = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="KBESBPortalTag", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KBESBPortalTag : int {
        
        [EnumMemberAttribute()]
        EnvironmentId = 0,
        
        [EnumMemberAttribute()]
        ApplicationName = 1,
        
        [EnumMemberAttribute()]
        Category = 2,
        
        [EnumMemberAttribute()]
        Scope = 3,
        
        [EnumMemberAttribute()]
        ServiceName = 4,
        
        [EnumMemberAttribute()]
        ComputerName = 5,
        
        [EnumMemberAttribute()]
        FaultGenerator = 6,
        
        [EnumMemberAttribute()]
        FaultSeverity = 7,
        
        [EnumMemberAttribute()]
        FaultTextToken = 8,
        
        [EnumMemberAttribute()]
        ErrorMessageTextToken = 9,
        
        [EnumMemberAttribute()]
        ErrorType = 10,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="KBEventLogTag", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KBEventLogTag : int {
        
        [EnumMemberAttribute()]
        EnvironmentId = 0,
        
        [EnumMemberAttribute()]
        ComputerName = 1,
        
        [EnumMemberAttribute()]
        Source = 2,
        
        [EnumMemberAttribute()]
        Category = 3,
        
        [EnumMemberAttribute()]
        LogUser = 4,
        
        [EnumMemberAttribute()]
        LogName = 5,
        
        [EnumMemberAttribute()]
        LogType = 6,
        
        [EnumMemberAttribute()]
        MessageTextToken = 7,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="KBServiceInstanceTag", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KBServiceInstanceTag : int {
        
        [EnumMemberAttribute()]
        EnvironmentId = 0,
        
        [EnumMemberAttribute()]
        ServiceName = 1,
        
        [EnumMemberAttribute()]
        ServiceClass = 2,
        
        [EnumMemberAttribute()]
        ServiceStatus = 3,
        
        [EnumMemberAttribute()]
        ApplicationName = 4,
        
        [EnumMemberAttribute()]
        HostName = 5,
        
        [EnumMemberAttribute()]
        Adapter = 6,
        
        [EnumMemberAttribute()]
        URI = 7,
        
        [EnumMemberAttribute()]
        ErrorTextToken = 8,
    }
}
