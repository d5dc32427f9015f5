using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDISecurityQualifiers enumerator
    /// The EDISecurityQualifiers enumerator provides the different EDISecurityQualifiers values
    /// </summary>
    internal enum EDISecurityQualifiers
    {
        /// <summary>
        /// Each description begins with its code, and the value matches it. There is no 02, so 3
        /// follows 1.
        /// </summary>
        [Description("00-No Security Information Present")]
        NoSecurity = 0,

        [Description("01-Password")]
        Password = 1,

        [Description("03-Password (for backward compatibility)")]
        PasswordBackwardCompatibility = 3
    }
}
