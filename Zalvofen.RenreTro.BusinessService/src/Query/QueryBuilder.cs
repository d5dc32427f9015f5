/*
 * Describes the five query kinds a caller can run against a BizTalk group, the filter properties
 * each kind offers, and the values a list-type property may take. A caller gets the query
 * definitions, asks GetPropertyListForQuery for the properties of the chosen QueryType, then asks
 * GetValueListForProperty for the allowed values of one property. Property lists are built fresh
 * by static helpers and ordered by alias. Most value lists are fixed constants that are sorted
 * before return, while application, host and service names are read through the stored environment
 * setting. Application and service name lists are narrowed by the current user's access policy
 * unless a broader-access check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.ManagementConsole.Core;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    /// <summary>
    /// Holds only the environment setting, and every call builds its results anew, so an instance
    /// keeps no other state between calls.
    /// </summary>
    internal class QueryBuilder
    {
        /// <summary>
        /// Identifies the BizTalk environment whose management database, group settings and user
        /// access policy are read when value lists need live data; the static property-list helpers
        /// never use it.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        /// <summary>
        /// Stores the setting without checking it; nothing is read from it until
        /// GetValueListForProperty asks for application, host or service names.
        /// </summary>
        internal QueryBuilder(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        #region Query Definitions

        /// <summary>
        /// Returns the five queries in a fixed order, each pairing a display alias with the
        /// QueryType that the other methods switch on; unlike the value lists, this collection is
        /// not sorted. A query type added here must also be handled in GetPropertyListForQuery and
        /// GetValueListForProperty, or those calls throw.
        /// </summary>
        internal QueryDefinitionList GetQueryDefinitionCollection()
        {
            return new QueryDefinitionList()
            {
                new QueryDefinition()
                {
                    queryAlias = "All In-Progress Service Instances",
                    queryType = QueryType.AllInProgressServiceInstances
                },

                new QueryDefinition()
                {
                    queryAlias = "Running Service Instances",
                    queryType = QueryType.RunningServiceInstances
                },

                new QueryDefinition()
                {
                    queryAlias = "Suspended Service Instances",
                    queryType = QueryType.SuspendedServiceInstances
                },

                new QueryDefinition()
                {
                    queryAlias = "Messages",
                    queryType = QueryType.Messages
                },

                new QueryDefinition()
                {
                    queryAlias = "Subscriptions",
                    queryType = QueryType.Subscriptions
                }
            };
        }

        #endregion

        #region Property Collection

        /// <summary>
        /// Maps each query type to its own property builder, and each call returns a new
        /// alias-ordered list. Any QueryType outside the five cases, such as an undefined enum
        /// value cast from an integer, reaches the default branch and throws.
        /// </summary>
        internal PropertyInfoList GetPropertyListForQuery(QueryType queryType)
        {
            switch (queryType)
            {
                case QueryType.AllInProgressServiceInstances:
                    return GetPropertyListForAllInProcessServiceInstances();
                case QueryType.RunningServiceInstances:
                    return GetPropertyListForRunningServiceInstances();
                case QueryType.SuspendedServiceInstances:
                    return GetPropertyListForSuspendedServiceInstances();
                case QueryType.Messages:
                    return GetPropertyListForMessages();
                case QueryType.Subscriptions:
                    return GetPropertyListForSubscriptions();
                default:
                    throw new Exception("Unknown Query Type");
            }
        }

        #endregion

        #region Property Values

        /// <summary>
        /// Resolves the allowed values for one list-type property of a query. propertyName is
        /// compared with the PropertyAliases strings using ordinal string equality, so the caller
        /// must pass the value the builders store in PropertyInfo.alias, not the name.
        /// isDataMonitoring only matters for service names, where it lifts the access-policy
        /// filter.
        /// </summary>
        internal ValueList GetValueListForProperty(QueryType queryType, string propertyName, bool isDataMonitoring)
        {
            // Only the five known query types get past this check; anything else falls to the
            // final throw.
            if (queryType == QueryType.AllInProgressServiceInstances
                || queryType == QueryType.RunningServiceInstances
                || queryType == QueryType.SuspendedServiceInstances
                || queryType == QueryType.Messages
                || queryType == QueryType.Subscriptions)
            {
                // Created before any property is matched, though only the host-name branch below
                // reads from it.
                var bizTalkGroupSettings = new BizTalkGroupSettings(setting);

                // Service class values are the same for every query type, so this check ignores
                // queryType.
                if (propertyName == PropertyAliases.ServiceClass)
                    return ServiceClass();

                // Group-by values depend on the query: the running list adds PendingOperationType,
                // and the suspended list uses its own constants with adapter, error and URI
                // entries. Messages and Subscriptions have no group-by branch, so GroupResultsBy
                // with those types skips every check and throws NotImplementedException.
                if (propertyName == PropertyAliases.GroupResultsBy && queryType == QueryType.AllInProgressServiceInstances)
                    return GroupResultByAllInprocessInstances();
                if (propertyName == PropertyAliases.GroupResultsBy && queryType == QueryType.RunningServiceInstances)
                    return GroupResultByRunningInstances();
                if (propertyName == PropertyAliases.GroupResultsBy && queryType == QueryType.SuspendedServiceInstances)
                    return GroupResultBySuspendedInstances();

                // Answered for any of the five query types, though only the Subscriptions property
                // list offers this property.
                if (propertyName == PropertyAliases.SubscriptionType)
                    return GetSubscriptionType();

                // Instance status lists narrow with the query: Running gets its four states and
                // Suspended its two. All-in-progress and Messages both get those six plus the
                // AllRunning and AllSuspended aggregates, eight values in all. Subscriptions has
                // no instance status branch and ends in the throw.
                if (propertyName == PropertyAliases.InstanceStatus && queryType == QueryType.AllInProgressServiceInstances)
                    return InstanceStatusForAllInProcessServiceInstances();
                if (propertyName == PropertyAliases.InstanceStatus && queryType == QueryType.RunningServiceInstances)
                    return InstanceStatusForRunningServiceInstances();
                if (propertyName == PropertyAliases.InstanceStatus && queryType == QueryType.SuspendedServiceInstances)
                    return InstanceStatusForSuspendedServiceInstances();
                if (propertyName == PropertyAliases.InstanceStatus && queryType == QueryType.Messages)
                    return InstanceStatusForMessages();

                // Pending operations and message status are answered for any of the five query
                // types, even those whose property list lacks them.
                if (propertyName == PropertyAliases.PendingOperations)
                    return PendingOperations();

                if (propertyName == PropertyAliases.MessageStatus)
                    return MessageStatuses();

                // Passes the stored setting to the static helper, which applies the user's
                // application access.
                if (propertyName == PropertyAliases.Application)
                    return ApplicationNames(setting);

                // Host names are fetched from the group settings on each call, so the list
                // reflects the hosts present at that moment.
                if (propertyName == PropertyAliases.HostName)
                {
                    var hostNames = new ValueList();
                    hostNames.AddRange(bizTalkGroupSettings.GetBizTalkHosts().Select(item => item.name));
                    hostNames.Sort();
                    return hostNames;
                }

                if (propertyName == PropertyAliases.ServiceName)
                {
                    #region Service Names

                    // Collects orchestration, receive port and send port names into one list.
                    ValueList serviceInstancesResults = new ValueList();

                    BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);

                    // The filtered path is taken only when all three hold: the user is not a super
                    // user, the request is not for data monitoring, and the policy's application
                    // rule is not GrantAll. If any one fails, every orchestration, receive port
                    // and send port name is returned.
                    var isSuperUser = IdentityHelper.IsSuperUser();
                    var userAccessPolicy = IdentityHelper.GetUserAccessPolicy(setting);
                    if (!isSuperUser && !isDataMonitoring &&
                        userAccessPolicy.applicationRuleMethod != ApplicationUserAccessPolicyRuleMethod.GrantAll)
                    {
                        var uapApplicationList = userAccessPolicy.applicationList;
                        // Each search passes null for every filter argument and limits matches to
                        // MAX_MATCHES_COUNT. The application filter runs afterwards in memory on
                        // what was returned, so it sees only the capped results.
                        var orchestrations = mgmtDb.SearchOrchestrations(null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                        // Keeps an orchestration only when its application name appears in the
                        // user's policy list; the same rule is applied to receive and send ports
                        // below.
                        serviceInstancesResults.AddRange(orchestrations.Where(orchestration => uapApplicationList.Contains(orchestration.applicationName)).Select(item => item.name));

                        var receivePorts = mgmtDb.SearchReceivePorts(null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                        serviceInstancesResults.AddRange(receivePorts.Where(receivePort => uapApplicationList.Contains(receivePort.applicationName)).Select(item => item.name));

                        var sendports = mgmtDb.SearchSendPorts(null, null, null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null);
                        serviceInstancesResults.AddRange(sendports.Where(sendPort => uapApplicationList.Contains(sendPort.applicationName)).Select(item => item.name));
                    }
                    else
                    {
                        // The three kinds of artifact names are appended in this order without
                        // de-duplication. A name used by, say, both a receive port and a send port
                        // appears twice.
                        serviceInstancesResults.AddRange(mgmtDb.SearchOrchestrations(null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null).Select(item => item.name));
                        serviceInstancesResults.AddRange(mgmtDb.SearchReceivePorts(null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null).Select(item => item.name));
                        serviceInstancesResults.AddRange(mgmtDb.SearchSendPorts(null, null, null, null, null, null, GlobalPropertiesDefault.MAX_MATCHES_COUNT, null).Select(item => item.name));
                    }

                    // Added on both paths regardless of the access policy, so even a user with no
                    // granted applications gets this one entry.
                    serviceInstancesResults.Add("BizTalkCachingService");
                    // Sorting runs after the fixed entry is added, so that entry lands in its
                    // sorted position rather than at the end.
                    serviceInstancesResults.Sort();
                    return serviceInstancesResults;

                    #endregion
                }
                // Reached when the query type is known but no branch above matches the name,
                // including valid properties the chosen query type has no branch for.
                throw new NotImplementedException("Unknown Property Name" + propertyName);
            }
            throw new NotImplementedException("Query Type unknown.");
        }

        #endregion

        #region Query Definitions

        /// <summary>
        /// Nine properties for the all-in-progress query; the order written here does not matter,
        /// because the list is reordered by alias before return.
        /// </summary>
        private static PropertyInfoList GetPropertyListForAllInProcessServiceInstances()
        {
            // OrderBy followed by ToList yields a plain List of PropertyInfo, which is why the
            // result is copied into a new PropertyInfoList below rather than returned directly.
            var propertyInfos = new PropertyInfoList()
            {
                AddApplicationProperty(),
                AddGroupResultByProperty(),
                AddHostNameProperty(),
                AddInstanceStatusProperty(),
                AddServiceNameProperty(),
                AddServiceClassProperty(),
                AddStringProperty(PropertyNames.ServiceInstanceID, PropertyAliases.ServiceInstanceID, false),
                AddStringProperty(PropertyNames.ServiceTypeID, PropertyAliases.ServiceTypeID, false),
                AddDateTimeProperty(PropertyNames.CreationTime, PropertyAliases.CreationTime)
            }.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(propertyInfos);
            return propertyInfoList;
        }

        /// <summary>
        /// The all-in-progress properties plus pending operations, ten in all.
        /// </summary>
        private static PropertyInfoList GetPropertyListForRunningServiceInstances()
        {
            var propertyInfos = new PropertyInfoList()
            {
                AddApplicationProperty(),
                AddGroupResultByProperty(),
                AddHostNameProperty(),
                AddInstanceStatusProperty(),
                AddServiceNameProperty(),
                AddServiceClassProperty(),
                AddPendingOperationsProperty(),
                AddStringProperty(PropertyNames.ServiceInstanceID, PropertyAliases.ServiceInstanceID, false),
                AddStringProperty(PropertyNames.ServiceTypeID, PropertyAliases.ServiceTypeID, false),
                AddDateTimeProperty(PropertyNames.CreationTime, PropertyAliases.CreationTime)
            }.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(propertyInfos);
            return propertyInfoList;
        }

        /// <summary>
        /// Adds error adapter, error code, error description, suspension time and URI to the common
        /// set, giving fourteen properties, with no pending operations.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSuspendedServiceInstances()
        {
            var propertyInfos = new PropertyInfoList()
            {
                AddApplicationProperty(),
                AddGroupResultByProperty(),
                AddHostNameProperty(),
                AddInstanceStatusProperty(),
                AddStringProperty(PropertyNames.ErrorAdapter, PropertyAliases.ErrorAdapter, false),
                AddStringProperty(PropertyNames.ErrorCode, PropertyAliases.ErrorCode, false),
                AddStringProperty(PropertyNames.ErrorDescription, PropertyAliases.ErrorDescription, false),
                AddServiceNameProperty(),
                AddServiceClassProperty(),
                AddStringProperty(PropertyNames.ServiceInstanceID, PropertyAliases.ServiceInstanceID, false),
                AddStringProperty(PropertyNames.ServiceTypeID, PropertyAliases.ServiceTypeID, false),
                AddDateTimeProperty(PropertyNames.CreationTime, PropertyAliases.CreationTime),
                AddDateTimeProperty(PropertyNames.SuspensionTime, PropertyAliases.SuspensionTime),
                AddStringProperty(PropertyNames.URI, PropertyAliases.URI, false),
            }.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(propertyInfos);
            return propertyInfoList;
        }

        /// <summary>
        /// Has no application or group-by property, but adds message ID, message status and message
        /// type; fourteen properties in all.
        /// </summary>
        private static PropertyInfoList GetPropertyListForMessages()
        {
            var propertyInfos = new PropertyInfoList()
            {
                AddDateTimeProperty(PropertyNames.CreationTime, PropertyAliases.CreationTime),
                AddStringProperty(PropertyNames.ErrorAdapter, PropertyAliases.ErrorAdapter, false),
                AddStringProperty(PropertyNames.ErrorCode, PropertyAliases.ErrorCode, false),
                AddStringProperty(PropertyNames.ErrorDescription, PropertyAliases.ErrorDescription, false),
                AddHostNameProperty(),
                AddInstanceStatusProperty(),
                AddStringProperty(PropertyNames.MessageID, PropertyAliases.MessageID, false),
                AddMessageStatusProperty(),
                AddStringProperty(PropertyNames.MessageType, PropertyAliases.MessageType, false),
                AddServiceNameProperty(),
                AddServiceClassProperty(),
                AddStringProperty(PropertyNames.ServiceInstanceID, PropertyAliases.ServiceInstanceID, false),
                AddStringProperty(PropertyNames.ServiceTypeID, PropertyAliases.ServiceTypeID, false),
                AddStringProperty(PropertyNames.URI, PropertyAliases.URI, false)
            }.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(propertyInfos);
            return propertyInfoList;
        }

        /// <summary>
        /// The smallest list: subscription type, service instance ID and service name. Only the
        /// service name draws its values from the management database.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSubscriptions()
        {
            var propertyInfos = new PropertyInfoList()
            {
                AddSubscriptionTypeProperty(),
                AddStringProperty(PropertyNames.ServiceInstanceID, PropertyAliases.ServiceInstanceID, false),
                AddServiceNameProperty()
            }.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(propertyInfos);
            return propertyInfoList;
        }

        #endregion

        #region PropertyValues

        /// <summary>
        /// Messages share the all-in-progress instance status list, so changing that list changes
        /// both.
        /// </summary>
        private static ValueList InstanceStatusForMessages()
        {
            return InstanceStatusForAllInProcessServiceInstances();
        }

        /// <summary>
        /// The two suspended states; these are also merged into the all-in-progress list.
        /// </summary>
        private static ValueList InstanceStatusForSuspendedServiceInstances()
        {
            var valueList = new ValueList()
            {
                ServiceInstanceStatusConstants.SuspendedResumable,
                ServiceInstanceStatusConstants.SuspendedNonResumable,
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Four running states, also merged into the all-in-progress list.
        /// </summary>
        private static ValueList InstanceStatusForRunningServiceInstances()
        {
            var valueList = new ValueList()
            {
                ServiceInstanceStatusConstants.Active,
                ServiceInstanceStatusConstants.Dehydrated,
                ServiceInstanceStatusConstants.ReadyToRun,
                ServiceInstanceStatusConstants.Scheduled,
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Builds on the other two lists instead of repeating their constants. It then sorts all
        /// eight values together, so the two aggregates are not kept at the front.
        /// </summary>
        private static ValueList InstanceStatusForAllInProcessServiceInstances()
        {
            var valueList = new ValueList()
            {
                ServiceInstanceStatusConstants.AllRunning,
                ServiceInstanceStatusConstants.AllSuspended,
            };
            valueList.AddRange(InstanceStatusForRunningServiceInstances());
            valueList.AddRange(InstanceStatusForSuspendedServiceInstances());
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Five grouping choices; the running and suspended variants below differ in what they add.
        /// </summary>
        private static ValueList GroupResultByAllInprocessInstances()
        {
            var valueList = new ValueList()
            {
                ServiceInstancesGroupResultsByConstants.Application,
                ServiceInstancesGroupResultsByConstants.HostName,
                ServiceInstancesGroupResultsByConstants.ServiceClass,
                ServiceInstancesGroupResultsByConstants.ServiceInstanceStatus,
                ServiceInstancesGroupResultsByConstants.ServiceName
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// The all-in-progress grouping choices plus PendingOperationType.
        /// </summary>
        private static ValueList GroupResultByRunningInstances()
        {
            var valueList = new ValueList()
            {
                ServiceInstancesGroupResultsByConstants.Application,
                ServiceInstancesGroupResultsByConstants.HostName,
                ServiceInstancesGroupResultsByConstants.PendingOperationType,
                ServiceInstancesGroupResultsByConstants.ServiceClass,
                ServiceInstancesGroupResultsByConstants.ServiceInstanceStatus,
                ServiceInstancesGroupResultsByConstants.ServiceName
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Uses SuspendedServiceInstancesGroupResultsByConstants rather than the shared constants
        /// and adds adapter, error code, error description and URI choices, nine in all.
        /// </summary>
        private static ValueList GroupResultBySuspendedInstances()
        {
            var valueList = new ValueList()
            {
                SuspendedServiceInstancesGroupResultsByConstants.Adapter,
                SuspendedServiceInstancesGroupResultsByConstants.Application,
                SuspendedServiceInstancesGroupResultsByConstants.ErrorCode,
                SuspendedServiceInstancesGroupResultsByConstants.ErrorDescription,
                SuspendedServiceInstancesGroupResultsByConstants.HostName,
                SuspendedServiceInstancesGroupResultsByConstants.ServiceClass,
                SuspendedServiceInstancesGroupResultsByConstants.ServiceInstanceStatus,
                SuspendedServiceInstancesGroupResultsByConstants.ServiceName,
                SuspendedServiceInstancesGroupResultsByConstants.URI
            };
            valueList.Sort();
            return valueList;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each fixed-property builder below creates a string property with isList set to true.
        /// Every one of those aliases has a matching branch in GetValueListForProperty.
        /// </summary>
        private static PropertyInfo AddApplicationProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.Application,
                alias = PropertyAliases.Application,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddGroupResultByProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.GroupResultsBy,
                alias = PropertyAliases.GroupResultsBy,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddHostNameProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.HostName,
                alias = PropertyAliases.HostName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddInstanceStatusProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.InstanceStatus,
                alias = PropertyAliases.InstanceStatus,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddServiceNameProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.ServiceName,
                alias = PropertyAliases.ServiceName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddSubscriptionTypeProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.SubscriptionType,
                alias = PropertyAliases.SubscriptionType,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddServiceClassProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.ServiceClass,
                alias = PropertyAliases.ServiceClass,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddPendingOperationsProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.PendingOperations,
                alias = PropertyAliases.PendingOperations,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        /// <summary>
        /// Generic string builder. Every call in this class passes false for isList, and none of
        /// these aliases has a value-list branch.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList)
        {
            return new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.String,
                isList = isList
            };
        }

        /// <summary>
        /// Does not set isList, so the property keeps whatever default PropertyInfo gives that
        /// field.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            return new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.DateTime
            };
        }

        /// <summary>
        /// Like the date-time builder, leaves isList at the PropertyInfo default and only changes
        /// the data type.
        /// </summary>
        private static PropertyInfo AddIntProperty(string name, string displayName)
        {
            return new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.Integer
            };
        }

        private static PropertyInfo AddMessageStatusProperty()
        {
            return new PropertyInfo()
            {
                name = PropertyNames.MessageStatus,
                alias = PropertyAliases.MessageStatus,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        #endregion

        #region PropertyValues

        /// <summary>
        /// Reads all application names from the management database, then, unless
        /// HasAllApplicationAccess is true, keeps only those also named in the user's access
        /// policy. For example, with applications A, B and C in the database and a policy naming B
        /// and D, the result is just B, since D is not in the database. This uses
        /// HasAllApplicationAccess alone, not the super-user and data-monitoring checks of the
        /// service-name branch.
        /// </summary>
        internal static ValueList ApplicationNames(BizTalkEnvironmentSetting setting)
        {
            var biztalkApplications = new BizTalkMgmtDb(setting).GetApplicationNames();
            var grantedApplicationList = new List<string>();
            bool allApplicationAccess = IdentityHelper.HasAllApplicationAccess(setting);
            if (!allApplicationAccess)
            {
                // Get application list from policies, not from DB 
                uapApplicationList uapApplicationList = IdentityHelper.GetUserAccessPolicy(setting).applicationList;

                //Only grants those applications, which are granted for the current user.
                grantedApplicationList.AddRange(
                    biztalkApplications.Where(uapApplicationList.Contains));
            }
            // Picks the full database list or the filtered one; the filtered list keeps database
            // order until the sort below.
            var applicationNames = allApplicationAccess ? biztalkApplications : grantedApplicationList;
            var valueList = new ValueList();
            valueList.AddRange(applicationNames);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Six service classes, identical for every query type.
        /// </summary>
        private static ValueList ServiceClass()
        {
            var valueList = new ValueList()
            {
                    ServiceClassConstants.IsolatedAdapter,
                    ServiceClassConstants.Messaging,
                    ServiceClassConstants.MessagingIsolatedAdapter,
                    ServiceClassConstants.MSMQT,
                    ServiceClassConstants.Orchestration,
                    ServiceClassConstants.RoutingFailureReport,
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// The two subscription kinds, activation and instance.
        /// </summary>
        private static ValueList GetSubscriptionType()
        {
            var valueList = new ValueList()
            {
                SubscriptionTypeConstants.ActivationSubscription,
                SubscriptionTypeConstants.InstanceSubscription
            };
            valueList.Sort();
            return valueList;
        }
        /// <summary>
        /// Uses the PendingOperation enum member names as the values, so renaming those members
        /// changes the strings offered.
        /// </summary>
        private static ValueList PendingOperations()
        {
            var valueList = new ValueList
            {
                PendingOperation.Suspend.ToString(),
                PendingOperation.Terminate.ToString()
            };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Nine message statuses, including the general Queued and Suspended alongside their more
        /// specific variants.
        /// </summary>
        private static ValueList MessageStatuses()
        {
            var valueList = new ValueList()
            {
                MessageStatusConstants.Consumed,
                MessageStatusConstants.InProcess,
                MessageStatusConstants.Queued,
                MessageStatusConstants.QueuedAwaitingProcessing,
                MessageStatusConstants.QueuedScheduledForLater,
                MessageStatusConstants.QueuedWaitingToRetry,
                MessageStatusConstants.Suspended,
                MessageStatusConstants.SuspendedResumable,
                MessageStatusConstants.SuspendedNonResumable
            };
            valueList.Sort();
            return valueList;
        }

        #endregion
    }
}
