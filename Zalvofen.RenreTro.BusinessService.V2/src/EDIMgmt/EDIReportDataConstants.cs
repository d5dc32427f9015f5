/*
 * Holds the string constants for EDI reports: the data property names, the display labels
 * (aliases) for those properties, and the value lists used for direction, interchange status,
 * batch status, encoding type, AS2 MDN status and functional acknowledgement status. Each report
 * has a Name struct and an Alias struct whose members match by meaning, pairing a compact
 * identifier with a spaced label. The structs hold only static fields, so they carry no instance
 * state and are read through the type name.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Defines a set of constant for the properties of the interchange and transaction set aggregate report.
    /// </summary>
    internal struct EDITransactionSetDetailPropertyAlias
    {
        /// <summary>
        /// Only labels are given for the transaction set detail report, and it is the only report
        /// here with Control ID and Transaction Set Correlation Id. No Name struct in this
        /// namespace matches it.
        /// </summary>
        internal static string ControlID = "Control ID";
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "Interchange Date Time";
        internal static string ReceiverParty = "Receiver Party";
        internal static string SenderParty = "Sender Party";
        internal static string Status = "Status";
        internal static string TransactionSetCorrelationId = "Transaction Set Correlation Id";
        internal static string TransactionSetID = "Transaction Set ID";
    }

    /// <summary>
    /// The names are the labels with the spaces removed, for example "Interchange Date Time"
    /// becomes "InterchangeDateTime". The Direction and Status values are the same in both forms.
    /// </summary>
    internal struct EDIInterchangeAggregateReportPropertyName
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "InterchangeDateTime";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
        internal static string Status = "Status";
    }

    /// <summary>
    /// These are the display labels for the properties named in
    /// EDIInterchangeAggregateReportPropertyName, matched member by member.
    /// </summary>
    internal struct EDIInterchangeAggregateReportPropertyAlias
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "Interchange Date Time";
        internal static string ReceiverParty = "Receiver Party";
        internal static string SenderParty = "Sender Party";
        internal static string Status = "Status";
    }

    /// <summary>
    /// This holds the same five properties as the interchange aggregate report plus
    /// TransactionSetID.
    /// </summary>
    internal struct EDITransactionSetAggregateReportPropertyName
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "InterchangeDateTime";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
        internal static string Status = "Status";
        internal static string TransactionSetID = "TransactionSetID";
    }

    /// <summary>
    /// These are the labels for EDITransactionSetAggregateReportPropertyName. TransactionSetID is
    /// shown as "Transaction Set ID".
    /// </summary>
    internal struct EDITransactionSetAggregateReportPropertyAlias
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "Interchange Date Time";
        internal static string ReceiverParty = "Receiver Party";
        internal static string SenderParty = "Sender Party";
        internal static string Status = "Status";
        internal static string TransactionSetID = "Transaction Set ID";
    }

    /// <summary>
    /// Unlike the other Name structs, two values here begin with a lower-case letter. The control
    /// number member is named interchangeControlNo, while its matching label is the InterchangeID
    /// member of EDIFunctionalAckStatusReportPropertyAlias, in the same position.
    /// </summary>
    internal struct EDIFunctionalAckStatusReportPropertyName
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "InterchangeDateTime";
        internal static string ReceiverParty = "ReceiverParty";
        internal static string SenderParty = "SenderParty";
        internal static string AckStatus = "AckStatus";
        internal static string interchangeControlNo = "interchangeControlNo";
        internal static string AgreementName = "agreementName";
    }

    /// <summary>
    /// These are the labels for EDIFunctionalAckStatusReportPropertyName. The member sets differ
    /// only in InterchangeID versus interchangeControlNo, so code that pairs the two structs has to
    /// match them by meaning, not by member name.
    /// </summary>
    internal struct EDIFunctionalAckStatusReportPropertyAlias
    {
        internal static string Direction = "Direction";
        internal static string InterchangeDateTime = "Interchange Date Time";
        internal static string ReceiverParty = "Receiver Party ";
        internal static string SenderParty = "Sender Party";
        internal static string AckStatus = "Ack Status";
        internal static string InterchangeID = "Interchange ID";
        internal static string AgreementName = "Agreement Name";
    }

    /// <summary>
    /// Defines the set of constants relevant for the EDI interchange direction
    /// </summary>
    internal struct EDIInterchangeDirectionConstants
    {
        /// <summary>
        /// Besides the two real directions, this list has an All entry, as do the interchange
        /// status, batch status, encoding type and MDN status lists below.
        /// </summary>
        internal static string All = "All";
        internal static string Receive = "Receive";
        internal static string Send = "Send";
    }

    /// <summary>
    /// Defines the set of constant relevant for the EDI interchange status.
    /// </summary>
    internal struct EDIInterchangeStatusConstants
    {
        /// <summary>
        /// Some values contain spaces, such as "Accepted with Errors", so they must be compared
        /// exactly as written.
        /// </summary>
        internal static string Accepted = "Accepted";
        internal static string AcceptedWithErrors = "Accepted with Errors";
        internal static string Sent = "Sent";
        internal static string All = "All";
        internal static string AckExpected = "Ack Expected";
        internal static string AckNotExpected = "Ack Not Expected";
        internal static string Rejected = "Rejected";
    }

    /// <summary>
    /// Set of constants relevant for EDI batch status.
    /// </summary>
    internal struct EDIBatchStatusConstants
    {
        internal static string Defined = "Defined";
        internal static string Active = "Active";
        internal static string Released = "Released";
        internal static string Completed = "Completed";
        internal static string All = "All";
    }

    /// <summary>
    /// Set of constants relevant for the EDI encoding types.
    /// </summary>
    internal struct EDIEncodingTypeConstants
    {
        internal static string X12 = "X12";
        internal static string EDIFACT = "EDIFACT";
        internal static string All = "All";
    }

    /// <summary>
    /// Set of constant relevant for the EDI AS2 MDN Message statuses.
    /// </summary>
    internal struct EDIAS2MDNMessageStatusConstants
    {
        internal static string All = "All";
        internal static string AcknowledgedProcessed = "Acknowledged - Processed";
        internal static string AcknowledgedRejected = "Acknowledged - Rejected";
        internal static string ProcessedMDNPending = "Processed - MDN Pending";
        internal static string ProcessedMDNNotExpected = "Processed - MDN not Expected";
        internal static string ProcessedNotAcknowledgedResendAttemptsExceeded = "Processed - Not Acknowledged - Resend attempts exceeded";
        internal static string ProcessedNotAcknowledgedResendDurationExceeded = "Processed - Not Acknowledged - Resend duration exceeded";
    }

    /// <summary>
    /// The three values here are the same strings as the matching members of
    /// EDIInterchangeStatusConstants. Unlike the other value lists in this file, this one has no
    /// All entry.
    /// </summary>
    internal struct EDIFunctionalACKStatusConstants
    {
        internal static string Accepted = "Accepted";
        internal static string Rejected = "Rejected";
        internal static string AckExpected = "Ack Expected";
    }

}
