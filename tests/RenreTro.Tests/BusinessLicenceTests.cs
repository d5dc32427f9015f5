using System;
using System.ComponentModel;
using LogicNP.CryptoLicensing;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main;

namespace RenreTro.Tests
{
    // The licence rules of LicenseChecks, called as RenreTroLicenseProvider and AdminBusinessService call them, and
    // the business services that refuse a job without a licence.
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

        // Creating an alarm passes the API security and licence check before it writes anything; with no valid
        // licence key for the environment here it is refused and the alarm is not stored.
        [Fact]
        public void AlarmIsNotCreatedWithoutALicence()
        {
            string id = AddEnvironment().ToString();
            var environment = new BizTalkEnvironmentSetting { id = id, name = "Unlicensed", mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" };
            var alarm = new UserAlarm { name = "Refused" + Guid.NewGuid().ToString("N") };

            AlertServiceResponse response = null;
            Exception refused = Record.Exception(() => response = Zalvofen.RenreTro.BusinessService.Main.Rest.AlertBusinessService.CreateUserAlarm(environment, alarm));

            Assert.True(refused != null || !response.success, "the alarm was created");
            Assert.False(Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb.IsAlarmExists(alarm.name, id));
        }

        // An admin operation that names an environment is refused by the licence check of AdminBusinessService (its
        // licence provider), not by a failure of the check itself.
        [Fact]
        public void AdminOperationOfAnEnvironmentIsRefusedWithoutALicence()
        {
            string id = AddEnvironment().ToString();

            var refused = Assert.Throws<LicenseException>(() => AdminBusinessService.GetProfile(id));
            Assert.StartsWith("Valid License Required", refused.Message);
        }

        // The analytics service operations that name no environment pass no environment to the licence check: the
        // role map spares them that check, and a super user gets their answer.
        [Fact]
        public void AnalyticsOperationWithoutAnEnvironmentAnswersASuperUser()
        {
            SignInAsSuperUser();

            var response = Zalvofen.RenreTro.BusinessService.Main.Rest.AnalyticsDataBusinessService.GetDtaMasterCounters();

            Assert.True(response.success);
            Assert.NotEmpty(response.dtaCounters);
        }

        // A status change of a send port, called as the SOAP service calls it, passes the API security and licence
        // check before it touches the catalog; with no licence here, the port in the management database (the
        // ExplorerOM stand-in's catalog) stays unenlisted.
        [Fact]
        public void SendPortIsNotStoppedWithoutALicence()
        {
            var setting = new BizTalkEnvironmentSetting { id = "app-test", mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" };
            string application = DeployApplication();

            var service = new BizTalkApplicationBusinessService(new BizTalkApplicationServiceRequest
            {
                applicationName = application,
                context = new BaseRequestContext { environmentSettings = setting }
            });
            Exception refused = Record.Exception(() => service.ChangeSendPortStatus(
                new SendPortCollection { new SendPort { name = application + "Out", applicationName = application } }, SendPortOperation.Stop));

            Assert.NotNull(refused);
            Assert.Equal(Microsoft.BizTalk.ExplorerOM.PortStatus.Bound, Catalog().SendPorts[application + "Out"].Status);
        }
    }
}
