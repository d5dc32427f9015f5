/*
 * Turns CryptoLicense user data, a '|'-separated list of key:value pairs, into a LicenseStructure.
 * Also holds the validation key that GetNoSLicense passes to CryptoLicense with the license text.
 */
using log4net;
using LogicNP.CryptoLicensing;
using System;

namespace Zalvofen.BizTalkNoS.Addin.License
{
    class LicenseChecks
    {
        internal static LicenseStructure ParseLicenseKey(CryptoLicense license)
        {
            string userData = license.UserData;
            // For example, "username:u1|edition:trial" sets UserName to "u1" and LicenseEdition to
            // Trial. Keys that are missing leave their strings null and the edition at its
            // default.
            string[] kvp = userData.Split('|');
            
            LicenseStructure licenseStructure = new LicenseStructure();


            foreach (var item in kvp)
            {
                // For a recognised key, only the text between the first and second colons is kept,
                // and a recognised key with no colon throws IndexOutOfRangeException. Unknown keys
                // are ignored, and a repeated key overwrites the earlier value.
                string[] userInfo = item.Split(':');

                if (userInfo[0] == "company")
                    licenseStructure.Company = userInfo[1];

                if (userInfo[0] == "username")
                    licenseStructure.UserName = userInfo[1];

                if (userInfo[0] == "email")
                    licenseStructure.Email = userInfo[1];

                if (userInfo[0] == "edition")
                {
                    if (string.IsNullOrEmpty(userInfo[1]))
                        licenseStructure.LicenseEdition = LicenseEdition.Unknown;
                    else
                        licenseStructure.LicenseEdition = (LicenseEdition)Enum.Parse(typeof(LicenseEdition), userInfo[1], true);
                }

                if (userInfo[0] == "machine")
                    licenseStructure.MachineName = userInfo[1];

                if (userInfo[0] == "biztalk_version")
                    licenseStructure.BizTalkServerVersion = userInfo[1];

                if (userInfo[0] == "nos_version")
                    licenseStructure.NoSVersion = userInfo[1];
            }
            
            return licenseStructure;
        }
    }

    class LicenseKeys
    {
        internal static string VALIDATION_KEY = "AMAAMACur2LceItMCT/EyhNmQhgrXXzWWtUGz8B6Rv+cbr8yR7Ot6j7UdlrrDrLb8/VWhAMDAAEAAQ==";
    }
}
