/*
 * Validates the add-in's license and stores it on disk. GetLicense rebuilds the license key from
 * two hidden files in the machine-wide application folder and checks it with CryptoLicense. It
 * then parses the embedded user data and either accepts a trial or requires the licensed machine
 * name to match. Every failure shows a message box and then throws LicenseException. On success it
 * fills GlobalHelper.LicenseInfo. StoreLicenseFile writes the key split at charSPLITCount across
 * the same two files, ExtractLicenseFromSecretLocation joins them back, and DeleteLicenseFile
 * removes the whole folder.
 */
using System;
using System.ComponentModel;
using LogicNP.CryptoLicensing;
using Zalvofen.BizTalkNoS.Addin.License;
using System.Windows.Forms;
using log4net;
using Zalvofen.BizTalkNoS.Addin.Helper;
using System.IO;

namespace Zalvofen.BizTalkNoS.Addin.License
{
    public class BizTalkNoSLicenseProvider : LicenseProvider
    {
        #region Fields

        /// <summary>
        /// Split point of the stored key. For a 25-character key, the first file gets characters 0
        /// to 9 and the second gets characters 10 to 24, 15 characters in all.
        /// </summary>
        internal static int charSPLITCount = 10;

        /// <summary>
        /// Status values compared with license.Status to choose a specific message and error code.
        /// </summary>
        private const LicenseStatus MachineMismatchStatus = (LicenseStatus)4;
        private const LicenseStatus TrialExpiredStatus = (LicenseStatus)16;
        private const LicenseStatus DateTamperedStatus = (LicenseStatus)2097152;

        #endregion

        #region Overriated Members

        /// <summary>
        /// Delegates to GetNoSLicense, so failure always ends in a LicenseException whatever
        /// allowExceptions says.
        /// </summary>
        public override System.ComponentModel.License GetLicense(System.ComponentModel.LicenseContext context, System.Type type, object instance, bool allowExceptions)
        {
            return GetNoSLicense(type, instance);
        }

        private static System.ComponentModel.License GetNoSLicense(System.Type type, object instance)
        {
            string validationKey = LicenseKeys.VALIDATION_KEY;

            // Reading the key also resets and then refills OrderNumber and LicenseCode in
            // GlobalHelper.LicenseInfo.
            string licenseKey= ExtractLicenseFromSecretLocation();

            var license = new CryptoLicense(licenseKey, validationKey);
            // The user data is parsed before the status check, so malformed user data can throw
            // here before any license message is shown.
            var licenseStructure = LicenseChecks.ParseLicenseKey(license);
            
            // Each rejected status blocks on a message box before throwing. Statuses other than
            // the three named ones fall through to the generic message at the end.
            if (license.Status != LicenseStatus.Valid)
            {
                if (license.Status == MachineMismatchStatus)
                {
                    // License is bound to a different machine.                    
                    MessageBox.Show("Valid License Required (Code:0x3001).", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    throw new LicenseException(type, instance, "Valid License Required (Code:0x3001).");
                }
                if (license.Status == TrialExpiredStatus)
                {
                    // Trial expired.
                    MessageBox.Show("Valid License Required. Your trial or subscription period expired. (Code:0x3002).", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    throw new LicenseException(type, instance, "Valid License Required. Your trial or subscription period expired. (Code:0x3002).");
                }
                if (license.Status == DateTamperedStatus)
                {
                    // The system date appears to have been tampered.
                    MessageBox.Show("Valid License Required. We detected date tampering in the system during trial/subscription period. (Code:0x3003).", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw new LicenseException(type, null, "Valid License Required. We detected date tampering in the system during trial/subscription period. (Code:0x3003).");
                }

                // Any other status means the license could not be verified.
                MessageBox.Show("Valid License Required.", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                throw new LicenseException(type, instance, "Valid License Required.");
            }
            // A trial skips the machine-name check. isTrialLicense is only ever set to true here,
            // never reset.
            if (licenseStructure.LicenseEdition == LicenseEdition.Trial)
            {
                GlobalHelper.isTrialLicense = true;
            }
            else
            {
                ValidateLicense(licenseStructure, type);
            }

            BizTalkNoSLicense objBizTalkNoSLicense = new BizTalkNoSLicense(licenseKey);
            objBizTalkNoSLicense.LicenseStructure = licenseStructure;

            // Copies display details into the shared LicenseInfo only after every check has
            // passed.
            GlobalHelper.LicenseInfo.UserName = objBizTalkNoSLicense.LicenseStructure.UserName;
            GlobalHelper.LicenseInfo.Email = objBizTalkNoSLicense.LicenseStructure.Email;
            GlobalHelper.LicenseInfo.ExpiryDateTime = license.DateExpires.ToShortDateString(); ;

            return objBizTalkNoSLicense;
        }

        /// <summary>
        /// Reverses StoreLicenseFile. For example, a first file of "ABCDEFGHIJ,ORD1" and a second
        /// of "KLMNO,LC9" give the key "ABCDEFGHIJKLMNO", order number "ORD1" and license code
        /// "LC9". A missing file adds an empty part.
        /// </summary>
        private static string ExtractLicenseFromSecretLocation()
        {
            string licenseKey1ContentWithOrderNumber, licenseKey2ContentWithLicenseNumber;

            GlobalHelper.LicenseInfo.OrderNumber = string.Empty;
            GlobalHelper.LicenseInfo.LicenseCode = string.Empty;

            // Constructing with isLicense true creates the license folders if they are absent,
            // before any read.
            FileHelper objLicenseHelper = new FileHelper(GlobalHelper.CompanyName, GlobalHelper.AddinName, true);

            licenseKey1ContentWithOrderNumber = objLicenseHelper.GetFileInfo(objLicenseHelper.CommonApplicationFolderPath + GlobalHelper.licenseKey1);

            licenseKey2ContentWithLicenseNumber = objLicenseHelper.GetFileInfo(objLicenseHelper.CommonApplicationFolderPath + GlobalHelper.licenseKey2);

            // Keeps only the text before the first comma of each file.
            string licenseKeyContent = licenseKey1ContentWithOrderNumber.Split(',')[0];

            licenseKeyContent += licenseKey2ContentWithLicenseNumber.Split(',')[0];

            // Only the text between the first and second commas becomes the order number; anything
            // after a second comma is dropped.
            if (licenseKey1ContentWithOrderNumber.Split(',').Length > 1)
            {
                GlobalHelper.LicenseInfo.OrderNumber = licenseKey1ContentWithOrderNumber.Split(',')[1];
            }

            if (licenseKey2ContentWithLicenseNumber.Split(',').Length > 1)
            {
                GlobalHelper.LicenseInfo.LicenseCode = licenseKey2ContentWithLicenseNumber.Split(',')[1];
            }


            return licenseKeyContent;
        }

        /// <summary>
        /// Method will store the license key to the secure location
        /// </summary>
        /// <param name="licenseKey"></param>
        /// <param name="orderNumber"></param>
        /// <param name="licenseCode"></param>
        internal void StoreLicenseFile(string licenseKey, string orderNumber, string licenseCode)
        {
            FileHelper objFileHelper = new FileHelper(GlobalHelper.CompanyName, GlobalHelper.AddinName, true);

            //First part=0 to charSPLITCount-1
            //Second part=charSPLITCount to end
            string licenseKeyPart1 = licenseKey.Substring(0, charSPLITCount) + "," + orderNumber;

            string licenseKeyPart2 = licenseKey.Substring(charSPLITCount, licenseKey.Length - charSPLITCount) + "," + licenseCode;

            string licenseKeyFile1 = objFileHelper.CommonApplicationFolderPath + GlobalHelper.licenseKey1;
            string licenseKeyFile2 = objFileHelper.CommonApplicationFolderPath + GlobalHelper.licenseKey2;

            objFileHelper.WriteToFile(licenseKeyPart1, licenseKeyFile1);

            objFileHelper.WriteToFile(licenseKeyPart2, licenseKeyFile2);

            // SetAttributes replaces every attribute on the file with Hidden alone.
            File.SetAttributes(licenseKeyFile1, FileAttributes.Hidden);

            File.SetAttributes(licenseKeyFile2, FileAttributes.Hidden);

            GlobalHelper.LicenseInfo.OrderNumber = orderNumber;
            GlobalHelper.LicenseInfo.LicenseCode = licenseCode;
        }

        /// <summary>
        /// Method will delete the license files saved at secret location.
        /// </summary>
        internal void DeleteLicenseFile()
        {
            // The constructor first re-creates the folders if missing. The recursive delete then
            // removes the whole common application folder, including both key files and the "//1"
            // folder.
            FileHelper objLicenseHelper = new FileHelper(GlobalHelper.CompanyName, GlobalHelper.AddinName, true);

            if (System.IO.Directory.Exists(objLicenseHelper.CommonApplicationFolderPath))
                System.IO.Directory.Delete(objLicenseHelper.CommonApplicationFolderPath, true);
        }

        /// <summary>
        /// Validate all edition other than trial
        /// </summary>
        private static void ValidateLicense(LicenseStructure licenseStructure, Type type)
        {
            // Compares case-insensitively under the current culture; a trial license never reaches
            // this check.
            if (!string.Equals(licenseStructure.MachineName, Environment.MachineName, StringComparison.CurrentCultureIgnoreCase))
                throw new LicenseException(type, null, "Valid License Required. Machine name not matching.");
        }

        private static string ExtractTwoMajorVersion(string version)
        { 
            string[] bizVersion = version.Split('.');
            
            if (bizVersion.Length > 1)
            {
                return bizVersion[0].Trim() + "." + bizVersion[1];                                
            }
            return string.Empty;
        }

        #endregion
    }
}
