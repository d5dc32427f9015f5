namespace Zalvofen.BizTalkNoS.Addin.License
{
    /// <summary>
    /// Holds the license fields that LicenseChecks.ParseLicenseKey reads from the key's user data.
    /// Fields whose names are absent remain null.
    /// </summary>
    class LicenseStructure
    {
        /// <summary>
        /// Company the license is generated for
        /// </summary>
        internal string Company { get; set; }

        /// <summary>
        /// UserName the license is generated for
        /// </summary>
        internal string UserName { get; set; }
        
        /// <summary>
        /// Email of whom license is generated for
        /// </summary>
        internal string Email { get; set; }

        /// <summary>
        /// Indicates the license edition
        /// </summary>
        internal LicenseEdition LicenseEdition { get; set; }

        /// <summary>
        /// Machine name the license is generated for
        /// </summary>
        internal string MachineName { get; set; }

        /// <summary>
        /// BizTalkServer version of the license is generated for
        /// </summary>
        internal string BizTalkServerVersion { get; set; }

        /// <summary>
        /// NoS version the license is generated for
        /// </summary>
        internal string NoSVersion { get; set; }
    }
}
