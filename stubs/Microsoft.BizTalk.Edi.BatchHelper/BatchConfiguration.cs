// Stand-in for the integration server's SDK (Microsoft.BizTalk.Edi.BatchHelper): the configuration of
// an EDI batch. A plain stand-in, as the integration server is a host that is not here: it reads no
// database; a batch has no activation and no end (the end date is the largest date), and is neither
// schedule based nor released by an external trigger.
using System;

namespace Microsoft.BizTalk.Edi.BatchHelper
{
    public class BatchConfiguration
    {
        public BatchConfiguration(long batchId)
        {
            BatchId = batchId;
        }

        public long BatchId { get; }

        public bool isScheduleBased => false;

        public bool IsExternalBatchTrigger => false;

        public DateTime GetBatchingStartDate() => DateTime.MinValue;

        public DateTime GetBatchingEndDate() => DateTime.MaxValue;
    }
}
