/*
 * Gives a plain list of HostThrottlingEntity its own collection contract, so each element is also
 * named HostThrottlings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    [CollectionDataContract(Name = "HostThrottlings", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/ThrottlingMonitor/1.0", ItemName = "HostThrottlings")]
    public class HostThrottlings : List<HostThrottlingEntity>
    {

    }
}
