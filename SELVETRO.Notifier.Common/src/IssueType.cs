/*
 * Error and warning severity, serialized as a data contract enum in which Error is 0.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "IssueType", Namespace = "http://www.alerts.example/schemas/entity/alert/1.0")]
    public enum IssueType
    {
        [EnumMember]
        Error = 0,
        [EnumMember]
        Warning
    }
}
