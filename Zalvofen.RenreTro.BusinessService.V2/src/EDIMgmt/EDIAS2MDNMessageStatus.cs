using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIAS2MDNMessageStatus enumerator
    /// The EDIAS2MDNMessageStatus enumerator provides the different EDIAS2MDNMessageStatus values
    /// </summary>
    [Flags]
    public enum EDIAS2MDNMessageStatus
    {
        /// <summary>
        /// EDI AS2 MDN Message Status AcknowledgedProcessed
        /// </summary>
        AcknowledgedProcessed =1,

        /// <summary>
        /// EDI AS2 MDN Message Status AcknowledgedRejected
        /// </summary>
        AcknowledgedRejected =2,

        /// <summary>
        /// EDI AS2 MDN Message Status ProcessedMDNPending
        /// </summary>
        ProcessedMDNPending=3,

        /// <summary>
        /// EDI AS2 MDN Message Status ProcessedMDNNotExpected
        /// </summary>
        ProcessedMDNNotExpected=4,

        /// <summary>
        /// EDI AS2 MDN Message Status ProcessedNotAcknowledgedResendAttemptsExceeded
        /// </summary>
        ProcessedNotAcknowledgedResendAttemptsExceeded=5,

        /// <summary>
        /// EDI AS2 MDN Message Status ProcessedNotAcknowledgedResendDurationExceeded
        /// </summary>
        ProcessedNotAcknowledgedResendDurationExceeded=6
    }
}
