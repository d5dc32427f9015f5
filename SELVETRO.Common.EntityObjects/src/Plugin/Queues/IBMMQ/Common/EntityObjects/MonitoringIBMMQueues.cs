/*
 * Names a list of MonitoringIBMMQueue as a collection contract whose item elements are also called
 * MonitoringIBMMQueues.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    [CollectionDataContract(Name = "MonitoringIBMMQueues", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0", ItemName = "MonitoringIBMMQueues")]
    public class MonitoringIBMMQueues : List<MonitoringIBMMQueue>
    {

    }
}
