/*
 * A list of ServiceBusTopic serialized as ServiceBusTopics, with every element also named
 * ServiceBusTopics, so the wrapper and item element names match.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [CollectionDataContract(Name = "ServiceBusTopics", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Topics/ServiceBusTopic/1.0", ItemName = "ServiceBusTopics")]
    public class ServiceBusTopics : List<ServiceBusTopic>
    {
    }
}
