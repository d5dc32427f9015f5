/*
 * Issue severities with explicit values: Normal -1, Warning 0, Error 1 and UnKnown 2. Because
 * Warning is 0, it is what an unset field holds.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Common.EntityObjects.Plugin
{
    [DataContract(Name = "IssueType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum IssueType
    {
        [EnumMember]
        Normal = -1,
        [EnumMember]
        Warning = 0,
        [EnumMember]
        Error = 1,
        [EnumMember]
        UnKnown = 2
    }
}
