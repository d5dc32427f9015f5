/*
 * Serializes a list of MSMQueue objects as one collection contract, with each element named
 * MSMQueues, like the collection.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    [CollectionDataContract(Name = "MSMQueues",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/MSMQ/1.0",
    ItemName = "MSMQueues")]
    public class MSMQueues : List<MSMQueue>
    {
    }
}
