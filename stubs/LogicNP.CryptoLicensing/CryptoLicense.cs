// Stand-in for LogicNP.CryptoLicensing: the licence type the project's licence providers read.
// It never validates a key: Status is never Valid and no user data is decoded, so every licence
// check in the project fails as it would for a key that cannot be verified.
using System;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStatus
    {
        // The stand-in's own value: the key was not validated.
        NotValidated,
        Valid,
        Expired,
        Suspicious,
        InvalidInstallationData
    }

    public class CryptoLicense
    {
        public CryptoLicense(string licenseCode, string validationKey)
        {
        }

        public LicenseStatus Status
        {
            get { return LicenseStatus.NotValidated; }
        }

        public string UserData
        {
            get { return string.Empty; }
        }

        public DateTime DateExpires
        {
            get { return DateTime.MinValue; }
        }
    }
}
