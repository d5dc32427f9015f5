/*
 * Declares a plain list of IBMMQueue items as a collection data contract, so the data-contract
 * serializer writes each element under the IBMMQueues item name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects;
using SELVETRO.Common.EntityObjects.Plugin;
using System.Xml.Serialization;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    [CollectionDataContract(Name = "IBMMQueues", Namespace = "http://www.vendor.example/renretro/schemas/plugin/Queues/IBMMQ/1.0", ItemName = "IBMMQueues")]
    public class IBMMQueues : List<IBMMQueue>
    {
    }
    
}
