using System;
using System.Reflection;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;

namespace RenreTro.Tests
{
    // The rules engine operations of 032's business layer, as 040's RulesEngineService calls them.
    public class BusinessRulesTests
    {
        // GetPolicyEngineVersions (no licence check) reads the rules database from the environment's group (adm_Group)
        // and gives each engine version of a policy its deployment history from that database.
        [Fact]
        public void PolicyEngineVersionCarriesItsDeploymentHistoryFromTheRulesDatabase()
        {
            string environment = AddEnvironment().ToString(), policy = "Policy" + Guid.NewGuid().ToString("N");
            SqlOn("BizTalkRuleEngineDb", "INSERT INTO re_deployment_history (strName, nMajor, nMinor, bDeployedInd, dtTimeStamp) VALUES (@p0, 1, 2, 1, '2024-05-06 07:08:09.457')", policy);
            // The policy saved as SavePolicy saves it behind its licence check.
            object composer = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.BRE.BusinessRuleComposer", true),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { RestHelper.EnrichBizTalkEnvironmentSetting(environment) }, null);
            Call(composer, "SavePolicy", environment, null, policy, "1", "2",
                "<brl xmlns=\"http://schemas.microsoft.com/businessruleslanguage/2002\"><ruleset name=\"" + policy + "\"><version major=\"1\" minor=\"2\" /></ruleset></brl>");

            BREVersion version = Assert.Single(RulesEngineBusinessService.GetPolicyEngineVersions(environment, policy).versions);
            BREDeploymentHistory deployment = Assert.Single(version.deploymentHistory);
            Assert.Equal(new object[] { 1L, 2L, BREPolicyStatus.Deployed, "2024-05-06T07:08:09.457" },
                new object[] { deployment.majorRevision, deployment.minorRevision, deployment.status, deployment.timestamp });
        }
    }
}
