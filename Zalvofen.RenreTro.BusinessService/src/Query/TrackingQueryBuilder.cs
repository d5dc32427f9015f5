/*
 * Describes what a user can query in tracking data: two query kinds, the properties each kind
 * exposes, and the values a property may take. A caller first gets the query definitions, then
 * asks for one query type's property list, then for the allowed values of a chosen property.
 * Property lists are fixed and built from name and alias constants. Value lists are either fixed
 * strings sorted in memory or are fetched through one TrackingDataQueries instance, which is
 * created per builder from the environment setting; host names instead come from a
 * BizTalkGroupSettings built on each request.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    class TrackingQueryBuilder
    {
        /// <summary>
        /// Kept for the builder's lifetime so helpers built on demand, such as the group settings
        /// used for host names, use the same environment as the query helper.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        private readonly TrackingDataQueries trackingDataQueries;

        internal TrackingQueryBuilder(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
            // Created once here, so every database-backed value list and the schema field lookup
            // go through one helper bound to the same setting.
            trackingDataQueries = new TrackingDataQueries(this.setting);
        }

        /// <summary>
        /// Builds a new two-entry list on each call; queryAlias is the display label, and queryType
        /// is the value that GetPropertyListForQuery and GetValueListForProperty branch on.
        /// </summary>
        internal TrackingQueryDefinitionList GetTrackingQueryDefinitionCollection()
        {
            return new TrackingQueryDefinitionList
            {
                new TrackingQueryDefinition { queryAlias = "Tracked Service Instances", queryType = TrackingQueryType.TrackedServiceInstances },
                new TrackingQueryDefinition { queryAlias = "Tracked Message Events", queryType = TrackingQueryType.TrackedMessageEvents }
            };
        }

        internal PropertyInfoList GetPropertyListForQuery(TrackingQueryType queryType)
        {
            // An enum value outside the two handled members, such as a cast integer, reaches
            // default and raises a plain Exception, whereas GetValueListForProperty raises
            // NotImplementedException for the same case.
            switch (queryType)
            {
                case TrackingQueryType.TrackedServiceInstances:
                    return GetPropertyListForTrackedServiceInstances();

                case TrackingQueryType.TrackedMessageEvents:
                    return GetPropertyListForTrackedMessageEvents();

                default:
                    throw new Exception("Unknown Tracking Query Type");
            }
        }

        /// <summary>
        /// Matches propertyName against the alias constants with string ==, which is ordinal and
        /// case-sensitive. Callers must therefore pass the alias exactly as it appears in the
        /// property lists, not the name. Each branch returns on its first match. A name that
        /// matches nothing throws NotImplementedException, and so does a query type other than the
        /// two handled.
        /// </summary>
        internal ValueList GetValueListForProperty(TrackingQueryType queryType, String propertyName)
        {
            if (queryType == TrackingQueryType.TrackedServiceInstances)
            {
                if (propertyName == TrackingServiceInstPropertyAlias.State)
                    return StateValueList();
                if (propertyName == TrackingServiceInstPropertyAlias.AssemblyName)
                    return AssemblyNameValueList();
                if (propertyName == TrackingServiceInstPropertyAlias.AssemblyVersion)
                    return AssemblyVersionValueList();
                if (propertyName == TrackingServiceInstPropertyAlias.ServiceClass)
                    return ServiceClassValueList();
                if (propertyName == TrackingServiceInstPropertyAlias.ServiceName)
                    return ServiceNameValueList();
                if (propertyName == TrackingServiceInstPropertyAlias.HostName)
                {
                    // A new group settings object is made for each request, and host names are
                    // projected from GetBizTalkHosts in whatever order that call returns them,
                    // without the sorting applied to the fixed lists.
                    var bizTalkGroupSettings = new BizTalkGroupSettings(setting);
                    ValueList valueList = new ValueList();
                    valueList.AddRange(bizTalkGroupSettings.GetBizTalkHosts().Select(item => item.name));
                    return valueList;
                }
                throw new NotImplementedException("Property Name unknown" + propertyName);
            }
            else if (queryType == TrackingQueryType.TrackedMessageEvents)
            {
                if (propertyName == TrackingMessageEventPropertyAlias.EventType)
                    return EventTypesValueList();
                if (propertyName == TrackingMessageEventPropertyAlias.PartyName)
                    return PartyNamesValueList();
                if (propertyName == TrackingMessageEventPropertyAlias.PortName)
                {
                    var bizTalkMgmtDb = new BizTalkMgmtDb(setting);
                    var appList = IdentityHelper.GetUserAccessPolicy(setting).applicationList;

                    return PortNamesValueList();
                }
                if (propertyName == TrackingMessageEventPropertyAlias.SchemaName)
                    return SchemaNamesValueList();
                throw new NotImplementedException("Property Name unknown" + propertyName);
            }
            throw new NotImplementedException("Query Type unknown.");
        }

        /// <summary>
        /// Passes the schema name straight to the query helper; the result has the same
        /// PropertyInfoList type as the fixed property lists.
        /// </summary>
        internal PropertyInfoList GetSchemaPromotedPropertyList(string schemaName)
        {
            return trackingDataQueries.GetMessageFieldNamesBySchemaName(schemaName);
        }

        #region Properties

        /// <summary>
        /// Eleven properties in display order. Host name, service class and state come from helpers
        /// that set isList true. Assembly name, version, service name, error code, error
        /// description and instance ID go through AddStringProperty with isList false. Start and
        /// end time are DateTime.
        /// </summary>
        private static PropertyInfoList GetPropertyListForTrackedServiceInstances()
        {
            return new PropertyInfoList
            {
                AddStringProperty(TrackingServiceInstPropertyName.AssemblyName, TrackingServiceInstPropertyAlias.AssemblyName, false),
                AddStringProperty(TrackingServiceInstPropertyName.AssemblyVersion, TrackingServiceInstPropertyAlias.AssemblyVersion, false),
                AddHostNameProperty(),
                AddServiceClassProperty(),
                AddStringProperty(TrackingServiceInstPropertyName.ServiceName, TrackingServiceInstPropertyAlias.ServiceName, false),
                AddStateProperty(),
                AddStringProperty(TrackingServiceInstPropertyName.ErrorCode, TrackingServiceInstPropertyAlias.ErrorCode, false),
                AddStringProperty(TrackingServiceInstPropertyName.ErrorDescription, TrackingServiceInstPropertyAlias.ErrorDescription, false),
                AddStringProperty(TrackingServiceInstPropertyName.ServiceInstanceID, TrackingServiceInstPropertyAlias.ServiceInstanceID, false),
                AddDateTimeProperty(TrackingServiceInstPropertyName.StartTime, TrackingServiceInstPropertyAlias.StartTime),
                AddDateTimeProperty(TrackingServiceInstPropertyName.EndTime, TrackingServiceInstPropertyAlias.EndTime)
        };
        }

        /// <summary>
        /// Seven properties. Event type, party, port and schema names come from helpers that set
        /// isList true. Service instance ID and URI are strings with isList false, and creation
        /// time is the only DateTime.
        /// </summary>
        private static PropertyInfoList GetPropertyListForTrackedMessageEvents()
        {
            return new PropertyInfoList
            {
                AddDateTimeProperty(TrackingMessageEventPropertyName.CreationTime, TrackingMessageEventPropertyAlias.CreationTime),
                AddEventTypeProperty(),
                AddPartyNameProperty(),
                AddPortNameProperty(),
                AddSchemaNameProperty(),
                AddStringProperty(TrackingMessageEventPropertyName.ServiceInstanceID, TrackingMessageEventPropertyAlias.ServiceInstanceID, false),
                AddStringProperty(TrackingMessageEventPropertyName.URI, TrackingMessageEventPropertyAlias.URI, false)
            };
        }

        /// <summary>
        /// Each helper from here to AddSchemaNameProperty fixes one name and alias pair with String
        /// type and isList true. Every pair is one for which GetValueListForProperty can supply
        /// values.
        /// </summary>
        private static PropertyInfo AddAssemblyNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.AssemblyName,
                alias = TrackingServiceInstPropertyAlias.AssemblyName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddAssemblyVersionProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.AssemblyVersion,
                alias = TrackingServiceInstPropertyAlias.AssemblyVersion,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddHostNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.HostName,
                alias = TrackingServiceInstPropertyAlias.HostName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddServiceClassProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.ServiceClass,
                alias = TrackingServiceInstPropertyAlias.ServiceClass,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddServiceNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.ServiceName,
                alias = TrackingServiceInstPropertyAlias.ServiceName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddStateProperty()
        {
            return new PropertyInfo
            {
                name = TrackingServiceInstPropertyName.State,
                alias = TrackingServiceInstPropertyAlias.State,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddEventTypeProperty()
        {
            return new PropertyInfo
            {
                name = TrackingMessageEventPropertyName.EventType,
                alias = TrackingMessageEventPropertyAlias.EventType,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddPartyNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingMessageEventPropertyName.PartyName,
                alias = TrackingMessageEventPropertyAlias.PartyName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddPortNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingMessageEventPropertyName.PortName,
                alias = TrackingMessageEventPropertyAlias.PortName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        private static PropertyInfo AddSchemaNameProperty()
        {
            return new PropertyInfo
            {
                name = TrackingMessageEventPropertyName.SchemaName,
                alias = TrackingMessageEventPropertyAlias.SchemaName,
                dataType = PropertyDataType.String,
                isList = true
            };
        }

        /// <summary>
        /// General string builder used for both free-text and list properties. displayName becomes
        /// alias, which is the key GetValueListForProperty matches on.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, Boolean isList)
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
        /// isList is not set here, so date and time properties keep whatever default PropertyInfo
        /// gives that field.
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
        /// Integer counterpart of AddDateTimeProperty, which likewise leaves isList at its default.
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

        #endregion Properties

        #region Valuelists

        /// <summary>
        /// Fixed instance states are sorted in place before return. With ordinary string ordering,
        /// the order is Completed, Started, Terminated.
        /// </summary>
        private static ValueList StateValueList()
        {
            ValueList valueList = new ValueList() { "Completed", "Terminated", "Started" };
            valueList.Sort();
            return valueList;
        }

        private ValueList AssemblyNameValueList()
        {
            // The bracketed field path is passed unchanged to the query helper, which returns the
            // values for that field; the version and name lists below use the same call with other
            // paths.
            return trackingDataQueries.GetTrackedServceInstanceValueList("[Service/AssemblyName]");
        }

        private ValueList AssemblyVersionValueList()
        {
            return trackingDataQueries.GetTrackedServceInstanceValueList("[Service/AssemblyVersion]");
        }

        private ValueList ServiceNameValueList()
        {
            return trackingDataQueries.GetTrackedServceInstanceValueList("[Service/Name]");
        }

        /// <summary>
        /// Sorted the same way as the states. Here the literal order already matches the sorted
        /// one, so the result is Messaging (All) then Orchestration.
        /// </summary>
        private ValueList ServiceClassValueList()
        {
            ValueList valueList = new ValueList() { "Messaging (All)", "Orchestration" };
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// The message-event value lists from here on come wholly from the query helper, with no
        /// sorting or filtering done in this class.
        /// </summary>
        private ValueList EventTypesValueList()
        {
            return trackingDataQueries.GetEventTypeValueList();
        }

        private ValueList SchemaNamesValueList()
        {
            return trackingDataQueries.GetSchemaNameValueList();
        }

        private ValueList PortNamesValueList()
        {
            return trackingDataQueries.GetPortNameValueList();
        }

        private ValueList PartyNamesValueList()
        {
            return trackingDataQueries.GetPartyNameValueList();
        }

        #endregion Valuelists
    }
}
