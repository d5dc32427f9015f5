/*
 * A three-way answer under the plugin schema namespace: YES is 0 and so is the default, NO is 1
 * and UNKNOWN is 2.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Common.EntityObjects.Plugin
{
    [DataContract(Name = "ChoiceYesNoUnknown", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum ChoiceYesNoUnknown
    {
        [EnumMember]
        YES = 0,
        [EnumMember]
        NO = 1,
        [EnumMember]
        UNKNOWN = 2
    }
}
