/*
 * Asks monitoring plugins for the status and issues of every configured monitor in a monitor group
 * data set, and writes the results back into that same object as a report. ConstructReport stores
 * the plugin handler in a static field and then calls ConstructSummaryHtml. That method walks each
 * group and monitor, maps plugin statuses and issues onto the business types, and builds per-topic
 * and per-subscription details for the Azure Service Bus topics monitor. GetOverallStatus reduces
 * statuses first per group and then across all groups. A failing monitor is caught and recorded as
 * PluginUnreacable without stopping the others. ConstructIssuesHtml renders issue details as HTML
 * tables grouped by monitor group and monitor name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.MonitorPlugin;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Newtonsoft.Json;
using IssueDetail = Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.MonitorPlugin.IssueDetail;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    /// <summary>
    /// Constructs the Monitoring issues report with plugin details
    /// </summary>
    
    internal class MonitorGroupReportGenerator
    {
        /// <summary>
        /// Used as the prefix of every log line, ahead of the method name.
        /// </summary>
        private const string className = "MonitorGroupReportGenerator";
        /// <summary>
        /// This field is static, so it holds the handler from the latest ConstructReport call that
        /// got past the null check. ConstructSummaryHtml reads it instead of taking a parameter, so
        /// it must be assigned before that method runs.
        /// </summary>
        private static PluginHandler pluginHandler = null;

        /// <summary>
        /// Issue descriptions are split at their first colon, and the text before it ("Topic" or
        /// "Subscription") decides whether an issue belongs to a topic or to one of its
        /// subscriptions.
        /// </summary>
        private const string COLON = ":";
        private const string ServiceBusTopic = "Topic";
        private const string ServiceBusSubscription = "Subscription";
        /// <summary>
        /// Per-topic details are built only for the monitor with these exact group and monitor
        /// names, compared case-sensitively.
        /// </summary>
        private const string TopicsMonitorGroupName = "Topics";
        private const string AzureTopicsMonitorName = "AzureServiceBusTopics";

        /// <summary>
        /// Returns the report and updates the groupData object in place. The updates include
        /// monitor statuses, issues, auto-correct flags and the overall status. xmlData is always
        /// empty.
        /// </summary>
        internal static BusinessService.EntityObjects.MonitorGroupReport ConstructReport(PluginHandler pHandler, BusinessService.EntityObjects.BizTalkEnvironmentSetting environment, Alarm alarm, BusinessService.EntityObjects.MonitorGroupData groupData, BusinessService.EntityObjects.GatewayProxy proxySettings)
        {
            // A null group list means nothing is configured, so the data is returned untouched
            // with NoMonitorsConfigured. The plugin is never called in this case and the static
            // handler is not replaced.
            if (groupData.monitorGroups == null)
            {
                BusinessService.EntityObjects.MonitorGroupData monitoringData = groupData;

                return new BusinessService.EntityObjects.MonitorGroupReport()
                {
                    xmlData = string.Empty,
                    monitorStatus = BusinessService.EntityObjects.MonitorStatus.NoMonitorsConfigured,
                    updatedMonitoringData = monitoringData
                };
            }

            // Assigns the plugin handler
            pluginHandler = pHandler;

            // These out values are filled by ConstructSummaryHtml. The status list is flat across
            // all groups, so one bad monitor anywhere decides the overall status.
            List<MonitorStatus> summaryMonitorStatus;
            bool summaryIsAutoCorrected;
            List<IssueDetail> issueDetail;
            // The business proxy settings are converted to the plugin's GatewayProxy type. The
            // returned object is the same groupData instance, now updated.
            BusinessService.EntityObjects.MonitorGroupData updatedMonitoringData = ConstructSummaryHtml(alarm, environment, groupData,
                PluginHandler.ConvertGatewayProxy(proxySettings), out summaryMonitorStatus, out summaryIsAutoCorrected, out issueDetail);

            // Example: plugin statuses [Ok, Warning, Error] give Critical, because Error takes
            // precedence over Warning.
            BusinessService.EntityObjects.MonitorStatus monitorStatus = GetOverallStatus(summaryMonitorStatus);
            updatedMonitoringData.monitorStatus = monitorStatus;

            return new BusinessService.EntityObjects.MonitorGroupReport()
            {
                xmlData = string.Empty,
                monitorStatus = monitorStatus,
                isAutoCorrected = summaryIsAutoCorrected,
                updatedMonitoringData = updatedMonitoringData
            };
        }

        #region Private methods

        /// <summary>
        /// Constructs the summary html.
        /// </summary>
        private static BusinessService.EntityObjects.MonitorGroupData ConstructSummaryHtml(Alarm alarm, BusinessService.EntityObjects.BizTalkEnvironmentSetting environment, BusinessService.EntityObjects.MonitorGroupData monitorGroupData,
                                                                                           GatewayProxy proxySettings, out List<MonitorStatus> overallStatuses, out bool overallIsAutoCorrected, out List<IssueDetail> overallIssues)
        {
            // All out values start empty or false, so a data set whose groups have no monitors
            // gives an empty status list, which GetOverallStatus turns into Ok.
            overallStatuses = new List<MonitorStatus>();
            overallIssues = new List<IssueDetail>();
            overallIsAutoCorrected = false;

            StringBuilder builder = new StringBuilder();

            var firstMonitorGroup = monitorGroupData.monitorGroups.FirstOrDefault();

            // Each group keeps its own status list and auto-correct flag for its own result. Every
            // monitor also feeds the overall lists.
            foreach (var monitorGroup in monitorGroupData.monitorGroups)
            {
                // Contains the monitor status for a monitor group. This will be used to aggregate the monitor status for each monitor group
                List<MonitorStatus> groupStatuses = new List<MonitorStatus>();
                bool groupIsAutoCorrected = false;

                foreach (var monitor in monitorGroup.monitors)
                {
                    var monitorDetails = monitor.serializedConfig;

                    // A monitor with null or empty config is skipped. The plugin is not called,
                    // and no status or issue is recorded for it, so it has no effect on either its
                    // group's status or the overall status. Its own monitorStatus is left as it
                    // was.
                    if (string.IsNullOrEmpty(monitor.serializedConfig))
                    {
                        builder.AppendLine(string.Format("<td style='{0}'>N/A</td>", "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;"));
                        continue;
                    }

                    // The try covers each monitor on its own. Any exception in parsing, the plugin
                    // call, issue mapping or topic details marks only this monitor as
                    // PluginUnreacable.
                    try
                    {
                        // The group type comes from the data set's name, not the group's name, and
                        // is parsed ignoring case. A name that matches no MonitorGroupType member
                        // throws and is handled by the catch below.
                        MonitorGroupType monitorGroupType = (MonitorGroupType)Enum.Parse(typeof(MonitorGroupType), monitorGroupData.name, true);

                        //Execute the method on PluginHandler and get the result of MonitorStatusResult. The monitorstatusresult should be of type issue and monitorstatus
                        MonitorStatus status = pluginHandler.GetMonitorStatus(new Guid(alarm.AlarmId),  environment, monitorGroupType, monitorGroup.name, monitor.name,
                                                                              monitorDetails, out var issues, out var isAutoCorrected, proxySettings);


                        // An entry is added even when the plugin returns no issues. If a later
                        // step throws, the catch adds a second entry for the same monitor.
                        overallIssues.Add(new IssueDetail()
                        {
                            MonitorGroupName = monitorGroup.name,
                            MonitorName = monitor.name,
                            Issues = issues
                        });

                        overallStatuses.Add(status);
                        groupStatuses.Add(status);

                        // Auto-correct flags are only ever raised here, never lowered. One
                        // corrected monitor marks its group, the overall result and the whole data
                        // set.
                        if (isAutoCorrected)
                        {
                            groupIsAutoCorrected = true;
                            overallIsAutoCorrected = true;
                            monitorGroupData.isAutoCorrected = true;
                        }

                        monitor.isAutoCorrected = isAutoCorrected;

                        // Any issues left on the monitor from earlier data are replaced by this
                        // run's issues.
                        monitor.issues = new BusinessService.EntityObjects.Issues();

                        foreach (var issue in issues)
                        {
                            BusinessService.EntityObjects.IssueType issueType;

                            switch (issue.IssueType)
                            {
                                case SELVETRO.Common.EntityObjects.Plugin.IssueType.Error:
                                    issueType = BusinessService.EntityObjects.IssueType.Error;
                                    break;
                                case SELVETRO.Common.EntityObjects.Plugin.IssueType.Warning:
                                    issueType = BusinessService.EntityObjects.IssueType.Warning;
                                    break;
                                default: // never here
                                    // The throw happens inside the try, so an unexpected issue
                                    // type makes the whole monitor PluginUnreacable and gets
                                    // logged.
                                    throw new ArgumentOutOfRangeException();
                            }


                            BusinessService.EntityObjects.MonitorErrorDescriptions monitoringErrorDescriptions = new BusinessService.EntityObjects.MonitorErrorDescriptions();

                            // Both limits are read from global properties once per issue. A value
                            // that fails to parse becomes 0. A list limit of 0 keeps no
                            // descriptions at all.
                            int.TryParse(DatabaseHelper.GetGlobalPropertyValue(BusinessService.Utility.GlobalProperties.EMAIL_ERROR_DESCRIPTION_LIST_COUNT), out var EMAIL_ERROR_DESCRIPTION_LIST_COUNT);
                            int.TryParse(DatabaseHelper.GetGlobalPropertyValue(BusinessService.Utility.GlobalProperties.EMAIL_ERROR_DESCRIPTION_CHAR_COUNT), out var EMAIL_ERROR_DESCRIPTION_CHAR_COUNT);

                            if (issue.MonitoringDescriptions != null)
                            {
                                foreach (var item in issue.MonitoringDescriptions)
                                {
                                    // Later descriptions are still iterated but not added once the
                                    // limit is reached. Example: with a limit of 3 and 5
                                    // descriptions, only the first 3 are kept.
                                    if (monitoringErrorDescriptions.Count < EMAIL_ERROR_DESCRIPTION_LIST_COUNT)
                                    {
                                        var output = new BusinessService.EntityObjects.MonitorErrorDescription { key = item.Key };
                                        // Example: with a char limit of 10, a 25-character value
                                        // keeps its first 10 characters plus "...". A 10-character
                                        // value is kept whole.
                                        if (item.Value.Length <= EMAIL_ERROR_DESCRIPTION_CHAR_COUNT)
                                        {
                                            output.value = item.Value;
                                        }
                                        else
                                        {
                                            output.value = item.Value.Substring(0, EMAIL_ERROR_DESCRIPTION_CHAR_COUNT) + "...";
                                        }
                                        output.count = item.Count;
                                        monitoringErrorDescriptions.Add(output);
                                    }
                                }

                            }

                            // artifactConfiguredId is copied so the topic branch below can link
                            // this issue to a topic by its id.
                            var output1 = new BusinessService.EntityObjects.Issue()
                            {
                                artifactName = issue.ArtifactName,
                                optionalDetails = issue.OptionalDetails,
                                description = issue.IssueDescription,
                                type = issueType,
                                monitoringErrorDescriptions = monitoringErrorDescriptions,
                                artifactConfiguredId = issue.ArtifactConfiguredId
                            };

                            monitor.issues.Add(output1);
                        }

                        // Plugin statuses are mapped one to one onto the business enum (a plug-in's
                        // Error is its Critical). Any value not listed falls back to Unknown.
                        switch (status)
                        {
                            case MonitorStatus.Ok:
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.Ok;
                                break;
                            case MonitorStatus.Warning:
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.Warning;
                                break;
                            case MonitorStatus.Error:
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.Critical;
                                break;
                            case MonitorStatus.Unknown:
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.Unknown;
                                break;
                            case MonitorStatus.NoMonitorsConfigured: // this scenario never happens because before calling the plugin method we are checking looks into configured monitors or not.
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.NoMonitorsConfigured;
                                break;
                            default:
                                monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.Unknown;
                                break;
                        }

                        // This branch runs after monitor.issues is filled, because it sorts those
                        // issues into topics and subscriptions.
                        if ((monitorGroup.name == TopicsMonitorGroupName) && ((monitor.name == AzureTopicsMonitorName)))
                        {
                            monitor.additionalMonitoringDetails = new BusinessService.EntityObjects.AdditionalMonitoringDetails();
                            // The config is still intact at this point, because it is cleared only
                            // at the end of the try. It is read as XML into the list of topics.
                            List<MonitoringServiceBusTopic> tmpServiceBusTopics = MonitorConfigSerializer.Deserialize<MonitoringServiceBusTopics>(monitor.serializedConfig, PluginDataFormat.Xml);
                            foreach (var serviceBus in tmpServiceBusTopics)
                            {
                                var serviceBusMonitor = new BusinessService.EntityObjects.AdditionalMonitoringDetail()
                                {
                                    name = serviceBus.name,
                                    id = serviceBus.id.ToString(),
                                    monitorStatus = (BusinessService.EntityObjects.MonitorStatus)serviceBus.monitorStatus,
                                    overallSubscriptionsMonitorStatus = (BusinessService.EntityObjects.MonitorStatus)serviceBus.overallSubscriptionsMonitorStatus,
                                    issues = new BusinessService.EntityObjects.Issues(),
                                    childNodeMonitoringDetails = new BusinessService.EntityObjects.ChildNodeMonitoringDetails(),
                                };

                                // Subscriptions are walked only when the topic reports a positive
                                // subscription count.
                                if(serviceBus.subscriptionCount > 0)
                                {
                                    foreach (var subscription in serviceBus.subscriptions)
                                    {
                                        var subscriptionDetail = new BusinessService.EntityObjects.ChildNodeMonitoringDetail();
                                        subscriptionDetail.issues = new BusinessService.EntityObjects.Issues();
                                        subscriptionDetail.name = subscription.entityFullName;
                                        subscriptionDetail.monitorStatus = (BusinessService.EntityObjects.MonitorStatus)subscription.monitorStatus;
                                        // Subscriptions with NoMonitorsConfigured are still
                                        // listed, but with an empty issue list.
                                        if (subscriptionDetail.monitorStatus != BusinessService.EntityObjects.MonitorStatus.NoMonitorsConfigured)
                                        {
                                            foreach (var subscriptionMonitorIssue in monitor.issues)
                                            {
                                                // An issue belongs to this topic when its
                                                // artifactConfiguredId equals the topic id as a
                                                // string. It belongs to this subscription when the
                                                // text before its first colon is "Subscription" and
                                                // its artifact name is the subscription's full name.
                                                if (subscriptionMonitorIssue.artifactConfiguredId == serviceBusMonitor.id)
                                                {
                                                    int index = subscriptionMonitorIssue.description.IndexOf(COLON);
                                                    if (index > 0 && subscriptionMonitorIssue.description.Substring(0, index) == ServiceBusSubscription && subscriptionMonitorIssue.artifactName == subscription.entityFullName)
                                                    {
                                                        // A JSON round trip makes a separate copy, so
                                                        // trimming the copy's description leaves the entry
                                                        // in monitor.issues unchanged.
                                                        var subscriptionIssue = JsonConvert.DeserializeObject<BusinessService.EntityObjects.Issue>(JsonConvert.SerializeObject(subscriptionMonitorIssue));
                                                        int subcriptionNameIndexOnDescription = subscriptionMonitorIssue.description.IndexOf(subscription.entityFullName);
                                                        // Example: with name "t1/s1" and description
                                                        // "Subscription: t1/s1 is disabled", the name starts
                                                        // at 14. The copy's description becomes " is
                                                        // disabled". If the name is not found (-1), the
                                                        // description stays whole.
                                                        if (subcriptionNameIndexOnDescription > 0)
                                                        {
                                                            string intermIssue = subscriptionIssue.description.Substring(subcriptionNameIndexOnDescription + subscription.entityFullName.Length);
                                                            subscriptionIssue.description = intermIssue;
                                                        }

                                                        subscriptionDetail.issues.Add(subscriptionIssue);
                                                    }
                                                }
                                            }
                                        }
                                        serviceBusMonitor.childNodeMonitoringDetails.Add(subscriptionDetail);
                                    }
                                }

                                // Topic-level issues are the matching-id issues whose description
                                // has a colon after position 0 and whose prefix is anything but
                                // "Subscription". Example: "Topic: size limit" is kept.
                                // "Subscription: …" and descriptions without a colon are not.
                                foreach (var monitorIssue in monitor.issues)
                                {
                                    if (monitorIssue.artifactConfiguredId == serviceBusMonitor.id)
                                    {
                                        int index = monitorIssue.description.IndexOf(COLON);
                                        if (index > 0)
                                        {
                                            if (monitorIssue.description.Substring(0, index) == ServiceBusTopic || monitorIssue.description.Substring(0, index) != ServiceBusSubscription)
                                            {
                                                serviceBusMonitor.issues.Add(monitorIssue);
                                            }
                                        }
                                    }
                                }

                                serviceBusMonitor.isAnyIssues = serviceBusMonitor.issues?.Count > 0 ? true : false;
                                monitor.additionalMonitoringDetails.Add(serviceBusMonitor);
                            }
                        }

                        // The config is cleared on success and also in the catch below. Every
                        // monitor that reached this point therefore leaves without its serialized
                        // config.
                        monitor.serializedConfig = string.Empty;
                    }
                    catch (Exception exception)
                    {
                        // Updates already made to this monitor before the exception, such as
                        // issues or the auto-correct flag, are kept. The description joins
                        // "Monitor Error" and the exception message with no separator.
                        overallIssues.Add(new IssueDetail()
                        {
                            MonitorGroupName = monitorGroup.name,
                            MonitorName = monitor.name,
                            Issues = new List<SELVETRO.Common.EntityObjects.Plugin.Issue>()
                            {
                                new SELVETRO.Common.EntityObjects.Plugin.Issue()
                                {
                                    IssueDescription = "Monitor Error" + exception.Message,
                                    IssueType = SELVETRO.Common.EntityObjects.Plugin.IssueType.Error
                                }
                            }
                        });

                        // PluginUnreacable ranks highest in GetOverallStatus, so this failure
                        // decides both the group status and the overall status.
                        overallStatuses.Add(MonitorStatus.PluginUnreacable);
                        groupStatuses.Add(MonitorStatus.PluginUnreacable);
                        monitor.serializedConfig = string.Empty;
                        monitor.monitorStatus = BusinessService.EntityObjects.MonitorStatus.PluginUnreacable;
                        LogError("ConstructSummaryHtml", string.Format("Exception occured while calling the underlying monitoring plugin. MonitorGroupName = {0}, MonitorName = {1}, Exception: {2}", monitorGroup.name, monitor.name, exception));
                    }
                }//Monitor foreach end.
                // Only this group's statuses count. A group whose monitors all lack config gets
                // Ok.
                var monitorGroupStatus = GetOverallStatus(groupStatuses);
                monitorGroup.monitorStatus = monitorGroupStatus;
                monitorGroup.isAutoCorrected = groupIsAutoCorrected;
            }//Monitor group foreach end.

            return monitorGroupData;
        }

        

        /// <summary>
        /// Builds one HTML section per monitor group name, in order of first appearance. Within a
        /// section, rows are grouped by monitor name, with one row per Warning or Error issue.
        /// Example: caption "Current" and group "Hosts" give the heading "Current Issues for
        /// Hosts".
        /// </summary>
        private static string ConstructIssuesHtml(string caption, IEnumerable<IssueDetail> issueDetails)
        {
            // Error format
            var errorBox = HtmlEmailHelper.ConstructErrorBox();

            // Warning Format
            var warningbox = HtmlEmailHelper.ConstructWarningBox();

            var groupedIssueDetails = issueDetails.GroupBy(w => w.MonitorGroupName).Select(g => new
            {
                monitorGroupName = g.Key,
                monitorGroupIssues = g
            }).ToList();

            string htmlResult = string.Empty;
            foreach (var monitorGrroup in groupedIssueDetails)
            {
                bool isNeedToAddGroup = false;
                // The heading is built before the rows, but it is used only if the group turns out
                // to have issues.
                string monitorGroupIssuesHeading = string.Format("{0} Issues for {1}", caption, monitorGrroup.monitorGroupName);
                StringBuilder builder = new StringBuilder();
                // The table style is written into the opening table tag, so the built text is used as it is.
                builder.AppendLine("<table style='border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;'>");

                var groupedMonitorDetails = monitorGrroup.monitorGroupIssues.GroupBy(w => w.MonitorName).Select(g => new
                {
                    monitorName = g.Key,
                    issues = g
                }).ToList();

                foreach (var issueDetail in groupedMonitorDetails)
                {
                    foreach (var issueDetailDetail in issueDetail.issues)
                    {
                        // Details with a null or empty issue list add no rows, and they do not
                        // make the group appear.
                        if (issueDetailDetail.Issues != null && issueDetailDetail.Issues.Any())
                        {
                            foreach (var issue in issueDetailDetail.Issues)
                            {
                                // The two row formats differ only in the leading box: warningbox
                                // marks a Warning and errorBox marks an Error.
                                if (issue.IssueType == SELVETRO.Common.EntityObjects.Plugin.IssueType.Warning)
                                {
                                    builder.AppendLine(string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>{2}:</b> {3}</td></tr>", "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", warningbox, issueDetail.monitorName, issue.IssueDescription));
                                }

                                if (issue.IssueType == SELVETRO.Common.EntityObjects.Plugin.IssueType.Error)
                                {
                                    builder.AppendLine(string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>{2}:</b> {3}</td></tr>", "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;", errorBox, issueDetail.monitorName, issue.IssueDescription));
                                }
                            }

                            isNeedToAddGroup = true;
                        }
                    }
                }

                builder.AppendLine("</table>");

                // Groups with no issues produce nothing, so an input without any issues returns an
                // empty string.
                if (isNeedToAddGroup)
                {
                    string htmlTable = builder.ToString();
                    string graph = HtmlEmailHelper.ConstructHtmlSection(monitorGroupIssuesHeading, htmlTable, true);
                    // Sections are appended one after another in group order, with nothing between
                    // them.
                    htmlResult += graph;
                }

            }
            return htmlResult;
        }

        /// <summary>
        /// Precedence is PluginUnreacable, then Error, then Warning. After that the result is Ok if
        /// every status is Ok or NoMonitorsConfigured. An empty list gives Ok, since 0 equals 0.
        /// </summary>
        internal static BusinessService.EntityObjects.MonitorStatus GetOverallStatus(List<MonitorStatus> overallStatuses)
        {
            // Each status is compared against the plugin enum. A plugin Error is reported as
            // business Critical.
            if (overallStatuses.Where(c => c == MonitorStatus.PluginUnreacable).Any())
                return BusinessService.EntityObjects.MonitorStatus.PluginUnreacable;

            if (overallStatuses.Where(c => c == MonitorStatus.Error).Any())
                return BusinessService.EntityObjects.MonitorStatus.Critical;

            if (overallStatuses.Where(c => c == MonitorStatus.Warning).Any())
                return BusinessService.EntityObjects.MonitorStatus.Warning;

            // Example: [Ok, NoMonitorsConfigured] has 2 matching statuses out of 2, so the result
            // is Ok.
            var statuses = overallStatuses.Where(c => c == MonitorStatus.Ok || c == MonitorStatus.NoMonitorsConfigured);
            if (overallStatuses.Count() == statuses.Count())
                return BusinessService.EntityObjects.MonitorStatus.Ok;

            // This check is reached only when some status is outside the Ok, NoMonitorsConfigured,
            // Error, Warning and PluginUnreacable cases. Example: [Ok, NoMonitorsConfigured,
            // Unknown] fails the count check (2 of 3) and returns NoMonitorsConfigured.
            if (overallStatuses.Where(c => c == MonitorStatus.NoMonitorsConfigured).Any())
                return BusinessService.EntityObjects.MonitorStatus.NoMonitorsConfigured;

            // Both remaining paths return Unknown. Example: [Unknown, Ok] gives Unknown.
            var unknownStatuses = overallStatuses.Where(c => c == MonitorStatus.Unknown);
            if (unknownStatuses.Any())
                return BusinessService.EntityObjects.MonitorStatus.Unknown;

            return BusinessService.EntityObjects.MonitorStatus.Unknown;
        }

        #endregion Private methods

        #region Log
        /// <summary>
        /// Writes an info line under the CreateMailActivity category in the form
        /// "MonitorGroupReportGenerator:method. message".
        /// </summary>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.CreateMailActivity, $"{className}:{methodName}. {message}");
        }

        /// <summary>
        /// Same format as LogInfo at error level. ConstructSummaryHtml uses it to record each
        /// monitor whose plugin call or mapping threw.
        /// </summary>
        private static void LogError(string methodName, string message)
        {
            Logger.Error(InfotrackServiceType.CreateMailActivity, $"{className}:{methodName}. {message}");
        }

        #endregion Log
    }
}
