using System;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.Security.Permissions;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// To enumerate the types of action that can be performed on alerts
    /// </summary>
    [DataContract(Name = "ActionType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ActionType
    {
        [EnumMember]
        Created,
        [EnumMember]
        Updated,
        [EnumMember]
        Deleted,
        [EnumMember]
        Stopped,
        [EnumMember]
        Completed,
        [EnumMember] Expiry
    }

    /// <summary>
    /// Enum to group super admin operation type string
    /// This type will be passed to AuditLogger as Audit Message Category
    /// </summary>
    [DataContract(Name = "AdminUserOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]

    public enum AdminUserOperation
    {
        [EnumMember]
        Add,
        [EnumMember]
        Delete,
        [EnumMember]
        Update
    }

    /// <summary>
    /// Enum to group Advanced Filter operator,
    /// This Enum defer from original enum "BamArtifactOperator".
    /// </summary>
    [DataContract(Name = "AdvancedFilterOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedfilter/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AdvancedFilterOperator
    {
        [EnumMember]
        IsLessThan,
        [EnumMember]
        IsLessThanOrEqualTo,
        [EnumMember]
        IsEqualTo,
        [EnumMember]
        IsNotEqualTo,
        [EnumMember]
        IsGreaterThanOrEqualTo,
        [EnumMember]
        IsGreaterThan,
        [EnumMember]
        StartsWith,
        [EnumMember]
        EndsWith,
        [EnumMember]
        Contains,
        [EnumMember]
        DoesNotContain,
        [EnumMember]
        IsContainedIn,
        [EnumMember]
        IsNull,
        [EnumMember]
        IsNotNull,
        [EnumMember]
        IsBetween,
        [EnumMember]
        IsNotBetween
    }

    /// <summary>
    /// Enum to group Advanced Filter operation,
    /// This Enum defer from original enum "BamArtifactOperation".
    /// </summary>
    [DataContract(Name = "AdvancedFilterOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedfilter/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AdvancedFilterOperation
    {
        [EnumMember]
        UnKnown,
        [EnumMember]
        AND,
        [EnumMember]
        OR
    }

    /// <summary>
    /// Enum for Advanced Filter Filed Type
    /// </summary>
    [DataContract(Name = "AdvancedFilterType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/advancedfilter/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AdvancedFilterType
    {
        [EnumMember]
        DateTime = 0,
        [EnumMember]
        String = 1,
        [EnumMember]
        Int = 2,
        [EnumMember]
        Boolean = 3
    }

    /// <summary>
    /// To enumerate the types of alarm operation that can be performed
    /// </summary>
    [DataContract(Name = "AlarmOperationType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AlarmOperationType
    {
        [EnumMember]
        Reset,
        [EnumMember]
        Status,
        [EnumMember]
        Delete
    }

    [DataContract(Name = "ApplicationAuditArtifactType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ApplicationAuditArtifactType
    {
        [EnumMember]
        SendPort,
        [EnumMember]
        ReceiveLocation,
        [EnumMember]
        Orchestration,
        [EnumMember]
        SendPortGroup
    }

    /// <summary>
    /// To enumerate the types of operations performed on BizTalk Applications
    /// </summary>
    [DataContract(Name = "ApplicationAuditOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ApplicationAuditOperation
    {
        [EnumMember]
        Start,
        [EnumMember]
        Stop,
        [EnumMember]
        Enlist,
        [EnumMember]
        Unenlist,
        [EnumMember]
        Delete,
        [EnumMember]
        Enable,
        [EnumMember]
        Disable,
        [EnumMember]
        SetIgnoreMonitoring,
        [EnumMember]
        ReleaseIgnoreMonitoring
    }

    [DataContract(Name = "ApplicationStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ApplicationStatus
    {
        [EnumMember]
        NotApplicable,
        [EnumMember]
        PartiallyStarted,
        [EnumMember]
        Started,
        [EnumMember]
        Stopped
    }

    [DataContract(Name = "ApplicationUserAccessPolicyRuleMethod", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ApplicationUserAccessPolicyRuleMethod
    {
        [EnumMember]
        Default,
        [EnumMember]
        GrantAll,
        [EnumMember]
        WildCard,
        [EnumMember]
        ApplicationGroup

    }

    [DataContract(Name = "ApplicationWildCardOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ApplicationWildCardOperator
    {
        [EnumMember]
        StartsWith,
        [EnumMember]
        EndsWith,
        [EnumMember]
        Contains,
        [EnumMember]
        DoesNotContain,

    }

    [DataContract(Name = "AttachmentImportance", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum AttachmentImportance
    {
        [EnumMember]
        Low,
        [EnumMember]
        Medium,
        [EnumMember]
        High
    }

    [DataContract(Name = "BREPolicyStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/rulesEngine/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BREPolicyStatus
    {
         [EnumMember]
        Unknown,
        [EnumMember]
        Saved,
        [EnumMember]
        Published,
        [EnumMember]
        Deployed
    }

    [DataContract(Name = "BackupFrequency", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupFrequency
    {
        [EnumMember]
        h,
        [EnumMember]
        d,
        [EnumMember]
        w,
        [EnumMember]
        m,
        [EnumMember]
        y,
    }

    [DataContract(Name = "BackupTimeUnit", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BackupTimeUnit
    {
        [EnumMember]
        unknown,
        [EnumMember]
        hour,
        [EnumMember]
        minute,
        [EnumMember]
        second,

    }

    [DataContract(Name = "BamColumnType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BamColumnType
    {
        [EnumMember]
        DateTime,
        [EnumMember]
        String,
        [EnumMember]
        Integer,
        [EnumMember]
        Boolean,
        [EnumMember]
        Float
    }

    /// <summary>
    /// To enumerate the types of Audit operation that can be performed
    /// </summary>
    [DataContract(Name = "RenreTroAuditOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RenreTroAuditOperation
    {
        [EnumMember]
        Create,
        [EnumMember]
        Update,
        [EnumMember]
        Reset,
        [EnumMember]
        Delete

    }

    [DataContract(Name = "RenreTroLicenseEdition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum RenreTroLicenseEdition
    {
        [EnumMember]
        Developer,
        [EnumMember]
        Standard,
        [EnumMember]
        Enterprise,
        [EnumMember]
        StandardSubscription,
        [EnumMember]
        EnterpriseSubscription,
        [EnumMember]
        Trial,
        [EnumMember]
        Partner,
        [EnumMember]
        ProductSpecialist,
        [EnumMember]
        Unknown
    }

    [DataContract(Name = "BizTalkDatabaseType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkDatabaseType
    {
        [EnumMember]
        BizTalkMsgboxDb,
        [EnumMember]
        BizTalkMgmtDb,
        [EnumMember]
        BizTalkDTADb,
        [EnumMember]
        BizTalkRulesEngineDb,
        [EnumMember]
        SSODb,
        [EnumMember]
        BAMPrimaryImportDb,
        [EnumMember]
        BAMArchiveDb,
        [EnumMember]
        BizTalkHwsDb,
        [EnumMember]
        BAMAnalysis,
        [EnumMember]
        BAMAlertsApplication,
        [EnumMember]
        BAMAlertsNSMain,
        [EnumMember]
        BAMStarSchema,
        [EnumMember]
        BizTalkEDIdb,
        [EnumMember]
        BizTalkAnalysisDb,
        [EnumMember]
        RenreTro,
        [EnumMember]
        EsbExceptionDb,
        [EnumMember]
        EsbItineraryDb
    }

    [DataContract(Name = "BizTalkEdition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkEdition
    {
        [EnumMember]
        Developer,
        [EnumMember]
        Branch,
        [EnumMember]
        Standard,
        [EnumMember]
        Enterprise,
        [EnumMember]
        Trial,
        [EnumMember]
        Unknown
    }

    [DataContract(Name = "BizTalkHostInstanceFilter", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkHostInstanceFilter
    {
        [EnumMember]
        All,
        [EnumMember]
        ByServer,
        [EnumMember]
        ByHost,
        [EnumMember]
        ByApplication
    }

    [DataContract(Name = "BizTalkHostInstanceOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkHostInstanceOperation
    {
        [EnumMember]        
        Start,
        [EnumMember]
        Stop,
        [EnumMember]
        Disable,
        [EnumMember]
        Enable,
        [EnumMember]
        SetIgnoreMonitoring,
        [EnumMember]
        ReleaseIgnoreMonitoring,
        [EnumMember]
        Restart

    }

    [DataContract(Name = "BizTalkHostInstanceStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkHostInstanceStatus
    {
        [EnumMember]
        Started,
        [EnumMember]
        Stopped,
        [EnumMember]
        Paused,
        [EnumMember]
        Unknown,
        [EnumMember]
        NotApplicable,
        [EnumMember]
        Restart


    }

    [FlagsAttribute]
    enum BizTalkServerApplicationOptions : int
    {
        SendPorts = 1,
        ReceivePorts = 2,
        Orchestrations = 4,
        Schemas = 16,
        Transforms = 32,
        Pipelines = 64,
        All = SendPorts | ReceivePorts | Orchestrations | Schemas | Transforms | Pipelines,
    }

    [DataContract(Name = "BtsDayOfWeek", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum BtsDayOfWeek
    {
        [EnumMember]
        None,
        [EnumMember]
        Monday,
        [EnumMember]
        Tuesday,
        [EnumMember]
        Wednesday,
        [EnumMember]
        Thursday,
        [EnumMember]
        Friday,
        [EnumMember]
        Saturday,
        [EnumMember]
        Sunday

    }

    [DataContract(Name = "ChoiceYesNoUnknown", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ChoiceYesNoUnknown
    {
        [EnumMember]
        YES,
        [EnumMember]
        NO,
        [EnumMember]
        UNKNOWN
    }
}
