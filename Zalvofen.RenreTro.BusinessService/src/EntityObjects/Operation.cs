/*
 * Actions for a query request, numbered from Enumerate 0 to Group 5.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum Operation
    {
        /// <summary>
        /// The explicit Value fixes the wire name, so renaming this member would still serialize it
        /// as Enumerate.
        /// </summary>
        [EnumMember(Value = "Enumerate")]
        Enumerate,

        [EnumMember]
        Suspend,

        [EnumMember]
        Terminate,

        [EnumMember]
        Resume,

        [EnumMember]
        ResumeInDebugMode,

        [EnumMember]
        Group
    }
}
