/*
 * Checks whether the SQL Server hosts of an environment answer on the network, and turns the
 * result into a monitor status and an issue list for the plugin host, which loads the plugin
 * through its export metadata. GetSerializedMonitorConfig and the public GetMonitorStatus both
 * load the stored monitor config, merge in the server names the environment reports, and flag
 * servers it no longer reports as orphaned. Both then call the private GetMonitorStatus, which
 * probes each monitored, non-orphaned server through GetServerStatus, by ping or by a telnet
 * connection to port 1433. ManageSerializedMonitorConfig only normalises a config posted back by
 * the caller. The entities in SqlServers are the shared state: the probe writes Status and
 * ErrorLevel onto them, and the status logic then reads those fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Xml.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects;

namespace SELVETRO.PluginSqlServerAvailability
{
    /// <summary>
    /// Exported under the plugin contract with the name SqlServerAvailability. It holds no fields,
    /// so every call works only on the config passed in.
    /// </summary>
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "SqlServerAvailability")]
    public class SqlServerAvailability : IB360MonitorPlugin
    {
        /// <summary>
        /// Returns the serialized config for the monitor. An existing config is deserialized;
        /// otherwise a new one defaults to ping checks and the AnyServer alert type. Names the
        /// environment reports are added as unmonitored entries, and stored entries it no longer
        /// reports are flagged orphaned. The servers are then probed once so that status reflects
        /// the current state; the issues from that probe are discarded.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            SQLServersAvailabilityMonitor sQLServersAvailabilityMonitor = new SQLServersAvailabilityMonitor();

            status = MonitorStatus.NotConfigured;
            if (!string.IsNullOrWhiteSpace(existingSerializedConfig))
            {
                sQLServersAvailabilityMonitor = MonitorConfigSerializer.Deserialize<SQLServersAvailabilityMonitor>(existingSerializedConfig);
            }
            else
            {
                sQLServersAvailabilityMonitor.AvailabilityCheckProtocolType = AvailabilityCheckProtocolType.Ping;
                sQLServersAvailabilityMonitor.AlertType = AlertType.AnyServer;
            }
            List<string> sqlServerNames = DatabaseManager.GetSQLServerName(new Guid(environment.Id));

            if (sqlServerNames != null)
            {
                sqlServerNames.ForEach(server =>
                {
                    // Only an exact empty string is skipped; a name made of spaces is still added.
                    if (server == string.Empty)
                    {
                        return;
                    }
                    if (sQLServersAvailabilityMonitor.SqlServers == null)
                    {
                        sQLServersAvailabilityMonitor.SqlServers = new List<SqlServerEntity>();
                    }
                    // string.Equals is ordinal and case-sensitive, so "SQL01" and "sql01" become
                    // two entries. An entry that already exists keeps its monitoring flag.
                    if (!sQLServersAvailabilityMonitor.SqlServers.Any(sql => string.Equals(sql.ServerName, server)))
                    {
                        sQLServersAvailabilityMonitor.SqlServers.Add(new SqlServerEntity()
                        {
                            ServerName = server,
                            IsMonitoringRequired = false,
                            IsOrphaned = false,
                            Status = false
                        });
                    }
                });
            }

            // If the environment returns no names and the stored config had none, SqlServers is
            // still null here and becomes an empty list.
            if (sQLServersAvailabilityMonitor.SqlServers == null)
            {
                sQLServersAvailabilityMonitor.SqlServers = new List<SqlServerEntity>();
            }
            sQLServersAvailabilityMonitor.SqlServers.ForEach(sql =>
            {
                // For example, with a stored entry SRV2 and the environment reporting only SRV1,
                // SRV2 gets IsOrphaned true and this message. Entries found again get IsOrphaned
                // false but keep any earlier ErrorLevel.
                bool flag = !sqlServerNames.Contains(sql.ServerName);
                sql.IsOrphaned = flag;
                if (flag)
                {
                    sql.ErrorLevel = "The Server " + sql.ServerName + " does not exist in the Environment";
                }
            });

            List<Issue> list;
            bool flag2;
            // Probing happens here, so building the config sends real pings or connections. Only
            // the returned status reaches the caller, through the out parameter.
            status = SqlServerAvailability.GetMonitorStatus(out list, out flag2, sQLServersAvailabilityMonitor, proxySettings);

            // This runs after the status is worked out, so an orphan still counts for that call.
            // Orphans the user marked for monitoring stay in the saved config, so later status
            // checks keep reporting them.
            sQLServersAvailabilityMonitor.SqlServers.RemoveAll(sqlServer => !sqlServer.IsMonitoringRequired && sqlServer.IsOrphaned);
            return MonitorConfigSerializer.Serialize<SQLServersAvailabilityMonitor>(sQLServersAvailabilityMonitor, format);
        }
        /// <summary>
        /// Works only on entities a caller has already merged and orphan-flagged. It probes, sets
        /// Status and ErrorLevel on each probed entity, and derives the status from them.
        /// isAutoCorrected is always false.
        /// </summary>
        private static MonitorStatus GetMonitorStatus(out List<Issue> issues, out bool isAutoCorrected, SQLServersAvailabilityMonitor sqlServerMonitor, GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;

            var isAnyServerAvailable = false;
            // All is true on an empty list, so a config with no servers, or with none marked for
            // monitoring, is NotConfigured before any probe runs.
            if (sqlServerMonitor.SqlServers.All(sqlServer => !sqlServer.IsMonitoringRequired))
            {
                return MonitorStatus.NotConfigured;
            }

            // Orphans are never probed. If every monitored server is orphaned, this list is empty.
            // Under either alert type no issue then follows, and the status ends as Warning below.
            var monitoringActivatedSqlServers = sqlServerMonitor.SqlServers.Where(sqlServer => sqlServer.IsMonitoringRequired && !sqlServer.IsOrphaned).ToList();

            foreach (var server in monitoringActivatedSqlServers)
            {
                // Clearing first keeps an earlier message, such as one left in the stored config,
                // from being reported as a new failure. A successful probe never sets ErrorLevel,
                // so it stays null.
                server.ErrorLevel = null;
                GetServerStatus(server, sqlServerMonitor.AvailabilityCheckProtocolType, proxySettings);
            }

            // AllServersareDown raises issues only when every probed server is down; any
            // other alert type raises them when at least one is down. With servers A up and B
            // down, the first gives no issue, the second gives one for B.
            if(sqlServerMonitor.AlertType == AlertType.AllServersareDown)
            {
                isAnyServerAvailable = !monitoringActivatedSqlServers.All(server => !server.Status);
            }
            else
            {
                isAnyServerAvailable = !monitoringActivatedSqlServers.Any(server => !server.Status);
            }
            if (!isAnyServerAvailable)
            {
                // Despite the name, this selects servers that carry an error message, that is, the
                // failed ones. ErrorLevel is cleared before each probe, so only this probe's
                // failures are reported.
                var monitorsWithAtleastOneSuccess = monitoringActivatedSqlServers.Where(server => server.ErrorLevel != null);

                if (monitorsWithAtleastOneSuccess != null)
                {
                    // Each failed server gives one Error issue with its ErrorLevel text and an
                    // empty artifact name, whatever the server count.
                    foreach (var server in monitorsWithAtleastOneSuccess)
                    {
                        if (sqlServerMonitor.SqlServers.Count == 1)
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = string.Empty,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Error,
                                IssueDescription = server.ErrorLevel
                            });
                        }
                        else
                        {
                            issues.Add(new Issue
                            {
                                ArtifactName = string.Empty,
                                OptionalDetails = string.Empty,
                                IssueType = IssueType.Error,
                                IssueDescription = server.ErrorLevel,
                            });
                        }
                    }
                }
            }

            // Any error issue makes the status Critical, even if other servers answered.
            if (issues.Where(c => c.IssueType == IssueType.Error).Any())
            {
                 return MonitorStatus.Critical;
            }
            else if (sqlServerMonitor.SqlServers.Any(sqlServer => sqlServer.IsMonitoringRequired && sqlServer.IsOrphaned))
            {
                return MonitorStatus.Warning;
            }

            return MonitorStatus.Healthy;
        }
        /// <summary>
        /// Probes one server by the chosen protocol and records the outcome on the entity itself
        /// rather than returning it. Every failure path, including an exception, sets Status false
        /// and writes a message; success leaves ErrorLevel untouched. Any other protocol value
        /// falls through the switch and leaves both fields as they were.
        /// </summary>
        private static void GetServerStatus(SqlServerEntity sqlserverEntity, AvailabilityCheckProtocolType availabilityCheckProtocolType, GatewayProxy proxySettings)
        {
            switch (availabilityCheckProtocolType)
            {
                case AvailabilityCheckProtocolType.Ping:
                    try
                    {
                        System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
                        // The second argument is the timeout in milliseconds, so a host that does
                        // not answer within one second counts as down.
                        System.Net.NetworkInformation.PingReply reply = ping.Send(sqlserverEntity.ServerName, 1000);
                        if (reply != null)
                        {                           
                            // Any reply status other than Success, such as TimedOut, counts as
                            // down, and the status name goes into the message.
                            sqlserverEntity.Status = (reply.Status == System.Net.NetworkInformation.IPStatus.Success);

                            if (reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                            {
                                sqlserverEntity.ErrorLevel = string.Format("Could not able connect the server {0}.Ping Status :{1}", sqlserverEntity.ServerName, reply.Status);
                            }
                        }
                        else
                        {
                            sqlserverEntity.ErrorLevel = "Could not able connect the server " + sqlserverEntity.ServerName+ ".";
                            sqlserverEntity.Status= (false); 
                        }
                    }
                    catch (Exception ex)
                    {
                        // Ping throws, for example, when the host name cannot be resolved; the
                        // exception message becomes the error text.
                        sqlserverEntity.Status = (false);
                        sqlserverEntity.ErrorLevel = "Server :" + sqlserverEntity?.ServerName + " Issue: " + ex.Message;
                    }
                    break;
                case AvailabilityCheckProtocolType.Telnet:
                    try
                    {
                        nsoftware.BribeNex.Telnet telnet = new nsoftware.BribeNex.Telnet();
                        telnet.RuntimeLicense = "YOUR_BRIBENEX_RUNTIME_LICENSE";
                        // With proxy settings, the connection goes through the given firewall host
                        // and port. Credentials are set only when the user name is not blank.
                        if (proxySettings != null)
                        {
                            nsoftware.BribeNex.Firewall firewall = new nsoftware.BribeNex.Firewall
                            {
                                Host = proxySettings.server,
                                Port = proxySettings.port
                            };

                            if (!string.IsNullOrWhiteSpace(proxySettings.userName))
                            {
                                firewall.User = proxySettings.userName;
                                firewall.Password = proxySettings.password;

                            }

                            telnet.Firewall = firewall;
                        }

                        telnet.Timeout = 10;
                        // The SQL Server port is probed, not the component's default telnet port.
                        telnet.RemotePort = 1433;
                        telnet.Connect(sqlserverEntity.ServerName);
                        // Status mirrors the Connected property as it stands right after Connect
                        // returns.
                        sqlserverEntity.Status =(telnet.Connected);

                        if (!telnet.Connected)
                        {
                            sqlserverEntity.ErrorLevel = ("Could not able to Connect to the server :" + sqlserverEntity.ServerName);
                        }
                    }
                    catch (Exception ex)
                    {
                        sqlserverEntity.Status =(false);
                        sqlserverEntity.ErrorLevel = ("Server :" + sqlserverEntity?.ServerName + " Issue: " + ex.Message);
                    }
                    break;
            }

        }

        /// <summary>
        /// Normalises a config sent back by the caller. An empty one leaves the existing config in
        /// place. "{}" asks the host to drop this config through removeMyConfig, while the value is
        /// still parsed and returned. Orphaned servers not marked for monitoring are removed before
        /// serializing, matching the pruning in GetSerializedMonitorConfig.
        /// </summary>
        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            if (string.IsNullOrEmpty(newSerializedConfig))
            {
                return existingSerializedConfig;
            }           
            if (newSerializedConfig == "{}")
            {
                removeMyConfig = true;
            }
            SQLServersAvailabilityMonitor sqlServersAvailabilityMonitor = MonitorConfigSerializer.Deserialize<SQLServersAvailabilityMonitor>(newSerializedConfig, format);
            if (sqlServersAvailabilityMonitor.SqlServers != null)
            {
                sqlServersAvailabilityMonitor.SqlServers.RemoveAll(newlyConfiguredSqlServer => !newlyConfiguredSqlServer.IsMonitoringRequired && newlyConfiguredSqlServer.IsOrphaned);
            }
            return MonitorConfigSerializer.Serialize<SQLServersAvailabilityMonitor>(sqlServersAvailabilityMonitor);
        }

        /// <summary>
        /// Status check entry point: reloads the stored config, merges in the environment's current
        /// names, flags orphans, and probes through the private overload. It then adds one issue
        /// per orphaned server.
        /// </summary>
        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            issues = new List<Issue>();
            isAutoCorrected = false;

            if (string.IsNullOrEmpty(serializedConfig))
            {
                return MonitorStatus.NotConfigured;
            }
            SQLServersAvailabilityMonitor sqlServerMonitor = MonitorConfigSerializer.Deserialize<SQLServersAvailabilityMonitor>(serializedConfig);
            if (sqlServerMonitor.SqlServers == null)
            {
                sqlServerMonitor.SqlServers = new List<SqlServerEntity>();
            }

            List<string> sqlServerNames = DatabaseManager.GetSQLServerName(new Guid(environment.Id));
            // Unlike the config builder, this does not skip empty names; the name list is never
            // null (no stored list gives an empty one).
            foreach (string server in sqlServerNames)
            {
                if (!sqlServerMonitor.SqlServers.Any(sql => string.Equals(sql.ServerName, server)))
                {
                    sqlServerMonitor.SqlServers.Add(new SqlServerEntity
                    {
                        ServerName = server,
                        IsMonitoringRequired = false,
                        IsOrphaned = false,
                        Status = false
                    });
                }
            }

            sqlServerMonitor.SqlServers.ForEach(sql =>
            {
                // This is recomputed on every check, so a server that reappears in the environment
                // loses its orphan flag here.
                sql.IsOrphaned = !sqlServerNames.Contains(sql.ServerName);
                if (sql.IsOrphaned)
                {
                    sql.ErrorLevel = ("The Server " + sql.ServerName + " does Not Exist in the Environment");
                }
            });
            
            var status = SqlServerAvailability.GetMonitorStatus(out issues, out isAutoCorrected, sqlServerMonitor, proxySettings);

            if (sqlServerMonitor.SqlServers.Any(sql => sql.IsOrphaned))
            {
                foreach (var server in sqlServerMonitor.SqlServers.Where(sql => sql.IsOrphaned).ToList())
                {
                    // These Error issues are added after the status was computed, so on their own
                    // they do not make it Critical. Each orphan is listed, monitored or not, with
                    // its name as the artifact.
                    issues.Add(new Issue
                    { 
                        ArtifactName = server.ServerName,
                        IssueDescription = "The Server " + server.ServerName + " does Not Exist in the Environment",
                        IssueType = IssueType.Error
                    });
                }

                // Critical from the probe stays Critical; otherwise the presence of orphans turns Healthy or
                // NotConfigured into Warning.
                return status == MonitorStatus.Critical ? status : MonitorStatus.Warning;
            }

            return status;
        }      
    }
}
