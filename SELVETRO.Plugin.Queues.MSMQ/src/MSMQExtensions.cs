using System.Messaging;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.Queues.MSMQ
{
    /// <summary>
    /// Queue and size helpers for the MSMQ monitor.
    /// </summary>
    public static class MSMQExtensions
    {
        /// <summary>
        /// "number unit", e.g. "1.5 MB", as the other plug-ins format sizes.
        /// </summary>
        public static string SizeSuffix(this long value)
        {
            return PluginExtensions.SizeSuffix(value);
        }

        /// <summary>
        /// True when the queue holds at least one message; a zero-timeout peek that times out
        /// means it is empty.
        /// </summary>
        public static bool MessageExists(this MessageQueue queue)
        {
            try
            {
                queue.Peek(System.TimeSpan.Zero);
                return true;
            }
            catch (MessageQueueException ex) when (ex.MessageQueueErrorCode == MessageQueueErrorCode.IOTimeout)
            {
                return false;
            }
        }

        /// <summary>
        /// Number of messages in the queue, counted with a cursor (messages are not removed).
        /// </summary>
        public static int Count(this MessageQueue queue)
        {
            int count = 0;
            using (MessageEnumerator messages = queue.GetMessageEnumerator2())
            {
                while (messages.MoveNext())
                {
                    count++;
                }
            }
            return count;
        }
    }
}
