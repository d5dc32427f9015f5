/*
 * Serializable list of monitored send ports; each entry is written under the element name
 * "service" rather than under its type name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [CollectionDataContract(Name = "MonitoringSendPortCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", ItemName = "service")]
    public class MonitoringSendPortCollection : List<MonitoringSendPort>
    {
    }
}
