using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDICharacterSetUsed enumerator
    /// The EDICharacterSetUsed enumerator provides the different EDICharacterSetUsed values
    /// </summary>
    internal enum EDICharacterSetUsed
    {
        /// <summary>
        /// The description is the display text; UTF8 is shown as "UTF8/Unicode".
        /// </summary>
        [Description("Basic")]
        Basic = 0,

        [Description("Extended")]
        Extended = 1,

        [Description("UTF8/Unicode")]
        UTF8 = 2
    }
}
