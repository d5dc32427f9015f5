/*
 * Message states for display in the querybasetypes namespace; the numbering differs from
 * MessageStatus (Consumed is 0 there but 1 here), so convert between them by member, not by
 * integer cast.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace="http://www.vendor.example/renretro/schemas/entity/querybasetypes/1.0")]
    public enum MessageStatusDisplayEnum
    {
        [EnumMember]
        Inprocess,

        [EnumMember]
        Consumed,

        [EnumMember]
        SuspendedResumable,

        [EnumMember]
        SuspendedNotResumable,

        [EnumMember]
        QueuedAwaitingProcessing,

        [EnumMember]
        QueuedWaitToRetry,

        [EnumMember]
        QueuedSceheduledForLaterDelivery
    }
}
