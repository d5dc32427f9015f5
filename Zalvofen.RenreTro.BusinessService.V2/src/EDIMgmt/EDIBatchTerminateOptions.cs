namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIBatchTerminateOptions enumerator
    /// The EDIBatchTerminateOptions enumerator provides the different EDIBatchTerminateOptions values
    /// </summary>
    internal enum EDIBatchTerminateOptions
    {
        /// <summary>
        /// Tells how a batch ends: never, after some point, or by some point.
        /// </summary>
        NoendDate = 0,

        EndAfter = 1,

        EndBy = 2
    }
}
