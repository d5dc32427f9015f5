/*
 * Gives a list of MonitoringServiceInstance its own collection and item names, so the whole list
 * serializes as one element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ServiceInstances.Common.EntityObjects
{
    [CollectionDataContract(Name = "MonitoringServiceInstances",
       Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ServiceInstance/1.0",
       ItemName = "MonitoringServiceInstances")]
    public class MonitoringServiceInstances : List<MonitoringServiceInstance>
    {
    }
}
