/*
 * Compares the send port groups configured for a monitor with those found in a BizTalk
 * environment, builds and merges the serialized per-monitor configuration, and reports issues when
 * a group's state drifts. GetSerializedMonitorConfig combines the live groups with saved settings
 * and stored auto-correct counts. ManageSerializedMonitorConfig merges an edited config into the
 * saved one, rejects auto-correct clashes with other alarms and fills in retry defaults. Both
 * status paths end in the private static GetMonitorStatus, which compares states, tracks retry
 * counts through DatabaseManager and, only for a non-empty alarm id, passes drifted groups to
 * ExplorerOMManager for correction. Saved configs are always deserialized as XML; only the
 * incoming edited config uses the caller's format.
 */
namespace SELVETRO.Plugin.App.SendPortGroups
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using SELVETRO.Common.EntityObjects.Plugin;
    using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
    using SELVETRO.Plugin.Common;
    /// <summary>
    /// The MEF Export attribute exposes this class as an IB360MonitorPlugin, and the metadata key
    /// PluginName carries the value SendPortGroups.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "SendPortGroups")]
    public class SendPortGroupsMonitor : IB360MonitorPlugin
    {        
        /// <summary>
        /// Builds the config shown for editing: one entry per group in the environment, plus saved
        /// entries whose group is gone. The status out value is computed from the saved config,
        /// with an empty alarm id.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringSendPortGroupCollection existingSendPortGroupCollection = null;

            // Deserialize the existing config to check for previous configuration values
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingSendPortGroupCollection = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            // get list of send port groups in environment
            SendPortGroupCollection sendPortGroupInEnvironment = Helper.GetPortGroupCollection(environment, monitorGroupName);
            List<Issue> issues;
            bool isAutoCorrected;
            // The issues and isAutoCorrected results are discarded here; only status is passed
            // back. Because alarmId is Guid.Empty, the final correction call in the static
            // overload is skipped.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, existingSendPortGroupCollection, sendPortGroupInEnvironment, proxySettings);

            // Stored counts are keyed by group name. new Guid throws a FormatException if
            // environment.Id is not a GUID string.
            Dictionary<string, int> sendPortGroupsWithAutoCorrectCount = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);
            MonitoringSendPortGroupCollection monitoringCollection = new MonitoringSendPortGroupCollection();
            foreach (SendPortGroup sendPortGroupinEnv in sendPortGroupInEnvironment)
            {
                // Groups found in the environment but not yet configured default to Ignore
                // with auto-correct off.
                ExpectedMonitoringState exceptedState = ExpectedMonitoringState.Ignore;
                bool setToExceptedState = false;
                int maxRetry = 0;
                int resetAutoCorrectDuration = 0;

                if (existingSendPortGroupCollection != null && existingSendPortGroupCollection.Any())
                {                       
                        // The name match here is exact and case-sensitive, unlike the upper-cased
                        // comparisons in the other methods.
                        List<MonitoringSendPortGroup> configuredSPGroup = existingSendPortGroupCollection.Where(configuredSendPortGroup => configuredSendPortGroup.name == sendPortGroupinEnv.name).ToList();
                        if (configuredSPGroup.Any())
                        {
                            // If the saved config holds duplicate names, the settings of the first
                            // match win.
                            MonitoringSendPortGroup selectedSendPortGroup = configuredSPGroup.First();
                            exceptedState = selectedSendPortGroup.expectedState;
                            setToExceptedState = selectedSendPortGroup.setToExpectedState;
                            maxRetry = selectedSendPortGroup.maxAutoCorrectRetry;                            
                            resetAutoCorrectDuration = selectedSendPortGroup.resetAutoCorrectDurationInMinutes;
                        }
                }
                int currentAutoCorrectCount;
                // A group with no stored count keeps the default 0, because TryGetValue assigns
                // default(int) when the key is absent.
                sendPortGroupsWithAutoCorrectCount.TryGetValue(sendPortGroupinEnv.name, out currentAutoCorrectCount);

                MonitoringSendPortGroup monitoringSPGroup = new MonitoringSendPortGroup()
                {
                    name = sendPortGroupinEnv.name,
                    applicationName = sendPortGroupinEnv.applicationName,
                    status = sendPortGroupinEnv.status,
                    expectedState = exceptedState,
                    setToExpectedState = setToExceptedState,
                    maxAutoCorrectRetry = maxRetry,
                    currentAutoCorrectCount = currentAutoCorrectCount,
                    resetAutoCorrectDurationInMinutes = resetAutoCorrectDuration
                };
                monitoringCollection.Add(monitoringSPGroup);
            }

            // Configured groups that no longer exist are kept and marked NotPresent, so the user
            // still sees them and can drop them.
            if (existingSendPortGroupCollection != null && existingSendPortGroupCollection.Any())
            {
                // The deserialized entry object is changed in place and reused, so its saved
                // expected state and auto-correct settings stay as they were.
                foreach (MonitoringSendPortGroup configuredSPGroup in existingSendPortGroupCollection)
                {
                    if (!sendPortGroupInEnvironment.ToList().Where(sPGroupinEnv => sPGroupinEnv.name == configuredSPGroup.name).ToList().Any())
                    {
                        configuredSPGroup.status = PortStatus.NotPresent;
                        monitoringCollection.Add(configuredSPGroup);
                    }
                }
            }
            // The result is serialized in the caller's format. Every later read of a saved config
            // in this class assumes XML.
            return MonitorConfigSerializer.Serialize<MonitoringSendPortGroupCollection>(monitoringCollection, format);
        }

        /// <summary>
        /// Merges an edited config into the saved one and returns the text to store. removeMyConfig
        /// tells the caller to drop this monitor's config. If another alarm already auto-corrects
        /// the same group, the method throws and nothing is returned.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig,List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false; 
            // A whitespace-only string counts as empty here, because of the Trim.
            if (string.IsNullOrEmpty(newSerializedConfig.Trim()))
            {
                // Since our expected config is empty, let us set the flag to remove it from the monitor and return
                removeMyConfig = true;
                // The saved text is returned unchanged, along with the removal flag.
                return existingSerializedConfig; //Return the old values
            }

            MonitoringSendPortGroupCollection newColl = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(newSerializedConfig, format);

            MonitoringSendPortGroupCollection existingColl = null;

            // Deserialize the existing config to check for previous configuration values
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingColl = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            //Add the missing Send port Group config
            if (existingColl != null && existingColl.Count > 0)
            {
                // Saved entries that are missing from the edit, compared without regard to case,
                // are carried over. An edit that lists only some groups therefore keeps the
                // settings of the others.
                foreach (MonitoringSendPortGroup monitoringSendPortGroup in existingColl)
                {
                    if (!newColl.ToList().Where(newSendPortGroup => newSendPortGroup.name.ToUpper() == monitoringSendPortGroup.name.ToUpper()).ToList().Any())
                    {
                        newColl.Add(monitoringSendPortGroup);
                    }
                }
            }

            //Remove the send port group if it is missing but configured to be removed or not to be monitored
            newColl.RemoveAll(newlyConfiguredSendPortGroup => (newlyConfiguredSendPortGroup.expectedState == ExpectedMonitoringState.Remove || newlyConfiguredSendPortGroup.expectedState == ExpectedMonitoringState.Ignore) && newlyConfiguredSendPortGroup.status == PortStatus.NotPresent);

            // All returns true for an empty collection, so a config emptied by the removal above
            // is also flagged. Processing continues and the merged text is still returned.
            if (newColl.All(c => (c.expectedState == ExpectedMonitoringState.Ignore)))
            {
                removeMyConfig = true;
            }

            //validate other alert with same auto correct settings
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                foreach (string configuredSerializedConfig in allExistingSerializedConfigs)
                {
                    // Each config belonging to another alarm is read as XML and checked against
                    // every auto-correcting entry in the edit.
                    MonitoringSendPortGroupCollection configColl = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(configuredSerializedConfig, PluginDataFormat.Xml);
                    foreach (MonitoringSendPortGroup sendPortGroup in newColl)
                    {
                        if(sendPortGroup.setToExpectedState)
                        {
                            // Names are compared case-insensitively under the current culture. For
                            // example, "GroupA" with auto-correct on here and "groupa" with
                            // auto-correct on elsewhere throws, and the whole save fails.
                            if (configColl.ToList().Where(existingCollectionSPG => string.Equals(existingCollectionSPG.name, sendPortGroup.name, StringComparison.CurrentCultureIgnoreCase) && existingCollectionSPG.setToExpectedState).ToList().Any())
                            throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, sendPortGroup.name));                            
                        }
                    }
                }
            }

            //Set default value of AutoCorrect reset timer
            MonitoringSendPortGroupCollection finalColletionToSave = new MonitoringSendPortGroupCollection();
            // The list is captured before the loop below raises maxAutoCorrectRetry to 5. If that
            // loop ran first, no entry would match the filter and no reset interval would be set.
            // A reset duration chosen by the user is overwritten whenever the retry count is 0.
            List <MonitoringSendPortGroup> autoCorrectCollection = newColl.Where(sendPortGroups => (sendPortGroups.maxAutoCorrectRetry == 0 && sendPortGroups.setToExpectedState)).ToList();
            if (autoCorrectCollection.Count > 0)
            {
                autoCorrectCollection.ForEach(sendPortGroup => 
                {
                    // The interval is read from the database once for each matching entry.
                    sendPortGroup.resetAutoCorrectDurationInMinutes = DatabaseManager.GetAutoCorrectResetInterval();
                });
            }

            foreach (MonitoringSendPortGroup sp in newColl)
            {
                if(sp.setToExpectedState && sp.maxAutoCorrectRetry==0)
                {
                    // Worked case: an entry with auto-correct on and retry 0 leaves this method
                    // with retry 5 and the database reset interval. An entry with retry 3 keeps
                    // both of its values.
                    sp.maxAutoCorrectRetry = 5;
                }
                finalColletionToSave.Add(sp);
            }

            // Always saved as XML, because every reader in this class deserializes with
            // PluginDataFormat.Xml.
            return MonitorConfigSerializer.Serialize<MonitoringSendPortGroupCollection>(finalColletionToSave, PluginDataFormat.Xml);
        }

        /// <summary>
        /// Entry point for an alarm check. It reads the saved config as XML, fetches the current
        /// groups for the named group and delegates to the static overload with the caller's alarm
        /// id.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            MonitoringSendPortGroupCollection configuredSendPortGroups = MonitorConfigSerializer.Deserialize<MonitoringSendPortGroupCollection>(serializedConfig, PluginDataFormat.Xml);
            SendPortGroupCollection sendPortGroupInEnvironment = Helper.GetPortGroupCollection(environment, monitorGroupName);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, configuredSendPortGroups, sendPortGroupInEnvironment, proxySettings);
        }

        /// <summary>
        /// Shared by the config builder and the alarm check. It returns Critical when there is
        /// any issue, including missing groups and failures reported by the correction step.
        /// </summary>
        static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out List<Issue> issues, out bool isAutoCorrected, MonitoringSendPortGroupCollection configuredSendPortGroups, SendPortGroupCollection sendPortGroupInEnvironment, GatewayProxy proxySettings)
        {
            // Both out values are set before the early returns, which the compiler requires. They
            // stay empty or false when NotConfigured is returned.
            issues = new List<Issue>();
            isAutoCorrected = false;
            // Either input being null means there is nothing to compare, so the monitor reports
            // NotConfigured rather than Healthy.
            if (configuredSendPortGroups == null || sendPortGroupInEnvironment == null)
                return MonitorStatus.NotConfigured;
            // If every entry is UnMapped or Ignore, the config watches nothing and no
            // alarm can be raised.
            if (configuredSendPortGroups.All(x => x.expectedState == ExpectedMonitoringState.UnMapped || x.expectedState == ExpectedMonitoringState.Ignore))
                return MonitorStatus.NotConfigured;
            MonitoringSendPortGroupCollection correctionEnabledCollection = new MonitoringSendPortGroupCollection();
            foreach (MonitoringSendPortGroup configuredService in configuredSendPortGroups)
            {
                // Names are matched without regard to case by upper-casing both sides.
                List<SendPortGroup> sendPortGroup = sendPortGroupInEnvironment.Where(sendPortGroupInEnv => sendPortGroupInEnv.name.ToUpper() == configuredService.name.ToUpper()).ToList();
                if (!sendPortGroup.Any())
                {
                    // A missing group is reported with the literal current state NotPresent. It is
                    // never queued for correction.
                    issues.Add(new Issue
                    {
                        ArtifactName = configuredService.name,
                        OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("Configured Send Port Group {0}. No longer exist in the Environment {1}.", configuredService.name, monitorGroupName)                        
                    });
                }
                else
                {
                    // When several environment groups share a name, only the first is compared.
                    SendPortGroup sendPortGroupStatus = sendPortGroup.First();
                    // Only Stopped, Started and Bound are compared. Other expected states, such as
                    // Remove, Ignore and UnMapped, never raise a mismatch here.
                    if ((configuredService.expectedState == ExpectedMonitoringState.Stopped && sendPortGroupStatus.status != PortStatus.Stopped) ||
                        (configuredService.expectedState == ExpectedMonitoringState.Started && sendPortGroupStatus.status != PortStatus.Started) ||
                        (configuredService.expectedState == ExpectedMonitoringState.Bound && sendPortGroupStatus.status != PortStatus.Bound))
                    {
                        // The text stays empty unless the retry limit is reached, and it is
                        // appended to the issue description.
                        string autoCorrectLimitMessage = string.Empty;
                        //Autocorrect only when the option is enabled
                        if (configuredService.setToExpectedState)
                        {
                            // Get Current Count
                            Dictionary<string, string> autoCorrectDetails = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.name, string.Empty);
                            string autoCorrectCount = string.Empty;
                            string lastExecutionTime = string.Empty;
                            // If a key is absent, the string stays null. Convert.ToInt32(null)
                            // returns 0, so a group with no stored count is treated as never
                            // corrected.
                            autoCorrectDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCount);
                            autoCorrectDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);
                            // Example: with a maximum of 5, a count of 4 queues the group for
                            // correction, while a count of 5 takes the limit path. A maximum of 0
                            // makes 0 >= 0 true, so such an entry is never corrected.
                            if (Convert.ToInt32(autoCorrectCount) >= configuredService.maxAutoCorrectRetry)
                            {
                                //reset autocorrect count if timespans is over
                                if (configuredService.resetAutoCorrectDurationInMinutes > 0)
                                {
                                    DateTime currentTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                    DateTime lastCorrectionDateTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));
                                    // Example: with a duration of 60 and a last run at 10:00, a
                                    // check at 11:05 resets the count. The group is still not
                                    // queued on this run; the next check sees a count of 0 and
                                    // queues it.
                                    if (currentTime > lastCorrectionDateTime.AddMinutes(configuredService.resetAutoCorrectDurationInMinutes))
                                    {
                                        // This reset is not limited to a non-empty alarm id,
                                        // unlike the one in the matching-state branch.
                                        DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, sendPortGroupStatus.name, string.Empty);
                                        LoggingHelper.Info(SELVETRO.Plugin.Common.PluginName.SendPortGroups, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", configuredService.name, configuredService.resetAutoCorrectDurationInMinutes));
                                    }
                                    else
                                    {
                                        autoCorrectLimitMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                                    }
                                }
                                else
                                {
                                    autoCorrectLimitMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                                }
                            }
                            else
                            {
                                correctionEnabledCollection.Add(configuredService);
                            }
                        }
                        // Bound is shown as Unenlisted in the readable description only.
                        // OptionalDetails below keeps the raw enum names.
                        string sendportGroupCurrentState = (sendPortGroupStatus.status == PortStatus.Bound) ? "Unenlisted" : sendPortGroupStatus.status.ToString();
                        string sendportGroupExpectedState = (configuredService.expectedState == ExpectedMonitoringState.Bound) ? "Unenlisted" : configuredService.expectedState.ToString();
                        issues.Add(new Issue 
                        { 
                            ArtifactName = configuredService.name,
                            OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, sendPortGroupStatus.status),
                            IssueType = IssueType.Error,
                            IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}", configuredService.name, sendportGroupCurrentState, sendportGroupExpectedState, autoCorrectLimitMessage)                            
                        });
                    }
                    else
                    {
                        // When the state matches, the stored count is cleared, so a later drift
                        // starts with the full retry budget. This happens only for a real alarm.
                        if (configuredService.setToExpectedState && alarmId != Guid.Empty)
                        {
                            DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, sendPortGroupStatus.name, string.Empty);
                        }
                    }
                    
                }
            }
            // Correction runs only for a real alarm id. The correction step sets isAutoCorrected,
            // and its issues are appended after the mismatch issues.
            if (alarmId != Guid.Empty && correctionEnabledCollection.Count > 0)
            {
                ExplorerOMManager explorerOMManager = new ExplorerOMManager(environment);
                List<Issue> autoCorrectIssues = explorerOMManager.ChangeSendPortGroupStatus(alarmId, monitorGroupType, monitorGroupName, monitorName, correctionEnabledCollection, out isAutoCorrected);
                issues.AddRange(autoCorrectIssues);
            }
            // Mismatch issues stay in the list even when correction succeeds, so any drift found
            // on this pass yields Critical.
            if (issues.Any())
                return MonitorStatus.Critical;
            return MonitorStatus.Healthy;
        }
    }
}
