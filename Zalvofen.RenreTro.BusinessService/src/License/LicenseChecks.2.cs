/*
 * Turns a CryptoLicensing key into a LicenseStructure and checks it against one BizTalk
 * environment per edition. ParseLicenseKey reads the key's user data into the structure. The
 * edition methods then combine the three private checks, which throw LicenseException on failure.
 * Two of those checks count servers or applications through BizTalkMgmtDb, so they query the
 * management database on every call. Helpers that take a stored key string validate it with
 * LicenseKeys.VALIDATION_KEY and return Unknown or null when its status is not Valid;
 * GetLicenseExpirtyDate does no such check.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using LogicNP.CryptoLicensing;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.License
{
    /// <summary>
    /// Reads the details of a licence key and holds the rules each edition must meet for one
    /// BizTalk environment. A failed rule throws LicenseException.
    /// </summary>
    public static class LicenseChecks
    {
        /// <summary>
        /// User data has the form "name:value|name:value"; features holds the LicensePolicy as JSON.
        /// A licence without an edition is Unknown.
        /// </summary>
        public static LicenseStructure ParseLicenseKey(CryptoLicense license)
        {
            // A key with no "edition" pair keeps this Unknown, and every other field keeps its
            // default when its name is absent.
            var licenseStructure = new LicenseStructure { LicenseEdition = RenreTroLicenseEdition.Unknown };
            // Null user data becomes empty, and splitting an empty string yields one empty item,
            // which has no colon and is skipped, so the result is an all-default structure.
            var userData = license.UserData ?? string.Empty;

            foreach (var item in userData.Split('|'))
            {
                // Splitting into at most 2 parts cuts only at the first colon, so a value may
                // itself hold colons; "features:{"a":1}" gives name "features" and value
                // "{"a":1}".
                var userInfo = item.Split(new[] { ':' }, 2);
                // Items without a colon, including the empty ones from "||" or a trailing bar, are
                // ignored.
                if (userInfo.Length < 2) continue;
                var value = userInfo[1];

                // Names match case-sensitively, unknown names are ignored, and a name given twice
                // keeps its last value.
                switch (userInfo[0])
                {
                    case "company": licenseStructure.Company = value; break;
                    case "domain": licenseStructure.Domain = value; break;
                    case "sqlinstance": licenseStructure.SqlInstance = value; break;
                    case "mgmtdb": licenseStructure.MgmtDbName = value; break;
                    case "edition":
                        // Enum.Parse ignores case, so "standard" and "Standard" both parse; a name
                        // outside RenreTroLicenseEdition throws ArgumentException out of this
                        // method, not LicenseException.
                        licenseStructure.LicenseEdition = string.IsNullOrEmpty(value)
                            ? RenreTroLicenseEdition.Unknown
                            : (RenreTroLicenseEdition)Enum.Parse(typeof(RenreTroLicenseEdition), value, true);
                        break;
                    // int.Parse throws FormatException on empty or non-numeric text and
                    // OverflowException beyond the Int32 range, and the exception leaves
                    // ParseLicenseKey.
                    case "max_applications": licenseStructure.MaxApplications = int.Parse(value); break;
                    case "max_servers": licenseStructure.MaxBizTalkServers = int.Parse(value); break;
                    case "biztalk_version": licenseStructure.BizTalkVersion = value; break;
                    case "renretro_version": licenseStructure.RenreTroVersion = value; break;
                    case "partner_name": licenseStructure.PartnerName = value; break;
                    case "partner_country": licenseStructure.PartnerCountry = value; break;
                    case "ps_name": licenseStructure.ProductSpecialistName = value; break;
                    case "ps_country": licenseStructure.ProductSpecialistCountry = value; break;
                    case "environment_type": licenseStructure.EnvironmentType = value; break;
                    case "features":
                        // The value is read as UTF-8 JSON into LicensePolicy; malformed JSON makes
                        // ReadObject throw instead of leaving FeaturesAccess null.
                        using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(value)))
                        {
                            licenseStructure.FeaturesAccess = (LicensePolicy)new DataContractJsonSerializer(typeof(LicensePolicy)).ReadObject(stream);
                        }
                        break;
                }
            }

            return licenseStructure;
        }

        /// <summary>
        /// Trial, partner and product specialist licences: bound to the environment, with the
        /// server and application limits of the key.
        /// </summary>
        public static bool IsTrialEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            // The environment match runs first, so a key issued for another database fails before
            // any server or application count is queried.
            CheckEnvironment(licenseStructure, type, environment);
            CheckServerLimit(licenseStructure, type, environment);
            CheckApplicationLimit(licenseStructure, type, environment);
            return true;
        }

        /// <summary>
        /// A licence whose edition cannot be read never passes.
        /// </summary>
        public static bool IsUnknowEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            // Throws on every call; the bool return type only matches the signature of the other
            // edition checks.
            throw new LicenseException(type, environment, "Valid License Required. The license edition is unknown.");
        }

        /// <summary>
        /// Developer licences are for non-production environments only.
        /// </summary>
        public static bool IsDeveloperEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            CheckEnvironment(licenseStructure, type, environment);
            // EnvironmentType is copied unchanged from the key's environment_type pair, so a key
            // without that pair fails here as well as one whose value differs from NonProduction.
            if (licenseStructure.EnvironmentType != LicenseEnvironmentType.NonProduction)
            {
                throw new LicenseException(type, environment, "Valid License Required. The developer edition is for non-production environments only.");
            }
            // Developer licences are checked against the server limit only, not the application
            // limit.
            CheckServerLimit(licenseStructure, type, environment);
            return true;
        }

        public static bool IsStandardEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            CheckEnvironment(licenseStructure, type, environment);
            CheckServerLimit(licenseStructure, type, environment);
            CheckApplicationLimit(licenseStructure, type, environment);
            return true;
        }

        /// <summary>
        /// Enterprise licences limit the servers, not the applications.
        /// </summary>
        public static bool IsEnterpriseEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            CheckEnvironment(licenseStructure, type, environment);
            CheckServerLimit(licenseStructure, type, environment);
            return true;
        }

        /// <summary>
        /// Subscriptions follow their edition; the subscription period is enforced by the key's status.
        /// </summary>
        public static bool IsStandardSubscriptionEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            // Delegating means any change to the standard rules applies to the subscription
            // edition too.
            return IsStandardEditionCheckPassed(licenseStructure, type, environment);
        }

        public static bool IsEnterpriseSubscriptionEditionCheckPassed(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            return IsEnterpriseEditionCheckPassed(licenseStructure, type, environment);
        }

        /// <summary>
        /// The features the environment's licence allows, or null when the licence cannot be read.
        /// </summary>
        public static LicensePolicy GetFeaturesAccessForEnvironment(BizTalkEnvironmentSetting environment)
        {
            try
            {
                // Only LicenseException becomes null; an InvalidCastException from the cast, or
                // any other exception from the provider, propagates to the caller.
                var license = (RenreTroLicense)new RenreTroLicenseProvider().GetLicense(LicenseManager.CurrentContext, typeof(LicenseChecks), environment, true);
                return license.LicenseStructure.FeaturesAccess;
            }
            catch (LicenseException)
            {
                return null;
            }
        }

        /// <summary>
        /// The edition of a stored key; a key that does not validate is Unknown.
        /// </summary>
        public static RenreTroLicenseEdition GetEnvironemntLicenseEdition(string licenseKey)
        {
            // A key whose status is anything but Valid returns Unknown without its user data being
            // parsed.
            var license = new CryptoLicense(licenseKey, LicenseKeys.VALIDATION_KEY);
            if (license.Status != LicenseStatus.Valid)
            {
                return RenreTroLicenseEdition.Unknown;
            }
            // A key that validates can still make ParseLicenseKey throw on a bad edition name,
            // number or features JSON.
            return ParseLicenseKey(license).LicenseEdition;
        }

        public static DateTime GetLicenseExpirtyDate(string licenseKey)
        {
            // No status check here: the expiry date is read even from a key that does not
            // validate.
            return new CryptoLicense(licenseKey, LicenseKeys.VALIDATION_KEY).DateExpires;
        }

        /// <summary>
        /// The licence holder's details of a stored key, or null when the key does not validate.
        /// </summary>
        public static AdditionalLicenseInfo GetAdditionalLicenseInfo(string licenseKey)
        {
            var license = new CryptoLicense(licenseKey, LicenseKeys.VALIDATION_KEY);
            if (license.Status != LicenseStatus.Valid)
            {
                return null;
            }
            var licenseStructure = ParseLicenseKey(license);
            // The limits are returned as text, so a key without max_applications or max_servers
            // reports "0"; the domain pair is exposed as adminitratorGroup.
            return new AdditionalLicenseInfo
            {
                company = licenseStructure.Company,
                environmentType = licenseStructure.EnvironmentType,
                adminitratorGroup = licenseStructure.Domain,
                biztalkServerVersion = licenseStructure.BizTalkVersion,
                partnerName = licenseStructure.PartnerName,
                partnerCountry = licenseStructure.PartnerCountry,
                productSpecName = licenseStructure.ProductSpecialistName,
                productSpecCountry = licenseStructure.ProductSpecialistCountry,
                maxApplications = licenseStructure.MaxApplications.ToString(),
                maxServers = licenseStructure.MaxBizTalkServers.ToString()
            };
        }

        /// <summary>
        /// The key names the management database (SQL instance and database) it was issued for.
        /// </summary>
        private static void CheckEnvironment(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            // The SQL instance and the database name must both match, ignoring case; a key lacking
            // either pair holds null there, which equals only a null setting.
            if (!string.Equals(licenseStructure.SqlInstance, environment.mgmtDbSqlInstanceName, StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(licenseStructure.MgmtDbName, environment.mgmtDbName, StringComparison.OrdinalIgnoreCase))
            {
                throw new LicenseException(type, environment, "Valid License Required. The license is not issued for this BizTalk environment.");
            }
        }

        /// <summary>
        /// The group may not have more servers than the key allows; a non-production environment
        /// no more than the non-production limit.
        /// </summary>
        private static void CheckServerLimit(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            // Example: a NonProduction key with max_servers 0, absent or above
            // NonProductionServerLimit is capped at that limit, while a value within it is kept; a
            // production key with 0 skips the server check.
            var limit = licenseStructure.MaxBizTalkServers;
            if (licenseStructure.EnvironmentType == LicenseEnvironmentType.NonProduction &&
                (limit <= 0 || limit > LicenseConstant.NonProductionServerLimit))
            {
                limit = LicenseConstant.NonProductionServerLimit;
            }
            // A limit of zero or less skips the database query altogether, and otherwise the
            // server names are fetched anew on each call.
            if (limit > 0 && new BizTalkMgmtDb(environment).GetBizTalkServerNames().Count > limit)
            {
                throw new LicenseException(type, environment, string.Format("Valid License Required. The license allows at most {0} BizTalk server(s).", limit));
            }
        }

        private static void CheckApplicationLimit(LicenseStructure licenseStructure, Type type, BizTalkEnvironmentSetting environment)
        {
            var limit = licenseStructure.MaxApplications;
            // Zero or a negative value, as from a key without max_applications, means no limit;
            // with a limit of 10, an eleventh application throws.
            if (limit > 0 && new BizTalkMgmtDb(environment).GetApplicationNames().Count > limit)
            {
                throw new LicenseException(type, environment, string.Format("Valid License Required. The license allows at most {0} BizTalk application(s).", limit));
            }
        }
    }
}
