/*
 * Validates the license stored for a BizTalk environment through the System.ComponentModel license
 * provider model. GetLicense forwards to a static routine that casts the passed instance to
 * BizTalkEnvironmentSetting, reads that environment's license key from the admin database by its
 * id, and has CryptoLicense verify it against a fixed validation key. A key whose status is not
 * Valid ends in a LicenseException; otherwise the parsed LicenseStructure goes to the check for
 * its edition. On success the key and structure are wrapped in a RenreTroLicense for the caller.
 */
using System;
using System.ComponentModel;
using LogicNP.CryptoLicensing;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;

namespace Zalvofen.RenreTro.BusinessService.License
{
    /// <summary>
    /// Carries the raw key alongside the parsed structure; it holds no unmanaged resources, so
    /// Dispose has nothing to release.
    /// </summary>
    public class RenreTroLicense : System.ComponentModel.License
    {
        private readonly string licenseKey = string.Empty;

        public RenreTroLicense(string licenseKey)
        {
            this.licenseKey = licenseKey;
        }

        public override void Dispose()
        {

        }

        public override string LicenseKey
        {
            get { return licenseKey; }
        }

        public LicenseStructure LicenseStructure { get; set; }

    }

    public class RenreTroLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// The context and allowExceptions arguments are ignored; failures surface as exceptions
        /// and this never returns null.
        /// </summary>
        public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return GetRenreTroLicense(type, instance);
        }

        private static System.ComponentModel.License GetRenreTroLicense(Type type, object instance)
        {
            // The instance must be the environment being licensed; a null gets a plain Exception,
            // not a LicenseException.
            if (instance == null)
            {
                throw new Exception("BizTalk environment detail is not passed for the license validation");
            }

            // A direct cast, so any other object type throws InvalidCastException here.
            BizTalkEnvironmentSetting environment = (BizTalkEnvironmentSetting)instance;
            string validationKey = LicenseKeys.VALIDATION_KEY;

            string licenseKey = GetLicenseKey(environment);

            var license = new CryptoLicense(licenseKey, validationKey);
            var licenseStructure = LicenseChecks.ParseLicenseKey(license);

            // Each listed non-valid status has its own message and code; any other status falls
            // through to the generic message.
            if (license.Status != LicenseStatus.Valid)
            {
                if (license.Status == LicenseStatus.Expired)
                {
                    throw new LicenseException(type, instance, "Valid License Required (Code:0x3001).");
                }
                else if (license.Status == LicenseStatus.Suspicious)
                {
                    throw new LicenseException(type, instance, "Valid License Required. Your trial or subscription period expired. (Code:0x3002).");
                }
                else if (license.Status == LicenseStatus.InvalidInstallationData)
                {
                    throw new LicenseException(type, null, "Valid License Required. We detected date tampering in the system during trial/subscription period. (Code:0x3003).");
                }
                else
                {
                    throw new LicenseException(type, instance, "Valid License Required.");
                }
            }

            // Trial, Partner and ProductSpecialist share one check. The values these checks return
            // are discarded, so the license below is issued unless a check throws.
            if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.Trial || licenseStructure.LicenseEdition == RenreTroLicenseEdition.Partner || licenseStructure.LicenseEdition == RenreTroLicenseEdition.ProductSpecialist)
            {
                LicenseChecks.IsTrialEditionCheckPassed(licenseStructure, type, environment);
            }
            else
            {
                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.Unknown)
                {
                    LicenseChecks.IsUnknowEditionCheckPassed(licenseStructure, type, environment);
                }
                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.Developer)
                {
                    LicenseChecks.IsDeveloperEditionCheckPassed(licenseStructure, type, environment);
                }

                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.Standard)
                {
                    LicenseChecks.IsStandardEditionCheckPassed(licenseStructure, type, environment);
                }

                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.Enterprise)
                {
                    LicenseChecks.IsEnterpriseEditionCheckPassed(licenseStructure, type, environment);
                }

                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.StandardSubscription)
                {
                    LicenseChecks.IsStandardSubscriptionEditionCheckPassed(licenseStructure, type, environment);
                }

                if (licenseStructure.LicenseEdition == RenreTroLicenseEdition.EnterpriseSubscription)
                {
                    LicenseChecks.IsEnterpriseSubscriptionEditionCheckPassed(licenseStructure, type, environment);
                }
            }
            // Callers read the parsed limits and feature access through LicenseStructure on this
            // object.
            return new RenreTroLicense(licenseKey)
            {
                LicenseStructure = licenseStructure
            };
        }

        private static string GetLicenseKey(RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting environment)
        {
            // The stored key is looked up by the environment's id, so each environment is
            // validated against its own database entry.
            return Managers.Database.B360Database.AdminDb.GetLicenseKey(environment.id);
        }
    }

    internal class LicenseKeys
    {
        internal static string VALIDATION_KEY = "<LICENSE_VALIDATION_KEY>";
    }

}
