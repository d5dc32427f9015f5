/*
 * Builds the metadata behind governance audit searches: for each GovernanceDataType it gives the
 * filterable properties (name, display alias, data type, whether a pick-list applies) and, for one
 * chosen property, the sorted distinct values stored for it. Callers use two internal dispatchers,
 * GetPropertyListForQuery and GetValueListForProperty, which switch on the data type and hand off
 * to private static helpers. Property lists come from fixed definitions and need no environment.
 * Value lists first check the property name against a per-type allow-list, then read distinct
 * values through GovernanceDb using the environment held since construction. The server list is
 * also trimmed by the caller's user access policy, and the tracking-manager list drops empty and
 * "None" entries.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Admin;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    /// <summary>
    /// Has no access modifier, so as a top-level class it is internal to this assembly. Its only
    /// instance state is the environment captured by the constructor.
    /// </summary>
    class GovernanceManagement
    {

        /// <summary>
        /// Passed to every GovernanceDb and IdentityHelper call made by the value-list helpers.
        /// Because the constructor rejects null, this field is never null for a constructed
        /// instance.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environment;

        /// <summary>
        /// The environment must be supplied up front because GetValueListForProperty passes it on
        /// for every data type. GetPropertyListForQuery works without it.
        /// </summary>
        public GovernanceManagement(BizTalkEnvironmentSetting environment)
        {
            // Throws a plain Exception rather than ArgumentNullException, so callers catching by
            // exception type must catch the general Exception. The throw happens before the field
            // is assigned.
            if (environment == null) throw new Exception("BizTalk Environment Setting cannot be null");
            this.environment = environment;
        }

        /// <summary>
        /// Returns the filterable properties for a data type by delegating to one static builder
        /// per case. Only eleven types are handled here. TrackingManager, LogicApps and any other
        /// value, including an undefined enum value cast from an integer, reach the throw after the
        /// switch. GetValueListForProperty does accept those two types, so a caller can get values
        /// for them but not a property list.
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
            }

            // Reached only when no case matched, because every case returns. The argument passed
            // is just the parameter name, with no message.
            throw new ArgumentOutOfRangeException("queryType");
        }

        /// <summary>
        /// Returns the sorted distinct values for one property of one data type. It is the only
        /// path where the stored environment is used, and it handles thirteen types, two more than
        /// GetPropertyListForQuery. Each helper validates propertyName on its own and throws when
        /// the name is not in that helper's allow-list, so an unknown name never reaches the
        /// database.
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
                case GovernanceDataType.TrackingManager:
                    return GetValueListForTrackingManager(environment,propertyName);
                case GovernanceDataType.LogicApps:
                    return GetValueListForLogicApps(environment, propertyName);
            }

            // As above, this runs only for a data type with no case. A valid type paired with a
            // bad property name fails inside the helper instead.
            throw new ArgumentOutOfRangeException("queryType");
        }

        /// <summary>
        /// Every property-list builder follows the same pattern. Entries are created with the Add
        /// helpers, ordered by alias with LINQ OrderBy, materialised with ToList, and copied into a
        /// fresh PropertyInfoList. The copy is needed because OrderBy yields a plain sequence, not
        /// the PropertyInfoList type this method returns.
        /// </summary>
        private static PropertyInfoList GetPropertyListForServiceInstance()
        {
            // Declaration order does not matter, because OrderBy sorts by alias. OrderBy is
            // stable, so any entries with equal aliases keep their listed order. String properties
            // here are marked as lists. The timestamp, created through AddDateTimeProperty, leaves
            // isList at its default.
            var propertyNames = (new PropertyInfoList
                {
                    AddStringProperty(PropertyNames.Application, PropertyAliases.Application, true),
                    AddStringProperty(PropertyNames.ServiceName, PropertyAliases.ServiceName, true),
                    AddStringProperty(PropertyNames.ServiceClass, PropertyAliases.ServiceClass, true),
                    AddStringProperty(PropertyNames.ServiceStatus, PropertyAliases.ServiceStatus, true),
                    AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                    AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                    AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            // A new list is filled because the ordered result is a List of PropertyInfo rather
            // than a PropertyInfoList.
            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Host-instance properties. The string set here (host name, server name, operation, user
        /// name, timestamp) matches the allow-list in GetValueListForHostInstance.
        /// </summary>
        private static PropertyInfoList GetPropertyListForHostInstance()
        {
            var propertyNames = (new PropertyInfoList
                {
                    AddStringProperty(PropertyNames.HostName, PropertyAliases.HostName, true),
                    AddStringProperty(PropertyNames.ServerName, PropertyAliases.ServerName, true),
                    AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                    AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                    AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Server properties. The same seven names are accepted by GetValueListForServer, which
        /// also filters values by access policy.
        /// </summary>
        private static PropertyInfoList GetPropertyListForServer()
        {
            var propertyNames = (new PropertyInfoList
            {
                    AddStringProperty(PropertyNames.ServiceType, PropertyAliases.ServiceType, true),
                    AddStringProperty(PropertyNames.ServiceName, PropertyAliases.ServiceName, true),
                    AddStringProperty(PropertyNames.ServerName, PropertyAliases.ServerName, true),
                    AddStringProperty(PropertyNames.ServerType, PropertyAliases.ServerType, true),
                    AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                    AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                    AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Application-artifact properties. They match the six names accepted by
        /// GetValueListForApplicationArtifact.
        /// </summary>
        private static PropertyInfoList GetPropertyListForApplicationArtifact()
        {
            var propertyNames = (new PropertyInfoList
                {
                    AddStringProperty(PropertyNames.Application, PropertyAliases.Application, true),
                    AddStringProperty(PropertyNames.ArtifactType, PropertyAliases.ArtifactType, true),
                    AddStringProperty(PropertyNames.ArtifactName, PropertyAliases.ArtifactName, true),
                    AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                    AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                    AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// ESB properties. MessageID is the one string property in this file created with isList
        /// false. The date entry uses PropertyNames.AuditDate as its name with the shared Timestamp
        /// alias. GetValueListForESB's allow-list contains Timestamp, not AuditDate.
        /// </summary>
        private static PropertyInfoList GetPropertyListForESBAction()
        {
            var propertyNames = (new PropertyInfoList
                {
                    AddStringProperty(PropertyNames.ESBAction, PropertyAliases.ESBAction, true),
                    AddStringProperty(PropertyNames.MessageID, PropertyAliases.MessageID, false),
                    AddStringProperty(PropertyNames.ESBUserName, PropertyAliases.ESBUserName, true),
                    AddDateTimeProperty(PropertyNames.AuditDate, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Rules-policy properties: policy name and version plus the shared operation, user and
        /// timestamp columns. They match GetValueListForRules.
        /// </summary>
        private static PropertyInfoList GetPropertyListForRules()
        {
            var propertyNames = (new PropertyInfoList
                {
                    AddStringProperty(PropertyNames.PolicyName, PropertyAliases.PolicyName, true),                    
                    AddStringProperty(PropertyNames.PolicyVersion, PropertyAliases.PolicyVersion, true),                    
                    AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                    AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                    AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
                }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Alarm properties, read from the general audit data filtered by GovernanceAuditType.Alarm
        /// in the matching value-list helper.
        /// </summary>
        private static PropertyInfoList GetPropertyListForAlarm()
        {
            var propertyNames = (new PropertyInfoList
            {
                AddStringProperty(PropertyNames.ResourceName, PropertyAliases.ResourceName, true),
                AddStringProperty(PropertyNames.ResourceType, PropertyAliases.ResourceType, true),
                AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
            }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Defines a single resource property under a query-specific alias. The underlying name is
        /// still PropertyNames.ResourceName, which is what GetValueListForSecureSQLQuery accepts.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSecureSQLQuery()
        {
            var propertyNames = (new PropertyInfoList
            {
                AddStringProperty(PropertyNames.ResourceName, PropertyAliases.SecureSQLQueryName, true),
                AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
            }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// Each mapped entry reuses a generic property name (ArtifactName, ArtifactType,
        /// ResourceType, ResourceName) under its own alias. Sorting by alias therefore decides
        /// display order, and the name decides the column queried through
        /// GetValueListForArtifactsMapping.
        /// </summary>
        private static PropertyInfoList GetPropertyListForArtifactsMapping()
        {
            var propertyNames = (new PropertyInfoList
            {
                AddStringProperty(PropertyNames.ArtifactName, PropertyAliases.MappedArtifactName, true),
                AddStringProperty(PropertyNames.ArtifactType, PropertyAliases.MappedArtifactType, true),
                AddStringProperty(PropertyNames.ResourceType, PropertyAliases.MappedResourceName, true),
                AddStringProperty(PropertyNames.ResourceName, PropertyAliases.MappedAlarmName, true),
                AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
            }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;

        }

        /// <summary>
        /// License auditing exposes the resource type under a license-specific alias, plus
        /// operation, user and timestamp. The same four names are accepted by
        /// GetValueListForLicense.
        /// </summary>
        private static PropertyInfoList GetPropertyListForLicense()
        {
            var propertyNames = (new PropertyInfoList
            {
                AddStringProperty(PropertyNames.ResourceType, PropertyAliases.LicenseType, true),
                AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),
            }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }

        /// <summary>
        /// User-access-policy auditing exposes resource type and resource name under
        /// policy-specific aliases. These match the five names GetValueListForUserAccessPolicy
        /// accepts.
        /// </summary>
        private static PropertyInfoList GetPropertyListForUserAccessPolicy()
        {
            var propertyNames = (new PropertyInfoList
            {
                AddStringProperty(PropertyNames.ResourceType, PropertyAliases.UserAccessPolicyType, true),
                AddStringProperty(PropertyNames.Operation, PropertyAliases.Operation, true),
                AddStringProperty(PropertyNames.UserName, PropertyAliases.UserName, true),
                AddStringProperty(PropertyNames.ResourceName, PropertyAliases.UserAccessPolicyResourceName, true),
                AddDateTimeProperty(PropertyNames.Timestamp, PropertyAliases.Timestamp),

            }.OrderBy(o => o.alias)).ToList();

            var result = new PropertyInfoList();
            result.AddRange(propertyNames);

            return result;
        }


        /// <summary>
        /// Despite its name it adds nothing; it only returns a new PropertyInfo. The caller's
        /// collection initializer does the adding. The isList flag is passed straight through and
        /// is true for every string property in this file except MessageID.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList)
        {
            return new PropertyInfo
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.String,
                isList = isList
            };
        }

        /// <summary>
        /// Creates a DateTime-typed entry. It takes no list flag, so isList keeps whatever default
        /// the PropertyInfo type gives it.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            return new PropertyInfo
                {
                    name = name,
                    alias = displayName,
                    dataType = PropertyDataType.DateTime
                };
        }

        /// <summary>
        /// Creates an Integer-typed entry with the same shape as the DateTime helper. None of the
        /// property lists in this file calls it.
        /// </summary>
        private static PropertyInfo AddIntProperty(string name, string displayName)
        {
            return new PropertyInfo
                {
                    name = name,
                    alias = displayName,
                    dataType = PropertyDataType.Integer
                };
        }

        /// <summary>
        /// Creates a Boolean-typed entry in the same way. None of the property lists in this file
        /// calls it.
        /// </summary>
        private static PropertyInfo AddBooleanProperty(string name, string displayName)
        {
            return new PropertyInfo
                {
                    name = name,
                    alias = displayName,
                    dataType = PropertyDataType.Boolean
                };
        }

        /// <summary>
        /// Every value-list helper follows the same pattern: it checks the property name, fetches
        /// distinct column values from GovernanceDb for this data type and environment, copies them
        /// into a ValueList and sorts it. For example, a request for Operation runs the distinct
        /// query on that column and returns the values in ascending order.
        /// </summary>
        private static ValueList GetValueListForServiceInstance(BizTalkEnvironmentSetting environment, string propertyName)
        {
            // The allow-list check runs before any database call, so a name outside these seven
            // throws at once. Comparison uses string equality, so it is case-sensitive.
            if (propertyName != PropertyNames.Application && 
                 propertyName != PropertyNames.ServiceName && 
                 propertyName != PropertyNames.ServiceClass && 
                 propertyName != PropertyNames.ServiceStatus && 
                 propertyName != PropertyNames.Operation && 
                 propertyName != PropertyNames.UserName && 
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            // The property name is handed on as the column to read. The check above limits it to
            // the listed PropertyNames values.
            var values = GovernanceDb.GetDistinctServiceInstanceColumnValues(environment, propertyName);

            var valueList = new ValueList();
            valueList.AddRange(values);
            // The values are sorted here rather than relying on database order, so every pick-list
            // reaches the caller in ascending order.
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Same flow as the service-instance helper, but limited to five host-instance names and
        /// the host-instance distinct query. The exception text is shared with the other helpers.
        /// </summary>
        private static ValueList GetValueListForHostInstance(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.HostName &&
                 propertyName != PropertyNames.ServerName &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctHostInstanceColumnValues(environment, propertyName);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Serves server values, then removes service categories the current user is not allowed to
        /// manage. The policy is looked up through IdentityHelper using the environment.
        /// </summary>
        private static ValueList GetValueListForServer(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.ServiceName &&
                 propertyName != PropertyNames.ServiceType &&
                 propertyName != PropertyNames.ServerName &&
                 propertyName != PropertyNames.ServerType &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctServerColumnValues(environment, propertyName);

            // If the policy denies BizTalk NT service management, the "BizTalk" entry is removed
            // before sorting. The policy lookup is called separately for each check.
            if (!IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices)
            {
                // Removal matches the exact string "BizTalk". If the list has no such entry,
                // nothing changes.
                values.Remove("BizTalk");
            }
            if (!IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices)
            {
                // The SQL check is independent of the BizTalk one. A user denied both sees neither
                // "BizTalk" nor "SQL", and a user allowed both sees the full distinct list.
                values.Remove("SQL");
            }

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Application-artifact values, with six accepted names and their own distinct query. There
        /// is no access-policy filtering here.
        /// </summary>
        private static ValueList GetValueListForApplicationArtifact(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.Application &&
                 propertyName != PropertyNames.ArtifactName &&
                 propertyName != PropertyNames.ArtifactType &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctApplicationArtifactColumnValues(environment, propertyName);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// ESB values. The four accepted names include MessageID and ESBUserName, which only this
        /// data type uses.
        /// </summary>
        private static ValueList GetValueListForESB(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.ESBAction &&
                 propertyName != PropertyNames.ESBUserName &&
                 propertyName != PropertyNames.MessageID &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctESBActionColumnValues(environment, propertyName);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Rules-policy values for the five names defined in GetPropertyListForRules.
        /// </summary>
        private static ValueList GetValueListForRules(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.PolicyName &&
                 propertyName != PropertyNames.PolicyVersion &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for Service Instance Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctRulesColumnValues(environment, propertyName);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// From here on, several audit types share one distinct query,
        /// GetDistinctRenreTroAuditColumnValues. The GovernanceAuditType argument chooses which
        /// audit records the values come from.
        /// </summary>
        private static ValueList GetValueListForAlarm(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.ResourceName &&
                 propertyName != PropertyNames.ResourceType &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for alarm Query - " + propertyName);
            }

            // Alarm is passed as the audit type, so only values recorded for alarms are returned.
            var values = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.Alarm);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Secure SQL query auditing accepts the generic ResourceName plus the shared columns. The
        /// alias shown to users comes from the property-list builder.
        /// </summary>
        private static ValueList GetValueListForSecureSQLQuery(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.ResourceName &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp)
            {
                throw new Exception("Unknown property name supplied for secure sql Query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.SecureSQLQuery);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Accepts seven names, including both ResourceType and ResourceName. In the property list
        /// these two carry mapping-specific aliases.
        /// </summary>
        private static ValueList GetValueListForArtifactsMapping(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.ResourceName &&
                 propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp &&
                 propertyName != PropertyNames.ArtifactName &&
                 propertyName != PropertyNames.ArtifactType &&
                 propertyName != PropertyNames.ResourceType
                )
            {
                throw new Exception("Unknown property name supplied for artifacts mapping query - " + propertyName);
            }

            var values = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.ArtifactsMapping);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// License values come from the shared audit query with GovernanceAuditType.License.
        /// ResourceType is the column that the property list labels as the license type.
        /// </summary>
        private static ValueList GetValueListForLicense(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.ResourceType &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp
                )
            {
                throw new Exception("Unknown property name supplied for license auditing- " + propertyName);
            }

            var values = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.License);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// User-access-policy values come from the shared audit query with
        /// GovernanceAuditType.UserAccessPolicy, and five names are accepted.
        /// </summary>
        private static ValueList GetValueListForUserAccessPolicy(BizTalkEnvironmentSetting environment, string propertyName)
        {
            if (propertyName != PropertyNames.Operation &&
                 propertyName != PropertyNames.ResourceType &&
                 propertyName != PropertyNames.ResourceName &&
                 propertyName != PropertyNames.UserName &&
                 propertyName != PropertyNames.Timestamp
                )
            {
                throw new Exception("Unknown property name supplied for UAP auditing- " + propertyName);
            }

            var values = GovernanceDb.GetDistinctRenreTroAuditColumnValues(environment, propertyName, GovernanceAuditType.UserAccessPolicy);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Tracking-manager values have no property-list counterpart. The allow-list includes
        /// AuditCategory, Name and TrackingEvent but not Timestamp. Unlike most helpers it throws
        /// ArgumentException for a bad name.
        /// </summary>
        private static ValueList GetValueListForTrackingManager(BizTalkEnvironmentSetting environment, string propertyName)
        {
            // Membership is tested with LINQ Contains over an inline array, which has the same
            // effect as the chained inequality checks used in the other helpers.
            if (!(new[]
            {
                PropertyNames.ArtifactName,
                PropertyNames.ArtifactType,
                PropertyNames.AuditCategory,
                PropertyNames.Name,
                PropertyNames.TrackingEvent,
                PropertyNames.Operation,
                PropertyNames.UserName
            }).Contains(propertyName))
            {
                throw new ArgumentException("Unknown property name supplied for Tracking Manager auditing- " + propertyName);
            }

            // Unlike the other helpers, the result is then cleaned in place before it is copied
            // into the ValueList.
            var values = GovernanceDb.GetDistinctTrackingManagerValues(environment, propertyName);
            // The loop runs over a ToList copy, so removing items from values does not disturb the
            // enumeration.
            foreach (var value in values.ToList())
            {
                // Drops null, empty and "None" entries in any letter case. For example, a result
                // of "A", "", "none" and "B" leaves "A" and "B".
                if (string.IsNullOrEmpty(value) || value.Equals("None",StringComparison.OrdinalIgnoreCase))
                {
                    // IndexOf finds the first matching entry. With duplicates, each loop pass over
                    // a copy of that value removes one occurrence, so all of them go.
                    var index = values.IndexOf(value);
                    values.RemoveAt(index);
                }
            }

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

        /// <summary>
        /// Logic Apps values. The six accepted names cover logic app name, resource group,
        /// subscription and the shared user, timestamp and operation columns.
        /// </summary>
        private static ValueList GetValueListForLogicApps(BizTalkEnvironmentSetting environment, string propertyName)
        {
            // Uses the same inline-array Contains check as the tracking-manager helper but throws
            // a plain Exception.
            if (!(new[]
            {
                PropertyNames.LogicAppName,
                PropertyNames.ResourceGroup,
                PropertyNames.Subscription,
                PropertyNames.UserName,
                PropertyNames.Timestamp,
                PropertyNames.Operation
            }).Contains(propertyName))
            {
                throw new Exception("Unknown property name supplied for LogicApps auditing- " + propertyName);
            }

            // Uses a dedicated Logic Apps distinct query. It is also passed
            // GovernanceAuditType.UserAccessPolicy as its audit-type argument.
            var values = GovernanceDb.GetDistinctLogicAppsColumnValues(environment, propertyName, GovernanceAuditType.UserAccessPolicy);

            var valueList = new ValueList();
            valueList.AddRange(values);
            valueList.Sort();

            return valueList;
        }

    }
}
