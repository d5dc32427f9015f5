/*
 * Holds the texts that identify filterable columns for the EDI queries. Each report has a Name
 * struct with compact identifiers and an Alias struct with spaced display texts. EDIQueryExecution
 * matches each descriptor's member against the Alias fields with ordinal string equality, so
 * callers must send the alias text exactly.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// These fields are static but not readonly, so code in the assembly can reassign them at
    /// runtime and change what the matching compares against.
    /// </summary>
    internal struct EDIInterchangeAckPropertyName
    {
        internal static string ControlID = "ControlID";
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "InterchangeDateTime";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
        internal static string Status = "Status";
    }

    /// <summary>
    /// Matched by GetInterchangeStatusRecords; a filter member must equal these texts exactly,
    /// including spaces and case.
    /// </summary>
    internal struct EDIInterchangeAckPropertyAlias
    {
        internal static string ControlID = "Control ID";
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "Interchange Date Time";
        internal static string ReceiverParty = "Receiver Party";
        internal static string SenderParty = "Sender Party";
        internal static string Status = "Status";
    }

    internal struct EDIBatchStatusPropertyName
    {
        internal static string ActivationDateTime = "ActivationDateTime";
        internal static string BatchName = "BatchName";
        /// <summary>
        /// Unlike the other names in this struct, BatchStatus and EDIEncodingType carry the same
        /// spaced text as their aliases.
        /// </summary>
        internal static string BatchStatus = "Batch Status";
        internal static string DestinationParty = "DestinationParty";
        internal static string EDIEncodingType = "EDI Encoding Type";
    }

    /// <summary>
    /// Matched by GetBatchStatusRecords.
    /// </summary>
    internal struct EDIBatchStatusPropertyAlias
    {
        internal static string ActivationDateTime = "Activation Date Time";
        internal static string BatchName = "Batch Name";
        internal static string BatchStatus = "Batch Status";
        internal static string DestinationParty = "Destination Party";
        internal static string EDIEncodingType = "EDI Encoding Type";
    }

    internal struct EDIAS2MDNStatusPropertyName
    {
        internal static string AS2MessageDateTime = "AS2MessageDateTime";
        internal static string AS2MessageID = "AS2MessageID";
        internal static string Direction = "Direction";
        internal static string MessageStatus = "MessageStatus";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
    }

    /// <summary>
    /// Matched by GetAS2StatusRecords.
    /// </summary>
    internal struct EDIAS2MDNStatusPropertyAlias
    {
        internal static string AS2MessageDateTime = "AS2 Message Date Time";
        internal static string AS2MessageID = "AS2 Message ID";
        internal static string Direction = "Direction";
        internal static string MessageStatus = "Message Status";
        internal static string ReceiverParty = "Receiver Party";
        internal static string SenderParty = "Sender Party";
    }

    /// <summary>
    /// Compact-name set for the transaction-set detail columns; GetTransactionSetStatusRecords
    /// matches against EDITransactionSetDetailPropertyAlias instead.
    /// </summary>
    internal struct EDITransactionSetDetailPropertyName
    {
        internal static string ControlID = "ControlID";
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "InterchangeDateTime";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
        internal static string Status = "Status";
        internal static string TransactionSetCorrelationId = "TransactionSetCorrelationId";
        internal static string TransactionSetID = "TransactionSetID";
    }
}
