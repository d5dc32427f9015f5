using System;
using System.Collections.Generic;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using Xunit;
using static RenreTro.Tests.Product;
using Rl = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using Spg = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using Sp = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The application plug-ins check an application's artifacts in the catalog (the ExplorerOM stand-in, which reads the
    // management database) as the monitor calls them. These tests run the check without auto-correct: the mismatch is
    // reported and the artifact is left as it was. The Orchestrations plug-in's check runs through the monitor engine
    // (MonitorJobTests).
    public class PluginAppTests
    {
        // The environment the plug-ins are handed: they build the catalog's connection string from it.
        private static readonly BizTalkEnvironmentSetting Environment = new BizTalkEnvironmentSetting
        {
            Id = Guid.NewGuid().ToString(), Name = "Group", MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "localhost"
        };

        // Runs the check of the application's artifacts with auto-correct off: the mismatch is reported and the artifact
        // is left as it is in the management database.
        private static void AssertMismatchReported<T>(IB360MonitorPlugin plugin, string application, string monitorName,
            Func<bool, T> config, Func<string> currentState, string expectedCurrentState)
        {
            List<Issue> issues;
            bool isAutoCorrected;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), Environment, MonitorGroupType.Application, application, monitorName,
                MonitorConfigSerializer.Serialize(config(false), PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            var issue = Assert.Single(issues);
            Assert.Equal(IssueType.Error, issue.IssueType);
            Assert.Contains("is not equal to expected State", issue.IssueDescription);
            Assert.False(isAutoCorrected);

            Assert.Equal(expectedCurrentState, currentState());
        }

        // Runs the check of an application whose artifacts are all left to Ignore but have process monitoring set: global
        // tracking is off in the management database, so the process monitoring check reports that it cannot count.
        private static void AssertProcessMonitoringChecked<T>(IB360MonitorPlugin plugin, string application, string monitorName, T config)
        {
            List<Issue> issues;
            bool isAutoCorrected;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), Environment, MonitorGroupType.Application, application, monitorName,
                MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            Assert.StartsWith("Global Tracking is disabled", Assert.Single(issues).IssueDescription);
        }

        // Runs the plug-in's process monitoring check of one artifact against the tracking database that the management
        // database names (no message is tracked there): its hourly window is short, so one issue is raised.
        private static void AssertHourlyShortfallReported<T>(IB360MonitorPlugin plugin, T artifact)
        {
            object trackingDatabase = Call(plugin.GetType().Assembly.GetType(plugin.GetType().Namespace + ".Helper"), "GetTrackingDatabaseDetails", Environment);
            var issues = (IEnumerable<Issue>)Call(plugin.GetType(), "ProcessMonitorCheck", trackingDatabase, artifact);

            Assert.Contains("every hour", Assert.Single(issues).IssueDescription);
        }

        // A business day from 0 to 24 is checked every hour, whatever the hour of the run.
        [Fact]
        public void HourlyProcessMonitoringOfABusinessDayEndingAt24ReportsAShortfall()
        {
            const string everyDay = "SUN,MON,TUE,WED,THU,FRI,SAT";
            AssertHourlyShortfallReported(new SELVETRO.Plugin.App.ReceiveLocations.ReceiveLocationsMonitor(),
                new Rl.MonitoringReceiveLocation { name = "Orders.File", receivePortName = "Orders", address = @"C:\in\*.xml",
                    processMonitorConfigCollection = new Rl.ProcessMonitorConfigCollection { new Rl.ProcessMonitorConfig { name = "Orders", csvMonitoringDays = everyDay,
                        monitoringType = Rl.ProcessMonitoringType.Hourly, businessDayStart = 0, businessDayEnd = 24, minimumInstCount = 1 } } });
            AssertHourlyShortfallReported(new SELVETRO.Plugin.App.SendPorts.SendPortsMonitor(),
                new Sp.MonitoringSendPort { name = "Orders", isDynamic = true,
                    processMonitorConfigCollection = new Sp.ProcessMonitorConfigCollection { new Sp.ProcessMonitorConfig { name = "Orders", csvMonitoringDays = everyDay,
                        monitoringType = Sp.ProcessMonitoringType.Hourly, businessDayStart = 0, businessDayEnd = 24, minimumInstCount = 1 } } });
        }

        [Fact]
        public void ReceiveLocationNotInExpectedStateIsReported()
        {
            string application = DeployApplication();

            AssertMismatchReported(new SELVETRO.Plugin.App.ReceiveLocations.ReceiveLocationsMonitor(), application, "ReceiveLocations",
                autoCorrect => new Rl.MonitoringReceiveLocationCollection
                {
                    new Rl.MonitoringReceiveLocation { name = application + "In.File", receivePortName = application + "In", address = @"C:\in\*.xml", isPrimary = true,
                        expectedState = Rl.ExpectedMonitoringState.Enabled, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => Catalog().ReceivePorts[application + "In"].ReceiveLocations[application + "In.File"].Enable.ToString(), "False");
        }

        [Fact]
        public void SendPortGroupNotInExpectedStateIsReported()
        {
            string application = DeployApplication();

            AssertMismatchReported(new SELVETRO.Plugin.App.SendPortGroups.SendPortGroupsMonitor(), application, "SendPortGroups",
                autoCorrect => new Spg.MonitoringSendPortGroupCollection
                {
                    new Spg.MonitoringSendPortGroup { name = application + "Group", applicationName = application, status = Spg.PortStatus.Bound,
                        expectedState = Spg.ExpectedMonitoringState.Started, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => Catalog().SendPortGroups[application + "Group"].Status.ToString(), "Bound");
        }

        [Fact]
        public void SendPortNotInExpectedStateIsReported()
        {
            string application = DeployApplication();

            AssertMismatchReported(new SELVETRO.Plugin.App.SendPorts.SendPortsMonitor(), application, "SendPorts",
                autoCorrect => new Sp.MonitoringSendPortCollection
                {
                    new Sp.MonitoringSendPort { name = application + "Out", applicationName = application, status = Sp.PortStatus.Bound,
                        expectedState = Sp.ExpectedMonitoringState.Started, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => Catalog().SendPorts[application + "Out"].Status.ToString(), "Bound");
        }

        [Fact]
        public void ProcessMonitoringOfIgnoredReceiveLocationsAndSendPortsIsChecked()
        {
            string application = DeployApplication();

            AssertProcessMonitoringChecked(new SELVETRO.Plugin.App.ReceiveLocations.ReceiveLocationsMonitor(), application, "ReceiveLocations",
                new Rl.MonitoringReceiveLocationCollection
                {
                    new Rl.MonitoringReceiveLocation { name = application + "In.File", receivePortName = application + "In", address = @"C:\in\*.xml", isPrimary = true,
                        expectedState = Rl.ExpectedMonitoringState.Ignore,
                        processMonitorConfigCollection = new Rl.ProcessMonitorConfigCollection { new Rl.ProcessMonitorConfig { name = "Orders", csvMonitoringDays = "MON" } } }
                });
            AssertProcessMonitoringChecked(new SELVETRO.Plugin.App.SendPorts.SendPortsMonitor(), application, "SendPorts",
                new Sp.MonitoringSendPortCollection
                {
                    new Sp.MonitoringSendPort { name = application + "Out", applicationName = application, status = Sp.PortStatus.Bound,
                        expectedState = Sp.ExpectedMonitoringState.Ignore,
                        processMonitorConfigCollection = new Sp.ProcessMonitorConfigCollection { new Sp.ProcessMonitorConfig { name = "Orders", csvMonitoringDays = "MON" } } }
                });
        }
    }
}
