/*
 * Comparison applied to a message count: LessThan 0, Equal 1, GreaterThan 2; there is no
 * less-or-equal form.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public enum MinMessagesOperator
    {
        [EnumMember]
        LessThan,

        [EnumMember]
        Equal,

        [EnumMember]
        GreaterThan
    }
}
