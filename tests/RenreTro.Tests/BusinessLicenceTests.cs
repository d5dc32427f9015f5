using System.ComponentModel;
using LogicNP.CryptoLicensing;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main;

namespace RenreTro.Tests
{
    // The licence rules of LicenseChecks, called as RenreTroLicenseProvider and AdminBusinessService call them.
    public class BusinessLicenceTests
    {
        private static readonly BizTalkEnvironmentSetting Environment = new BizTalkEnvironmentSetting
        {
            id = "5b0e6c63-3c55-4a4c-9d0e-3f3c1d1b2a10",
            name = "Test",
            mgmtDbSqlInstanceName = "SQLTEST",
            mgmtDbName = "BizTalkMgmtDb"
        };

        private static LicenseStructure Licence(RenreTroLicenseEdition edition, string sqlInstance, string environmentType)
        {
            return new LicenseStructure
            {
                LicenseEdition = edition,
                SqlInstance = sqlInstance,
                MgmtDbName = "BizTalkMgmtDb",
                EnvironmentType = environmentType,
                MaxBizTalkServers = 2
            };
        }

        // A stored key that does not validate shows no edition, expiry details or licence holder in the profile.
        [Fact]
        public void UnvalidatedKeyIsRefused()
        {
            const string storedKey = "any-stored-licence-key";

            Assert.Equal(RenreTroLicenseEdition.Unknown, LicenseChecks.GetEnvironemntLicenseEdition(storedKey));
            Assert.Null(LicenseChecks.GetAdditionalLicenseInfo(storedKey));
            var parsed = LicenseChecks.ParseLicenseKey(new CryptoLicense(storedKey, string.Empty));
            Assert.Equal(RenreTroLicenseEdition.Unknown, parsed.LicenseEdition);
            Assert.Null(parsed.FeaturesAccess);
            Assert.Throws<LicenseException>(() => LicenseChecks.IsUnknowEditionCheckPassed(parsed, typeof(AdminBusinessService), Environment));
        }

        // The developer edition is for non-production environments only.
        [Fact]
        public void DeveloperEditionIsRefusedForProduction()
        {
            var licence = Licence(RenreTroLicenseEdition.Developer, "SQLTEST", "Production");

            Assert.Throws<LicenseException>(() => LicenseChecks.IsDeveloperEditionCheckPassed(licence, typeof(AdminBusinessService), Environment));
        }

        // A licence is bound to the management database it was issued for, whatever its edition.
        [Fact]
        public void LicenceOfAnotherEnvironmentIsRefused()
        {
            foreach (var edition in new[] { RenreTroLicenseEdition.Trial, RenreTroLicenseEdition.Standard, RenreTroLicenseEdition.Enterprise, RenreTroLicenseEdition.StandardSubscription, RenreTroLicenseEdition.EnterpriseSubscription, RenreTroLicenseEdition.Developer })
            {
                var licence = Licence(edition, "OTHERSQL", "Non-Production");
                var type = typeof(AdminBusinessService);

                Assert.Throws<LicenseException>(() =>
                {
                    switch (edition)
                    {
                        case RenreTroLicenseEdition.Trial: LicenseChecks.IsTrialEditionCheckPassed(licence, type, Environment); break;
                        case RenreTroLicenseEdition.Standard: LicenseChecks.IsStandardEditionCheckPassed(licence, type, Environment); break;
                        case RenreTroLicenseEdition.Enterprise: LicenseChecks.IsEnterpriseEditionCheckPassed(licence, type, Environment); break;
                        case RenreTroLicenseEdition.StandardSubscription: LicenseChecks.IsStandardSubscriptionEditionCheckPassed(licence, type, Environment); break;
                        case RenreTroLicenseEdition.EnterpriseSubscription: LicenseChecks.IsEnterpriseSubscriptionEditionCheckPassed(licence, type, Environment); break;
                        default: LicenseChecks.IsDeveloperEditionCheckPassed(licence, type, Environment); break;
                    }
                });
            }
        }
    }
}
