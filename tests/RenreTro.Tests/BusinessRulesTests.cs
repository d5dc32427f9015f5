using System;
using System.Linq;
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

        // SavePolicy hands the policy's rules language to the engine's store as bytes: a name with a letter outside ASCII
        // reaches the store as it was typed.
        [Fact]
        public void PolicyNamedWithANonAsciiLetterIsStoredInTheEngineUnderThatName()
        {
            string environment = AddEnvironment().ToString(), policy = "Prüfung" + Guid.NewGuid().ToString("N");
            object composer = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.BRE.BusinessRuleComposer", true),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { RestHelper.EnrichBizTalkEnvironmentSetting(environment) }, null);

            Call(composer, "SavePolicy", environment, null, policy, "1", "0",
                "<brl xmlns=\"http://schemas.microsoft.com/businessruleslanguage/2002\"><ruleset name=\"" + policy + "\"><version major=\"1\" minor=\"0\" /></ruleset></brl>");

            Assert.Contains(policy, (BREPolicyEngineNameList)Call(composer, "GetAllPoliciesFromEngine", environment));
        }

        // An application's policies are its resources in the management database (adpl_sat, a row per version), deployed as
        // the rules database's history has them. Behind their licence checks, GetPoliciesForApplication lists the policy
        // and BizTalkApplicationService GetRulePolicies (032's ExplorerOMManager) its versions with the deployed one;
        // GetApplicationPolicyVersionsFromDb gives the application's versions of it.
        [Fact]
        public void ApplicationPoliciesAreItsResourcesInTheManagementDatabase()
        {
            string environment = AddEnvironment().ToString(), application = DeployApplication(), policy = "Policy" + Guid.NewGuid().ToString("N");
            SqlOn("BizTalkMgmtDb", "INSERT INTO adpl_sat (applicationId, luid, type) SELECT nID, @p1 + '/1.0', 'Policy' FROM bts_application WHERE nvcName = @p0;" +
                "INSERT INTO adpl_sat (applicationId, luid, type) SELECT nID, @p1 + '/1.1', 'Policy' FROM bts_application WHERE nvcName = @p0", application, policy);
            SqlOn("BizTalkRuleEngineDb", "INSERT INTO re_deployment_history (strName, nMajor, nMinor, bDeployedInd) VALUES (@p0, 1, 1, 1)", policy);
            var settings = RestHelper.EnrichBizTalkEnvironmentSetting(environment);
            object composer = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.BRE.BusinessRuleComposer", true),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { settings }, null);
            foreach (string minor in new[] { "0", "1" })
                Call(composer, "SavePolicy", environment, null, policy, "1", minor,
                    "<brl xmlns=\"http://schemas.microsoft.com/businessruleslanguage/2002\"><ruleset name=\"" + policy + "\"><version major=\"1\" minor=\"" + minor + "\" /></ruleset></brl>");
            object manager = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM.ExplorerOMManager", true),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { settings }, null);

            Assert.Equal(new[] { policy }, ((BREPolicyNameList)Call(composer, "GetPoliciesForApplication", environment, application)).Distinct());
            Assert.Equal(new[] { "1.0 Unknown", "1.1 Deployed" }, ((BREPolicyList)Call(manager, "GetRulePolicies", application)).Select(p => p.majorRevision + "." + p.minorRevision + " " + p.published));
            Assert.Equal(new[] { "1.0", "1.1" }, RulesEngineBusinessService.GetApplicationPolicyVersionsFromDb(environment, policy, application).versions.Select(v => v.versionMajor + "." + v.versioMinor));
        }
    }
}
