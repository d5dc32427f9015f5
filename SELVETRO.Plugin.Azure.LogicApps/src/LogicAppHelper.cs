/*
 * Wraps a LogicAppsManager, built once per instance from a named Azure subscription's client
 * credentials and an optional proxy, to list, inspect, change, run and resubmit Logic Apps
 * workflows. Listing methods map each Azure workflow into AzureLogicApps and take the resource
 * group from the segment at index 4 of the workflow Id. ChangeLogicAppsStatus is the monitoring
 * path: it compares configured apps with their live state, switches them between Enabled and
 * Disabled where asked, and records each correction through DatabaseManager. Each lookup
 * re-fetches the workflow list and matches in memory, either by access endpoint or by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest.Azure.OData;
using SELVETRO.Common.Azure.Managers;
using SELVETRO.Common.Azure.Models;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.Azure.LogicApps
{
    public class LogicAppHelper
    {
        private readonly BizTalkEnvironmentSetting _bizTalkEnvironmentSetting;
        private readonly GatewayProxy _proxySettings;
        private readonly LogicAppsManager _logicAppsManager;
        /// <summary>
        /// Page size for GetLogicApps; GetLogicAppsWithData uses its own limit of 50.
        /// </summary>
        private const int _logicAppsTopRecords = 20;
        /// <summary>
        /// An Azure resource Id such as "/subscriptions/s/resourceGroups/rg/providers/..." split on
        /// '/' gives "", "subscriptions", "s", "resourceGroups", "rg", so index 4 is the resource
        /// group name.
        /// </summary>
        private static int _resourceGroupIndex = 4;

        public LogicAppHelper(BizTalkEnvironmentSetting environmentSetting, string subscriptionName, GatewayProxy gatewayProxySettings)
        {
            _bizTalkEnvironmentSetting = environmentSetting;
            _proxySettings = gatewayProxySettings;
            // _proxySettings must be assigned before this call, because GetLogicAppsManager reads
            // it to decide whether to attach a proxy.
            _logicAppsManager = GetLogicAppsManager(subscriptionName);
        }

        /// <summary>
        /// Only the first 20 workflows are returned, and skipCount is not passed to the query.
        /// Enum.Parse throws ArgumentException if a workflow's State is not a LogicAppStatus member
        /// name. changedTime is null when the workflow has no ChangedTime.
        /// </summary>
        public LogicAppsCollection GetLogicApps(int skipCount = 0)
        {
            var collection = new LogicAppsCollection();
            var odataQuery = new ODataQuery<WorkflowFilter>
            {
                Top = _logicAppsTopRecords
            };

            var workflows = _logicAppsManager.GetLogicApps(odataQuery).ToList();
            collection.AddRange(
                workflows.Select(
                    workflow => new AzureLogicApps
                    {
                        name = workflow.Name,
                        resourceGroup = workflow.Id.Split('/')[_resourceGroupIndex],
                        status = (LogicAppStatus)Enum.Parse(typeof(LogicAppStatus), workflow.State),
                        accessEndpoint = workflow.AccessEndpoint,
                        changedTime = workflow.ChangedTime?.ToString("o"),
                        propertiesList = new PropertiesList()
                    }));

            return collection;
        }

        /// <summary>
        /// Only apps flagged setToExpectedState are changed. A Suspended app is reported with a
        /// warning but still counted as auto-corrected. isAutoCorrected is set and the app is
        /// queued for counting before CreateOrUpdate runs, so an app whose update throws is still
        /// counted, and its state-change warning is still reported alongside the error.
        /// </summary>
        internal List<Issue> ChangeLogicAppsStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringLogicAppsCollection logicAppsCollection, out bool isAutoCorrected)
        {
            var issues = new List<Issue>();
            var warningString = new List<string>();
            isAutoCorrected = false;
            var correctedEndpointList = new List<MonitoringLogicApps>();

            foreach (var monitoringLogicApps in logicAppsCollection)
            {
                var odataQuery = new ODataQuery<WorkflowFilter>();
                // The workflow list is fetched again for every configured app, and the match on
                // access endpoint ignores case.
                var logic = _logicAppsManager.GetLogicApps(odataQuery).FirstOrDefault(objWorkflow => objWorkflow.AccessEndpoint.ToUpper() == monitoringLogicApps.accessEndpoint.ToUpper());

                if (logic == null)
                {
                    issues.Add(new Issue
                    {
                        IssueType = IssueType.Warning,
                        IssueDescription = "Configured Logic Apps " + monitoringLogicApps.name + " (" + monitoringLogicApps.accessEndpoint + "). No longer exist in the Environment.So cannot change state."
                    });
                    // A missing app is reported even when setToExpectedState is false, because
                    // this check comes first.
                    continue;
                }

                if (!monitoringLogicApps.setToExpectedState)
                    continue;

                if (monitoringLogicApps.expectedState == ExpectedMonitoringState.Enabled)
                {
                    // Only Disabled or Suspended apps are acted on when Enabled is expected; an
                    // app already Enabled falls through unchanged.
                    if (logic.State == "Disabled" || logic.State == "Suspended")
                    {
                        if (logic.State == "Suspended")
                        {
                            issues.Add(new Issue
                            {
                                IssueType = IssueType.Warning,
                                IssueDescription = "Configured Logic Apps " + logic.Name + " (" + logic.AccessEndpoint + ") in suspended state. So cannot change state."
                            });
                            isAutoCorrected = true;
                            correctedEndpointList.Add(monitoringLogicApps);
                            continue;
                        }
                        logic.State = "Enabled";
                        warningString.Add(monitoringLogicApps.name + ". State changed from 'Disabled' to 'Enabled' by monitoring service");

                        try
                        {
                            isAutoCorrected = true;
                            correctedEndpointList.Add(monitoringLogicApps);
                            _logicAppsManager.CreateOrUpdate(logic.Id.Split('/')[4], logic.Name, logic);
                        }
                        catch (Exception ex)
                        {
                            issues.Add(new Issue
                            {
                                IssueType = IssueType.Error,
                                IssueDescription = "Exception raised while trying to set logic apps to expected state. " + ex.Message
                            });
                        }
                    }
                }

                if (monitoringLogicApps.expectedState == ExpectedMonitoringState.Disabled)
                {
                    // Only Enabled or Suspended apps are acted on when Disabled is expected; any
                    // other state, such as Disabled, is skipped.
                    if (logic.State != "Enabled" && logic.State != "Suspended")
                        continue;
                    if (logic.State == "Suspended")
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = "Configured Logic Apps " + logic.Name + " (" + logic.AccessEndpoint + ") in suspended state. So cannot change state."
                        });
                        isAutoCorrected = true;
                        correctedEndpointList.Add(monitoringLogicApps);
                        continue;
                    }
                    logic.State = "Disabled";
                    warningString.Add(monitoringLogicApps.name + ". State changed from 'Enabled' to 'Disabled' by monitoring service");

                    try
                    {
                        isAutoCorrected = true;
                        correctedEndpointList.Add(monitoringLogicApps);
                        _logicAppsManager.CreateOrUpdate(logic.Id.Split('/')[4], logic.Name, logic);
                    }
                    catch (Exception ex)
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Error,
                            IssueDescription = "Exception raised while trying to set logic apps to expected state. " + ex.Message
                        });
                    }
                }
            }

            // Counts are increased once per queued entry, so an app listed twice in the input is
            // counted twice.
            foreach (var endpoint in correctedEndpointList)
                DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(_bizTalkEnvironmentSetting.Id), monitorGroupType, monitorGroupName, monitorName, endpoint.accessEndpoint, string.Empty);

            // State-change warnings are appended after all per-app warnings and errors, so they
            // come last in the returned list.
            issues.AddRange(warningString.Select(warningString1 => new Issue
            {
                IssueType = IssueType.Warning,
                IssueDescription = warningString1
            }));
            return issues;
        }

        /// <summary>
        /// Apps are matched by name, and each operation blocks until it completes. If an app is not
        /// found, the exception stops the loop, and apps handled earlier keep their changes.
        /// subscriptionName is not read; the manager built in the constructor is used.
        /// </summary>
        public void LogicAppsOperation(string subscriptionName, LogicAppOperation operation, LogicAppsCollection logicAppsCollection)
        {
            foreach (var monitoringLogicApps in logicAppsCollection)
            {
                var logic =
                    _logicAppsManager.GetLogicApps(new ODataQuery<WorkflowFilter>()).FirstOrDefault(workflow => workflow.Name == monitoringLogicApps.name);
                if (logic == null)
                {
                    throw new Exception($"{monitoringLogicApps.name} was not found, the operation {operation} failed. Please refresh and try again!");
                }

                var resourceGroupName = logic.Id.Split('/')[_resourceGroupIndex];
                // There is no default case, so any operation other than the four listed reaches
                // CreateOrUpdateAsync with the workflow's state unchanged.
                switch (operation)
                {
                    case LogicAppOperation.Enabled:
                        logic.State = "Enabled";
                        break;
                    case LogicAppOperation.Disabled:
                        logic.State = "Disabled";
                        break;
                    // Delete and Run use continue so that they skip the CreateOrUpdateAsync call
                    // after the switch, which only the Enabled and Disabled cases need.
                    case LogicAppOperation.Delete:
                        // The async calls here are waited on, so failures reach the caller and
                        // the loop waits for completion.
                        _logicAppsManager?.DeleteAsync(resourceGroupName, logic.Name).GetAwaiter().GetResult();
                        continue;
                    case LogicAppOperation.Run:
                        // Every trigger of the workflow is fired in turn, and each run is waited
                        // on before the next one starts.
                        var triggers = _logicAppsManager.GetWorkflowTriggers(resourceGroupName, logic.Name);
                        foreach (var workFlowTrigger in triggers)
                        {
                            _logicAppsManager?.RunAsync(resourceGroupName, logic.Name, workFlowTrigger.Name).GetAwaiter().GetResult();
                        }
                        continue;
                }

                // The state change is only a local edit to logic until this call writes the whole
                // workflow back.
                _logicAppsManager.CreateOrUpdateAsync(resourceGroupName, logic.Name, logic).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Each identifier is resubmitted against the named trigger in list order. The workflow is
        /// then looked up by name and written back through CreateOrUpdateAsync.
        /// </summary>
        public void ResubmitOperation(string resourceName, string workflow, string triggerName, List<string> identifierList)
        {
            var logic = _logicAppsManager.GetLogicApps(new ODataQuery<WorkflowFilter>()).FirstOrDefault(logic1 => logic1.Name == workflow);
            foreach (var identifier in identifierList)
            {
                _logicAppsManager?.Resubmit(resourceName, workflow, triggerName, identifier);
            }

            _logicAppsManager.CreateOrUpdateAsync(resourceName, logic.Name, logic);
        }

        /// <summary>
        /// Returns at most 50 workflows, each with all of its runs, triggers, versions, trigger
        /// histories and run actions. That means one call per trigger and one call per run, on top
        /// of the four calls for each workflow, so the cost grows with run history. skipCount is
        /// not used.
        /// </summary>
        public LogicAppsCollection GetLogicAppsWithData(int skipCount = 0)
        {
            var result = new LogicAppsCollection();
            var odataQuery = new ODataQuery<WorkflowFilter>
            {
                Top = 50
            };
            var workflows = _logicAppsManager.GetLogicApps(odataQuery).ToList();
            foreach (var workflow in workflows)
            {
                var logicApp = new AzureLogicApps
                {
                    name = workflow.Name,
                    status = (LogicAppStatus) Enum.Parse(typeof(LogicAppStatus), workflow.State),
                    accessEndpoint = workflow.AccessEndpoint
                };
                string sinceLastRun;
                string lastRunTime;
                // changedTime holds the last run start in round-trip "o" format, or empty when
                // there are no runs; the relative text goes into sinceLastRun.
                sinceLastRun = LastRun(workflow, out lastRunTime);
                logicApp.changedTime = lastRunTime;
                var groupName = workflow.Id.Split('/');
                // Positional list: resource group, location, then the relative last-run text,
                // which is empty when there are no runs.
                logicApp.propertiesList = new PropertiesList
                {
                    groupName[_resourceGroupIndex],
                    workflow.Location,
                    sinceLastRun
                };
                // Runs are fetched again here, separately from the fetch inside LastRun. The empty
                // string is passed through as the third GetWorkflowRuns argument.
                logicApp.workflowRuns = _logicAppsManager.GetWorkflowRuns(groupName[_resourceGroupIndex], workflow.Name, "").ToList();
                logicApp.workflowTriggers = _logicAppsManager.GetWorkflowTriggers(groupName[_resourceGroupIndex], workflow.Name).ToList();
                logicApp.workflowVersions = _logicAppsManager.GetWorkflowVersions(groupName[_resourceGroupIndex], workflow.Name).ToList();
                logicApp.workflowTriggerHistories = new List<WorkflowTriggerHistory>();
                foreach (var workflowTrigger in logicApp.workflowTriggers)
                {
                    foreach (var workflowTriggerHistory in _logicAppsManager.GetWorkflowTriggerHistories(groupName[_resourceGroupIndex], workflow.Name, workflowTrigger.Name))
                    {
                        logicApp.workflowTriggerHistories.Add(workflowTriggerHistory);
                    }
                }

                logicApp.workflowRunActions = new List<WorkflowRunAction>();
                // Actions from all runs are flattened into one list, so an action carries no
                // grouping by run beyond its own fields.
                foreach (var workflowRun in logicApp.workflowRuns)
                {
                    foreach (var workflowRunAction in _logicAppsManager.GetWorkflowRunActions(groupName[_resourceGroupIndex], workflow.Name, workflowRun.Name))
                    {
                        logicApp.workflowRunActions.Add(workflowRunAction);
                    }
                }
                result.Add(logicApp);
            }

            return result;
        }

        /// <summary>
        /// Authenticates with the client-credentials grant against the Azure management resource,
        /// using the subscription's client id and key. The proxy is attached only when a proxy
        /// server is configured; otherwise the handler uses its default settings.
        /// </summary>
        private LogicAppsManager GetLogicAppsManager(string subscriptionName)
        {
            var azureSubscription = AzureADManager.GetAzureSubscription(subscriptionName);
            var tokenRequest = new AzureTokenRequest
            {
                client_id = azureSubscription.ClientId,
                client_secret = azureSubscription.SecertKey,
                grant_type = "client_credentials",
                resource = "https://management.core.windows.net/"
            };

            var httpClientHandler = new HttpClientHandler();
            if (!string.IsNullOrEmpty(_proxySettings?.server))
            {
                // ServicePointManager.SecurityProtocol is process-wide, so setting it here affects
                // all later connections, not just this manager's.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                httpClientHandler.Proxy = AzureADManager.GetWebProxy(_proxySettings);
            }

           return new LogicAppsManager(tokenRequest, httpClientHandler, azureSubscription.TentantId, azureSubscription.SubscriptionId);
        }

        /// <summary>
        /// Returns a relative "time since the last run" text and sets lastDateTime to that run's
        /// start time in round-trip "o" format. When there are no runs, or no run has a StartTime,
        /// both are empty.
        /// </summary>
        private string LastRun(Workflow workflow, out string lastDateTime)
        {
            string sinceLastRun = string.Empty;
            var groupName = workflow.Id.Split('/');
            // Enumerable.Max over nullable DateTime values returns null for an empty sequence,
            // which the HasValue check below relies on.
            var lastestWorkflowRun = _logicAppsManager.GetWorkflowRuns(groupName[4], workflow.Name, "").Max(s => s.StartTime);
            lastDateTime = string.Empty;
            if (!lastestWorkflowRun.HasValue)
                return sinceLastRun;

            var time = DateTime.UtcNow.Subtract(lastestWorkflowRun.Value);
            // The unit is chosen by the largest non-zero component, but the total in that unit is
            // printed, formatted with the current culture. For example, 26 hours gives Days 1, and
            // TotalDays 1.083 prints as "1 day(s) ago". 90 minutes gives Hours 1, and TotalHours
            // 1.5 prints with N0 as "2 hour(s) ago".
            if (time.Days != 0)
            {
                sinceLastRun =
                    $"{string.Format("{0:N0}", time.TotalDays)} {"day(s) ago"}";
            }
            else if (time.Hours != 0)
            {
                sinceLastRun =
                    $"{string.Format("{0:N0}", time.TotalHours)} {"hour(s) ago"}";
            }
            else if (time.Minutes != 0)
            {
                // Minutes and seconds keep two decimals, so 45 seconds prints as "45.00 second(s)
                // ago".
                sinceLastRun =
                    $"{string.Format("{0:N2}", time.TotalMinutes)} {"minute(s) ago"}";
            }
            else
            {
                sinceLastRun =
                    $"{string.Format("{0:N2}", time.TotalSeconds)} {"second(s) ago"}";
            }

            // lastDateTime is set only on this path, after the relative text is built, and stays
            // empty on the early return above.
            lastDateTime = lastestWorkflowRun.Value.ToString("o");
            return sinceLastRun;
        }
    }
}
