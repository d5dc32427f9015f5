/*
 * Observed status of a BizTalk host instance, from Started (0) through NotPresent (5) in
 * declaration order; the serializer writes member names, so renaming one changes the serialized
 * data.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    [DataContract(Name = "BizTalkHostInstanceStatus", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public enum BizTalkHostInstanceStatus
    {
        [EnumMember]
        Started,
        [EnumMember]
        Stopped,
        [EnumMember]
        Paused,
        [EnumMember]
        Unknown,
        [EnumMember]
        NotApplicable,
        [EnumMember]
        NotPresent
    }
}
