/*
 * Monitors the receive locations of a BizTalk group against a stored per-alarm configuration.
 * GetSerializedMonitorConfig builds the editable config by joining the live receive locations with
 * saved settings. ManageSerializedMonitorConfig merges and validates an edited config before it is
 * stored, and the public GetMonitorStatus compares saved settings with the live state when an
 * alarm runs. Both status paths share the private GetMonitorStatus, which raises issues for
 * missing locations, enabled/disabled mismatches and process-monitoring shortfalls, and queues
 * mismatched locations for auto-correction. Auto-correct attempts are capped per location through
 * counts kept by DatabaseManager, which are reset once a location is back in its expected state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELVETRO.Plugin.App.ReceiveLocations;
using SELVETRO.Plugin.App.ReceiveLocations.Common;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.App.ReceiveLocations
{
    /// <summary>
    /// Exported through MEF under the IB360MonitorPlugin contract with PluginName metadata
    /// ReceiveLocations, so a host can discover the plugin by contract and pick it by that name.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "ReceiveLocations")]
    public class ReceiveLocationsMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Builds the config shown for editing: one entry per live receive location, carrying saved
        /// settings where a saved entry has the same name, plus saved entries that are no longer
        /// live, marked orphaned. The status out value is computed with Guid.Empty as the alarm id,
        /// so this preview neither auto-corrects nor resets counts. The existing config is always
        /// read as XML, while the result is written in the requested format.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringReceiveLocationCollection monitorededReceiveLocations = null;

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                monitorededReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            // The live receive locations of the group; this one list drives both the status check
            // and the rebuilt config.
            var receiveLocationCollection = Helper.GetReceiveLocationCollection(environment, monitorGroupName);

            List<Issue> issues;
            bool isAutoCorrected;

            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, monitorededReceiveLocations, receiveLocationCollection);

            // Current auto-correct counts for this monitor, keyed by receive location name, as the
            // TryGetValue lookup in the loop uses them.
            var receiveLocationAutoCorrectCount = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);

            var newConfig = new MonitoringReceiveLocationCollection();
            foreach (var receiveLocation in receiveLocationCollection)
            {
                // Defaults for a live location with no saved entry: Ignore, no auto-correction, a
                // retry cap of 0 and no process monitoring.
                var expectedState = ExpectedMonitoringState.Ignore;
                var setToExpectedState = false;
                var maxAutoCorrectRetry = 0;
                ProcessMonitorConfigCollection processMonitorConfigCollection = null;

                if (monitorededReceiveLocations != null && monitorededReceiveLocations.Any())
                {
                    // Name matching here is exact and case-sensitive, and if a name is saved
                    // twice, the first saved entry wins.
                    var recs = monitorededReceiveLocations.Where(c => c.name == receiveLocation.name).ToList();
                    if (recs.Any())
                    {
                        var configuredMonitoringReceiveLocation = recs.First();
                        expectedState = configuredMonitoringReceiveLocation.expectedState;
                        processMonitorConfigCollection = configuredMonitoringReceiveLocation.processMonitorConfigCollection;
                        setToExpectedState = configuredMonitoringReceiveLocation.setToExpectedState;
                        maxAutoCorrectRetry = configuredMonitoringReceiveLocation.maxAutoCorrectRetry;
                    }
                }

                int currentAutoCorrectCount;
                // A location with no stored count gets 0, because TryGetValue sets the out value
                // to its default when the key is missing.
                receiveLocationAutoCorrectCount.TryGetValue(receiveLocation.name, out currentAutoCorrectCount);

                // Descriptive fields are refreshed from the live location on every call, while the
                // monitoring settings come from the saved entry. Saved choices therefore survive
                // changes to address, handler or enabled state in the environment.
                var newReceiveLocation = new MonitoringReceiveLocation
                {
                    name = receiveLocation.name,
                    description = receiveLocation.description,
                    isTwoWay = receiveLocation.isTwoWay,
                    isEnabled = receiveLocation.isEnabled,
                    address = receiveLocation.address,
                    isPrimary = receiveLocation.isPrimary,
                    receiveHandler = receiveLocation.receiveHandler,
                    receivePortName = receiveLocation.receivePortName,
                    expectedState = expectedState,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = currentAutoCorrectCount
                };

                // An empty saved process-monitor collection is not copied onto the new entry.
                if (processMonitorConfigCollection != null && processMonitorConfigCollection.Count > 0)
                {
                    newReceiveLocation.processMonitorConfigCollection = processMonitorConfigCollection;
                }

                newConfig.Add(newReceiveLocation);
            }

            if (monitorededReceiveLocations != null && monitorededReceiveLocations.Any())
            {
                // Saved entries whose name matches no live location are kept with their stored
                // settings and flagged isOrphaned. The user can then see them and mark them
                // Remove, which ManageSerializedMonitorConfig acts on.
                foreach (var r in monitorededReceiveLocations)
                {
                    var recs = receiveLocationCollection.Where(c => c.name == r.name).ToList();
                    if (!recs.Any())
                    {
                        r.isOrphaned = true;
                        newConfig.Add(r);
                    }
                }
            }

            // Serialized in the caller's format, unlike the stored config, which the other methods
            // read and write as XML.
            return MonitorConfigSerializer.Serialize(newConfig, format);
        }

        /// <summary>
        /// Produces the config to store from the user's edit. Edited entries take precedence, saved
        /// entries missing from the edit are carried over, orphaned entries marked Remove are
        /// dropped, and a default retry cap is filled in. removeMyConfig tells the caller that
        /// nothing is monitored any more. The edit is read in the given format, but the result is
        /// always XML.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig,
            string newSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, PluginDataFormat format,
            out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;

            // An empty edit returns the stored config unchanged, with removeMyConfig left false.
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }

            var newMonitorededReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(newSerializedConfig, format);
            MonitoringReceiveLocationCollection monitorededReceiveLocations = null;

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                monitorededReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            if (monitorededReceiveLocations != null && monitorededReceiveLocations.Count > 0)
            {
                foreach (var monitoringReceiveLocation in monitorededReceiveLocations)
                {
                    // Names are compared case-insensitively through ToUpper, so an edited entry
                    // replaces a saved one that differs only in case. Saved entries absent from
                    // the edit are appended unchanged.
                    if (!newMonitorededReceiveLocations.Where(c => c.name.ToUpper() == monitoringReceiveLocation.name.ToUpper()).ToList().Any())
                    {
                        newMonitorededReceiveLocations.Add(monitoringReceiveLocation);
                    }
                }
            }

            // Only entries that are both orphaned and set to Remove are dropped; a Remove entry
            // whose location still exists stays in the list.
            newMonitorededReceiveLocations.RemoveAll(r => r.expectedState == ExpectedMonitoringState.Remove && r.isOrphaned);

            // All returns true on an empty list as well, so a config with no entries left also
            // asks to be removed; the serialized config is still built and returned below.
            if (newMonitorededReceiveLocations.All(c => c.expectedState == ExpectedMonitoringState.Ignore && c.processMonitorConfigCollection == null))
            {
                removeMyConfig = true;
            }

            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                // Each config in allExistingSerializedConfigs is read as XML. If an entry here has
                // setToExpectedState and any entry there with the same name, compared with
                // CurrentCultureIgnoreCase, also has it, the save is rejected with an exception.
                // This keeps two configs from auto-correcting one location.
                foreach (var allExistingSerializedConfig in allExistingSerializedConfigs)
                {
                    var receiveLocationCollectionSameGroup = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(allExistingSerializedConfig, PluginDataFormat.Xml);

                    foreach (var receiveLocation in newMonitorededReceiveLocations)
                    {
                        if (receiveLocation.setToExpectedState)
                        {
                            var recs = receiveLocationCollectionSameGroup.Where(c => string.Equals(c.name, receiveLocation.name, StringComparison.CurrentCultureIgnoreCase) && c.setToExpectedState).ToList();
                            if (recs.Any())
                            {
                                throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, receiveLocation.name));
                            }
                        }
                    }
                }
            }

            var newConfig = new MonitoringReceiveLocationCollection();
            foreach (var receiveLocation in newMonitorededReceiveLocations)
            {
                // With auto-correction on, a cap of 0 is treated as unset and becomes 5, so an
                // explicit 0 cannot be stored. For example, setToExpectedState true with
                // maxAutoCorrectRetry 0 is saved as 5, while a cap of 3 stays 3.
                if (receiveLocation.setToExpectedState && receiveLocation.maxAutoCorrectRetry == 0) // applicable only for the first time.
                {
                    receiveLocation.maxAutoCorrectRetry = 5;
                }

                newConfig.Add(receiveLocation);
            }

            return MonitorConfigSerializer.Serialize(newConfig, PluginDataFormat.Xml);
        }

        /// <summary>
        /// Alarm-time entry point: reads the stored XML config, fetches the live receive locations
        /// and defers to the shared check with the real alarm id, so that auto-correction and count
        /// resets can run.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            var monitorededReceiveLocations = MonitorConfigSerializer.Deserialize<MonitoringReceiveLocationCollection>(serializedConfig, PluginDataFormat.Xml);

            var receiveLocationCollection = Helper.GetReceiveLocationCollection(environment, monitorGroupName);

            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, monitorededReceiveLocations, receiveLocationCollection);
        }

        /// <summary>
        /// Shared check used both by alarm runs and by the config preview. Any issue gives Critical; no
        /// issue gives Healthy.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out List<Issue> issues, out bool isAutoCorrected, MonitoringReceiveLocationCollection monitorededReceiveLocations, ReceiveLocationCollection receiveLocationCollection)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            // A missing config or endpoint list gives NotConfigured with no issues, not Critical.
            if (monitorededReceiveLocations == null || receiveLocationCollection == null)
            {
                return MonitorStatus.NotConfigured;
            }

            // Where every entry is Ignore with no process monitoring, there is nothing to check, and
            // NotConfigured is returned rather than Healthy.
            if (monitorededReceiveLocations.All(x => x.expectedState == ExpectedMonitoringState.Ignore && x.processMonitorConfigCollection == null))
            {
                return MonitorStatus.NotConfigured; // No monitoring is enabled
            }

            // Locations whose mismatch may still be corrected; they are changed together after the
            // loop, and only when the alarm id is not empty.
            var autoCorrect = new MonitoringReceiveLocationCollection();

            foreach (var monitoringReceiveLocation in monitorededReceiveLocations)
            {
                // Matching here is case-insensitive through ToUpper, and the first live match is
                // used.
                var recs = receiveLocationCollection.Where(c => c.name.ToUpper() == monitoringReceiveLocation.name.ToUpper()).ToList();
                // A saved location missing from the environment gives a Warning, and no state or
                // process check runs for it.
                if (!recs.Any())
                {
                    issues.Add(new Issue
                    {
                        ArtifactName = monitoringReceiveLocation.name,
                        OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", monitoringReceiveLocation.expectedState, "NotPresent"),
                        IssueType = IssueType.Warning,
                        IssueDescription = string.Format("Configured Receive Location {0}. No longer exist in the Environment {1}.", monitoringReceiveLocation.name, monitorGroupName)
                    });
                }
                else
                {
                    var rec = recs.First();
                    // Only Enabled and Disabled expectations can mismatch; an entry with Ignore or
                    // any other expected state never raises a state issue here.
                    if ((((monitoringReceiveLocation.expectedState == ExpectedMonitoringState.Enabled) && (rec.isEnabled == false)) || ((monitoringReceiveLocation.expectedState == ExpectedMonitoringState.Disabled) && rec.isEnabled)))
                    {
                        var currentConfig = rec.isEnabled ? "Enabled" : "Disabled";
                        var autoCorrectNote = string.Empty;
                        if (monitoringReceiveLocation.setToExpectedState)
                        {
                            var currentAutoCorrectCount = DatabaseManager.GetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, monitoringReceiveLocation.name, string.Empty);
                            // The stored attempt count is compared with the cap. With
                            // maxAutoCorrectRetry 5, counts 0 to 4 queue the location for
                            // correction, while 5 or more only adds the exhausted note. A cap of 0
                            // never queues anything.
                            if (currentAutoCorrectCount >= monitoringReceiveLocation.maxAutoCorrectRetry)
                            {
                                autoCorrectNote = "(NOTE: Maximum auto-correct attempts exhausted)";
                            }
                            else
                            {
                                autoCorrect.Add(monitoringReceiveLocation);
                            }
                        }

                        // The Error issue is raised even when a correction is queued, so the run
                        // that corrects a location still reports the mismatch.
                        issues.Add(new Issue
                                        {
                                            ArtifactName = monitoringReceiveLocation.name,
                                            OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", monitoringReceiveLocation.expectedState, currentConfig),
                                            IssueType = IssueType.Error,
                                            IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}", monitoringReceiveLocation.name, currentConfig, monitoringReceiveLocation.expectedState, autoCorrectNote)
                                        });
                    }
                    else if (monitoringReceiveLocation.setToExpectedState && alarmId != Guid.Empty)
                    {
                        // Reached when the state matches or is not checked. For a real alarm with
                        // auto-correction on, the stored attempt count is reset, so a later
                        // mismatch gets the full number of retries again.
                        DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, rec.name, string.Empty);
                    }

                    // Process monitoring runs for any matched location that has process configs,
                    // whatever the outcome of the state check. Tracking database details are
                    // fetched again for each such location.
                    if (monitoringReceiveLocation.processMonitorConfigCollection != null && monitoringReceiveLocation.processMonitorConfigCollection.Any())
                    {
                        var dtaDetail = Helper.GetTrackingDatabaseDetails(environment);
                        // Without global tracking there are no instance counts to query, so one
                        // Warning replaces all process checks for this location.
                        if (dtaDetail.IsGlobalTrackingEnabled)
                        {
                            var processMonitorIssues = ProcessMonitorCheck(dtaDetail, monitoringReceiveLocation);
                            issues.AddRange(processMonitorIssues);
                        }
                        else
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = monitoringReceiveLocation.name,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Warning,
                                IssueDescription = string.Format("Global Tracking is disabled for environment {0}({1}). Process monitoring will not work.", environment.Name, environment.MgmtDbSqlInstanceName)
                            });
                        }
                    }
                }
            }
            // Queued corrections are applied in one call, and only for a real alarm. The issues it
            // returns are added, and it sets isAutoCorrected, which otherwise stays false.
            if (alarmId != Guid.Empty && autoCorrect.Count > 0)
            {
                var helper = new ExplorerOMManager(environment);
                var autoCorrectIssues = helper.ChangeReceiveLocationStatus(alarmId, monitorGroupType, monitorGroupName, monitorName, autoCorrect, out isAutoCorrected);
                issues.AddRange(autoCorrectIssues);
            }
            return issues.Any() ? MonitorStatus.Critical : MonitorStatus.Healthy;
        }

        /// <summary>
        /// Checks each process-monitor entry of one receive location against tracked instance
        /// counts. It returns an Error issue for each due window whose count is below
        /// minimumInstCount. Times come from the local clock; businessDayStart and businessDayEnd
        /// are whole hours, with 24 meaning midnight at the end of the day.
        /// </summary>
        private static IEnumerable<Issue> ProcessMonitorCheck(BizTalkDTADetail dtaDetail, MonitoringReceiveLocation monitoringReceiveLocation)
        {
            // Three-letter day names, for example Monday gives Mon, matched case-insensitively as
            // substrings of csvMonitoringDays.
            var dayNow = DateTime.Now.DayOfWeek.ToString().Substring(0, 3);
            var dayYesterday = DateTime.Now.AddDays(-1).DayOfWeek.ToString().Substring(0, 3);
            var hourNow = DateTime.Now.Hour;
            var minuteNow = DateTime.Now.Minute;
            var secondNow = DateTime.Now.Second;
            var issues = new List<Issue>();
            var processMonitorConfigCollection = monitoringReceiveLocation.processMonitorConfigCollection;
            var date = DateTime.Now;

            // Each entry is judged on its own and has one monitoringType, so it yields at most one
            // issue per run, from either its Daily or its Hourly check.
            foreach (var p in processMonitorConfigCollection)
            {
                // Runs only on configured days. A business day ending at 24 is also checked at
                // hour 0 of the next day, so yesterday's three-letter day name is matched then, not
                // today's.
                if (((hourNow > 0) && (p.businessDayEnd <= 24) && p.csvMonitoringDays.ToUpper().Contains(dayNow.ToUpper())) || ((hourNow == 0) && (p.businessDayEnd == 24) && p.csvMonitoringDays.ToUpper().Contains(dayYesterday.ToUpper())))
                {
                    //1 day monitoring
                    if (p.monitoringType == ProcessMonitoringType.Daily)
                    {
                        LoggingHelper.Info(PluginName.ReceiveLocation, "Daily -  Monitoring Configured for Receive Location " + monitoringReceiveLocation.name);
                        // Daily entries fire only during the hour equal to businessDayEnd, or
                        // during hour 0 for an end of 24. Every alarm run within that hour repeats
                        // the query and can raise the issue again.
                        if ((hourNow == p.businessDayEnd) || ((hourNow == 0) && (p.businessDayEnd == 24)))
                        {
                            DateTime dTimeStart;
                            DateTime dTimeEnd;

                            // For example, with start 8 and end 18, a run at 18:20 on a Wednesday
                            // checks Wednesday 08:00 to 18:00.
                            if (p.businessDayEnd < 24)
                            {
                                dTimeStart = new DateTime(date.Year, date.Month, date.Day, p.businessDayStart, 0, 0);
                                dTimeEnd = new DateTime(date.Year, date.Month, date.Day, p.businessDayEnd, 0, 0);
                            }
                            else if (p.businessDayEnd == 24)
                            {
                                dTimeStart = new DateTime(date.Year, date.Month, date.Day, p.businessDayStart, 0, 0);
                                dTimeEnd = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
                                dTimeStart = dTimeStart.AddDays(-1);
                            }
                            else
                            {
                                throw new Exception("Unexpected DateTime Combination");
                            }

                            LoggingHelper.Info(PluginName.ReceiveLocation, string.Format("Daily - Receive Port:{0},Address:{1},Start:{2},End:{3}", monitoringReceiveLocation.receivePortName, monitoringReceiveLocation.address, dTimeStart, dTimeEnd));
                            var instanceCount = Helper.GetInstanceCount(dtaDetail, monitoringReceiveLocation.receivePortName, monitoringReceiveLocation.address, dTimeStart, dTimeEnd);
                            LoggingHelper.Info(PluginName.ReceiveLocation, string.Format("Daily - Instance Count, Result:{0}, Configured{1}", instanceCount, p.minimumInstCount));
                            // Only a count strictly below minimumInstCount raises an issue, so a
                            // minimum of 0 never does.
                            if (instanceCount < p.minimumInstCount)
                            {
                                LoggingHelper.Info(PluginName.ReceiveLocation, string.Format("Daily -  Count less than configured value, so issue raised. Configured:{0}, Result:{1}", p.minimumInstCount, instanceCount));
                                issues.Add(new Issue
                                                {
                                                    ArtifactName = monitoringReceiveLocation.name,
                                                    OptionalDetails = string.Empty,
                                                    IssueType = IssueType.Error,
                                                    IssueDescription =
                                                        String.Format("Process Monitoring ({0}): Expected to process {1} instances of '{2}' {3} ( {4} to {5}), but actual instances processed : {6} at {7}:{8}.", p.name,
                                                                      p.minimumInstCount, monitoringReceiveLocation.name, " during business day",
                                                                      p.businessDayStart, p.businessDayEnd, instanceCount, dayNow,
                                                                      hourNow)
                                                });
                            }
                        }
                    }

                    if (p.monitoringType == ProcessMonitoringType.Hourly)
                    {
                        LoggingHelper.Info(PluginName.ReceiveLocation, "Hourly - Monitoring Configured for port " + monitoringReceiveLocation.name);
                        // Hourly entries run from hour businessDayStart + 1 through
                        // businessDayEnd, plus hour 0 for an end of 24, so each business hour is
                        // checked once it has ended. For example, start 8 and end 18 are checked
                        // from the 09 hour to the 18 hour.
                        if ((hourNow >= p.businessDayStart + 1 && hourNow <= p.businessDayEnd) || ((hourNow == 0) && (p.businessDayEnd == 24)))
                        {
                            // The window is the previous full clock hour. At 14:25:10 the start is
                            // 13:00:00 and the end 14:00:00, give or take the milliseconds, which
                            // are not subtracted.
                            var dTimeStart = date.Subtract(new TimeSpan(0, 60 + minuteNow, secondNow));
                            var dTimeEnd = date.Subtract(new TimeSpan(0, minuteNow, secondNow));
                            LoggingHelper.Info(PluginName.ReceiveLocation, string.Format("Hourly - Receive Port:{0},Address:{1},Start:{2},End:{3}", monitoringReceiveLocation.receivePortName, monitoringReceiveLocation.address, dTimeStart, dTimeEnd));
                            var instanceCount = Helper.GetInstanceCount(dtaDetail, monitoringReceiveLocation.receivePortName, monitoringReceiveLocation.address, dTimeStart, dTimeEnd);
                            if (instanceCount < p.minimumInstCount)
                            {
                                LoggingHelper.Info(PluginName.ReceiveLocation, string.Format("Hourly -  Count less than configured value, so issue raised. Configured:{0}, Result:{1}", p.minimumInstCount, instanceCount));
                                issues.Add(new Issue
                                                {
                                                    IssueType = IssueType.Error,
                                                    IssueDescription = String.Format("Process Monitoring ({0}): Expected to process {1} instances of '{2}' {3}, but actual instances processed : {4} at {5}:{6}.", p.name, p.minimumInstCount,
                                                                                     monitoringReceiveLocation.name, " every hour", instanceCount, dayNow, hourNow)
                                            });
                            }
                        }
                    }
                }
            }

            // An empty list means that no entry was due this run or that every due window met its
            // minimum.
            return issues;
        }
    }
}
