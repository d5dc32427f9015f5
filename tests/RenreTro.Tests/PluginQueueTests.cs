using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Queues.IBMMQ;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using SELVETRO.Plugin.Queues.ServiceBus;
using SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects;
using Xunit;
using Zalvofen.RenreTro.Common.Database.Managers;
using static RenreTro.Tests.Product;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    // With MonitorJobTests, which also puts plug-ins in the engine's "plugins" folder.
    [Collection("Configured environments")]
    public class PluginQueueTests
    {
        // The IBM MQ check builds on 032's RenreTroAES; a queue manager that cannot be reached leaves the queue
        // orphaned and Critical with the client's reason.
        [Fact]
        public void IbmMqQueueThatCannotBeReachedIsCritical()
        {
            var queue = new MonitoringIBMMQueue { queueName = "ORDERS.IN", queueManagerName = "QM1", connectionName = "localhost(1414)", channelName = "SVRCONN" };

            new IBMMQHelper().ThresholdChecks(queue);

            Assert.True(queue.isOrphaned);
            Assert.Equal(MonitorStatus.Critical, queue.monitorStatus);
            Assert.Equal("Error: MQRC_Q_MGR_NOT_AVAILABLE", queue.monitorErrorDetails);
        }

        // Queues checked within the polling interval keep the status of their last run: a queue that warned is not hidden by
        // a healthy queue after it.
        [Fact]
        public void IbmMqQueueWarningIsNotHiddenByALaterHealthyQueue()
        {
            Sql("INSERT INTO selvetro_admin_PollingInterval ([EnvironmentId],[MonitoringModule],[PollingInterval]) VALUES (@p0,'IBMQueue',60)", PluginEnvironment.Id.ToUpper());
            Func<string, MonitorStatus, MonitoringIBMMQueue> lastRun = (name, status) => new MonitoringIBMMQueue
            {
                id = Guid.NewGuid(), queueName = name, queueManagerName = "QM1", canMonitor = true, monitorStatus = status, lastRunState = status, lastRunTime = DateTime.UtcNow, issue = new List<Issue>()
            };
            var config = MonitorConfigSerializer.Serialize(new MonitoringIBMMQueues { lastRun("ORDERS.IN", MonitorStatus.Warning), lastRun("ORDERS.OUT", MonitorStatus.Healthy) }, PluginDataFormat.Json);

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new IBMMQMonitor()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.Queues, "Queues", "IBMMQ", config,
                out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Warning, status);
        }

        // The Service Bus queue config arrives with the connection string encrypted for the client and is saved for the
        // server; the engine's PluginHandler finds the plug-in by its name in the "plugins" folder. The namespace cannot
        // be reached (Azure is a host), so the queue is reported as orphaned, and again on the run from the stored config.
        [Fact]
        public void ServiceBusQueueStatusComesThroughTheEngine()
        {
            Assembly engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");
            string plugins = Path.Combine(Path.GetDirectoryName(engine.Location), "plugins");
            Directory.CreateDirectory(plugins);
            string plugin = typeof(ServiceBusQueueMonitor).Assembly.Location;
            File.Copy(plugin, Path.Combine(plugins, Path.GetFileName(plugin)), true);

            var queues = new MonitoringServiceBusQueues
            {
                new MonitoringServiceBusQueue
                {
                    id = Guid.NewGuid(), name = "orders",
                    connectionString = RenreTroAESClient.Encrypt("Endpoint=sb://orders.servicebus.windows.net/;SharedAccessKeyName=Root;SharedAccessKey=a2V5"),
                    thresholdConditions = new ThresholdConditions
                    {
                        new ThresholdCondition { id = Guid.NewGuid(), metric = ThresholdMetric.ActiveCount, thresholdOperator = ThresholdOperator.IsGreaterThan,
                            expectedValue = "10", IssueType = IssueType.Error, additionalCondition = new AdditionalThresholdConditions() }
                    }
                }
            };
            bool removeMyConfig;
            string saved = new ServiceBusQueueMonitor().ManageSerializedMonitorConfig(PluginEnvironment, null, MonitorConfigSerializer.Serialize(queues, PluginDataFormat.Json),
                MonitorGroupType.Queues, "Queues", "AzureServiceBusQueue", PluginDataFormat.Json, out removeMyConfig, new List<string>());

            var environment = new BE.BizTalkEnvironmentSetting { id = PluginEnvironment.Id, name = "Test", mgmtDbName = "BizTalkMgmtDb", mgmtDbSqlInstanceName = "SQL01" };
            object handler = Activator.CreateInstance(engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Common.PluginHandler"), true);
            Guid alarm = Guid.NewGuid();
            foreach (string config in new[] { saved, null })
            {
                var arguments = new object[] { alarm, environment, MonitorGroupType.Queues, "Queues", "AzureServiceBusQueue",
                    config ?? MonitoringDb.GetAlertMonitorSerializedConfig(environment.id, alarm.ToString(), "Queues", "Queues", "AzureServiceBusQueue"), null, null, null };
                Assert.Equal(MonitorStatus.Unknown, (MonitorStatus)Call(handler, "GetMonitorStatus", arguments));
                Issue issue = Assert.Single((List<Issue>)arguments[6]);
                Assert.Equal(IssueType.Warning, issue.IssueType);
                Assert.Equal("orders", issue.ArtifactName);
                Assert.Contains("sb://orders.servicebus.windows.net/ cannot be reached", issue.IssueDescription);
            }
        }
    }
}
