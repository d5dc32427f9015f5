/*
 * Tells whether a BizTalk host is in-process or isolated; InProcess is value 0 and so the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    [DataContract(Name = "BizTalkHostType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public enum BizTalkHostType
    {
        [EnumMember]
        InProcess,
        [EnumMember]
        Isolated
    }
}
