/*
 * Describes the filterable columns of governance audit data and supplies the distinct values a
 * user can pick for each column. A caller first asks GetPropertyListForQuery for a
 * GovernanceDataType to learn each column's name, display alias, data type and pick-list flag,
 * then passes one of those names back to GetValueListForProperty. Both entry points switch on the
 * same eleven data types and route to a private builder per type. Property lists are built in
 * memory and sorted by alias. Value lists check the name against a per-type set, read distinct
 * column values from GovernanceDb using the environment given at construction, and sort them; the
 * server list is also filtered by the current user's access policy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    /// <summary>
    /// Holds only the environment setting, so one instance can serve many queries against the same
    /// environment. The private builders are static and receive the environment as a parameter
    /// instead of reading the field.
    /// </summary>
    internal class GovernanceManagement
    {
        /// <summary>
        /// Set once in the constructor and handed to every GovernanceDb and IdentityHelper call
        /// made through GetValueListForProperty.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environment;

        public GovernanceManagement(BizTalkEnvironmentSetting environment)
        {
            // Rejects null with a general Exception, not ArgumentNullException, so every later
            // value-list query can rely on a non-null environment.
            if (environment == null)
                throw new Exception("BizTalk Environment Setting cannot be null");
            this.environment = environment;
        }

        /// <summary>
        /// Needs no database access, so the returned columns depend only on queryType and not on
        /// the environment. The names in the result are the ones GetValueListForProperty accepts
        /// for the same type.
        /// </summary>
        internal PropertyInfoList GetPropertyListForQuery(GovernanceDataType queryType)
        {
            switch (queryType)
            {
                case GovernanceDataType.ServiceInstance:
                    return GetPropertyListForServiceInstance();
                case GovernanceDataType.HostInstance:
                    return GetPropertyListForHostInstance();
                case GovernanceDataType.ApplicationArtifact:
                    return GetPropertyListForApplicationArtifact();
                case GovernanceDataType.ESBAction:
                    return GetPropertyListForESBAction();
                case GovernanceDataType.Rules:
                    return GetPropertyListForRules();
                case GovernanceDataType.Server:
                    return GetPropertyListForServer();
                case GovernanceDataType.Alarm:
                    return GetPropertyListForAlarm();
                case GovernanceDataType.SecureSQLQuery:
                    return GetPropertyListForSecureSQLQuery();
                case GovernanceDataType.ArtifactsMapping:
                    return GetPropertyListForArtifactsMapping();
                case GovernanceDataType.License:
                    return GetPropertyListForLicense();
                case GovernanceDataType.UserAccessPolicy:
                    return GetPropertyListForUserAccessPolicy();
                default:
                    // Reached by any enum value not listed above, including an integer cast to
                    // GovernanceDataType that matches no member.
                    throw new ArgumentOutOfRangeException("queryType");
            }
        }

        /// <summary>
        /// propertyName should be a name taken from GetPropertyListForQuery for the same queryType;
        /// each per-type method checks it again and throws for anything it does not know. Every
        /// branch passes the instance's environment to the database layer.
        /// </summary>
        internal ValueList GetValueListForProperty(GovernanceDataType queryType, string propertyName)
        {
            switch (queryType)
            {
                case GovernanceDataType.ServiceInstance:
                    return GetValueListForServiceInstance(environment, propertyName);
                case GovernanceDataType.HostInstance:
                    return GetValueListForHostInstance(environment, propertyName);
                case GovernanceDataType.Server:
                    return GetValueListForServer(environment, propertyName);
                case GovernanceDataType.ApplicationArtifact:
                    return GetValueListForApplicationArtifact(environment, propertyName);
                case GovernanceDataType.ESBAction:
                    return GetValueListForESB(environment, propertyName);
                case GovernanceDataType.Rules:
                    return GetValueListForRules(environment, propertyName);
                case GovernanceDataType.Alarm:
                    return GetValueListForAlarm(environment, propertyName);
                case GovernanceDataType.SecureSQLQuery:
                    return GetValueListForSecureSQLQuery(environment, propertyName);
                case GovernanceDataType.ArtifactsMapping:
                    return GetValueListForArtifactsMapping(environment, propertyName);
                case GovernanceDataType.License:
                    return GetValueListForLicense(environment, propertyName);
                case GovernanceDataType.UserAccessPolicy:
                    return GetValueListForUserAccessPolicy(environment, propertyName);
                default:
                    // Same fallback as the property switch, so both entry points reject exactly
                    // the same set of unlisted types.
                    throw new ArgumentOutOfRangeException("queryType");
            }
        }

        /// <summary>
        /// Six string columns flagged as pick lists plus one DateTime Timestamp column, for which
        /// AddDateTimeProperty sets no pick-list flag.
        /// </summary>
        private static PropertyInfoList GetPropertyListForServiceInstance()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.Application, Admin.PropertyAliases.Application, true),
                AddStringProperty(Admin.PropertyNames.ServiceName, Admin.PropertyAliases.ServiceName, true),
                AddStringProperty(Admin.PropertyNames.ServiceClass, Admin.PropertyAliases.ServiceClass, true),
                AddStringProperty(Admin.PropertyNames.ServiceStatus, Admin.PropertyAliases.ServiceStatus, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            // OrderBy is a stable sort on alias using the default culture-sensitive comparison, so
            // display order follows the aliases, not the order written above; for example aliases
            // "User" and "Operation" would come out Operation then User, and equal aliases keep
            // their written order.
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            // The sorted sequence from ToList is copied into a new PropertyInfoList because the
            // method must return that type. The same three steps end every property-list builder
            // below.
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Host instance columns: host, server, operation and user as pick lists, plus the
        /// Timestamp date column.
        /// </summary>
        private static PropertyInfoList GetPropertyListForHostInstance()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.HostName, Admin.PropertyAliases.HostName, true),
                AddStringProperty(Admin.PropertyNames.ServerName, Admin.PropertyAliases.ServerName, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Server columns combine service and server identifiers; their values are later filtered
        /// by the user's access policy in GetValueListForServer.
        /// </summary>
        private static PropertyInfoList GetPropertyListForServer()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ServiceType, Admin.PropertyAliases.ServiceType, true),
                AddStringProperty(Admin.PropertyNames.ServiceName, Admin.PropertyAliases.ServiceName, true),
                AddStringProperty(Admin.PropertyNames.ServerName, Admin.PropertyAliases.ServerName, true),
                AddStringProperty(Admin.PropertyNames.ServerType, Admin.PropertyAliases.ServerType, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Application artifact columns: application, artifact type and artifact name, plus the
        /// shared operation, user and timestamp columns.
        /// </summary>
        private static PropertyInfoList GetPropertyListForApplicationArtifact()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.Application, Admin.PropertyAliases.Application, true),
                AddStringProperty(Admin.PropertyNames.ArtifactType, Admin.PropertyAliases.ArtifactType, true),
                AddStringProperty(Admin.PropertyNames.ArtifactName, Admin.PropertyAliases.ArtifactName, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// MessageID is created with isList false, the only string column in this class without the
        /// pick-list flag. The date column is named AuditDate but shown under the shared Timestamp
        /// alias, so it sorts exactly where the other lists' Timestamp does.
        /// </summary>
        private static PropertyInfoList GetPropertyListForESBAction()
        {
            #region unordered
            var unordered = new PropertyInfoList()
            {
                AddStringProperty(Admin.PropertyNames.ESBAction, Admin.PropertyAliases.ESBAction, true),
                AddStringProperty(Admin.PropertyNames.MessageID, Admin.PropertyAliases.MessageID, false),
                AddStringProperty(Admin.PropertyNames.ESBUserName, Admin.PropertyAliases.ESBUserName, true),
                AddDateTimeProperty(Admin.PropertyNames.AuditDate, Admin.PropertyAliases.Timestamp),
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Rules columns identify a policy by name and version, plus the shared operation, user and
        /// timestamp columns.
        /// </summary>
        private static PropertyInfoList GetPropertyListForRules()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.PolicyName, Admin.PropertyAliases.PolicyName, true),
                AddStringProperty(Admin.PropertyNames.PolicyVersion, Admin.PropertyAliases.PolicyVersion, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Alarm columns use the generic ResourceName and ResourceType names with their own
        /// aliases.
        /// </summary>
        private static PropertyInfoList GetPropertyListForAlarm()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ResourceName, Admin.PropertyAliases.ResourceName, true),
                AddStringProperty(Admin.PropertyNames.ResourceType, Admin.PropertyAliases.ResourceType, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Reuses the generic ResourceName column but shows it under the SecureSQLQueryName alias;
        /// the License and User Access Policy lists below reuse generic resource columns in the
        /// same way.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSecureSQLQuery()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ResourceName, Admin.PropertyAliases.SecureSQLQueryName, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Pairs the generic artifact and resource column names with Mapped aliases exactly as
        /// written here. Because sorting uses the alias, these columns' positions follow the Mapped
        /// alias text, not the underlying names.
        /// </summary>
        private static PropertyInfoList GetPropertyListForArtifactsMapping()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ArtifactName, Admin.PropertyAliases.MappedArtifactName, true),
                AddStringProperty(Admin.PropertyNames.ArtifactType, Admin.PropertyAliases.MappedArtifactType, true),
                AddStringProperty(Admin.PropertyNames.ResourceType, Admin.PropertyAliases.MappedResourceName, true),
                AddStringProperty(Admin.PropertyNames.ResourceName, Admin.PropertyAliases.MappedAlarmName, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Single License column is the generic ResourceType name shown under the LicenseType
        /// alias.
        /// </summary>
        private static PropertyInfoList GetPropertyListForLicense()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ResourceType, Admin.PropertyAliases.LicenseType, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }

        /// <summary>
        /// Both generic resource columns appear here, each under a UserAccessPolicy alias,
        /// alongside operation, user and timestamp.
        /// </summary>
        private static PropertyInfoList GetPropertyListForUserAccessPolicy()
        {
            #region unordered
            var unordered = new PropertyInfoList
            {
                AddStringProperty(Admin.PropertyNames.ResourceType, Admin.PropertyAliases.UserAccessPolicyType, true),
                AddStringProperty(Admin.PropertyNames.Operation, Admin.PropertyAliases.Operation, true),
                AddStringProperty(Admin.PropertyNames.UserName, Admin.PropertyAliases.UserName, true),
                AddStringProperty(Admin.PropertyNames.ResourceName, Admin.PropertyAliases.UserAccessPolicyResourceName, true),
                AddDateTimeProperty(Admin.PropertyNames.Timestamp, Admin.PropertyAliases.Timestamp)
            };
            #endregion
            var ordered = unordered.OrderBy(o => o.alias).ToList();
            var propertyInfoList = new PropertyInfoList();
            propertyInfoList.AddRange(ordered);
            return propertyInfoList;
        }
        
        /// <summary>
        /// Only builds and returns a PropertyInfo; the collection initializers that call it do the
        /// adding. isList is the only flag it sets, and it is the sole way a string column gets a
        /// pick-list flag.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList)
        {
            var propertyInfo = new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.String,
                isList = isList
            };
            return propertyInfo;
        }

        /// <summary>
        /// isList is not assigned, so it keeps whatever default PropertyInfo gives it.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            var propertyInfo = new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.DateTime
            };
            return propertyInfo;
        }

        /// <summary>
        /// Same shape as AddDateTimeProperty with the Int data type and no isList value.
        /// </summary>
        private static PropertyInfo AddIntProperty(string name, string displayName)
        {
            var propertyInfo = new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.Int
            };
            return propertyInfo;
        }

        /// <summary>
        /// Same shape as AddDateTimeProperty with the Boolean data type and no isList value.
        /// </summary>
        private static PropertyInfo AddBooleanProperty(string name, string displayName)
        {
            var propertyInfo = new PropertyInfo()
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.Boolean
            };
            return propertyInfo;
        }

        private static ValueList GetValueListForServiceInstance(BizTalkEnvironmentSetting environment, string propertyName)
        {
            // String != here is an ordinal, case-sensitive comparison, so a name that differs only
            // in letter case is rejected. The accepted set is the seven names used in
            // GetPropertyListForServiceInstance, Timestamp included.
            if (propertyName != Admin.PropertyNames.Application
                && propertyName != Admin.PropertyNames.ServiceName
                && propertyName != Admin.PropertyNames.ServiceClass
                && propertyName != Admin.PropertyNames.ServiceStatus
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            // The name reaches the database helper only after the check above, so only names from
            // this set are passed on.
            var names = GovernanceDb.GetDistinctServiceInstanceColumnValues(environment, propertyName);
            var valueList = new ValueList();
            valueList.AddRange(names);
            // Sorting after loading makes the result order independent of the order the database
            // returns rows.
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the five names from GetPropertyListForHostInstance and returns the sorted
        /// distinct values for that column.
        /// </summary>
        private static ValueList GetValueListForHostInstance(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.HostName
                && propertyName != Admin.PropertyNames.ServerName
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctHostInstanceColumnValues(environment,propertyName);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the seven names used by GetPropertyListForServer; unlike the other value lists,
        /// the fetched values are then adjusted before sorting.
        /// </summary>
        private static ValueList GetValueListForServer(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.ServiceName
                && propertyName != Admin.PropertyNames.ServiceType
                && propertyName != Admin.PropertyNames.ServerName
                && propertyName != Admin.PropertyNames.ServerType
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctServerColumnValues(environment, propertyName);

            // Drops the "BizTalk" value when the policy denies managing BizTalk NT services, and
            // "SQL" likewise for SQL NT services. This runs for whichever column was requested, so
            // any returned value equal to either string is removed. The policy is fetched
            // separately for each check.
            if (!IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices) names.Remove("BizTalk");
            if (!IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices) names.Remove("SQL");

            // Reports a "Running" value as "Started"; for example [Stopped, Running] becomes
            // [Stopped, Started]. The swap happens before sorting, so "Started" still lands in its
            // alphabetical place.
            if (names.Contains("Running"))
            {
                names.Remove("Running");
                names.Add("Started");
            }
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }
        
        /// <summary>
        /// Accepts the six names from GetPropertyListForApplicationArtifact; Timestamp is allowed,
        /// so date values are also returned as a sorted value list.
        /// </summary>
        private static ValueList GetValueListForApplicationArtifact(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.Application
                && propertyName != Admin.PropertyNames.ArtifactName
                && propertyName != Admin.PropertyNames.ArtifactType
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctApplicationArtifactColumnValues(environment,propertyName);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts ESBAction, ESBUserName, MessageID and Timestamp. MessageID passes the check and
        /// gets values here even though its property entry is not flagged as a pick list.
        /// </summary>
        private static ValueList GetValueListForESB(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.ESBAction
                && propertyName != Admin.PropertyNames.ESBUserName
                && propertyName != Admin.PropertyNames.MessageID
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctESBActionColumnValues(environment, propertyName);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the five names from GetPropertyListForRules before reading distinct values for
        /// that column.
        /// </summary>
        private static ValueList GetValueListForRules(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.PolicyName
                && propertyName != Admin.PropertyNames.PolicyVersion
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctRulesColumnValues(environment, propertyName);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the five names from GetPropertyListForAlarm, then reads values through the
        /// shared audit query.
        /// </summary>
        private static ValueList GetValueListForAlarm(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.ResourceName
                && propertyName != Admin.PropertyNames.ResourceType
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for alarm Query - " + propertyName);
            }

            // Alarm, Secure SQL Query, Artifacts Mapping, License and User Access Policy all read
            // from this one audit query, told apart only by the GovernanceAuditType argument. The
            // five data types above each call their own GovernanceDb method instead.
            var names = GovernanceDb.GetDistinctRenreTroAuditColumnValues(
                environment,
                propertyName,
                GovernanceAuditType.AlarmAuditing);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the four names used by GetPropertyListForSecureSQLQuery; ResourceName is the
        /// column behind the SecureSQLQueryName alias.
        /// </summary>
        private static ValueList GetValueListForSecureSQLQuery(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.ResourceName
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for secure sql Query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctRenreTroAuditColumnValues(
                environment,
                propertyName,
                GovernanceAuditType.SecureSQLQueryAuditing);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the seven names used by GetPropertyListForArtifactsMapping, including both
        /// generic resource names behind the Mapped aliases.
        /// </summary>
        private static ValueList GetValueListForArtifactsMapping(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.ResourceName
                && propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp
                && propertyName != Admin.PropertyNames.ArtifactName
                && propertyName != Admin.PropertyNames.ArtifactType
                && propertyName != Admin.PropertyNames.ResourceType)
            {
                throw new Exception("Unknown property name supplied for artifacts mapping query - " + propertyName);
            }

            var names = GovernanceDb.GetDistinctRenreTroAuditColumnValues(
                environment,
                propertyName,
                GovernanceAuditType.ArtifactsMappingAuditing);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts Operation, ResourceType, UserName and Timestamp; ResourceType is the column
        /// shown under the LicenseType alias.
        /// </summary>
        private static ValueList GetValueListForLicense(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.ResourceType
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for license auditing- " + propertyName);
            }

            var names = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.LicenseAuditing);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Accepts the five names used by GetPropertyListForUserAccessPolicy, then reads them from
        /// the audit data tagged with the UAP audit type.
        /// </summary>
        private static ValueList GetValueListForUserAccessPolicy(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != Admin.PropertyNames.Operation
                && propertyName != Admin.PropertyNames.ResourceType
                && propertyName != Admin.PropertyNames.ResourceName
                && propertyName != Admin.PropertyNames.UserName
                && propertyName != Admin.PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for UAP auditing- " + propertyName);
            }

            var names = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.UAPAuditing);
            var valueList = new ValueList();
            valueList.AddRange(names);
            valueList.Sort();
            return valueList;
        }
    }
}
