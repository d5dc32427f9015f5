/*
 * Monitors BizTalk orchestrations as a discoverable plugin. GetSerializedMonitorConfig merges the
 * live orchestrations of a group with the stored XML configuration, adding each one's expected
 * state, auto-correct settings and current attempt count; stored entries with no live match are
 * appended as NotPresent. ManageSerializedMonitorConfig merges a submitted configuration into the
 * stored one, prunes removed entries, rejects auto-correct that another configuration already
 * enables, and saves the result as XML. GetMonitorStatus compares expected and live states, raises
 * issues, and, for a real alarm, asks ExplorerOMManager to restore mismatched orchestrations that
 * are still within their retry limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using System.ComponentModel.Composition;
using SELVETRO;
using Microsoft.BizTalk.ExplorerOM;
using OrchestrationStatus = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects.OrchestrationStatus;

namespace SELVETRO.Plugin.App.Orchestrations
{
    /// <summary>
    /// Exported under the IB360MonitorPlugin contract with PluginName metadata "Orchestrations", so
    /// a MEF container can find it by that name.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "Orchestrations")]
    public class OrchestrationsMonitor:IB360MonitorPlugin
    {
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment,
          string existingSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName,
          string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            // Stays null when nothing is stored, and both later loops test for null before using
            // it.
            MonitoringOrchestrationCollection existingConfiguredPorts = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                // Stored configuration is always read as XML, whatever format is requested for
                // the output.
                existingConfiguredPorts = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }

            OrchestrationCollection portsInEnvironment = Helper.GetOrchestrationCollection(environment, monitorGroupName);
            MonitoringOrchestrationCollection completePortList = new MonitoringOrchestrationCollection();
            var issues = new List<Issue>();
            bool isAutoCorrected;
            // Guid.Empty as alarm id makes the core check skip counter resets and corrections, so
            // building the configuration only reports status; the issues list is not returned from
            // here.
            status = GetMonitorStatus(Guid.Empty, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, existingConfiguredPorts, portsInEnvironment);
            // Attempt counts for the whole group are loaded once and looked up per orchestration
            // below.
            Dictionary<string, int> dictCurrentAutoCorrectCount = DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);

            foreach (var port in portsInEnvironment)
            {
                // Defaults for an orchestration absent from stored configuration: ignored, no
                // auto-correct, zero retries.
                var expectedState = ExpectedMonitoringState.Ignore;
                var setToExpectedState = false;
                int maxAutoCorrectRetry = 0;
                if (existingConfiguredPorts != null && existingConfiguredPorts.Any())
                {
                    // Matching here is exact and case-sensitive on the assembly-qualified name; if
                    // several entries match, the first one supplies the settings.
                    var portList = existingConfiguredPorts.Where(c => c.assemblyQualifiedName == port.assemblyQualifiedName).ToList();
                    if (portList.Any())
                    {
                        var configPort = portList.First();
                        expectedState = configPort.expectedState;
                        setToExpectedState = configPort.setToExpectedState;
                        maxAutoCorrectRetry = configPort.maxAutoCorrectRetry;
                    }
                }
                // The lookup key is the name followed by the assembly-qualified name, or the name
                // alone when that is empty; name "A" with qualified name "X" gives "AX".
                string artifactName = string.Empty;
                if (string.IsNullOrEmpty(port.assemblyQualifiedName))
                    artifactName = port.name;
                else
                    artifactName = port.name + port.assemblyQualifiedName;
                int CurrentAutoCorrectCount= 0;
                // When the key is absent, TryGetValue leaves the count at 0.
                dictCurrentAutoCorrectCount.TryGetValue(artifactName, out CurrentAutoCorrectCount);

                // Live status comes from the environment, while expected state and retry settings
                // come from configuration.
                completePortList.Add(new MonitoringOrchestration() { name = port.name, applicationName = port.applicationName, description = port.description, assemblyQualifiedName = port.assemblyQualifiedName, hostName = port.hostName, status = port.status, expectedState = expectedState, setToExpectedState = setToExpectedState, maxAutoCorrectRetry = maxAutoCorrectRetry, currentAutoCorrectCount = CurrentAutoCorrectCount});
            }

            // This second pass keeps orchestrations that are configured but gone from the
            // environment visible, so the user can mark them Remove.
            if (existingConfiguredPorts != null && existingConfiguredPorts.Any())
            {
                foreach (var port in existingConfiguredPorts)
                {
                    //Check the ports that are exists in the existing configuration, but doesn't exist in BizTalk Environment
                    List<BizTalkOrchestration> orchestrationList = portsInEnvironment.Where(c => c.assemblyQualifiedName == port.assemblyQualifiedName).ToList();
                    if (!orchestrationList.Any())
                    {
                        port.status = OrchestrationStatus.NotPresent;
                        completePortList.Add(port);
                    }
                }
            }
            // The output uses the caller's format, although the stored configuration is always
            // XML.
            return MonitorConfigSerializer.Serialize(completePortList, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            // The configuration is kept unless every remaining entry turns out to be ignored.
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                // An empty submission leaves the stored configuration unchanged.
                return existingSerializedConfig;
            }
            // The submission is read in the caller's format, while the stored configuration is
            // read as XML.
            MonitoringOrchestrationCollection selectedOrchestrationCollection = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(newSerializedConfig, format);
            MonitoringOrchestrationCollection existingOrchestrationCollection = null;
            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                existingOrchestrationCollection = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(existingSerializedConfig, PluginDataFormat.Xml);
            }
            if (existingOrchestrationCollection != null && existingOrchestrationCollection.Count > 0)
            {
                foreach (var existingOrchestration in existingOrchestrationCollection)
                {
                    // Stored entries missing from the submission, compared case-insensitively by
                    // qualified name, are carried over. A partial submission therefore drops
                    // nothing, and submitted entries win over stored ones.
                    List<MonitoringOrchestration> lstOrchs = selectedOrchestrationCollection.Where(c => c.assemblyQualifiedName.ToUpper() == existingOrchestration.assemblyQualifiedName.ToUpper()).ToList();
                    if (!lstOrchs.Any())
                    {
                        selectedOrchestrationCollection.Add(existingOrchestration);
                    }
                }
            }

            //Have to remove those orchestrations whose expected state is Remove and Status is NotPresent
            selectedOrchestrationCollection.RemoveAll(r => r.expectedState == ExpectedMonitoringState.Remove && r.status == OrchestrationStatus.NotPresent);
            // All returns true on an empty collection, so an empty result also sets
            // removeMyConfig; the serialized configuration is still returned.
            if (selectedOrchestrationCollection.All(c => c.expectedState == ExpectedMonitoringState.Ignore))
            {
                removeMyConfig = true;
            }
            // Each other stored configuration is read as XML. If any entry of this configuration
            // enables auto-correct on an orchestration that another configuration also
            // auto-corrects, the method throws and returns nothing.
            if (allExistingSerializedConfigs != null && allExistingSerializedConfigs.Count > 0)
            {
                foreach (string existingSerializedConfig1 in allExistingSerializedConfigs)
                {
                    var existingMonitoringOrchList = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(existingSerializedConfig1, PluginDataFormat.Xml);
                    foreach (var orchestration in selectedOrchestrationCollection)
                    {
                        if (orchestration.setToExpectedState)
                        {
                            // Qualified names are compared ignoring case under the current
                            // culture.
                            List<MonitoringOrchestration> lstOrch = existingMonitoringOrchList.Where(c => string.Equals(c.assemblyQualifiedName, orchestration.assemblyQualifiedName, StringComparison.CurrentCultureIgnoreCase) && c.setToExpectedState).ToList();
                            if (lstOrch.Any())
                            {
                                throw new Exception(string.Format("Auto correction for the same artifact cannot be configured in multiple places, since it will result in conflicting changes. Auto correction option is already enabled for the {0} ({1}) in some other alarm.", monitorName, orchestration.assemblyQualifiedName));
                            }
                        }
                    }
                }
            }
            MonitoringOrchestrationCollection returnedSerializedValue = new MonitoringOrchestrationCollection();
            foreach (var monitoringOrchestration in selectedOrchestrationCollection)
            {
                // Enabling auto-correct with a retry limit of 0 gets a default of 5; a limit of 3
                // is kept as is.
                if(monitoringOrchestration.setToExpectedState && monitoringOrchestration.maxAutoCorrectRetry == 0)
                {
                    monitoringOrchestration.maxAutoCorrectRetry = 5;
                }
                returnedSerializedValue.Add(monitoringOrchestration);
            }

            // Always saved as XML, matching how every reader deserializes it.
            return MonitorConfigSerializer.Serialize(returnedSerializedValue, PluginDataFormat.Xml);
        }

        /// <summary>
        /// Reads the stored configuration as XML and fetches live orchestrations, then delegates to
        /// the core check with both.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            MonitoringOrchestrationCollection configuredOrchestrations = MonitorConfigSerializer.Deserialize<MonitoringOrchestrationCollection>(serializedConfig, PluginDataFormat.Xml);
            OrchestrationCollection orchestrationCollection = Helper.GetOrchestrationCollection(environment, monitorGroupName);
            return GetMonitorStatus(alarmId, environment, monitorGroupType, monitorGroupName, monitorName, out issues, out isAutoCorrected, configuredOrchestrations, orchestrationCollection);
        }

        /// <summary>
        /// The core check shared by status polling and configuration building; a real alarm id is
        /// what allows counter resets and corrections.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType,  string monitorGroupName, string monitorName, out List<Issue> issues, out bool isAutoCorrected, MonitoringOrchestrationCollection configuredOrchestrations, OrchestrationCollection sendPortInEnvironment)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            // Missing configuration or environment data yields Unknown with an empty issue list.
            if (configuredOrchestrations == null || sendPortInEnvironment == null)
                return MonitorStatus.Unknown;

            // A configuration that watches nothing reports Unknown rather than Healthy.
            if (configuredOrchestrations.All(x => x.expectedState == ExpectedMonitoringState.Ignore))
                return MonitorStatus.Unknown;
            // Collects mismatched orchestrations that are still eligible for auto-correct.
            var monitoringOrchestrationCollection = new MonitoringOrchestrationCollection();

            foreach (var configuredService in configuredOrchestrations)
            {
                // The match ignores case through ToUpper, and the first match is used.
                var list = sendPortInEnvironment.Where(c => c.assemblyQualifiedName.ToUpper() == configuredService.assemblyQualifiedName.ToUpper()).ToList();
                if (!list.Any())
                {
                    // Every configured entry with no live match raises an error, whatever its
                    // expected state, Ignore and Remove included.
                    issues.Add(new Issue()
                    {
                        ArtifactName = configuredService.assemblyQualifiedName,
                        OptionalDetails = string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState, "NotPresent"),
                        IssueType = IssueType.Error,
                        IssueDescription = string.Format("Configured Orchestration {0} no longer exist in the Environment {1}.", configuredService.assemblyQualifiedName,  monitorGroupName)
                    });
                }
                else
                {
                    var availableService = list.First();
                    // Only the four concrete expected states are checked. Ignore and Remove never
                    // count as a mismatch and fall to the else branch.
                    if ((configuredService.expectedState == ExpectedMonitoringState.Started && availableService.status != OrchestrationStatus.Started) ||
                        (configuredService.expectedState == ExpectedMonitoringState.Stopped && availableService.status != OrchestrationStatus.Stopped) ||
                        (configuredService.expectedState == ExpectedMonitoringState.Bound && availableService.status != OrchestrationStatus.Bound) ||
                        (configuredService.expectedState == ExpectedMonitoringState.Unbound && availableService.status != OrchestrationStatus.Unbound))
                    {
                        string autoResetMessage = string.Empty;
                        if(configuredService.setToExpectedState)
                        {
                            // The stored attempt count is read even when alarmId is Guid.Empty.
                            // With a limit of 5, an attempted count of 5 is exhausted and only
                            // notes it, while 4 queues a correction.
                            int currentAutoCorrectAttempted = DatabaseManager.GetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, configuredService.name, configuredService.assemblyQualifiedName);
                            if(currentAutoCorrectAttempted >= configuredService.maxAutoCorrectRetry)
                            {
                                autoResetMessage = "(NOTE: Maximum auto-correct attempts exhausted)";
                            }
                            else
                            {
                                monitoringOrchestrationCollection.Add(configuredService);
                            }
                        }
                        
                        // An issue is raised whether or not a correction was queued.
                        issues.Add(new Issue()
                        {
                            ArtifactName = configuredService.assemblyQualifiedName,
                            OptionalDetails =
                                string.Format("Expected State :{0}|Current State :{1}", configuredService.expectedState
                                              , availableService.status),
                            IssueType = IssueType.Error,
                            IssueDescription = string.Format("{0}. Current State ({1}) is not equal to expected State ({2}). {3}", configuredService.assemblyQualifiedName, availableService.status, configuredService.expectedState, autoResetMessage)
                        });
                    }
                    else
                        {
                            // A matching state resets the attempt counter, but only for a real
                            // alarm with auto-correct enabled. The reset is keyed by the live name
                            // and an empty string, not by the qualified name.
                            if (configuredService.setToExpectedState && alarmId != Guid.Empty)
                            {
                                DatabaseManager.ResetAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, availableService.name, string.Empty);

                            }

                        }
                }
            }
            // Corrections run only for a real alarm, so configuration building never changes the
            // environment; isAutoCorrected is set only by this call.
            if (alarmId != Guid.Empty  && monitoringOrchestrationCollection.Count > 0)
            {
                var explorerManager = new ExplorerOMManager(environment);
                var autoCorrectIssues = explorerManager.ChangeOrchestrationStatus(alarmId, monitorGroupType, monitorGroupName, monitorName, monitoringOrchestrationCollection, out isAutoCorrected);
                // Issues from correction attempts join the rest and count toward the final status.
                issues.AddRange(autoCorrectIssues);
            }

            // Any issue, including those from correction attempts, makes the status Critical.
            if (issues.Any())
            {
                // Any issue at all, whether a missing orchestration, a mismatch or a correction
                // problem, makes the status Critical.
                return MonitorStatus.Critical;
            }
            // Reached only when every checked orchestration was found and in its expected state.
            return MonitorStatus.Healthy;
        }

    }
}
