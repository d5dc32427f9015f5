// Stand-in for Microsoft.ServiceBus (Azure Service Bus client, WindowsAzure.ServiceBus): the topic and
// subscription members the Service Bus topics plug-in (part 010) calls. Nothing leaves this machine:
// asking the namespace about a topic fails as for a namespace that cannot be reached.
using System.Collections.Generic;
using Microsoft.ServiceBus.Messaging;

namespace Microsoft.ServiceBus
{
    public partial class NamespaceManager
    {
        public bool TopicExists(string path)
        {
            throw Unreachable();
        }

        public TopicDescription GetTopic(string path)
        {
            throw Unreachable();
        }

        public TopicDescription UpdateTopic(TopicDescription description)
        {
            throw Unreachable();
        }

        public IEnumerable<SubscriptionDescription> GetSubscriptions(string topicPath)
        {
            throw Unreachable();
        }
    }
}

namespace Microsoft.ServiceBus.Messaging
{
    public class TopicDescription
    {
        public EntityStatus Status { get; set; }
        public long SizeInBytes { get; set; }
        public int SubscriptionCount { get; set; }
        public MessageCountDetails MessageCountDetails { get; set; }
    }

    public class SubscriptionDescription
    {
        public string Name { get; set; }
        public EntityStatus Status { get; set; }
        public long MessageCount { get; set; }
        public MessageCountDetails MessageCountDetails { get; set; }
    }
}
