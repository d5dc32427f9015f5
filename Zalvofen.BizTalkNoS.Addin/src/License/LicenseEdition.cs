namespace Zalvofen.BizTalkNoS.Addin.License
{
    internal enum LicenseEdition
    {
        /// <summary>
        /// Default value, meaning the edition has not been determined.
        /// </summary>
        Unknown,
        /// <summary>
        /// Represents an unregistered (free) version.
        /// </summary>
        Trial,
        /// <summary>
        /// Represents a licensed version.
        /// </summary>
        Commercial
    }
}
