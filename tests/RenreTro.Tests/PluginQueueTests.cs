using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Queues.IBMMQ;
using SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects;
using Xunit;

namespace RenreTro.Tests
{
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
    }
}
