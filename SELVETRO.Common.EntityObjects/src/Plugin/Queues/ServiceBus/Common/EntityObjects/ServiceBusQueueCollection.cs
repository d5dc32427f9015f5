/*
 * Defines list contracts for plain and monitoring Service Bus queues. Each element is written
 * under an item name equal to its collection's name, such as ServiceBusQueues inside
 * ServiceBusQueues.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects
{
    [CollectionDataContract(Name = "ServiceBusQueues",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0",
        ItemName = "ServiceBusQueues")]
    public class ServiceBusQueues : List<ServiceBusQueue> { }
    [CollectionDataContract(Name = "MonitoringServiceBusQueues",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0",
        ItemName = "MonitoringServiceBusQueues")]
    public class MonitoringServiceBusQueues : List<MonitoringServiceBusQueue> { }
}
