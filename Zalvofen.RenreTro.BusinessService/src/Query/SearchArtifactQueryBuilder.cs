/*
 * Describes the artifact searches a caller can run, the filter properties each search offers, and
 * the candidate values for each filter. A caller first takes the nine definitions from
 * GetSearchArtifactQueryDefinitionCollection and picks a SearchArtifactQueryType. It passes that
 * type to GetPropertyListForQuery to get the filter properties. It then passes the type and a
 * property alias to GetValueListForProperty. That method returns either a fixed list of constants
 * from SearchArtifactsHelper or names read through BizTalkMgmtDb or BizTalkGroupSettings, with
 * application names cut down to the caller's access policy. The only shared state is the
 * environment setting given to the constructor, and every call builds new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using PostSharp.Aspects;

namespace Zalvofen.RenreTro.BusinessService.Query
{
    internal class SearchArtifactQueryBuilder
    {
        #region Fields

        /// <summary>
        /// The environment setting is passed to every lookup that reads names from the environment.
        /// Property lists and fixed value lists never touch it.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        #endregion

        #region Constructor

        /// <summary>
        /// The setting is stored as given, without any check. It is first used when
        /// GetValueListForProperty needs names from the management database, the group settings or
        /// the identity helper.
        /// </summary>
        internal SearchArtifactQueryBuilder(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        #endregion

        #region Query Definition

        /// <summary>
        /// Builds a new list on each call, so a caller may change the result without affecting
        /// later calls. Each entry pairs display text with a SearchArtifactQueryType. The type is
        /// the value a caller passes back to GetPropertyListForQuery and GetValueListForProperty.
        /// Entries keep the order written here: applications first, transforms last.
        /// </summary>
        internal SearchArtifactQueryDefinitionList GetSearchArtifactQueryDefinitionCollection()
        {
            SearchArtifactQueryDefinitionList definitionCollection = new SearchArtifactQueryDefinitionList
            {
                new SearchArtifactQueryDefinition
                {
                    // queryAlias is only the text shown for the search. Dispatch in the other
                    // methods depends only on queryType.
                    queryAlias = "Applications",
                    queryType = SearchArtifactQueryType.Application                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Orchestrations",
                    queryType = SearchArtifactQueryType.Orchestration                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Receive Ports",
                    queryType = SearchArtifactQueryType.ReceivePort                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Receive Locations",
                    queryType = SearchArtifactQueryType.ReceiveLocation                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Send Ports",
                    queryType = SearchArtifactQueryType.SendPort                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Send Port Groups",
                    queryType = SearchArtifactQueryType.SendPortGroup                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Schemas",
                    queryType = SearchArtifactQueryType.Schema                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Pipelines",
                    queryType = SearchArtifactQueryType.Pipeline                    
                },
                new SearchArtifactQueryDefinition
                {
                    queryAlias = "Transforms",
                    queryType = SearchArtifactQueryType.Transform                    
                }
            };

            return definitionCollection;
        }

        #endregion

        #region Property List

        /// <summary>
        /// Maps a query type to a new list of its filter properties by calling one of the private
        /// builders below. Every type except Application gets a non-null list, so callers must
        /// allow for null. For example, SendPort yields application name, status, host name and
        /// transport type, in that order.
        /// </summary>
        internal PropertyInfoList GetPropertyListForQuery(SearchArtifactQueryType queryType)
        {
            switch (queryType)
            {
                case SearchArtifactQueryType.Application:                    
                    // Application searches have no filter properties, and the result is null
                    // rather than an empty list.
                    return null;
                case SearchArtifactQueryType.Orchestration:
                    return GetPropertyListForOrchestrations();                    
                case SearchArtifactQueryType.ReceivePort:
                    return GetPropertyListForReceivePorts();                    
                case SearchArtifactQueryType.ReceiveLocation:
                    return GetPropertyListForReceiveLocations();                    
                case SearchArtifactQueryType.SendPort:
                    return GetPropertyListForSendPorts();                    
                case SearchArtifactQueryType.SendPortGroup:
                    return GetPropertyListForSendPortGroups();                    
                case SearchArtifactQueryType.Schema:
                    return GetPropertyListForSchemas();                    
                case SearchArtifactQueryType.Pipeline:
                    return GetPropertyListForPipelines();                    
                case SearchArtifactQueryType.Transform:
                    return GetPropertyListForTransforms();                    
                default:
                    // Reached by any enum value outside the nine handled cases, such as an integer
                    // cast to SearchArtifactQueryType.
                    throw new ArgumentOutOfRangeException("queryType","Unknown Search Artifact Query Type");                    
            }
        }

        /// <summary>
        /// First picks the branch for the query type, then compares propertyName with the
        /// SearchArtifactPropertyAlias constants using ordinal, case-sensitive string equality.
        /// Callers must therefore pass the alias of a PropertyInfo, not its name. For example,
        /// (SendPort, TransportType alias) goes to GetAdapterNames(setting), which returns a list
        /// built from the management database. A property with no branch throws, including the
        /// IsTwoWay property of receive ports.
        /// </summary>
        internal ValueList GetValueListForProperty(SearchArtifactQueryType queryType, string propertyName)
        {
            if (queryType == SearchArtifactQueryType.Orchestration)
            {
                // Orchestrations use their own status constants, separate from the send port and
                // receive location sets.
                if (propertyName == SearchArtifactPropertyAlias.Status)
                {
                    return OrchestrationStatusValueList();                    
                }
                if (propertyName == SearchArtifactPropertyAlias.HostName)
                {                    
                    return GetHostNames(setting);                    
                }
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                // An alias not matched in this branch, including null, ends here.
                throw new ArgumentOutOfRangeException("Property Name unknown for Orchestration Query" + propertyName);
            }
            // The send port status values come from the same helper list that send port groups
            // use.
            if (queryType == SearchArtifactQueryType.SendPort)
            {
                if (propertyName == SearchArtifactPropertyAlias.Status)
                {
                    return SendPortStatusValueList();                    
                }
                if (propertyName == SearchArtifactPropertyAlias.HostName)
                {                    
                    return GetHostNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.TransportType)
                {                    
                    return GetAdapterNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for Send Port Query" + propertyName);
            }
            // Only status and application name are matched for send port groups. Asking for a host
            // name or transport type throws.
            if (queryType == SearchArtifactQueryType.SendPortGroup)
            {
                if (propertyName == SearchArtifactPropertyAlias.Status)
                {                    
                    return SendPortStatusValueList();
                }
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for Send Port Group Query" + propertyName);
           }
            // There is no Status branch for receive ports, so a status alias throws here.
            if (queryType == SearchArtifactQueryType.ReceivePort)
            {
                if (propertyName == SearchArtifactPropertyAlias.HostName)
                {                    
                    return GetHostNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.TransportType)
                {                    
                    return GetAdapterNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for ReceivePort Query" + propertyName);
            }
            // Receive locations use the two Enabled/Disabled constants instead of the three-value
            // started/stopped/unenlisted set.
            if (queryType == SearchArtifactQueryType.ReceiveLocation)
            {
                if (propertyName == SearchArtifactPropertyAlias.Status)
                {                    
                    return ReceiveLocationStatusValueList();
                }
                if (propertyName == SearchArtifactPropertyAlias.HostName)
                {                    
                    return GetHostNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.TransportType)
                {
                    return GetAdapterNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for ReceiveLocation Query" + propertyName);
            }
            // For transforms, every alias except application name reads a separate name list from
            // the management database.
            if (queryType == SearchArtifactQueryType.Transform)
            {
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.SourceSchema)
                {                    
                    return GetTransformSourceSchemaNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.TargetSchema)
                {                    
                    return GetTransformTargetSchemaNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.AssemblyName)
                {                    
                    return GetTransformAssemblyNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for Transform Query" + propertyName);
            }
            // The pipeline type is a fixed two-value list. Assembly names are read from the
            // database.
            if (queryType == SearchArtifactQueryType.Pipeline)
            {
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.PipelineType)
                {                    
                    return PipelineTypesValueList();
                }
                if (propertyName == SearchArtifactPropertyAlias.AssemblyName)
                {                    
                    return GetPiplineAssemblyNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for Pipeline Query" + propertyName);
            }
            // The schema type is a fixed two-value list. Assembly names are read from the
            // database.
            if (queryType == SearchArtifactQueryType.Schema)
            {
                if (propertyName == SearchArtifactPropertyAlias.ApplicationName)
                {                    
                    return GetApplicationNames(setting);
                }
                if (propertyName == SearchArtifactPropertyAlias.SchemaType)
                {                    
                    return SchemaTypesValueList();
                }
                if (propertyName == SearchArtifactPropertyAlias.AssemblyName)
                {                    
                    return GetSchemaAssemblyNames(setting);
                }
                throw new ArgumentOutOfRangeException("Property Name unknown for Schema Query" + propertyName);
            }
            // Application searches end here, as does any type not matched above, because none of
            // them has a value list.
            throw new ArgumentOutOfRangeException("queryType","Unknown Search Query Type. Cannot retrieve Value List.");
        }

        #endregion

        #region Property List for each Query Type

        /// <summary>
        /// Every builder in this region creates a new list and new PropertyInfo objects, so
        /// returned lists share no instances. Orchestrations offer application name, status and
        /// host name, and GetValueListForProperty has a matching branch for each.
        /// </summary>
        private static PropertyInfoList GetPropertyListForOrchestrations()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddStatusProperty(),
                AddHostNameProperty()
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// Send ports offer the orchestration set plus transport type.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSendPorts()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddStatusProperty(),
                AddHostNameProperty(),
                AddTransportTypeProperty()
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// Send port groups offer just two filters, both backed by value lists.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSendPortGroups()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddStatusProperty()
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// Receive ports pair the application name list with a boolean IsTwoWay filter. That filter
        /// is built by AddBooleanProperty, so isList is not set and GetValueListForProperty has no
        /// values for it.
        /// </summary>
        private static PropertyInfoList GetPropertyListForReceivePorts()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddBooleanProperty(SearchArtifactPropertyName.IsTwoWay, SearchArtifactPropertyAlias.IsTwoWay)
            };

            return propertyInfoCollection;
        }        

        /// <summary>
        /// Receive locations offer the same four filters as send ports, but their status values
        /// differ.
        /// </summary>
        private static PropertyInfoList GetPropertyListForReceiveLocations()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddStatusProperty(),
                AddHostNameProperty(),
                AddTransportTypeProperty()                
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// AddSchemaProperty supplies the schema type filter, not a schema name.
        /// </summary>
        private static PropertyInfoList GetPropertyListForSchemas()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddSchemaProperty(),
                AddAssemblyNameProperty()
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// Transforms offer source and target schema names plus assembly name, and each has its own
        /// database lookup.
        /// </summary>
        private static PropertyInfoList GetPropertyListForTransforms()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddSourceSchemaProperty(),
                AddTargetSchemaProperty(),
                AddAssemblyNameProperty()
            };

            return propertyInfoCollection;
        }

        /// <summary>
        /// Pipelines offer pipeline type from a fixed list and assembly name from the database.
        /// </summary>
        private static PropertyInfoList GetPropertyListForPipelines()
        {
            PropertyInfoList propertyInfoCollection = new PropertyInfoList
            {
                AddApplicationNameProperty(),
                AddPipelineTypeProperty(),
                AddAssemblyNameProperty()
            };

            return propertyInfoCollection;
        }

        #endregion

        #region Property Info

        /// <summary>
        /// Every fixed builder in this region sets dataType to String and isList to true. For each
        /// query type whose list includes such a property, GetValueListForProperty has a branch
        /// that supplies its values.
        /// </summary>
        private static PropertyInfo AddStatusProperty()
        {
            PropertyInfo statusProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.Status,
                alias = SearchArtifactPropertyAlias.Status,
                dataType = PropertyDataType.String,
                isList = true
            };

            return statusProperty;
        }

        /// <summary>
        /// Application name appears in every non-null property list, so each query type except
        /// Application has an ApplicationName branch.
        /// </summary>
        private static PropertyInfo AddApplicationNameProperty()
        {
            PropertyInfo applicationNameProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.ApplicationName,
                alias = SearchArtifactPropertyAlias.ApplicationName,
                dataType = PropertyDataType.String,
                isList = true
            };

            return applicationNameProperty;
        }

        /// <summary>
        /// Host name is offered for orchestrations, send ports and receive locations. Its values
        /// come from BizTalkGroupSettings, not the management database.
        /// </summary>
        private static PropertyInfo AddHostNameProperty()
        {
            PropertyInfo hostNameProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.HostName,
                alias = SearchArtifactPropertyAlias.HostName,
                dataType = PropertyDataType.String,
                isList = true
            };

            return hostNameProperty;
        }

        /// <summary>
        /// Transport type is offered for send ports and receive locations, and its values are
        /// adapter names.
        /// </summary>
        private static PropertyInfo AddTransportTypeProperty()
        {
            PropertyInfo transportTypeProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.TransportType,
                alias = SearchArtifactPropertyAlias.TransportType,
                dataType = PropertyDataType.String,
                isList = true
            };

            return transportTypeProperty;
        }
        
        /// <summary>
        /// Used only in the transform property list, together with AddTargetSchemaProperty.
        /// </summary>
        private static PropertyInfo AddSourceSchemaProperty()
        {
            PropertyInfo sourceSchemaProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.SourceSchema,
                alias = SearchArtifactPropertyAlias.SourceSchema,
                dataType = PropertyDataType.String,
                isList = true
            };

            return sourceSchemaProperty;
        }

        private static PropertyInfo AddTargetSchemaProperty()
        {
            PropertyInfo targetSchemaProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.TargetSchema,
                alias = SearchArtifactPropertyAlias.TargetSchema,
                dataType = PropertyDataType.String,
                isList = true
            };

            return targetSchemaProperty;
        }

        /// <summary>
        /// Shared by the schema, transform and pipeline lists. GetValueListForProperty picks a
        /// different assembly lookup for each query type.
        /// </summary>
        private static PropertyInfo AddAssemblyNameProperty()
        {
            PropertyInfo assemblyNameProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.AssemblyName,
                alias = SearchArtifactPropertyAlias.AssemblyName,
                dataType = PropertyDataType.String,
                isList = true
            };

            return assemblyNameProperty;
        }

        private static PropertyInfo AddPipelineTypeProperty()
        {
            PropertyInfo pipelineTypeProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.PipelineType,
                alias = SearchArtifactPropertyAlias.PipelineType,
                dataType = PropertyDataType.String,
                isList = true
            };

            return pipelineTypeProperty;
        }

        /// <summary>
        /// Builds the SchemaType property, whose values are the fixed Property/Document pair.
        /// </summary>
        private static PropertyInfo AddSchemaProperty()
        {
            PropertyInfo schemaProperty = new PropertyInfo
            {
                name = SearchArtifactPropertyName.SchemaType,
                alias = SearchArtifactPropertyAlias.SchemaType,
                dataType = PropertyDataType.String,
                isList = true
            };

            return schemaProperty;
        }

        /// <summary>
        /// Lets the caller set the name, the alias and whether the property is a list. The other
        /// fields match the fixed string builders above.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList)
        {
            PropertyInfo stringProperty = new PropertyInfo
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.String,
                isList = isList
            };

            return stringProperty;
        }

        /// <summary>
        /// isList is left unset here, so it keeps whatever default PropertyInfo gives it.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            PropertyInfo dateTimeProperty = new PropertyInfo
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.DateTime
            };

            return dateTimeProperty;
        }

        /// <summary>
        /// As with the date-time builder, isList keeps the default from PropertyInfo.
        /// </summary>
        private static PropertyInfo AddIntProperty(string name, string displayName)
        {
            PropertyInfo intProperty = new PropertyInfo
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.Integer
            };

            return intProperty;
        }

        /// <summary>
        /// isList keeps the default from PropertyInfo. AddBooleanProperty is the builder the
        /// receive port list uses for IsTwoWay.
        /// </summary>
        private static PropertyInfo AddBooleanProperty(string name, string displayName)
        {
            PropertyInfo booleanProperty = new PropertyInfo
            {
                name = name,
                alias = displayName,
                dataType = PropertyDataType.Boolean
            };

            return booleanProperty;
        }

        #endregion

        #region ValueList

        /// <summary>
        /// Fixed constants from SearchArtifactsHelper. No database is read, so the result does not
        /// depend on the setting.
        /// </summary>
        private static ValueList OrchestrationStatusValueList()
        {
            ValueList valueList = new ValueList
            {
                SearchArtifactsHelper.OrchestrationStatusList.Started,
                SearchArtifactsHelper.OrchestrationStatusList.Stopped,
                SearchArtifactsHelper.OrchestrationStatusList.Unenlisted
            };

            return valueList;
        }

        /// <summary>
        /// Shared by the send port and send port group branches, so changing it affects both
        /// searches.
        /// </summary>
        private static ValueList SendPortStatusValueList()
        {
            ValueList valueList = new ValueList
            {
                SearchArtifactsHelper.SendPortStatusList.Started,
                SearchArtifactsHelper.SendPortStatusList.Stopped,
                SearchArtifactsHelper.SendPortStatusList.Unenlisted
            };

            return valueList;
        }

        /// <summary>
        /// Receive location status is limited to the two constants listed here.
        /// </summary>
        private static ValueList ReceiveLocationStatusValueList()
        {
            ValueList valueList = new ValueList
            {
                SearchArtifactsHelper.ReceiveLocationStatusList.Enabled,
                SearchArtifactsHelper.ReceiveLocationStatusList.Disabled
            };

            return valueList;
        }

        /// <summary>
        /// Pipeline types come from constants rather than from the database.
        /// </summary>
        private static ValueList PipelineTypesValueList()
        {
            ValueList valueList = new ValueList
            {
                SearchArtifactsHelper.PipelineTypesList.Receive,
                SearchArtifactsHelper.PipelineTypesList.Send
            };

            return valueList;
        }

        /// <summary>
        /// Schema types come from constants rather than from the database.
        /// </summary>
        private static ValueList SchemaTypesValueList()
        {
            ValueList valueList = new ValueList
            {
                SearchArtifactsHelper.SchemaTypesList.Property,
                SearchArtifactsHelper.SchemaTypesList.Document
            };

            return valueList;
        }
        
        /// <summary>
        /// Reads every application name, then returns either the full list or only the names the
        /// caller's access policy allows. The database order is kept in both cases. For example,
        /// database names [A, B, C] with policy names [C, A] return [A, C]. Policy names that the
        /// database did not return are dropped, and an empty policy gives an empty list.
        /// </summary>
        private static ValueList GetApplicationNames(BizTalkEnvironmentSetting setting)
        {
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> applicationList = mgmtDb.GetApplicationNames();
            List<string> filteredApplicationList = new List<string>();
            uapApplicationList uapApplications = new uapApplicationList();
            // The all-access check runs first, and the user access policy is fetched only when it
            // fails.
            var hasAllAppAccess = IdentityHelper.HasAllApplicationAccess(setting);
            if(!hasAllAppAccess)
            {
                uapApplications = IdentityHelper.GetUserAccessPolicy(setting).applicationList;
                // Keeps a database name only if uapApplicationList.Contains accepts it, so
                // matching follows that type's equality.
                filteredApplicationList.AddRange(applicationList.Where(uapApplications.Contains));
            }

            // On the all-access path the filtered list stays empty, and the unfiltered database
            // list is returned instead.
            List<string> returnList = hasAllAppAccess ? applicationList : filteredApplicationList;

            ValueList appNameList = new ValueList();
            appNameList.AddRange(returnList);

            return appNameList;
        }

        /// <summary>
        /// Projects each host from GetBizTalkHosts to its name. Names are kept in the order and
        /// number returned, so any duplicate names are not removed.
        /// </summary>
        private static ValueList GetHostNames(BizTalkEnvironmentSetting setting)
        {
            BizTalkGroupSettings groupSettings = new BizTalkGroupSettings(setting);

            ValueList hostNameList = new ValueList();
            hostNameList.AddRange(groupSettings.GetBizTalkHosts().Select(item => item.name));

            return hostNameList;
        }

        /// <summary>
        /// Adapter names are not checked against the user access policy, unlike application names.
        /// </summary>
        private static ValueList GetAdapterNames(BizTalkEnvironmentSetting setting)
        {            
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> transportTypeList = mgmtDb.GetAdapterNames();

            ValueList transportTypeNames = new ValueList();
            transportTypeNames.AddRange(transportTypeList);

            return transportTypeNames;
        }

        /// <summary>
        /// Each lookup creates a new BizTalkMgmtDb and keeps nothing, so every call asks the
        /// database again.
        /// </summary>
        private static ValueList GetTransformSourceSchemaNames(BizTalkEnvironmentSetting setting)
        {         
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> sourceSchemaNameList = mgmtDb.GetTransformSourceSchemaNames();

            ValueList sourceSchemaNames = new ValueList();
            sourceSchemaNames.AddRange(sourceSchemaNameList);

            return sourceSchemaNames;
        }

        /// <summary>
        /// Target schema names come from their own call, separate from source schema names, so the
        /// two lists can differ.
        /// </summary>
        private static ValueList GetTransformTargetSchemaNames(BizTalkEnvironmentSetting setting)
        {
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> targetSchemaNameList = mgmtDb.GetTransformTargetSchemaNames();

            ValueList targetSchemaNames = new ValueList();
            targetSchemaNames.AddRange(targetSchemaNameList);

            return targetSchemaNames;
        }

        /// <summary>
        /// Transform assembly names are kept separate from the pipeline and schema assembly lists.
        /// </summary>
        private static ValueList GetTransformAssemblyNames(BizTalkEnvironmentSetting setting)
        {            
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> transformAssemblyNameList = mgmtDb.GetTransformAssemblyNames();

            ValueList transformAssemblyNames = new ValueList();
            transformAssemblyNames.AddRange(transformAssemblyNameList);

            return transformAssemblyNames;
        }

        /// <summary>
        /// Serves only the pipeline branch's AssemblyName alias.
        /// </summary>
        private static ValueList GetPiplineAssemblyNames(BizTalkEnvironmentSetting setting)
        {            
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> pipelineAssemblyNameList = mgmtDb.GetPipelineAssemblyNames();

            ValueList pipelineAssemblyNames = new ValueList();
            pipelineAssemblyNames.AddRange(pipelineAssemblyNameList);

            return pipelineAssemblyNames;
        }

        /// <summary>
        /// Serves only the schema branch's AssemblyName alias.
        /// </summary>
        private static ValueList GetSchemaAssemblyNames(BizTalkEnvironmentSetting setting)
        {            
            BizTalkMgmtDb mgmtDb = new BizTalkMgmtDb(setting);
            List<string> schemaAssemblyNameList = mgmtDb.GetSchemaAssemblyNames();

            ValueList schemaAssemblyNames = new ValueList();
            schemaAssemblyNames.AddRange(schemaAssemblyNameList);

            return schemaAssemblyNames;
        }

        #endregion
    }
}
