/*
 * Compares the SQL jobs found for a monitor group against a stored per-job configuration of
 * expected enabled state and last-run outcome, reports mismatches as issues, and can set jobs back
 * to the expected state. GetSerializedMonitorConfig builds the editable view: current jobs merged
 * with their saved expectations, computed Good or Error markers and stored auto-correct counts,
 * plus saved jobs no longer present, flagged as orphans. ManageSerializedMonitorConfig merges an
 * edited configuration into the saved one, drops removed orphans, rejects auto-correction already
 * enabled for the same job in another configuration, and defaults the retry limit. Both status
 * entry points run one private check, which tracks correction attempts through DatabaseManager and
 * passes correctable jobs to Helper.ExecuteSqlJobsOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using System.ComponentModel.Composition;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using System.Data;

namespace SELVETRO.Plugin.SqlJobs
{
    /// <summary>
    /// MEF export under the plugin name SqlJobs, so a host composing IB360MonitorPlugin parts can
    /// discover this monitor.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "SqlJobs")]
    public class NTServicesMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Returns the current jobs merged with their saved expectations, serialized in the
        /// requested format. It sets status from a check run with an empty alarm id, so that check
        /// neither runs correction nor resets attempt counters.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment,
            string existingSerializedConfig,
            MonitorGroupType monitorGroupType,
            string monitorGroupName,
            string monitorName,
            out MonitorStatus status,
            PluginDataFormat format,
            GatewayProxy proxySettings)
        {
            MonitoringSqlJobs existingMonitoringSqlJobs = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                // The saved configuration is always read as Json, whatever format the output uses.
                existingMonitoringSqlJobs = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(existingSerializedConfig, PluginDataFormat.Json);
            }

            Common.EntityObjects.SqlJobs currentSqlJobs = Helper.GetSqlJobs(monitorGroupName);
            List<Issue> issues;
            bool isAutoCorrected;
            // Status is computed from the saved configuration before merging. A null saved
            // configuration yields NotConfigured.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName,
                     monitorName, out issues, out isAutoCorrected, existingMonitoringSqlJobs, currentSqlJobs);

            //// I need to create the second object, that will contain the jobs + current status + current enabled status, that is good for UI.
            //// I also need to make sure that the object contains the orphaned jobs.

            Dictionary<string, int> autoCorrectDetails = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id),
                                             monitorGroupType, monitorGroupName, monitorName, string.Empty);
            // A current job with no saved entry keeps the defaults below: Ignore for both
            // expectations, Unknown markers, correction off and retry limit 0.
            MonitoringSqlJobs monitoringSqlJobs = new MonitoringSqlJobs();
            foreach (var currentSqlJob in currentSqlJobs)
            {
                ExpectedSqlJobState expectedState = ExpectedSqlJobState.Ignore;
                ExpectedSqlJobLastRunOutcome expectedOutcome = ExpectedSqlJobLastRunOutcome.Ignore;
                CurrentMonitoringStatus currentStateMonStatus = CurrentMonitoringStatus.Unknown;
                CurrentMonitoringStatus currentOutcomeMonStatus = CurrentMonitoringStatus.Unknown;
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                if (existingMonitoringSqlJobs != null && existingMonitoringSqlJobs.Any())
                {
                    // Names are compared with exact string equality here, so a saved entry
                    // differing only in case does not match. When names are duplicated, the first
                    // saved entry wins.
                    var sqlJobsMatched = existingMonitoringSqlJobs.Where(c => c.name == currentSqlJob.name).ToList();
                    if (sqlJobsMatched.Any())
                    {
                        var sqlJobMatched = sqlJobsMatched.First();
                        expectedState = sqlJobMatched.expectedState;
                        expectedOutcome = sqlJobMatched.expectedOutcome;
                        setToExpectedState = sqlJobMatched.setToExpectedState;
                        maxAutoCorrectRetry = sqlJobMatched.maxAutoCorrectRetry;
                    }
                }
                int currentAutoCorrectCount;
                // TryGetValue leaves the count at 0 when the database has no entry for this job
                // name.
                autoCorrectDetails.TryGetValue(currentSqlJob.name, out currentAutoCorrectCount);
                // The outcome marker is only set when Succeeded is expected. For example, expected
                // Succeeded with a last run of Failed gives Error, while any other expected
                // outcome leaves Unknown.
                if ((expectedOutcome == ExpectedSqlJobLastRunOutcome.Succeeded) && (currentSqlJob.lastRunOutcome != SqlJobLastRunOutcome.Succeeded))
                {
                    currentOutcomeMonStatus = CurrentMonitoringStatus.Error;
                }
                if ((expectedOutcome == ExpectedSqlJobLastRunOutcome.Succeeded) && (currentSqlJob.lastRunOutcome == SqlJobLastRunOutcome.Succeeded))
                {
                    currentOutcomeMonStatus = CurrentMonitoringStatus.Good;
                }

                // Expected Enabled on a disabled job, or expected Disabled on an enabled job,
                // gives Error. Expectations of Ignore or Remove leave the marker Unknown.
                if ((expectedState == ExpectedSqlJobState.Enabled && !currentSqlJob.enabled)
                    || (expectedState == ExpectedSqlJobState.Disabled && currentSqlJob.enabled))
                {
                    currentStateMonStatus = CurrentMonitoringStatus.Error;
                }

                if ((expectedState == ExpectedSqlJobState.Enabled && currentSqlJob.enabled)
                    || (expectedState == ExpectedSqlJobState.Disabled && !currentSqlJob.enabled))
                {
                    currentStateMonStatus = CurrentMonitoringStatus.Good;
                }
                monitoringSqlJobs.Add(new MonitoringSqlJob()
                {
                    name = currentSqlJob.name,
                    description = currentSqlJob.description,
                    owner = currentSqlJob.owner,
                    enabled = currentSqlJob.enabled,
                    lastRunOutcome = currentSqlJob.lastRunOutcome,
                    expectedState = expectedState,
                    expectedOutcome = expectedOutcome,
                    currentOutcomeMonStatus = currentOutcomeMonStatus,
                    currentStateMonStatus = currentStateMonStatus,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = currentAutoCorrectCount
                });
            }

            //// Now find out those jobs which are no more in the group, and add those jobs as Orphans.
            if (existingMonitoringSqlJobs != null && existingMonitoringSqlJobs.Any())
            {
                // Saved entries whose name is absent from the current jobs are appended as they
                // were deserialized, with isOrphaned set, so they keep their saved fields and
                // markers.
                foreach (var monSqlJob in existingMonitoringSqlJobs)
                {
                    var sqlJobsMatched = currentSqlJobs.Where(c => c.name == monSqlJob.name).ToList();
                    if (!sqlJobsMatched.Any())
                    {
                        monSqlJob.isOrphaned = true;
                        monitoringSqlJobs.Add(monSqlJob);                        
                    }
                }
            }
            return MonitorConfigSerializer.Serialize(monitoringSqlJobs, format);
        }

        /// <summary>
        /// Merges the edited configuration with the saved one and returns the result as Json.
        /// removeMyConfig tells the caller that the merged configuration expects nothing of any
        /// job.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment,
            string existingSerializedConfig,
            string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, PluginDataFormat format, out bool removeMyConfig,
            List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // An empty edit returns the saved string unchanged, with removeMyConfig left false.
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }
            // The edit is read in the caller's format, while the saved and other configurations
            // are read as Json.
            MonitoringSqlJobs newMonitoringSqlJobs = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(newSerializedConfig, format);
            MonitoringSqlJobs existingMonitoringSqlJobs = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingMonitoringSqlJobs = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(existingSerializedConfig, PluginDataFormat.Json);
            }

            if (existingMonitoringSqlJobs != null && existingMonitoringSqlJobs.Count > 0)
            {
                // Saved entries missing from the edit (compared upper-cased) are carried over. For
                // example, saved A and B with an edit containing only a gives a and B.
                foreach (var ntService in existingMonitoringSqlJobs)
                {
                    var sqlJobsMatched = newMonitoringSqlJobs.Where(c => c.name.ToUpper() == ntService.name.ToUpper()).ToList();
                    if (!sqlJobsMatched.Any())
                    {
                        newMonitoringSqlJobs.Add(ntService);
                    }
                }
            }
            // Only entries that are both marked Remove and orphaned are dropped. Remove on a job
            // that is still present keeps its entry.
            newMonitoringSqlJobs.RemoveAll(r => r.expectedState == ExpectedSqlJobState.Remove && r.isOrphaned);
            // All returns true on an empty list, so a merge that ends with no entries also sets
            // removeMyConfig.
            if (newMonitoringSqlJobs.All(c => c.expectedState == ExpectedSqlJobState.Ignore))
            {
                if (newMonitoringSqlJobs.All(c => c.expectedOutcome == ExpectedSqlJobLastRunOutcome.Ignore))
                {
                    removeMyConfig = true;
                }
            }
            ////now perform the final validation, to make sure that for the same artifact multiple alarms doesn't have the same auto correct configuration enabled.
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                // Each other configuration is checked against every entry here that has correction
                // on. A culture-insensitive name match that also has correction on throws, which
                // aborts the whole save so that two alarms never correct the same job.
                foreach (string serializedConfig in allExistingSerializedConfigs)
                {
                    var otherExistingSqlJobs = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(serializedConfig, PluginDataFormat.Json);
                    foreach (MonitoringSqlJob sqlJob in newMonitoringSqlJobs)
                    {
                        if (sqlJob.setToExpectedState)
                        {
                            var sqlJobsMatched = otherExistingSqlJobs.Where(c => String.Equals(c.name, sqlJob.name, StringComparison.CurrentCultureIgnoreCase)
                                && c.setToExpectedState).ToList();
                            if (sqlJobsMatched.Any())
                            {
                                throw new Exception(String.Format("Auto correction for the same artifact cannot be configured in multiple places, " +
                                    "since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, sqlJob.name));
                            }
                        }
                    }
                }
            }
            //// Before returning, make sure that the retry count is not 0.
            MonitoringSqlJobs monSqlJobs = new MonitoringSqlJobs();
            foreach (var svc in newMonitoringSqlJobs)
            {
                //// retry count should be greater than 0.
                if (svc.setToExpectedState && svc.maxAutoCorrectRetry == 0)
                {
                    // A retry limit of 0 with correction on becomes 5. Without this default, the
                    // attempt check (0 >= 0) would mark the limit exhausted before any attempt.
                    svc.maxAutoCorrectRetry = 5;
                }
                monSqlJobs.Add(svc);
            }
            // The result is always Json, regardless of the format argument.
            return MonitorConfigSerializer.Serialize(monSqlJobs, PluginDataFormat.Json);
        }

        /// <summary>
        /// Reads the stored configuration as Json, fetches the group's current jobs and delegates
        /// to the private check, with the caller's alarm id enabling correction.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment,
            MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues,
            out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            // Here the serialized object will be in a specified format only.
            MonitoringSqlJobs configuredMonitoringSqlJobs = MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(serializedConfig, PluginDataFormat.Json);
            Common.EntityObjects.SqlJobs currentSqlJobs = Helper.GetSqlJobs(monitorGroupName);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName,
                     monitorName, out issues, out isAutoCorrected, configuredMonitoringSqlJobs, currentSqlJobs);
        }

        /// <summary>
        /// Returns NotConfigured when either list is null or every entry ignores both state and
        /// outcome. Otherwise it returns Critical if any issue was recorded and Healthy if none
        /// was.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment,
            MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, out List<Issue> issues, out bool isAutoCorrected,
            MonitoringSqlJobs configuredMonitoringSqlJobs, Common.EntityObjects.SqlJobs currentSqlJobs)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            if (configuredMonitoringSqlJobs == null || currentSqlJobs == null)
            {
                return MonitorStatus.NotConfigured;
            }
            // All is true on an empty configuration, which also yields NotConfigured.
            if (configuredMonitoringSqlJobs.All(x => x.expectedState == ExpectedSqlJobState.Ignore
                && x.expectedOutcome == ExpectedSqlJobLastRunOutcome.Ignore))
            {
                return MonitorStatus.NotConfigured;
            }

            MonitoringSqlJobs toBeConfiguredForAutoCorrection = new MonitoringSqlJobs();

            foreach (var configuredService in configuredMonitoringSqlJobs)
            {
                // Matching is upper-cased and so case-insensitive. A configured job that is
                // missing produces one Error issue and skips the state and outcome checks.
                var serviceMatched = currentSqlJobs.Where(c => c.name.ToUpper() == configuredService.name.ToUpper()).ToList();
                if (!serviceMatched.Any())
                {
                    issues.Add(new Issue()
                    {
                        ArtifactName = configuredService.name,
                        OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("Configured SQL Job {0}. No longer exist in the SQL Instance {1}."
                    , configuredService.name, monitorGroupName)
                    });
                    continue;
                }
                SqlJob currentService = serviceMatched.First();
                // Only Enabled or Disabled expectations can mismatch. Ignore and Remove fall to
                // the else branch, which can reset the counter.
                if ((configuredService.expectedState == ExpectedSqlJobState.Enabled && !currentService.enabled)
                    || (configuredService.expectedState == ExpectedSqlJobState.Disabled && currentService.enabled))
                {
                    string autoCorrect = string.Empty;
                    ////here, i also need to check the enablement state. 
                    if (configuredService.setToExpectedState)
                    {
                        ////Auto correction is enabled. To know if the retry count exceeds, fetch the database data.
                        var currentAutoCorrectAttempts = DatabaseManager.GetAutoCorrectCount(alarmId, new Guid(environment.Id),
                                                        monitorGroupType, monitorGroupName, monitorName, configuredService.name, string.Empty);
                        // The limit is compared with the stored attempts. With a limit of 5, four
                        // recorded attempts queue the job for correction, while five only add the
                        // exhausted note to the issue.
                        if (currentAutoCorrectAttempts >= configuredService.maxAutoCorrectRetry)
                        {
                            autoCorrect = "(NOTE: Maximum auto-correct attempts exhausted)";
                        }
                        else
                        {
                            toBeConfiguredForAutoCorrection.Add(configuredService);
                        }
                    }
                    // OptionalDetails renders the current state as a boolean, True or False, while
                    // the description renders it as Enabled or Disabled.
                    issues.Add(new Issue()
                    {
                        ArtifactName = configuredService.name,
                        OptionalDetails = string.Format("Expected State:{0}|Current State:{1}", configuredService.expectedState,
                        currentService.enabled),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}",
                        configuredService.name, currentService.enabled?"Enabled":"Disabled", configuredService.expectedState, autoCorrect)
                    });
                }
                else
                {
                    //// It means that the name & the enablement is right.
                    //// Here, we need to purge the value of the Autocorrect table.
                    if (configuredService.setToExpectedState && alarmId != Guid.Empty)
                    {
                        // State matches (or is not checked), so the stored attempt counter is
                        // reset. This happens only for a real alarm, so preview checks leave
                        // counters untouched.
                        DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id),
                                                        monitorGroupType, monitorGroupName, monitorName, currentService.name, string.Empty);
                    }
                }

                //// Last run outcome
                if ((configuredService.expectedOutcome == ExpectedSqlJobLastRunOutcome.Succeeded) && (currentService.lastRunOutcome != SqlJobLastRunOutcome.Succeeded))
                {
                    // An issue is raised only when Succeeded is expected. For example, an expected
                    // Succeeded with a last run of Unknown or Canceled is reported.
                    issues.Add(new Issue()
                    {
                        ArtifactName = configuredService.name,
                        OptionalDetails = string.Format("Expected Outcome:{0}|Current Outcome:{1}", configuredService.expectedOutcome, currentService.lastRunOutcome),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("{0}. Last run outcome for SQL job ({1}) is not equal to expected outcome ({2})."
                    , configuredService.name, currentService.lastRunOutcome, configuredService.expectedOutcome)
                    });
                }
            }
            // Correction runs only for a real alarm. isAutoCorrected stays false unless
            // Helper.ExecuteSqlJobsOperation sets it.
            if (alarmId != Guid.Empty)
            {
                if (toBeConfiguredForAutoCorrection.Count > 0)
                {
                    // Issues from the correction run are added to the report, so a status of Critical
                    // is returned even when correction succeeds.
                    List<Issue> autoCorrectIssues = Helper.ExecuteSqlJobsOperation(alarmId, monitorGroupType, monitorGroupName, monitorName, environment, toBeConfiguredForAutoCorrection, out isAutoCorrected);
                    issues.AddRange(autoCorrectIssues);
                }
            }
            // Every issue is an Error, whether it is a missing job, a state or outcome mismatch,
            // or a correction result, and any issue maps to Critical because no Warning level is
            // produced.
            if (issues.Any())
            {
                return MonitorStatus.Critical;
            }
            return MonitorStatus.Healthy;
        }
    }
}
