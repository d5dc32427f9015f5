/*
 * Names the subscription metrics a threshold can test, each with a readable Description label that
 * reflection can read alongside the serialized member name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;


namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "SubscriptionThresholdMetric", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Topics/ServiceBusSubscription/1.0")]
    public enum SubscriptionThresholdMetric
    {
        
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order, so inserting or
        /// reordering members changes the numbers stored for existing ones.
        /// </summary>
        [EnumMember]
        [Description("Subscription Status")]
        SubscriptionStatus,
        [EnumMember]
        [Description("Messages Count")]
        MessagesCount,
        [EnumMember]
        [Description("Active Messages Count")]
        ActiveCount,
        [EnumMember]
        [Description("Scheduled Messages Count")]
        ScheduledCount,
        [EnumMember]
        [Description("DeadLetter Messages Count")]
        DeadLetterCount,
        [EnumMember]
        [Description("Transfer Messages Count")]
        TransferCount,
        [EnumMember]
        [Description("Transfer DeadLetter Messages Count")]
        TransferDeadLetterCount

    }
}
