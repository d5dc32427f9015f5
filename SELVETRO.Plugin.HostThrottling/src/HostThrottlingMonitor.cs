using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System;
using SELVETRO.Plugin.HostThrottling.Common;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using SELVETRO.Common;

namespace SELVETRO.Plugin.HostThrottling
{
    /// <summary>
    /// MEF export; the "PluginName" metadata value is the key the host uses to pick this plug-in,
    /// so changing it detaches existing configs.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "HostThrottling")]
    public class HostThrottlingMonitor : IB360MonitorPlugin
    {
        /// <summary>
        /// Builds the config the UI edits: existing hosts keep their settings, hosts new to the
        /// environment are appended as NotConfigured, and configured hosts missing from the environment
        /// are flagged orphaned.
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
            var throttlingInfo = new MonitoringHostThrottlings();

            if (!string.IsNullOrEmpty(existingSerializedConfig))
            {
                // Stored config is always XML here, whatever the requested output format; the
                // result is serialized in the caller's format on return.
                throttlingInfo = existingSerializedConfig.Deserialize<MonitoringHostThrottlings>(PluginDataFormat.Xml);
            }

            // Threshold checks look at a one-minute window ending now, in UTC.
            var startTime = DateTime.UtcNow.AddMinutes(-1);
            var endTime = DateTime.UtcNow;

            var hostMonitorUtility = new HostThrottlingMonitorUtility(environment);
            var envHosts = hostMonitorUtility.GetAllHosts();
            // Orphan marking runs before the merge loop so that orphaned hosts are skipped there
            // and never get a threshold check.
            if ((throttlingInfo).Any())
            {
                throttlingInfo.ForEach(configuredHost =>
                {
                    if (!envHosts.Any(host => configuredHost.Name == host.Name))
                    {
                        configuredHost.IsOrphaned = true;
                        configuredHost.MonitorErrorDetails = "There is no Host/Host Instance(s) in the environment with the configured name(" + configuredHost.Name + ").";
                        // Only leaves this lambda; ForEach still continues with the next
                        // configured host.
                        return;
                    }
                });
            }

            foreach (var host in envHosts)
            {
                var eHost = throttlingInfo.FirstOrDefault(item => item.Name == host.Name);
                //If the current item in BiztalkHosts doesn't exist in the Config
                if (eHost == null)
                {
                    // New hosts start NotConfigured so they are listed but not monitored until a user
                    // enables them.
                    var p = new HostThrottlingMonitorProcess()
                    {
                        Name = host.Name,
                        isClusteredHost = host.isClusteredHost,
                        HostInstanceEntities = host.HostInstanceEntities,
                        MonitorStatus = MonitorStatus.NotConfigured
                    };
                    hostMonitorUtility.CheckBizTalkHostErrors(p);
                    throttlingInfo.Add(p);
                }
                //If item already exists in config, parse the config and add it to the Throttling Result list
                else if (eHost.IsMonitoringRequired && !eHost.IsOrphaned)
                {
                    // Instance details are refreshed from the environment every time, since
                    // instances can move or change between runs.
                    eHost.isClusteredHost = host.isClusteredHost;
                    eHost.HostInstanceEntities = host.HostInstanceEntities;
                    hostMonitorUtility.ThresholdCheck(eHost, startTime, endTime);
                }
            }
            status = GetOverAllMonitoringStatus(throttlingInfo);
            return throttlingInfo.Serialize(format);
        }


        /// <summary>
        /// An empty string or an empty JSON array "[]" means the user removed every host, so the
        /// whole config is dropped instead of stored.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment,
            string existingSerializedConfig,
            string newSerializedConfig,
            MonitorGroupType monitorGroupType,
            string monitorGroupName,
            string monitorName,
            PluginDataFormat format,
            out bool removeMyConfig,
            List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }

            // Normalizes whatever format the UI sent into XML, the format every other entry point
            // deserializes.
            return newSerializedConfig.Deserialize<MonitoringHostThrottlings>(format).Serialize(PluginDataFormat.Xml);
        }


        /// <summary>
        /// Runtime check: reports Critical at once if throttling data collection is stopped, otherwise
        /// marks orphans and runs threshold checks on enabled hosts.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId,
            BizTalkEnvironmentSetting environment,
            MonitorGroupType monitorGroupType,
            string monitorGroupName,
            string monitorName,
            string serializedConfig,
            out List<Issue> issues,
            out bool isAutoCorrected,
            GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            issues = new List<Issue>();

            var hostThrottlingsResult = new MonitoringHostThrottlings();
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                hostThrottlingsResult = serializedConfig.Deserialize<MonitoringHostThrottlings>(PluginDataFormat.Xml);
            }

            var startTime = DateTime.UtcNow.AddMinutes(-1);
            var endTime = DateTime.UtcNow;

            var hostMonitorUtility = new HostThrottlingMonitorUtility(environment);
            var envHosts = hostMonitorUtility.GetAllHosts();
            var ifThrottlingActivityIsRunning = ThrottlingDBManager.checkThrottlingDataCollectionIsRunning();

            // With no collected data every check would be meaningless, so one issue is raised
            // against the first configured host and nothing else runs; an empty config skips this
            // and stays Healthy.
            if (hostThrottlingsResult.Any() && !ifThrottlingActivityIsRunning)
            {
                issues.Add(new Issue()
                {
                    ArtifactName = string.Empty,
                    IssueDescription = "We cannot process the Throttling Monitor as ThrottlingDataCollection is not running in Analytics",
                    IssueType = IssueType.Normal,
                    ArtifactConfiguredId = hostThrottlingsResult[0].Id.ToString()
                });
                return MonitorStatus.Critical;
            }

            if ((hostThrottlingsResult).Any())
            {
                foreach (var configuredHost in hostThrottlingsResult)
                {
                    if (!envHosts.Any(host => configuredHost.Name == host.Name))
                    {
                        configuredHost.IsOrphaned = true;
                        issues.Add(new Issue()
                        {
                            ArtifactName = string.Empty,
                            IssueType = IssueType.Normal,
                            IssueDescription = "There is no Host/Host Instance(s) in the environment with the configured name(" + configuredHost.Name + ").",
                            ArtifactConfiguredId = configuredHost.Id.ToString()
                        });
                        configuredHost.MonitorStatus = MonitorStatus.Critical;
                    }
                }
            }

            foreach (var host in envHosts)
            {
                var eHost = hostThrottlingsResult.FirstOrDefault(item => item.Name == host.Name);

                if (eHost != null && eHost.IsMonitoringRequired && !eHost.IsOrphaned)
                {
                    eHost.HostInstanceEntities = host.HostInstanceEntities;
                    hostMonitorUtility.ThresholdCheck(eHost, startTime, endTime);
                }
            }

            // Appends the utility's issues to the list built above, so orphan issues are kept. The
            // utility's list stays null when no host was checked.
            if (hostMonitorUtility.issues != null) issues.AddRange(hostMonitorUtility.issues);

            hostThrottlingsResult.ForEach(consolidateStatus =>
            {
                // Missing data counts as a failure at alarm time, so it is folded into Critical
                // before aggregation.
                if (consolidateStatus.MonitorStatus == MonitorStatus.Unknown) consolidateStatus.MonitorStatus = MonitorStatus.Critical;
            });
            return GetOverAllMonitoringStatus(hostThrottlingsResult);
        }


        /// <summary>
        /// Returns Healthy for a null or empty list, NotConfigured when no host needs monitoring, otherwise
        /// the status of the last non-Healthy enabled host, stopping once Critical is reached.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(MonitoringHostThrottlings hostList)
        {
            var status = MonitorStatus.Healthy;
            if (hostList != null && hostList.Count > 0)
            {
                var hostItems = hostList.Where(host => host.IsMonitoringRequired).ToList();
                if (hostItems == null || !hostItems.Any())
                {
                    return MonitorStatus.NotConfigured;
                }

                for (int index = 0; index < hostItems.Count(); index++)
                {
                    // Once Critical is taken it is kept; other non-Healthy values overwrite each other
                    // in list order, e.g. Warning then Unknown gives Unknown.
                    if (hostItems[index].MonitorStatus != MonitorStatus.Healthy && status != MonitorStatus.Critical)
                    {
                        status = hostItems[index].MonitorStatus;
                    }
                }
            }
            return status;
        }
    }
}
