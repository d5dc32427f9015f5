/*
 * Exercises the server-level plug-ins in two ways: through the public save and check calls on
 * IB360MonitorPlugin, and through private static GetMonitorStatus overloads reached by reflection
 * with a hand-built config. Save tests serialize a config, pass it to
 * ManageSerializedMonitorConfig, then deserialize the result to see which entries survived. Check
 * tests run against live targets: the loopback address for ping and telnet, and the local
 * instance's master and msdb databases for sizes and SQL Agent jobs. A freshly closed local port
 * stands for an unreachable instance. The health monitor tests first seed profile and schedule
 * rows in the product database through the Sql helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseSize;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.Env.MessageBoxViewer;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects;
using SELVETRO.PluginSqlServerAvailability;
using Xunit;
using static RenreTro.Tests.Product;
using BizTalkAlertType = SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects.AlertType;
using BizTalkProtocolType = SELVETRO.Plugin.BizTalkServerAvailability.Common.EntityObjects.AvailabilityCheckProtocolType;
using SqlAlertType = SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects.AlertType;
using SqlProtocolType = SELVETRO.Plugin.SqlServerAvailability.Common.EntityObjects.AvailabilityCheckProtocolType;

namespace RenreTro.Tests
{
    // The server plug-ins' config saves, and their checks: on the hosts' databases of the SQL Server stand-in (msdb, the
    // integration server's databases), reached by the instance and database names they are given, and on a database that
    // cannot be reached.
    public class PluginServerTests
    {
        // Saving keeps a server that is gone from the environment while it is still monitored, and drops it once it is not.
        [Fact]
        public void BizTalkServerAvailabilitySaveDropsUnmonitoredOrphans()
        {
            // BTS01 is present and monitored, BTS02 is orphaned but still monitored, and BTS03 is
            // orphaned and not monitored. The save is expected to keep the first two and drop only
            // the third.
            IB360MonitorPlugin plugin = new SELVETRO.Plugin.BizTalkServerAvailability.BizTalkServerAvailability();
            var config = new BizTalkServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = BizTalkProtocolType.Telnet,
                AlertType = BizTalkAlertType.AnyServer,
                BizTalkServers = new List<BizTalkServerEntity>
                {
                    new BizTalkServerEntity { ServerName = "BTS01", IsMonitoringRequired = true },
                    new BizTalkServerEntity { ServerName = "BTS02", IsMonitoringRequired = true, IsOrphaned = true },
                    new BizTalkServerEntity { ServerName = "BTS03", IsOrphaned = true }
                }
            };

            bool removeMyConfig;
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                MonitorGroupType.BizTalkEnvironment, "Test", "BizTalkServerAvailability", PluginDataFormat.Json, out removeMyConfig, new List<string>());

            // The save must not ask for the alarm's config to be removed, even though one entry is
            // dropped.
            Assert.False(removeMyConfig);
            var read = MonitorConfigSerializer.Deserialize<BizTalkServersAvailabilityMonitor>(saved);
            // Order is checked too: the surviving servers keep their original order, and the
            // protocol setting passes through the save unchanged.
            Assert.Equal(new[] { "BTS01", "BTS02" }, read.BizTalkServers.Select(s => s.ServerName));
            Assert.Equal(BizTalkProtocolType.Telnet, read.AvailabilityCheckProtocolType);
        }

        // A saved config that holds no server list gets the group's servers (from its management database), unmonitored.
        [Fact]
        public void BizTalkServerAvailabilityAddsTheGroupsServersToAConfigWithoutAList()
        {
            IB360MonitorPlugin plugin = new SELVETRO.Plugin.BizTalkServerAvailability.BizTalkServerAvailability();
            var environment = new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting { Id = Guid.NewGuid().ToString(), Name = "Test", MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "localhost" };
            // BizTalkServers is left null, which is the case the plug-in fills from the group's
            // management database.
            var config = new BizTalkServersAvailabilityMonitor { AvailabilityCheckProtocolType = BizTalkProtocolType.Telnet, AlertType = BizTalkAlertType.AnyServer };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), environment, MonitorGroupType.BizTalkEnvironment, "Test", "BizTalkServerAvailability",
                MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json), out issues, out isAutoCorrected, null);

            // Unknown with no issues: the servers added from the group are unmonitored, so nothing
            // is probed and nothing is reported.
            Assert.Equal(MonitorStatus.Unknown, status);
            Assert.Empty(issues);
        }

        [Fact]
        public void SqlServerAvailabilitySaveDropsUnmonitoredOrphans()
        {
            IB360MonitorPlugin plugin = new SqlServerAvailability();
            // SQL01 is orphaned but monitored, and SQL02 is orphaned and unmonitored. Only SQL01
            // should survive the save.
            var config = new SQLServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = SqlProtocolType.Telnet,
                AlertType = SqlAlertType.AllServersareDown,
                SqlServers = new List<SqlServerEntity>
                {
                    new SqlServerEntity { ServerName = "SQL01", IsMonitoringRequired = true, IsOrphaned = true },
                    new SqlServerEntity { ServerName = "SQL02", IsOrphaned = true }
                }
            };

            bool removeMyConfig;
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                MonitorGroupType.BizTalkEnvironment, "Test", "SqlServerAvailability", PluginDataFormat.Json, out removeMyConfig, new List<string>());

            var read = MonitorConfigSerializer.Deserialize<SQLServersAvailabilityMonitor>(saved);
            Assert.Equal("SQL01", Assert.Single(read.SqlServers).ServerName);
            // The alert type must come back unchanged after the server list is filtered.
            Assert.Equal(SqlAlertType.AllServersareDown, read.AlertType);
        }

        // A new environment stores no SQL server list: a monitored server of the saved config is not in it, so it is orphaned
        // (a warning), and is not probed.
        [Fact]
        public void SqlServerAvailabilityReportsAServerTheNewEnvironmentLacks()
        {
            IB360MonitorPlugin plugin = new SqlServerAvailability();
            var config = new SQLServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = SqlProtocolType.Telnet, AlertType = SqlAlertType.AnyServer,
                SqlServers = new List<SqlServerEntity> { new SqlServerEntity { ServerName = "SQL01", IsMonitoringRequired = true } }
            };
            bool removeMyConfig, isAutoCorrected;
            // The save compares the config with the environment's stored server list. With no list
            // stored, SQL01 is not found, and the saved config carries it as orphaned into the
            // check below.
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(config, PluginDataFormat.Json),
                MonitorGroupType.BizTalkEnvironment, "Test", "SqlServerAvailability", PluginDataFormat.Json, out removeMyConfig, new List<string>());

            List<Issue> issues;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.BizTalkEnvironment, "Test", "SqlServerAvailability", saved,
                out issues, out isAutoCorrected, null);

            // Warning rather than Critical: an orphaned server is reported as missing, not probed
            // as down, and the exact text is asserted.
            Assert.Equal(MonitorStatus.Warning, status);
            Assert.Equal("The Server SQL01 does Not Exist in the Environment", Assert.Single(issues).IssueDescription);
        }

        // A new environment stores no SQL server list: a config without a server list (a new monitor, or one the user cleared)
        // is built and checked as one with no servers, not monitored.
        [Fact]
        public void SqlServerAvailabilityConfigWithoutAServerListIsNotConfigured()
        {
            IB360MonitorPlugin plugin = new SqlServerAvailability();
            MonitorStatus status;
            // Building a config with no existing one (null) yields NotConfigured and an empty
            // server list, not a null one.
            var built = plugin.GetSerializedMonitorConfig(PluginEnvironment, null, MonitorGroupType.BizTalkEnvironment, "Test", "SqlServerAvailability",
                out status, PluginDataFormat.Json, null);
            Assert.Equal(MonitorStatus.NotConfigured, status);
            Assert.Empty(MonitorConfigSerializer.Deserialize<SQLServersAvailabilityMonitor>(built).SqlServers);

            List<Issue> issues;
            bool isAutoCorrected;
            // A config serialized with only AlertType set leaves SqlServers null. The check treats
            // it like an empty list: NotConfigured with no issues.
            status = plugin.GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.BizTalkEnvironment, "Test", "SqlServerAvailability",
                MonitorConfigSerializer.Serialize(new SQLServersAvailabilityMonitor { AlertType = SqlAlertType.AnyServer }, PluginDataFormat.Json),
                out issues, out isAutoCorrected, null);
            Assert.Equal(MonitorStatus.NotConfigured, status);
            Assert.Empty(issues);
        }

        // Of two monitored servers, one answers a ping and one does not: only the one that is down is reported, not the one
        // that answers with the message of an earlier failed probe still in the config.
        [Fact]
        public void SqlServerAvailabilityReportsOnlyTheServerThatIsDown()
        {
            // With AnyServer, one down server is enough for Critical. The loopback entry carries a
            // stale ErrorLevel, and the single issue asserted below shows that a successful ping
            // does not keep that old message. nohost.invalid can never answer, since the .invalid
            // top-level domain is reserved and never resolves.
            var config = new SQLServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = SqlProtocolType.Ping, AlertType = SqlAlertType.AnyServer,
                SqlServers = new List<SqlServerEntity>
                {
                    new SqlServerEntity { ServerName = "127.0.0.1", IsMonitoringRequired = true, ErrorLevel = "Could not able connect the server 127.0.0.1.Ping Status :TimedOut" },
                    new SqlServerEntity { ServerName = "nohost.invalid", IsMonitoringRequired = true }
                }
            };
            // Arguments for the private static GetMonitorStatus overload. Slot 2 holds the config,
            // and slot 0 is an out slot that reflection fills with the issue list, read back
            // below. The other slots stay null.
            var arguments = new object[] { null, null, config, null };

            Assert.Equal(MonitorStatus.Critical, (MonitorStatus)Call(typeof(SqlServerAvailability), "GetMonitorStatus", arguments));
            // Exactly one issue, and it names the unresolvable host, so the healthy loopback
            // server raised none.
            Assert.Contains("nohost.invalid", Assert.Single((List<Issue>)arguments[0]).IssueDescription);
        }

        // The telnet check probes the SQL Server port, where the SQL Server stand-in listens on 127.0.0.1.
        [Fact]
        public void SqlServerAvailabilityTelnetCheckReachesTheSqlServerPort()
        {
            var config = new SQLServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = SqlProtocolType.Telnet, AlertType = SqlAlertType.AnyServer,
                SqlServers = new List<SqlServerEntity> { new SqlServerEntity { ServerName = "127.0.0.1", IsMonitoringRequired = true } }
            };
            // The same reflective call as above, but with one reachable server, so the result must
            // be Healthy.
            var arguments = new object[] { null, null, config, null };

            Assert.Equal(MonitorStatus.Healthy, (MonitorStatus)Call(typeof(SqlServerAvailability), "GetMonitorStatus", arguments));
        }

        // The same for the integration server's servers.
        [Fact]
        public void BizTalkServerAvailabilityReportsOnlyTheServerThatIsDown()
        {
            // The integration server plug-in's private overload takes the same argument layout:
            // the config goes in slot 2 and the issues come back in slot 0. Here neither entry
            // carries an old ErrorLevel.
            var config = new BizTalkServersAvailabilityMonitor
            {
                AvailabilityCheckProtocolType = BizTalkProtocolType.Ping, AlertType = BizTalkAlertType.AnyServer,
                BizTalkServers = new List<BizTalkServerEntity>
                {
                    new BizTalkServerEntity { ServerName = "127.0.0.1", IsMonitoringRequired = true },
                    new BizTalkServerEntity { ServerName = "nohost.invalid", IsMonitoringRequired = true }
                }
            };
            var arguments = new object[] { null, null, config, null };

            Assert.Equal(MonitorStatus.Critical, (MonitorStatus)Call(typeof(SELVETRO.Plugin.BizTalkServerAvailability.BizTalkServerAvailability), "GetMonitorStatus", arguments));
            Assert.Contains("nohost.invalid", Assert.Single((List<Issue>)arguments[0]).IssueDescription);
        }

        // The data file of a database on the instance has a size: more than 0 KB is reported, more than 1 GB is not.
        [Fact]
        public void DatabaseSizeReportsTheSizeOfADatabase()
        {
            // Builds a "DataFileSize greater than" condition. KB conditions use 0 and every other
            // suffix uses 1, so on master the 0 KB condition (Error) fires and the 1 GB condition
            // (Warning) does not.
            Func<IssueType, DatabaseSizeSuffix, DatabaseSizeThresholdCondition> over = (type, suffix) => new DatabaseSizeThresholdCondition
            {
                id = Guid.NewGuid(), IssueType = type, metric = DatabaseSizeThresholdMetric.DataFileSize, thresholdOperator = DatabaseSizeThresholdOperator.IsGreaterThan,
                expectedValue = suffix == DatabaseSizeSuffix.KB ? "0" : "1", sizeSuffix = suffix, additionalCondition = new DatabaseSizeAdditionalThresholdConditions()
            };
            var config = new MonitoringDatabaseSizes
            {
                new MonitoringDatabaseSize
                {
                    id = Guid.NewGuid(), sqlInstanceName = "localhost", databaseName = "master",
                    thresholdConditions = new DatabaseSizeThresholdConditions { over(IssueType.Error, DatabaseSizeSuffix.KB), over(IssueType.Warning, DatabaseSizeSuffix.GB) }
                }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new DatabaseSizeMonitoring()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.SqlServerInstance, "localhost",
                "Database Size", MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            // Critical follows from the Error issue, and Single proves the GB Warning condition
            // raised nothing.
            Assert.Equal(MonitorStatus.Critical, status);
            var issue = Assert.Single(issues);
            Assert.Equal(IssueType.Error, issue.IssueType);
            Assert.StartsWith("master - Data File Size(", issue.IssueDescription);
            // Splitting on '(' and space turns "master - Data File Size(" into tokens 0 to 4
            // (master, -, Data, File, Size). Token 5 is therefore the text right after the
            // parenthesis, up to the next space, parsed as the measured size.
            Assert.True(double.Parse(issue.IssueDescription.Split('(', ' ')[5]) > 0);
        }

        // A breached Error threshold makes its database Critical after a breached Warning one, and a Critical database makes
        // the monitor Critical after a Warning database.
        [Fact]
        public void DatabaseSizeBreachedErrorThresholdOutweighsAnEarlierWarning()
        {
            // Every condition here fires on any non-empty database: size greater than 0 KB.
            Func<IssueType, DatabaseSizeThresholdCondition> overZero = type => new DatabaseSizeThresholdCondition
            {
                id = Guid.NewGuid(), IssueType = type, metric = DatabaseSizeThresholdMetric.DataFileSize, thresholdOperator = DatabaseSizeThresholdOperator.IsGreaterThan,
                expectedValue = "0", sizeSuffix = DatabaseSizeSuffix.KB, additionalCondition = new DatabaseSizeAdditionalThresholdConditions()
            };
            var config = new MonitoringDatabaseSizes
            {
                new MonitoringDatabaseSize
                {
                    // msdb raises only a Warning, and master raises a Warning then an Error,
                    // listed in that order. master must come out Critical although its Warning
                    // comes first. The monitor must come out Critical although the Warning
                    // database comes first.
                    id = Guid.NewGuid(), sqlInstanceName = "localhost", databaseName = "msdb", thresholdConditions = new DatabaseSizeThresholdConditions { overZero(IssueType.Warning) }
                },
                new MonitoringDatabaseSize
                {
                    id = Guid.NewGuid(), sqlInstanceName = "localhost", databaseName = "master",
                    thresholdConditions = new DatabaseSizeThresholdConditions { overZero(IssueType.Warning), overZero(IssueType.Error) }
                }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new DatabaseSizeMonitoring()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.SqlServerInstance, "localhost",
                "Database Size", MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
        }

        // A data file size in bytes is 1024 times its size in KB (the query counts 8 KB pages).
        [Fact]
        public void DatabaseSizeInBytesIs1024TimesTheSizeInKB()
        {
            // Two Error conditions over 0 on the same data file, one measured in bytes and one in
            // KB. Both fire, so each issue carries the size in its own unit.
            Func<DatabaseSizeSuffix, DatabaseSizeThresholdCondition> overZero = suffix => new DatabaseSizeThresholdCondition
            {
                id = Guid.NewGuid(), IssueType = IssueType.Error, metric = DatabaseSizeThresholdMetric.DataFileSize, thresholdOperator = DatabaseSizeThresholdOperator.IsGreaterThan,
                expectedValue = "0", sizeSuffix = suffix, additionalCondition = new DatabaseSizeAdditionalThresholdConditions()
            };
            var config = new MonitoringDatabaseSizes
            {
                new MonitoringDatabaseSize
                {
                    id = Guid.NewGuid(), sqlInstanceName = "localhost", databaseName = "master",
                    thresholdConditions = new DatabaseSizeThresholdConditions { overZero(DatabaseSizeSuffix.bytes), overZero(DatabaseSizeSuffix.KB) }
                }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            ((IB360MonitorPlugin)new DatabaseSizeMonitoring()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.SqlServerInstance, "localhost",
                "Database Size", MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            // Token 5 of each description is the size, as in
            // DatabaseSizeReportsTheSizeOfADatabase.
            var sizes = issues.Select(issue => double.Parse(issue.IssueDescription.Split('(', ' ')[5])).ToList();
            Assert.Equal(2, sizes.Count);
            // sizes[0] comes from the bytes condition and sizes[1] from the KB one, so this relies
            // on issues following the order of the conditions. Example: a 4096 KB file must read
            // 4194304 bytes.
            Assert.Equal(sizes[1] * 1024, sizes[0]);
        }

        // A configured database on an instance that does not answer (a port on 127.0.0.1 the test opened and closed again)
        // is marked orphaned and raises an error issue.
        [Fact]
        public void DatabaseSizeReportsUnreachableDatabase()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            IB360MonitorPlugin plugin = new DatabaseSizeMonitoring();
            var config = new MonitoringDatabaseSizes
            {
                new MonitoringDatabaseSize
                {
                    // The instance name uses the SQL Server client form "host,port" for a TCP
                    // port, pointing at the closed port.
                    id = Guid.NewGuid(),
                    sqlInstanceName = "127.0.0.1," + port,
                    databaseName = "BizTalkMsgBoxDb",
                    thresholdConditions = new DatabaseSizeThresholdConditions
                    {
                        new DatabaseSizeThresholdCondition
                        {
                            id = Guid.NewGuid(), metric = DatabaseSizeThresholdMetric.DataFileSize, thresholdOperator = DatabaseSizeThresholdOperator.IsGreaterThan,
                            expectedValue = "10", sizeSuffix = DatabaseSizeSuffix.GB, additionalCondition = new DatabaseSizeAdditionalThresholdConditions()
                        }
                    }
                }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.SqlServerInstance, "127.0.0.1," + port, "Database Size",
                MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            // Contains rather than Single: other issues may accompany the Error issue for the
            // unreachable database.
            Assert.Contains(issues, issue => issue.ArtifactName == "BizTalkMsgBoxDb" && issue.IssueType == IssueType.Error);
            Assert.False(isAutoCorrected);
        }

        // A disabled job whose last run failed, expected enabled and succeeded with auto-correct on: both are reported,
        // and the job is enabled on the instance (sp_update_job).
        [Fact]
        public void SqlJobsReportsAJobsStateAndEnablesIt()
        {
            // The "N" form of the job Id (32 hex digits, no hyphens) makes the job name unique per
            // run, so rows left in msdb by earlier runs do not match.
            Guid job = Guid.NewGuid();
            string name = "Job" + job.ToString("N");
            // Seeds msdb with a disabled job (enabled = 0) and two job-outcome history rows
            // (step_id 0). The earlier row succeeded (run_status 1) and the later row failed
            // (run_status 0), so the check reads the last run as Failed.
            SqlOn("msdb", @"INSERT INTO sysjobs (job_id, name, enabled, description, owner) VALUES (@p0, @p1, 0, 'Nightly load', 'sa');
                            INSERT INTO sysjobhistory (job_id, step_id, run_status, run_date, run_time) VALUES (@p0, 0, 1, 20240101, 10000), (@p0, 0, 0, 20240102, 10000)",
                job, name);
            var config = MonitorConfigSerializer.Serialize(new MonitoringSqlJobs
            {
                new MonitoringSqlJob
                {
                    // The config expects the job Enabled with a Succeeded last run and allows
                    // auto-correct, so both the state and the outcome differ from what msdb holds.
                    name = name, owner = "sa", description = "Nightly load", enabled = true, lastRunOutcome = SqlJobLastRunOutcome.Succeeded,
                    expectedState = ExpectedSqlJobState.Enabled, expectedOutcome = ExpectedSqlJobLastRunOutcome.Succeeded, setToExpectedState = true, maxAutoCorrectRetry = 5
                }
            }, PluginDataFormat.Json);

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new NTServicesMonitor()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.SqlServerInstance, "localhost", "SqlJobs",
                config, out issues, out isAutoCorrected, null);

            // Critical, with one issue for the disabled state and one for the failed outcome, both
            // under the job's name.
            Assert.Equal(MonitorStatus.Critical, status);
            Assert.Contains(issues, i => i.ArtifactName == name && i.IssueDescription.Contains("Current State (Disabled)"));
            Assert.Contains(issues, i => i.ArtifactName == name && i.IssueDescription.Contains("outcome for SQL job (Failed)"));
            Assert.True(isAutoCorrected);
            // Reads the job back from msdb: auto-correct has set enabled to 1, and isAutoCorrected
            // above confirms that the plug-in reports it.
            Assert.Equal(1, Convert.ToInt32(SqlOn("msdb", "SELECT enabled FROM sysjobs WHERE job_id = @p0", job)));
        }

        // Saving auto-correct for a job that another alarm already auto-corrects is refused; otherwise a retry limit of 0 becomes 5.
        [Fact]
        public void SqlJobsSaveRefusesAutoCorrectInTwoAlarms()
        {
            // Builds the same Backup job config with auto-correct on or off. maxAutoCorrectRetry
            // is left unset, so it serializes as 0.
            Func<bool, string> jobs = autoCorrect => MonitorConfigSerializer.Serialize(new MonitoringSqlJobs
            {
                new MonitoringSqlJob
                {
                    name = "Backup", owner = "sa", description = "Nightly backup", enabled = false, lastRunOutcome = SqlJobLastRunOutcome.Succeeded,
                    expectedState = ExpectedSqlJobState.Enabled, expectedOutcome = ExpectedSqlJobLastRunOutcome.Ignore, setToExpectedState = autoCorrect
                }
            }, PluginDataFormat.Json);
            IB360MonitorPlugin plugin = new NTServicesMonitor();
            bool removeMyConfig;

            // The other alarm's copy has auto-correct off, so there is no clash. The save succeeds
            // and raises the unset retry limit from 0 to 5.
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, jobs(true), MonitorGroupType.SqlServerInstance, "SQL01", "SqlJobs",
                PluginDataFormat.Json, out removeMyConfig, new List<string> { jobs(false) });
            Assert.Equal(5, Assert.Single(MonitorConfigSerializer.Deserialize<MonitoringSqlJobs>(saved, PluginDataFormat.Json)).maxAutoCorrectRetry);
            Assert.False(removeMyConfig);

            // Both alarms now auto-correct the same job, so the save throws. The thrown type must
            // be exactly Exception for Assert.Throws to pass.
            Assert.Throws<Exception>(() => plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, jobs(true), MonitorGroupType.SqlServerInstance, "SQL01", "SqlJobs",
                PluginDataFormat.Json, out removeMyConfig, new List<string> { jobs(true) }));
        }

        // The health monitor's profile limits arrive in the caller's format and are stored as XML, which its checks read.
        [Fact]
        public void BizTalkHealthMonitorStoresProfilesAsXml()
        {
            IB360MonitorPlugin plugin = new MessageBoxViewerMonitor();
            var profiles = new MonitoringBHMProfileCollection
            {
                new MonitoringMessageBoxViewerReport { profileId = Guid.NewGuid().ToString(), profileName = "Daily", maxCriticalErrors = 2, maxNonCriticalErrors = 5 }
            };

            bool removeMyConfig;
            // Passes null for the other alarms' configs, where the other save tests pass a list,
            // and the save still completes.
            var saved = plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(profiles, PluginDataFormat.Json),
                MonitorGroupType.BizTalkEnvironment, "Test", "BizTalkHealthMonitor", PluginDataFormat.Json, out removeMyConfig, null);

            Assert.False(removeMyConfig);
            // The input was JSON but GetDataFormat reports XML, so the plug-in re-serializes the
            // profiles rather than storing the text it was given. The values below check that
            // nothing was lost.
            Assert.Equal(PluginDataFormat.Xml, MonitorConfigSerializer.GetDataFormat(saved));
            var profile = Assert.Single(MonitorConfigSerializer.Deserialize<MonitoringBHMProfileCollection>(saved, PluginDataFormat.Xml));
            Assert.Equal("Daily", profile.profileName);
            Assert.Equal(2, profile.maxCriticalErrors);
            Assert.Equal(5, profile.maxNonCriticalErrors);
        }

        // A profile that is gone (orphaned, Warning) is still reported when a healthy profile, scheduled and never run, follows it.
        [Fact]
        public void BizTalkHealthMonitorOrphanedProfileIsNotHiddenByALaterHealthyOne()
        {
            // Points the tool directory global property at the test's base directory before the
            // check reads it.
            SetGlobalProperty("BHM_TOOL_DIRECTORY", AppDomain.CurrentDomain.BaseDirectory);
            // A new environment Id keeps this test's profile and schedule rows apart from other
            // tests' rows.
            Guid environment = AddEnvironment(), profile = Guid.NewGuid();
            // Stores only the Daily profile for the new environment.
            Sql("INSERT INTO selvetro_bhm_Profiles ([Id],[EnvironmentId],[ProfileFileName],[ProfileName],[ProfileConfig]) VALUES (@p0,@p1,'Daily.xml','Daily','<Profile/>')", profile, environment);
            // Schedules Daily, given as a JSON array of profile Ids, with empty days and times and
            // RunNow 0, so it is scheduled but has never run.
            Sql("INSERT INTO selvetro_bhm_Schedule ([Id],[EnvironmentId],[SelectedProfiles],[DaysOfWeek],[TimesOfDay],[RunNow]) VALUES (@p0,@p1,@p2,'','',0)",
                Guid.NewGuid(), environment, "[\"" + profile + "\"]");
            // Reads back the environment's stored name, so the setting handed to the plug-in
            // matches the environment row.
            var setting = new BizTalkEnvironmentSetting
            {
                Id = environment.ToString(), Name = (string)Sql("SELECT Name FROM selvetro_admin_BizTalkEnvironment WHERE EnvironmentId=@p0", environment),
                MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "localhost"
            };
            // Weekly comes first and has a random Id with no stored profile, so it is orphaned.
            // Daily follows and is healthy.
            var profiles = new MonitoringBHMProfileCollection
            {
                new MonitoringMessageBoxViewerReport { profileId = Guid.NewGuid().ToString(), profileName = "Weekly", maxCriticalErrors = 2, maxNonCriticalErrors = 5 },
                new MonitoringMessageBoxViewerReport { profileId = profile.ToString(), profileName = "Daily", maxCriticalErrors = 2, maxNonCriticalErrors = 5 }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new MessageBoxViewerMonitor()).GetMonitorStatus(Guid.NewGuid(), setting, MonitorGroupType.BizTalkEnvironment, "Test", "BizTalkHealthMonitor",
                MonitorConfigSerializer.Serialize(profiles, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            // Warning with one issue for Weekly: the later healthy Daily neither resets the status
            // nor adds an issue.
            Assert.Equal(MonitorStatus.Warning, status);
            Assert.StartsWith("Weekly: The profile is not accessible.", Assert.Single(issues).IssueDescription);
        }
    }
}
