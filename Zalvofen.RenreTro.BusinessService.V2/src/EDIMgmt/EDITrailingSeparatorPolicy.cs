using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDITrailingSeparatorPolicy enumerator
    /// The EDITrailingSeparatorPolicy enumerator provides the different EDITrailingSeparatorPolicy values
    /// </summary>
    internal enum EDITrailingSeparatorPolicy
    {
        /// <summary>
        /// Describes how trailing separators are handled; the description is the display text.
        /// </summary>
        [Description("Not Allowed")]
        NotAllowed = 0,

        [Description("Optional")]
        Optional = 1,

        [Description("Mandatory")]
        Mandatory = 2
    }
}
