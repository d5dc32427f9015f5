// Stand-in for the IBM MQ .NET client (assembly amqmdnet, namespace IBM.WMQ): the members the IBM
// MQ queue plug-in calls. There is no queue manager here and nothing leaves this machine:
// connecting to a queue manager fails with MQException MQRC_Q_MGR_NOT_AVAILABLE.
using System;
using System.Collections;

namespace IBM.WMQ
{
    public static class MQC
    {
        // The stand-in's own distinct option flags; no queue manager reads them here.
        public const int MQOO_BROWSE = 2;
        public const int MQOO_INQUIRE = 8;
        public const int MQOO_BIND_ON_OPEN = 16;
        public const int MQGMO_BROWSE_FIRST = 32;
        public static readonly byte[] MQMI_NONE = new byte[0];
    }

    // The message is the reason's name, as the plug-in compares it (e.g. "MQRC_NO_MSG_AVAILABLE").
    public class MQException : Exception
    {
        public MQException(string reason)
            : base(reason)
        {
        }
    }

    public class MQQueueManager
    {
        public MQQueueManager(string queueManagerName, Hashtable properties)
        {
            throw new MQException("MQRC_Q_MGR_NOT_AVAILABLE");
        }

        public MQQueue AccessQueue(string queueName, int openOptions)
        {
            throw new MQException("MQRC_Q_MGR_NOT_AVAILABLE");
        }

        public void Disconnect()
        {
        }
    }

    public class MQQueue
    {
        public string Name { get; }
        public int CurrentDepth { get; }
        public int MaximumDepth { get; }
        public string BackoutRequeueName { get; }

        public void Get(MQMessage message, MQGetMessageOptions options)
        {
            throw new MQException("MQRC_Q_MGR_NOT_AVAILABLE");
        }
    }

    public class MQMessage
    {
        public byte[] MessageId { get; set; }
        public byte[] CorrelationId { get; set; }
        public DateTime PutDateTime { get; set; }
    }

    public class MQGetMessageOptions
    {
        public int Options { get; set; }
    }
}
