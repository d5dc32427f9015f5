using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDILeadingSpacesZerosPolicy enumerator
    /// The EDILeadingSpacesZerosPolicy enumerator provides the different EDILeadingSpacesZerosPolicy values
    /// </summary>
    internal enum EDILeadingSpacesZerosPolicy
    {
        /// <summary>
        /// Describes how leading spaces and zeros are handled in fields. The number is the stored
        /// value.
        /// </summary>
        [Description("Not Allowed")]
        NotAllowed = 0,

        [Description("Allowed")]
        Allowed = 1,

        [Description("Trim")]
        Trim = 2
    }
}
