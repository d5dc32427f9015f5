using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIBatchingStatus enumerator
    /// The EDIBatchingStatus enumerator provides the different EDIBatchingStatus values
    /// </summary>
    internal enum EDIBatchingStatus
    {
        /// <summary>
        /// The description holds the display text; the number is the stored state.
        /// </summary>
        [Description("Batching is not activated")]
        BatchingNotActivated = 0,

        [Description("Batching is activated")]
        BatchingActivated = 1
    }
}
