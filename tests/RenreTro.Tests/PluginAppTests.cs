using System;
using System.Collections.Generic;
using Microsoft.BizTalk.ExplorerOM;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using Xunit;
using Rl = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using Spg = SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using Sp = SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The application plug-ins check an application's artifacts in the catalog (the ExplorerOM stand-in) as the monitor
    // calls them. With auto-correct on, the check first reads the attempt count from the product database (SQL Server,
    // absent here); that read throws, so the check stops before it changes the artifact. These tests run the check
    // without auto-correct: the mismatch is reported and the artifact is left as it was. The Orchestrations plug-in's
    // check runs through the monitor engine (MonitorJobTests).
    public class PluginAppTests
    {
        private static BizTalkEnvironmentSetting NewEnvironment()
        {
            return new BizTalkEnvironmentSetting { Id = Guid.NewGuid().ToString(), Name = "Group", MgmtDbName = "Mgmt" + Guid.NewGuid().ToString("N"), MgmtDbSqlInstanceName = "SQL01" };
        }

        // The catalog the plug-ins open: they build this connection string from the environment setting.
        private static Application AddApplication(BizTalkEnvironmentSetting environment, string name)
        {
            var application = new Application { Name = name };
            new BtsCatalogExplorer
            {
                ConnectionString = string.Format("Data Source={0};Database={1};Connection Timeout=7;INTEGRATED SECURITY=sspi", environment.MgmtDbSqlInstanceName, environment.MgmtDbName)
            }.Applications.Add(application);
            return application;
        }

        // Runs the check with auto-correct off: the mismatch is reported and the artifact is left as it is.
        private static void AssertMismatchReported<T>(IB360MonitorPlugin plugin, BizTalkEnvironmentSetting environment, string monitorName,
            Func<bool, T> config, Func<string> currentState, string expectedCurrentState)
        {
            List<Issue> issues;
            bool isAutoCorrected;
            var status = plugin.GetMonitorStatus(Guid.NewGuid(), environment, MonitorGroupType.Application, "Orders", monitorName,
                MonitorConfigSerializer.Serialize(config(false), PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            var issue = Assert.Single(issues);
            Assert.Equal(IssueType.Error, issue.IssueType);
            Assert.Contains("is not equal to expected State", issue.IssueDescription);
            Assert.False(isAutoCorrected);

            Assert.Equal(expectedCurrentState, currentState());
        }

        [Fact]
        public void ReceiveLocationNotInExpectedStateIsReported()
        {
            var environment = NewEnvironment();
            var receivePort = new ReceivePort { Name = "OrdersIn" };
            var receiveLocation = new ReceiveLocation { Name = "OrdersIn.File", Address = @"C:\in\*.xml", IsPrimary = true, Enable = false };
            receivePort.ReceiveLocations.Add(receiveLocation);
            AddApplication(environment, "Orders").ReceivePorts.Add(receivePort);

            AssertMismatchReported(new SELVETRO.Plugin.App.ReceiveLocations.ReceiveLocationsMonitor(), environment, "ReceiveLocations",
                autoCorrect => new Rl.MonitoringReceiveLocationCollection
                {
                    new Rl.MonitoringReceiveLocation { name = "OrdersIn.File", receivePortName = "OrdersIn", address = @"C:\in\*.xml", isPrimary = true,
                        expectedState = Rl.ExpectedMonitoringState.Enabled, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => receiveLocation.Enable.ToString(), "False");
        }

        [Fact]
        public void SendPortGroupNotInExpectedStateIsReported()
        {
            var environment = NewEnvironment();
            var group = new SendPortGroup { Name = "OrdersOut", Status = PortStatus.Stopped };
            AddApplication(environment, "Orders").SendPortGroups.Add(group);

            AssertMismatchReported(new SELVETRO.Plugin.App.SendPortGroups.SendPortGroupsMonitor(), environment, "SendPortGroups",
                autoCorrect => new Spg.MonitoringSendPortGroupCollection
                {
                    new Spg.MonitoringSendPortGroup { name = "OrdersOut", applicationName = "Orders", status = Spg.PortStatus.Stopped,
                        expectedState = Spg.ExpectedMonitoringState.Started, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => group.Status.ToString(), "Stopped");
        }

        [Fact]
        public void SendPortNotInExpectedStateIsReported()
        {
            var environment = NewEnvironment();
            var sendPort = new SendPort { Name = "OrdersOut.File", Status = PortStatus.Bound, PrimaryTransport = new TransportInfo { Address = @"C:\out\%MessageID%.xml" } };
            AddApplication(environment, "Orders").SendPorts.Add(sendPort);

            AssertMismatchReported(new SELVETRO.Plugin.App.SendPorts.SendPortsMonitor(), environment, "SendPorts",
                autoCorrect => new Sp.MonitoringSendPortCollection
                {
                    new Sp.MonitoringSendPort { name = "OrdersOut.File", applicationName = "Orders", status = Sp.PortStatus.Bound,
                        expectedState = Sp.ExpectedMonitoringState.Started, setToExpectedState = autoCorrect, maxAutoCorrectRetry = 5 }
                },
                () => sendPort.Status.ToString(), "Bound");
        }
    }
}
