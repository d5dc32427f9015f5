/*
 * Watches the state of host instances for one monitor and keeps the monitor's saved settings in
 * step with what the environment reports. GetSerializedMonitorConfig lists every discovered
 * instance with any saved rules. ManageSerializedMonitorConfig merges and checks what the user
 * submits. GetMonitorStatus turns a saved configuration into issues and a status. Both status
 * paths share the private GetMonitorStatus, which sends each entry either to a per-instance check
 * or to a per-host cluster check. Correction attempts are counted in the database per environment,
 * group, monitor, instance name and server, and a correction is only started when a real alarm id
 * is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;

namespace SELVETRO.Plugin.Env.HostInstances
{
    /// <summary>
    /// Exported through MEF under the plugin contract, with the PluginName metadata value
    /// HostInstances that lets the host pick this monitor among other plugins.
    /// </summary>
    [Export(typeof (IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "HostInstances")]    
    public class HostInstancesMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Builds the configuration the user edits. It holds one entry per host instance found in
        /// the environment, with saved rules where they exist and Ignore defaults otherwise, plus
        /// any saved entries whose instance has gone. The status out value comes from a check run
        /// with an empty alarm id, so no correction operation is started while this list is built.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName,
                                                 string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // Stays null when nothing has been saved yet, which leaves every discovered instance
            // on the defaults set in the loop below.
            MonitoringBizTalkHostInstanceCollection existingConfiguration = null;

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingConfiguration = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(existingSerializedConfig);
            }

            // One snapshot feeds both the status check and the entry list, so the two agree on
            // which instances exist.
            BizTalkHostInstances hostInstancesInEnvironment = Helper.GetBizTalkHostInstances(environment);

            // gets the current health status
            List<Issue> issues;
            bool isAutoCorrected;
            // The issue list and the auto-correct flag are dropped here; only the status is passed
            // back through the out parameter.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, existingConfiguration, hostInstancesInEnvironment, proxySettings);
            MonitoringBizTalkHostInstanceCollection hostInstancesToBeConfigured = new MonitoringBizTalkHostInstanceCollection();

            // get all BizTalk Host Instances in the environment irrespective of current monitoring status
            foreach (BizTalkHostInstance bizTalkHostInstance in hostInstancesInEnvironment)
            {
                // Defaults for an instance with no saved rule: it is ignored, and auto-correction
                // is off with zero retries and no reset duration.
                ExpectedMonitoringState expectedState = ExpectedMonitoringState.Ignore;
                bool setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                int resetAutoCorrectDurationInMinutes = 0;

                if (existingConfiguration != null && existingConfiguration.Any())
                {
                    // Matching is by name and server, upper-cased with the invariant culture, so
                    // "Srv1" and "SRV1" count as the same server. If several saved entries match,
                    // the first one supplies the settings.
                    var configuredHostInstances = existingConfiguration.Where(configuredBizTalkHostInstance =>
                        configuredBizTalkHostInstance.name.ToUpperInvariant() == bizTalkHostInstance.name.ToUpperInvariant()
                        && configuredBizTalkHostInstance.serverName.ToUpperInvariant() == bizTalkHostInstance.serverName.ToUpperInvariant()).ToList();
                    if (configuredHostInstances.Any())
                    {
                        // if the User has already configured the monitoring rules for the current BizTalk Host Instance, use that
                        MonitoringBizTalkHostInstance configuredHostInstance = configuredHostInstances.First();

                        expectedState = configuredHostInstance.expectedState;
                        setToExpectedState = configuredHostInstance.setToExpectedState;
                        maxAutoCorrectRetry = configuredHostInstance.maxAutoCorrectRetry;
                        resetAutoCorrectDurationInMinutes = configuredHostInstance.resetAutoCorrectDurationInMinutes;
                    }
                }

                // Fetching the Current Auto-correct count for the 'bizTalkHostInstance'
                int currentAutoCorrectCount = DatabaseManager.GetAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, bizTalkHostInstance.name,
                                                                            bizTalkHostInstance.serverName);

                // add the 'bizTalkHostInstance' that was discovered from BizTalk
                hostInstancesToBeConfigured.Add(new MonitoringBizTalkHostInstance
                                   {
                                       name = bizTalkHostInstance.name,
                                       clusterType = bizTalkHostInstance.clusterType,
                                       hostName = bizTalkHostInstance.hostName,
                                       hostType = bizTalkHostInstance.hostType,
                                       serverName = bizTalkHostInstance.serverName,
                                       isDisabled = bizTalkHostInstance.isDisabled,
                                       logOn = bizTalkHostInstance.logOn,
                                       installationContext = bizTalkHostInstance.installationContext,
                                       status = bizTalkHostInstance.status,
                                       expectedState = expectedState,
                                       setToExpectedState = setToExpectedState,
                                       maxAutoCorrectRetry = maxAutoCorrectRetry,
                                       currentAutoCorrectCount = currentAutoCorrectCount,
                                       resetAutoCorrectDurationInMinutes = resetAutoCorrectDurationInMinutes
                                   });
            }

            // cater for scenarios when 'BizTalkHostInstance' is configured for monitoring but it has since been removed
            // and now does not exist in 'hostInstancesToBeConfigured'
            if (existingConfiguration != null && existingConfiguration.Any())
            {
                foreach (MonitoringBizTalkHostInstance monitoringBizTalkHostInstance in existingConfiguration)
                {
                    // An entry counts as removed only if no environment instance has exactly the
                    // same name and server. Such entries keep their settings but get the NotPresent
                    // status, so the user still sees them.
                    if (!hostInstancesInEnvironment.ToList().Where(configHostInstances => configHostInstances.name == monitoringBizTalkHostInstance.name
                        && configHostInstances.serverName == monitoringBizTalkHostInstance.serverName).Any())
                    {
                        // if 'BizTalkHostInstance' configured by the user no longer exists
                        monitoringBizTalkHostInstance.status = BizTalkHostInstanceStatus.NotPresent;
                        // The saved object itself is added, so its rules and stored settings are
                        // kept and only its status changes to NotPresent.
                        hostInstancesToBeConfigured.Add(monitoringBizTalkHostInstance);
                    }
                }
            }

            // sort by 'BizTalkHostInstance' name
            return MonitorConfigSerializer.Serialize(hostInstancesToBeConfigured.OrderBy(monitoringBizTalkHostInstance => monitoringBizTalkHostInstance.name), format);
        }

        /// <summary>
        /// Merges a submitted configuration into the saved one and returns the text to store.
        /// Entries in the new configuration win, and saved entries it lacks are carried over.
        /// removeMyConfig is raised when no entry is watched. The call throws when auto-correction
        /// for the same instance is already on in another configuration.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            // Set first, so the early return below also hands back false.
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                // An empty submission changes nothing, and the saved text is returned as it is.
                return existingSerializedConfig;
            }

            // The new text is read with the caller's format, while the saved text below is read
            // with the serializer's default call.
            var newlyConfiguredHostInstances = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(newSerializedConfig, format);

            MonitoringBizTalkHostInstanceCollection existingCollection = null;

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingCollection = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(existingSerializedConfig);
            }

            // merging existing 'BizTalkHostInstance' from different aggregations.
            if (existingCollection != null && existingCollection.Count > 0)
            {
                foreach (var hostInstance in existingCollection)
                {
                    // Upper-cases with the current culture. A saved entry is appended only when no
                    // new entry has the same name and server, so with Srv1/HostA saved and
                    // srv1/hosta submitted, only the submitted entry is kept.
                    if (!newlyConfiguredHostInstances.ToList().Where(newlyConfiguredBizTalkHostInstance => newlyConfiguredBizTalkHostInstance.name.ToUpper() == hostInstance.name.ToUpper()
                                                                                      && newlyConfiguredBizTalkHostInstance.serverName.ToUpper() == hostInstance.serverName.ToUpper()).Any())
                    {
                        newlyConfiguredHostInstances.Add(hostInstance);
                    }
                }
            }

            // drop the removed host instances that are expected not to exist
            newlyConfiguredHostInstances.RemoveAll(newlyConfiguredBizTalkHostInstance => newlyConfiguredBizTalkHostInstance.expectedState == ExpectedMonitoringState.Remove && newlyConfiguredBizTalkHostInstance.status == BizTalkHostInstanceStatus.NotPresent);

            // All returns true on an empty list, so dropping every entry above also raises
            // removeMyConfig.
            if (newlyConfiguredHostInstances.All(newlyConfiguredBizTalkHostInstance => newlyConfiguredBizTalkHostInstance.expectedState == ExpectedMonitoringState.Ignore))
            {
                removeMyConfig = true;
            }

            // lets now validate across all existing configurations to see if the user has tried to configure the same artifact, for auto correction option that will result in conflicting configuration
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                // Each other configuration is read and compared in turn. The first clash throws,
                // so nothing is returned or saved in that case.
                foreach (var existingConfig in allExistingSerializedConfigs)
                {
                    MonitoringBizTalkHostInstanceCollection configExistingCollection = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(existingConfig);

                    foreach (var hostInstance in newlyConfiguredHostInstances)
                    {
                        // A clash needs auto-correction on in both places for the same name and
                        // server, compared ignoring case under the current culture. An entry with
                        // auto-correction off never clashes.
                        if (hostInstance.setToExpectedState && configExistingCollection.ToList().Where(configExistingCollection1 => string.Equals(configExistingCollection1.name, hostInstance.name, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(configExistingCollection1.serverName, hostInstance.serverName, StringComparison.CurrentCultureIgnoreCase)
                && configExistingCollection1.setToExpectedState).Any())
                        {
                            // The message names this monitor and the instance, not the other
                            // configuration that already holds the setting.
                            throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, hostInstance.name));
                        }
                    }
                }
            }

            MonitoringBizTalkHostInstanceCollection hostInstancesToBeConfigured = new MonitoringBizTalkHostInstanceCollection();

            // Collected before the loop below gives these entries a retry limit, because after
            // that step none of them would have a limit of zero.
            List<MonitoringBizTalkHostInstance> hostInstancesWithMaxRetryAsZero = newlyConfiguredHostInstances.Where(hostInstances => hostInstances.maxAutoCorrectRetry == 0 && hostInstances.setToExpectedState).ToList();

            // If 'maxAutoCorrectRetry' is '0' then default the reset duration to the configured interval.
            if (hostInstancesWithMaxRetryAsZero.Count > 0)
            {
                // The interval is read from the database once per matching entry and replaces any
                // reset duration the user entered.
                hostInstancesWithMaxRetryAsZero.ForEach(hostInstance => hostInstance.resetAutoCorrectDurationInMinutes = DatabaseManager.GetAutoCorrectResetInterval());
            }

            foreach (MonitoringBizTalkHostInstance monitoringBizTalkHostInstance in newlyConfiguredHostInstances)
            {
                if (monitoringBizTalkHostInstance.setToExpectedState && monitoringBizTalkHostInstance.maxAutoCorrectRetry == 0)
                {
                    // A limit of zero with auto-correction on becomes five attempts. Entries with
                    // auto-correction off keep zero.
                    monitoringBizTalkHostInstance.maxAutoCorrectRetry = 5;
                }

                hostInstancesToBeConfigured.Add(monitoringBizTalkHostInstance);
            }

            // Serialized with the serializer's default format, not the format passed in.
            return MonitorConfigSerializer.Serialize(hostInstancesToBeConfigured);
        }

        /// <summary>
        /// Reads a saved configuration, takes a fresh snapshot of the environment and runs the
        /// shared check. A real alarm id here lets that check start corrections and update stored
        /// counts.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
                                              string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            MonitoringBizTalkHostInstanceCollection monitoringBizTalkHostInstanceCollection = null;
            monitoringBizTalkHostInstanceCollection = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(serializedConfig);

            // fetch the BizTalk Host Instances that are relevant to the monitoring rules set above.
            BizTalkHostInstances hostInstancesInEnvironment = Helper.GetBizTalkHostInstances(environment);
            // The snapshot is taken on every call, so each status check sees the current state of
            // the environment.
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, monitoringBizTalkHostInstanceCollection, hostInstancesInEnvironment, proxySettings);
        }

        /// <summary>
        /// The result is NotConfigured when there is nothing to check, Critical when any issue or alert was
        /// recorded, and Healthy otherwise.
        /// </summary>
        static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
                                              string monitorName, out List<Issue> issues, out bool isAutoCorrected, IEnumerable<MonitoringBizTalkHostInstance> configuredBizTalkHostInstances,
                                              BizTalkHostInstances hostInstancesInEnvironment, GatewayProxy proxySettings)
        {
            // Set before any return, so on the NotConfigured paths callers always get an empty
            // list and false.
            issues = new List<Issue>();
            isAutoCorrected = false;

            if (configuredBizTalkHostInstances == null || hostInstancesInEnvironment == null)
            {
                return MonitorStatus.NotConfigured;
            }

            // All is true on an empty sequence, so a configuration with no entries is also
            // NotConfigured.
            if (configuredBizTalkHostInstances.All(configuredBizTalkHostInstance => configuredBizTalkHostInstance.expectedState == ExpectedMonitoringState.Ignore))
            {
                return MonitorStatus.NotConfigured;
            }

            MonitoringBizTalkHostInstanceCollection nonClusteredHostInstances = new MonitoringBizTalkHostInstanceCollection();
            MonitoringBizTalkHostInstanceCollection clusteredHostInstances = new MonitoringBizTalkHostInstanceCollection();

            // split the configured host instances into those checked one by one and those checked per host
            foreach (MonitoringBizTalkHostInstance configuredService in configuredBizTalkHostInstances)
            {
                // Ignore entries go to neither check.
                if (configuredService.expectedState != ExpectedMonitoringState.Ignore)
                {
                    // A single host, and a clustered host whose expected state is anything other
                    // than AtleastOneActive, is checked one instance at a time.
                    if (configuredService.clusterType != ClusterType.Clustered || configuredService.expectedState != ExpectedMonitoringState.AtleastOneActive)
                    {
                        nonClusteredHostInstances.Add(configuredService);
                    }

                    if (configuredService.clusterType == ClusterType.Clustered && configuredService.expectedState == ExpectedMonitoringState.AtleastOneActive)
                    {
                        // With no instance of this host in the environment, an Error issue is raised and
                        // nothing is added to the cluster check for it.
                        if (!hostInstancesInEnvironment.Any(
                            hi => hi.hostName == configuredService.hostName))
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.hostName,
                                OptionalDetails = string.Format("Server Name:{0}",
                                                configuredService.serverName),
                                IssueType = IssueType.Error,
                                IssueDescription = string.Format("There is no Host/Host Instance(s) in the environment with the configured name({0}). May be it's removed after alarm configuration.", configuredService.hostName)
                            });
                            // Moves to the next entry, so the missing host is not reported a
                            // second time by the cluster check.
                            continue;
                        }
                        foreach (BizTalkHostInstance biztalkHostInstance in hostInstancesInEnvironment)
                        {
                            // The saved status is replaced by the live one, which the cluster
                            // check then reads. An entry whose server has no instance of the host
                            // is not added and raises no issue at this point.
                            if (configuredService.hostName == biztalkHostInstance.hostName
                           && configuredService.serverName == biztalkHostInstance.serverName)
                            {
                                configuredService.status = biztalkHostInstance.status;
                                clusteredHostInstances.Add(configuredService);
                            }
                        }
                    }
                }
            }

            // This call writes isAutoCorrected, and the result is combined with the cluster result
            // below.
            var nonClusteredHostInstanceIssues = IsNonClusteredHostInstancesHealthy(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, nonClusteredHostInstances, hostInstancesInEnvironment, out isAutoCorrected);
            issues.AddRange(nonClusteredHostInstanceIssues);

            // The caller is told of an auto-correction made by either check.
            bool isClusterAutoCorrected;
            var clusteredHostInstanceIssues = IsClusteredHostInstancesHealthy(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, clusteredHostInstances, hostInstancesInEnvironment,
                                                                              out isClusterAutoCorrected);
            isAutoCorrected = isAutoCorrected || isClusterAutoCorrected;
            issues.AddRange(clusteredHostInstanceIssues);


            // Any issue, including one returned by a correction attempt, makes the result
            // Critical. There is no level between Healthy and Critical.
            if (issues.Any())
            {
                return MonitorStatus.Critical;
            }

            return MonitorStatus.Healthy;
        }

        /// <summary>
        /// Checks each entry against its own instance. A missing instance or a state other than the
        /// expected one raises an Error issue. Entries with auto-correction on and attempts left
        /// are queued and corrected together at the end. A matching state clears the stored count.
        /// </summary>
        private static IEnumerable<Issue> IsNonClusteredHostInstancesHealthy(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
                                                                              string monitorName, MonitoringBizTalkHostInstanceCollection configuredNonClusteredHostInstances, BizTalkHostInstances hostInstancesInEnvironment,
                                                                              out bool isAutoCorrected)
        {
            List<Issue> issues = new List<Issue>();
            isAutoCorrected = false;
            // Holds the entries to correct. It is filled only from mismatches that have
            // auto-correction on and attempts left.
            MonitoringBizTalkHostInstanceCollection hostInstancesToBeConfigured = new MonitoringBizTalkHostInstanceCollection();

            foreach (MonitoringBizTalkHostInstance configuredService in configuredNonClusteredHostInstances)
            {
                // Matches on name and server after upper-casing with the current culture.
                List<BizTalkHostInstance> currentNonClusteredHostInstances =
                    hostInstancesInEnvironment.Where(c => c.name.ToUpper() == configuredService.name.ToUpper()
                        && c.serverName.ToUpper() == configuredService.serverName.ToUpper()).ToList();
                // A configured instance that is missing raises an Error issue and is never queued for
                // auto-correction.
                if (!currentNonClusteredHostInstances.Any())
                {
                    // The current state is written as the literal NotPresent, in the same
                    // pipe-separated form used for the mismatch issue below.
                    var issueMessage = string.Format("Expected State :{0}|Current State :{1}|Server Name:{2}", configuredService.expectedState, "NotPresent",
                        configuredService.serverName);
                    issues.Add(new Issue
                    {
                        ArtifactName = configuredService.hostName,
                        OptionalDetails = issueMessage,
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("Configured Host Instance (Host Name:{0}, Server Name:{1}). No longer exist in the Environment.", configuredService.hostName, configuredService.serverName)
                    });
                    continue;
                }

                // If several instances match, only the first one is checked.
                var curr = currentNonClusteredHostInstances.First();
                // There are three mismatch cases: Started and Stopped compare status, and Disabled
                // reads the isDisabled flag. Any other expected state, AtleastOneActive included,
                // matches none of them and takes the else branch. For example, expecting Stopped
                // while the instance is Started raises an issue.
                if (configuredService.expectedState == ExpectedMonitoringState.Started && curr.status != BizTalkHostInstanceStatus.Started ||
                    configuredService.expectedState == ExpectedMonitoringState.Stopped && curr.status != BizTalkHostInstanceStatus.Stopped ||
                    configuredService.expectedState == ExpectedMonitoringState.Disabled && !curr.isDisabled)
                {
                    string autoCorrectMessage = string.Empty;
                    if (configuredService.setToExpectedState)
                    {
                        // The stored details are keyed by alarm id as well as by environment,
                        // group, monitor, name and server.
                        var autoCorrectDetails = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType,
                                                                                       monitorGroupName, monitorName, configuredService.name, configuredService.serverName);
                        var autoCorrectCount = string.Empty;
                        var lastExecutionTime = string.Empty;
                        // A missing key leaves the value null, and Convert.ToInt32(null) gives 0,
                        // so an instance with no record counts as never corrected.
                        autoCorrectDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCount);
                        autoCorrectDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                        // For example, with maxAutoCorrectRetry at 5, a stored count of 5 allows
                        // no more attempts, while a count of 4 queues one more.
                        if (Convert.ToInt32(autoCorrectCount) >= configuredService.maxAutoCorrectRetry)
                        {
                            bool isReset = false;
                            // If the configured duration to Re-set Auto-correct is greater than '0'
                            if (configuredService.resetAutoCorrectDurationInMinutes > 0)
                            {
                                // Both times go through the same local-time conversion, so they
                                // are compared on one clock. With a 30-minute reset and a last run
                                // at 10:00, a check at 10:31 clears the count, while one at 10:29
                                // does not.
                                var currentTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                var executionTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));
                                // If, current time is greater than the configured duration time, When the Alert happens.
                                if (currentTime > executionTime.AddMinutes(configuredService.resetAutoCorrectDurationInMinutes))
                                {
                                    // Will Reset the Auto-correct count.
                                    DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName,
                                        curr.name, configuredService.serverName);
                                    LoggingHelper.Info(PluginName.HostInstances, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", configuredService.name, configuredService.resetAutoCorrectDurationInMinutes));
                                    // After a reset the instance is still not queued in this run.
                                    // The reset only suppresses the exhausted note, so a new
                                    // attempt can be made on the next check if the state is still
                                    // wrong.
                                    isReset = true;
                                }
                            }

                            if (!isReset)
                            {
                                // The note is added to the end of the issue text below.
                                autoCorrectMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                            }
                        }
                        else
                        {
                            // try this artifact for auto correction
                            hostInstancesToBeConfigured.Add(configuredService);
                        }
                    }

                    // The issue is raised whether or not a correction is queued, so the status
                    // stays Critical for this run even if the correction succeeds later.
                    issues.Add(new Issue
                    {
                        ArtifactName = configuredService.hostName,
                        OptionalDetails = string.Format("Expected State :{0}|Current State :{1}|Server Name:{2}", configuredService.expectedState, curr.status,
                        configuredService.serverName),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}) in the Server ({3}). {4}", configuredService.name, curr.status, configuredService.expectedState, configuredService.serverName, autoCorrectMessage)
                    });
                }
                else if (configuredService.setToExpectedState && alarmId != Guid.Empty)
                {
                    // reset auto correct count
                    DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.name,
                                                          configuredService.serverName);
                }
            }

            // With an empty alarm id, as in the configuration screen, queued entries are never
            // acted on. All queued entries go in one call, and its issues are added to the list.
            if (alarmId != Guid.Empty && hostInstancesToBeConfigured.Count > 0)
            {
                List<Issue> autoCorrectIssues = Helper.ExecuteBizTalkHostInstanceOperation(alarmId, monitorGroupType, monitorGroupName, monitorName,
                                                                                           environment, hostInstancesToBeConfigured, out isAutoCorrected);
                issues.AddRange(autoCorrectIssues);
            }

            return issues;
        }

        /// <summary>
        /// Is clusterd BizTalk host instances healthy
        /// </summary>
        /// <param name="monitorGroupType">monitor group type where monitor exists</param>
        /// <param name="monitorGroupName">monitor group name where monitor exists</param>
        /// <param name="monitorName">Monitor name</param>
        private static IEnumerable<Issue> IsClusteredHostInstancesHealthy(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
                                                                          string monitorName, MonitoringBizTalkHostInstanceCollection configuredClusteredBizTalkHostInstances,
                                                                          BizTalkHostInstances hostInstancesInEnvironment, out bool isAutoCorrected)
        {
            // Checks hosts that need at least one running instance. Entries are grouped by their
            // name value, and each group's key is kept as hostName. A group with no Started entry
            // raises one Error issue, and if any member has auto-correction on, each member with
            // attempts left is sent for correction. A group with a started member clears the
            // stored counts of members that have auto-correction on.
            LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: Started");
            List<Issue> issues = new List<Issue>();
            isAutoCorrected = false;

            // The caller only passes clustered entries, so this guard is false only when the
            // collection is empty.
            if (configuredClusteredBizTalkHostInstances.Any(c => c.clusterType == ClusterType.Clustered))
            {
                var hostNamesAndHostInstances = (from w in configuredClusteredBizTalkHostInstances
                                                           where w.clusterType == ClusterType.Clustered
                                                           group w by w.name into g
                                                           select new { hostName = g.Key, hostInstances = g }).ToList();

                LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: Number of Cluster Groups " + hostNamesAndHostInstances.Count());
                foreach (var hostInstance in hostNamesAndHostInstances)
                {
                    LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: Host Group Name " + hostInstance.hostName);
                    LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: Host Group (Host Instances Count) : " + hostInstance.hostInstances.Count());

                    foreach (MonitoringBizTalkHostInstance biztalkServers in hostInstance.hostInstances)
                    {
                        LoggingHelper.Info(PluginName.HostInstances, string.Format("Cluster Check: Host Instance, Name:{0}, Status:{1}, Server:{2} ", biztalkServers.hostName, biztalkServers.status, biztalkServers.serverName));
                    }

                    // Reads the status copied from the environment by the caller, not a fresh
                    // query.
                    bool atleastOneHostInstanceStartedPerHost = hostInstance.hostInstances.Any(bizTalkHostInstance => bizTalkHostInstance.status ==
                                                                                                                      BizTalkHostInstanceStatus.Started);
                    LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: atleastOneHostInstanceStartedPerHost " + atleastOneHostInstanceStartedPerHost);
                    if (!atleastOneHostInstanceStartedPerHost)
                    {
                        if (hostInstance.hostInstances.Any(bizTalkHostInstance => bizTalkHostInstance.setToExpectedState))
                        {
                            foreach (MonitoringBizTalkHostInstance biztalkServers in hostInstance.hostInstances)
                            {
                                // A new collection is made per member, so each member gets its own
                                // correction call, and isAutoCorrected holds the result of the
                                // last call made.
                                MonitoringBizTalkHostInstanceCollection hostInstancesToBeConfigured = new MonitoringBizTalkHostInstanceCollection();

                                // if at least one Host Instance is started, don't attempt to auto correct
                                if (!hostInstance.hostInstances.Any(bizTalkHostInstance => bizTalkHostInstance.status == BizTalkHostInstanceStatus.Started))
                                {
                                    var autoCorrectDetails = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType,
                                                                                          monitorGroupName, monitorName, biztalkServers.name, biztalkServers.serverName);
                                    var autoCorrectCount = string.Empty;
                                    var lastExecutionTime = string.Empty;
                                    // As in the per-instance check, a missing count reads as 0.
                                    autoCorrectDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCount);
                                    autoCorrectDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                                    // Members with no attempts left are skipped, and unlike the
                                    // per-instance check, no note is added to the issue. A reset
                                    // here does not queue the member; it can only be tried again
                                    // on a later check.
                                    if (Convert.ToInt32(autoCorrectCount) >= biztalkServers.maxAutoCorrectRetry)
                                    {
                                        // If the configured duration to Re-set Auto-correct is greater than '0'
                                        if (biztalkServers.resetAutoCorrectDurationInMinutes > 0)
                                        {
                                            var currentTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                            var executionTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));
                                            // If, current time is greater than the configured duration time, When the Alert happens.
                                            if (currentTime > executionTime.AddMinutes(biztalkServers.resetAutoCorrectDurationInMinutes))
                                            {
                                                // Will Reset the Auto-correct count.
                                                DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName,
                                                    biztalkServers.name, biztalkServers.serverName);
                                                LoggingHelper.Info(PluginName.HostInstances, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", biztalkServers.name, biztalkServers.resetAutoCorrectDurationInMinutes));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // try this artifact for auto correction
                                        hostInstancesToBeConfigured.Add(biztalkServers);
                                    }

                                    // Nothing is sent when the alarm id is empty or the member has
                                    // no attempts left.
                                    if (alarmId != Guid.Empty && hostInstancesToBeConfigured.Count > 0)
                                    {
                                        List<Issue> autoCorrectIssues = Helper.ExecuteBizTalkHostInstanceOperation(alarmId, monitorGroupType, monitorGroupName, monitorName,
                                                                                                                   environment, hostInstancesToBeConfigured, out isAutoCorrected);
                                        issues.AddRange(autoCorrectIssues);
                                    }
                                }
                            }
                        }

                        // One issue is raised per group, whatever the outcome of the corrections.
                        // The format fills {2}, {0} and {1} in that order, so members on servers
                        // S1 and S2 give "Server Name:S1,S2".
                        issues.Add(new Issue
                        {
                            ArtifactName = hostInstance.hostName,
                            OptionalDetails = string.Empty,
                            IssueType = IssueType.Error,
                            IssueDescription = string.Format("Expected State :{2}|Host Name:{0}|Server Name:{1}. There is not at least one host instance started.", hostInstance.hostName, string.Join(",", (from biztalkServer in hostInstance.hostInstances select biztalkServer.serverName).ToList()), ExpectedMonitoringState.AtleastOneActive)
                        });
                    }
                    else
                    {
                        // At least one member is started, so the group counts as healthy and its
                        // stored counts are cleared for a real alarm.
                        foreach (MonitoringBizTalkHostInstance bizTalkHostInstance in hostInstance.hostInstances)
                        {
                            if (bizTalkHostInstance.setToExpectedState && alarmId != Guid.Empty)
                            {
                                // reset auto correct count
                                DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName,
                                    bizTalkHostInstance.name, bizTalkHostInstance.serverName);
                            }
                        }   
                    }
                }
            }
            // The total includes issues returned by correction calls as well as the per-group
            // issues.
            LoggingHelper.Info(PluginName.HostInstances, "Cluster Check: Total Issues Added : " + issues.Count);
            return issues;
        }
    }
}
