/*
 * Two list types give the basic and the additional IBM MQ threshold conditions their own
 * collection contract names. In each, the item element is named after the collection rather than
 * after the item type, and that name must match on both the sending and the receiving side.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    [CollectionDataContract(Name = "IBMMQueueThresholdConditions", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0", ItemName = "IBMMQueueThresholdConditions")]
    public class IBMMQueueThresholdConditions : List<IBMMQueueThresholdCondition>
    {
    }

    [CollectionDataContract(Name = "IBMMQueueAdditionalThresholdConditions", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0", ItemName = "IBMMQueueAdditionalThresholdConditions")]
    public class IBMMQueueAdditionalThresholdConditions : List<IBMMQueueAdditionalThresholdCondition>
    {
    }
}
