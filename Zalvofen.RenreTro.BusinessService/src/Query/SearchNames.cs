/*
 * String constants for instance, message and artifact queries. Each PropertyNames-style struct
 * holds unspaced identifiers, and its matching Aliases struct holds spaced display labels under
 * the same field names. The remaining structs list the labels used as group-by choices and as
 * status, class and type values. The structs have no instance members and serve only to group
 * static strings.
 */
namespace Zalvofen.RenreTro.BusinessService.Query
{
    /// <summary>
    /// Unspaced property identifiers. Each has a display label in PropertyAliases under the same
    /// field name.
    /// </summary>
    internal struct PropertyNames
    {
        internal static string Application = "Application";

        internal static string HostName = "HostName";

        internal static string InstanceStatus = "InstanceStatus";

        internal static string ServiceName = "ServiceName";

        internal static string ServiceClass = "ServiceClass";

        internal static string ErrorAdapter = "ErrorAdapter";

        internal static string ErrorCode = "ErrorCode";

        internal static string ErrorDescription = "ErrorDescription";

        internal static string ServiceInstanceID = "ServiceInstanceID";

        internal static string ServiceTypeID = "ServiceTypeID";

        internal static string CreationTime = " CreationTime";

        internal static string SuspensionTime = "SuspensionTime";

        internal static string URI = "URI";

        internal static string PendingOperations = "PendingOperations";

        internal static string GroupResultsBy = "GroupResultsBy";

        internal static string MessageID = "MessageID";

        internal static string MessageStatus = "MessageStatus";

        internal static string MessageType = "MessageType";

        internal static string Adapter = "Adapter";

        internal static string SubscriptionType = "SubscriptionType";
    }

    /// <summary>
    /// Display labels paired by field name with PropertyNames. URI and Adapter read the same in
    /// both structs.
    /// </summary>
    internal struct PropertyAliases
    {
        internal static string Application = "Application Name";

        internal static string HostName = "Host Name";

        internal static string InstanceStatus = "Instance Status";

        internal static string ServiceName = "Service Name";

        internal static string ServiceClass = "Service Class";

        internal static string ErrorAdapter = "Error Adapter";

        internal static string ErrorCode = "Error Code";

        internal static string ErrorDescription = "Error Description";

        internal static string ServiceInstanceID = "Service Instance ID";

        internal static string ServiceTypeID = "ServiceType ID";

        internal static string CreationTime = "Creation Time";

        internal static string SuspensionTime = "Suspension Time";

        internal static string URI = "URI";

        internal static string PendingOperations = "Pending Operations";

        internal static string GroupResultsBy = "Group Results By";

        internal static string MessageID = "Message ID";

        internal static string MessageStatus = "Message Status";

        internal static string MessageType = "Message Type";

        internal static string Adapter = "Adapter";

        internal static string SubscriptionType = "Subscription Type";
    }

    /// <summary>
    /// Group-by labels for service instance queries. Each value equals the PropertyAliases label
    /// for the same property; for example, PendingOperationType equals
    /// PropertyAliases.PendingOperations, "Pending Operations".
    /// </summary>
    internal struct ServiceInstancesGroupResultsByConstants
    {
        internal static string Application = "Application Name";

        internal static string PendingOperationType = "Pending Operations";

        internal static string HostName = "Host Name";

        internal static string ServiceClass = "Service Class";

        internal static string ServiceInstanceStatus = "Instance Status";

        internal static string ServiceName = "Service Name";
    }

    /// <summary>
    /// Group-by labels for suspended instances. Compared with the struct above, this list adds
    /// Adapter, ErrorCode, ErrorDescription and URI and leaves out Pending Operations.
    /// </summary>
    internal struct SuspendedServiceInstancesGroupResultsByConstants
    {
        internal static string Adapter = "Adapter";

        internal static string Application = "Application Name";

        internal static string ErrorCode = "Error Code";

        internal static string ErrorDescription = "Error Description";

        internal static string HostName = "Host Name";

        internal static string ServiceClass = "Service Class";

        internal static string ServiceInstanceStatus = "Instance Status";

        internal static string ServiceName = "Service Name";

        internal static string URI = "URI";
    }

    /// <summary>
    /// Instance status labels. AllRunning and AllSuspended are wrapped in angle brackets, unlike
    /// the single states.
    /// </summary>
    internal struct ServiceInstanceStatusConstants
    {
        internal static string Active = "Active";

        internal static string Dehydrated = "Dehydrated";

        internal static string ReadyToRun = "Ready To Run";

        internal static string Scheduled = "Scheduled";

        /// <summary>
        /// The two suspended labels match the strings in MessageStatusConstants, so a label alone
        /// does not show whether it came from instance or message status.
        /// </summary>
        internal static string SuspendedResumable = "Suspended (Resumable)";

        internal static string SuspendedNonResumable = "Suspended (Non-Resumable)";

        internal static string AllRunning = "<All Running>";

        internal static string AllSuspended = "<All Suspended>";

        internal static string CompletedWithDiscardedMessages = "Completed with Discarded Messages";

        internal static string InBreakPoint = "In BreakPoint";
    }

    /// <summary>
    /// Message status labels. Four of them begin with "Queued", and three of those add a
    /// parenthesised detail, so an exact comparison is needed to tell them apart.
    /// </summary>
    internal struct MessageStatusConstants
    {
        internal static string Consumed = "Consumed";

        internal static string InProcess = "In Process";

        internal static string Queued = "Queued";

        internal static string QueuedAwaitingProcessing = "Queued (awaiting processing)";

        internal static string QueuedScheduledForLater = "Queued (scheduled for later delivery)";

        internal static string QueuedWaitingToRetry = "Queued (waiting to retry)";

        internal static string Suspended = "Suspended";

        internal static string SuspendedResumable = "Suspended (Resumable)";

        internal static string SuspendedNonResumable = "Suspended (Non-Resumable)";
    }

    /// <summary>
    /// Subscription state labels.
    /// </summary>
    internal struct SubscriptionStateConstants
    {
        internal static string Disabled = "Disabled";

        internal static string Started = "Started";

        internal static string Stopped = "Stopped";
    }

    /// <summary>
    /// Service class labels. MessagingIsolatedAdapter1 and MessagingIsolatedAdapter hold different
    /// strings, so pick the field by the value it must match.
    /// </summary>
    internal struct ServiceClassConstants
    {
        internal static string IsolatedAdapter = "Isolated Adapter";

        internal static string MessagingIsolatedAdapter1 = "Messaging Isolated";

        internal static string Messaging = "Messaging";

        internal static string MessagingInProcess = "Messaging InProcess";

        internal static string MessagingIsolatedAdapter = "Messaging, IsolatedAdapter";

        internal static string Orchestration = "Orchestration";

        internal static string MSMQT = "MSMQT";

        internal static string RoutingFailureReport = "Routing Failure Report";
    }

    /// <summary>
    /// Labels for the two subscription types.
    /// </summary>
    internal struct SubscriptionTypeConstants
    {
        internal static string ActivationSubscription = "Activation Subscription";

        internal static string InstanceSubscription = "Instance Subscription";
    }

    /// <summary>
    /// Unspaced property identifiers for artifact searches. Each has a matching display label in
    /// SearchArtifactPropertyAlias.
    /// </summary>
    internal struct SearchArtifactPropertyName
    {
        internal static string ApplicationName = "ApplicationName";

        internal static string HostName = "HostName";

        internal static string Status = "Status";

        internal static string TransportType = "TransportType";

        internal static string IsTwoWay = "IsTwoWay";

        internal static string SourceSchema = "SourceSchema";

        internal static string TargetSchema = "TargetSchema";

        internal static string AssemblyName = "AssemblyName";

        internal static string PipelineType = "PipelineType";

        internal static string SchemaType = "SchemaType";

        internal static string SchemaRootName = "SchemaRootName";

        internal static string SchemaTargetNamespace = "SchemaTargetNamespace";

        internal static string Uri = "Uri";

        internal static string ReceivePortName = "ReceivePortName";
    }

    /// <summary>
    /// Display labels matched by field name to SearchArtifactPropertyName. Status, SchemaRootName,
    /// SchemaTargetNamespace, Uri and ReceivePortName read the same in both structs.
    /// </summary>
    internal struct SearchArtifactPropertyAlias
    {
        internal static string ApplicationName = "Application Name";

        internal static string HostName = "Host Name";

        internal static string Status = "Status";

        internal static string TransportType = "Transport Type";

        internal static string IsTwoWay = "Is Two Way";

        internal static string SourceSchema = "Source Schema";

        internal static string TargetSchema = "Target Schema";

        internal static string AssemblyName = "Assembly Name";

        internal static string PipelineType = "Pipeline Type";

        internal static string SchemaType = "Schema Type";

        internal static string SchemaRootName = "SchemaRootName";

        internal static string SchemaTargetNamespace = "SchemaTargetNamespace";

        internal static string Uri = "Uri";

        internal static string ReceivePortName = "ReceivePortName";
    }
}
