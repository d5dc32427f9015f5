using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIBatchStatus enumerator
    /// The EDIBatchStatus enumerator provides the different EDIBatchStatus values
    /// </summary>
    [Flags]
    public enum EDIBatchStatus
    {
        /// <summary>
        /// EDI Batch Defined status
        /// </summary>
        Defined = 0,

        /// <summary>
        /// EDI Batch Active status
        /// </summary>
        Active = 1,

        /// <summary>
        /// EDI Batch Released status
        /// </summary>
        Released = 2,

        /// <summary>
        /// EDI Batch Completed status
        /// </summary>
        Completed = 3
    }
}
