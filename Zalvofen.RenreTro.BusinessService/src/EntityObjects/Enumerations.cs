/*
 * Declares the enumerations that are exchanged as data contracts, each with its own contract name
 * and a schema namespace grouped by area, such as admin, query or analytics. Every member of these
 * contract enums carries EnumMember with no Value, so the serializer writes and reads the member
 * name itself. Renaming a member or a contract therefore changes what clients see. Numeric values
 * count up from zero in declaration order, so the first member is what an unset field holds. The
 * one internal flags enum has no contract attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Unknown is declared last, so an unassigned value of this type reads as SuperUser (0), not
    /// Unknown.
    /// </summary>
    [DataContract(Name = "UserAccessPolicyProfileType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0")]
    public enum UserAccessPolicyProfileType
    {
        [EnumMember]
        SuperUser,
        [EnumMember]
        Default,
        [EnumMember]
        Custom,
        [EnumMember]
        Unknown
    }

    /// <summary>
    /// Has the same three members as SystemProfileOperation below, but the two are separate
    /// contracts and separate types, so one cannot stand in for the other without a cast or
    /// mapping.
    /// </summary>
    [DataContract(Name = "UserAccessPolicyOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum UserAccessPolicyOperation
    {
        [EnumMember]
        Add,
        [EnumMember]
        Update,
        [EnumMember]
        Delete
    }

    [DataContract(Name = "SystemProfileOperation", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum SystemProfileOperation
    {
        [EnumMember]
        Add,
        [EnumMember]
        Update,
        [EnumMember]
        Delete
    }

    /// <summary>
    /// The names HH, MM and SS are what goes on the wire; their values run 0, 1, 2.
    /// </summary>
    [DataContract(Name = "TimeFrequencyUnit", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public enum TimeFrequencyUnit
    {
        [EnumMember]
        HH,
        [EnumMember]
        MM,
        [EnumMember]
        SS
    }

    // Summary:
    //     Supported monitor groups in RenreTro.
    [DataContract(Name = "SupportedMonitorGroup", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public enum SupportedMonitorGroup
    {
        /// <summary>
        /// Near-duplicates such as SQLServer and SqlServerInstance, or BizTalk and
        /// BizTalkEnvironment, are distinct members, each serialized by its exact spelling.
        /// </summary>
        [EnumMember]
        BizTalk,
        [EnumMember]
        Application,
        [EnumMember]
        BizTalkEnvironment,
        [EnumMember]
        SQLServer,
        [EnumMember]
        SqlServerInstance,
        [EnumMember]
        AzureServices,
        [EnumMember]
        Queues,
        [EnumMember]
        FileLocation,
        [EnumMember]
        Servers
    }

    // Summary:
    //     represents TrackingLevel for Port, Message,Operation
    [DataContract(Name = "TrackingLevel", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public enum TrackingLevel
    {
        /// <summary>
        /// These lowercase names are serialized exactly as written, so full, partial, off, on and
        /// notApplicable are the strings exchanged.
        /// </summary>
        [EnumMember]
        full,
        [EnumMember]
        partial,
        [EnumMember]
        off,
        [EnumMember]
        on,
        [EnumMember]
        notApplicable
    }

    [DataContract(Name = "ToDoType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum ToDoType
    {
        [EnumMember]
        Basic,
        [EnumMember]
        Medium,
        [EnumMember]
        Advanced
    }

    // Summary:
    //     Time Unit type to check.
    [DataContract(Name = "TimeUnit", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum TimeUnit
    {
        [EnumMember]
        Day,
        [EnumMember]
        Week,
        [EnumMember]
        Month
    }

    // Summary:
    //     Site Status type on Runtime
    [DataContract(Name = "SiteStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum SiteStatus
    {
        /// <summary>
        /// Unknown comes first here, so a SiteStatus that was never set reads as Unknown (0).
        /// </summary>
        [EnumMember]
        Unknown,
        [EnumMember]
        Live,
        [EnumMember]
        NotLive,
        [EnumMember]
        Orphaned
    }

    // Summary:
    //     Authentication mode of a SQL Server instance.
    [DataContract(Name = "SqlAuthenticationMode", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/troubleshooter/1.0")]
    public enum SqlAuthenticationMode
    {
        /// <summary>
        /// Here Unknown is last, so an unset value reads as Integrated (0), not Unknown.
        /// </summary>
        [EnumMember]
        Integrated,
        [EnumMember]
        Mixed,
        [EnumMember]
        Unknown
    }

    // Summary:
    //     Outcome of the last run of a SQL job.
    [DataContract(Name = "SqlJobLastRunOutcome", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    public enum SqlJobLastRunOutcome
    {
        [EnumMember]
        Succeeded,
        [EnumMember]
        Canceled,
        [EnumMember]
        Failed,
        [EnumMember]
        Unknown
    }

    // Summary:
    //     SQL Server properties to collect.
    [Flags]
    internal enum SqlServerPropertiesOptions
    {
        /// <summary>
        /// Each option is a single bit, so options combine with bitwise OR; for example hardware |
        /// services is 1 | 8 = 9, and a mask test picks single options back out.
        /// </summary>
        hardware = 1,
        operatingSystem = 2,
        sqlInstances = 4,
        services = 8,
        /// <summary>
        /// All equals 1 | 2 | 4 | 8 = 15, the union of the four options above; another option would
        /// need the next bit, 16, for All to stay the union.
        /// </summary>
        All = 15
    }

    // <summary>
    //     Specifies the operator to be used to filter results.
    // </summary>
    [DataContract(Name = "URIOperator", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public enum URIOperator
    {
        [EnumMember]
        Contains,
        [EnumMember]
        Equals,
        [EnumMember]
        IsNull
    }

    // <summary>
    //    Specifies if any filters should be applied to the query
    //    You can pass these values in one of the Query API
    // </summary>
    [DataContract(Name = "SubscriptionsFilter", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public enum SubscriptionsFilter
    {
        /// <summary>
        /// MaximumMatches appears in each filter enum here but with a different value in each: 0
        /// here, 2 in TrackedMessageEventsFilter, 6 in TrackedServiceInstancesFilter and 8 in
        /// SuspendedServiceInstanceFilter.
        /// </summary>
        [EnumMember]
        MaximumMatches,
        [EnumMember]
        ServiceInstanceId,
        [EnumMember]
        ServiceName,
        [EnumMember]
        SubscriptionType
    }

    // <summary>
    //   This type will be used to filter for tracked messages query. 
    // </summary>
    [DataContract(Name = "TrackedMessageEventsFilter", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public enum TrackedMessageEventsFilter
    {
        [EnumMember]
        CreationTime,
        [EnumMember]
        EventType,
        [EnumMember]
        MaximumMatches,
        [EnumMember]
        PartyName,
        [EnumMember]
        PortName,
        [EnumMember]
        SchemaName,
        [EnumMember]
        ServiceInstanceId,
        [EnumMember]
        URI,
        [EnumMember]
        SelectSchema
    }

    // <summary>
    //   This enum type will be used to filter for tracked service instances query.
    // </summary>
    [DataContract(Name = "TrackedServiceInstancesFilter", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public enum TrackedServiceInstancesFilter
    {
        [EnumMember]
        AssemblyName,
        [EnumMember]
        AssemblyVersion,
        [EnumMember]
        EndTime,
        [EnumMember]
        ErrorCode,
        [EnumMember]
        ErrorDescription,
        [EnumMember]
        HostName,
        [EnumMember]
        MaximumMatches,
        [EnumMember]
        ServiceClass,
        [EnumMember]
        ServiceInstanceId,
        [EnumMember]
        ServiceName,
        [EnumMember]
        StartTime,
        [EnumMember]
        State
    }

    [DataContract(Name = "SuspendedServiceInstanceFilter", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/query/1.0")]
    public enum SuspendedServiceInstanceFilter
    {
        [EnumMember]
        ApplicationName,
        [EnumMember]
        CreationTime,
        [EnumMember]
        ErrorAdapter,
        [EnumMember]
        ErrorCode,
        [EnumMember]
        ErrorDescription,
        [EnumMember]
        GroupResultsBy,
        [EnumMember]
        HostName,
        [EnumMember]
        InstanceStatus,
        [EnumMember]
        MaximumMatches,
        [EnumMember]
        ServiceClass,
        [EnumMember]
        ServiceName,
        [EnumMember]
        ServiceTypeId,
        [EnumMember]
        SuspensionTime,
        [EnumMember]
        URI
    }

    [DataContract(Name = "ServiceInstanceStatusDisplayEnum", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/querybasetypes/1.0")]
    public enum ServiceInstanceStatusDisplayEnum
    {
        /// <summary>
        /// Its first nine names match the internal ServiceInstanceStatus flags in the Query
        /// namespace in the same order, but here values count 0 to 8 while there they are powers of
        /// two. A cast mixes them up: Active is 1 here, and 1 there is ReadToRun, so a conversion
        /// that keeps meaning must go by name.
        /// </summary>
        [EnumMember]
        ReadToRun,
        [EnumMember]
        Active,
        [EnumMember]
        SuspendedResumable,
        [EnumMember]
        Dehydrated,
        [EnumMember]
        CompletedWithDiscardedMessages,
        [EnumMember]
        SuspendedNonResumable,
        [EnumMember]
        InBreakPoint,
        [EnumMember]
        Something2,
        [EnumMember]
        Scheduled,
        /// <summary>
        /// ResumableMemory (9) and ResumableOrchestration (10) have no counterpart in
        /// ServiceInstanceStatus, so mapping by name from that enum never yields them.
        /// </summary>
        [EnumMember] ResumableMemory,
        [EnumMember] ResumableOrchestration
    }

    /// <summary>
    /// None is last (5), so an unset artifact type reads as SendPort (0).
    /// </summary>
    [DataContract(Name = "TrackingManagerAuditArtifactType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public enum TrackingManagerAuditArtifactType
    {
        [EnumMember]
        SendPort,
        [EnumMember]
        ReceivePort,
        [EnumMember]
        Orchestration,
        [EnumMember]
        Schema,
        [EnumMember]
        Pipeline,
        [EnumMember]
        None
    }

    /// <summary>
    /// Unknown is 0, which also makes it the value of an unset field.
    /// </summary>
    [DataContract(Name = "ThrottlingType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public enum ThrottlingType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        NotPresent,
        [EnumMember]
        Publishing,
        [EnumMember]
        Delivery
    }

    // <summary>
    //    Represents the performance data point is available to display
    // </summary>
    [DataContract(Name = "ThrottlingHostInstanceDataPointStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public enum ThrottlingHostInstanceDataPointStatus
    {
        /// <summary>
        /// DataAvailable is 0 and so is the default, while Unknown is last at 3.
        /// </summary>
        [EnumMember]
        DataAvailable,
        [EnumMember]
        DataNotAvailable,
        [EnumMember]
        HostInstanceNotPresent,
        [EnumMember]
        Unknown
    }
}
