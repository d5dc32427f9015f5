/*
 * Builds the application-health part of a notification email as an HTML string, and reports
 * whether any application counts as critical. The entry method reads the application names tied to
 * an alarm and environment. It expands each name into an extended application, attaches the host
 * instances that application's artifacts run on, and checks criticality against the alarm's
 * threshold. It then renders a summary table and a section of issues for each affected
 * application, and places both in an outer layout table. Every method is static and shares only
 * the style constants. Host instances must be attached before any host health check reads them.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
    using Zalvofen.RenreTro.BusinessService.Main;
    using Zalvofen.RenreTro.InfoTrack.Utility.Common;
    using Zalvofen.RenreTro.InfoTrack.Utility.Database;
    using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

    /// <summary>
    /// This class is used to construct the summary report for the "BizTalk Server Monitoring" application.
    /// </summary>
    internal class ApplicationReport
    {
        /// <summary>
        /// Border-free style for the outer layout table, which only stacks the summary section
        /// above the issues sections.
        /// </summary>
        private const string ReportTableStyle = "border-width:0px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";

        /// <summary>
        /// Bordered style written into the opening tag of the summary table and each issues table.
        /// </summary>
        private const string TableStyle = "border-width:1px; border-spacing:2px; border-style:solid; border-color:gray; border-collapse:collapse;";

        /// <summary>
        /// Header and cell styles are currently identical strings, both with white text, so
        /// changing one does not restyle the other.
        /// </summary>
        private const string TableHeaderStyle = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";

        private const string TableCellStyle = "text-align:left; color:#FFF; border-width:1px; border-style:solid; border-color:gray; padding:5px;";

        /// <summary>
        /// Constructs the application report html.
        /// </summary>
        /// <param name="environment">
        /// The environment.
        /// </param>
        /// <param name="alarm">
        /// The alarm.
        /// </param>
        /// <param name="hostInstancesInEnvironment">
        /// The host Instances In Environment.
        /// </param>
        /// <param name="isCritical">
        /// If any application is out of healthy status, it will set as true else as false.
        /// </param>
        /// <returns>
        /// Returns application summary as html string.
        /// </returns>
        internal static string ConstructApplicationReportHtml(
            BizTalkEnvironmentSetting environment,
            Alarm alarm,
            BizTalkHostInstances hostInstancesInEnvironment, out bool isCritical)
        {
            // The out parameter is set first because of the early return below: with no
            // applications the caller gets an empty string and false.
            isCritical = false;

            // This list drives the whole report; each later step works on the applications named
            // here.
            List<string> applicationNamesForAlarm = DatabaseHelper.GetApplicationNamesInEnvironmentForAlarm(alarm.AlarmId, environment.id);

            LogInfo("ConstructApplicationReportHtml", string.Format("Application Count: {0}, in Environment : {1} for alarm. (if count=0, no emails will be generated)", applicationNamesForAlarm.Count, environment.mgmtDbSqlInstanceName));

            // Placeholders are {0} outer style, {1} summary section, {2} issues sections. The HTML
            // parts go in as format arguments, not as the format string, so braces inside them are
            // not parsed.
            string applicationTemplate = "<table style='{0}'>{1}{2}</table><br/>";

            // ReSharper disable once UseStringInterpolation
            if (applicationNamesForAlarm.Count == 0)
            {
                // The empty string tells the caller there is nothing to report; the log message
                // above notes that no email follows in that case.
                return string.Empty;
            }

            LogInfo(
                "ConstructApplicationReportHtml",
                string.Format("Getting Extended Properties for Applications. Applications Count:{0} for Environment: {1} and Alarm {2}.(Start):", applicationNamesForAlarm.Count, environment.mgmtDbSqlInstanceName, alarm.Name));
            // Besides loading each application, this step fills each one's biztalkHostInstances,
            // which IsAnyApplicationInCriticalState and both render methods read.
            List<BizTalkApplicationExtended> applicationsForReport = GetBizTalkApplicationExtended(applicationNamesForAlarm, environment, hostInstancesInEnvironment);

            LogInfo(
                "ConstructApplicationReportHtml",
                string.Format("Getting Extended Properties for Applications. Applications Count:{0} for Environment: {1} and Alarm {2}.(End):", applicationNamesForAlarm.Count, environment.mgmtDbSqlInstanceName, alarm.Name));

            // Only maxSuspendInstCount is read from the threshold in this class.
            ApplicationThreshold threshold = DatabaseHelper.GetApplicationThreshold(alarm.AlarmId, environment.id);

            // Criticality is worked out on its own rules, separately from what the two render
            // methods show.
            isCritical = IsAnyApplicationInCriticalState(applicationsForReport, threshold);

            string summaryPart = ConstructApplicationsSummaryHtml(applicationsForReport);
            // This part is empty when no application meets an issue condition, leaving only the
            // summary in the outer table.
            string issuesPart = ConstructApplicationIssuesHtml(applicationsForReport, threshold);
            applicationTemplate = string.Format(applicationTemplate, ReportTableStyle, summaryPart, issuesPart);

            return applicationTemplate;
        }

        /// <summary>
        /// Builds one row per application with seven cells, in the same order as the header: name,
        /// receive, send, orchestration, host instance status, suspended count and last suspended
        /// time. Each artifact cell shows N/A when the application has none of that kind, otherwise
        /// a Critical or Healthy box.
        /// </summary>
        private static string ConstructApplicationsSummaryHtml(IEnumerable<BizTalkApplicationExtended> applications)
        {
            // The boxes are built once and reused in every row and cell.
            string errorBox = HtmlEmailHelper.ConstructErrorBox();
            string goodBox = HtmlEmailHelper.ConstructGoodBox();
            string warningBox = HtmlEmailHelper.ConstructWarningBox();

            StringBuilder summariesOfApplications = new StringBuilder();
            // The table and header styles are written into their tags here.
            summariesOfApplications.AppendLine("<table style='" + TableStyle + "'>");
            // The header columns must stay in the same order as the cells appended in the loop
            // below, or values land under the wrong heading.
            summariesOfApplications.AppendLine(string.Format("<tr><th style='{1}'>Name</th><th style='{1}'>Receive Port/Receive Location</th><th style='{1}'>SendPort</th><th style='{1}'>Orchestration</th><th style='{1}'>Host Instances</th><th style='{1}'>Suspended Instances</th><th style='{1}'>Last Suspended</th></tr>", TableStyle, TableHeaderStyle));
            
            foreach (var app in applications)
            {
                BizTalkApplication bizTalkApplication = app.biztalkApplication;
                summariesOfApplications.AppendLine("<tr>");

                summariesOfApplications.AppendLine(string.Format("<td style='{0}'>{1}</td>", TableCellStyle, bizTalkApplication.name));

                // Flag to check if any disabled receive location in application (could have > 1 receive ports)
                bool disabledReceiveLocationFoundInApplication = false;
                // The scan stops at the first receive port that has a disabled location which is
                // not ignored. Disabled locations marked isIgnoreMonitoring do not make the cell
                // Critical.
                foreach (ReceivePort receivePort in bizTalkApplication.receivePorts)
                {
                    var disabledReceiveLocation = receivePort.receiveLocations.Where(c => !c.isEnabled && c.isIgnoreMonitoring == false);
                    if (disabledReceiveLocation.Any())
                    {
                        disabledReceiveLocationFoundInApplication = true;
                        break;
                    }
                }
                // ReportCondition.Critical for receive ports
                if (bizTalkApplication.receivePorts == null || bizTalkApplication.receivePorts.Count == 0)
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>N/A</td>",
                                      TableCellStyle));

                }
                else
                {
                    if (disabledReceiveLocationFoundInApplication)
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Critical</td>",
                                          TableCellStyle,
                                          errorBox));
                    }
                    else
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Healthy</td>",
                                          TableCellStyle,
                                          goodBox));
                    }
                }

                // ReportCondition.Critical for send ports
                var brokenSendPorts = bizTalkApplication.sendPorts.Where(c => c.status != PortStatus.Started && c.isIgnoreMonitoring == false);
                if (bizTalkApplication.sendPorts == null || bizTalkApplication.sendPorts.Count == 0)
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>N/A</td>",
                                      TableCellStyle));

                }
                else
                {
                    if (brokenSendPorts.Any())
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Critical</td>",
                                          TableCellStyle,
                                          errorBox));
                    }
                    else
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Healthy</td>",
                                          TableCellStyle,
                                          goodBox));
                    }
                }

                // ReportCondition.Critical for orchestrations
                var brokenOrchestrations = bizTalkApplication.orchestrations.Where(c => c.status != OrchestrationStatus.Started && c.isIgnoreMonitoring == false);
                if (bizTalkApplication.orchestrations == null || bizTalkApplication.orchestrations.Count == 0)
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>N/A</td>",
                                      TableCellStyle));
                }
                else
                {
                    if (brokenOrchestrations.Any())
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Critical</td>",
                                          TableCellStyle,
                                          errorBox));
                    }
                    else
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Healthy</td>",
                                          TableCellStyle,
                                          goodBox));
                    }
                }

                // ReportCondition.Critical for host instances
                if (app.biztalkHostInstances == null || app.biztalkHostInstances.Count == 0)
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>N/A</td>",
                                      TableCellStyle));
                }
                else
                {
                    if (IsHostInstancesHealthy(app.biztalkHostInstances))
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Healthy</td>",
                                          TableCellStyle,
                                          goodBox));
                    }
                    else
                    {
                        summariesOfApplications.AppendLine(
                            string.Format("<td style='{0}'>{1} Critical</td>",
                                          TableCellStyle,
                                          errorBox));
                    }
                }

                // ReportCondition.Critical for suspended instances
                var suspendedInstanceCount = app.biztalkApplication.statistics.numberOfSuspendedInstances;
                if (suspendedInstanceCount > 0)
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>{1} {2}</td>",
                                      TableCellStyle,
                                      warningBox,
                                      suspendedInstanceCount));
                }
                else
                {
                    summariesOfApplications.AppendLine(
                        string.Format("<td style='{0}'>{1} {2}</td>",
                                      TableCellStyle,
                                      goodBox,
                                      suspendedInstanceCount));
                }
                // The last suspended time is written with its default string form and is not
                // reformatted.
                summariesOfApplications.AppendLine(
                    string.Format("<td style='{0}'>{1}</td>",
                                 TableCellStyle,
                                 app.biztalkApplication.statistics.timeLastInstanceSuspended));
                summariesOfApplications.AppendLine("</tr>");
            }
            summariesOfApplications.AppendLine("</table>");

            string tableTemplate = summariesOfApplications.ToString();
            // The summary is wrapped as a titled section with the flag false; the issues sections
            // pass true.
            return HtmlEmailHelper.ConstructHtmlSection("Applications Status (Summary)", tableTemplate, false);
        }

        /// <summary>
        /// Gives a separate issues section for each application that meets at least one trigger,
        /// and joins them in application order. Applications with no trigger add nothing, so the
        /// result can be an empty string.
        /// </summary>
        private static string ConstructApplicationIssuesHtml(IEnumerable<BizTalkApplicationExtended> applications, ApplicationThreshold threshold)
        {
            // a loop for each application in the report

            string perApplicationHtml = string.Empty;
            foreach (var app in applications)
            {
                // These three sets only decide whether a section opens and which detail blocks
                // run. Receive ports are tested at port level, send ports only for Stopped, and
                // orchestrations only for Suspended. The rows inside each block use their own
                // filters further down.
                var brokenReceiveLocations = app.biztalkApplication.receivePorts.Where(c => !c.isEnabled);
                var brokenSendPorts = app.biztalkApplication.sendPorts.Where(c => c.status == PortStatus.Stopped);
                var brokenOrchestrations = app.biztalkApplication.orchestrations.Where(c => c.status == OrchestrationStatus.Suspended);
   
                int suspendedInstanceCount = app.biztalkApplication.statistics.numberOfSuspendedInstances;
                // The comparison is strict: with a threshold of 10, a count of 10 is not hit, but
                // 11 is.
                bool applicationSuspendedInstanceCriticalThresholdHit = suspendedInstanceCount > threshold.maxSuspendInstCount;
                // The flag is also true when any attached host instance is ignored for monitoring.
                // Such an application gets a section even if every host is healthy, and the
                // ignored-artifacts row below explains it.
                bool applicationBrokenHostInstances = !IsHostInstancesHealthy(app.biztalkHostInstances) || app.biztalkHostInstances.Any(c => c.isIgnoreMonitoring);

                bool applicationCondition = false;
                if (brokenReceiveLocations.Any() ||
                    brokenSendPorts.Any() ||
                    brokenOrchestrations.Any() ||
                    applicationBrokenHostInstances ||
                    applicationSuspendedInstanceCriticalThresholdHit)
                {
                    applicationCondition = true;
                }

                if (applicationCondition)
                {
                    // The boxes are built only for applications that get a section.
                    string errorBox = HtmlEmailHelper.ConstructErrorBox();
                    string warningBox = HtmlEmailHelper.ConstructWarningBox();
                    string applicationName = string.Format("Application Issues for {0}", app.biztalkApplication.name);

                    StringBuilder issuesHtml = new StringBuilder();
                    issuesHtml.AppendLine("<table style='" + TableStyle + "'>");
                    // The threshold row comes first so it heads the section.
                    if (applicationSuspendedInstanceCriticalThresholdHit)
                    {
                        string instanceCriticalHitHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Suspended Instances Count exceeded threshold.</b> Threshold: {2}, Current Count: {3}.</td></tr>", TableCellStyle, errorBox, threshold.maxSuspendInstCount, app.biztalkApplication.statistics.numberOfSuspendedInstances);
                        issuesHtml.AppendLine(instanceCriticalHitHtml);
                    }
                    // receive location issue
                    if (brokenReceiveLocations.Any())
                    {
                        foreach (ReceivePort receivePort in app.biztalkApplication.receivePorts)
                        {
                            foreach (ReceiveLocation receiveLocation in receivePort.receiveLocations)
                            {
                                // Rows come from the location-level flags, one row for each
                                // disabled location that is not ignored, naming its port.
                                if (!receiveLocation.isEnabled && receiveLocation.isIgnoreMonitoring == false)
                                {
                                    string receiveLocationInformationHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Receive Port: </b>{2} got a disabled Receive Location:{3}.</td></tr>", TableCellStyle, errorBox, receivePort.name, receiveLocation.name);
                                    issuesHtml.AppendLine(receiveLocationInformationHtml);
                                }
                            }
                        }
                    }
                    // send port issue
                    if (brokenSendPorts.Any())
                    {
                        foreach (SendPort sendPort in app.biztalkApplication.sendPorts)
                        {
                            // Here every non-Started, non-ignored send port gets a row, so a port
                            // that did not trigger the section can still be listed.
                            if (sendPort.status != PortStatus.Started && sendPort.isIgnoreMonitoring == false)
                            {
                                string sendPortInformationHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Send Port: </b>{2} is in {3} state.</td></tr>", TableCellStyle, errorBox, sendPort.name, sendPort.status);
                                issuesHtml.AppendLine(sendPortInformationHtml);
                            }
                        }
                    }
                    // orchestration issue
                    if (brokenOrchestrations.Any())
                    {
                        foreach (BizTalkOrchestration bizTalkOrchestration in app.biztalkApplication.orchestrations)
                        {
                            // Rows use the non-Started rule, not the Suspended-only trigger above.
                            if (bizTalkOrchestration.status != OrchestrationStatus.Started && bizTalkOrchestration.isIgnoreMonitoring == false)
                            {
                                string orchestrationInformationHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Orchestration: </b>{2} is in {3} state.</td></tr>", TableCellStyle, errorBox, bizTalkOrchestration.name, bizTalkOrchestration.status);
                                issuesHtml.AppendLine(orchestrationInformationHtml);
                            }
                        }
                    }

                    // unclustered host instance issue
                    if (applicationBrokenHostInstances)
                    {
                        foreach (BizTalkHostInstance bizTalkHostInstance in app.biztalkHostInstances)
                        {
                            // A non-clustered in-process instance gets a row when it is not
                            // Started and not ignored. The test is "not Clustered", so every
                            // cluster type other than Clustered goes through this branch.
                            if (bizTalkHostInstance.hostType == BizTalkHostType.InProcess && bizTalkHostInstance.status != BizTalkHostInstanceStatus.Started && bizTalkHostInstance.clusterType != ClusterType.Clustered && bizTalkHostInstance.isIgnoreMonitoring == false)
                            {
                                string unClusteredHostInstanceInformationHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Host Instance: </b>{2} is in {3} state.</td></tr>", TableCellStyle, errorBox, bizTalkHostInstance.name, bizTalkHostInstance.status);
                                issuesHtml.AppendLine(unClusteredHostInstanceInformationHtml);
                            }
                        }

                        // clustered host instance issue
                        if (app.biztalkHostInstances.Any(c => c.hostType == BizTalkHostType.InProcess && c.clusterType == ClusterType.Clustered))
                        {
                            // Clustered in-process instances are grouped by host name, and a group
                            // counts as down only when none of its members is Started. For
                            // example, a host with one Started and one Stopped instance is not
                            // reported, but with both Stopped it is. The row always shows the
                            // status as Stopped.
                            var clusteredHostInstancesGroupedByMachine = app.biztalkHostInstances
                                .Where(w => w.hostType == BizTalkHostType.InProcess && w.clusterType == ClusterType.Clustered)
                                .GroupBy(w => w.name)
                                .Select(g => new
                                {
                                    hostName = g.Key,
                                    hostInstances = g
                                })
                                .ToList();
                            foreach (var hostTypes in clusteredHostInstancesGroupedByMachine)
                            {
                                var startedHostInstances = hostTypes.hostInstances.Any(bizTalkHostInstance => bizTalkHostInstance.status == BizTalkHostInstanceStatus.Started);
                                if (!startedHostInstances)
                                {
                                    string clusteredHostInstanceInformationHtml = string.Format("<tr><td style='{0}'>{1}</td><td style='{0}'><b>Host Instance (Clustered): </b>{2} is in {3} state.</td></tr>", TableCellStyle, errorBox, hostTypes.hostName, BizTalkHostInstanceStatus.Stopped);
                                    issuesHtml.AppendLine(clusteredHostInstanceInformationHtml);
                                    // The loop ends at the first down group, so each section
                                    // reports at most one clustered host, even when several are
                                    // down.
                                    break;
                                }
                            }
                        }
                    }

                    // Ignored artifacts are collected separately. Receive ports are checked at
                    // port level here, not by location.
                    var ignoreMonitoringReceivePorts = app.biztalkApplication.receivePorts.Where(c => c.isIgnoreMonitoring == true);
                    var ignoreMonitoringSendPorts = app.biztalkApplication.sendPorts.Where(c => c.isIgnoreMonitoring == true);
                    var ignoreMonitoringOrchestrations = app.biztalkApplication.orchestrations.Where(c => c.isIgnoreMonitoring == true);
                    var ignoreMonitoringHostInstances = app.biztalkHostInstances.Where(c => c.isIgnoreMonitoring == true);
                    if (ignoreMonitoringReceivePorts.Any() ||
                        ignoreMonitoringSendPorts.Any() ||
                        ignoreMonitoringOrchestrations.Any() ||
                        ignoreMonitoringHostInstances.Any())
                    {
                        // One warning row stands for all ignored artifacts in the application,
                        // however many there are.
                        var ignoreMonitoringHtml =
                            string.Format(
                                "<tr><td style='{0}'>{1}</td><td style='{0}'>Application got artifacts ignored for monitoring.</td></tr>",
                                TableCellStyle,
                                warningBox);
                        issuesHtml.AppendLine(ignoreMonitoringHtml);
                    }

                    issuesHtml.AppendLine("</table>");
                    string applicationIssuesTemplate = issuesHtml.ToString();
                    string perApplicationIssue = HtmlEmailHelper.ConstructHtmlSection(applicationName, applicationIssuesTemplate, true);
                    // Sections are joined by plain string concatenation, in the order the
                    // applications were loaded.
                    perApplicationHtml += perApplicationIssue;
                }
            }
            return perApplicationHtml;
        }

        /// <summary>
        /// Makes one business-service call per name, keeping the order of the names. Each result is
        /// given the environment host instances whose names match hosts used by that application.
        /// </summary>
        private static List<BizTalkApplicationExtended> GetBizTalkApplicationExtended(List<string> applicationNames, BizTalkEnvironmentSetting setting, BizTalkHostInstances hostInstancesInEnvironment)
        {
            List<BizTalkApplicationExtended> applications = new List<BizTalkApplicationExtended>();
            foreach (string applicationName in applicationNames)
            {
                BizTalkApplicationExtended bizTalkApplication = InfoTrackBusinessService.GetBizTalkApplication(applicationName, setting);
                var hostNamesInApplication = GetHostNamesForApplication(bizTalkApplication.biztalkApplication);

                var hostInstancesForApplication = new BizTalkHostInstances();
                // Matching is by host name alone, so every instance of a host, one per machine, is
                // attached. Instances of hosts the application does not use are left out.
                hostInstancesForApplication.AddRange(hostInstancesInEnvironment.Where(hi => hostNamesInApplication.Contains(hi.name)));
                bizTalkApplication.biztalkHostInstances = hostInstancesForApplication;

                applications.Add(bizTalkApplication);
            }
            return applications;
        }

        /// <summary>
        /// Gathers distinct host names from orchestration hosts, the send handlers of each send
        /// port's primary and secondary transports, and the handlers of each receive location.
        /// Names keep first-seen order, and the Contains check keeps each name once.
        /// </summary>
        private static List<string> GetHostNamesForApplication(BizTalkApplication application)
        {
            List<string> hostNames = new List<string>();
            foreach (BizTalkOrchestration bizTalkOrchestration in application.orchestrations)
            {
                if (bizTalkOrchestration.host != null)
                {
                    string hostName = bizTalkOrchestration.host.name;
                    if (hostNames.Contains(hostName) == false)
                    {
                        hostNames.Add(hostName);
                    }
                }
            }
            foreach (SendPort sendPort in application.sendPorts)
            {
                // Transport and handler are checked for null before the handler's host name is
                // read.
                if (sendPort.primaryTransport != null && sendPort.primaryTransport.sendHandler != null)
                {
                    string hostName = sendPort.primaryTransport.sendHandler.host.name;
                    if (hostNames.Contains(hostName) == false)
                    {
                        hostNames.Add(hostName);
                    }
                }
                if (sendPort.secondaryTransport != null && sendPort.secondaryTransport.sendHandler != null)
                {
                    string hostName = sendPort.secondaryTransport.sendHandler.host.name;
                    if (hostNames.Contains(hostName) == false)
                    {
                        hostNames.Add(hostName);
                    }
                }
            }
            foreach (ReceivePort receivePort in application.receivePorts)
            {
                foreach (ReceiveLocation receiveLocation in receivePort.receiveLocations)
                {
                    if (receiveLocation.receiveHandler != null)
                    {
                        string hostName = receiveLocation.receiveHandler.host.name;
                        if (hostNames.Contains(hostName) == false)
                        {
                            hostNames.Add(hostName);
                        }
                    }
                }
            }
            return hostNames;
        }

        /// <summary>
        /// Applies the same rules as the summary cells, plus the suspended-count threshold. The
        /// result is true when at least one application meets any of them; the collected list is
        /// used only for its count.
        /// </summary>
        private static bool IsAnyApplicationInCriticalState(List<BizTalkApplicationExtended> applications, ApplicationThreshold threshold)
        {
            List<BizTalkApplication> applicationsInCriticalState = new List<BizTalkApplication>();
            foreach (BizTalkApplicationExtended application in applications)
            {
                BizTalkApplication bizTalkApplication = application.biztalkApplication;
                var brokenSendPorts = bizTalkApplication.sendPorts.Where(c => c.status != PortStatus.Started && (c.isIgnoreMonitoring == false)).Any();
                var brokenOrchestrations = bizTalkApplication.orchestrations.Where(c => c.status != OrchestrationStatus.Started && (c.isIgnoreMonitoring == false)).Any();
                var brokenReceivePorts = bizTalkApplication.receivePorts.Any(p => p.receiveLocations.Any(c => !c.isEnabled && (c.isIgnoreMonitoring == false)));

                int suspendedInstanceCount = application.biztalkApplication.statistics.numberOfSuspendedInstances;
                bool applicationSuspendedInstanceCriticalThresholdHit = suspendedInstanceCount > threshold.maxSuspendInstCount;
                // Unlike the issues method, ignored host instances do not count as broken here.
                bool applicationBrokenHostInstances = !IsHostInstancesHealthy(application.biztalkHostInstances);

                if (brokenSendPorts || brokenOrchestrations || brokenReceivePorts || applicationBrokenHostInstances || applicationSuspendedInstanceCriticalThresholdHit)
                {
                    applicationsInCriticalState.Add(bizTalkApplication);
                }
            }
            return applicationsInCriticalState.Count > 0;
        }

        /// <summary>
        /// A set of host instances is healthy unless a monitored, non-clustered in-process instance
        /// is not Started, or a clustered in-process host has no Started instance at all. Instances
        /// that are not in-process are never examined, and an empty set returns true.
        /// </summary>
        private static bool IsHostInstancesHealthy(BizTalkHostInstances bizTalkHostInstances)
        {
            bool isHostInstancesHealthy = true;

            IEnumerable<BizTalkHostInstance> unClusteredHostInstances = bizTalkHostInstances.Where(
                c =>
                c.hostType == BizTalkHostType.InProcess 
                && c.clusterType == ClusterType.UnClustered 
                && (c.isIgnoreMonitoring == false) 
                && c.status != BizTalkHostInstanceStatus.Started);
            if (unClusteredHostInstances.Any())
            {
                isHostInstancesHealthy = false;
            }
            // The clustered check does not look at isIgnoreMonitoring, so ignored clustered
            // instances still count toward a host being down.
            if (bizTalkHostInstances.Any(c => c.hostType == BizTalkHostType.InProcess && c.clusterType == ClusterType.Clustered))
            {
                var clusteredHostInstances = bizTalkHostInstances
                    .Where(w => w.hostType == BizTalkHostType.InProcess && w.clusterType == ClusterType.Clustered)
                    .GroupBy(w => w.name)
                    .Select(
                        g => new
                        {
                            hostName = g.Key,
                            hostInstances = g
                        })
                    .ToList();

                foreach (var clusteredHostInstance in clusteredHostInstances)
                {
                    var startedHostInstances = clusteredHostInstance.hostInstances.Any(bizTalkHostInstance => bizTalkHostInstance.status == BizTalkHostInstanceStatus.Started);
                    if (startedHostInstances == false)
                    {
                        isHostInstancesHealthy = false;
                        // One down clustered host is enough to decide, so the scan stops there.
                        break;
                    }
                }
            }

            return isHostInstancesHealthy;
        }

        private static void LogInfo(string methodName, string message)
        {
            // Each entry is tagged with the class and method name, for example
            // "ApplicationReport:ConstructApplicationReportHtml. message".
            Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. {2}", nameof(ApplicationReport), methodName, message));
        }
    }
}
