using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using Xunit;

namespace RenreTro.Tests
{
    public class PluginCommonTests
    {
        // The host-instances plug-in writes its configuration with Serialize(config) and reads the stored
        // text back with Deserialize<T>(text), whether it was stored as XML or as JSON.
        [Theory]
        [InlineData(PluginDataFormat.Xml)]
        [InlineData(PluginDataFormat.Json)]
        public void MonitorConfigRoundTripsThroughSerializer(PluginDataFormat format)
        {
            var config = new MonitoringBizTalkHostInstanceCollection
            {
                new MonitoringBizTalkHostInstance { name = "BizTalkServerApplication", serverName = "BTS01", expectedState = ExpectedMonitoringState.Stopped, setToExpectedState = true, maxAutoCorrectRetry = 5 }
            };

            var stored = MonitorConfigSerializer.Serialize(config, format);
            var read = MonitorConfigSerializer.Deserialize<MonitoringBizTalkHostInstanceCollection>(stored);

            var item = Assert.Single(read);
            Assert.Equal("BizTalkServerApplication", item.name);
            Assert.Equal("BTS01", item.serverName);
            Assert.Equal(ExpectedMonitoringState.Stopped, item.expectedState);
            Assert.True(item.setToExpectedState);
            Assert.Equal(5, item.maxAutoCorrectRetry);
        }
    }
}
