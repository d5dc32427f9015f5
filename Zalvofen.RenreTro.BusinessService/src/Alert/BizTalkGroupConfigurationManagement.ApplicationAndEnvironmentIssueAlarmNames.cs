/*
 * Attaches configured alarm identities to monitor issues so that alerts and status notifications
 * can show the alarm name. Each of the four mapping methods walks every issue of a Monitor and
 * parses the issue's optional details through ArtifactStates. It then tests the issue against each
 * mapping section's serialized monitor configuration, deserialized into the type that belongs to
 * the mapping's plugin. When a configured artifact matches the issue by name, identifier or
 * expected state, the alarm with the mapping's alarmId is looked up in the shared alarmNames list
 * and its id and name are written onto the issue. Issues are changed in place, and the same
 * collection taken from the monitor is returned.
 */
using SELVETRO.Plugin.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Text.RegularExpressions;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Alert
{
    partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Covers the application artifact plugins: receive locations, send ports, send port
        /// groups, orchestrations and service instances. Mappings are tried in list order, and
        /// nothing leaves the loops after a hit. So when several mappings or several configured
        /// artifacts match one issue, the last match wins. An issue with no match keeps whatever
        /// alarmId and alarmName it already had, and mappings whose plugin name fits no case are
        /// skipped.
        /// </summary>
        private Issues MapAlarmNameWithApplicationArtifactIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                // The details are parsed once per issue and reused for every mapping. The branches
                // below read "Expected State" through the indexer, so an issue that reaches a
                // state comparison must carry that key, or a KeyNotFoundException is thrown.
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    // The switch compares plugin names as exact, case-sensitive strings, so
                    // "Service Instances" with its space and the unspaced names such as
                    // "SendPorts" must be spelled exactly as stored in the mapping.
                    switch (filteredMapping.pluginName)
                    {
                        case "ReceiveLocations":
                            // This sits inside the issue loop, so the configuration is
                            // deserialized again for each issue. The target type must fit what the
                            // receive location plugin stored in serializedMonitorConfig.
                            IEnumerable<SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocation> receiveMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocationCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.MonitoringReceiveLocation receive in receiveMonitors)
                            {
                                if (receive.name == issue.artifactName)
                                {
                                    SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ExpectedMonitoringState expectedState = receive.expectedState;
                                    // Enum ToString yields the member name, so the text stored
                                    // under "Expected State" must spell that name exactly. Because
                                    // string equality is ordinal, a member named Enabled would
                                    // match "Enabled" but not "enabled".
                                    if (expectedState.ToString() == artifactStates["Expected State"])
                                    {
                                        // Find returns the first alarm whose alarmId equals the
                                        // mapping's. Both fields written to the issue are copied
                                        // from that one alarm record.
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;

                        case "SendPorts":
                            // Send ports follow the same rule as receive locations: the issue must
                            // name the port and carry the same expected state.
                            IEnumerable<SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort> sendMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPortCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.App.SendPorts.Common.EntityObjects.MonitoringSendPort sendPort in sendMonitors)
                            {
                                if (sendPort.name == issue.artifactName)
                                {
                                    if ((sendPort.expectedState).ToString() == artifactStates["Expected State"])
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;
                        case "SendPortGroups":
                            // Send port groups are matched the same way, by group name and
                            // expected state.
                            IEnumerable<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup> sendPortGroupMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroupCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects.MonitoringSendPortGroup sendPortGroup in sendPortGroupMonitors)
                            {
                                if (sendPortGroup.name == issue.artifactName)
                                {
                                    if ((sendPortGroup.expectedState).ToString() == artifactStates["Expected State"])
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;
                        case "Orchestrations":
                            IEnumerable<SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestration> orchestrationMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestrationCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.MonitoringOrchestration orchestration in orchestrationMonitors)
                            {
                                // Orchestrations are identified by their assembly-qualified name
                                // rather than a short name, so issue.artifactName must carry that
                                // full form to match.
                                if (orchestration.assemblyQualifiedName == issue.artifactName)
                                {
                                    if (orchestration.expectedState.ToString() == artifactStates["Expected State"])
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;
                        case "Service Instances":
                            IEnumerable<SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects.MonitoringServiceInstance> serviceInstanceMonitors=MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects.MonitoringServiceInstances>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects.MonitoringServiceInstance serviceInstance in serviceInstanceMonitors)
                            {
                                // Service instances match on their description alone, and only
                                // when monitoring is switched on for that entry. No expected state
                                // is compared, so "Expected State" is never read for this plugin.
                                if (serviceInstance.isMonitoringRequired && serviceInstance.serviceInstanceDescription == issue.artifactName)
                                {
                                    AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            // Returns the monitor's own Issues object, now with alarm fields filled wherever a
            // match was found.
            return monitor.issues;
        }
        /*20574 End Modified for displaying Alarm names in alert and status notification */

        private Issues MapAlarmNameWithAzureServicesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            // Applies the same pattern to the Azure plugins: Logic Apps, API Apps and Service Bus
            // topics. As before, across mappings and configured entries the last match decides the
            // alarm.
            foreach (Issue issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "LogicApps":
                            /* 35019 - start - Converted issue.artifactName to list as we are doing split and find single element logic*/
                             var artifactNameSplit=(issue.artifactName!=null)?issue.artifactName.Split('(').Select(p => p.Trim()).ToList():null;
                              /* 35019 - end - Converted issue.artifactName to list as we are doing split and find single element logic*/
                            if (issue.artifactName != null)
                            {
                                // The artifact name was split at each '(' and trimmed, and only
                                // the first piece is compared with the Logic App name. For
                                // example, "OrderFlow (eastus)" gives "OrderFlow" and "eastus)",
                                // so the comparison uses "OrderFlow". Issues without an artifact
                                // name skip this plugin entirely.
                                IEnumerable<SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.MonitoringLogicApps> logicAppMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.MonitoringLogicAppsCollection>(filteredMapping.serializedMonitorConfig);
                                foreach (SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.MonitoringLogicApps logicApp in logicAppMonitors)
                                {
                                    /* 35019 - start - Added artifactNameSplit.Any()*/
                                    if (artifactNameSplit.Any() && logicApp.name == artifactNameSplit[0])
                                    {
                                        SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState expectedState = logicApp.expectedState;
                                        // The expected state must equal the issue's "Expected
                                        // State" text, compared by enum member name as in the
                                        // application plugins.
                                        if (expectedState.ToString() == artifactStates["Expected State"])
                                        {
                                            AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarm.alarmId;
                                            issue.alarmName = alarm.alarmName;
                                        }
                                    }
                                }
                            }
                            break;
                        case "ApiApps":
                            // API Apps are deserialized from their own collection type and matched
                            // by name and expected state.
                            IEnumerable<SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.MonitoringApiApps> apiAppsMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.MonitoringApiAppsCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects.MonitoringApiApps apiapp in apiAppsMonitors)
                            {
                                // This if has no braces, so the nested state check below is the
                                // only statement it governs. Both the name and the expected state
                                // must match before the alarm is assigned.
                                if (apiapp.name == issue.artifactName)

                                    if ((apiapp.expectedState).ToString() == artifactStates["Expected State"])
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                            }
                            break;
                        case "AzureServiceBusTopics":
                            IEnumerable<SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects.MonitoringServiceBusTopic> azureServiceBusTopics = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects.MonitoringServiceBusTopics>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects.MonitoringServiceBusTopic serviceBusTopic in azureServiceBusTopics)
                            {
                                // Service Bus topics are matched only by configured id. The
                                // topic's id, as text, must equal issue.artifactConfiguredId
                                // exactly, and neither name nor state is consulted.
                                if (serviceBusTopic.id.ToString() == issue.artifactConfiguredId)
                                {
                                    AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            // Returns the same issues collection after the Azure matches have been written into
            // it.
            return monitor.issues;
        }
        /*20574 End Modified for displaying Alarm names in alert and status notification */
        /*20574 Start Modified for displaying Alarm names in alert and status notification */
        private Issues MapAlarmNameWithBizTalkEnvironmentIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            // Covers BizTalk environment plugins: host instances, web endpoints, host throttling,
            // database query, BizTalk Health Monitor and database size. Each has its own matching
            // rule, and as elsewhere, the last matching mapping and entry decide the alarm.
            foreach (Issue issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "HostInstances":
                            IEnumerable<SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstance> hostInstanceMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstanceCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstance hostInstance in hostInstanceMonitors)
                            {
                                if (hostInstance.name == issue.artifactName)
                                {
                                    SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState expectedState = hostInstance.expectedState;
                                    // A host instance matches when its name equals the artifact
                                    // name and its expected state's member name equals the issue's
                                    // "Expected State" text.
                                    if (expectedState.ToString() == artifactStates["Expected State"])
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;

                        case "WebEndpoints":
                            IEnumerable<SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint> webEndpointMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoints>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.WebEndpoints.Common.EntityObjects.WebEndpoint webEndpoint in webEndpointMonitors)
                            {
                                if (webEndpoint.name == issue.artifactName)
                                {
                                    // Web endpoints need both name and configured id to agree, so
                                    // two endpoints that share a name are told apart by id.
                                    if (webEndpoint.id.ToString() == issue.artifactConfiguredId)
                                    {
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;

                        case "HostThrottling":
                            // The throttling configuration is deserialized even for issues without
                            // an artifact name. It is only used inside the null check below.
                            SELVETRO.Plugin.HostThrottling.Common.MonitoringHostThrottlings hostThrottlingMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.HostThrottling.Common.MonitoringHostThrottlings>(filteredMapping.serializedMonitorConfig);
                            if (issue.artifactName != null)
                            {
                                // The artifact name is split on ':' and the last trimmed piece is
                                // taken as the throttling monitor name. For example, "Host:
                                // ProcessingHost" yields "ProcessingHost", and a name without ':'
                                // is compared whole.
                                var artifactNameSplit = issue.artifactName.Split(':').Select(p => p.Trim()).ToList();
                                foreach (SELVETRO.Plugin.HostThrottling.Common.HostThrottlingMonitorProcess hostThrottling in hostThrottlingMonitors)
                                {
                                    if (artifactNameSplit.Any() && hostThrottling.Name == artifactNameSplit[artifactNameSplit.Count - 1])
                                    {
                                        // Beyond the name, the throttling entry's Id, as text,
                                        // must equal the issue's configured id.
                                        if (hostThrottling.Id.ToString() == issue.artifactConfiguredId)
                                        {
                                            AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarm.alarmId;
                                            issue.alarmName = alarm.alarmName;
                                        }
                                    }
                                }
                            }
                            break;

                        case "Database Query":
                            // Database query monitors are deserialized from the DatabaseQueries
                            // collection and need the strictest match in this method.
                            IEnumerable<SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.DatabaseQueryObj> DatabaseQueryMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.DatabaseQueries>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.DatabaseQueryObj DatabaseQuery in DatabaseQueryMonitors)
                            {
                                if (DatabaseQuery.name == issue.artifactName)
                                {
                                    if (DatabaseQuery.id.ToString() == issue.artifactConfiguredId)
                                    {
                                        // Besides name and configured id, the database, instance
                                        // and query text carried in the issue details must match.
                                        // All three keys "Database", "Instance" and "Query" must
                                        // exist in artifactStates, since the indexer throws
                                        // otherwise. Comparisons are exact string equality, so a
                                        // query differing only in whitespace does not match.
                                        if (artifactStates["Database"] == DatabaseQuery.sqlDatabaseName && artifactStates["Instance"] == DatabaseQuery.sqlInstanceName && artifactStates["Query"] == DatabaseQuery.sqlQuery)
                                        {
                                            AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarm.alarmId;
                                            issue.alarmName = alarm.alarmName;
                                        }
                                    }
                                }
                            }
                            break;

                        case "BizTalkHealthMonitor":
                            SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects.MonitoringBHMProfileCollection bizTalkHealthMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects.MonitoringBHMProfileCollection>(filteredMapping.serializedMonitorConfig);
                            // The lazy pattern captures the text inside each pair of parentheses.
                            // Because the group is capturing, Regex.Split also places the captured
                            // text in the result array, between the pieces around it.
                            string pattern = @"\((.*?)\)";
                            // For example, "Profile (Configured Level: 5, Current: 7)" splits into
                            // "Profile ", "Configured Level: 5, Current: 7" and "", so index 1
                            // holds the first parenthesised details.
                            var splitedInfo = System.Text.RegularExpressions.Regex.Split(issue.description, pattern);
                            // A description without parentheses gives a single-element array, and
                            // empty parentheses leave index 1 empty. Either way the plugin is
                            // skipped for this issue.
                            if (splitedInfo.Length > 1 && !string.IsNullOrEmpty(splitedInfo[1]))
                            {
                                foreach (SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects.MonitoringMessageBoxViewerReport bizTalkHealthMonitor in bizTalkHealthMonitors)
                                {
                                    // Previously, the alarms were matched by considering only the number of non critical errors.
                                    Dictionary<string, string> bizTalkHealthMonitorDetails = new Dictionary<string, string>();
                                    // The details become key/value pairs by splitting on ',' and
                                    // then ':', keeping only pieces with exactly one colon.
                                    // "Configured Level: 5, Current: 7" yields Configured Level →
                                    // 5 and Current → 7. A piece with two colons is dropped, and a
                                    // repeated key makes ToDictionary throw.
                                    bizTalkHealthMonitorDetails = splitedInfo[1].Split(',').Select(details => details.Split(':')).Where(details => details.Length == 2)
                                           .ToDictionary(state => state[0].Trim(), state => state[1].Trim());
                                    if (bizTalkHealthMonitorDetails.ContainsKey("Configured Level"))
                                    {
                                        // The configured level matches when, as text, it equals
                                        // either the entry's maximum critical errors or its
                                        // maximum non-critical errors. With a level of 5, an entry
                                        // whose maxCriticalErrors is 5 matches even if its
                                        // non-critical limit differs.
                                        if (bizTalkHealthMonitor.maxCriticalErrors.ToString() == bizTalkHealthMonitorDetails["Configured Level"] || bizTalkHealthMonitor.maxNonCriticalErrors.ToString() == bizTalkHealthMonitorDetails["Configured Level"])
                                        {
                                            AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarm.alarmId;
                                            issue.alarmName = alarm.alarmName;
                                        }
                                    }
                                    else if (splitedInfo.Contains(": The profile is not accessible. Please check the profile configuration is exist in the server."))
                                    {
                                        // This branch runs when the parentheses hold no configured
                                        // level. Contains on the array compares whole elements, so
                                        // the text after the closing parenthesis must equal this
                                        // sentence character for character, including the leading
                                        // ": ". It checks no property of the current entry, so any
                                        // entry in the collection triggers the assignment.
                                        AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarm.alarmId;
                                        issue.alarmName = alarm.alarmName;
                                    }
                                }
                            }
                            break;

                        case "Database Size":
                            // Database size monitors are deserialized from their own collection
                            // type.
                            IEnumerable<SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSize> DatabaseSizeMonitors = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSizes>(filteredMapping.serializedMonitorConfig);
                            foreach (SELVETRO.Plugin.DatabaseSize.Common.EntityObjects.MonitoringDatabaseSize DatabaseSize in DatabaseSizeMonitors)
                            {
                                // Database size alarms match on database name alone, with no id or
                                // state check.
                                if (DatabaseSize.databaseName == issue.artifactName)
                                {
                                    AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarm.alarmId;
                                    issue.alarmName = alarm.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            // Returns the same issues collection after the environment matches have been applied.
            return monitor.issues;
        }

        /// <summary>
        /// Unlike the other three methods, this one does not check the plugin name. Every mapping
        /// passed in is deserialized as a SQL job collection, so the mappings given here are
        /// expected to hold SQL job configurations.
        /// </summary>
        private Issues MapAlarmNameWithSqlInstancesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (Issue issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    // Deserialization happens once per issue and mapping pair, because it sits
                    // inside both loops.
                    IEnumerable<SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJob> sqlJobs = MonitorConfigSerializer.Deserialize<SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJobs>(filteredMapping.serializedMonitorConfig);
                    foreach (SELVETRO.Plugin.SqlJobs.Common.EntityObjects.MonitoringSqlJob sqlJob in sqlJobs)
                    {
                        // Issues whose details carry neither key are never matched here and keep
                        // their existing alarm fields. When both keys exist, the condition below
                        // checks only Expected State and ignores Expected Outcome.
                        if (artifactStates.ContainsKey("Expected State") || artifactStates.ContainsKey("Expected Outcome"))
                        {
                            //Bug_ID: 36145 - First checks whether the job name matched. Then check whether expected state and expected outcome is a key inside the artifactStates dictionary or not. Because artifactState may contain only either expected state or expected outcome as a  
                            //key. If the key is present inside the dictionary, check whether the expected state/expected outcome  which is configured in the notification setting for the monitor is matching with the issue log.
                            //For eg. If the notification setting expects the sql job artifact to be in the Expected Outcome = Failed, then the sql job which is actually in that state alone should get selected and remaining sql jobs which shares the same name but may be in different state should not be considered matching.
                            //It helps to avoid displaying the alert name as "configured deleted alert" for the alert name in email notification for not intended SQL jobs, which shares the same job name but having different status.
                            //It helps to display the configured alert name for SQL jobs configured in the notification setting. 
                            if (sqlJob.name == issue.artifactName && (artifactStates.ContainsKey("Expected State") ? sqlJob.expectedState.ToString() == artifactStates["Expected State"] : artifactStates.ContainsKey("Expected Outcome") && sqlJob.expectedOutcome.ToString() == artifactStates["Expected Outcome"]))
                            {
                                // As in the other methods, a later matching job or mapping
                                // overwrites the alarm set by an earlier one.
                                AlarmCount alarm = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                issue.alarmId = alarm.alarmId;
                                issue.alarmName = alarm.alarmName;
                            }
                        }
                    }
                }
            }
            // Returns the monitor's issues with the SQL job alarm names applied.
            return monitor.issues;
        }
        /*20574 End Modified for displaying Alarm names in alert and status notification */
    }
}
