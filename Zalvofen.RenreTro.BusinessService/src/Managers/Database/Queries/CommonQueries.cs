/*
 * Translates between the string constants, query enums and display enums used to filter service
 * instances, messages, service classes and subscriptions, and reads name lookups and linked
 * database locations from the management database. Only the instance methods use the settings
 * given to the constructor, taking the management SQL instance and database name from them. The
 * static methods either map values with no state or take those names as parameters. Each database
 * read creates its own DatabaseManager and turns the returned rows into a dictionary or a small
 * object. Conversions match input with if-chains or switches and throw when nothing matches, so
 * callers must pass only the values handled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Query;
using MessageStatus = Zalvofen.RenreTro.BusinessService.Query.MessageStatus;
using ServiceClass = Zalvofen.RenreTro.BusinessService.Query.ServiceClass;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    /// <summary>
    /// Holds all the SQL queries that are reused in multiple ways
    /// </summary>
    internal class CommonQueries
    {
        // Current Environment settings
        private readonly BizTalkEnvironmentSetting settings;

        // Constructor
        public CommonQueries(BizTalkEnvironmentSetting settings)
        {
            // No null check is made here. A null settings object fails only later, when an
            // instance method such as ops_LoadServiceNamesHelper or LoadServiceClassNames reads
            // mgmtDbSqlInstanceName from it.
            this.settings = settings;
        }

        /// <summary>
        /// Loads orchestration service names guids and names.
        /// </summary>
        /// <returns>Service names</returns>
        internal Dictionary<Guid, string> ops_LoadOrchestrationServiceNames()
        {
            // The three loaders differ only in the stored procedure name handed to the shared
            // helper, so each returns a new dictionary built the same way from that procedure's
            // rows.
            return ops_LoadServiceNamesHelper("ops_LoadOrchestrationServiceNames");
        }

        /// <summary>
        /// Loads send service names guids and names.
        /// </summary>
        internal Dictionary<Guid, string> ops_LoadSendPortServiceNames()
        {
            // The procedure must return the id in the first column and the name in the second,
            // because the helper reads columns by position and not by name.
            return ops_LoadServiceNamesHelper("ops_LoadSendPortServiceNames");
        }

        /// <summary>
        /// Loads receive service names guids and names.
        /// </summary>
        internal Dictionary<Guid, string> ops_LoadReceivePortServiceNames()
        {
            // As with the other two loaders, the query runs again on every call. Nothing is cached
            // between calls.
            return ops_LoadServiceNamesHelper("ops_LoadReceivePortServiceNames");
        }

        /// <summary>
        /// Helper function to load the service names guid and names.
        /// </summary>
        /// <param name="sprocName">Retrieval stored procedure name</param>
        /// <returns>Service names</returns>
        private Dictionary<Guid, string> ops_LoadServiceNamesHelper(string sprocName)
        {
            // A new DatabaseManager is created per call and nothing is kept afterwards, so
            // repeated calls query the management database again each time.
            DatabaseManager dbManager = new DatabaseManager();
            // The procedure name goes to ExecuteSQLQuery as the command text, against the
            // management instance and database taken from the settings given to the constructor.
            var dataTable = dbManager.ExecuteSQLQuery(settings.mgmtDbSqlInstanceName, settings.mgmtDbName, sprocName);

            Dictionary<Guid, string> serviceNames = new Dictionary<Guid, string>();

            // Zero rows yield an empty dictionary rather than null.
            foreach (DataRow row in dataTable.Rows)
            {
                // Column 0 is converted to text and parsed as a Guid, and column 1 becomes the
                // name. A NULL id turns into an empty string, which the Guid constructor rejects
                // with a FormatException. A repeated id makes Dictionary.Add throw
                // ArgumentException. Either way, one bad row aborts the whole load.
                serviceNames.Add(new Guid(Convert.ToString(row[0])), Convert.ToString(row[1]));
            }

            return serviceNames;
        }

        /// <summary>
        /// Loads service class names guids and names.
        /// </summary>
        /// <returns>Service class names</returns>
        internal Dictionary<Guid, string> LoadServiceClassNames()
        {
            // Unlike the three loaders above, this runs a literal SELECT instead of a procedure
            // and then adjusts some of the names it reads.
            DatabaseManager dbManager = new DatabaseManager();
            // READPAST makes SQL Server skip rows that other transactions have locked instead of
            // waiting for them, so a row under a concurrent update can be missing from this
            // result. ROWLOCK asks for row-level locks.
            string query = "SELECT UniqueId, Name FROM adm_ServiceClass WITH (ROWLOCK READPAST)";
            var dataTable = dbManager.ExecuteSQLQuery(settings.mgmtDbSqlInstanceName, settings.mgmtDbName, query);

            Dictionary<Guid, string> serviceClass = new Dictionary<Guid, string>();
            foreach (DataRow row in dataTable.Rows)
            {
                // The id is kept as a string so it can be compared with the fixed ids below before
                // being parsed. The comparison is ordinal and case-sensitive, so only text in
                // exactly that lower-case hyphenated form matches, which is the form Guid.ToString
                // produces if the column arrives as a Guid.
                string guid = Convert.ToString(row[0]);
                string serviceClassName = Convert.ToString(row[1]);
                // For the two fixed ids checked here, the stored name is replaced with a fixed
                // display name, Orchestration or Messaging. Every other row keeps the name read
                // from the table.
                if (guid == "226fc6b9-0416-47a4-a8e8-4721f1db1a1b")
                {
                    serviceClassName = "Orchestration";
                }
                if (guid == "59f295b0-3123-416e-966b-a2c6d65ff8e6")
                {
                    serviceClassName = "Messaging";
                }
                // Add throws ArgumentException on a repeated id. The same applies to the Routing
                // Failure Report entry added after the loop, if the table already holds that id.
                serviceClass.Add(new Guid(guid), serviceClassName);
            }
            //Add Routing Failure
            serviceClass.Add(new Guid("eaf8eea9-366a-4cde-8dd3-57a4c39bf8e5"), "Routing Failure Report");
            // Because of the entry added after the loop, the result always has at least one entry,
            // even when the table returns no rows.
            return serviceClass;
        }

        #region ConvertServiceInstanceStatusEnumToDisplayEnum(ServiceInstanceStatus status)
        /// <summary>
        /// Function to convert service instance status enums to a display enum to be returned from web service.
        /// </summary>
        /// <param name="status">Status as enum</param>
        /// <returns>The representation of the status enum in a format that can be returned from the web service</returns>
        internal static ServiceInstanceStatusDisplayEnum ConvertServiceInstanceStatusEnumToDisplayEnum(ServiceInstanceStatus status)
        {
            // Each member maps to the display member of the same name. The match is exact, so a
            // value built by OR-ing several statuses, such as the one
            // ConvertServiceInstanceStatusConstantToEnum returns for AllRunning, matches no case
            // unless it happens to equal a single member, and it then falls to the default.
            switch (status)
            {
                case Query.ServiceInstanceStatus.ReadToRun:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.ReadToRun;
                case Query.ServiceInstanceStatus.Active:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.Active;
                case Query.ServiceInstanceStatus.SuspendedResumable:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.SuspendedResumable;
                case Query.ServiceInstanceStatus.Dehydrated:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.Dehydrated;
                case Query.ServiceInstanceStatus.CompletedWithDiscardedMessages:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.CompletedWithDiscardedMessages;
                case Query.ServiceInstanceStatus.SuspendedNonResumable:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.SuspendedNonResumable;
                case Query.ServiceInstanceStatus.InBreakPoint:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.InBreakPoint;
                case Query.ServiceInstanceStatus.Something2:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.Something2;
                case Query.ServiceInstanceStatus.Scheduled:
                    return EntityObjects.ServiceInstanceStatusDisplayEnum.Scheduled;
                default:
                    // Any status without a case here, including combined values, raises
                    // ArgumentOutOfRangeException with the parameter name status.
                    throw new ArgumentOutOfRangeException("status");
            }
        }
        #endregion ConvertServiceInstanceStatusEnumToDisplayEnum(ServiceInstanceStatus status)

        #region ConvertServiceInstanceStatusConstantToEnum(InstanceStatusConstants instanceStatus)
        /// <summary>
        /// Conversion from constant instance status values to enums. Equals operator
        /// </summary>
        /// <param name="instanceStatus">Status constant </param>
        /// <returns>Enum Status</returns>
        internal static ServiceInstanceStatus ConvertServiceInstanceStatusConstantToEnum(string instanceStatus)
        {
            // Strings are compared with ==, which is ordinal and case-sensitive, so a constant
            // that differs only in case matches no branch and ends at the throw below. The
            // single-status constants map one-to-one, while the two group constants return several
            // statuses combined with bitwise OR.
            if (instanceStatus == ServiceInstanceStatusConstants.Active)
            {
                return ServiceInstanceStatus.Active;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.Dehydrated)
            {
                return ServiceInstanceStatus.Dehydrated;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.ReadyToRun)
            {
                return ServiceInstanceStatus.ReadToRun;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.Scheduled)
            {
                return ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.SuspendedResumable)
            {
                return ServiceInstanceStatus.SuspendedResumable;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.SuspendedNonResumable)
            {
                return ServiceInstanceStatus.SuspendedNonResumable;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.AllRunning)
            {
                // AllRunning is the union of five statuses: ReadToRun, Active, Dehydrated,
                // InBreakPoint and Scheduled. Something2 and CompletedWithDiscardedMessages are
                // not part of it.
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.AllSuspended)
            {
                // AllSuspended combines only the two suspended states.
                return ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.SuspendedNonResumable;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.InBreakPoint)
            {
                return ServiceInstanceStatus.InBreakPoint;
            }
            // No constant leads to Something2 or CompletedWithDiscardedMessages. Any unmatched
            // string throws a plain Exception rather than an argument exception.
            throw new Exception("Unknown Instance Status Value");
        }
        #endregion ConvertServiceInstanceStatusConstantToEnum(InstanceStatusConstants instanceStatus)

        #region ConvertServiceInstanceStatusNotEqualsConstantToEnum(InstanceStatusConstants instanceStatus)
        /// <summary>
        /// Convert from constant instance status values to enums. Not equals operator
        /// </summary>
        /// <param name="instanceStatus">Status constant</param>
        /// <returns>Enum Status</returns>
        internal static ServiceInstanceStatus ConvertServiceInstanceStatusNotEqualsConstantToEnum(string instanceStatus)
        {
            // Each branch returns the complement of what the equals conversion gives for the same
            // constant, taken over eight statuses: ReadToRun, Active, SuspendedResumable,
            // Dehydrated, SuspendedNonResumable, InBreakPoint, Something2 and Scheduled.
            // CompletedWithDiscardedMessages is never included. For example, Active yields the
            // other seven of those eight, OR-ed together.
            if (instanceStatus == ServiceInstanceStatusConstants.Active)
            {
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.Dehydrated)
            {
                // Dehydrated removes only itself from the eight, leaving the other seven.
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.ReadyToRun)
            {
                return ServiceInstanceStatus.Active |
                ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.Scheduled)
            {
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.SuspendedResumable)
            {
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.SuspendedNonResumable)
            {
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.AllRunning)
            {
                // The AllRunning set holds five statuses, so its complement among the eight is
                // SuspendedResumable, SuspendedNonResumable and Something2.
                return ServiceInstanceStatus.SuspendedResumable |
                ServiceInstanceStatus.SuspendedNonResumable |
                ServiceInstanceStatus.Something2;
            }
            else if (instanceStatus == ServiceInstanceStatusConstants.AllSuspended)
            {
                // Removing the two suspended states from the eight leaves these six.
                return ServiceInstanceStatus.ReadToRun |
                ServiceInstanceStatus.Active |
                ServiceInstanceStatus.Dehydrated |
                ServiceInstanceStatus.InBreakPoint |
                ServiceInstanceStatus.Something2 |
                ServiceInstanceStatus.Scheduled;
            }

            // There is no InBreakPoint branch here. That constant, which the equals conversion
            // accepts, therefore reaches this throw just like an unknown string.
            throw new Exception("Unknown Instance Status Value");
        }
        #endregion ConvertServiceInstanceStatusNotEqualsConstantToEnum(InstanceStatusConstants instanceStatus)

        #region ConvertServiceInstanceStatusEnumToString(Query.ServiceInstanceStatus status)
        /// <summary>
        /// Convert from enums to instance status string constants
        /// </summary>
        internal static string ConvertServiceInstanceStatusEnumToString(ServiceInstanceStatus status)
        {
            // This reverses the constant-to-enum mapping for single statuses. ReadToRun gives the
            // ReadyToRun constant, and CompletedWithDiscardedMessages has a constant here although
            // no constant maps back to it.
            switch (status)
            {
                case Query.ServiceInstanceStatus.ReadToRun:
                    return ServiceInstanceStatusConstants.ReadyToRun;
                case Query.ServiceInstanceStatus.Active:
                    return ServiceInstanceStatusConstants.Active;
                case Query.ServiceInstanceStatus.SuspendedResumable:
                    return ServiceInstanceStatusConstants.SuspendedResumable;
                case Query.ServiceInstanceStatus.Dehydrated:
                    return ServiceInstanceStatusConstants.Dehydrated;
                case Query.ServiceInstanceStatus.CompletedWithDiscardedMessages:
                    return ServiceInstanceStatusConstants.CompletedWithDiscardedMessages;
                case Query.ServiceInstanceStatus.SuspendedNonResumable:
                    return ServiceInstanceStatusConstants.SuspendedNonResumable;
                case Query.ServiceInstanceStatus.InBreakPoint:
                    return ServiceInstanceStatusConstants.InBreakPoint;
                case Query.ServiceInstanceStatus.Something2:
                    // Something2 has no constant, so it returns an empty string instead of
                    // throwing, and callers must be ready to treat the result as blank.
                    return String.Empty;
                case Query.ServiceInstanceStatus.Scheduled:
                    return ServiceInstanceStatusConstants.Scheduled;
                default:
                    // Combined values such as the AllRunning set land here unless they equal a
                    // single member.
                    throw new ArgumentOutOfRangeException("status");
            }
        }
        #endregion ConvertServiceInstanceStatusEnumToString(Query.ServiceInstanceStatus status)

        #region ConvertMessageStatusEnumToDisplayEnum(MessageStatus status)
        /// <summary>
        /// Conversion from enums to MessageStatusDisplayEnums
        /// </summary>
        /// <param name="status">Enum status</param>
        /// <returns>Display Enum</returns>
        internal static MessageStatusDisplayEnum ConvertMessageStatusEnumToDisplayEnum(MessageStatus status)
        {
            // Maps the seven concrete message statuses one-to-one. The No-prefixed values and the
            // OR-ed combinations produced by ConvertMessageStatusConstantToEnum match no case
            // unless they equal one of these members, and they then throw below.
            switch (status)
            {
                case Query.MessageStatus.Inprocess:
                    return MessageStatusDisplayEnum.Inprocess;
                case Query.MessageStatus.Consumed:
                    return MessageStatusDisplayEnum.Consumed;
                case Query.MessageStatus.SuspendedResumable:
                    return MessageStatusDisplayEnum.SuspendedResumable;
                case Query.MessageStatus.SuspendedNotResumable:
                    return MessageStatusDisplayEnum.SuspendedNotResumable;
                case Query.MessageStatus.QueuedAwaitingProcessing:
                    return MessageStatusDisplayEnum.QueuedAwaitingProcessing;
                case Query.MessageStatus.QueuedWaitToRetry:
                    return MessageStatusDisplayEnum.QueuedWaitToRetry;
                case Query.MessageStatus.QueuedSceheduledForLaterDelivery:
                    return MessageStatusDisplayEnum.QueuedSceheduledForLaterDelivery;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }
        #endregion ConvertMessageStatusEnumToDisplayEnum(MessageStatus status)

        /// <summary>
        /// Maps each of the three subscription states to its string constant. Any other value
        /// throws.
        /// </summary>
        internal static string ConvertSubscriptionStateEnumToString(SubscriptionState status)
        {
            switch (status)
            {
                case SubscriptionState.Started:
                    return SubscriptionStateConstants.Started;
                case SubscriptionState.Stopped:
                    return SubscriptionStateConstants.Stopped;
                case SubscriptionState.Disabled:
                    return SubscriptionStateConstants.Disabled;
                default:
                    throw new ArgumentOutOfRangeException("Unknown Subscription state");
            }
        }

        /// <summary>
        /// Only instance and activation subscriptions have constants. This method takes
        /// SubscriptionType, while ConvertSubscriptionTypeConstantToEnum returns the separately
        /// named SubscriptionsType.
        /// </summary>
        internal static string ConvertSubscriptionTypeEnumToString(SubscriptionType type)
        {
            switch (type)
            {
                case SubscriptionType.InstanceSubscription:
                    return SubscriptionTypeConstants.InstanceSubscription;
                case SubscriptionType.ActivationSubscription:
                    return SubscriptionTypeConstants.ActivationSubscription;
                default:
                    throw new ArgumentOutOfRangeException("Unknown Subscription type");
            }
        }

        #region ConvertMessageStatusConstantToEnum(MessageStatusConstants instanceStatus)
        /// <summary>
        /// Conversion from message status constants to enums
        /// </summary>
        /// <param name="instanceStatus"> Message status constant</param>
        /// <returns>Enums of the constant</returns>
        internal static MessageStatus ConvertMessageStatusConstantToEnum(string instanceStatus, FilterOperator? filterOperator = null)
        {
            // filterOperator is optional and nullable. When it is null, or any operator other than
            // IsNotEqualTo, the comparison is false and the positive status is returned, so only
            // IsNotEqualTo selects the No-prefixed member. For example, Queued with no operator
            // gives QueuedAwaitingProcessing, QueuedWaitToRetry and
            // QueuedSceheduledForLaterDelivery OR-ed together, while Queued with IsNotEqualTo
            // gives NoQueued.
            if (instanceStatus == MessageStatusConstants.Consumed)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    // The negated case returns one dedicated member of MessageStatus rather than a
                    // set built from the other statuses, unlike the service-instance not-equals
                    // conversion.
                    return MessageStatus.NoConsumed;
                }
                else
                {
                    return MessageStatus.Consumed;
                }
            }
            else if (instanceStatus == MessageStatusConstants.InProcess)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoInProcess;
                }
                else
                {
                    return MessageStatus.Inprocess;
                }
            }
            else if (instanceStatus == MessageStatusConstants.Queued)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoQueued;
                }
                else
                {
                    // The Queued group constant stands for all three queued states at once,
                    // combined with bitwise OR.
                    return MessageStatus.QueuedAwaitingProcessing |
                                MessageStatus.QueuedWaitToRetry |
                                MessageStatus.QueuedSceheduledForLaterDelivery;
                }
            }
            else if (instanceStatus == MessageStatusConstants.QueuedAwaitingProcessing)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoQueuedAwaitingProcessing;
                }
                else
                {
                    return MessageStatus.QueuedAwaitingProcessing;
                }
            }
            else if (instanceStatus == MessageStatusConstants.QueuedScheduledForLater)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoQueuedSceheduledForLaterDelivery;
                }
                else
                {
                    return MessageStatus.QueuedSceheduledForLaterDelivery;
                }
            }
            else if (instanceStatus == MessageStatusConstants.QueuedWaitingToRetry)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoQueuedWaitToRetry;
                }
                else
                {
                    return MessageStatus.QueuedWaitToRetry;
                }
            }
            else if (instanceStatus == MessageStatusConstants.Suspended)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoSuspended;
                }
                else
                {
                    // Suspended likewise covers both suspended message states, while its negation
                    // is the single NoSuspended member.
                    return MessageStatus.SuspendedResumable | MessageStatus.SuspendedNotResumable;
                }
            }
            else if (instanceStatus == MessageStatusConstants.SuspendedResumable)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoSuspendedResumable;
                }
                else
                {
                    return MessageStatus.SuspendedResumable;
                }
            }
            else if (instanceStatus == MessageStatusConstants.SuspendedNonResumable)
            {
                if (filterOperator ==
                    FilterOperator.IsNotEqualTo)
                {
                    return MessageStatus.NoSuspendedNotResumable;
                }
                else
                {
                    return MessageStatus.SuspendedNotResumable;
                }
            }

            // Strings are matched with ordinal, case-sensitive ==. An unmatched value throws a
            // plain Exception whatever the operator.
            throw new Exception("Unknown Message Status Value");
        }
        #endregion ConvertMessageStatusConstantToEnum(MessageStatusConstants instanceStatus)

        #region ConvertMessageStatusEnumToString(MessageStatus status)
        /// <summary>
        /// Conversion Of an enum to MessageStatus constant
        /// </summary>
        /// <param name="status"> status enum</param>
        /// <returns>The MessageStatusConstant that is the string of the enum</returns>
        internal static string ConvertMessageStatusEnumToString(MessageStatus status)
        {
            // This is the inverse of the single-value branches of
            // ConvertMessageStatusConstantToEnum. A status obtained from one of the seven concrete
            // constants converts back to the same constant; for example, SuspendedNonResumable
            // becomes SuspendedNotResumable and returns to SuspendedNonResumable. The group
            // constants and the No-prefixed members have no case here.
            switch (status)
            {
                case Query.MessageStatus.Inprocess:
                    return MessageStatusConstants.InProcess;
                case Query.MessageStatus.Consumed:
                    return MessageStatusConstants.Consumed;
                case Query.MessageStatus.SuspendedResumable:
                    return MessageStatusConstants.SuspendedResumable;
                case Query.MessageStatus.SuspendedNotResumable:
                    return MessageStatusConstants.SuspendedNonResumable;
                case Query.MessageStatus.QueuedAwaitingProcessing:
                    return MessageStatusConstants.QueuedAwaitingProcessing;
                case Query.MessageStatus.QueuedWaitToRetry:
                    return MessageStatusConstants.QueuedWaitingToRetry;
                case Query.MessageStatus.QueuedSceheduledForLaterDelivery:
                    return MessageStatusConstants.QueuedScheduledForLater;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }
        #endregion ConvertMessageStatusEnumToString(MessageStatus status)

        #region ConvertServiceClassConstantToEnum(string serviceClass)
        /// <summary>
        /// Conversion from service class constant to enums
        /// </summary>
        /// <param name="serviceClass">Service class constant</param>
        /// <returns>enum of the service class</returns>
        internal static ServiceClass ConvertServiceClassConstantToEnum(string serviceClass)
        {
            // Several constants collapse onto one member. IsolatedAdapter and
            // MessagingIsolatedAdapter1 both give Isolated, Messaging and MessagingInProcess both
            // give Messaging, and MessagingIsolatedAdapter gives Messaging and Isolated OR-ed
            // together.
            if (serviceClass == ServiceClassConstants.IsolatedAdapter)
            {
                return ServiceClass.Isolated;
            }
            else if (serviceClass == ServiceClassConstants.MessagingIsolatedAdapter1)
            {
                return ServiceClass.Isolated;
            }
            else if (serviceClass == ServiceClassConstants.Messaging)
            {
                return ServiceClass.Messaging;
            }
            else if (serviceClass == ServiceClassConstants.MessagingInProcess)
            {
                return ServiceClass.Messaging;
            }
            else if (serviceClass == ServiceClassConstants.MessagingIsolatedAdapter)
            {
                return ServiceClass.Messaging | ServiceClass.Isolated;
            }
            else if (serviceClass == ServiceClassConstants.MSMQT)
            {
                return ServiceClass.MSMQT;
            }
            else if (serviceClass == ServiceClassConstants.Orchestration)
            {
                return ServiceClass.Orchestration;
            }
            else if (serviceClass == ServiceClassConstants.RoutingFailureReport)
            {
                return ServiceClass.RoutingFailure;
            }
            // The failing value is appended to the message, which shows which constant a caller
            // sent.
            throw new Exception("Unknown Service Class Value " + serviceClass);
        }
        #endregion ConvertServiceClassConstantToEnum(string serviceClass)

        #region ConvertSubscriptionTypeConstantToEnum(string subscriptionType)
        /// <summary>
        /// Conversion from Subscription type constant to enums
        /// </summary>
        /// <param name="subscriptionType">Subscription type constant</param>
        /// <returns>enum of the subscription type</returns>
        internal static SubscriptionsType ConvertSubscriptionTypeConstantToEnum(string subscriptionType)
        {
            // Only the two subscription type constants are accepted. Anything else throws with the
            // value in the message.
            if (subscriptionType == SubscriptionTypeConstants.ActivationSubscription)
            {
                return SubscriptionsType.ActivationSubscription;
            }
            else if (subscriptionType == SubscriptionTypeConstants.InstanceSubscription)
            {
                return SubscriptionsType.InstanceSubscription;
            }

            throw new Exception("Unknown Subscription Type " + subscriptionType);
        }
        #endregion ConvertSubscriptionTypeConstantToEnum(string subscriptionType)

        #region ConvertServiceClassNotEqualsConstantToEnum(string serviceClass)
        /// <summary>
        /// Conversion from service class constant to enums
        /// </summary>
        /// <param name="serviceClass">Service class constant</param>
        /// <returns>enum of the service class</returns>
        internal static ServiceClass ConvertServiceClassNotEqualsConstantToEnum(string serviceClass)
        {
            // Each branch returns the service classes among Orchestration, Messaging, MSMQT,
            // Isolated and RoutingFailure other than the one named by the constant. For example,
            // Orchestration yields the other four, OR-ed together.
            if (serviceClass == ServiceClassConstants.IsolatedAdapter)
            {
                return ServiceClass.Orchestration |
                ServiceClass.Messaging |
                ServiceClass.MSMQT |
                ServiceClass.RoutingFailure;
            }
            else if (serviceClass == ServiceClassConstants.Messaging)
            {
                return ServiceClass.Orchestration |
                ServiceClass.MSMQT |
                ServiceClass.Isolated |
                ServiceClass.RoutingFailure;
            }
            else if (serviceClass == ServiceClassConstants.MessagingIsolatedAdapter)
            {
                // MessagingIsolatedAdapter leaves out Messaging, Isolated and MSMQT, so only
                // Orchestration and RoutingFailure remain.
                return ServiceClass.Orchestration |
                ServiceClass.RoutingFailure;
            }
            else if (serviceClass == ServiceClassConstants.MSMQT)
            {
                return ServiceClass.Orchestration |
                ServiceClass.Messaging |
                ServiceClass.Isolated |
                ServiceClass.RoutingFailure;
            }
            else if (serviceClass == ServiceClassConstants.Orchestration)
            {
                return ServiceClass.Messaging |
                ServiceClass.MSMQT |
                ServiceClass.Isolated |
                ServiceClass.RoutingFailure;
            }
            else if (serviceClass == ServiceClassConstants.RoutingFailureReport)
            {
                return ServiceClass.Orchestration |
                ServiceClass.Messaging |
                ServiceClass.MSMQT |
                ServiceClass.Isolated;
            }

            // MessagingIsolatedAdapter1 and MessagingInProcess, which the equals conversion
            // accepts, have no branch here and end at this throw.
            throw new Exception("Unknown Service Class Value " + serviceClass);
        }
        #endregion ConvertServiceClassNotEqualsConstantToEnum(string serviceClass)

        #region ConvertServiceInstanceGroupByResultToEnum(string serviceInstanceGroupByResult)
        /// <summary>
        /// Conversion from Service Instance GroupBy result constants to enums
        /// </summary>
        /// <param name="serviceInstanceGroupByResult">Service instance constant</param>
        /// <returns>enum of the Service instance type</returns>
        internal static ServiceInstanceGroupByResult ConvertServiceInstanceGroupByResultToEnum(string serviceInstanceGroupByResult)
        {
            // Maps six grouping constants one-to-one. Unmatched input throws with the value
            // appended.
            if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.Application)
            {
                return ServiceInstanceGroupByResult.Application;
            }
            else if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.HostName)
            {
                return ServiceInstanceGroupByResult.HostName;
            }
            else if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.PendingOperationType)
            {
                return ServiceInstanceGroupByResult.PendingOperationType;
            }
            else if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.ServiceClass)
            {
                return ServiceInstanceGroupByResult.ServiceClass;
            }
            else if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.ServiceInstanceStatus)
            {
                return ServiceInstanceGroupByResult.ServiceInstanceStatus;
            }
            else if (serviceInstanceGroupByResult == ServiceInstancesGroupResultsByConstants.ServiceName)
            {
                return ServiceInstanceGroupByResult.ServiceName;
            }

            throw new Exception("Unknown Service Instance GroupBy Result Parameter " +
                                serviceInstanceGroupByResult);
        }
        #endregion ConvertServiceInstanceGroupByResultToEnum(string serviceInstanceGroupByResult)

        #region ConvertSuspendedServiceInstanceGroupByResultToEnum(string suspendedServiceInstanceGroupByResult)
        /// <summary>
        /// Conversion from Suspended Service Instance GroupBy result constants to enums
        /// </summary>
        /// <param name="suspendedServiceInstanceGroupByResult">suspended service instance constant</param>
        /// <returns>enum of the suspended service instance type</returns>
        internal static SuspendedServiceInstanceGroupByResult ConvertSuspendedServiceInstanceGroupByResultToEnum(
            string suspendedServiceInstanceGroupByResult)
        {
            // The suspended-instance grouping accepts nine constants. It adds Adapter, ErrorCode,
            // ErrorDescription and URI to the general grouping list but has no
            // PendingOperationType.
            if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.Adapter)
            {
                return SuspendedServiceInstanceGroupByResult.Adapter;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.Application)
            {
                return SuspendedServiceInstanceGroupByResult.Application;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.ErrorCode)
            {
                return SuspendedServiceInstanceGroupByResult.ErrorCode;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.ErrorDescription)
            {
                return SuspendedServiceInstanceGroupByResult.ErrorDescription;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.HostName)
            {
                return SuspendedServiceInstanceGroupByResult.HostName;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.ServiceClass)
            {
                return SuspendedServiceInstanceGroupByResult.ServiceClass;
            }
            else if (suspendedServiceInstanceGroupByResult ==
                     SuspendedServiceInstancesGroupResultsByConstants.ServiceInstanceStatus)
            {
                return SuspendedServiceInstanceGroupByResult.ServiceInstanceStatus;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.ServiceName)
            {
                return SuspendedServiceInstanceGroupByResult.ServiceName;
            }
            else if (suspendedServiceInstanceGroupByResult == SuspendedServiceInstancesGroupResultsByConstants.URI)
            {
                return SuspendedServiceInstanceGroupByResult.URI;
            }

            // Unmatched input throws a plain Exception that carries the value.
            throw new Exception("Unknown Suspended Service Instances GroupBy Result parameter " +
                                suspendedServiceInstanceGroupByResult);
        }
        #endregion ConvertSuspendedServiceInstanceGroupByResultToEnum(string suspendedServiceInstanceGroupByResult)

        /// <summary>
        /// Uses same convention as the biztalk operational DLL for queries
        /// </summary>
        /// <param name="oper">operator to convert for BTS</param>
        /// <returns>integer representation of the operator</returns>
        internal static int ConvertFilterOperatorToBizTalkOperator(FilterOperator oper)
        {
            // Seven operators are supported, each with a distinct code from 1 to 7. For example,
            // IsEqualTo gives 1, Contains gives 3 and IsLessThanOrEqualTo gives 7.
            switch (oper)
            {
                case FilterOperator.IsLessThanOrEqualTo:
                    return 7;
                case FilterOperator.IsEqualTo:
                    return 1;
                case FilterOperator.IsNotEqualTo:
                    return 2;
                case FilterOperator.IsGreaterThanOrEqualTo:
                    return 6;
                case FilterOperator.Contains:
                    return 3;
                case FilterOperator.IsNull:
                    return 4;
                case FilterOperator.IsNotNull:
                    return 5;
                default:
                    // Any other operator throws InvalidExpressionException from System.Data rather
                    // than an argument exception.
                    throw new InvalidExpressionException("Unsupported Operator");
            }
        }

        /// <summary>
        /// Converts operator used in UI to one used in query
        /// </summary>
        internal static string ConvertDateTimeOperator(FilterOperator oper)
        {
            // Date filters support only the two range operators. IsEqualTo, IsNotEqualTo and every
            // other operator throw.
            if (oper == FilterOperator.IsGreaterThanOrEqualTo)
            {
                return ">=";
            }
            else if (oper == FilterOperator.IsLessThanOrEqualTo)
            {
                return "<=";
            }
            else
            {
                throw new Exception("Unsupported datetime operator used");
            }
        }

        /// <summary>
        /// To get the tracking database details
        /// </summary>
        /// <param name="mgmtDbSqlInstanceName">Management database instance name</param>
        /// <param name="mgmtDbName">Management database name</param>
        internal static TrackingDb GetTrackingDbDetails(string mgmtDbSqlInstanceName, string mgmtDbName)
        {
            // This method is static, so the caller passes the management instance and database
            // names instead of relying on the settings field.
            DatabaseManager dbManager = new DatabaseManager();
            // NOLOCK reads without taking shared locks and may see uncommitted changes. Only the
            // first row of adm_Group is used.
            var dbConfigurations = dbManager.ExecuteSQLQuery(mgmtDbSqlInstanceName, mgmtDbName,
                "SELECT TrackingDBServerName,TrackingDBName FROM adm_Group WITH (NOLOCK)");
            var trackingDb = new TrackingDb();
            // With no rows, the TrackingDb is returned with neither property assigned by this
            // method. The result is never null.
            if (dbConfigurations.Rows.Count > 0)
            {
                var row = dbConfigurations.Rows[0];
                // Columns are read by name. A NULL column becomes an empty string through
                // Convert.ToString.
                trackingDb.SqlInstanceName = Convert.ToString(row["TrackingDBServerName"]);
                trackingDb.DatabaseName = Convert.ToString(row["TrackingDBName"]);
            }
            return trackingDb;
        }

        /// <summary>
        /// To get the rule engine database details
        /// </summary>
        /// <param name="mgmtDbSqlInstanceName">Management database instance name</param>
        /// <param name="mgmtDbName">Management database name</param>
        internal static RuleEngineDb GetRuleEngineDbDetails(string mgmtDbSqlInstanceName, string mgmtDbName)
        {
            // This is the same lookup as GetTrackingDbDetails, but for the rule engine columns of
            // adm_Group.
            DatabaseManager dbManager = new DatabaseManager();
            var dbConfigurations = dbManager.ExecuteSQLQuery(mgmtDbSqlInstanceName, mgmtDbName,
                "SELECT RuleEngineDBServerName,RuleEngineDBName FROM adm_Group WITH (NOLOCK)");
            var ruleEngineDb = new RuleEngineDb();
            if (dbConfigurations.Rows.Count > 0)
            {
                var row = dbConfigurations.Rows[0];
                ruleEngineDb.SqlInstanceName = Convert.ToString(row["RuleEngineDBServerName"]);
                ruleEngineDb.DatabaseName = Convert.ToString(row["RuleEngineDBName"]);

                // Unlike the tracking lookup, a row where either value is NULL or empty yields
                // null. With no rows at all the check is skipped and the RuleEngineDb is returned
                // with neither property filled, so callers must handle both null and that empty
                // object.
                if (string.IsNullOrEmpty(ruleEngineDb.SqlInstanceName) ||
                    string.IsNullOrEmpty(ruleEngineDb.DatabaseName))
                {
                    return null;
                }
            }
            return ruleEngineDb;
        }
    }
}
