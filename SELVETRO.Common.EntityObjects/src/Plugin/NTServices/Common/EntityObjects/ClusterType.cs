/*
 * Clustering state of an NT service, where NonCluster is value 0, unlike the host-instance
 * ClusterType where Clustered is 0.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.NTServices.Common.EntityObjects
{
    [DataContract(Name = "ClusterType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService")]
    public enum ClusterType
    {
        [EnumMember]
        NonCluster,
        [EnumMember]
        Cluster,
        [EnumMember]
        Unknown
    }
}
