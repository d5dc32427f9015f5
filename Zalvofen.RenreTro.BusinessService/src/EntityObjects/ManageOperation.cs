/*
 * Update, remove or refresh request in the alert contract; Update is value 0 and so the default.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/alert/1.0")]
    public enum ManageOperation
    {
        [EnumMember]
        Update,

        [EnumMember]
        Remove,

        [EnumMember]
        Refresh
    }
}
