/*
 * Drives the environment-level plug-ins through their public interface and, for status
 * aggregation, through a private method reached by reflection. Three tests save a config whose
 * auto-correct entry is also on in another alarm's config, and expect the save to throw. The
 * Service Bus topics test feeds hand-built topic lists to the overall-status method. The host
 * throttling test seeds the product database so the throttling job counts as running, then runs a
 * full check. All of them share the PluginEnvironment setting and the Call and Sql helpers from
 * Product.
 */
using System;
using System.Collections.Generic;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Azure.LogicApps;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.HostInstances;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using SELVETRO.Plugin.HostThrottling;
using SELVETRO.Plugin.HostThrottling.Common;
using SELVETRO.Plugin.NTServices;
using SELVETRO.Plugin.NTServices.Common.EntityObjects;
using Xunit;
using static RenreTro.Tests.Product;
using HostInstanceState = SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState;
using LogicAppState = SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects.ExpectedMonitoringState;
using NTServiceExpectedState = SELVETRO.Plugin.NTServices.Common.EntityObjects.ExpectedMonitoringState;

namespace RenreTro.Tests
{
    // The checks of these plug-ins need WMI, the product database or Azure; saving a configuration
    // runs here: auto-correct of one artifact may be enabled in one alarm only.
    public class PluginEnvironmentTests
    {
        /// <summary>
        /// Saves newConfig while otherAlarmConfig is the only config of another alarm for the same
        /// monitor. Assert.Throws&lt;Exception&gt; passes only when the thrown type is exactly
        /// Exception, not a subclass, and the message must name the auto-correct clash. The out
        /// flag is never read, since the call is expected not to return.
        /// </summary>
        private static void AssertSaveRejected(IB360MonitorPlugin plugin, MonitorGroupType groupType, string groupName, string monitorName, string newConfig, string otherAlarmConfig)
        {
            bool removeMyConfig;
            var ex = Assert.Throws<Exception>(() => plugin.ManageSerializedMonitorConfig(PluginEnvironment, null, newConfig, groupType, groupName, monitorName,
                PluginDataFormat.Xml, out removeMyConfig, new List<string> { otherAlarmConfig }));
            Assert.Contains("Auto correction option is already enabled", ex.Message);
        }

        [Fact]
        public void HostInstanceAutoCorrectInTwoAlarmsIsRejected()
        {
            // A factory rather than one instance, so the new config and the other alarm's config
            // are two separate objects. They serialize to identical XML, both with auto-correct on
            // for the same host instance.
            Func<MonitoringBizTalkHostInstanceCollection> config = () => new MonitoringBizTalkHostInstanceCollection
            {
                new MonitoringBizTalkHostInstance { name = "BizTalkServerApplication", hostName = "BizTalkServerApplication", serverName = "BTS01", expectedState = HostInstanceState.Started, setToExpectedState = true, maxAutoCorrectRetry = 3 }
            };
            AssertSaveRejected(new HostInstancesMonitor(), MonitorGroupType.BizTalkEnvironment, "Group", "HostInstances",
                MonitorConfigSerializer.Serialize(config(), PluginDataFormat.Xml), MonitorConfigSerializer.Serialize(config(), PluginDataFormat.Xml));
        }

        [Fact]
        public void NTServiceAutoCorrectInTwoAlarmsIsRejected()
        {
            // The two configs differ only in the case of the service name, W3SVC against w3svc,
            // and the save is still refused, so the clash check matches names regardless of case.
            Func<string, MonitoringNTServices> config = name => new MonitoringNTServices
            {
                new MonitoringNTService { name = name, displayName = "World Wide Web Publishing Service", serverName = "WEB01", logOnAs = "LocalSystem", expectedState = NTServiceExpectedState.Running, setToExpectedState = true, maxAutoCorrectRetry = 3 }
            };
            AssertSaveRejected(new NTServicesMonitor(), MonitorGroupType.Servers, "WEB01", "NTService",
                MonitorConfigSerializer.Serialize(config("W3SVC"), PluginDataFormat.Xml), MonitorConfigSerializer.Serialize(config("w3svc"), PluginDataFormat.Xml));
        }

        [Fact]
        public void LogicAppAutoCorrectInTwoAlarmsIsRejected()
        {
            // The same pattern for a Logic App: both alarms auto-correct the same workflow name.
            Func<MonitoringLogicAppsCollection> config = () => new MonitoringLogicAppsCollection
            {
                new MonitoringLogicApps { name = "orders", accessEndpoint = "https://prod.example/workflows/orders", changedTime = "None", expectedState = LogicAppState.Enabled, setToExpectedState = true, maxAutoCorrectRetry = 3 }
            };
            AssertSaveRejected(new LogicAppsMonitor(), MonitorGroupType.AzureServices, "Subscription", "LogicApps",
                MonitorConfigSerializer.Serialize(config(), PluginDataFormat.Xml), MonitorConfigSerializer.Serialize(config(), PluginDataFormat.Xml));
        }

        // The Service Bus topics plug-in: the monitor's overall status is the worst of its topics' and subscriptions', so a
        // topic in Warning is not hidden by a later topic or subscription in Unknown.
        [Fact]
        public void ServiceBusTopicsOverallStatusKeepsAnEarlierWarning()
        {
            var monitor = new SELVETRO.Plugin.Azure.Topics.ServiceBusTopicsMonitor();
            // Each topic is named after its status, so a failure shows which one won. subscribed
            // is a Healthy topic whose only subscription is Unknown, so its worst status comes
            // from the subscription.
            Func<MonitorStatus, MonitoringServiceBusTopic> topic = status => new MonitoringServiceBusTopic { name = status.ToString(), monitorStatus = status };
            var subscribed = topic(MonitorStatus.Healthy);
            subscribed.subscriptions = new MonitoringSubscriptions { new MonitoringSubscription { name = "audit", monitorStatus = MonitorStatus.Unknown } };

            // First case: a Warning topic followed by an Unknown topic stays Warning, so Unknown
            // ranks below Warning when taking the worst. Second case: the Unknown comes from a
            // subscription inside a later topic and still does not replace the Warning.
            Assert.Equal(MonitorStatus.Warning, (MonitorStatus)Call(monitor, "GetOverAllMonitoringStatus", new MonitoringServiceBusTopics { topic(MonitorStatus.Warning), topic(MonitorStatus.Unknown) }));
            Assert.Equal(MonitorStatus.Warning, (MonitorStatus)Call(monitor, "GetOverAllMonitoringStatus", new MonitoringServiceBusTopics { topic(MonitorStatus.Warning), subscribed }));
        }

        // Host throttling's check, with the analytics throttling job running: a configured host that the environment lacks
        // (here WMI lists no host) is Critical, and the check says which.
        [Fact]
        public void HostThrottlingReportsAConfiguredHostTheEnvironmentLacks()
        {
            // Makes sure a ThrottlingActivity row exists in the analytics service table and marks
            // it running and not paused. The existence check keeps reruns from adding a second
            // row.
            Sql("IF NOT EXISTS (SELECT 1 FROM selvetro_analytics_service WHERE ServiceType = 'ThrottlingActivity') INSERT INTO selvetro_analytics_service ([ServiceType],[PollingInterval]) VALUES ('ThrottlingActivity',60);" +
                "UPDATE selvetro_analytics_service SET IsPaused = 0, IsRunning = 1 WHERE ServiceType = 'ThrottlingActivity'");
            var config = new MonitoringHostThrottlings { new HostThrottlingMonitorProcess { Id = Guid.NewGuid(), Name = "BizTalkServerApplication", IsMonitoringRequired = true } };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new HostThrottlingMonitor()).GetMonitorStatus(Guid.NewGuid(), PluginEnvironment, MonitorGroupType.BizTalkEnvironment, "Group",
                "HostThrottling", MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            Assert.Equal("There is no Host/Host Instance(s) in the environment with the configured name(BizTalkServerApplication).", Assert.Single(issues).IssueDescription);
        }
    }
}
