/*
 * Reads Azure Logic Apps data through a LogicAppsManager and reshapes it into this service's
 * entity objects. It also forwards enable, disable and resubmit style operations to a plugin
 * helper. Read paths always start in GetLogicAppsManager, which builds a client-credentials token
 * request from the subscription looked up by name, and optionally routes traffic through the
 * gateway proxy. List queries fetch every logic app and then filter and trim in memory. The detail
 * query makes a chain of manager calls (runs, run actions, triggers, trigger histories, versions)
 * and turns the results into collections and per-day chart points. Write operations go through
 * MapEnvironmentandProxySettings, which converts local settings into the plugin's types before the
 * plugin helper is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using SELVETRO.Common.Azure.Managers;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.Azure.Models;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest.Azure.OData;
using SELVETRO.Plugin.Azure.LogicApps;
using Helper = Zalvofen.RenreTro.BusinessService.Utility.Helper;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using AzureLogicApps = Zalvofen.RenreTro.BusinessService.EntityObjects.AzureLogicApps;
using AzureSubscription = Zalvofen.RenreTro.BusinessService.EntityObjects.AzureSubscription;
using DayOfWeek = Zalvofen.RenreTro.BusinessService.EntityObjects.DayOfWeek;
using GatewayProxy = SELVETRO.Plugin.Common.GatewayProxy;
using PluginBizTalkEnvironmentSetting = SELVETRO.Plugin.Common.BizTalkEnvironmentSetting;
using PluginAzureLogicApps = SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.AzureLogicApps;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using System.Net.Http;
using PropertiesList = Zalvofen.RenreTro.BusinessService.EntityObjects.PropertiesList;


namespace Zalvofen.RenreTro.BusinessService.Azure
{
    /// <summary>
    /// Stateless static facade apart from the shared AES instance; every call builds a fresh
    /// LogicAppsManager or LogicAppHelper, so nothing is cached between requests.
    /// </summary>
    public class LogicAppsService
    {
        /// <summary>
        /// Shared instance used only to decrypt the stored proxy password in
        /// MapEnvironmentandProxySettings.
        /// </summary>
        private static RenreTroAES RenreTroAesServer = new RenreTroAES();
        /// <summary>
        /// Position of the resource group in an Azure resource ID split on '/'. For example
        /// "/subscriptions/s1/resourceGroups/rg1/providers/..." splits into "", "subscriptions",
        /// "s1", "resourceGroups", "rg1", so index 4 is "rg1".
        /// </summary>
        private static int _resourceGroupIndex = 4;
        /// <summary>
        /// These strings are matched exactly, case included, against filterItem.member in
        /// GetLogicApps and against columnName in GetLogicAppsColumnValues; a member spelled any
        /// other way is silently ignored.
        /// </summary>
        private const string _filterLogicAppsName = "Logic Apps Name";
        private const string _filterAccessEndpoint = "Access Endpoint";
        private const string _filterResourceGroup = "Resource Group";
        private const string _filterStatus = "Status";
        private const string _filterModifiedDateTime = "Modified Date Time";



        /// <summary>
        /// Filters are applied one after another to the same list, so several descriptors combine
        /// as AND. For example, a resource group filter "rg1" followed by a name Contains "order"
        /// keeps only apps in rg1 whose name contains "order". The bizTalkEnvironmentSetting
        /// argument is not read here.
        /// </summary>
        internal static AzureLogicAppList GetLogicApps(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting, string subscriptionName, CompositeFilter compositeFilter, int maxMatches)
        {
            var logicApps = new AzureLogicAppList();
            // The full list for the subscription is fetched first; all filtering below happens in
            // memory rather than in the Azure query.
            var list = GetAzureLogicAppsList(gatewaySetting, subscriptionName);
            if (compositeFilter?.filterDescriptorCollection?.Count > 0)
            {
                foreach (var filterItem in compositeFilter.filterDescriptorCollection)
                {
                    if (filterItem.member == _filterResourceGroup)
                    {
                        // Exact, case-sensitive match on the resource group segment parsed from
                        // the resource ID.
                        list = list.Where(filterLogicApp => filterLogicApp.resourceGroup.Equals(filterItem.value)).ToList();
                    }
                    if (filterItem.member == _filterStatus)
                    {
                        // Compares the enum member name, so the filter value must be spelled
                        // exactly like a LogicAppsStatus name, for example "Enabled".
                        list = list.Where(filterLogicApp => filterLogicApp.status.ToString().Equals(filterItem.value)).ToList();
                    }
                    if (filterItem.member == _filterLogicAppsName)
                    {
                        // Only Contains is recognised; any other operator is treated as "does not
                        // contain" and removes the matching apps from the list.
                        if (filterItem.filterOperator == FilterOperator.Contains)
                        {
                            list = list.Where((filterLogicApp) => filterLogicApp.name.Contains(filterItem.value)).ToList();
                        }
                        else
                        {
                            // Except also removes duplicates by the element type's equality, and
                            // it keeps the order of the remaining items.
                            list = list.Except(list.Where(filterLogicApp => filterLogicApp.name.Contains(filterItem.value))).ToList();
                        }

                    }
                    {
                        // The same Contains or "does not contain" pattern as for the name, applied
                        // to the access endpoint URL.
                        if (filterItem.member == _filterAccessEndpoint)
                        {
                            if (filterItem.filterOperator == FilterOperator.Contains)
                            {
                                list = list.Where(filterLogicApp => filterLogicApp.accessEndpoint.Contains(filterItem.value)).ToList();
                            }
                            else
                            {
                                list = list.Except(list.Where(filterLogicApp => filterLogicApp.accessEndpoint.Contains(filterItem.value))).ToList();
                            }
                        }
                        // Only the two inclusive comparison operators do anything. Any other
                        // operator leaves the list unchanged, and two descriptors give a closed
                        // date range. Both sides go through the same Helper conversion, so the
                        // round-trip "o" string stored in changedTime is compared against the
                        // filter value in a common form.
                        if (filterItem.member == _filterModifiedDateTime)
                        {
                            if (filterItem.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                            {
                                list = list.Where(filterLogicApp => Helper.ConvertDateTimeToBizTalkDb(filterLogicApp.changedTime) >= Helper.ConvertDateTimeToBizTalkDb(filterItem.value)).ToList();
                            }
                            if (filterItem.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                            {
                                list = list.Where(filterLogicApp => Helper.ConvertDateTimeToBizTalkDb(filterLogicApp.changedTime) <= Helper.ConvertDateTimeToBizTalkDb(filterItem.value)).ToList();
                            }
                        }
                    }
                }
            }
            // A maxMatches of zero or less means no limit. Otherwise only the first maxMatches
            // apps that survived filtering are returned, in manager order.
            logicApps.AddRange(maxMatches > 0 ? list.Take(maxMatches).ToList() : list);
            return logicApps;
        }

        /// <summary>
        /// Supplies the distinct values a UI can offer for a filter column. Resource group values
        /// come from live data, while status values are a fixed pair. Any other column name yields
        /// an empty list.
        /// </summary>
        internal static ValueList GetLogicAppsColumnValues(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting, string subscriptionName, string columnName)
        {
            var valuesList = new ValueList();
            // The whole app list is fetched even for the Status column, whose values do not depend
            // on it.
            var list = GetAzureLogicAppsList(gatewaySetting, subscriptionName);
            switch (columnName)
            {
                case _filterResourceGroup:
                    // Distinct removes repeats, so five apps spread over two groups give two
                    // values, in order of first appearance.
                    valuesList.AddRange(list.Select(logicApps => logicApps.resourceGroup).Distinct().ToList());
                    break;
                case _filterStatus:
                    // Only Disabled and Enabled are offered, even if LogicAppWorkflowState has
                    // further members.
                    valuesList.Add(LogicAppWorkflowState.Disabled.ToString());
                    valuesList.Add(LogicAppWorkflowState.Enabled.ToString());                                       
                    break;
                default:
                    break;
            };           
            return valuesList;
        }

        /// <summary>
        /// Maps every workflow in the subscription to an AzureLogicApps entry. The ODataQuery is
        /// created without a filter expression.
        /// </summary>
        private static List<AzureLogicApps> GetAzureLogicAppsList(GatewaySetting gatewaySetting, string subscriptionName)
        {            
            // Each call authenticates anew through GetLogicAppsManager.
            var logicApps = GetLogicAppsManager(gatewaySetting,subscriptionName).GetLogicApps(new ODataQuery<WorkflowFilter>());
            // Select is lazy; the projection runs when ToList materialises it on return.
            var logicAppsList = logicApps.Select(logicApp => new AzureLogicApps()
            {
                resourceId = logicApp.Id,
                name = logicApp.Name,
                resourceGroup = logicApp.Id.Split('/')[_resourceGroupIndex],
                status = (LogicAppsStatus)Enum.Parse(typeof(LogicAppsStatus), logicApp.State),
                accessEndpoint = logicApp.AccessEndpoint,
                changedTime = logicApp.ChangedTime.HasValue ? logicApp.ChangedTime.GetValueOrDefault().ToString("o") : null
            });
            // Enum.Parse throws ArgumentException if a workflow state is not a LogicAppsStatus
            // member name, which aborts the whole list. ChangedTime is stored in round-trip "o"
            // format, or null when Azure gives none.
            return logicAppsList.ToList();
        }

        /// <summary>
        /// Builds the detail view of one logic app. It makes one call for runs, one for actions per
        /// run, one for triggers, one for history per trigger, and one for versions. nextPageLink
        /// selects which page of runs is read; the returned link is stored so the caller can
        /// request the next page. Only the runs on that page feed the run actions and their chart.
        /// </summary>
        internal static AzureLogicApps GetAzureLogicAppsWithData(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string logicAppName, string nextPageLink)
        {
            var manager = GetLogicAppsManager(gatewaySetting, subscriptionName);
            var data = manager.GetLogicApp(resourceGroupName, logicAppName);
            // isOrphaned is set to true for every app loaded through this path.
            var azureLogicAppInfo = new AzureLogicApps()
            {
                resourceId = data.Id,
                name = data.Name,
                accessEndpoint = data.AccessEndpoint,
                resourceGroup = data.Id.Split('/')[_resourceGroupIndex],
                isOrphaned = true,
                changedTime = data.ChangedTime.HasValue ? data.ChangedTime.GetValueOrDefault().ToString("o") : null,
                status = (LogicAppsStatus)Enum.Parse(typeof(LogicAppsStatus), data.State),
                properties = new PropertiesList(),
                version = data.Version
            };
            // properties is a positional list. It gets the resource group (only when the ID has
            // more than five segments), then the location, then the latest run end time, then the
            // subscription name. Consumers reading it by index depend on this order.
            var resources = data.Id.Split('/');
            if (resources.Length > 5)
            {
                azureLogicAppInfo.properties.Add(resources[4]);
            }

            azureLogicAppInfo.properties.Add(data.Location);
            // The resource group passed on comes from the ID segment rather than the
            // resourceGroupName argument.
            var workflowRuns = manager.GetWorkflowRuns(resources[4], logicAppName, nextPageLink);
            azureLogicAppInfo.workflowRunCollection = new LogicAppWorkflowRunActionCollection();
            azureLogicAppInfo.nextPageLinkRuns = workflowRuns.NextPageLink;
            var workflowRunActionList = new List<WorkflowRunAction>();
            // Materialised once, because runs is enumerated again below for the latest end time.
            var runs = workflowRuns.ToArray();
            foreach (var run in runs)
            {
                // Actions of every run are collected here and later grouped by action name and by
                // day.
                workflowRunActionList.AddRange(manager.GetWorkflowRunActions(resources[4], logicAppName, run.Name));
                string duration = string.Empty;
                string endTime = string.Empty;
                string startTime = string.Empty;
                // Run times and duration stay empty strings unless both the start and the end are
                // present, so a run still in progress shows no duration.
                if (run.StartTime != null && run.EndTime != null)
                {
                    duration = Duration(Convert.ToDateTime(run.StartTime), Convert.ToDateTime(run.EndTime));
                    startTime = Helper.ConvertToUTCDateTimeString(run.StartTime);
                    endTime = Helper.ConvertToUTCDateTimeString(run.EndTime);
                }
                azureLogicAppInfo.workflowRunCollection.Add(new LogicAppWorkflowRunAction
                {                   
                    identifier = run.Name,
                    code = run.Code ?? string.Empty,
                    endTime = endTime,
                    error = run.Error?.ToString() ?? string.Empty,
                    name = data.Name ?? string.Empty,
                    startTime = startTime,
                    status = run.Status != null ? (LogicAppWorkflowStatus)Enum.Parse(typeof(LogicAppWorkflowStatus), run.Status) : LogicAppWorkflowStatus.NotSpecified,
                    workflowType = run.Type ?? string.Empty,
                    duration = duration
                });
            }
            // Max over a nullable selector skips runs without an end time and yields null when
            // none has one, or when the page is empty. In that case a null entry is added so the
            // positions of later properties do not shift.
            azureLogicAppInfo.properties.Add(runs.Max(s => s.EndTime).HasValue ? runs.Max(s => s.EndTime).GetValueOrDefault().ToString("o") : null);
            azureLogicAppInfo.properties.Add(subscriptionName);
            var workflowTriggers = manager.GetWorkflowTriggers(resources[4], logicAppName);
            azureLogicAppInfo.workflowTriggerCollection = new LogicAppWorkflowTriggerCollection();
            var workflowTriggersHistoryList = new List<WorkflowTriggerHistory>();
            foreach (var triggers in workflowTriggers)
            {
                // Trigger history is fetched for each trigger and kept for the history collection
                // and the per-day chart built after the versions.
                workflowTriggersHistoryList.AddRange(manager.GetWorkflowTriggerHistories(resources[4], logicAppName, triggers.Name));
                if (triggers != null)
                {
                    var monthlyOccurrenceLists = new LogicAppRecurrenceScheduleOccurrenceList();
                    var weeLists = new DaysOfWeekList();
                    if (triggers?.Recurrence?.Schedule?.MonthlyOccurrences != null)
                    {
                        // Keeps only monthly occurrences that have both a day and an occurrence
                        // number. The day is cast by numeric value into the local DayOfWeek enum,
                        // so the two enums must share the same numbering.
                        monthlyOccurrenceLists.AddRange(triggers?.Recurrence?.Schedule?.MonthlyOccurrences.Select(mon => new { mon, mon.Day }).Where(a => a.Day != null).Select(a => new { a, a.mon.Occurrence }).Where(a => a.Occurrence != null).Select(a => new LogicAppRecurrenceScheduleOccurrence { day = (DayOfWeek)a.a.Day.Value, occurrence = a.Occurrence.Value }));
                    }
                    if (triggers?.Recurrence?.Schedule?.WeekDays != null)
                    {
                        // Null week days are dropped before the same numeric cast.
                        weeLists.AddRange(triggers?.Recurrence?.Schedule?.WeekDays.Where(week => week != null).Select(week => (DayOfWeek)week.Value));
                    }
                    string changedTime = string.Empty;
                    string lastExecutionTime = string.Empty;
                    string createdTime = string.Empty;
                    string nextExecutionTime = string.Empty;
                    var hourList = new Hours();
                    var minutesList = new Minutes();
                    var monthDaysList = new MonthDays();
                    // Each empty list and empty string below is the default sent when the schedule
                    // or timestamp is absent, so consumers get empty values instead of nulls.
                    if (triggers.Recurrence?.Schedule?.MonthDays != null)
                    {
                        monthDaysList.AddRange(triggers.Recurrence.Schedule.MonthDays);
                    }
                    if (triggers.ChangedTime != null)
                    {
                        changedTime = Helper.ConvertToUTCDateTimeString(triggers.ChangedTime);
                    }
                    if (triggers.LastExecutionTime != null)
                    {
                        lastExecutionTime = Helper.ConvertToUTCDateTimeString(triggers.LastExecutionTime);
                    }
                    if (triggers.CreatedTime != null)
                    {
                        createdTime = Helper.ConvertToUTCDateTimeString(triggers.CreatedTime);
                    }
                    if (triggers.NextExecutionTime != null)
                    {
                        nextExecutionTime = Helper.ConvertToUTCDateTimeString(triggers.NextExecutionTime);
                    }

                    if (triggers.Recurrence?.Schedule?.Hours != null)
                    {
                        hourList.AddRange(triggers.Recurrence?.Schedule?.Hours);                      
                       
                    }
                    if (triggers.Recurrence?.Schedule?.Minutes != null)
                    {
                        minutesList.AddRange(triggers.Recurrence?.Schedule?.Minutes);                        
                    }

                    azureLogicAppInfo.workflowTriggerCollection.Add(new LogicAppWorkflowTrigger
                    {                        
                        name = triggers.Name ?? string.Empty,
                        changedTime = changedTime,
                        lastExecutionTime = lastExecutionTime,
                        createdTime = createdTime,
                        nextExecutionTime = nextExecutionTime,
                        provisioningState = triggers.ProvisioningState != null ? (LogicAppWorkflowProvisioningState)Enum.Parse(typeof(LogicAppWorkflowProvisioningState), triggers.ProvisioningState) : LogicAppWorkflowProvisioningState.NotSpecified,
                        recurrence = new LogicAppWorkflowTriggerRecurrence
                        {
                            endTime = triggers.Recurrence?.EndTime?.ToString() ?? string.Empty,
                            frequency = triggers.Recurrence?.Frequency != null ? (LogicAppRecurrenceFrequency)Enum.Parse(typeof(LogicAppRecurrenceFrequency), triggers.Recurrence?.Frequency) : LogicAppRecurrenceFrequency.NotSpecified,
                            interval = triggers.Recurrence?.Interval ?? 0,
                            schedule = new LogicAppRecurrenceSchedule
                            {
                                minutes = minutesList,
                                hours = hourList,
                                monthDays = monthDaysList,
                                monthlyOccurrences = monthlyOccurrenceLists,
                                weekDays = weeLists
                            },
                            startTime = triggers.Recurrence?.StartTime?.ToString(),
                            timeZone = triggers.Recurrence?.TimeZone ?? string.Empty
                        },
                        state = triggers.State != null ? (LogicAppWorkflowState)Enum.Parse(typeof(LogicAppWorkflowState), triggers.State) : LogicAppWorkflowState.NotSpecified,
                        status = triggers.Status != null ? (LogicAppWorkflowStatus)Enum.Parse(typeof(LogicAppWorkflowStatus), triggers.Status) : LogicAppWorkflowStatus.NotSpecified,
                        workflowType = triggers.Type ?? string.Empty,
                        trackingId = triggers.Id ?? string.Empty
                    });
                }

            }
            //Workflow Version
            var workflowVersions = manager.GetWorkflowVersions(resources[4], logicAppName);
            // Versions are copied one to one, skipping null entries.
            azureLogicAppInfo.workflowVersionCollection = new LogicAppWorkflowVersionCollection();

            foreach (var version in workflowVersions)
            {
                if (version != null)
                {
                    string changedTime = string.Empty;
                    string createdTime = string.Empty;
                    // Both timestamps are converted only when both exist; if either is missing,
                    // both stay empty.
                    if (version.ChangedTime != null && version.CreatedTime != null)
                    {
                        changedTime = Helper.ConvertToUTCDateTimeString(version.ChangedTime);
                        createdTime = Helper.ConvertToUTCDateTimeString(version.CreatedTime);
                    }

                    azureLogicAppInfo.workflowVersionCollection.Add(new LogicAppWorkflowVersion
                    {
                        accessEndpoint = version.AccessEndpoint ?? string.Empty,
                        changedTime = changedTime,
                        createdTime = createdTime,
                        definition = version.Definition?.ToString() ?? string.Empty,
                        integrationAccount = new LogicAppResourceReference
                        {
                            id = version.Id ?? string.Empty,
                            name = version.Name ?? string.Empty,
                            resourceType = version.Type ?? string.Empty
                        },
                        state = version.State != null ? (LogicAppWorkflowState)Enum.Parse(typeof(LogicAppWorkflowState), version?.State) : LogicAppWorkflowState.NotSpecified,
                        version = version.Version ?? string.Empty
                    });
                }
            }
            // Built from the histories of every trigger gathered in the trigger loop, in trigger
            // order.
            azureLogicAppInfo.workflowTriggerHistoryCollection = new LogicAppWorkflowTriggerHistoryCollection();
            foreach (var triggersHistory in workflowTriggersHistoryList)
            {
                if (triggersHistory != null)
                {
                    string duration = string.Empty;
                    string endTime = string.Empty;
                    string startTime = string.Empty;
                    // As with runs, duration and times are filled only when both the start and the
                    // end are present.
                    if (triggersHistory.StartTime != null && triggersHistory.EndTime != null)
                    {
                        duration = Duration(Convert.ToDateTime(triggersHistory.StartTime), Convert.ToDateTime(triggersHistory.EndTime));
                        startTime = Helper.ConvertToUTCDateTimeString(triggersHistory.StartTime);
                        endTime = Helper.ConvertToUTCDateTimeString(triggersHistory.EndTime);
                    }

                    azureLogicAppInfo.workflowTriggerHistoryCollection.Add(new LogicAppWorkflowTriggerHistory
                    {
                        code = triggersHistory.Code ?? string.Empty,
                        endTime = endTime,
                        error = triggersHistory.Error?.ToString() ?? string.Empty,                      
                        isFired = triggersHistory.Fired.Value,
                        name = data.Name ?? string.Empty,
                        run = new LogicAppResourceReference
                        {
                            id = triggersHistory.Id ?? string.Empty,
                            name = triggersHistory.Name ?? string.Empty,
                            resourceType = triggersHistory.Type ?? string.Empty
                        },
                        startTime = startTime,
                        status = triggersHistory.Status != null ? (LogicAppWorkflowStatus)Enum.Parse(typeof(LogicAppWorkflowStatus), triggersHistory.Status) : LogicAppWorkflowStatus.NotSpecified,
                        trackingId = triggersHistory.TrackingId ?? string.Empty,
                        workflowType = triggersHistory.Type ?? string.Empty,
                        duration = duration
                    });
                }
            }
            // Groups histories by end day as "yyyy.MM.dd" text and counts each day. For example,
            // three histories ending on the same day give one point with y = 3. Histories without
            // an end time share a null key, which Convert.ToDateTime turns into DateTime.MinValue.
            var triggerGraph = workflowTriggersHistoryList.GroupBy((s) => s.EndTime.HasValue ? s.EndTime.GetValueOrDefault().ToString("yyyy.MM.dd") : null).Select(grp => new AverageDataPoint { x = Helper.GetMilliSeconds(Convert.ToDateTime(grp.Key)), y = grp.Count() }).ToList();
            azureLogicAppInfo.logicAppsHistory = new AverageDataPoints();
            // Points are copied into an AverageDataPoints collection in the order GroupBy produced
            // them, which is the order each day first appears.
            foreach (var point in triggerGraph)
            {
                azureLogicAppInfo.logicAppsHistory.Add(new AverageDataPoint
                {
                    x = point.x,
                    y = point.y
                });
            }
            azureLogicAppInfo.workflowRunActionCollection = new LogicAppWorkflowRunActionCollection();
            // Sorting by end time descending before GroupBy means each group's first element is
            // the most recent occurrence of that action name. GroupBy keeps source order within a
            // group, and null end times sort last. The collection therefore shows the latest
            // execution of each distinct action.
            foreach (var group in workflowRunActionList.OrderByDescending(r => r.EndTime).GroupBy(x => x.Name).ToList())
            {
                if (group.Any())
                {
                    string startDate = string.Empty;
                    string endDate = string.Empty;
                    if (group.FirstOrDefault().StartTime != null && group.FirstOrDefault().EndTime != null)
                    {
                        startDate = Helper.ConvertToUTCDateTimeString(group.FirstOrDefault().StartTime);
                        endDate = Helper.ConvertToUTCDateTimeString(group.FirstOrDefault().EndTime);
                    }
                    azureLogicAppInfo.workflowRunActionCollection.Add(new LogicAppWorkflowRunAction
                    {
                        code = group.FirstOrDefault().Code ?? string.Empty,
                        workflowType = group.FirstOrDefault().Type ?? string.Empty,
                        endTime = endDate,
                        error = group.FirstOrDefault().Error?.ToString() ?? string.Empty,
                        name = group.FirstOrDefault().Name ?? string.Empty,
                        startTime = startDate,
                        status = group.FirstOrDefault().Status != null ? (LogicAppWorkflowStatus)Enum.Parse(typeof(LogicAppWorkflowStatus), group.FirstOrDefault().Status) : LogicAppWorkflowStatus.NotSpecified
                    });
                }
            }
            // The same per-day counting as the trigger chart, applied to all collected run
            // actions.
            var averageWorkFlowRunActions = workflowRunActionList.GroupBy((s) => s.EndTime.HasValue ? s.EndTime.GetValueOrDefault().ToString("yyyy.MM.dd") : null).Select(grp => new AverageDataPoint { x = Helper.GetMilliSeconds(Convert.ToDateTime(grp.Key)), y = grp.Count() }).ToList();
            azureLogicAppInfo.logicAppsRuns = new AverageDataPoints();
            foreach (var point in averageWorkFlowRunActions)
            {
                azureLogicAppInfo.logicAppsRuns.Add(new AverageDataPoint
                {
                    x = point.x,
                    y = point.y
                });
            }
            return azureLogicAppInfo;
        }

        /// <summary>
        /// Looks up the stored subscription by name and requests a client_credentials token for the
        /// management resource. The returned manager carries the tenant and subscription IDs from
        /// that record.
        /// </summary>
        private static LogicAppsManager GetLogicAppsManager(GatewaySetting gatewaySetting, string subscriptionName)
        {
            var azureSubscription = AzureADManager.GetAzureSubscription(subscriptionName);
            var azureTokenRequest = new AzureTokenRequest
            {
                client_id = azureSubscription.ClientId,
                client_secret = azureSubscription.SecertKey,
                grant_type = "client_credentials",
                resource = "https://management.core.windows.net/"
            };
            var handler = new HttpClientHandler();
            // With a proxy server configured, the process-wide ServicePointManager protocol is set
            // to TLS 1.2, which affects every connection in the process and not only this handler.
            // The handler is then routed through the converted gateway proxy. Without a proxy
            // server, the default handler settings are used.
            if(!string.IsNullOrEmpty(gatewaySetting?.proxy?.server))
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;                
                handler.Proxy = AzureADManager.GetWebProxy(GatewayHelper.ConvertGatewayProxy(gatewaySetting.proxy));
            }
            return new LogicAppsManager(azureTokenRequest, handler, azureSubscription.TentantId, azureSubscription.SubscriptionId);
        }

        /// <summary>
        /// Reports the largest non-zero unit with fractional totals. Days and hours are rounded to
        /// whole numbers, while minutes and seconds keep two decimals. For example, 1 day 6 hours
        /// gives "1 day(s)", and 90 seconds gives "1.50 minute(s)" under a culture with "." as
        /// decimal separator. Under one second, only the millisecond component is shown.
        /// </summary>
        private static string Duration(DateTime startTime, DateTime endTime)
        {
            TimeSpan duration = endTime.Subtract(startTime);
            if (duration.Days != 0)
            {
                return string.Format("{0:N0} day(s)", duration.TotalDays);
            }
            if (duration.Hours != 0)
            {
                return string.Format("{0:N0} hour(s)", duration.TotalHours);
            }
            if (duration.Minutes != 0)
            {
                return string.Format("{0:N2} minute(s)", duration.TotalMinutes);
            }
            if (duration.Seconds != 0)
            {
                return string.Format("{0:N2} second(s)", duration.TotalSeconds);
            }
            return string.Format("{0} milliseconds", duration.Milliseconds);
        }

        /// <summary>
        /// Sends the given run identifiers of one trigger to the plugin helper for resubmission.
        /// True is the only value returned; failures surface as exceptions from the helper.
        /// </summary>
        public static bool ResubmitLogicAppRuns(string workflowName, string resourceGroup, AzureSubscription subscription, string triggerName, List<string> identifier, BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting)
        {  
            GatewayProxy gatewayProxy;
            var bizTalkEnvironment = MapEnvironmentandProxySettings(bizTalkEnvironmentSetting, gatewaySetting,out gatewayProxy);
            var logicAppHandler = new LogicAppHelper(bizTalkEnvironment, subscription.SubscriptionName, gatewayProxy);                    
            // The subscription is passed by name only; the plugin helper resolves it from the
            // environment and proxy settings.
            logicAppHandler.ResubmitOperation(resourceGroup, workflowName, triggerName, identifier);

            return true;
        }

        /// <summary>
        /// The operation integer is cast directly to LogicAppOperation, so callers must use that
        /// enum's numbering. True is the only value returned.
        /// </summary>
        public static bool LogicAppsOperation(string subscriptionName, int operation, AzureLogicAppList logicApps, BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting gatewaySetting)
        {                        
            GatewayProxy gatewayProxy;
            var bizTalkEnvironment = MapEnvironmentandProxySettings(bizTalkEnvironmentSetting, gatewaySetting,out gatewayProxy);
            var logicAppHandler = new LogicAppHelper(bizTalkEnvironment, subscriptionName, gatewayProxy);
            
            var appList = new LogicAppsCollection();
            // Only the fields the plugin entity needs are copied. Status is converted by member
            // name, so a LogicAppsStatus value with no matching LogicAppStatus name throws. A null
            // changedTime becomes an empty string.
            appList.AddRange(logicApps.Select(item => new PluginAzureLogicApps
            {
                name = item.name,
                accessEndpoint = item.accessEndpoint,
                isOrphaned = item.isOrphaned,
                changedTime = !string.IsNullOrEmpty(item.changedTime) ? item.changedTime : string.Empty,
                status = (LogicAppStatus)Enum.Parse(typeof(LogicAppStatus), item.status.ToString())
            }));

            logicAppHandler.LogicAppsOperation(subscriptionName, (LogicAppOperation)operation, appList);
            return true;
        }

        /// <summary>
        /// Converts local settings into the plugin's types. The out proxy is never null: it is an
        /// empty GatewayProxy when no proxy is configured. bizTalkEnvironmentSetting must not be
        /// null, because its fields are read without a check.
        /// </summary>
        internal static PluginBizTalkEnvironmentSetting MapEnvironmentandProxySettings(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, GatewaySetting proxySetting,out GatewayProxy plugInProxySettings)
        {
            plugInProxySettings = new GatewayProxy();
            if (proxySetting?.proxy !=null)
            {
                 plugInProxySettings = new GatewayProxy
                {
                     domain=proxySetting.proxy.domain,
                    password=!string.IsNullOrEmpty(proxySetting.proxy.password) ? RenreTroAesServer.DecryptString(proxySetting.proxy.password) : string.Empty,                    
                    port=proxySetting.proxy.port,
                    server=proxySetting.proxy.server,
                    useDefaultCredential=proxySetting.proxy.useDefaultCredential,
                    userName=proxySetting.proxy.userName                    
                };                
            }

            // Only the id, name and management database settings are carried over to the plugin
            // environment.
            var bizTalkEnvironment = new PluginBizTalkEnvironmentSetting
            {
                Id = bizTalkEnvironmentSetting.id,
                Name = bizTalkEnvironmentSetting.name,
                MgmtDbName = bizTalkEnvironmentSetting.mgmtDbName,
                MgmtDbSqlInstanceName = bizTalkEnvironmentSetting.mgmtDbSqlInstanceName
            };
            return bizTalkEnvironment;
        }
    }
}
