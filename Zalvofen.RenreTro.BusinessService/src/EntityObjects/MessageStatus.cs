/*
 * Message states in the query contract, holding broad states beside their subtypes: Queued 2 and
 * Suspended 6 sit alongside the narrower QueuedAwaitingProcessing 3 through SuspendedResumable 8.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/query/1.0")]
    public enum MessageStatus
    {
        [EnumMember]
        Consumed,

        [EnumMember]
        InProcess,

        [EnumMember]
        Queued,

        [EnumMember]
        QueuedAwaitingProcessing,

        [EnumMember]
        QueuedScheduledForLaterDelivery,

        [EnumMember]
        QueuedWaitingToRetry,

        [EnumMember]
        Suspended,

        [EnumMember]
        SuspendedNotResumable,

        [EnumMember]
        SuspendedResumable
    }
}
