using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIInterchangeStatus enumerator
    /// The EDIInterchangeStatus enumerator provides the different EDIInterchangeStatus values
    /// </summary>
    [Flags]
    public enum EDIInterchangeStatus
    {
        /// <summary>
        /// EDI Interchange Status of Accepted
        /// </summary>
        Accepted=0,

        /// <summary>
        /// EDI Interchange Status AcceptedWithErrors
        /// </summary>
        AcceptedWithErrors=1,

        /// <summary>
        /// EDI Interchange Status Sent
        /// </summary>
        Sent=2,

        /// <summary>
        /// EDI Interchange Status Rejected
        /// </summary>
        Rejected=-1,

        /// <summary>
        /// EDI Interchange Status of AckExpected
        /// </summary>
        AckExpected=500,

        /// <summary>
        /// EDI Interchange Status AckNotExpected
        /// </summary>
        AckNotExpected=600
        
    }
}
