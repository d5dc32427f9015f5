/*
 * Implements an NT service monitor plugin that compares the configured expected state of each
 * service on a monitored server with its live state. It raises issues for mismatches and can start
 * services automatically. GetSerializedMonitorConfig builds the editable configuration by merging
 * the live service list with saved settings. ManageSerializedMonitorConfig merges a submitted
 * configuration with the saved one, fills in auto-correct defaults, and rejects auto-correction
 * already enabled for the same service name in another configuration. GetMonitorStatus splits
 * non-Ignored entries into a per-node check and a cluster group check, where one running node is
 * enough, and combines their issues into a Critical or Healthy result.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace SELVETRO.Plugin.NTServices
{
    /// <summary>
    /// A Plugin that process the BizTalk Server NTServices and verifies whether they are in the expected state or not. 
    /// It can be used to monitor NTService processes in the server and generate alarm. It also has the capability to 
    /// set the NTService to expected state automatically if it goes to any unexpected state. 
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "NTService")]
    public class NTServicesMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Builds the configuration shown for editing. It holds one entry per service currently
        /// found on the server, with the expected state and auto-correct settings carried over from
        /// the saved configuration, plus saved non-Ignored entries that are no longer present. The
        /// saved configuration is always read as XML, while the result is written in the requested
        /// format. The status is computed with an empty alarm id, so the shared check never hands
        /// services to Helper.ExecuteNTServiceOperation; only the status is kept and its issues are
        /// discarded.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            MonitoringNTServices existingMonitoringNTServices = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
                existingMonitoringNTServices = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(existingSerializedConfig, PluginDataFormat.Xml);

            var ntServicesInSelectedServer = Helper.GetNTServices(monitorGroupName);

            List<Issue> issues;
            bool isDummy;
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isDummy, existingMonitoringNTServices, ntServicesInSelectedServer, proxySettings);

            Dictionary<string, int> autoCorrectCount = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);

            var newMonitoringNTServices = new MonitoringNTServices();
            foreach (var ntService in ntServicesInSelectedServer)
            {                
                // A service with no saved match starts as Ignore, with auto-correct off and zero
                // retry and reset values, so a newly discovered service is listed but not
                // monitored.
                var expectedMonitoringState = ExpectedMonitoringState.Ignore;
                var setToExpectedState = false;
                var maxAutoCorrectRetry = 0;
                var resetAutoCorrectDurationInMinutes = 0;
                if (existingMonitoringNTServices != null && existingMonitoringNTServices.Any())
                {
                    // Saved entries are matched by the name returned from
                    // Helper.GetPerUserServiceName and by server name, compared trimmed and
                    // ignoring case.
                    var matchedAndAlreadyConfiguredNTServices = existingMonitoringNTServices.Where(configuredNTService => Helper.GetPerUserServiceName(configuredNTService.name) == Helper.GetPerUserServiceName(ntService.name) && configuredNTService.serverName.ToUpperInvariant().Trim() == ntService.serverName.ToUpperInvariant().Trim()).ToList();
                    if (matchedAndAlreadyConfiguredNTServices.Any())
                    {
                        MonitoringNTService matchedAndAlreadyConfiguredNTService = null;
                        // Among those candidates, an entry whose full name equals the live name
                        // (trimmed, ignoring case) is preferred; the first per-user match is used
                        // only when no exact name matches.
                        matchedAndAlreadyConfiguredNTService = existingMonitoringNTServices.Find(service => service.name.Trim().ToUpper() == ntService.name.Trim().ToUpper() && service.serverName.Trim().ToUpperInvariant() == ntService.serverName.Trim().ToUpperInvariant());
                        if (matchedAndAlreadyConfiguredNTService == null)
                        {
                            matchedAndAlreadyConfiguredNTService = matchedAndAlreadyConfiguredNTServices.First();
                        }

                        expectedMonitoringState = matchedAndAlreadyConfiguredNTService.expectedState;
                        setToExpectedState = matchedAndAlreadyConfiguredNTService.setToExpectedState;
                        maxAutoCorrectRetry = matchedAndAlreadyConfiguredNTService.maxAutoCorrectRetry;
                        resetAutoCorrectDurationInMinutes = matchedAndAlreadyConfiguredNTService.resetAutoCorrectDurationInMinutes;
                    }
                }

                int currentAutoCorrectCount;
                // Counts are keyed by the plain concatenation of service name and server name,
                // e.g. service "Svc" on server "SRV1" is looked up as "SvcSRV1"; a service with no
                // stored count keeps 0 from TryGetValue.
                autoCorrectCount.TryGetValue(ntService.name + ntService.serverName, out currentAutoCorrectCount);

                newMonitoringNTServices.Add(new MonitoringNTService
                {
                    name = ntService.name,
                    serverName = ntService.serverName,
                    displayName = ntService.displayName,
                    processId = ntService.processId,
                    state = ntService.state,
                    startMode = ntService.startMode,
                    logOnAs = ntService.logOnAs,
                    clusterType = ntService.clusterType,
                    expectedState = expectedMonitoringState,
                    setToExpectedState = setToExpectedState,
                    maxAutoCorrectRetry = maxAutoCorrectRetry,
                    currentAutoCorrectCount = currentAutoCorrectCount,
                    resetAutoCorrectDurationInMinutes = resetAutoCorrectDurationInMinutes
                });
            }


            if (existingMonitoringNTServices != null && existingMonitoringNTServices.Any())
            {
                foreach (var monitoringNTService in existingMonitoringNTServices)
                {
                    // Configured services no longer found on the server are kept with a NotPresent
                    // state while they are still monitored, so the alarm can report them missing.
                    if (!ntServicesInSelectedServer.ToList().Where(configuredNTServiceInServer => Helper.GetPerUserServiceName(configuredNTServiceInServer.name) == Helper.GetPerUserServiceName(monitoringNTService.name) && configuredNTServiceInServer.serverName.ToUpperInvariant().Trim() == monitoringNTService.serverName.ToUpperInvariant().Trim()).Any())
                    {
                        if (monitoringNTService.expectedState != ExpectedMonitoringState.Ignore)
                        {
                            monitoringNTService.state = NTServiceState.NotPresent;
                            newMonitoringNTServices.Add(monitoringNTService);
                        }
                        else
                        {
                            newMonitoringNTServices.Remove(monitoringNTService);
                        }
                    }
                }
            }

            // The result uses the caller's format, while the method above always reads saved
            // configurations as XML.
            return MonitorConfigSerializer.Serialize<MonitoringNTServices>(newMonitoringNTServices, format);
        }

        /// <summary>
        /// Merges a submitted configuration into the saved one and prepares it for storage,
        /// returning XML whatever format the submission used. Saved entries missing from the
        /// submission are kept, auto-correct defaults are filled in, and removeMyConfig is set when
        /// nothing is left to monitor. Throws when auto-correction is requested for a service name
        /// that already has it enabled in any configuration in allExistingSerializedConfigs.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;

            // An empty submission leaves the saved configuration unchanged and removeMyConfig
            // false.
            if (string.IsNullOrEmpty(newSerializedConfig))
                return existingSerializedConfig;

            var newlyConfiguredMonitoringNTServices = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(newSerializedConfig, format);

            MonitoringNTServices existingMonitoringNTServices = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
                existingMonitoringNTServices = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(existingSerializedConfig, PluginDataFormat.Xml);

            if (existingMonitoringNTServices != null && existingMonitoringNTServices.Count > 0)
            {
                foreach (var ntService in existingMonitoringNTServices)
                {
                    // Per-user names are compared after upper-casing, but server names are
                    // compared exactly. A saved entry whose server name differs from a submitted
                    // one only in case is therefore carried over as a separate entry.
                    if (!newlyConfiguredMonitoringNTServices.ToList().Where(newlyConfiguredNTService => Helper.GetPerUserServiceName(newlyConfiguredNTService.name.ToUpper()) == Helper.GetPerUserServiceName(ntService.name.ToUpper()) && newlyConfiguredNTService.serverName == ntService.serverName).Any())
                    {
                        newlyConfiguredMonitoringNTServices.Add(ntService);
                    }
                }
            }

            // Entries expected Remove that were carried over as missing (NotPresent) are dropped.
            newlyConfiguredMonitoringNTServices.RemoveAll(newlyConfiguredNTService => newlyConfiguredNTService.expectedState == ExpectedMonitoringState.Remove && newlyConfiguredNTService.state == NTServiceState.NotPresent);


            // All returns true on an empty list, so a configuration left with no entries is
            // flagged for removal, just like one where every entry is Ignore.
            if (newlyConfiguredMonitoringNTServices.All(newlyConfiguredNTService => newlyConfiguredNTService.expectedState == ExpectedMonitoringState.Ignore))
            {
                removeMyConfig = true;
            }

            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                foreach (var serializedConfig in allExistingSerializedConfigs)
                {
                    var ntServiceCollection = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(serializedConfig, PluginDataFormat.Xml);
                    foreach (var ntService in newlyConfiguredMonitoringNTServices)
                    {
                        // The conflict test matches only by service name, ignoring case under the
                        // current culture, and not by server. Enabling auto-correct for a name
                        // that is auto-corrected in any listed configuration throws, whichever
                        // server either entry is on.
                        if (ntService.setToExpectedState &&
                            ntServiceCollection.ToList().Where(existingNTServiceCollection => string.Equals(existingNTServiceCollection.name, ntService.name, StringComparison.CurrentCultureIgnoreCase) && existingNTServiceCollection.setToExpectedState).Any())
                        {
                            throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, ntService.name));
                        }
                    }
                }
            }

            var newAndAlreadyAutoCorrectConfiguredMonitoringNTServices = new MonitoringNTServices();

            //update default value for resetTime if it is not set
            var releventResetTimeAboutToConfigure = newlyConfiguredMonitoringNTServices.Where(ntServices => ntServices.maxAutoCorrectRetry == 0 && ntServices.setToExpectedState == true).ToList();

            if (releventResetTimeAboutToConfigure.Count > 0)
            {
                releventResetTimeAboutToConfigure.ForEach(ntService =>
                {
                    // This selection runs before the loop below raises maxAutoCorrectRetry from 0
                    // to 5, so a zero retry count marks entries given no retry limit. Their reset
                    // window is replaced by the interval from DatabaseManager, even if one was
                    // submitted. Entries with a nonzero retry count keep their own window,
                    // including 0, which disables the time-based reset.
                    ntService.resetAutoCorrectDurationInMinutes = DatabaseManager.GetAutoCorrectResetInterval();                    
                });

            }

            foreach (MonitoringNTService ntService in newlyConfiguredMonitoringNTServices)
            {
                if (ntService.setToExpectedState && ntService.maxAutoCorrectRetry == 0)
                {
                    // Example: an entry with setToExpectedState true and maxAutoCorrectRetry 0
                    // leaves here with 5 retries and the stored reset interval. An entry with
                    // auto-correct off keeps 0 retries.
                    ntService.maxAutoCorrectRetry = 5;
                }
                
                
                newAndAlreadyAutoCorrectConfiguredMonitoringNTServices.Add(ntService);
                
            }

            return MonitorConfigSerializer.Serialize<MonitoringNTServices>(newAndAlreadyAutoCorrectConfiguredMonitoringNTServices, PluginDataFormat.Xml);
        }

        /// <summary>
        /// Entry point for scheduled checks. It reads the stored configuration as XML, fetches the
        /// live services for the monitor group and runs the shared check with the real alarm id,
        /// which lets queued services be started.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            MonitoringNTServices configuredServices = MonitorConfigSerializer.Deserialize<MonitoringNTServices>(serializedConfig, PluginDataFormat.Xml);
            var servicesInServer = Helper.GetNTServices(monitorGroupName);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, configuredServices, servicesInServer, proxySettings);
        }

        /// <summary>
        /// Shared check used both for status evaluation and for building the configuration.
        /// Configured entries are routed into a per-node list and a cluster group list, and each
        /// list is judged by its own method. Any issue from either check makes the result Critical;
        /// otherwise it is Healthy.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out List<Issue> issues, out bool isAutoCorrected, MonitoringNTServices configuredNTServices, Common.EntityObjects.NTServices servicesInServer, GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;

            // With no configuration or no server list, the monitor reports NotConfigured rather than an
            // issue.
            if (configuredNTServices == null || servicesInServer == null)
                return MonitorStatus.NotConfigured;

            // An empty configuration also counts as NotConfigured, since All is true on an empty
            // list.
            if (configuredNTServices.All(configuredNTService => configuredNTService.expectedState == ExpectedMonitoringState.Ignore))
                return MonitorStatus.NotConfigured;

            var clusteredNTServices = new MonitoringNTServices();
            var nonClusteredNTServices = new MonitoringNTServices();

            foreach (var configuredService in configuredNTServices)
            {
                // A non-clustered entry expected AtleastOneActive matches neither branch below and
                // so produces no issue.
                if (configuredService.expectedState != ExpectedMonitoringState.Ignore)
                {

                    // Every non-Ignored, non-AtleastOneActive entry goes to the non-clustered check
                    // whatever its clusterType, so clustered services expected Running or Stopped
                    // are checked one node at a time.
                    if (configuredService.expectedState != ExpectedMonitoringState.AtleastOneActive)
                            nonClusteredNTServices.Add(configuredService);

                    // Only clustered entries expected as AtleastOneActive are judged as a group, where any
                    // one running node counts as healthy.
                    if (configuredService.clusterType == ClusterType.Cluster && configuredService.expectedState == ExpectedMonitoringState.AtleastOneActive)
                    {
                        // Check if the clustered configuring service in the configured table is existing in the server
                        bool isServiceInstanceExistInConfiguredClusteredTable = servicesInServer.Any(clusterNTService => clusterNTService.name == configuredService.name);
                        // This presence test compares names exactly and case-sensitively and
                        // ignores the server, unlike the per-user name matching of the per-node
                        // check.
                        if (!isServiceInstanceExistInConfiguredClusteredTable)
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.displayName,
                                OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                                IssueType = IssueType.Error,
                                IssueDescription = string.Format("Configured Service {0}. No longer exist in the Server {1}.", configuredService.displayName, monitorGroupName)
                            });
                        }

                        foreach (var ntService in servicesInServer)
                        {
                            // Each matching live service copies its current state into the
                            // configured entry itself, so the group check reads live states. An
                            // entry without an exact name, server and cluster type match is not
                            // added to the group list and is reported only by the NotPresent issue
                            // above.
                            if (configuredService.name == ntService.name && configuredService.serverName == ntService.serverName && configuredService.clusterType == ntService.clusterType)
                            {
                                configuredService.state = ntService.state;
                                clusteredNTServices.Add(configuredService);
                            }
                        }
                    }
                }
            }

            var nonClusteredNTServicesResultIssues = IsNonClusteredNTServicesHealthy(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, nonClusteredNTServices, servicesInServer, out isAutoCorrected);
            issues.AddRange(nonClusteredNTServicesResultIssues);
            // The clustered check's result is combined with the non-clustered one, so the caller
            // learns of a correction made by either check.
            bool isClusteredAutoCorrected;
            var clusteredNTServicesResultIssues = IsClusteredNTServicesHealthy(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, clusteredNTServices, servicesInServer, out isClusteredAutoCorrected);
            isAutoCorrected = isAutoCorrected || isClusteredAutoCorrected;
            issues.AddRange(clusteredNTServicesResultIssues);

            // No Warning level exists here: a single issue from either check, including a
            // NotPresent report, makes the whole monitor Critical.
            if (issues.Any())
                return MonitorStatus.Critical;

            return MonitorStatus.Healthy;
        }

        /// <summary>
        /// Checks each entry against the live service on its own server and returns the issues. A
        /// Running or Stopped mismatch always raises an issue. When auto-correct is on and the
        /// retry budget allows, the entry is also queued, and all queued entries go together to
        /// Helper.ExecuteNTServiceOperation at the end, but only for a non-empty alarm id.
        /// isAutoCorrected comes solely from that call and stays false otherwise.
        /// </summary>
        private static IEnumerable<Issue> IsNonClusteredNTServicesHealthy(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringNTServices configuredNTServices, Common.EntityObjects.NTServices servicesInServer, out bool isAutoCorrected)
        {
            var issues = new List<Issue>();
            isAutoCorrected = false;

            //New NonClustered NTService List
            var nonClusteredNTServicesToBeStarted = new MonitoringNTServices(); 

            foreach (var configuredService in configuredNTServices)
            {
                // Live services are matched by per-user name after upper-casing and trimming, and
                // by server name ignoring case, so more than one live instance can match a single
                // entry.
                var ntServices = servicesInServer.Where(serviceInServer => Helper.GetPerUserServiceName(serviceInServer.name.ToUpper().Trim()) == Helper.GetPerUserServiceName(configuredService.name.ToUpper().Trim()) && serviceInServer.serverName.ToUpperInvariant().Trim() == configuredService.serverName.ToUpperInvariant().Trim()).ToList();

                if (!ntServices.Any())
                {
                    // The caller passes only non-Ignore entries, so a missing service yields this
                    // NotPresent issue.
                    if (configuredService.expectedState != ExpectedMonitoringState.Ignore)
                    {
                            issues.Add(new Issue
                            {
                                ArtifactName = configuredService.displayName,
                                OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                                IssueType = IssueType.Error,  
                                IssueDescription = string.Format("Configured Service {0}. No longer exist in the Server {1}.", configuredService.displayName, monitorGroupName)
                            });
                    }
                    else
                    {
                        nonClusteredNTServicesToBeStarted.Remove(configuredService);
                    }

                    continue;
                }

                NTService ntService = null;
                // As in the configuration builder, an exact full-name match is preferred over the
                // first per-user match.
                ntService = ntServices.Find(existingNTService => existingNTService.name.Trim().ToUpper() == configuredService.name.Trim().ToUpper() && existingNTService.serverName.Trim().ToUpperInvariant() == configuredService.serverName.Trim().ToUpperInvariant());
                if (ntService == null)
                {
                    ntService = ntServices.First();
                }

                
                // Only Running and Stopped expectations are compared; any other expected state
                // falls to the else branch and is treated as met.
                if ((configuredService.expectedState == ExpectedMonitoringState.Running && ntService.state != NTServiceState.Running) || 
                    (configuredService.expectedState == ExpectedMonitoringState.Stopped && ntService.state != NTServiceState.Stopped))
                {
                    string extraMessage = string.Empty;
                    if (configuredService.setToExpectedState)
                    {
                        var autoCorrectnDetails = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.name, configuredService.serverName);
                        string autoCorrectCounts = string.Empty;
                        string lastExecutionTime = string.Empty;
                        // A key missing from the details leaves the string null, and
                        // Convert.ToInt32 turns null into 0, so a service with no recorded
                        // attempts is below any positive retry limit.
                        autoCorrectnDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCounts);
                        autoCorrectnDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                        //Check autocorrect retry count not exceeding when we are trying to add this ntservice.
                        if (Convert.ToInt32(autoCorrectCounts) >= configuredService.maxAutoCorrectRetry)
                        {
                            // With a reset window of 0 or less, the count is never reset by time;
                            // only a later check where the state matches, under a real alarm id,
                            // clears it.
                            if (configuredService.resetAutoCorrectDurationInMinutes > 0)
                            {
                                DateTime nowTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                DateTime lastExecutionTimeDateTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));
                                // Example: with a limit of 5, a count of 5, a 30-minute window and
                                // the last execution at 10:00 local time, a check at 10:20 adds
                                // the exhausted note. A check at 10:31 resets the count and logs
                                // it, but does not queue the service in that pass, so it is
                                // started on the next check if still wrong.
                                if (nowTime > lastExecutionTimeDateTime.AddMinutes(configuredService.resetAutoCorrectDurationInMinutes))
                                {
                                    // autocorrect action threshold should be reset
                                    DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                                    LoggingHelper.Info(PluginName.NTService, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", configuredService.name, configuredService.resetAutoCorrectDurationInMinutes));
                                }
                                else
                                {
                                    extraMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                                }
                            }
                            else
                            {
                                extraMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                            }
                        }
                        else
                        {
                            nonClusteredNTServicesToBeStarted.Add(configuredService);
                        }
                    }


                    // The issue is raised even when the entry was just queued, so the check that
                    // triggers a correction still reports the mismatch; extraMessage is empty
                    // unless the retry budget is exhausted.
                    issues.Add(new Issue
                    {
                        ArtifactName = ntService.displayName,
                        OptionalDetails = string.Format("Expected State:{0}|Current State:{1}", configuredService.expectedState, ntService.state),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("NTService Name: {0}| Server Name: {4}. Current State ({1}) is not equal to expected State ({2}). {3}", ntService.displayName, ntService.state, configuredService.expectedState, extraMessage, configuredService.serverName)
                    });
                }
                else if(configuredService.setToExpectedState && alarmId != Guid.Empty)
                {
                    // A matching state clears the attempt count, so a later failure gets the full
                    // retry budget again; with an empty alarm id nothing is reset here.
                    DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                }
            }

            // Start the NT Services
            if (alarmId != Guid.Empty && nonClusteredNTServicesToBeStarted.Count > 0)
            {
                // All queued entries go in one call, and its issues are appended after the
                // mismatch issues.
                var ntServiceissues = Helper.ExecuteNTServiceOperation(alarmId, monitorGroupType, monitorGroupName, monitorName, environment, nonClusteredNTServicesToBeStarted, out isAutoCorrected);
                issues.AddRange(ntServiceissues);
            }

            return issues;
        }

        /// <summary>
        /// Judges clustered entries grouped by display name; a group is healthy when the copied
        /// state of any member is Running. For an unhealthy group with auto-correct on for any
        /// member, each member is tried in turn within its own retry budget, and one issue per
        /// group lists the servers involved. A healthy group clears the attempt counts of its
        /// auto-correcting members.
        /// </summary>
        private static IEnumerable<Issue> IsClusteredNTServicesHealthy(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringNTServices configuredClusteredNTServices, Common.EntityObjects.NTServices servicesInServer, out bool isAutoCorrected)
        {
            LoggingHelper.Info(PluginName.NTService, "Cluster Check: Started");
            var issues = new List<Issue>();
            isAutoCorrected = false;

            if (configuredClusteredNTServices.Any(c => c.clusterType == ClusterType.Cluster))
            {
                // Grouping is by displayName, not name, so nodes of one service are judged
                // together only when they share a display name.
                var clusteredNTServicesGrouped = configuredClusteredNTServices.Where(w => w.clusterType == ClusterType.Cluster).GroupBy(w => w.displayName).Select(g => new { ntServiceName = g.Key, ntServices = g });

                LoggingHelper.Info(PluginName.NTService, "Cluster Check: Number of Cluster Groups " + clusteredNTServicesGrouped.Count().ToString());

                foreach (var grp in clusteredNTServicesGrouped)
                {
                    LoggingHelper.Info(PluginName.NTService, "Cluster Check: NT Service Name " + grp.ntServiceName);
                    LoggingHelper.Info(PluginName.NTService, "Cluster Check: NT Service Count: " + grp.ntServices.Count().ToString());

                    foreach (var entry in grp.ntServices)
                    {
                        LoggingHelper.Info(PluginName.NTService, String.Format("Cluster Check: NT Service, Name:{0}, Status:{1}, Server:{2} ", entry.displayName, entry.state, entry.serverName));
                    }

                    var atleastOneHostInstanceStartedPerService = grp.ntServices.Any(ntService => ntService.state == NTServiceState.Running);
                    LoggingHelper.Info(PluginName.NTService, "Cluster Check: atleastOneHostInstanceStartedPerService " + atleastOneHostInstanceStartedPerService.ToString());

                    if (!atleastOneHostInstanceStartedPerService)
                    {
                        // Once any member has auto-correct on, every member of the group is
                        // considered for starting, including members whose own setToExpectedState
                        // is false.
                        if (grp.ntServices.Any(ntService => ntService.setToExpectedState))
                        {
                            foreach(var ntService in grp.ntServices)
                            {
                                // A fresh list per member means each node is started by a separate
                                // call.
                                var ntServices = new MonitoringNTServices();

                                if (!grp.ntServices.Any(clusteredNTService => clusteredNTService.state == NTServiceState.Running)) {
                                    var autoCorrectnDetails = DatabaseManager.GetAutoCorrectDetails(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                                    string autoCorrectCounts = string.Empty;
                                    string lastExecutionTime = string.Empty;
                                    autoCorrectnDetails.TryGetValue("AUTOCORRECTCOUNT", out autoCorrectCounts);
                                    autoCorrectnDetails.TryGetValue("LASTEXECUTIONTIME", out lastExecutionTime);

                                    // Unlike the per-node check, exhaustion adds no note to the
                                    // issue, and a reset after the window does not start the node
                                    // in the same pass.
                                    if (Convert.ToInt32(autoCorrectCounts) >= ntService.maxAutoCorrectRetry)
                                    {
                                        if (ntService.resetAutoCorrectDurationInMinutes > 0)
                                        {
                                            DateTime nowTime = DateTimeHelper.ConvertToLocalTime(DateTime.UtcNow);
                                            DateTime lastExecutionTimeDateTime = DateTimeHelper.ConvertToLocalTime(Convert.ToDateTime(lastExecutionTime));
                                            if (nowTime > lastExecutionTimeDateTime.AddMinutes(ntService.resetAutoCorrectDurationInMinutes))
                                            {
                                                DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                                                LoggingHelper.Info(PluginName.NTService, string.Format("Auto correct has been reset for artifact Result:{0}, based on configured time Configured{1}", ntService.name, ntService.resetAutoCorrectDurationInMinutes));
                                            }
                                        }
                                        
                                    }
                                    else
                                    {
                                        ntServices.Add(ntService);
                                    }

                                    // Start the ClusteredNTServices
                                    if (alarmId != Guid.Empty && ntServices.Count > 0)
                                    {
                                        // Each call overwrites isAutoCorrected, so afterwards it
                                        // holds the result of the last start request made for any
                                        // group.
                                        var ntServiceissues = Helper.ExecuteNTServiceOperation(alarmId, monitorGroupType, monitorGroupName, monitorName, environment, ntServices, out isAutoCorrected);
                                        issues.AddRange(ntServiceissues);
                                    }

                                }
                                
                            }
                        }

                        // The group issue is added even when start requests were just made.
                        // Example: members on SRV1 and SRV2, both Stopped, give one issue whose
                        // server list reads SRV1,SRV2.
                        issues.Add(new Issue
                        {
                            ArtifactName = grp.ntServiceName,
                            OptionalDetails = string.Empty,
                            IssueType = IssueType.Error,
                            IssueDescription = string.Format("Expected State: {2}| NTService Name: {0}| Server Name: {1}. None of the Clustered NT Services are not in started state.", grp.ntServiceName, string.Join(",", grp.ntServices.Select(ntService => ntService.serverName).ToList()), ExpectedMonitoringState.AtleastOneActive)
                        });
                    }
                    else
                    {
                        foreach (var ntService in grp.ntServices)
                        {
                            // With an empty alarm id, counts are left untouched, matching the
                            // per-node check.
                            if (ntService.setToExpectedState && alarmId != Guid.Empty)
                            {
                                DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, ntService.name, ntService.serverName);
                            }
                        }
                    }
                }
            }
            LoggingHelper.Info(PluginName.NTService, "Cluster Check: Total Issues Added : " + issues.Count.ToString());
            return issues;
        }
    }
}
