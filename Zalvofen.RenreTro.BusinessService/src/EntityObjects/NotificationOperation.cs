/*
 * Change applied to a notification setup: Add 0, Edit 1, Delete 2, Unknown 3 and Reconfigure 4;
 * the default value is Add, not Unknown.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
     [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum NotificationOperation
    {
        [EnumMember]
        Add,

        [EnumMember]
        Edit,

        [EnumMember]
        Delete,

        [EnumMember]
        Unknown,

        [EnumMember]
        Reconfigure
    }
}
