using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using SELVETRO.Plugin.EventLogs.Common.EntityObjects;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using SELVETRO.Plugin.Folder.FTP.Common.EntityObjects;
using SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Collections.Generic;
using System.Linq;
using OrchestrationState = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.ExpectedMonitoringState;
using ReceiveLocationState = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ExpectedMonitoringState;
using SendPortState = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.ExpectedMonitoringState;
using SendPortGroupState = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.ExpectedMonitoringState;
using LogicAppState = SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState;
using ApiAppState = SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.ExpectedMonitoringState;
using HostInstanceState = SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState;
using NTServiceState = SELVETRO.Plugin.NTServices.Common.EntityObjects.ExpectedMonitoringState;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using MonitoringSqlJobs = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs;
using ExpectedSqlJobState = SELVETRO.Plugin.SqlJobs.Common.EntityObjects.ExpectedSqlJobState;
using MonitoringNTServices = SELVETRO.Plugin.NTServices.Common.EntityObjects.MonitoringNTServices;
using WebEndpoint = SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Holds only static methods and no fields. The first method drives the walk over categories,
    /// and the second is the one place where a plugin key selects a config type, a filter and a
    /// de-duplication key.
    /// </summary>
    internal class AlarmMappingsHelper
    {
        /// <summary>
        /// Builds, per category, the artifacts one alarm actually watches in the given environment.
        /// Every category collection is created up front, so categories with no saved settings come
        /// back as empty collections, never null. Plugins whose name is not handled in a category's
        /// switch are silently left out.
        /// </summary>
        public static UserAlarmArtifactsMappings GetUserAlarmArtifactsMapping(BizTalkEnvironmentSetting environment, string alarmId)
        {
            // One read of the saved mappings for this alarm. Every category below is derived from
            // this single snapshot, so all categories reflect the same stored state.
            var userAlarmMapping = B360Database.MonitoringDb.GetUserAlarmMappings(environment, alarmId);
            // Each section below appends only to its own collection and reads nothing that another
            // section writes. Moving or removing one section therefore does not change what the
            // other sections produce.
            var applicationMappings = new ApplicationMappings();
            var azureServicesMappings = new AzureServicesMappings();
            var bizTalkEnvironmentMappings = new BizTalkEnvironmentMappings();
            var biztalkServerMappings = new BizTalkServerMappings();
            var serverMappings = new ServerMappings();
            var sqlServersMappings = new SQLServersMappings();
            var fileLocationMappings = new FileLocationMappings();
            var queuesMappings = new QueuesMappings();
            var sqlInstanceMappings = new SQLInstanceMappings();

            // The null and Count checks make a null list and an empty list behave the same way:
            // the loop is skipped and applicationMappings is returned empty. The Count check adds
            // nothing on its own, because a foreach over an empty list would also do nothing.
            if (userAlarmMapping.applicationAdvanced != null && userAlarmMapping.applicationAdvanced.Count > 0)
            {
                // Entries are processed in stored order, and each one is handled on its own.
                // Nothing merges entries, so two saved entries with the same group and plugin
                // would produce two separate ApplicationMapping records.
                foreach (var application in userAlarmMapping.applicationAdvanced)
                {
                    // A new artifact list is made for every entry, so one entry's artifacts never
                    // end up in another entry's mapping. The list is attached only when the switch
                    // ends in break, and every continue discards it.
                    var applicationArtifacts = new ApplicationArtifactsMappings();

                    // The switch compares pluginName with the labels exactly and case-sensitively.
                    // A name that differs only in case or spacing, or a null pluginName, matches
                    // no label and goes to default, which drops the entry.
                    switch (application.pluginName)
                    {
                        case "Orchestrations":
                            // The returned list holds only orchestrations whose expected state is
                            // neither Ignore nor UnMapped, one per name, in the order each name
                            // first appears in the config. For example, a config listing O1, O2
                            // marked Ignore, and O1 again gives a single artifact, O1.
                            var mappedOrchestration = (List<MonitoringOrchestration>)GetMappedArtifacts(application.serializedMonitorConfig, "Orchestrations");

                            // Count is zero both when the serialized config was empty and when
                            // every orchestration was filtered out. The two cases are not told
                            // apart, and both skip the entry.
                            if (mappedOrchestration.Count > 0)
                            {
                                // Orchestrations contribute only their name. The transport type is
                                // set to an empty string, so consumers see a value rather than
                                // null for a plugin that has no transport.
                                foreach (MonitoringOrchestration orchestration in mappedOrchestration)
                                {
                                    applicationArtifacts.Add(new ApplicationArtifactsMapping()
                                    {
                                        artifactName = orchestration.name,
                                        transportType = string.Empty
                                    });
                                }
                            }
                            else
                            {
                                // For the four artifact plugins, an empty filtered list skips the
                                // application entirely. A group whose artifacts are all
                                // unmonitored therefore does not appear in applicationMappings.
                                continue;
                            }
                            break;

                        case "ReceiveLocations":
                            // Example: a config with RL1 (watched), RL2 (Ignore) and RL1 again
                            // yields one artifact, RL1, built from the first RL1 entry. Its
                            // transport type therefore comes from that entry's receive handler,
                            // and the later duplicate is discarded.
                            var mappedArtifacts = (List<MonitoringReceiveLocation>)GetMappedArtifacts(application.serializedMonitorConfig, "ReceiveLocations");

                            if (mappedArtifacts.Count > 0)
                            {
                                foreach (MonitoringReceiveLocation receiveLocation in mappedArtifacts)
                                {
                                    // The transport type comes from the receive handler of each
                                    // configured location. Orchestrations and send port groups
                                    // have none and use an empty string.
                                    applicationArtifacts.Add(new ApplicationArtifactsMapping()
                                    {
                                        artifactName = receiveLocation.name,
                                        transportType = receiveLocation.receiveHandler.transportType.name
                                    });
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;

                        case "SendPorts":
                            // Only the names from this list are used. Each name is then passed to
                            // the transport-type lookup, so the number of lookups equals the
                            // number of distinct watched send port names left after filtering, not
                            // the number of send ports in the config.
                            var mappedSendPorts = (List<MonitoringSendPort>)GetMappedArtifacts(application.serializedMonitorConfig, "SendPorts");

                            if (mappedSendPorts.Count > 0)
                            {
                                foreach (MonitoringSendPort sendPort in mappedSendPorts)
                                {
                                    // This is one database lookup per send port, because the send
                                    // port config itself carries no transport type. An alarm with
                                    // N mapped send ports costs N extra queries.
                                    string transportType = B360Database.MonitoringDb.getSendPortTransportType(environment, sendPort.name);
                                    // The transport type is stored exactly as the lookup returned
                                    // it. Unlike the orchestration and send port group branches,
                                    // no empty-string default is applied here.
                                    applicationArtifacts.Add(new ApplicationArtifactsMapping()
                                    {
                                        artifactName = sendPort.name,
                                        transportType = transportType
                                    });
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;

                        case "SendPortGroups":
                            // Send port groups pass the same Ignore and UnMapped filter and
                            // first-per-name rule as orchestrations. Like orchestrations they have
                            // no transport, so each record gets an empty transport type.
                            var mappedSendPortGroups = (List<MonitoringSendPortGroup>)GetMappedArtifacts(application.serializedMonitorConfig, "SendPortGroups");

                            if (mappedSendPortGroups.Count > 0)
                            {
                                foreach (MonitoringSendPortGroup sendPortGroup in mappedSendPortGroups)
                                {
                                    applicationArtifacts.Add(new ApplicationArtifactsMapping()
                                    {
                                        artifactName = sendPortGroup.name,
                                        transportType = string.Empty
                                    });
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        // Service Instances has no per-artifact config. It is recorded with only
                        // group and plugin name and bypasses the shared add below, which is why it
                        // uses continue rather than break.
                        case "Service Instances":
                            // No config is deserialized for this plugin, so the entry is recorded
                            // even when its serialized config is empty. The artifact list is left
                            // unset on this mapping rather than given an empty list, so it keeps
                            // whatever default ApplicationMapping gives that property.
                            applicationMappings.Add(new ApplicationMapping()
                            {
                                groupName = application.groupName.ToString(),
                                pluginName = application.pluginName.ToString()                                
                            });
                            continue;
                        // Any other application plugin is ignored and adds nothing to the result.
                        default:
                            continue;
                    }

                    // Reached only through a break, meaning one of the four artifact plugins
                    // produced at least one artifact.
                    applicationMappings.Add(new ApplicationMapping()
                    {
                        groupName = application.groupName.ToString(),
                        pluginName = application.pluginName.ToString(),
                        applicationArtifactsMappings = applicationArtifacts
                    });
                }
            }

            // The null and Count checks again treat a null list like an empty one; in either case
            // azureServicesMappings is returned empty.
            if (userAlarmMapping.azureServices != null && userAlarmMapping.azureServices.Count > 0)
            {
                foreach (var azureServices in userAlarmMapping.azureServices)
                {
                    // Three lists are made for every entry, but only the one matching pluginName
                    // is filled and attached. The other two are discarded at the end of the
                    // iteration.
                    var logicAppsArtifacts = new LogicAppsArtifactsMappings();
                    var apiAppsArtifacts = new ApiAppsArtifactsMappings();
                    var azureServiceBusTopicsArtifacts = new ServiceBusTopicsMappings();
                    // Unknown Azure plugins continue past the add below. Known ones add an entry
                    // even when their filtered list is empty.
                    switch (azureServices.pluginName)
                    {
                        case "ApiApps":
                            // API apps are kept unless their expected state is DoNotMonitor, one
                            // per name, and only the name is copied into the mapping.
                            var mappedApiApps = (List<MonitoringApiApps>)GetMappedArtifacts(azureServices.serializedMonitorConfig, "ApiApps");
                            foreach (MonitoringApiApps apiapps in mappedApiApps)
                            {
                                apiAppsArtifacts.Add(new ApiAppsArtifactsMapping()
                                {
                                    name = apiapps.name,
                                });
                            }
                            break;
                        case "LogicApps":
                            // Logic apps are filtered on DoNotMonitor like API apps. The
                            // resourceGroup copied below belongs to the first logic app with each
                            // name, because grouping ignores the resource group.
                            var mappedLogicApps = (List<MonitoringLogicApps>)GetMappedArtifacts(azureServices.serializedMonitorConfig, "LogicApps");
                            foreach (MonitoringLogicApps logicapps in mappedLogicApps)
                            {
                                logicAppsArtifacts.Add(new LogicAppsArtifactsMapping()
                                {
                                    name = logicapps.name,
                                    resourceGroup = logicapps.resourceGroup
                                });
                            }
                            break;
                        case "AzureServiceBusTopics":
                            // Topics have no state filter, so every configured topic name appears
                            // once. An empty serialized config gives an empty list, and because
                            // this branch breaks regardless, it still gives an entry with no
                            // topics.
                            var mappedAzureServiceBusTopics = (List<MonitoringServiceBusTopic>)GetMappedArtifacts(azureServices.serializedMonitorConfig, "AzureServiceBusTopics");
                            foreach (MonitoringServiceBusTopic topics in mappedAzureServiceBusTopics)
                            {
                                azureServiceBusTopicsArtifacts.Add(new ServiceBusTopicsMapping()
                                {
                                    name = topics.name,
                                });
                            }
                            break;
                        default:
                            continue;
                    }

                    // Each entry fills only the artifact list for its own plugin. The other lists
                    // on the mapping stay at their defaults, so consumers must read the list that
                    // matches pluginName.
                    if (azureServices.pluginName == "ApiApps")
                    {
                        azureServicesMappings.Add(new AzureServicesMapping()
                        {
                            groupName = azureServices.groupName,
                            pluginName = azureServices.pluginName,
                            apiAppsArtifactsMappings = apiAppsArtifacts
                        });
                    }
                    else if (azureServices.pluginName == "LogicApps")
                    {
                        azureServicesMappings.Add(new AzureServicesMapping()
                        {
                            groupName = azureServices.groupName,
                            pluginName = azureServices.pluginName,
                            logicAppsArtifactsMappings = logicAppsArtifacts
                        });
                    }
                    else
                    {
                        // Only AzureServiceBusTopics can reach this else, because the default case
                        // has already continued for every other name. A new Azure plugin added to
                        // the switch without its own branch here would land under
                        // serviceBusTopicsMappings with an empty topic list.
                        azureServicesMappings.Add(new AzureServicesMapping()
                        {
                            groupName = azureServices.groupName,
                            pluginName = azureServices.pluginName,
                            serviceBusTopicsMappings = azureServiceBusTopicsArtifacts
                        });
                    }
                }
            }
            // A null or empty environment list skips this section and leaves
            // bizTalkEnvironmentMappings empty.
            if (userAlarmMapping.biztalkEnvironment != null && userAlarmMapping.biztalkEnvironment.Count > 0)
            {
                foreach (var biztalkEnvironment in userAlarmMapping.biztalkEnvironment)
                {
                    // One list per handled plugin is made for every entry. The switch fills at
                    // most one of them, and the name chain after it attaches the matching list, so
                    // the rest are discarded.
                    var hostInstances = new HostInstanceArtifactsMappings();
                    var throttlingArtifact = new HostThrottlingArtifactsMappings();
                    var webEndpointsArtifact = new WebEndpointsArtifactsMappings();
                    var dbQueryArtifact = new DatabaseQueryArtifactsMappings();
                    var DbSizeArtifact = new DatabaseSizeArtifactsMappings();
                    var BizTalkHealthMonitorArtifact = new BizTalkHealthMonitorArtifactsMappings();

                    // Unrecognised environment plugins continue and add nothing. The six handled
                    // ones each fill exactly one artifact list, chosen again by name below.
                    switch (biztalkEnvironment.pluginName)
                    {
                        case "HostInstances":
                            // Host instances are dropped only when their expected state is Ignore.
                            // No second excluded state is checked here, unlike the application
                            // artifacts, which also exclude UnMapped.
                            var mappedHostInstances = (List<MonitoringBizTalkHostInstance>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "HostInstances");

                            // Each record pairs a host instance name with the serverName of the
                            // first configured instance of that name.
                            foreach (MonitoringBizTalkHostInstance artifact in mappedHostInstances)
                            {
                                hostInstances.Add(new HostInstanceArtifactsMapping()
                                {
                                    name = artifact.name,
                                    serverName = artifact.serverName
                                });
                            }
                            break;

                        case "HostThrottling":
                            // Throttling processes are keyed on their Name property with no state
                            // filter, and only Name is copied. An empty config still gives a
                            // HostThrottling entry with an empty list.
                            var mappedThrottlingHosts = (List<HostThrottlingMonitorProcess>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "HostThrottling");

                            foreach (HostThrottlingMonitorProcess artifact in mappedThrottlingHosts)
                            {
                                throttlingArtifact.Add(new HostThrottlingArtifactsMapping()
                                {
                                    name = artifact.Name
                                });
                            }
                            break;
                        case "WebEndpoints":
                            // The cast is applied before the null check. Casting a null object
                            // reference to a List is valid in C# and simply yields null, so the
                            // check below sees the helper's null unchanged.
                            var mappedWebEndpoints = (List<WebEndpoint>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "WebEndpoints");
                            // Null here means the saved config has no endpoint enabled for
                            // monitoring, including a config with no endpoints at all. No
                            // WebEndpoints entry is added in that case, whereas the other
                            // environment plugins add an entry even when their list is empty.
                            if (mappedWebEndpoints != null)
                            {
                                // Only endpoints with isEnabledForMonitoring set to true reach
                                // this loop, one per name. Each record keeps the endpoint's name
                                // and address.
                                foreach (WebEndpoint artifact in mappedWebEndpoints)
                                {
                                    webEndpointsArtifact.Add(new WebEndpointsArtifactsMapping()
                                    {
                                        name = artifact.name,
                                        endPoint = artifact.endPoint
                                    });
                                }
                            }
                            else
                            {
                                continue;
                            }
                            break;
                        case "Database Query":
                            // Database queries have no state filter. Each record copies the
                            // query's name, SQL instance and database, and queries that share a
                            // name on different instances collapse to the first one.
                            var mappedDatabaseQuerys = (List<DatabaseQueryObj>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "Database Query");

                            foreach (DatabaseQueryObj artifact in mappedDatabaseQuerys)
                            {
                                dbQueryArtifact.Add(new DatabaseQueryArtifactsMapping()
                                {
                                    name = artifact.name,
                                    sqlInstanceName = artifact.sqlInstanceName,
                                    sqlDatabaseName = artifact.sqlDatabaseName
                                });
                            }
                            break;
                        case "BizTalkHealthMonitor":
                            // Health monitor profiles are keyed by profileName with no state
                            // filter, and the profile name is the only value copied.
                            var mappedBizTalkHealthMonitor = (List<MonitoringMessageBoxViewerReport>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "BizTalkHealthMonitor");

                            foreach (MonitoringMessageBoxViewerReport artifact in mappedBizTalkHealthMonitor)
                            {
                                BizTalkHealthMonitorArtifact.Add(new BizTalkHealthMonitorArtifactsMapping()
                                {
                                    profileName = artifact.profileName
                                });
                            }
                            break;
                        case "Database Size":
                            // Each record copies the database name together with the SQL instance
                            // of the first configured entry that carries that database name.
                            var mappedDatabaseSizes = (List<MonitoringDatabaseSize>)GetMappedArtifacts(biztalkEnvironment.serializedMonitorConfig, "Database Size");

                            foreach (MonitoringDatabaseSize artifact in mappedDatabaseSizes)
                            {
                                DbSizeArtifact.Add(new DatabaseSizeArtifactsMapping()
                                {
                                    databaseName = artifact.databaseName,
                                    sqlInstanceName = artifact.sqlInstanceName
                                });
                            }
                            break;

                        default:
                            continue;
                    }

                    // This name chain must list the same six plugins as the switch above. A plugin
                    // added to the switch but not here would be parsed and then dropped without an
                    // entry.
                    if (biztalkEnvironment.pluginName == "HostInstances")
                    {

                        // The environment mapping copies groupName and pluginName as they are,
                        // without the ToString calls used in the application section.
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            hostInstanceArtifactsMappings = hostInstances
                        });
                    }
                    else if (biztalkEnvironment.pluginName == "HostThrottling")
                    {
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            hostThrottlingArtifactsMappings = throttlingArtifact
                        });
                    }
                    else if (biztalkEnvironment.pluginName == "WebEndpoints")
                    {
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            webEndpointsArtifactsMappings = webEndpointsArtifact
                        });
                    }
                    else if (biztalkEnvironment.pluginName == "Database Query")
                    {
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            databaseQueryArtifactsMappings = dbQueryArtifact
                        });
                    }
                    else if (biztalkEnvironment.pluginName == "BizTalkHealthMonitor")
                    {
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            bizTalkHealthMonitorArtifactsMappings = BizTalkHealthMonitorArtifact
                        });
                    }
                    else if (biztalkEnvironment.pluginName == "Database Size")
                    {
                        bizTalkEnvironmentMappings.Add(new BizTalkEnvironmentMapping()
                        {
                            groupName = biztalkEnvironment.groupName,
                            pluginName = biztalkEnvironment.pluginName,
                            databaseSizeArtifactsMappings = DbSizeArtifact
                        });
                    }
                }
            }
            // BizTalk server entries fall into two kinds. Disks and System Resources are recorded
            // by name without reading their config, while the configs of NTService and EventLogs
            // are parsed into artifact lists.
            if (userAlarmMapping.biztalkServer != null && userAlarmMapping.biztalkServer.Count > 0)
            {
                foreach (var biztalkServer in userAlarmMapping.biztalkServer)
                {
                    // Both lists are made per entry, so one entry's services or alerts never
                    // appear in another entry's mapping. Disks and System Resources entries use
                    // neither list.
                    var ntService = new NTServiceMappings();
                    var eventLog = new EventLogsMappings();
                    switch (biztalkServer.pluginName)
                    {
                        // Disks and System Resources carry no artifact list. They are recorded by
                        // group and plugin name only and continue, so they bypass the
                        // NTService/EventLogs add below.
                        case "Disks":
                            // The record carries only the group and plugin name, and its service
                            // and event log lists are left unset.
                            biztalkServerMappings.Add(new BizTalkServerMapping() { groupName = biztalkServer.groupName, pluginName = biztalkServer.pluginName });
                            continue;
                        case "System Resources":
                            biztalkServerMappings.Add(new BizTalkServerMapping() { groupName = biztalkServer.groupName, pluginName = biztalkServer.pluginName });
                            continue;
                        case "NTService":
                            // The display name, not a service name, becomes the mapping's name.
                            // That is the same key GetMappedArtifacts groups on, so each display
                            // name appears once here.
                            var mappedNTServices = (List<MonitoringNTService>)GetMappedArtifacts(biztalkServer.serializedMonitorConfig, "NTService");
                            foreach (MonitoringNTService artifact in mappedNTServices)
                            {
                                ntService.Add(new NTServiceMapping()
                                {
                                    name = artifact.displayName,
                                    serverName = artifact.serverName,
                                    logOnAs = artifact.logOnAs
                                });
                            }
                            break;
                        case "EventLogs":
                            // Event log alerts copy their sources and event ids as the
                            // comma-separated strings stored in config. Nothing here splits, trims
                            // or checks them, so they reach the mapping exactly as saved.
                            var mappedEventLogs = (List<EventLogAlert>)GetMappedArtifacts(biztalkServer.serializedMonitorConfig, "EventLogs");
                            foreach (EventLogAlert artifact in mappedEventLogs)
                            {
                                eventLog.Add(new EventLogsMapping()
                                {
                                    alertName = artifact.alertName,
                                    logName = artifact.logName,
                                    SourcesCommaSeparated = artifact.SourcesCommaSeparated,
                                    eventIdsCommaSeparated = artifact.eventIdsCommaSeparated
                                });
                            }
                            break;
                        default:
                            continue;
                    }
                    // Only NTService or EventLogs can get here, so the else branch is the
                    // EventLogs case.
                    if (biztalkServer.pluginName == "NTService")
                    {
                        biztalkServerMappings.Add(new BizTalkServerMapping()
                        {
                            groupName = biztalkServer.groupName,
                            pluginName = biztalkServer.pluginName,
                            ntServiceMappings = ntService
                        });
                    }
                    else
                    {
                        biztalkServerMappings.Add(new BizTalkServerMapping()
                        {
                            groupName = biztalkServer.groupName,
                            pluginName = biztalkServer.pluginName,
                            eventLogsMappings = eventLog
                        });
                    }
                }
            }
            // Server entries hold only availability plugins. No config is deserialized for them,
            // so an entry with an empty serialized config is still recorded.
            if (userAlarmMapping.servers != null && userAlarmMapping.servers.Count > 0)
            {
                foreach (var servers in userAlarmMapping.servers)
                {
                    // Availability plugins carry no artifacts. The entry itself records that the
                    // group is watched.
                    switch (servers.pluginName)
                    {
                        case "BizTalkServerAvailability":
                            // Here break and continue end the iteration the same way, because
                            // nothing follows the switch inside the loop. An unknown plugin name
                            // therefore just adds nothing.
                            serverMappings.Add(new ServerMapping() { groupName = servers.groupName, pluginName = servers.pluginName });
                            break;
                        case "SqlServerAvailability":
                            serverMappings.Add(new ServerMapping() { groupName = servers.groupName, pluginName = servers.pluginName });
                            break;
                        default:
                            continue;

                    }
                }
            }
            // This mirrors the BizTalk server section with the same plugin names. The results go
            // to sqlServersMappings, so SQL server and BizTalk server disks stay separate.
            if (userAlarmMapping.sqlServer != null && userAlarmMapping.sqlServer.Count > 0)
            {
                foreach (var sqlServer in userAlarmMapping.sqlServer)
                {
                    // Fresh lists per entry keep one SQL server entry's services or alerts out of
                    // another entry's mapping, exactly as in the BizTalk server section.
                    var ntService = new NTServiceMappings();
                    var eventLog = new EventLogsMappings();
                    switch (sqlServer.pluginName)
                    {
                        case "Disks":
                            sqlServersMappings.Add(new SQLServersMapping() { groupName = sqlServer.groupName, pluginName = sqlServer.pluginName });
                            continue;
                        case "System Resources":
                            sqlServersMappings.Add(new SQLServersMapping() { groupName = sqlServer.groupName, pluginName = sqlServer.pluginName });
                            continue;
                        case "NTService":
                            // The same Remove filter and display-name key apply as for BizTalk
                            // servers, so both sections produce records of the same shape from the
                            // same config format.
                            var mappedDatabaseNTServices = (List<MonitoringNTService>)GetMappedArtifacts(sqlServer.serializedMonitorConfig, "NTService");
                            foreach (MonitoringNTService artifacts in mappedDatabaseNTServices)
                            {
                                ntService.Add(new NTServiceMapping()
                                {
                                    name = artifacts.displayName,
                                    serverName = artifacts.serverName,
                                    logOnAs = artifacts.logOnAs
                                });
                            }
                            break;
                        case "EventLogs":
                            // An EventLogs entry whose config holds no alerts still adds a
                            // mapping, with an empty eventLogsMappings list.
                            var mappedDatabaseEventLogs = (List<EventLogAlert>)GetMappedArtifacts(sqlServer.serializedMonitorConfig, "EventLogs");
                            foreach (EventLogAlert artifact in mappedDatabaseEventLogs)
                            {
                                eventLog.Add(new EventLogsMapping()
                                {
                                    alertName = artifact.alertName,
                                    logName = artifact.logName,
                                    SourcesCommaSeparated = artifact.SourcesCommaSeparated,
                                    eventIdsCommaSeparated = artifact.eventIdsCommaSeparated
                                });
                            }
                            break;
                        default:
                            continue;
                    }
                    // Only NTService or EventLogs reaches here; the else branch is EventLogs.
                    if (sqlServer.pluginName == "NTService")
                    {
                        sqlServersMappings.Add(new SQLServersMapping()
                        {
                            groupName = sqlServer.groupName,
                            pluginName = sqlServer.pluginName,
                            ntServiceMappings = ntService
                        });
                    }
                    else
                    {
                        sqlServersMappings.Add(new SQLServersMapping()
                        {
                            groupName = sqlServer.groupName,
                            pluginName = sqlServer.pluginName,
                            eventLogsMappings = eventLog
                        });
                    }
                }
            }


            // File location entries are File, FTP or SFTP. Any other plugin name is skipped before
            // its config is read, and a null or empty list leaves fileLocationMappings empty.
            if (userAlarmMapping.fileLocation != null && userAlarmMapping.fileLocation.Count > 0)
            {
                foreach (var fileLocation in userAlarmMapping.fileLocation)
                {
                    // All three lists are made for every entry, and only the one matching
                    // pluginName is filled and attached.
                    var file = new FileMappings();
                    var ftp = new FTPMappings();
                    var sftp = new SFTPMappings();
                    switch (fileLocation.pluginName)
                    {
                        case "File":
                            // File processes are keyed on Name with no state filter. Two processes
                            // with the same name but different folders keep only the first one's
                            // folder and mask in the URI built below.
                            var mappedFileArtifacts = (List<FileMonitoringProcess>)GetMappedArtifacts(fileLocation.serializedMonitorConfig, "File");

                            foreach (FileMonitoringProcess artifact in mappedFileArtifacts)
                            {
                                // The URI shown for a file location is the folder and mask joined
                                // with a backslash. For example, C:\In with mask *.xml gives
                                // C:\In\*.xml. FTP and SFTP instead use the URI stored in their
                                // config.
                                var uri = artifact.FolderLocation + @"\" + artifact.FileMask;
                                // The name and application name come from the same first process
                                // whose folder and mask built the URI, so the three fields of a
                                // record always agree.
                                file.Add(new FileMapping()
                                {
                                    name = artifact.Name,
                                    applicationName = artifact.ApplicationName,
                                    uri = uri
                                });
                            }
                            break;

                        case "FTP":
                            // FTP records copy the URI exactly as it is stored in config; no
                            // folder and mask are joined as they are for File.
                            var mappedFTPArtifacts = (List<MonitoringFTP>)GetMappedArtifacts(fileLocation.serializedMonitorConfig, "FTP");

                            foreach (MonitoringFTP artifact in mappedFTPArtifacts)
                            {
                                ftp.Add(new FTPMapping()
                                {
                                    name = artifact.name,
                                    applicationName = artifact.ApplicationName,
                                    uri = artifact.URI
                                });
                            }
                            break;

                        case "SFTP":
                            // SFTP entries are keyed on the Name property and copy the name, the
                            // application name and the stored URI, in first-seen order.
                            var mappedSFTPArtifacts = (List<MonitoringSFTP>)GetMappedArtifacts(fileLocation.serializedMonitorConfig, "SFTP");

                            foreach (MonitoringSFTP artifact in mappedSFTPArtifacts)
                            {
                                sftp.Add(new SFTPMapping()
                                {
                                    name = artifact.Name,
                                    applicationName = artifact.ApplicationName,
                                    uri = artifact.URI
                                });
                            }
                            break;

                        default:
                            continue;
                    }

                    // Only File, FTP or SFTP pass the switch, so the final else is SFTP.
                    if (fileLocation.pluginName == "File")
                    {
                        fileLocationMappings.Add(new FileLocationMapping()
                        {
                            groupName = fileLocation.groupName,
                            pluginName = fileLocation.pluginName,
                            fileMappings = file
                        });
                    }
                    else if (fileLocation.pluginName == "FTP")
                    {
                        fileLocationMappings.Add(new FileLocationMapping()
                        {
                            groupName = fileLocation.groupName,
                            pluginName = fileLocation.pluginName,
                            ftpMappings = ftp
                        });
                    }
                    else
                    {
                        fileLocationMappings.Add(new FileLocationMapping()
                        {
                            groupName = fileLocation.groupName,
                            pluginName = fileLocation.pluginName,
                            sftpMappings = sftp
                        });
                    }
                }
            }

            // Queue entries are MSMQ, AzureServiceBusQueue or IBMMQ. Each handled plugin adds one
            // mapping even when its list is empty, and other names add nothing.
            if (userAlarmMapping.queues != null && userAlarmMapping.queues.Count > 0)
            {
                foreach (var queue in userAlarmMapping.queues)
                {
                    // Three lists are made per entry, and only the one matching pluginName is
                    // filled and attached.
                    var msmq = new MSMQMappings();
                    var azureServiceBus = new AzureServiceBusMappings();
                    var IBMMQ = new IBMMQMappings();
                    switch (queue.pluginName)
                    {
                        case "MSMQ":
                            // MSMQ queues are keyed on name alone. Example: two entries named
                            // Orders with different queue paths give one record that carries the
                            // first path.
                            var mappedMsmqArtifacts = (List<MonitoringMSMQueue>)GetMappedArtifacts(queue.serializedMonitorConfig, "MSMQ");

                            foreach (var artifact in mappedMsmqArtifacts)
                            {
                                msmq.Add(new MSMQMapping()
                                {
                                    name = artifact.name,
                                    queuePath = artifact.queuePath
                                });
                            }
                            break;
                        case "AzureServiceBusQueue":
                            // Service Bus queues have no state filter, and only the queue name is
                            // copied.
                            var mappedAzureServiceBusArtifacts = (List<MonitoringServiceBusQueue>)GetMappedArtifacts(queue.serializedMonitorConfig, "AzureServiceBusQueue");

                            foreach (var artifact in mappedAzureServiceBusArtifacts)
                            {
                                azureServiceBus.Add(new AzureServiceBusMapping()
                                {
                                    name = artifact.name
                                });
                            }
                            break;
                        case "IBMMQ":
                            // IBM MQ records copy the application, port and queue names. The port
                            // is not part of the de-duplication key, so two entries that differ
                            // only by port keep the first entry's port.
                            var mappedIBMMQArtifacts = (List<MonitoringIBMMQueue>)GetMappedArtifacts(queue.serializedMonitorConfig, "IBMMQ");

                            foreach (var artifact in mappedIBMMQArtifacts)
                            {
                                IBMMQ.Add(new IBMMQMapping()
                                {
                                    applicationName = artifact.applicationName,
                                    portName = artifact.portName,
                                    queueName = artifact.queueName
                                });
                            }
                            break;

                        default:
                            continue;
                    }

                    // Only MSMQ, AzureServiceBusQueue or IBMMQ pass the switch, so the final else
                    // is IBMMQ.
                    if (queue.pluginName == "MSMQ")
                    {
                        queuesMappings.Add(new QueuesMapping()
                        {
                            groupName = queue.groupName,
                            pluginName = queue.pluginName,
                            msmqMappings = msmq
                        });
                    }
                    else if (queue.pluginName == "AzureServiceBusQueue")
                    {
                        queuesMappings.Add(new QueuesMapping()
                        {
                            groupName = queue.groupName,
                            pluginName = queue.pluginName,
                            azureServiceBusMappings = azureServiceBus
                        });
                    }
                    else
                    {
                        queuesMappings.Add(new QueuesMapping()
                        {
                            groupName = queue.groupName,
                            pluginName = queue.pluginName,
                            ibmmqMappings = IBMMQ
                        });
                    }
                }
            }

            if (userAlarmMapping.sqlInstance != null && userAlarmMapping.sqlInstance.Count > 0)
            {
                // Every SQL instance entry is parsed as SQL jobs regardless of its pluginName, and
                // one mapping is added per entry even when no job survives the filter.
                foreach (var sqlInstance in userAlarmMapping.sqlInstance)
                {
                    // A new job list is made per entry and always attached. An instance whose jobs
                    // are all Ignore, or whose config is empty, therefore still appears with an
                    // empty list.
                    var jobs = new SQLJobsMappings();
                    // mappedIBMMQArtifacts holds the SQL jobs from the SqlJobs case of
                    // GetMappedArtifacts, with Ignore jobs already removed; only each job's name
                    // is copied.
                    var mappedIBMMQArtifacts = (List<MonitoringSqlJob>)GetMappedArtifacts(sqlInstance.serializedMonitorConfig, "SqlJobs");
                    foreach (var artifact in mappedIBMMQArtifacts)
                    {
                        jobs.Add(new SQLJobsMapping()
                        {
                            name = artifact.name
                        });
                    }
                    // pluginName is stored as it was read, even though it did not choose the
                    // parser, so consumers see the saved name rather than SqlJobs.
                    sqlInstanceMappings.Add(new SQLInstanceMapping()
                    {
                        groupName = sqlInstance.groupName,
                        pluginName = sqlInstance.pluginName,
                        sqlJobsMappings = jobs
                    });
                }
            }

            // All nine collections are returned even when empty, so callers can enumerate any
            // category without a null check.
            return new UserAlarmArtifactsMappings()
            {
                applicationMappings = applicationMappings,
                azureServicesMappings = azureServicesMappings,
                bizTalkEnvironmentMappings = bizTalkEnvironmentMappings,
                biztalkServerMappings = biztalkServerMappings,
                serverMappings = serverMappings,
                sqlServersMappings = sqlServersMappings,
                fileLocationMappings = fileLocationMappings,
                queuesMappings = queuesMappings,
                sqlInstanceMappings = sqlInstanceMappings
            };
        }

        /// <summary>
        /// Turns one plugin's serialized XML monitor config into a de-duplicated List of that
        /// plugin's artifact type, returned as object. Each caller casts the result to the List
        /// type built in the matching case, so the key string and the cast must change together. An
        /// unknown key returns null. A null or empty config string is treated as an empty
        /// collection instead of being deserialized.
        /// </summary>
        internal static object GetMappedArtifacts(string serializedMonitorConfigs, string monitorName)
        {
            // Every case runs the same three steps. It starts from an empty collection of the
            // plugin's type, replaces it with the deserialized XML when the config string has
            // content, and then filters, groups by key and takes each group's first element. LINQ
            // GroupBy yields groups in the order their keys first appear and keeps source order
            // inside each group, so the output follows config order.
            switch (monitorName)
            {
                // Example: entries A marked Ignore, A with a watched state, and B marked UnMapped
                // give [A]. The A that is kept is the watched one, because the state filter runs
                // before grouping.
                case "Orchestrations":
                    MonitoringOrchestrationCollection configuredOrchestrations = new MonitoringOrchestrationCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        // Every case deserializes with the XML format, so the stored string must
                        // be the XML form of the exact collection type named in that case.
                        configuredOrchestrations = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Only orchestrations with a concrete expected state survive. Ignore and
                    // UnMapped are both excluded, so an orchestration that is not watched does not
                    // count as watched. Duplicates by name keep the first occurrence in config
                    // order.
                    return configuredOrchestrations.Where(configuredOrchestration => configuredOrchestration.expectedState != OrchestrationState.Ignore && configuredOrchestration.expectedState != OrchestrationState.UnMapped).ToList().GroupBy(orchestration => orchestration.name).Select(groupBy => groupBy.First()).ToList();

                // Receive locations are returned whole, so the caller can read nested data, such
                // as the receive handler's transport type, from the entry that is kept.
                case "ReceiveLocations":
                    MonitoringReceiveLocationCollection configuredReceiveLocations = new MonitoringReceiveLocationCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Receive locations drop Ignore and UnMapped, the two not-watched states, and
                    // the first entry per name wins.
                    return configuredReceiveLocations.Where(configuredReceiveLocation => configuredReceiveLocation.expectedState != ReceiveLocationState.Ignore && configuredReceiveLocation.expectedState != ReceiveLocationState.UnMapped).ToList().GroupBy(receiveLocation => receiveLocation.name).Select(groupBy => groupBy.First()).ToList();

                // Send ports are returned whole, but the caller uses only their names.
                case "SendPorts":
                    MonitoringSendPortCollection configuredSendPorts = new MonitoringSendPortCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredSendPorts = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Send ports use the same exclusion pair as receive locations. The first entry
                    // per name wins.
                    return configuredSendPorts.Where(configuredSendPort => configuredSendPort.expectedState != SendPortState.Ignore && configuredSendPort.expectedState != SendPortState.UnMapped).ToList().GroupBy(sendPort => sendPort.name).Select(groupBy => groupBy.First()).ToList();

                case "SendPortGroups":
                    MonitoringSendPortGroupCollection configuredSendPortGroups = new MonitoringSendPortGroupCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredSendPortGroups = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Send port groups exclude Ignore and UnMapped, mirroring orchestrations.
                    return configuredSendPortGroups.Where(configuredSendPortGroup => configuredSendPortGroup.expectedState != SendPortGroupState.Ignore && configuredSendPortGroup.expectedState != SendPortGroupState.UnMapped).ToList().GroupBy(sendPortGroup => sendPortGroup.name).Select(groupBy => groupBy.First()).ToList();

                // Logic apps and API apps have a single excluded state, DoNotMonitor; any other
                // expected state keeps the app.
                case "LogicApps":
                    MonitoringLogicAppsCollection configuredLogicAppsArtifacts = new MonitoringLogicAppsCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredLogicAppsArtifacts = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Logic apps are de-duplicated by name only. The same name in two resource
                    // groups keeps just the first one read.
                    return configuredLogicAppsArtifacts.Where(configuredLogicApps => configuredLogicApps.expectedState != LogicAppState.DoNotMonitor).ToList().GroupBy(logicApp => logicApp.name).Select(groupBy => groupBy.First()).ToList();

                case "ApiApps":
                    MonitoringApiAppsCollection configuredApiAppsArtifacts = new MonitoringApiAppsCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredApiAppsArtifacts = MonitorConfigSerializer.Deserialize<MonitoringApiAppsCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // API apps follow the logic app rule: DoNotMonitor entries are dropped and the
                    // first entry per name is kept.
                    return configuredApiAppsArtifacts.Where(configuredApiApps => configuredApiApps.expectedState != ApiAppState.DoNotMonitor).ToList().GroupBy(apiApp => apiApp.name).Select(groupBy => groupBy.First()).ToList();

                case "AzureServiceBusTopics":
                    MonitoringServiceBusTopics configuredServiceBusTopics = new MonitoringServiceBusTopics();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredServiceBusTopics = MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Topics have no expected-state filter. Every configured topic counts, with
                    // the first one per name kept.
                    return configuredServiceBusTopics.Select(configuredServiceBus => configuredServiceBus).ToList().GroupBy(serviceBus => serviceBus.name).Select(groupBy => groupBy.First()).ToList();

                case "HostInstances":
                    MonitoringBizTalkHostInstanceCollection configuredHostInstanceArtifacts = new MonitoringBizTalkHostInstanceCollection();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredHostInstanceArtifacts = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Host instances are de-duplicated by name only, even though the mapping also
                    // carries serverName. The same host instance name on several servers yields
                    // one entry.
                    return configuredHostInstanceArtifacts.Where(configuredhostInstances => configuredhostInstances.expectedState != HostInstanceState.Ignore).ToList().GroupBy(hostInstance => hostInstance.name).Select(groupBy => groupBy.First()).ToList();

                case "HostThrottling":
                    MonitoringHostThrottlings configurehostThrottling = new MonitoringHostThrottlings();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configurehostThrottling = MonitorConfigSerializer.Deserialize<MonitoringHostThrottlings>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Host throttling, database queries and BizTalk Health Monitor profiles have
                    // no state filter. Every configured entry counts once per its key.
                    return configurehostThrottling.Select(configuredhostThrottling => configuredhostThrottling).ToList().GroupBy(hostThrottling => hostThrottling.Name).Select(groupBy => groupBy.First()).ToList();

                // Web endpoints carry no expected state; the isEnabledForMonitoring flag decides
                // what counts as watched.
                case "WebEndpoints":
                    WebEndpoints configuredWebEndpoints = new WebEndpoints();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredWebEndpoints = MonitorConfigSerializer.Deserialize<WebEndpoints>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // All on an empty collection is true, so a config with no endpoints, or with
                    // every endpoint disabled, both return null rather than an empty list. The
                    // caller relies on that null to skip the category.
                    if (configuredWebEndpoints.All(webEndPoint => webEndPoint.isEnabledForMonitoring == false))
                    {
                        // Among all the handled keys, this is the only branch that returns null.
                        // Every other case returns a List, which may be empty.
                        return null;
                    }

                    // Example: endpoints E1 enabled, E2 disabled and E1 enabled again give [E1],
                    // built from the first E1. If E2 were the only endpoint, the All check above
                    // would have returned null instead.
                    return configuredWebEndpoints.Where(configuredWebEndpoint => configuredWebEndpoint.isEnabledForMonitoring).ToList().GroupBy(webEndpoint => webEndpoint.name).Select(groupBy => groupBy.First()).ToList();

                case "Database Query":
                    DatabaseQueries databaseQueries = new DatabaseQueries();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        databaseQueries = MonitorConfigSerializer.Deserialize<DatabaseQueries>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Example: a query Q on instance S1 followed by Q on instance S2 gives one Q,
                    // which carries S1's instance and database.
                    return databaseQueries.Select(configuredDatabaseQuery => configuredDatabaseQuery).ToList().GroupBy(databaseQuery => databaseQuery.name).Select(groupBy => groupBy.First()).ToList();

                case "Database Size":
                    MonitoringDatabaseSizes databaseSizes = new MonitoringDatabaseSizes();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        databaseSizes = MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Database sizes are keyed by database name alone. The same database name on
                    // two SQL instances therefore yields only the first instance's entry.
                    return databaseSizes.Select(configuredDatabaseSize => configuredDatabaseSize).ToList().GroupBy(databaseSize => databaseSize.databaseName).Select(groupBy => groupBy.First()).ToList();

                case "BizTalkHealthMonitor":
                    MonitoringBHMProfileCollection configuredBizTalkHealthMonitor = new MonitoringBHMProfileCollection();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredBizTalkHealthMonitor = MonitorConfigSerializer.Deserialize<MonitoringBHMProfileCollection>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Profiles are keyed by profileName, so two profiles with that name count once
                    // and keep the first in config order.
                    return configuredBizTalkHealthMonitor.Select(configuredProfiles => configuredProfiles).ToList().GroupBy(bhmProfile => bhmProfile.profileName).Select(groupBy => groupBy.First()).ToList();

                case "NTService":
                    MonitoringNTServices configuredNTServices = new MonitoringNTServices();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredNTServices = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // NT services are kept unless they are marked Remove, and they are
                    // de-duplicated by display name. The same display name on two servers keeps
                    // only the first server's entry.
                    return configuredNTServices.Where(configuredNTService => configuredNTService.expectedState != NTServiceState.Remove).ToList().GroupBy(ntService => ntService.displayName).Select(groupBy => groupBy.First()).ToList();

                case "EventLogs":
                    EventLogAlertUI configuredEventLogAlerts = new EventLogAlertUI();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredEventLogAlerts = MonitorConfigSerializer.Deserialize<EventLogAlertUI>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Event log alerts are read from the eventLogAlerts list of the UI wrapper,
                    // not from the wrapper itself. Alerts are de-duplicated by alert name.
                    return configuredEventLogAlerts.eventLogAlerts.Select(configuredEventLogs => configuredEventLogs).ToList().GroupBy(eventLog => eventLog.alertName).Select(groupBy => groupBy.First()).ToList();

                case "File":
                    FileMonitoringProcessList configuredFileArtifacts = new FileMonitoringProcessList();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredFileArtifacts = MonitorConfigSerializer.Deserialize<FileMonitoringProcessList>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // File, FTP, SFTP, MSMQ and Service Bus queue configs have no state filter.
                    // Every configured entry counts once per name.
                    return configuredFileArtifacts.Select(configuredFile => configuredFile).ToList().GroupBy(file => file.Name).Select(groupBy => groupBy.First()).ToList();

                case "FTP":
                    MonitoringFTPList configuredFTPArtifacts = new MonitoringFTPList();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredFTPArtifacts = MonitorConfigSerializer.Deserialize<MonitoringFTPList>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // FTP entries are grouped on the lower-case name property of MonitoringFTP,
                    // while File and SFTP group on Name; each key matches its own type.
                    return configuredFTPArtifacts.Select(configuredFTP => configuredFTP).ToList().GroupBy(ftp => ftp.name).Select(groupBy => groupBy.First()).ToList();

                case "SFTP":
                    MonitoringSFTPList configuredSFTPArtifacts = new MonitoringSFTPList();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredSFTPArtifacts = MonitorConfigSerializer.Deserialize<MonitoringSFTPList>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    return configuredSFTPArtifacts.Select(configuredSFTP => configuredSFTP).ToList().GroupBy(sftp => sftp.Name).Select(groupBy => groupBy.First()).ToList();

                case "MSMQ":
                    MonitoringMSMQueues configuredMsmqAtifacts = new MonitoringMSMQueues();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredMsmqAtifacts = MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // MSMQ entries are grouped on name with no filter; the queue path is not part
                    // of the key.
                    return configuredMsmqAtifacts.Select(configuredMSMQ => configuredMSMQ).ToList().GroupBy(msmq => msmq.name).Select(groupBy => groupBy.First()).ToList();

                case "AzureServiceBusQueue":
                    MonitoringServiceBusQueues configuredAzureServiceBus = new MonitoringServiceBusQueues();
                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredAzureServiceBus = MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Service Bus queues, like topics, keep every configured entry once per name.
                    return configuredAzureServiceBus.Select(configuredServiceBus => configuredServiceBus).ToList().GroupBy(serviceBus => serviceBus.name).Select(groupBy => groupBy.First()).ToList();

                case "IBMMQ":
                    MonitoringIBMMQueues configuredIBMMQArtifacts = new MonitoringIBMMQueues();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredIBMMQArtifacts = MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // IBM MQ entries are de-duplicated by application name and queue name together.
                    // Two queues under one application are both kept. For example, entries
                    // (A, Q1), (A, Q2) and (B, Q3) give three results.
                    return configuredIBMMQArtifacts.Select(configuredIBMMQ => configuredIBMMQ).ToList().GroupBy(ibmmq => new { ibmmq.applicationName, ibmmq.queueName }).Select(groupBy => groupBy.First()).ToList();
                // This is the only key the SQL instance section uses, whatever each entry's
                // pluginName says.
                case "SqlJobs":
                    MonitoringSqlJobs configuredSqlJobArtifacts = new MonitoringSqlJobs();

                    if (!string.IsNullOrEmpty(serializedMonitorConfigs))
                    {
                        configuredSqlJobArtifacts = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(serializedMonitorConfigs, PluginDataFormat.Xml);
                    }
                    // Jobs marked Ignore are dropped. The first job per name is kept.
                    return configuredSqlJobArtifacts.Where(configuredIBMMQ => configuredIBMMQ.expectedState != ExpectedSqlJobState.Ignore).ToList().GroupBy(sqlJobs => sqlJobs.name).Select(groupBy => groupBy.First()).ToList();
                default:
                    break;
            }
            // Any key without a case above falls through the switch to this null. Every call in
            // this class passes a literal key that has its own case.
            return null;
        }
    }

}
