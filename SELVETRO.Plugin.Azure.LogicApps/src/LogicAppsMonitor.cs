/*
 * Produces and checks the monitoring configuration for Azure Logic Apps. It lists the apps in a
 * subscription and merges them with saved per-app settings. It merges and validates a user's
 * edited configuration before it is saved. It compares each configured app's live status with its
 * expected state, reports issues and can trigger auto-correction. GetSerializedMonitorConfig and
 * the public GetMonitorStatus both fetch the live app list through Helper and pass it, with the
 * deserialized configuration, to the private GetMonitorStatus, which does the comparison. Lookups
 * between lists match apps by accessEndpoint, case-insensitively through ToUpper. A non-empty
 * alarm id turns on per-app polling throttling, persisting of run state and auto-correction;
 * Guid.Empty only evaluates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.Common.Database.Managers;

namespace SELVETRO.Plugin.Azure.LogicApps
{
    /// <summary>
    /// MEF exports this class under the IB360MonitorPlugin contract, with metadata PluginName set
    /// to "LogicApps", so a host importing that contract can pick it by name.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "LogicApps")]
    public class LogicAppsMonitor : IB360MonitorPlugin
    {

        /// <summary>
        /// Builds the editable configuration: every live app comes first, carrying its saved
        /// settings, followed by saved apps that have disappeared. The out status is computed
        /// against the saved configuration only.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format,GatewayProxy proxySettings)
        {
            // Stays null when nothing has been saved yet, and every later use of it is guarded by
            // a null check.
            MonitoringLogicAppsCollection existingConfig = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingConfig = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(existingSerializedConfig);
            }

            AzureSubscription subscription = AzureADManager.GetAzureSubscription(monitorGroupName);
            MonitoringLogicAppsCollection newConfig = new MonitoringLogicAppsCollection();
            // Without a subscription id no apps can be listed, so an empty config is returned and
            // the monitor is marked Unknown.
            if (subscription.SubscriptionId == null)
            {
                status = MonitorStatus.Unknown;
                return MonitorConfigSerializer.Serialize(newConfig, format);
            }
            LogicAppsCollection collection = Helper.GetLogicAppsCollection(environment, monitorGroupName, proxySettings);

            List<Issue> issues;
            bool isAutoCorrected;

            // Passing Guid.Empty makes the evaluation read-only: there is no polling throttle,
            // nothing is written back and no auto-correction runs. The issues and isAutoCorrected
            // results are discarded here.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, existingConfig, collection, proxySettings);

            //After retrieving existing configuration, new configuration is created.
            //1. Extra Logic apps in environment which is not present in Configuration is added
            //2. configure Azure LogicApp which are not present in the subscription is added
            Dictionary<string, int> autoCorrectionCounts = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);
            // Each live app gets an entry. Its settings come from the saved entry with the same
            // endpoint; a newly appeared app falls back to DoNotMonitor with auto-correct off and
            // zero retries and zero reset minutes.
            foreach (AzureLogicApps app in collection)
            {
                ExpectedMonitoringState expectedState = ExpectedMonitoringState.DoNotMonitor;
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                int resetAutoCorrectDurationInMinutes = 0;

                if (existingConfig != null && existingConfig.Any())
                {
                    List<MonitoringLogicApps> configuredLogicApps = existingConfig.Where(configuredLogicApp => configuredLogicApp.accessEndpoint.ToUpper() == app.accessEndpoint.ToUpper()).ToList();
                    if (configuredLogicApps.Any())
                    {
                        // If the saved list holds duplicate endpoints, only the first entry's
                        // settings are used.
                        MonitoringLogicApps configuredLogicApp = configuredLogicApps.First();
                        expectedState = configuredLogicApp.expectedState;
                        setToExpectedState = configuredLogicApp.setToExpectedState;
                        maxAutoCorrectRetry = configuredLogicApp.maxAutoCorrectRetry;
                        resetAutoCorrectDurationInMinutes = configuredLogicApp.resetAutoCorrectDurationInMinutes;
                    }
                }

                int count;
                // count stays 0 when the endpoint has no stored count. This lookup uses the exact
                // key, unlike the case-insensitive endpoint matching elsewhere.
                autoCorrectionCounts.TryGetValue(app.accessEndpoint, out count);

                // Live name, resource group, status and endpoint are always taken from the
                // subscription, so stale values in the saved entry are replaced.
                newConfig.Add(new MonitoringLogicApps()
                {
                    name = app.name,
                    resourceGroup = app.resourceGroup,
                    status = app.status,
                    accessEndpoint = app.accessEndpoint,
                    changedTime = string.IsNullOrEmpty(app.changedTime) ? "None" : app.changedTime,
                    expectedState = expectedState,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = count,
                    resetAutoCorrectDurationInMinutes = resetAutoCorrectDurationInMinutes


                });
            }
            // Configured apps no longer in the subscription are kept, flagged as orphaned and
            // Deleted, so the user still sees them.
            if (existingConfig != null && existingConfig.Any())
            {
                // Saved entries are modified in place and appended after the live apps, keeping
                // all their configured settings.
                foreach (MonitoringLogicApps configLogicApp in existingConfig)
                {
                    if (
                        !collection.Where(
                            logicAppsCollectionInSubsription => logicAppsCollectionInSubsription.accessEndpoint.ToUpper() == configLogicApp.accessEndpoint.ToUpper()).ToList().Any())
                    {

                        configLogicApp.isOrphaned = true;
                        configLogicApp.status = LogicAppStatus.Deleted;
                        newConfig.Add(configLogicApp);

                    }

                }

            }
            // Serialized in the caller's requested format, while the saved configuration at the
            // start was read without a format argument.
            return MonitorConfigSerializer.Serialize(newConfig, format);
        }

        /// <summary>
        /// Merges a submitted configuration with the saved one, drops entries marked Deleted and
        /// rejects conflicting auto-correct settings. It then fills in auto-correct defaults and
        /// marks monitored apps for an immediate check. The merged result is returned serialized.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty submission keeps the saved string unchanged, and removeMyConfig stays
            // false.
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }
            MonitoringLogicAppsCollection newConfig = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(newSerializedConfig, format);

            MonitoringLogicAppsCollection existingConfig = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingConfig = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(existingSerializedConfig);
            }
            if (existingConfig != null && existingConfig.Count > 0)
            {
                foreach (MonitoringLogicApps existingLogicApp in existingConfig)
                {
                    // Saved entries missing from the submission are appended, so a partial
                    // submission does not lose them. Where both lists hold an endpoint, the
                    // submitted entry wins.
                    if (!newConfig.ToList().Where(newlyConfiguredLogicApp => newlyConfiguredLogicApp.accessEndpoint.ToUpper() == existingLogicApp.accessEndpoint.ToUpper()).ToList().Any())
                    {
                        newConfig.Add(existingLogicApp);
                    }
                }
            }

            // Entries whose expected state is Deleted are removed from the saved configuration.
            newConfig.RemoveAll(newlyConfiguredLogicApp =>newlyConfiguredLogicApp.expectedState == ExpectedMonitoringState.Deleted); 

            // All is also true for an empty list. If every entry was Deleted and removed,
            // removeMyConfig is set just as when nothing is monitored.
            if (newConfig.All(newlyConfiguredLogicApp => newlyConfiguredLogicApp.expectedState == ExpectedMonitoringState.DoNotMonitor))
            {
                removeMyConfig = true;
            }


            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {

                foreach (string existingConfigString in allExistingSerializedConfigs)
                {
                    MonitoringLogicAppsCollection existingLogicAppsCollection = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(existingConfigString);
                    foreach (MonitoringLogicApps logicApps in newConfig)
                    {
                        // Fails if any app with auto-correct on also has auto-correct on in one of
                        // the other serialized configurations passed in. Endpoints are compared
                        // case-insensitively. The first conflict found throws, and nothing is
                        // returned.
                        if (logicApps.setToExpectedState && existingLogicAppsCollection.ToList().Where(configuredExistingCollection => string.Equals(configuredExistingCollection.accessEndpoint.ToUpper(), logicApps.accessEndpoint.ToUpper(), StringComparison.CurrentCultureIgnoreCase) && configuredExistingCollection.setToExpectedState).ToList().Any())
                        {
                            throw new Exception(String.Format("Auto correction for the same logic app cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, logicApps.name));
                        }

                    }

                }

            }
            MonitoringLogicAppsCollection sendConfig = new MonitoringLogicAppsCollection();

            // This selection must run before the loop below, which changes maxAutoCorrectRetry
            // from 0 to 5. Swapped, no entry would still have 0 retries, and the reset interval
            // would never be applied. For such entries the interval from DatabaseManager replaces
            // any user-entered value.
            List<MonitoringLogicApps> LogicAppsList = newConfig.Where(logicApps => logicApps.maxAutoCorrectRetry == 0 && logicApps.setToExpectedState).ToList();
            if (LogicAppsList.Count > 0)
            {
                LogicAppsList.ForEach(logicApp => logicApp.resetAutoCorrectDurationInMinutes = DatabaseManager.GetAutoCorrectResetInterval());
            }

            foreach (MonitoringLogicApps logicApp in newConfig)
            {
                if (logicApp.setToExpectedState  && logicApp.maxAutoCorrectRetry == 0)
                {
                    // Example: auto-correct on with retries 0 becomes 5 retries with the counter
                    // at 0. A non-zero retry count is left as submitted.
                    logicApp.maxAutoCorrectRetry = 5;
                    logicApp.currentAutoCorrectCount = 0;
                }

                // Marking monitored apps Unknown forces the next alarm run to check them at once
                // instead of waiting for the polling interval.
                if (logicApp.expectedState != ExpectedMonitoringState.DoNotMonitor)
                {
                    // lastRunTime is refreshed together with the Unknown state, so the throttle in
                    // GetMonitorStatus counts from the save.
                    logicApp.lastRunState = MonitorStatus.Unknown;
                    logicApp.lastRunTime = DateTime.UtcNow;
                }
                sendConfig.Add(logicApp);
            }
            // Serialized without the format argument that was used to read the submission.
            return MonitorConfigSerializer.Serialize(sendConfig);

        }

        /// <summary>
        /// Reads the stored configuration and the current app list, then delegates to the private
        /// overload with the caller's alarm id.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues,out bool isAutoCorrected,GatewayProxy proxySettings)
        {
            MonitoringLogicAppsCollection configuredLogicApps = MonitorConfigSerializer.Deserialize<MonitoringLogicAppsCollection>(serializedConfig);

            LogicAppsCollection logicAppsCollection = Helper.GetLogicAppsCollection(environment, monitorGroupName, proxySettings);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, configuredLogicApps, logicAppsCollection, proxySettings);
        }

        /// <summary>
        /// Core check: returns NotConfigured, Critical or Healthy, fills issues from every
        /// configured app's issues list, and on alarm runs persists per-app run state and queues
        /// auto-correction.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId,BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out List<Issue> issues,out bool isAutoCorrected, MonitoringLogicAppsCollection configuredLogicApps, LogicAppsCollection logicAppsCollection, GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            // Null config or app list means nothing can be compared, which is reported as
            // NotConfigured rather than Critical.
            if (configuredLogicApps == null || logicAppsCollection == null)
            {
                return MonitorStatus.NotConfigured;
            }

            // An empty configuration also lands here, since All is true for an empty sequence.
            if (configuredLogicApps.All(configuredLogicApp => configuredLogicApp.expectedState == ExpectedMonitoringState.DoNotMonitor))
            {
                return MonitorStatus.NotConfigured;
            }

            // Collects mismatched apps whose auto-correct budget is not used up; they are handed
            // to LogicAppHelper after the loop.
            MonitoringLogicAppsCollection sendConfig = new MonitoringLogicAppsCollection();

            foreach (MonitoringLogicApps configuredService in configuredLogicApps)
            {
                List<AzureLogicApps> configuredServices = logicAppsCollection.Where(configuredLogicAppsCollection => configuredLogicAppsCollection.accessEndpoint.ToUpper() == configuredService.accessEndpoint.ToUpper()).ToList();
               

                // The interval is read again for each configured app, inside the loop.
                int pollingInterval = MonitoringDb.GetPollingInterval(environment.Id, MonitoirngModule.LogicApps);

                // Only alarm runs are throttled per app; an app whose lastRunState is Unknown
                // (just saved or changed in ManageSerializedMonitorConfig) is always checked at
                // once.
                if (alarmId != Guid.Empty && configuredService.lastRunState != MonitorStatus.Unknown)
                {
                    DateTime currentDateTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                    DateTime lastRunTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(configuredService.lastRunTime));

                    // Example: a 10-minute interval, last run 09:55 and now 10:03 gives 10:03 <
                    // 10:05, so the app is skipped. A skipped app keeps the issues and
                    // lastRunState it was deserialized with, and those issues are still gathered
                    // at the end.
                    if (currentDateTime < lastRunTime.AddMinutes(Convert.ToInt32(pollingInterval)))
                        continue;
                }

                configuredService.issues = new List<Issue>();
                // The timestamp is set before checking, so the next throttle window counts from
                // this run.
                configuredService.lastRunTime = DateTime.UtcNow;

                // An app missing from the subscription only gets a Warning. It is never
                // auto-corrected, and its run state is neither updated nor persisted, because that
                // happens only in the branch for present apps.
                if (!configuredServices.Any())
                {
                    configuredService.issues.Add(new Issue
                    {
                        ArtifactName = configuredService.name + " (" + configuredService.accessEndpoint + ")",

                        OptionalDetails =string.Format("Expected State :{0}|Current State :{1}",configuredService.expectedState,"NotPresent"),
                         
                        IssueType = IssueType.Warning,
                        IssueDescription = String.Format("Configured Logic Apps {0} no longer exist in the Environment {1}.", configuredService.name + " (" + configuredService.accessEndpoint + ")", monitorGroupName)
                    });

                }
                else
                {
                    AzureLogicApps app = configuredServices.First();
                    // Only Enabled and Disabled expectations can mismatch; any other expected
                    // state produces no issue for a present app.
                    if ((configuredService.expectedState == ExpectedMonitoringState.Enabled && app.status != LogicAppStatus.Enabled) || (configuredService.expectedState == ExpectedMonitoringState.Disabled && app.status != LogicAppStatus.Disabled))
                    {
                        string autoCorrectReason = string.Empty;
                        if (configuredService.setToExpectedState)
                        {

                            // Keys missing from the details leave the strings null.
                            // Convert.ToInt32 then yields 0, and Convert.ToDateTime yields
                            // DateTime.MinValue.
                            Dictionary<string, string> autoCorrectValues = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.accessEndpoint, string.Empty);

                            string currentAutoCorrectCount = string.Empty;
                            string lastExecutionTime = string.Empty;
                            autoCorrectValues.TryGetValue("AUTOCORRECTCOUNT", out currentAutoCorrectCount);
                            autoCorrectValues.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                            // Example: with 5 retries allowed, a count of 3 queues the app for
                            // correction, while a count of 5 takes the exhausted path.
                            if (Convert.ToInt32(currentAutoCorrectCount) >= configuredService.maxAutoCorrectRetry)
                            {
                                bool isReset = false;
                                if ((configuredService.resetAutoCorrectDurationInMinutes > 0))
                                {
                                    DateTime currentExecutionTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                    DateTime LastExecutionTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));

                                    // Example: a 60-minute reset, last execution at 09:00 and now
                                    // at 10:01 resets the counter. The app is not queued in this
                                    // run, so correction resumes on the next run.
                                    if (
                                    currentExecutionTime >
                                        (LastExecutionTime.AddMinutes(configuredService.resetAutoCorrectDurationInMinutes)))
                                    {
                                        DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.accessEndpoint, string.Empty);
                                        LoggingHelper.Info(PluginName.LogicApps, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", configuredService.name, configuredService.resetAutoCorrectDurationInMinutes));
                                        isReset = true;
                                    }
                                }
                                if (!isReset)
                                {
                                    autoCorrectReason = "(NOTE: Maximum auto-correct attempts exhausted)";
                                }
                            }
                            else
                            {
                                sendConfig.Add(configuredService);
                            }
                        }
                        // The Error issue is recorded for every mismatch, including apps just
                        // queued for correction; the correction results are appended separately
                        // later.
                        configuredService.issues.Add(new Issue
                        {
                            ArtifactName = configuredService.name + " (" + configuredService.accessEndpoint + ")",
                            OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, app.status),
                            IssueType = IssueType.Error,

                            IssueDescription = String.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}", configuredService.name + " (" + configuredService.accessEndpoint + ")",
                            app.status, configuredService.expectedState, autoCorrectReason)
                        });
                    }
                    else
                    {
                        // Reaching the expected state clears the retry counter, but only on alarm
                        // runs.
                        if (configuredService.setToExpectedState && alarmId != Guid.Empty)
                            DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.accessEndpoint, string.Empty); // when monitoring is okay, reset the autocorrect count.
                    }

                    if (alarmId != Guid.Empty)
                    {
                        if (configuredService.issues.Count > 0)
                        {
                            // With several issues the last one decides lastRunState; an UnKnown
                            // issue puts the app back to Unknown, which bypasses the polling
                            // throttle next time.
                            foreach (Issue issue in configuredService.issues)
                            {
                                // Worked case: issues Error then Warning leave lastRunState at
                                // Warning, because each issue in turn overwrites it.
                                switch (issue.IssueType)
                                {
                                    case IssueType.Error:
                                        configuredService.lastRunState = MonitorStatus.Critical;
                                        break;
                                    case IssueType.Warning:
                                        configuredService.lastRunState = MonitorStatus.Warning;
                                        break;
                                    case IssueType.UnKnown:
                                        configuredService.lastRunState = MonitorStatus.Unknown;
                                        break;
                                }
                            }
                        }
                        else
                        {
                            configuredService.lastRunState = MonitorStatus.Healthy;
                        }
                        MonitoringDb.GetAlertMonitorSerializedConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName);
                        // The whole collection is serialized, including updates made to apps
                        // processed earlier in this loop. It is written once per present app
                        // checked, so the last write holds every change from this run.
                        string updatedSerializedData = MonitorConfigSerializer.Serialize<MonitoringLogicAppsCollection>(configuredLogicApps);
                        bool result;
                        MonitoringDb.ManageAlertMonitorConfig(environment.Id, alarmId.ToString(), monitorGroupType.ToString(), monitorGroupName, monitorName, updatedSerializedData, out result);
                    }
                }
            }

            // Rebuilt from every configured app, not only those checked in this run, so throttled
            // apps still report their earlier issues.
            issues = new List<Issue>();
            foreach (MonitoringLogicApps configuredService in configuredLogicApps)
            {
                if (configuredService.issues.Count > 0)
                {
                    foreach (Issue issue in configuredService.issues)
                    {
                        // Each issue is copied into a new Issue, so the returned list does not
                        // share objects with the configuration that was just persisted.
                        Issue issueData = new Issue
                        {
                            ArtifactName = issue.ArtifactName,
                            IssueType = issue.IssueType,
                            IssueDescription = issue.IssueDescription,
                            OptionalDetails = issue.OptionalDetails,
                            MonitoringDescriptions = issue.MonitoringDescriptions
                        };

                        issues.Add(issueData);
                    }
                }
            }

            // Auto-correction runs only on alarm runs with something queued; otherwise
            // isAutoCorrected keeps the false set at the start.
            if (alarmId != Guid.Empty && sendConfig.Count > 0)
            {
                LogicAppHelper helper = new LogicAppHelper(environment, monitorGroupName, proxySettings);
                // The helper's returned issues are added to the result and its out flag becomes
                // isAutoCorrected, so any issue it returns also makes the status Critical.
                List<Issue> correctedIssues = helper.ChangeLogicAppsStatus(alarmId, monitorGroupType, monitorGroupName, monitorName,
                                          sendConfig, out isAutoCorrected);
                issues.AddRange(correctedIssues);

            }

            // Any issue, Warning included, maps to Critical here; Warning is only recorded per
            // app in lastRunState.
            if (issues.Any())
            {
                return MonitorStatus.Critical;
            }
            else
            {
                return MonitorStatus.Healthy;
            }
        }
    }
}
