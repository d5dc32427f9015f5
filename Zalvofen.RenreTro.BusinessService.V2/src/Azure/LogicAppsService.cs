/*
 * Reads Azure Logic Apps through a LogicAppsManager, maps the SDK models into this service's
 * entity objects, and passes bulk operations on to the plugin's LogicAppHelper. GetLogicApps and
 * GetAzureLogicAppsWithData each build a new manager through GetLogicAppsManager, which looks up
 * the subscription's client credentials and an optional proxy. The detail method walks a
 * workflow's runs, triggers, versions and trigger histories. Run actions and trigger histories are
 * gathered into flat lists, which later feed the per-day count series and a latest-per-name action
 * summary. LogicAppsOperation goes another way: MapEnvironmentandProxySettings turns the
 * environment and proxy settings into plugin types before the helper is called. Across calls, the
 * only shared state is the two static fields.
 */
using SELVETRO.Common.Azure.Managers;
using SELVETRO.Common.Azure.Models;
using SELVETRO.Plugin.Azure.LogicApps;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest.Azure.OData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;

using AzureLogicApps = Zalvofen.RenreTro.BusinessService.EntityObjects.AzureLogicApps;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using DayOfWeek = Zalvofen.RenreTro.BusinessService.EntityObjects.DayOfWeek;
using GatewayProxy = SELVETRO.Plugin.Common.GatewayProxy;

namespace Zalvofen.RenreTro.BusinessService.V2.Azure
{
    /// <summary>
    /// Stateless apart from its static fields, so every public or internal method can be called on
    /// its own in any order.
    /// </summary>
    public class LogicAppsService
    {
        /// <summary>
        /// One shared instance, used only by MapEnvironmentandProxySettings to decrypt a stored
        /// proxy password.
        /// </summary>
        private static readonly RenreTroAES RenreTroAesServer = new RenreTroAES();
        /// <summary>
        /// Position of the resource group name in an Azure resource id split on '/'. The leading
        /// slash yields an empty first element, so
        /// "/subscriptions/S/resourceGroups/RG/providers/..." splits into "", "subscriptions", "S",
        /// "resourceGroups", "RG", and index 4 is "RG".
        /// </summary>
        private static readonly int _resourceGroupIndex = 4;

        /// <summary>
        ///Get the list of Logic Apps from azure
        /// </summary>
        /// <returns></returns>
        internal static AzureLogicAppList GetLogicApps(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting, string subscriptionName)
        {
            // Each call builds its own manager and HTTP handler, so nothing is cached between
            // requests.
            var logicApps = GetLogicAppsManager(gatewaySetting, subscriptionName);
            // The ODataQuery is constructed without a filter. Each workflow is projected to a
            // summary, and changedTime uses the "o" round-trip format, or null when Azure reports
            // no change time.
            var collection = logicApps.GetLogicApps(new ODataQuery<WorkflowFilter>()).Select(s => new AzureLogicApps
            {
                resourceId = s.Id,
                name = s.Name,
                resourceGroup = s.Id.Split('/')[_resourceGroupIndex],
                status = s.State.Value,
                accessEndpoint = s.AccessEndpoint,
                changedTime = s.ChangedTime?.ToString("o")
            }).ToList();

            // The projected list is copied into the AzureLogicAppList collection type that callers
            // expect.
            var result = new AzureLogicAppList();
            result.AddRange(collection);
            return result;
        }

        /// <summary>
        /// Builds the full detail view of one workflow, in this order: basic fields and positional
        /// properties, runs with their actions, triggers with their histories, versions, then the
        /// history and run graph series. The lists filled in the run and trigger loops are read
        /// again by the later sections, so those loops must run first.
        /// </summary>
        internal static AzureLogicApps GetAzureLogicAppsWithData(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string logicAppName)
        {
            // One manager serves every call below, so all requests use the same credentials and
            // proxy.
            var azureLogicAppsManager = GetLogicAppsManager(gatewaySetting, subscriptionName);
            var logicApp = azureLogicAppsManager.GetLogicApp(resourceGroupName, logicAppName);

            // isOrphaned is always true on objects built here. The properties list is filled
            // strictly by position, as described below.
            var azureLogicAppsWithAlldata = new AzureLogicApps()
            {
                resourceId = logicApp.Id,
                name = logicApp.Name,
                accessEndpoint = logicApp.AccessEndpoint,
                resourceGroup = logicApp.Id.Split('/')[_resourceGroupIndex],
                changedTime = logicApp.ChangedTime?.ToString("o"),
                status = logicApp.State.Value,
                isOrphaned = true,
                properties = new PropertiesList()
            };

            // parts[4] is the resource group, taken from the returned Id as in
            // _resourceGroupIndex. Every later manager call uses it, so those calls target the
            // group in the workflow's own Id, not the resourceGroupName argument.
            var parts = logicApp.Id.Split('/');
            // The properties order is fixed by the sequence of Add calls: resource group,
            // location, latest run end time, then subscription name.
            azureLogicAppsWithAlldata.properties.Add(parts[4]);
            azureLogicAppsWithAlldata.properties.Add(logicApp.Location);

            // Gets all workflow Runs
            var workflowruns = azureLogicAppsManager.GetWorkflowRuns(parts[4], logicAppName);

            // Holds one entry per run. The per-action summary goes into the separate
            // workflowRunActionCollection further down.
            azureLogicAppsWithAlldata.workflowRunCollection = new LogicAppWorkflowRunActionCollection();

            #region gather all the work false run and update the count

            // Gathers the actions of every run into one flat list. It is read later for the
            // latest-per-name summary and for the per-day run graph.
            List<WorkflowRunAction> listOfActionWorkflowRuns = new List<WorkflowRunAction>();
            // Materialising the runs once lets the loop and the later Max over EndTime share one
            // enumeration. For an empty array, Max over the nullable EndTime yields null, so a
            // null entry is added to properties.
            var eachWorkflowRun = workflowruns as WorkflowRun[] ?? workflowruns.ToArray();
            foreach (var eachWorkflowRunInfo in eachWorkflowRun)
            {
                // One manager request per run, so the number of calls grows with the number of
                // runs returned.
                listOfActionWorkflowRuns.AddRange(azureLogicAppsManager.GetWorkflowRunActions(parts[4], logicAppName, eachWorkflowRunInfo.Name));

                // The three fields stay empty unless both timestamps are present.
                var duration = string.Empty; var startTime = string.Empty; var endTime = string.Empty;

                // Both ends are needed for Duration. A run that is still going, with no EndTime,
                // gets blank duration, start and end values.
                if (eachWorkflowRunInfo.StartTime != null && eachWorkflowRunInfo.EndTime != null)
                {
                    duration = Duration(Convert.ToDateTime(eachWorkflowRunInfo.StartTime), Convert.ToDateTime(eachWorkflowRunInfo.EndTime));
                    startTime = eachWorkflowRunInfo.StartTime.ConvertToUTCDateTimeString();
                    endTime = eachWorkflowRunInfo.EndTime.ConvertToUTCDateTimeString();
                }

                // The entry's name is the logic app name, not the run name. The status is cast
                // from the SDK enum by its integer value, with 0 when Azure gives none, so the two
                // enums must share ordinal values.
                azureLogicAppsWithAlldata.workflowRunCollection.Add(new LogicAppWorkflowRunAction
                {
                    code = eachWorkflowRunInfo.Code ?? string.Empty,
                    endTime = endTime,
                    error = eachWorkflowRunInfo.Error?.ToString() ?? string.Empty,
                    name = logicApp.Name ?? string.Empty,
                    startTime = startTime,
                    status = (LogicAppWorkflowStatus)(eachWorkflowRunInfo.Status != null ? (int)eachWorkflowRunInfo.Status : 0),
                    workflowType = eachWorkflowRunInfo.Type ?? string.Empty,
                    duration = duration
                });

            }

            #endregion gather all the work false run and update the count

            #region gather the highest date count from the workflow runs

            // Get the highest lastmodified date from the workflows.
            azureLogicAppsWithAlldata.properties.Add(eachWorkflowRun.Max(s => s.EndTime)?.ToString("o")); // workflow runs - lastModified value

            // Fourth and last positional property.
            azureLogicAppsWithAlldata.properties.Add(subscriptionName);

            // Triggers are fetched once here and walked in the loop below.
            var workflowTriggers = azureLogicAppsManager.GetWorkflowTriggers(parts[4], logicAppName);

            #endregion gather the highest date count from the workflow runs

            //Workflow triggers from workflow run
            azureLogicAppsWithAlldata.workflowTriggerCollection = new LogicAppWorkflowTriggerCollection();

            #region gather all the workflow false trigger details and update the count

            // Collects the histories of every trigger into one flat list. It feeds both the
            // trigger history collection and the history graph.
            List<WorkflowTriggerHistory> listOfTriggerHistoryData = new List<WorkflowTriggerHistory>();
            foreach (var eachWorkflowTrigger in workflowTriggers)
            {
                // One history request per trigger. Histories are gathered for each trigger before
                // the rest of its fields are mapped.
                listOfTriggerHistoryData.AddRange(azureLogicAppsManager.GetWorkflowTriggerHistories(parts[4], logicAppName, eachWorkflowTrigger.Name));

                if (eachWorkflowTrigger == null) { continue; }

                // The schedule lists start empty, so a trigger without a recurrence or schedule
                // still gets empty lists rather than null.
                var monthlyOccurrences = new LogicAppRecurrenceScheduleOccurrenceList();
                if (eachWorkflowTrigger?.Recurrence?.Schedule?.MonthlyOccurrences != null)
                {
                    // Keeps only monthly occurrences where both Day and Occurrence are set. Day is
                    // unwrapped with Value, and Occurrence with a 0 fallback that the filter makes
                    // unreachable.
                    monthlyOccurrences.AddRange(eachWorkflowTrigger?.Recurrence?.Schedule?.MonthlyOccurrences?.Select(mon => new { mon, mon.Day }).Where(a => a.Day != null)?.Select(a => new { a, a.mon.Occurrence })
                        ?.Where(a => a.Occurrence != null)?.Select(a => new LogicAppRecurrenceScheduleOccurrence { day = a.a.Day.Value, occurrence = a.a.mon.Occurrence ?? 0 }));
                }


                // Null entries in the SDK's nullable minute, hour and month-day lists are dropped
                // and the rest unwrapped. For example, a minutes list of 0, null and 30 becomes 0
                // and 30.
                var scheduleMinutes = new EntityObjects.Minutes();
                if (eachWorkflowTrigger?.Recurrence?.Schedule?.Minutes != null)
                    scheduleMinutes.AddRange(eachWorkflowTrigger.Recurrence.Schedule.Minutes.Where(m => m != null).Select(m => m.Value));
                var scheduleHours = new EntityObjects.Hours();
                if (eachWorkflowTrigger?.Recurrence?.Schedule?.Hours != null)
                    scheduleHours.AddRange(eachWorkflowTrigger.Recurrence.Schedule.Hours.Where(h => h != null).Select(h => h.Value));
                var scheduleMonthDays = new EntityObjects.MonthDays();
                if (eachWorkflowTrigger?.Recurrence?.Schedule?.MonthDays != null)
                    scheduleMonthDays.AddRange(eachWorkflowTrigger.Recurrence.Schedule.MonthDays.Where(d => d != null).Select(d => d.Value));

                // Week days are cast by integer value into the service's DayOfWeek enum, after
                // null entries are removed.
                var weekDays = new DaysOfWeekList();
                if (eachWorkflowTrigger?.Recurrence?.Schedule?.WeekDays != null)
                {
                    weekDays.AddRange(eachWorkflowTrigger?.Recurrence?.Schedule?.WeekDays.Select(week => new { week, daysOfWeek = week })
                        ?.Where(a => a.daysOfWeek != null)?.Select(a => (EntityObjects.DayOfWeek)a.daysOfWeek.Value));
                }

                // Each timestamp stays empty when Azure omits it. Otherwise it goes through
                // ConvertToUTCDateTimeString.
                string changedTime = string.Empty; string lastExecutionTime = string.Empty; string createdTime = string.Empty; string nextExecutionTime = string.Empty;

                if (eachWorkflowTrigger.ChangedTime != null)
                    changedTime = eachWorkflowTrigger.ChangedTime.ConvertToUTCDateTimeString();
                if (eachWorkflowTrigger.LastExecutionTime != null)
                    lastExecutionTime = eachWorkflowTrigger.LastExecutionTime.ConvertToUTCDateTimeString();
                if (eachWorkflowTrigger.CreatedTime != null)
                    createdTime = eachWorkflowTrigger.CreatedTime.ConvertToUTCDateTimeString();
                if (eachWorkflowTrigger.NextExecutionTime != null)
                    nextExecutionTime = eachWorkflowTrigger.NextExecutionTime.ConvertToUTCDateTimeString();
                // The provisioning state, frequency, state and status enums are each mapped by
                // integer value, with 0 as the default when absent. The recurrence end and start
                // times use the default DateTime ToString, not the UTC helper. trackingId carries
                // the trigger's resource Id.
                azureLogicAppsWithAlldata.workflowTriggerCollection.Add(new LogicAppWorkflowTrigger
                {
                    name = eachWorkflowTrigger.Name ?? string.Empty,
                    changedTime = changedTime,
                    lastExecutionTime = lastExecutionTime,
                    createdTime = createdTime,
                    nextExecutionTime = nextExecutionTime,
                    provisioningState = (LogicAppWorkflowProvisioningState)(eachWorkflowTrigger.ProvisioningState.HasValue ? (int)eachWorkflowTrigger.ProvisioningState.Value : 0),
                    recurrence = new LogicAppWorkflowTriggerRecurrence
                    {
                        endTime = eachWorkflowTrigger?.Recurrence?.EndTime?.ToString() ?? string.Empty,
                        frequency = (LogicAppRecurrenceFrequency)(eachWorkflowTrigger?.Recurrence?.Frequency != null ? (int)eachWorkflowTrigger.Recurrence.Frequency.Value : 0),
                        interval = eachWorkflowTrigger?.Recurrence?.Interval != null ? eachWorkflowTrigger.Recurrence.Interval.GetValueOrDefault() : 0,
                        schedule = new LogicAppRecurrenceSchedule
                        {
                            minutes = scheduleMinutes,
                            hours = scheduleHours,
                            monthDays = scheduleMonthDays,
                            monthlyOccurrences = monthlyOccurrences,
                            weekDays = weekDays,
                        },
                        startTime = eachWorkflowTrigger?.Recurrence?.StartTime?.ToString(),
                        timeZone = eachWorkflowTrigger?.Recurrence?.TimeZone ?? string.Empty
                    },
                    state = (LogicAppWorkflowState)(eachWorkflowTrigger.State != null ? (int)eachWorkflowTrigger.State : 0),
                    status = (LogicAppWorkflowStatus)((eachWorkflowTrigger.Status != null) ? (int)eachWorkflowTrigger.Status : 0),
                    workflowType = eachWorkflowTrigger.Type ?? string.Empty,
                    trackingId = eachWorkflowTrigger.Id ?? string.Empty
                });
            }

            #endregion gather all the workflow false trigger details and update the count

            // Version history of the workflow, mapped one entry per non-null version.
            var azureWorkflowVersions = azureLogicAppsManager.GetWorkflowVersions(parts[4], logicAppName);
            azureLogicAppsWithAlldata.workflowVersionCollection = new LogicAppWorkflowVersionCollection();

            #region gather all the version history data

            foreach (var eachWorkflowVersion in azureWorkflowVersions)
            {
                if (eachWorkflowVersion == null) { continue; }

                // Both times are filled only when both are present. If either is missing, both
                // stay empty.
                string changedTime = String.Empty, createdTime = string.Empty;
                if (eachWorkflowVersion.ChangedTime != null && eachWorkflowVersion.CreatedTime != null)
                {
                    changedTime = eachWorkflowVersion.ChangedTime.ConvertToUTCDateTimeString();
                    createdTime = eachWorkflowVersion.CreatedTime.ConvertToUTCDateTimeString();
                }
                // integrationAccount is filled with the version's own Id, Name and Type.
                // definition is the workflow definition's ToString text, or empty when there is
                // none.
                azureLogicAppsWithAlldata.workflowVersionCollection.Add(new LogicAppWorkflowVersion
                {
                    accessEndpoint = eachWorkflowVersion.AccessEndpoint ?? string.Empty,
                    changedTime = changedTime,
                    createdTime = createdTime,
                    definition = eachWorkflowVersion.Definition?.ToString() ?? string.Empty,
                    integrationAccount = new LogicAppResourceReference
                    {
                        id = eachWorkflowVersion.Id ?? string.Empty,
                        name = eachWorkflowVersion.Name ?? string.Empty,
                        resourceType = eachWorkflowVersion.Type ?? string.Empty,
                    },
                    state = (LogicAppWorkflowState)((eachWorkflowVersion.State != null) ? (int)eachWorkflowVersion.State.Value : 0),
                    version = eachWorkflowVersion.Version ?? string.Empty,
                });
            }
            #endregion gather all the version history data

            #region gather all the history data

            // Built from the flat history list gathered in the trigger loop, so it spans every
            // trigger of the workflow.
            azureLogicAppsWithAlldata.workflowTriggerHistoryCollection = new LogicAppWorkflowTriggerHistoryCollection();

            foreach (var eachWorkflowTriggerHistoryData in listOfTriggerHistoryData)
            {
                // Null histories are skipped here. The graph grouping below reads the same list
                // without this check.
                if (eachWorkflowTriggerHistoryData == null) { continue; }

                // As with runs, duration and times stay blank unless both start and end are
                // present.
                var duration = string.Empty; var startTime = string.Empty; var endTime = string.Empty;

                if (eachWorkflowTriggerHistoryData.StartTime != null && eachWorkflowTriggerHistoryData.EndTime != null)
                {
                    duration = Duration(Convert.ToDateTime(eachWorkflowTriggerHistoryData.StartTime), Convert.ToDateTime(eachWorkflowTriggerHistoryData.EndTime));
                    startTime = eachWorkflowTriggerHistoryData.StartTime.ConvertToUTCDateTimeString();
                    endTime = eachWorkflowTriggerHistoryData.EndTime.ConvertToUTCDateTimeString();
                }

                // name is the logic app name. The run reference holds the history entry's own Id,
                // Name and Type.
                azureLogicAppsWithAlldata.workflowTriggerHistoryCollection.Add(new LogicAppWorkflowTriggerHistory
                {
                    code = eachWorkflowTriggerHistoryData.Code ?? string.Empty,
                    endTime = endTime,
                    error = eachWorkflowTriggerHistoryData.Error?.ToString() ?? string.Empty,
                    isFired = eachWorkflowTriggerHistoryData.Fired.Value,
                    name = logicApp.Name ?? string.Empty,
                    run = new LogicAppResourceReference
                    {
                        id = eachWorkflowTriggerHistoryData.Id ?? string.Empty,
                        name = eachWorkflowTriggerHistoryData.Name ?? string.Empty,
                        resourceType = eachWorkflowTriggerHistoryData.Type ?? string.Empty,
                    },
                    startTime = startTime,
                    status = (LogicAppWorkflowStatus)(eachWorkflowTriggerHistoryData.Status != null ? (int)eachWorkflowTriggerHistoryData.Status : 0),
                    trackingId = eachWorkflowTriggerHistoryData.TrackingId ?? string.Empty,
                    workflowType = eachWorkflowTriggerHistoryData.Type ?? string.Empty,
                    duration = duration
                });
            }

            #endregion gather all the history data

            #region history data

            // Counts trigger histories per calendar day of EndTime, formatted "yyyy.MM.dd" and
            // parsed back to a DateTime for the x value. Entries with no EndTime share a null key,
            // which Convert.ToDateTime turns into DateTime.MinValue. For example, three histories
            // ending on one day give a single point with y = 3.
            var workflowTriggerHistoryGraphData = listOfTriggerHistoryData.GroupBy(s => s.EndTime?.ToString("yyyy.MM.dd")).
                   Select(grp => new AverageDataPoint { x = Helper.GetMilliSeconds(Convert.ToDateTime(grp.Key)), y = grp.Count() }).ToList();

            // The computed points are copied one by one into the AverageDataPoints collection
            // type.
            azureLogicAppsWithAlldata.logicAppsHistory = new AverageDataPoints();
            foreach (var g in workflowTriggerHistoryGraphData)
            {
                azureLogicAppsWithAlldata.logicAppsHistory.Add(new AverageDataPoint()
                {
                    x = g.x,
                    y = g.y
                });
            }

            #endregion history data

            #region workflow run action

            // One summary entry per distinct action name across all runs.
            azureLogicAppsWithAlldata.workflowRunActionCollection = new LogicAppWorkflowRunActionCollection();

            // Sorting by EndTime descending before grouping works because GroupBy keeps source
            // order inside each group. The first element of each group is therefore the action
            // with the latest end time, and null end times sort last.
            var groupedWorkflowActions = listOfActionWorkflowRuns.OrderByDescending(g => g.EndTime).GroupBy(s => s.Name).ToList();
            foreach (var group in groupedWorkflowActions)
            {
                if (!group.Any())
                {
                    continue;
                }

                var startTime = string.Empty; var endTime = string.Empty;

                // All fields of the summary are taken from that latest action. Its times stay
                // blank unless both are set.
                if (group.FirstOrDefault().StartTime != null && group.FirstOrDefault().EndTime != null)
                {
                    startTime = group.FirstOrDefault().StartTime.ConvertToUTCDateTimeString();
                    endTime = group.FirstOrDefault().EndTime.ConvertToUTCDateTimeString();
                }

                azureLogicAppsWithAlldata.workflowRunActionCollection.Add(new LogicAppWorkflowRunAction
                {
                    code = group.FirstOrDefault().Code ?? string.Empty,
                    workflowType = group.FirstOrDefault().Type ?? string.Empty,
                    endTime = endTime,
                    error = group.FirstOrDefault().Error?.ToString() ?? string.Empty,
                    name = group.FirstOrDefault().Name ?? string.Empty,
                    startTime = startTime,
                    status = (LogicAppWorkflowStatus)(group.FirstOrDefault().Status != null ? (int)group.FirstOrDefault().Status : 0),
                });
            }

            // Counts actions per day of EndTime across all runs, the same way as the history graph
            // above. Actions without an end time fall into the DateTime.MinValue bucket.
            var workflowRunActionGraphData = listOfActionWorkflowRuns.GroupBy(s => s.EndTime?.ToString("yyyy.MM.dd")).Select(grp => new AverageDataPoint
            {
                x = Helper.GetMilliSeconds(Convert.ToDateTime(grp.Key)),
                y = grp.Count()
            }).ToList();

            // The run-action points are copied into the AverageDataPoints type that logicAppsRuns
            // uses.
            azureLogicAppsWithAlldata.logicAppsRuns = new AverageDataPoints();
            foreach (var g in workflowRunActionGraphData)
            {
                azureLogicAppsWithAlldata.logicAppsRuns.Add(new AverageDataPoint()
                {
                    x = g.x,
                    y = g.y
                });
            }

            #endregion workflow run action

            return azureLogicAppsWithAlldata;
        }

        /// <summary>
        /// Get Logic App Manager
        /// </summary>
        /// <returns></returns>
        private static LogicAppsManager GetLogicAppsManager(GatewaySetting gatewaySetting, string subscriptionName)
        {
            // The subscription's stored client id, secret, tenant id and subscription id all come
            // from this lookup by name.
            var azureSubscription = SELVETRO.Plugin.Common.AzureADManager.GetAzureSubscription(subscriptionName);

            // A client-credentials token request scoped to the Azure management resource. The
            // manager gets its access token with it.
            var parameters = new AzureTokenRequest
            {
                client_id = azureSubscription.ClientId,
                client_secret = azureSubscription.SecertKey,
                grant_type = "client_credentials",
                resource = "https://management.core.windows.net/",
            };

            var httpClientHandler = new HttpClientHandler();

            // A proxy is attached only when a non-empty server is configured. Otherwise the
            // handler keeps its default proxy behaviour.
            if (gatewaySetting?.proxy?.server != null && !string.IsNullOrEmpty(gatewaySetting?.proxy?.server))
            {
                // ServicePointManager.SecurityProtocol is process-wide, so setting TLS 1.2 here
                // also affects every other connection in the process that relies on that setting.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                httpClientHandler.Proxy = SELVETRO.Plugin.Common.AzureADManager.GetWebProxy(gatewaySetting.proxy.ConvertGatewayProxy());
            }
            // The manager owns the handler from here on, together with the tenant and subscription
            // ids it needs to address Azure resources.
            LogicAppsManager logicApps = new LogicAppsManager(parameters, httpClientHandler, azureSubscription.TentantId, azureSubscription.SubscriptionId);
            return logicApps;
        }

        /// <summary>
        /// Picks the largest non-zero unit of the span, but prints the total in that unit. 1 day 18
        /// hours gives TotalDays 1.75, shown as "2 day(s)" with N0. 90 seconds gives "1.50
        /// minute(s)". 450 ms gives "450 milliseconds".
        /// </summary>
        private static string Duration(DateTime startTime, DateTime endTime)
        {
            var durationText = endTime.Subtract(startTime);
            if (durationText.Days != 0)
                return $"{durationText.TotalDays:N0} day(s)";
            if (durationText.Hours != 0)
                return $"{durationText.TotalHours:N0} hour(s)";
            if (durationText.Minutes != 0)
                return $"{durationText.TotalMinutes:N2} minute(s)";
            if (durationText.Seconds != 0)
                return $"{durationText.TotalSeconds:N2} second(s)";
            // Reached only when days, hours, minutes and seconds are all zero, so only the
            // millisecond component is left.
            return $"{durationText.Milliseconds} milliseconds";
        }

        /// <summary>
        /// Runs the numbered operation on the given apps through the plugin's LogicAppHelper. The
        /// operation is cast straight to LogicAppOperation, so it must match that enum's values.
        /// True is returned once the helper call returns; the return value carries no other
        /// outcome.
        /// </summary>
        public static bool LogicAppsOperation(string subscriptionName, int operation, AzureLogicAppList logicApps, BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting)
        {
            GatewayProxy gatewayProxy;
            // This also fills gatewayProxy, which the helper needs along with the mapped
            // environment.
            var environment = MapEnvironmentandProxySettings(bizTalkEnvironmentSetting, gatewaySetting, out gatewayProxy);
            var logicAppHelper = new LogicAppHelper(environment, subscriptionName, gatewayProxy);
            var logicAppsCollection = new LogicAppsCollection();
            // Only name, accessEndpoint, isOrphaned, changedTime and status are carried into the
            // plugin type. A null or empty changedTime becomes an empty string.
            logicAppsCollection.AddRange(logicApps.Select(item => new SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.AzureLogicApps
            {
                name = item.name,
                accessEndpoint = item.accessEndpoint,
                isOrphaned = item.isOrphaned,
                changedTime = string.IsNullOrEmpty(item.changedTime) ? string.Empty : item.changedTime,
                status = item.status
            }));
            logicAppHelper.LogicAppsOperation(subscriptionName, (LogicAppOperation)operation, logicAppsCollection);
            return true;
        }

        /// <summary>
        /// Convert the environment and proxy setting to plugIn Environment and Proxy setting
        /// </summary>
        /// <param name="bizTalkEnvironmentSetting"></param>
        /// <param name="proxySetting"></param>
        /// <param name="plugInProxySettings"></param>
        /// <returns></returns>
        internal static SELVETRO.Plugin.Common.BizTalkEnvironmentSetting MapEnvironmentandProxySettings(Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting proxySetting, out GatewayProxy plugInProxySettings)
        {
            // Starts as an empty proxy, so the out value is never null even when no proxy is
            // configured.
            plugInProxySettings = new GatewayProxy();

            if (proxySetting?.proxy != null)
            {
                // The stored password is decrypted only when it is non-empty. An empty or null
                // password becomes an empty string.
                plugInProxySettings = new GatewayProxy
                {
                    domain = proxySetting.proxy.domain,
                    password = !string.IsNullOrEmpty(proxySetting.proxy.password) ? RenreTroAesServer.DecryptString(proxySetting.proxy.password) : string.Empty,
                    port = proxySetting.proxy.port,
                    server = proxySetting.proxy.server,
                    useDefaultCredential = proxySetting.proxy.useDefaultCredential,
                    userName = proxySetting.proxy.userName
                };
            }

            // Only the id, name and the management database name and SQL instance are carried into
            // the plugin environment.
            return new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting
            {
                Id = bizTalkEnvironmentSetting.id,
                Name = bizTalkEnvironmentSetting.name,
                MgmtDbName = bizTalkEnvironmentSetting.mgmtDbName,
                MgmtDbSqlInstanceName = bizTalkEnvironmentSetting.mgmtDbSqlInstanceName
            };
        }
    }
}
