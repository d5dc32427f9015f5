// Stand-in for Microsoft.ServiceBus (Azure Service Bus client, WindowsAzure.ServiceBus): the
// namespace manager and queue description the Service Bus queue plug-in reads. Nothing leaves this
// machine: asking the namespace about a queue fails as for a namespace that cannot be reached.
using System;
using System.Data.Common;
using System.Linq;
using Microsoft.ServiceBus.Messaging;

namespace Microsoft.ServiceBus
{
    public class ServiceBusConnectionStringBuilder
    {
        private readonly string connectionString;

        public ServiceBusConnectionStringBuilder(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public TransportType TransportType { get; set; }

        // The given string with its TransportType setting replaced.
        public override string ToString()
        {
            return string.Join(";", connectionString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(part => !part.Trim().StartsWith("TransportType=", StringComparison.OrdinalIgnoreCase))
                .Concat(new[] { "TransportType=" + TransportType }));
        }
    }

    public partial class NamespaceManager
    {
        private readonly string endpoint;

        private NamespaceManager(string endpoint)
        {
            this.endpoint = endpoint;
        }

        public static NamespaceManager CreateFromConnectionString(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            return new NamespaceManager(builder.ContainsKey("Endpoint") ? (string)builder["Endpoint"] : string.Empty);
        }

        public bool QueueExists(string path)
        {
            throw Unreachable();
        }

        public QueueDescription GetQueue(string path)
        {
            throw Unreachable();
        }

        private Exception Unreachable()
        {
            return new InvalidOperationException("The Service Bus namespace " + endpoint + " cannot be reached from this machine.");
        }
    }
}

namespace Microsoft.ServiceBus.Messaging
{
    /// <summary>
    /// Only Amqp is defined, while the library's enum also has NetMessaging; here a builder whose
    /// TransportType is never set writes TransportType=Amqp.
    /// </summary>
    public enum TransportType
    {
        Amqp
    }

    public class QueueDescription
    {
        public string Path { get; set; }
        public long MessageCount { get; set; }
        public MessageCountDetails MessageCountDetails { get; set; }
        public EntityStatus Status { get; set; }
        public long SizeInBytes { get; set; }
    }

    public class MessageCountDetails
    {
        public long ActiveMessageCount { get; set; }
        public long ScheduledMessageCount { get; set; }
        public long DeadLetterMessageCount { get; set; }
        public long TransferMessageCount { get; set; }
        public long TransferDeadLetterMessageCount { get; set; }
    }
}
