/*
 * Tags each issue of a monitor with the alarm whose mapping covers the issue's artifact. Each of
 * the five methods walks monitor.issues and, where it needs to, parses the issue's details. For
 * every mapping it deserializes serializedMonitorConfig into the collection type that the
 * mapping's pluginName selects, then compares the issue against each configured entry. On a match
 * the alarm id and name are copied from the shared alarmNames list, looked up by the mapping's
 * alarmId. Issues are changed in place and the same collection is returned; mappings are checked
 * in list order, so a later matching mapping overwrites an alarm set by an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.Common;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects;
using SELVETRO.Common.EntityObjects;
using System.Text.RegularExpressions;
using SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects;
using SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Handles receive locations, send ports, send port groups, orchestrations and service
        /// instances. Except for service instances, a match needs the same artifact name and the
        /// configured expected state, in its text form, equal to the issue's "Expected State"
        /// detail. These string comparisons are exact and case-sensitive. A mapping whose
        /// pluginName fits no case is skipped without effect.
        /// </summary>
        private Issues MapAlarmNameWithApplicationArtifactIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                // Parsed once per issue and reused for every mapping. The comparisons below index
                // it by "Expected State" only after the name already matches, because &&
                // short-circuits. An issue whose details lack that key throws KeyNotFoundException
                // only when a configured name equals its artifact name.
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    // pluginName must equal a case label exactly, including spacing such as
                    // "Service Instances". The configuration is deserialized again for every
                    // issue, so the work grows with the number of issues times the number of
                    // mappings.
                    switch (filteredMapping.pluginName)
                    {
                        case "ReceiveLocations":
                            MonitoringReceiveLocationCollection receiveLocationCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var receiveLocation in receiveLocationCollection)
                            {
                                if (receiveLocation.name == issue.artifactName && receiveLocation.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    // The alarm entry is found by alarmId alone. If several
                                    // configured entries match the same issue, the same values are
                                    // simply assigned again, giving the same result as a single
                                    // match.
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "SendPorts":
                            MonitoringSendPortCollection sendPortCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var sendPort in sendPortCollection)
                            {
                                if (sendPort.name == issue.artifactName && sendPort.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "SendPortGroups":
                            MonitoringSendPortGroupCollection sendPortGroupCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var sendPortGroup in sendPortGroupCollection)
                            {
                                if (sendPortGroup.name == issue.artifactName && sendPortGroup.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "Orchestrations":
                            MonitoringOrchestrationCollection orchestrationCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var orchestration in orchestrationCollection)
                            {
                                // Orchestrations are identified by their assembly-qualified name
                                // rather than a short name, so the issue's artifactName must carry
                                // that full form to match.
                                if (orchestration.assemblyQualifiedName == issue.artifactName && orchestration.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "Service Instances":
                            MonitoringServiceInstances serviceInstanceCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringServiceInstances>(filteredMapping.serializedMonitorConfig);
                            foreach (var instance in serviceInstanceCollection)
                            {
                                // Only entries flagged isMonitoringRequired can match, and the
                                // issue is compared with the instance description. No expected
                                // state is read here, so this case does not need the "Expected
                                // State" key.
                                if (instance.isMonitoringRequired && instance.serviceInstanceDescription == issue.artifactName)
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            // The returned collection is the monitor's own, so a caller sees the alarm fields
            // already set on monitor.issues whether or not it uses the return value.
            return monitor.issues;
        }
        /// <summary>
        /// Handles Logic Apps and API Apps issues, matching by name and expected state in the same
        /// way as the application artifact cases.
        /// </summary>
        private Issues MapAlarmNameWithAzureServicesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "LogicApps":
                            // The artifact name may carry a parenthesised suffix; splitting on '('
                            // and trimming keeps the part before it. For example "OrderFlow
                            // (westeurope)" yields "OrderFlow" and "westeurope)", and only the
                            // first element is compared. A name with no '(' stays whole.
                            List<string> artifacts = issue.artifactName.Split('(').Select(p => p.Trim()).ToList();
                            var logicAppsCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var logicApp in logicAppsCollection)
                            {
                                if (artifacts.Any())
                                {
                                    if (logicApp.name == artifacts[0] && logicApp.expectedState.ToString() == artifactStates["Expected State"])
                                    {
                                        var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "ApiApps":
                            var apiAppsCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringApiAppsCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var apiApps in apiAppsCollection)
                            {
                                // API Apps compare the full artifact name, with no suffix removed,
                                // unlike the Logic Apps case above.
                                if (apiApps.name == issue.artifactName && apiApps.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            return monitor.issues;
        }
        /// <summary>
        /// Covers host instances, web endpoints, host throttling, database queries and health
        /// monitor reports. Each case reads a different part of the issue, so the match keys differ
        /// from case to case as noted below.
        /// </summary>
        private Issues MapAlarmNameWithBizTalkEnvironmentIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "HostInstances":
                            MonitoringBizTalkHostInstanceCollection bizTalkhostCollection = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(filteredMapping.serializedMonitorConfig);
                            foreach (var hostInstance in bizTalkhostCollection)
                            {
                                if (hostInstance.name == issue.artifactName && hostInstance.expectedState.ToString() == artifactStates["Expected State"])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "WebEndpoints":
                            WebEndpoints webEndpoints = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<WebEndpoints>(filteredMapping.serializedMonitorConfig);
                            foreach (var webEndpoint in webEndpoints)
                            {
                                // Web endpoints match by name only, with no state check and no use
                                // of the parsed details.
                                if (webEndpoint.name == issue.artifactName)
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "HostThrottling":
                            MonitoringHostThrottlings hostsThrottling = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringHostThrottlings>(filteredMapping.serializedMonitorConfig);
                            // The artifact name is split on ':' and only the last trimmed segment
                            // is compared. For example "Host: BizTalkServerApplication" matches a
                            // throttling entry named "BizTalkServerApplication", and a name with
                            // no ':' is compared whole.
                            var hostThrottlingProcess = issue.artifactName.Split(':').Select(p => p.Trim()).ToList();
                            foreach (var hostThrottling in hostsThrottling)
                            {
                                if (hostThrottlingProcess.Any())
                                {
                                    if (hostThrottling.Name == hostThrottlingProcess[hostThrottlingProcess.Count - 1])
                                    {
                                        var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                        case "Database Query":
                            DatabaseQueries databaseQueries = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<DatabaseQueries>(filteredMapping.serializedMonitorConfig);
                            foreach (var databaseQuery in databaseQueries)
                            {
                                // A query matches only when its name and all three details agree:
                                // database, instance and the full query text, each compared
                                // exactly. Once the name matches, the issue's details must hold
                                // the "Database", "Instance" and "Query" keys.
                                if (databaseQuery.name == issue.artifactName && artifactStates["Database"] == databaseQuery.sqlDatabaseName
                                    && artifactStates["Instance"] == databaseQuery.sqlInstanceName && artifactStates["Query"] == databaseQuery.sqlQuery)
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "BizTalkHealthMonitor":
                            MonitoringMessageBoxViewerReport messageBoxViewerReport = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringMessageBoxViewerReport>(filteredMapping.serializedMonitorConfig);
                            // The lazy pattern captures the text inside the first pair of
                            // parentheses, and Regex.Split includes captured groups in its result,
                            // so element 1 is that inner text. For "Limit reached (Configured
                            // Level: 5, Actual: 7)" the parts are "Limit reached ", "Configured
                            // Level: 5, Actual: 7" and "".
                            var regex = "\\((.*?)\\)";
                            var messageBoxDetails = Regex.Split(issue.description, regex);
                            // A description without parentheses splits into a single element, and
                            // the issue is then left unmatched for this mapping.
                            if (messageBoxDetails.Length > 1)
                            {
                                if (!string.IsNullOrEmpty(messageBoxDetails[1]))
                                {
                                    // Each comma-separated piece is split on ':' and kept only if
                                    // it has exactly one colon, then trimmed into a key and a
                                    // value. The example above becomes {"Configured Level": "5",
                                    // "Actual": "7"}. A repeated key makes ToDictionary throw
                                    // ArgumentException.
                                    var messageBoxStates = messageBoxDetails[1].Split(',').Select(details => details.Split(':')).Where(details => details.Length == 2)
                                        .ToDictionary(state => state[0].Trim(), state => state[1].Trim());
                                    // The configured level is compared with either threshold of
                                    // the report, so a level of "5" matches when maxCriticalErrors
                                    // or maxNonCriticalErrors is 5. The "Configured Level" key
                                    // must be present in the parsed text.
                                    if (messageBoxViewerReport.maxCriticalErrors.ToString() == messageBoxStates["Configured Level"] || 
                                        messageBoxViewerReport.maxNonCriticalErrors.ToString() == messageBoxStates["Configured Level"])
                                    {
                                        var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                        issue.alarmId = alarmCount.alarmId;
                                        issue.alarmName = alarmCount.alarmName;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            return monitor.issues;
        }

        /// <summary>
        /// Matches SQL job issues by job name and expected state, with the same "Expected State"
        /// requirement as the other state-based cases.
        /// </summary>
        private Issues MapAlarmNameWithSqlInstancesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                Dictionary<string, string> artifactStates = ArtifactStates(issue.optionalDetails);
                foreach (var filteredMapping in filteredMappings)
                {
                    // There is no switch here, so each mapping's configuration is read as SQL jobs
                    // whatever its pluginName.
                    MonitoringSqlJobs sqlJobs = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(filteredMapping.serializedMonitorConfig);
                    foreach (var sqlJob in sqlJobs)
                    {
                        if (sqlJob.name == issue.artifactName && sqlJob.expectedState.ToString() == artifactStates["Expected State"])
                        {
                            var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                            issue.alarmId = alarmCount.alarmId;
                            issue.alarmName = alarmCount.alarmName;
                        }
                    }
                }
            }
            return monitor.issues;
        }

        /// <summary>
        /// Handles MSMQ, Azure Service Bus and IBM MQ issues. Unlike the other methods it does not
        /// parse details into a dictionary; the MSMQ case reads optionalDetails as plain text
        /// instead.
        /// </summary>
        private Issues MapAlarmNameWithQueuesIssues(List<MappingSection> filteredMappings, Monitor monitor)
        {
            foreach (var issue in monitor.issues)
            {
                foreach (var filteredMapping in filteredMappings)
                {
                    switch (filteredMapping.pluginName)
                    {
                        case "MSMQ":
                            MonitoringMSMQueues msmqList = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringMSMQueues>(filteredMapping.serializedMonitorConfig);
                            // The details are split on both '-' and ' ', so runs of separators
                            // give empty elements, and only the last element is used. For example
                            // "Server - SRV01" splits into "Server", "", "" and "SRV01". Details
                            // that end in a separator give an empty last element.
                            var queuePath = issue.optionalDetails.Split('-',' ').Select(p => p.Trim()).ToList();
                            foreach (var msmq in msmqList)
                            {
                                if (queuePath.Any())
                                {
                                    // The last detail element is joined to the artifact name with
                                    // a backslash to form a queue path. For example "SRV01" and
                                    // "orders" give "SRV01\orders", which must equal the
                                    // configured queuePath exactly.
                                    var msmqPath = queuePath[queuePath.Count - 1] + '\\' + issue.artifactName;
                                    if(msmqPath != null)
                                    {
                                        if (msmqPath == msmq.queuePath)
                                        {
                                            var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                            issue.alarmId = alarmCount.alarmId;
                                            issue.alarmName = alarmCount.alarmName;
                                        }
                                    }
                                }
                            }
                            break;
                        case "AzureServiceBusQueue":
                            // Split on '(' without trimming, so element 0 keeps any space before
                            // the parenthesis. For example "orders(ns1)" compares as "orders",
                            // while "orders (ns1)" compares as "orders ".
                            var serviceBusQueues = issue.artifactName.Split('(');
                            MonitoringServiceBusQueues azureServiceBusQueues = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringServiceBusQueues>(filteredMapping.serializedMonitorConfig);
                            foreach (var serviceBusQueue in azureServiceBusQueues)
                            {
                                if (serviceBusQueue.name == serviceBusQueues[0])
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                        case "IBMMQ":
                            MonitoringIBMMQueues ibmMQueues = SELVETRO.Plugin.Common.MonitorConfigSerializer.Deserialize<MonitoringIBMMQueues>(filteredMapping.serializedMonitorConfig);
                            foreach (var ibmMQueue in ibmMQueues)
                            {
                                // IBM MQ queues match by queue name alone, with no state or detail
                                // check.
                                if (ibmMQueue.queueName == issue.artifactName)
                                {
                                    var alarmCount = alarmNames.Find(a => a.alarmId == filteredMapping.alarmId);
                                    issue.alarmId = alarmCount.alarmId;
                                    issue.alarmName = alarmCount.alarmName;
                                }
                            }
                            break;
                    }
                }
            }
            return monitor.issues;
        }
    }
}
