/*
 * Three tag kinds; each is sent over the wire under its member name, so renaming a member changes
 * the serialized value.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public enum KBThrottlingTag
    {
        [EnumMember]
        EnvironmentId,

        [EnumMember]
        HostName,

        [EnumMember]
        ComputerName
    }
}
