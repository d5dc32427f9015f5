using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIUsageIndicator enumerator
    /// The EDIUsageIndicator enumerator provides the different EDIUsageIndicator values
    /// </summary>
    internal enum EDIUsageIndicator
    {
        [Description("Test Data")]
        Test = 0,

        /// <summary>
        /// Unlike the other members, Information has no description, so there is no display text
        /// for it.
        /// </summary>
        Information = 1,

        [Description("Production Data")]
        Production = 2
    }
}
