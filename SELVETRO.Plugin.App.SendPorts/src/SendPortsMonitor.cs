/*
 * Implements a send-port monitor plugin that keeps a per-monitor configuration of send ports and
 * judges their health. GetSerializedMonitorConfig builds a configuration from the ports found in
 * the environment, carrying over stored settings. ManageSerializedMonitorConfig merges a user's
 * edits into the stored configuration and validates them. Both public status paths end in the
 * static GetMonitorStatus, which compares expected and actual port states. That method also runs
 * ProcessMonitorCheck against tracking-database instance counts. Auto-correct attempt counts live
 * in DatabaseManager. They are read, reset and, through ExplorerOMManager, acted on only when a
 * real alarm id is passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.App.SendPorts
{
    /// <summary>
    /// Exported through MEF under the IB360MonitorPlugin contract with PluginName metadata
    /// "SendPorts", which is how an importing host can pick this plugin out among others.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "SendPorts")]
    public class SendPortsMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// The result lists every port in the environment, then every stored entry whose port no
        /// longer exists there. The output uses the format argument, but the stored configuration
        /// is always read as Xml.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringSendPortCollection existingSerializedConfigCollection = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingSerializedConfigCollection = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }
            var sendPortCollection = Helper.GetSendPortCollection(environment,monitorGroupName);
            List<Issue> issues;
            bool isAutoCorrected;
            // Passing Guid.Empty makes the static GetMonitorStatus skip both counter resets and
            // auto-correction, so this call only reports a status. The issues and isAutoCorrected
            // values are discarded.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected,
                existingSerializedConfigCollection, sendPortCollection);
            // The returned counts are looked up by port name below. The empty last argument
            // matches the one used by the other DatabaseManager calls in this file.
            var currentCounts = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);

            var newCollection = new MonitoringSendPortCollection();
            foreach (var sendPort in sendPortCollection)
            {
                // Defaults for a port with no stored entry: Ignore, no auto-correct and zero
                // retries. Such a port is listed but does not make the monitor configured.
                ExpectedMonitoringState expectedState = ExpectedMonitoringState.Ignore; bool setToExpectedState = false; int maxAutoCorrectRetry=0;
                ProcessMonitorConfigCollection processMonitorConfigCollection = null;
                if (existingSerializedConfigCollection != null && existingSerializedConfigCollection.Any())
                {
                    // Matching here is case-sensitive, unlike the upper-cased or ignore-case
                    // comparisons used elsewhere in this class. If several stored entries share a
                    // name, First takes the earliest one.
                    var configuredService = existingSerializedConfigCollection.Where((c) => c.name == sendPort.name).ToList();

                    if (configuredService.Any())
                    {
                        var configuration = configuredService.First();
                        expectedState = configuration.expectedState;
                        setToExpectedState = configuration.setToExpectedState;
                        maxAutoCorrectRetry = configuration.maxAutoCorrectRetry;
                        processMonitorConfigCollection = configuration.processMonitorConfigCollection;
                    }
                }
                int currentAutoCorrectCount;
                // When the port has no entry, TryGetValue leaves currentAutoCorrectCount at 0.
                currentCounts.TryGetValue(sendPort.name, out currentAutoCorrectCount);
                var toAdd = new MonitoringSendPort
                    {
                        name = sendPort.name,                        
                        applicationName = sendPort.applicationName,
                        isDynamic = sendPort.isDynamic,
                        isTwoWay = sendPort.isTwoWay,
                        primaryTransport = sendPort.primaryTransport,
                        status = sendPort.status,
                        expectedState = expectedState,
                        setToExpectedState = setToExpectedState,
                        maxAutoCorrectRetry = maxAutoCorrectRetry,
                        currentAutoCorrectCount = currentAutoCorrectCount
                    };
                // Only a non-empty process monitoring collection is copied over. GetMonitorStatus
                // and ManageSerializedMonitorConfig treat a null collection as "no process
                // monitoring".
                if (processMonitorConfigCollection != null && processMonitorConfigCollection.Count > 0)
                {
                    toAdd.processMonitorConfigCollection = processMonitorConfigCollection;
                }
                newCollection.Add(toAdd);
            }

            //If it exists in configuration but not in the BizTalk environment.
            if (existingSerializedConfigCollection != null && existingSerializedConfigCollection.Any())
            {
                // A stored entry with no exact-name match in the environment is kept rather than
                // dropped, and its status is set to NotPresent. ManageSerializedMonitorConfig
                // later removes such entries only when their expectedState is Remove.
                foreach (var existingConfiguration in existingSerializedConfigCollection)
                {
                    var sendPort = sendPortCollection.Where((c) => c.name == existingConfiguration.name).ToList();

                    if (!sendPort.Any())
                    {
                        existingConfiguration.status = PortStatus.NotPresent;
                        newCollection.Add(existingConfiguration);
                    }
                }
            }
            return MonitorConfigSerializer.Serialize<MonitoringSendPortCollection>(newCollection, format);
        }

        /// <summary>
        /// Predicate used by RemoveAll in ManageSerializedMonitorConfig. An entry is dropped only
        /// when it is both marked Remove and absent from the environment, so a port that still
        /// exists survives a Remove choice.
        /// </summary>
        private static Predicate<MonitoringSendPort> valExp = r => r.expectedState == ExpectedMonitoringState.Remove && r.status == PortStatus.NotPresent;
        /// <summary>
        /// Merges a new configuration over the stored one and returns Xml. It sets removeMyConfig
        /// when nothing remains worth monitoring. It throws when auto-correct for a port is already
        /// enabled in another configuration.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty new configuration is a no-op: the stored string comes back unchanged and
            // removeMyConfig stays false.
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }

            MonitoringSendPortCollection newConfigSendPortCollection = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(newSerializedConfig, format);
            MonitoringSendPortCollection existingConfigSendPortCollection = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingConfigSendPortCollection = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            if (existingConfigSendPortCollection != null && existingConfigSendPortCollection.Count > 0)
            {
                // Stored ports missing from the new configuration are appended, ignoring case, so
                // a partial edit does not drop them. For example, stored {A, B} merged with new
                // {a} gives {a, B}.
                foreach (var sendPort in existingConfigSendPortCollection)
                {
                    var newSendPort = newConfigSendPortCollection.Where((c) => c.name.ToUpper() == sendPort.name.ToUpper()).ToList();
                    if (!newSendPort.Any()) newConfigSendPortCollection.Add(sendPort);
                }
            }

            // Removal runs after the merge, so stored entries brought back in by the loop above
            // can also be pruned here.
            newConfigSendPortCollection.RemoveAll(valExp);

            // LINQ All is true for an empty collection. If every entry was removed by valExp,
            // removeMyConfig is therefore true.
            if (newConfigSendPortCollection.All(c => c.expectedState == ExpectedMonitoringState.Ignore && c.processMonitorConfigCollection == null))
            {
                removeMyConfig = true;
            }

            // Each other configuration is deserialized as Xml and checked against every new port
            // that has auto-correct on. The first port that also has auto-correct on elsewhere,
            // matched by a current-culture ignore-case name, aborts the whole save with an
            // exception.
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                foreach (var config in allExistingSerializedConfigs)
                { 
                    MonitoringSendPortCollection existingSendPortCollection = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(config, PluginDataFormat.Xml);

                    foreach (var sendPort in newConfigSendPortCollection)
                    {
                        if (sendPort.setToExpectedState)
                        {
                            var existing = existingSendPortCollection.Where((c) => string.Equals( c.name , sendPort.name,StringComparison.CurrentCultureIgnoreCase)  && c.setToExpectedState).ToList();
                            if (existing.Any())
                            {
                                throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, sendPort.name));
                            }

                        }
                    }
                }
            }

            var newConfigCollection = new MonitoringSendPortCollection();
            foreach (var sendPort in newConfigSendPortCollection)
            {
                // An enabled port left at zero retries gets 5. Any other value, including one the
                // user set, is kept. Ports without auto-correct keep whatever retry value they
                // carry.
                if (sendPort.setToExpectedState)
                {
                    //Enabling 5 times auto correct for first time.
                    if (sendPort.maxAutoCorrectRetry == 0) sendPort.maxAutoCorrectRetry = 5;
                }
                newConfigCollection.Add(sendPort);
            }
            // The result is always Xml, whatever format the new configuration arrived in. This
            // matches how every stored configuration is read in this class.
            return MonitorConfigSerializer.Serialize<MonitoringSendPortCollection>(newConfigCollection, PluginDataFormat.Xml);
        }
        
        /// <summary>
        /// Entry point for a real status check. It deserializes the stored configuration as Xml,
        /// loads the live ports for the group, and passes both to the static overload with the
        /// caller's alarm id.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            var configuredSendPorts = MonitorConfigSerializer.Deserialize<MonitoringSendPortCollection>(serializedConfig, PluginDataFormat.Xml);
            var sendPortInEnvironment = Helper.GetSendPortCollection(environment, monitorGroupName);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected,
                configuredSendPorts, sendPortInEnvironment);
        }

        /// <summary>
        /// Evaluates each configured port in turn. A port missing from the environment gives a
        /// Warning. A state mismatch gives an Error and possibly queues the port for
        /// auto-correction. Process monitoring can add further issues. Any issue at all makes the
        /// result Critical.
        /// </summary>
        static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            out List<Issue> issues, out bool isAutoCorrected, MonitoringSendPortCollection configuredSendPorts, SendPortCollection sendPortInEnvironment)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            // A missing configuration or missing environment list means there is nothing to
            // compare, so no issues are produced.
            if (configuredSendPorts == null || sendPortInEnvironment == null)
            {
                return MonitorStatus.NotConfigured;
            }

            // When every port is Ignore with no process monitoring, the monitor is not in use.
            if (configuredSendPorts.All(x => x.expectedState == ExpectedMonitoringState.Ignore && x.processMonitorConfigCollection == null))
            {
                return MonitorStatus.NotConfigured;
            }

            var serviceChangeStateCollection = new MonitoringSendPortCollection();
            foreach (var configuredService in configuredSendPorts)
            {
                // Environment ports are matched ignoring case by upper-casing both names. When
                // several match, First picks the one whose state is compared.
                var sendPort = sendPortInEnvironment.Where((c) => c.name.ToUpper() == configuredService.name.ToUpper()).ToList();

                if (!sendPort.Any())
                {
                    issues.Add(new Issue
                        {
                            ArtifactName = configuredService.name,
                            OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Configured Send Port {0}. No longer exist in the Environment {1}.", configuredService.name, monitorGroupName)
                        });
                    // A missing port also skips the state checks and process monitoring for that
                    // port.
                    continue;
                }

                var currentState = sendPort.First();

                if (((configuredService.expectedState == ExpectedMonitoringState.Started && currentState.status != PortStatus.Started)
                    || (configuredService.expectedState == ExpectedMonitoringState.Stopped && currentState.status != PortStatus.Stopped)
                    || (int)(configuredService.expectedState) == 0 && (int)currentState.status != 0)
                   )
                {
                    string additionalInfo = string.Empty;
                    if (configuredService.setToExpectedState)
                    {
                        // Example: with maxAutoCorrectRetry 5, a stored count of 4 queues the port
                        // for correction, while a count of 5 only adds the exhausted note. A retry
                        // limit of 0 counts as exhausted at once.
                        int count = DatabaseManager.GetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.name, string.Empty);
                        if (count >= configuredService.maxAutoCorrectRetry)
                        {
                            additionalInfo = "(NOTE: Maximum auto-correct attempts exhausted)";
                        }
                        else
                        {
                            serviceChangeStateCollection.Add(configuredService);
                        }
                    }


                    // Only the description maps value 0 to "Unenlisted". OptionalDetails still
                    // shows the raw enum names.
                    string actState = (int)(currentState.status) == 0 ? "Unenlisted" : currentState.status.ToString();
                    string expState = (int)(configuredService.expectedState) == 0 ? "Unenlisted" : configuredService.expectedState.ToString();

                    issues.Add(new Issue
                        {
                            ArtifactName = configuredService.name,
                            OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, currentState.status),
                            IssueType = IssueType.Error,
                            IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}", configuredService.name, actState, expState, additionalInfo)

                        });
                }
                else
                {
                    // The counter resets only for a real alarm once the port is back in its
                    // expected state. Repeated failures keep adding up until the state matches
                    // again.
                    if(configuredService.setToExpectedState && alarmId != Guid.Empty)
                        DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, currentState.name, string.Empty);
                }
                // Process monitoring runs for every port found in the environment, whether or not
                // its state matched.
                if(configuredService.processMonitorConfigCollection != null && configuredService.processMonitorConfigCollection.Any())
                {
                    // Tracking database details are fetched again for each port that has process
                    // monitoring configured.
                    BizTalkDTADetail dtaDetail = Helper.GetTrackingDatabaseDetails(environment);

                    // When global tracking is off, the check is replaced by a Warning. That
                    // Warning alone is enough to make the overall status Critical.
                    if (dtaDetail.IsGlobalTrackingEnabled)
                    {
                        IEnumerable<Issue> processIssue = ProcessMonitorCheck(dtaDetail, configuredService);
                        issues.AddRange(processIssue);
                    }
                    else
                    {
                        issues.Add(new Issue
                        {
                            ArtifactName = configuredService.name,
                            OptionalDetails = string.Empty,
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Global Tracking is disabled for environment {0}({1}). Process monitoring will not work.", environment.Name, environment.MgmtDbSqlInstanceName)
                        });
                    }
                }
            }

            // State changes are applied only for a real alarm and only for ports queued above. The
            // issues returned by ExplorerOMManager are appended, and isAutoCorrected is whatever
            // that call reports.
            if (alarmId != Guid.Empty && serviceChangeStateCollection.Count > 0)
            {
                var explorerOmManager = new ExplorerOMManager(environment);
                List<Issue> reconciledIssues = explorerOmManager.ChangeSendportStatus(alarmId, monitorGroupType, monitorGroupName, monitorName, serviceChangeStateCollection, out isAutoCorrected);
                issues.AddRange(reconciledIssues);
            }
            // Warnings count the same as errors here, so a port that merely vanished from the
            // environment makes the monitor Critical.
            return (issues.Any() ? MonitorStatus.Critical : MonitorStatus.Healthy);
        }

        /// <summary>
        /// Returns one Error issue per configured window whose tracked instance count is below
        /// minimumInstCount. The windows are measured by local time from DateTime.Now.
        /// </summary>
        static IEnumerable<Issue> ProcessMonitorCheck(BizTalkDTADetail dtaDetail, MonitoringSendPort monitoringSendPort)
        {

            // Weekday names are cut to three letters, for example "Tue", to match entries inside
            // csvMonitoringDays. The comparison upper-cases both sides.
            string CurrentDayOfWeek = DateTime.Now.DayOfWeek.ToString().Substring(0, 3);
            int CurrentHourOfDay = DateTime.Now.Hour;

            string PreviousDayOfWeek = DateTime.Now.AddDays(-1).DayOfWeek.ToString().Substring(0, 3);
            int CurrentMinute = DateTime.Now.Minute;
            int CurrentSeconds = DateTime.Now.Second;

            var result = new List<Issue>();
            ProcessMonitorConfigCollection configCollection = monitoringSendPort.processMonitorConfigCollection;
            DateTime currentSystemTime = DateTime.Now;
            // The caller only invokes this method when the collection is non-null and non-empty.
            foreach (ProcessMonitorConfig config in configCollection)
            {
                // Config windows are matched by three-letter weekday prefixes within the
                // monitoring days list. A window is checked on its own day at any hour after
                // midnight. A window with businessDayEnd 24 is also checked at hour 0, against the
                // previous weekday. For example, at 00:xx on Tuesday, a 24-ending window applies
                // if the days list contains "Mon".
                if ((CurrentHourOfDay > 0 && config.businessDayEnd <= 24 && config.csvMonitoringDays.ToUpper().Contains(CurrentDayOfWeek.ToUpper())) ||
                    (CurrentHourOfDay == 0 && config.businessDayEnd == 24 && config.csvMonitoringDays.ToUpper().Contains(PreviousDayOfWeek.ToUpper())))
                {
                    // A Daily window is evaluated once, during the hour equal to businessDayEnd,
                    // or at hour 0 for an end of 24. Example: with start 8 and end 18, at 18:xx it
                    // counts 08:00 to 18:00 today.
                    if (config.monitoringType == ProcessMonitoringType.Daily)
                    {
                        LoggingHelper.Info(PluginName.App, "Daily -  Monitoring Configured for port " + monitoringSendPort.name);
                        if ((CurrentHourOfDay == config.businessDayEnd) || (CurrentHourOfDay == 0 && config.businessDayEnd == 24))
                        {
                            DateTime processStartDayDate;
                            DateTime processEndDayDate;
                            if(config.businessDayEnd < 24)
                            {
                                processStartDayDate = new DateTime(currentSystemTime.Year, currentSystemTime.Month, currentSystemTime.Day, config.businessDayStart, 0, 0);
                                processEndDayDate = new DateTime(currentSystemTime.Year, currentSystemTime.Month, currentSystemTime.Day, config.businessDayEnd, 0, 0);
                            }
                            else if(config.businessDayEnd == 24)
                            {
                                // For an end of 24, the check runs at hour 0 and covers the
                                // previous day. Example: at 00:xx Tuesday with start 9, the range
                                // is Monday 09:00 to Tuesday 00:00.
                                processStartDayDate = new DateTime(currentSystemTime.Year, currentSystemTime.Month, currentSystemTime.Day, config.businessDayStart, 0, 0);
                                processEndDayDate = new DateTime(currentSystemTime.Year, currentSystemTime.Month, currentSystemTime.Day, 0, 0, 0);
                                processStartDayDate = processStartDayDate.AddDays(-1);
                            }
                            else
                            {
                                throw new Exception("Unexpected DateTime Combination");
                            }
                            // Dynamic ports are logged and counted with an empty address. Static
                            // ports use the primary transport address.
                            LoggingHelper.Info(PluginName.App, monitoringSendPort.isDynamic ? string.Format("Daily - Name:{0},Address:{1},Start:{2},End:{3},IsDynamic:{4}", monitoringSendPort.name, string.Empty, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic)
                                : string.Format("Daily - Name:{0},Address:{1},Start:{2},End:{3},IsDynamic:{4}", monitoringSendPort.name, monitoringSendPort.primaryTransport.address, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic));
                            int instCount = monitoringSendPort.isDynamic ? Helper.GetInstanceCount(dtaDetail, monitoringSendPort.name, string.Empty, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic)
                                : Helper.GetInstanceCount(dtaDetail, monitoringSendPort.name, monitoringSendPort.primaryTransport.address, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic);
                            LoggingHelper.Info(PluginName.App, string.Format("Daily - Instance Count, Result:{0}, Configured{1}", instCount, config.minimumInstCount));
                            // Only a count strictly below the minimum raises an issue, so a count
                            // equal to minimumInstCount passes.
                            if (instCount < config.minimumInstCount)
                            {
                                LoggingHelper.Info(PluginName.App, string.Format("Daily - Count less than configured value, so issue raised. Configured:{0}, Result:{1}", config.minimumInstCount,instCount));
                                // The message stamps the current weekday and hour. For a window
                                // ending at 24, that is the day after the measured range, such as
                                // "Tue:0".
                                result.Add(new Issue
                                {
                                    ArtifactName = monitoringSendPort.name,
                                    OptionalDetails = string.Empty,
                                    IssueType = IssueType.Error,
                                    IssueDescription = string.Format("Process Monitoring ({0}): Expected to process {1} instances of '{2}' {3} ( {4} to {5}), but actual instances processed : {6} at {7}:{8}."
                                , config.name, config.minimumInstCount, monitoringSendPort.name, " during business day", config.businessDayStart, config.businessDayEnd, instCount, CurrentDayOfWeek, CurrentHourOfDay)
                                });
                            }
                        }
                    }
                    // An Hourly window is evaluated every hour from businessDayStart + 1 through
                    // businessDayEnd, plus hour 0 when the end is 24. With start 8 and end 18,
                    // checks run from 09:xx to 18:xx, each covering the preceding clock hour.
                    if (config.monitoringType == ProcessMonitoringType.Hourly)
                    {
                        LoggingHelper.Info(PluginName.App, "Hourly - Monitoring Configured for port " + monitoringSendPort.name);
                        if ((CurrentHourOfDay >= config.businessDayStart + 1 && CurrentHourOfDay <= config.businessDayEnd) ||
                            (CurrentHourOfDay == 0 && config.businessDayEnd == 24)
                            )
                        {

                            // The window is the last complete clock hour. At 14:25:10, subtracting
                            // 1:25:10 gives a start of 13:00:00, and subtracting 0:25:10 gives an
                            // end of 14:00:00. The sub-second part of the current time is not
                            // subtracted.
                            DateTime processStartDayDate = currentSystemTime.Subtract(new TimeSpan(0, 60 + CurrentMinute, CurrentSeconds));
                            DateTime processEndDayDate = currentSystemTime.Subtract(new TimeSpan(0, CurrentMinute, CurrentSeconds));
                            LoggingHelper.Info(PluginName.App, monitoringSendPort.isDynamic ? string.Format("Hourly - Name:{0},Address:{1},Start:{2},End:{3},IsDynamic:{4}", monitoringSendPort.name, string.Empty, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic)
                                : string.Format("Hourly - Name:{0},Address:{1},Start:{2},End:{3},IsDynamic:{4}", monitoringSendPort.name, monitoringSendPort.primaryTransport.address, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic));
                            int numberOfInstanceRun = monitoringSendPort.isDynamic ? Helper.GetInstanceCount(dtaDetail, monitoringSendPort.name, string.Empty, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic)
                                : Helper.GetInstanceCount(dtaDetail, monitoringSendPort.name, monitoringSendPort.primaryTransport.address, processStartDayDate, processEndDayDate, monitoringSendPort.isDynamic);
                            if (numberOfInstanceRun < config.minimumInstCount)
                            {
                                LoggingHelper.Info(PluginName.App, string.Format("Hourly -  Count less than configured value, so issue raised. Configured:{0}, Result:{1}", config.minimumInstCount, numberOfInstanceRun));
                                // Unlike the Daily issue, this one sets no ArtifactName or
                                // OptionalDetails.
                                result.Add(new Issue
                                {
                                    IssueType = IssueType.Error,
                                    IssueDescription = string.Format("Process Monitoring ({0}): Expected to process {1} instances of '{2}' {3}, but actual instances processed : {4} at {5}:{6}."
                                    , config.name, config.minimumInstCount, monitoringSendPort.name, " every hour", numberOfInstanceRun, CurrentDayOfWeek, CurrentHourOfDay)
                                });
                            }
                        }
                    }
                }
            }
            // An empty list means every applicable window met its minimum, or no window applied at
            // this hour.
            return result;
        }
    }
}
