using System.Collections.Generic;
using SELVETRO.Notifier.Common;
using Xunit;

namespace RenreTro.Tests
{
    public class NotifierMessageTests
    {
        private static Dictionary<MonitorGroupTypeName, MonitorGroupData> Notifications()
        {
            var issue = new Issue
            {
                description = "Host instance is stopped",
                type = IssueType.Error,
                monitoringErrorDescriptions = new List<MonitorErrorDescription> { new MonitorErrorDescription { key = "Stopped", count = 2, value = "BizTalkServerApplication" } }
            };
            var monitor = new Monitor { name = "HostInstances", monitorStatus = MonitorStatus.Critical, issues = new Issues { issue } };
            var group = new MonitorGroup { name = "BTS01", monitorStatus = MonitorStatus.Critical, monitors = new Monitors { monitor } };
            var queue = new MonitorGroup { name = "Orders", monitorStatus = MonitorStatus.Warning, monitors = new Monitors() };
            return new Dictionary<MonitorGroupTypeName, MonitorGroupData>
            {
                { MonitorGroupTypeName.Queues, new MonitorGroupData { name = "Queues", monitorGroups = new MonitorGroups { queue } } },
                { MonitorGroupTypeName.Servers, new MonitorGroupData { name = "Servers", monitorGroups = new MonitorGroups { group } } },
            };
        }

        [Fact]
        public void ConsolidatedTextMessageListsEveryAreaWithItsIssues()
        {
            var text = new BT360Helper(Notifications(), new BizTalkEnvironment { Name = "PROD" }, new Alarm { Name = "Ops" }).GetNotificationMessage();

            Assert.StartsWith("Orders - Queues status - Warning", text);
            Assert.Contains("BTS01 - Servers status - Critical\n - HostInstances status - Critical\n\t Issue(s):\n\t  - Host instance is stopped\n Stopped (2) -> BizTalkServerApplication \n", text);
        }

        [Fact]
        public void SingleAreaMessageListKeepsOnlyThatArea()
        {
            var messages = new BT360Helper(Notifications(), null, null, MessageType.Servers, MessageFormat.Json).GetNotificationMessageList();

            var message = Assert.Single(messages);
            Assert.Equal("BTS01", message.monitorGroupName);
            Assert.Equal("Error", Assert.Single(Assert.Single(message.monitors).messages).type);
        }
    }
}
