// Stand-in for MSMQ's COM interop (Interop.MSMQ, namespace MSMQ): the queue-management object the
// MSMQ queue plug-in reads counts from. There is no MSMQ service here: Init fails as for a queue
// whose management data cannot be read.
using System.Runtime.InteropServices;

namespace MSMQ
{
    public interface MSMQQueueManagement
    {
        int MessageCount { get; }
        object BytesInQueue { get; }
        int JournalMessageCount { get; }
    }

    public class MSMQManagement : MSMQQueueManagement
    {
        public void Init(ref object Machine, ref object Pathname, ref object FormatName)
        {
            throw new COMException("Message Queuing has not been installed on this computer.");
        }

        public int MessageCount { get; }
        public object BytesInQueue { get; }
        public int JournalMessageCount { get; }
    }
}
