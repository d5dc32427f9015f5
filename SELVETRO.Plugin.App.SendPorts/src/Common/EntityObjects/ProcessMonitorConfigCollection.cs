/*
 * Serializable list of process-monitoring rules, each written under the element name
 * "processMonCollection".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [CollectionDataContract(Name = "ProcessMonitorConfigCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", ItemName = "processMonCollection")]
    public class ProcessMonitorConfigCollection : List<ProcessMonitorConfig>
    {
    }
}
