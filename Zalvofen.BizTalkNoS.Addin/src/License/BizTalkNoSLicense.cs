using System.ComponentModel;
using System.Security;

namespace Zalvofen.BizTalkNoS.Addin.License
{
    /// <summary>
    /// License class to host the license instance for NoS.
    /// </summary>
    class BizTalkNoSLicense : System.ComponentModel.License
    {
        readonly string licenseKey = string.Empty;

        /// <summary>
        /// Keeps the verified key so that LicenseKey can return it after the license files are
        /// read.
        /// </summary>
        public BizTalkNoSLicense(string licenseKey)
        {
            this.licenseKey = licenseKey;
        }

        public override void Dispose()
        { 
        
        }

        /// <summary>
        /// Returns Licensekey used for licensing BizTalkNoS
        /// </summary>
        public override string LicenseKey
        {
            get { return licenseKey; }
        }

        /// <summary>
        /// Holds the fields parsed from the key's user data, filled in by the provider after
        /// verification.
        /// </summary>
        public LicenseStructure LicenseStructure { get; set; }
    }
}
