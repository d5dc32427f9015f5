using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIAcknowledgementVersion enumerator
    /// The EDIAcknowledgementVersion enumerator provides the different EDIAcknowledgementVersion values
    /// </summary>
    internal enum EDIAcknowledgementVersion
    {
        /// <summary>
        /// The numbers stored here are not the version numbers themselves; the description holds
        /// the version text that is shown.
        /// </summary>
        [Description("5010")]
        Version5010 = 501,

        [Description("4010")]
        Version4010 = 401
    }
}
