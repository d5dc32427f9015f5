/*
 * Serializes a list of host instances as one collection contract in the same namespace, and names
 * each item element hostInstance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    [CollectionDataContract(Name = "BizTalkHostInstances", Namespace = "http://schemas.example/renretro/schemas/plugin/Environment/HostInstances/1.0", ItemName = "hostInstance")]
    public class BizTalkHostInstances : List<BizTalkHostInstance>
    {
    }
}
