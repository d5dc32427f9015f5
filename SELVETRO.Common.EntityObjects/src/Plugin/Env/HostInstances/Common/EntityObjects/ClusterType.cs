/*
 * Clustering state of a host instance, with Unknown as a third option; Clustered is value 0 and so
 * the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    [DataContract(Name = "ClusterType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public enum ClusterType
    {
        [EnumMember]
        Clustered,
        [EnumMember]
        UnClustered,
        [EnumMember]
        Unknown
    }
}
