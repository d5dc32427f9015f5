// Data contract members of BAM activity monitoring, the EDI/AS2 report counts
// (Managers/Database/BAMPrimaryImportDb.ActivityViews.cs) and the analytics flow flag (Main/Rest/AnalyticsDataBusinessService.ManageFlow).

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class GetActivityInstancesForRelatedActivityRequest
    {
        /// <summary>
        /// These three strings join the rest of the request's members, each left out of the message
        /// when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string viewName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string activityName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string activityID { get; set; }
    }

    /// <summary>
    /// An activity view of a BAM view (bam_Metadata_ActivityViews) and the activity it shows.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0")]
    public class BamActivityView
    {
        /// <summary>
        /// The activity's name is dropped by the conversion to StringList.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string activityName { get; set; }

        /// <summary>
        /// Only this name survives the conversion to a plain list of names.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string activityViewName { get; set; }
    }

    /// <summary>
    /// Read as a list of names (GetActivityNamesForViewResponse.activityNames), it gives the activity view names.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/activityMonitoring/1.0", ItemName = "activityView")]
    public class BamActivityViewList : List<BamActivityView>
    {
        /// <summary>
        /// This converts to a list of activityViewName values in the source order. For example,
        /// views named "V1" and "V2" become ["V1", "V2"]. The activityName values are discarded.
        /// </summary>
        public static implicit operator StringList(BamActivityViewList activityViews)
        {
            // Null maps to null, not to an empty list, so a missing view list stays missing after
            // conversion.
            if (activityViews == null) return null;
            // A new list is built on every conversion, so changes to the result never touch the
            // source views.
            var names = new StringList();
            // A view with a null activityViewName adds a null entry, so the result always has as
            // many entries as the source.
            activityViews.ForEach(activityView => names.Add(activityView.activityViewName));
            return names;
        }
    }

    public partial class NumberOfInterchangesByEdiEncoding
    {
        [DataMember(EmitDefaultValue = false)]
        public string ediEncoding { get; set; }

        /// <summary>
        /// Plain DataMember() always writes the count, even 0, unlike ediEncoding, which is dropped
        /// when null. An encoding with nothing received still sends 0.
        /// </summary>
        [DataMember()]
        public int receivedInterchanges { get; set; }

        [DataMember()]
        public int sentInterchanges { get; set; }
    }

    public partial class NumberOfInterchangesByPartnerId
    {
        [DataMember(EmitDefaultValue = false)]
        public string partnerId { get; set; }

        /// <summary>
        /// Counts here and in the report classes below are always written, including zeros. Only
        /// the grouping string is omitted when null.
        /// </summary>
        [DataMember()]
        public int receivedInterchanges { get; set; }

        [DataMember()]
        public int sentInterchanges { get; set; }
    }

    public partial class NumberOfTransactionsByPartnerId
    {
        [DataMember(EmitDefaultValue = false)]
        public string partnerId { get; set; }

        /// <summary>
        /// Transaction counts are written even when 0.
        /// </summary>
        [DataMember()]
        public int receivedTransactions { get; set; }

        [DataMember()]
        public int sentTransactions { get; set; }
    }

    public partial class NumberOfTransactionsByTransactionTypeId
    {
        [DataMember(EmitDefaultValue = false)]
        public string transactionTypeId { get; set; }

        [DataMember()]
        public int receivedTransactions { get; set; }

        [DataMember()]
        public int sentTransactions { get; set; }
    }

    public partial class NumberOfTransactionsByAckStatus
    {
        [DataMember(EmitDefaultValue = false)]
        public string ackStatus { get; set; }

        [DataMember()]
        public int receivedTransactions { get; set; }

        [DataMember()]
        public int sentTransactions { get; set; }
    }

    public partial class NumberOfAS2MessagesByPartner
    {
        [DataMember(EmitDefaultValue = false)]
        public string partnerName { get; set; }

        /// <summary>
        /// AS2 message counts are always written, while a null partnerName is left out.
        /// </summary>
        [DataMember()]
        public int messagesReceived { get; set; }

        [DataMember()]
        public int messagesSent { get; set; }
    }

    public partial class NumberOfMessagesByMDNStatus
    {
        [DataMember(EmitDefaultValue = false)]
        public string mdnStatus { get; set; }

        /// <summary>
        /// The counts are always written, and a null mdnStatus is omitted.
        /// </summary>
        [DataMember()]
        public int messagesReceived { get; set; }

        [DataMember()]
        public int messagesSent { get; set; }
    }

    public partial class ManageFLows
    {
        /// <summary>
        /// The flow's identifier is a string, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string flowUid { get; set; }

        /// <summary>
        /// This flag is always written, false included, unlike the bool members of the dashboard
        /// contracts, which drop false.
        /// </summary>
        [DataMember()]
        public bool isHidden { get; set; }
    }
}
