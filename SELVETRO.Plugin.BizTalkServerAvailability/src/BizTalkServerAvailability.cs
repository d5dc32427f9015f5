namespace SELVETRO.Plugin.BizTalkServerAvailability
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Net.NetworkInformation;

    using SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects;
    using SELVETRO.Plugin.Common;

    using SELVETRO.Common.EntityObjects.Plugin;

    using Issue = SELVETRO.Common.EntityObjects.Plugin.Issue;
    using IssueType = SELVETRO.Common.EntityObjects.Plugin.IssueType;
    using MonitorStatus = SELVETRO.Common.EntityObjects.Plugin.MonitorStatus;

    /// <summary>
    /// Exported through MEF under the IB360MonitorPlugin contract, with the plugin name supplied as
    /// metadata.
    /// </summary>
    [Export(typeof (IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "BizTalkServerAvailability")]
    public class BizTalkServerAvailability : IB360MonitorPlugin
    {
        #region Public methods

        /// <summary>
        /// Returns the Description attribute text of an enum member, or the member name when no
        /// attribute is present.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {

            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        #endregion

        #region IB360MonitorPlugin Member

        /// <summary>
        /// The get serialized monitor config.
        /// </summary>
        /// <param name="environment">
        /// The BizTalk environment settings, used to reach the management database.
        /// </param>
        /// <param name="existingSerializedConfig">
        /// The existing serialized config. Which is present for all the Monitors.
        /// </param>
        /// <param name="monitorGroupType">
        /// monitor group type.
        /// </param>
        /// <param name="monitorGroupName">
        /// monitor group name.
        /// </param>
        /// <param name="monitorName">
        /// monitor name.
        /// </param>
        /// <param name="status">
        /// monitor status.
        /// </param>
        /// <param name="format">
        /// plugin data serialization format.
        /// </param>
        /// <param name="proxySettings">
        /// proxy settings.
        /// </param>
        /// <returns>
        /// The serialized Config.
        /// </returns>
        public string GetSerializedMonitorConfig(
            BizTalkEnvironmentSetting environment,
            string existingSerializedConfig,
            MonitorGroupType monitorGroupType,
            string monitorGroupName,
            string monitorName,
            out MonitorStatus status,
            PluginDataFormat format,
            GatewayProxy proxySettings)
        {
            var monitorConfigDetail = new BizTalkServersAvailabilityMonitor();
            status = MonitorStatus.Unknown;

            if (!string.IsNullOrWhiteSpace(existingSerializedConfig))
            {
                monitorConfigDetail = MonitorConfigSerializer.Deserialize<BizTalkServersAvailabilityMonitor>(existingSerializedConfig);
            }
            else
            {
                // A first-time config defaults to ping checks and AnyServer alerting, where any
                // unreachable monitored server fails the check.
                monitorConfigDetail.AvailabilityCheckProtocolType = AvailabilityCheckProtocolType.Ping;
                monitorConfigDetail.AlertType = AlertType.AnyServer;
            }

            // Uses Windows integrated authentication and a 30-second connect timeout against the
            // management database.
            var connectionString = @"Data Source=" + environment.MgmtDbSqlInstanceName + ";" + "Database="
                                   + environment.MgmtDbName + ";" + "Connection Timeout=30;" +
                                   "INTEGRATED SECURITY=sspi";

            var existingServerNames = DatabaseManager.GetBizTalkServerNames(connectionString);

            foreach (var server in existingServerNames)
            {
                // A deserialized config may carry no server list, so one is created before the
                // first add.
                if (monitorConfigDetail.BizTalkServers == null)
                {
                    monitorConfigDetail.BizTalkServers = new List<BizTalkServerEntity>();
                }

                // string.Equals compares ordinally and case-sensitively, so a name differing only
                // in case becomes a second entry.
                if (!monitorConfigDetail.BizTalkServers.Any(bizTalk => string.Equals(bizTalk.ServerName, server)))
                {
                    monitorConfigDetail.BizTalkServers.Add(
                        new BizTalkServerEntity
                            {
                                ServerName = server,
                                IsMonitoringRequired = false,
                                IsOrphaned = false,
                                Status = false
                            });
                }
            }

            monitorConfigDetail.BizTalkServers.ForEach(
                bizTalk =>
                    {
                        // A saved server that is missing from the database is kept and flagged
                        // rather than dropped. ManageSerializedMonitorConfig removes it only once
                        // monitoring is switched off for it.
                        var isOrphaned = !existingServerNames.Contains(bizTalk.ServerName);
                        bizTalk.IsOrphaned = isOrphaned;
                        if (isOrphaned)
                        {
                            bizTalk.ErrorLevel = @"The Server " + bizTalk.ServerName
                                                 + @" does not exist in the BizTalk Environment";
                        }
                    });
            List<Issue> issues;
            bool isAutoCorrected;
            // Computing the status here also probes every monitored server. The issues are
            // discarded; only the status goes back through the out parameter.
            status = GetMonitorStatus(out issues, out isAutoCorrected, monitorConfigDetail, proxySettings);

            return MonitorConfigSerializer.Serialize(monitorConfigDetail, format);
        }

        /// <summary>
        /// The manage serialized monitor config.
        /// </summary>
        /// <param name="environment">
        /// The BizTalk environment settings.
        /// </param>
        /// <param name="existingSerializedConfig">
        /// The existing serialized config. Which is present for all the Monitors.
        /// </param>
        /// <param name="newSerializedConfig">
        /// The newly created Serialized Config.
        /// </param>
        /// <param name="monitorGroupType">
        /// monitor group type.
        /// </param>
        /// <param name="monitorGroupName">
        /// monitor group name.
        /// </param>
        /// <param name="monitorName">
        /// monitor name.
        /// </param>
        /// <param name="format">
        /// plugin data serialization format of the new config.
        /// </param>
        /// <param name="removeMyConfig">
        /// remove config value of the plugin from the monitors collection.
        /// </param>
        /// <param name="allExistingSerializedConfigs">
        /// The all Existing Serialized Configs.
        /// </param>
        /// <returns>
        /// the merged serialized config.
        /// </returns>
        public string ManageSerializedMonitorConfig(
            BizTalkEnvironmentSetting environment,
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

            // With nothing new to merge, the stored config is returned unchanged.
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }
            // "{}" tells the caller to remove this plugin's entry. The text is still deserialized
            // and a serialized result is returned.
            if (newSerializedConfig == "{}")
            {
                removeMyConfig = true;
            }
            var newMonitorConfigDetail =
                MonitorConfigSerializer.Deserialize<BizTalkServersAvailabilityMonitor>(newSerializedConfig, format);
            
            if (newMonitorConfigDetail.BizTalkServers != null)
            {
                // An orphan is removed only when monitoring is also off. One still flagged stays,
                // so its warning keeps being reported until the user clears it.
                newMonitorConfigDetail.BizTalkServers.RemoveAll(newlyConfiguredBizTalkServer => !newlyConfiguredBizTalkServer.IsMonitoringRequired && newlyConfiguredBizTalkServer.IsOrphaned);
            }
            return MonitorConfigSerializer.Serialize(newMonitorConfigDetail);
        }

        /// <summary>
        /// The get monitor status.
        /// </summary>
        /// <param name="alarmId">
        /// Alarm Id
        /// </param>
        /// <param name="environment">
        /// The BizTalk environment settings, used to reach the management database.
        /// </param>
        /// <param name="monitorGroupType">
        /// monitor group type.
        /// </param>
        /// <param name="monitorGroupName">
        /// monitor group name.
        /// </param>
        /// <param name="monitorName">
        /// monitor name.
        /// </param>
        /// <param name="serializedConfig">
        /// The serialized config.
        /// </param>
        /// <param name="issues">
        /// An out paramter that will return any issues discovered when generation monitor status.
        /// </param>
        /// <param name="isAutoCorrected">
        /// determines whether the issue identified is been autocorrected.
        /// </param>
        /// <param name="proxySettings">
        /// proxy settings.
        /// </param>
        /// <returns>
        /// The <see name="MonitorStatus"/>.
        /// </returns>
        public MonitorStatus GetMonitorStatus(
            Guid alarmId,
            BizTalkEnvironmentSetting environment,
            MonitorGroupType monitorGroupType,
            string monitorGroupName,
            string monitorName,
            string serializedConfig,
            out List<Issue> issues,
            out bool isAutoCorrected,
            GatewayProxy proxySettings)
        {
            // The out values are set before the early return, so callers never receive a null
            // issue list.
            issues = new List<Issue>();
            isAutoCorrected = false;
            // Unknown is returned without touching the database when no config has been saved.
            if (string.IsNullOrEmpty(serializedConfig))
            {
                return MonitorStatus.Unknown;
            }
            var monitorConfiguration = MonitorConfigSerializer.Deserialize<BizTalkServersAvailabilityMonitor>(serializedConfig);

            var connectionString = @"Data Source=" + environment.MgmtDbSqlInstanceName + ";" + "Database="
                                   + environment.MgmtDbName + ";" + "Connection Timeout=30;" +
                                   "INTEGRATED SECURITY=sspi";

            var existingServerNames = DatabaseManager.GetBizTalkServerNames(connectionString);
            foreach (var server in existingServerNames)
            {
                if (monitorConfiguration.BizTalkServers == null)
                {
                    monitorConfiguration.BizTalkServers = new List<BizTalkServerEntity>();
                }

                if (!monitorConfiguration.BizTalkServers.Any(bizTalk => string.Equals(bizTalk.ServerName, server)))
                {
                    monitorConfiguration.BizTalkServers.Add(
                        new BizTalkServerEntity
                            {
                                ServerName = server,
                                IsMonitoringRequired = false,
                                IsOrphaned = false,
                                Status = false
                            });
                }
            }
            monitorConfiguration.BizTalkServers.ForEach(
                bizTalk =>
                    {
                        bizTalk.IsOrphaned = !existingServerNames.Contains(bizTalk.ServerName);
                        if (bizTalk.IsOrphaned)
                        {
                            bizTalk.ErrorLevel = @"The Server " + bizTalk.ServerName
                                                 + @" does Not Exist in the BizTalk Environment";
                        }
                    });
           // This runs after the orphan flags are refreshed, so servers no longer in the
           // management database are skipped by the probes.
           var status = GetMonitorStatus(out issues, out isAutoCorrected, monitorConfiguration, proxySettings);

            if (monitorConfiguration.BizTalkServers.Any(bizTalk => bizTalk.IsOrphaned))
            {
                foreach (var server in monitorConfiguration.BizTalkServers.Where(bizTalk => bizTalk.IsOrphaned).ToList())
                {
                    issues.Add(
                        new Issue
                            {
                                ArtifactName = server.ServerName,
                                IssueDescription =
                                    @"The Server " + server.ServerName
                                    + " does Not Exist in the BizTalk Environment",
                                IssueType = IssueType.Error
                            });
                }
                // Orphaned servers raise a Healthy or Unknown result to Warning but never replace
                // a Critical. Each orphan is listed as an Error issue even when the returned status
                // is Warning.
                if (status != MonitorStatus.Critical)
                {
                    return MonitorStatus.Warning;
                }
            }

            return status;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The get monitor status.
        /// </summary>
        /// <param name="issues">
        /// Contains the issues affecting the BizTalk Availability.
        /// </param>
        /// <param name="isAutoCorrected">
        /// determines whether the issue identified is been autocorrected.
        /// </param>
        /// <param name="bizTalkServerMonitor">
        /// The biz talk server monitor.
        /// </param>
        /// <param name="proxySettings">
        /// proxy settings.
        /// </param>
        /// <returns>
        /// The monitor status.
        /// </returns>
        private static MonitorStatus GetMonitorStatus(
            out List<Issue> issues,
            out bool isAutoCorrected,
            BizTalkServersAvailabilityMonitor bizTalkServerMonitor,
            GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;
            var result = false;
            // All is true on an empty sequence, so an empty server list also yields Unknown, with
            // no probes and no issues.
            if (bizTalkServerMonitor.BizTalkServers.All(bizTalkServer => !bizTalkServer.IsMonitoringRequired))
            {
                return MonitorStatus.Unknown;
            }
            // Orphaned servers are never probed, even when flagged for monitoring; they only count
            // toward the Warning below.
            var monitoredServers = bizTalkServerMonitor.BizTalkServers.Where(
                bizTalk => bizTalk.IsMonitoringRequired && !bizTalk.IsOrphaned).ToList();
            foreach (var monitoredServer in monitoredServers)
            {
                GetServerStatus(monitoredServer, bizTalkServerMonitor.AvailabilityCheckProtocolType, proxySettings);
            }
            if (bizTalkServerMonitor.AlertType == AlertType.AllServersareDown)
            {
                // With AllServersareDown, the result is true as long as at least one monitored server answered,
                // so a failure is reported only when every monitored server is down. Example: of 3
                // servers, 1 up and 2 down gives true.
                result = !monitoredServers.All(server => !server.Status);
            }
            else
            {
                // With AnyServer, a single unreachable server makes the result false. Example: of 3
                // servers, 2 up and 1 down gives false.
                result = !monitoredServers.Any(server => !server.Status);
            }

            if (!result)
            {
                // GetServerStatus sets ErrorLevel to an empty string before every probe, so only
                // servers that failed this probe carry a description here.
                var unavailableServers = monitoredServers.Where(server => !string.IsNullOrEmpty(server.ErrorLevel));
                if (unavailableServers != null)
                {
                    foreach (var unavailableServerinfo in unavailableServers)
                    {
                        if (bizTalkServerMonitor.BizTalkServers.Count == 1)
                        {
                            issues.Add(
                                new Issue
                                    {
                                        ArtifactName = string.Empty,
                                        OptionalDetails = string.Empty,
                                        IssueType = IssueType.Error,
                                        IssueDescription = unavailableServerinfo.ErrorLevel
                                    });
                        }
                        else
                        {
                            issues.Add(
                                new Issue
                                    {
                                        ArtifactName = string.Empty,
                                        OptionalDetails = string.Empty,
                                        IssueType = IssueType.Error,
                                        IssueDescription = unavailableServerinfo.ErrorLevel
                                    });
                        }
                    }
                }
            }
            // Critical takes precedence. Warning is returned only when a flagged server is orphaned
            // and no probe produced an error.
            if (issues.Where(c => c.IssueType == IssueType.Error).Any())
            {
                return MonitorStatus.Critical;

            }
            else if (bizTalkServerMonitor.BizTalkServers.Any(bizTalkServer => bizTalkServer.IsMonitoringRequired && bizTalkServer.IsOrphaned))
            {
                return MonitorStatus.Warning;
            }

            return MonitorStatus.Healthy;
        }

        private static void GetServerStatus(BizTalkServerEntity bizTalkserverEntity, AvailabilityCheckProtocolType availabilityCheckProtocolType, GatewayProxy proxySettings)
        {
            // Cleared first so a message from an earlier check does not survive a successful one.
            bizTalkserverEntity.ErrorLevel = string.Empty;
            switch (availabilityCheckProtocolType)
            {
                case AvailabilityCheckProtocolType.Ping:
                    try
                    {
                        var ping = new Ping();

                        // The ping waits at most 1000 ms per server.
                        var reply = ping.Send(bizTalkserverEntity.ServerName, 1000);
                        if (reply != null)
                        {
                            bizTalkserverEntity.Status = reply.Status == IPStatus.Success;
                            if (reply.Status != IPStatus.Success)
                            {
                                bizTalkserverEntity.ErrorLevel = string.Format(
                                    @"Could not able connect the server {0}.Ping Status :{1}",
                                    bizTalkserverEntity.ServerName,
                                    reply.Status);
                            }
                        }
                        else
                        {
                            bizTalkserverEntity.ErrorLevel = @"Could not able connect the server "
                                                             + bizTalkserverEntity.ServerName + ".";
                            bizTalkserverEntity.Status = false;
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception marks the server down with its message, so one failure
                        // does not stop the loop over the other servers.
                        bizTalkserverEntity.Status = false;
                        bizTalkserverEntity.ErrorLevel = @"Server :" + bizTalkserverEntity?.ServerName + " Issue: " + exception.Message;
                    }
                    break;
                case AvailabilityCheckProtocolType.Telnet:
                    try
                    {
                        var telnet = new nsoftware.BribeNex.Telnet();
                        telnet.RuntimeLicense = "YOUR_BRIBENEX_RUNTIME_LICENSE";
                        // Proxy settings apply only to the TCP check; the ping path ignores them.
                        if (proxySettings != null)
                        {
                            var firewall = new nsoftware.BribeNex.Firewall();
                            firewall.Host = proxySettings.server;
                            firewall.Port = proxySettings.port;
                            // Credentials are set only when a user name is given; otherwise the
                            // proxy is used anonymously.
                            if (!string.IsNullOrWhiteSpace(proxySettings.userName))
                            {
                                firewall.User = proxySettings.userName;
                                firewall.Password = proxySettings.password;
                            }

                            telnet.Firewall = firewall;
                        }

                        // BribeNex timeouts are in seconds, so a connect waits up to 10 s.
                        telnet.Timeout = 10;
                        telnet.Connect(bizTalkserverEntity.ServerName);
                        // The status comes from the component's Connected state after Connect
                        // returns.
                        bizTalkserverEntity.Status = telnet.Connected;
                        if (!telnet.Connected)
                        {
                            bizTalkserverEntity.ErrorLevel = @"Could not able to Connect to the server :" + bizTalkserverEntity.ServerName 
                                                             ;
                        }
                    }
                    catch (Exception exception)
                    {
                        bizTalkserverEntity.Status = false;
                        bizTalkserverEntity.ErrorLevel = @"Server :" + bizTalkserverEntity?.ServerName + " Issue: " + exception.Message;
                    }
                   
                    break;
                default:
                    // For any other protocol value, Status keeps its previous value and ErrorLevel
                    // stays empty.
                    return;
            }

        }

        #endregion
    }
}
