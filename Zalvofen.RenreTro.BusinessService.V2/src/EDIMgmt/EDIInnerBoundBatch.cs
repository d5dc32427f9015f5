/*
 * Lists the four ways an inbound interchange can be handled. Each way combines keeping the
 * interchange whole or splitting it into transaction sets with suspending either the whole
 * interchange or only the failing transaction sets on error.
 */
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIInnerBoundBatch enumerator
    /// The EDIInnerBoundBatch enumerator provides the different EDIInnerBoundBatch values
    /// </summary>
    internal enum EDIInnerBoundBatch
    {
        /// <summary>
        /// In values 0 to 3, the 2 bit is set for the split choices and the 1 bit for suspending
        /// transaction sets.
        /// </summary>
        [Description("Preserve Interchange - suspend Interchange on Error")]
        PreserveInterchange_SuspendInterchangeonError = 0,

        [Description("Preserve Interchange - suspend Transaction Sets on Error")]
        PreserveInterchange_SuspendTransactionSetonError = 1,

        [Description("Split Interchange as Transaction Sets - suspend Interchange on Error")]
        SplitInterchange_SuspendInterchangeonError = 2,

        [Description("Split Interchange as Transaction Sets - suspend Transaction Sets on Error")]
        SplitInterchange_SuspendTransactionSetonError = 3
    }
}
