/*
 * Static service entry points for rule-engine work: listing policies and their versions, reading
 * vocabularies and single policies, saving, publishing, deploying, undeploying and removing
 * policies, checking values and types, listing assemblies and facts, testing a policy and reading
 * the rule audit log. Almost every method follows the same path: it resolves the environment id to
 * a BizTalkEnvironmentSetting, throws if none is found, usually checks the caller against a
 * RuleEngineServiceOperation, builds a fresh BusinessRuleComposer, delegates to it, and wraps the
 * result in a response with success set to true. Operations that change a policy also write a
 * governance audit entry afterwards, with the version given as "major.minor". No state is kept
 * between calls.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Web.Script.Serialization;
using System.Xml.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Main.Rest;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// The attribute names the provider that LicenseManager uses when licensing is validated for
    /// this type. None of the methods shown here call LicenseManager themselves.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class RuleEngineBusinessService
    {
        /// <summary>
        /// Lists policies as the rule engine reports them and returns a BREPolicyEngineNameList.
        /// The database variant below returns a BREPolicyNameList in a different response type
        /// instead. Failures arrive as exceptions, so a response built here always has success set
        /// to true.
        /// </summary>
        public static GetPolicesEngineResponse GetPolicies(string environmentId)
        {
            // The lookup returns null when the id cannot be resolved, which becomes a plain
            // Exception. For example, id "7" gives "Environment Detail cannot be retrieved with
            // the id 7". A null id gives a message ending in "id ", because concatenating null
            // adds nothing.
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            // The operation check runs before the composer is created, so whatever it enforces
            // applies before any rule-engine work starts. Each method passes its own
            // RuleEngineServiceOperation value, which decides which permission is checked.
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAllBusinessRulePolicy);

            // A new composer is created on every call from the resolved setting. Nothing is cached
            // on this static class, so each request works against the environment it named.
            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyEngineNameList policies = ruleComposer.GetAllPoliciesFromEngine(environmentId);

            GetPolicesEngineResponse policesResponse = new GetPolicesEngineResponse
            {
                success = true,
                policies = policies
            };

            return policesResponse;

        }
        /// <summary>
        /// Same path as GetPolicies, but the list comes from the database and is checked against
        /// GetAllBusinessRulewithoutVersion rather than GetAllBusinessRulePolicy.
        /// </summary>
        public static GetPolicesResponse GetPoliciesFromDb(string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAllBusinessRulewithoutVersion);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyNameList policies = ruleComposer.GetAllPoliciesFromDb(environmentId);

            GetPolicesResponse policesResponse = new GetPolicesResponse
            {
                success = true,
                policies = policies
            };

            return policesResponse;

        }

        /// <summary>
        /// Filters the engine's policies by applicationName, which is passed through unchanged. It
        /// is checked against the same operation as the unfiltered GetPolicies.
        /// </summary>
        public static GetPolicesResponse GetPoliciesForApplication(string environmentId, string applicationName)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAllBusinessRulePolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyNameList policies = ruleComposer.GetPoliciesForApplication(environmentId, applicationName);

            GetPolicesResponse policesResponse = new GetPolicesResponse
            {
                success = true,
                policies = policies
            };

            return policesResponse;

        }

        /// <summary>
        /// Database counterpart of GetPoliciesForApplication. It uses the same operation check and
        /// the same response type, so callers cannot tell from the response which source was used.
        /// </summary>
        public static GetPolicesResponse GetPoliciesForApplicationFromDb(string environmentId, string applicationName)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAllBusinessRulePolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyNameList policies = ruleComposer.GetPoliciesForApplicationFromDb(environmentId, applicationName);

            GetPolicesResponse policesResponse = new GetPolicesResponse
            {
                success = true,
                policies = policies
            };

            return policesResponse;

        }

        /// <summary>
        /// Takes policyName before environmentId, while the application variants below take
        /// environmentId first. Keep the order in mind when wiring routes, because both parameters
        /// are strings and a swap still compiles. Returns the engine's version list for the named
        /// policy.
        /// </summary>
        public static GetPolicyVersionsResponse GetPolicyEngineVersions(string policyName, string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            // The composer is built straight after the environment lookup, with no operation check
            // in between.
            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyVersionsList policy = ruleComposer.GetPolicyEngineVersions(policyName, environmentId);

            GetPolicyVersionsResponse policyResponse = new GetPolicyVersionsResponse
            {
                success = true,
                versions = policy
            };

            return policyResponse;
        }

        /// <summary>
        /// Same path and argument order as GetPolicyEngineVersions, but it calls the composer's
        /// GetPolicyVersions instead of GetPolicyEngineVersions.
        /// </summary>
        public static GetPolicyVersionsResponse GetPolicyVersions(string policyName, string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyVersionsList policy = ruleComposer.GetPolicyVersions(policyName, environmentId);

            GetPolicyVersionsResponse policyResponse = new GetPolicyVersionsResponse
            {
                success = true,
                versions = policy
            };

            return policyResponse;
        }

        /// <summary>
        /// Versions of one policy within one application, read from the engine. Here environmentId
        /// comes first, then policyName, then applicationName.
        /// </summary>
        public static GetPolicyVersionsResponse GetApplicationPolicyVersionsFromEngine(string environmentId, string policyName, string applicationName)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyVersionsList policy = ruleComposer.GetApplicationPolicyVersionsFromEngine(environmentId, policyName, applicationName);

            GetPolicyVersionsResponse policyResponse = new GetPolicyVersionsResponse
            {
                success = true,
                versions = policy
            };

            return policyResponse;
        }

        /// <summary>
        /// Database counterpart of GetApplicationPolicyVersionsFromEngine, with the same parameter
        /// order and the same response type.
        /// </summary>
        public static GetPolicyVersionsResponse GetApplicationPolicyVersionsFromDb(string environmentId, string policyName, string applicationName)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            BREPolicyVersionsList policy = ruleComposer.GetApplicationPolicyVersionsFromDb(environmentId, policyName, applicationName);

            GetPolicyVersionsResponse policyResponse = new GetPolicyVersionsResponse
            {
                success = true,
                versions = policy
            };

            return policyResponse;
        }

        /// <summary>
        /// Returns a Message rather than a typed response. GetAllVocabularies takes no environment
        /// id, so the environment reaches it only through the setting given to the composer.
        /// </summary>
        public static Message GetVocab(string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAllVocab);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            XDocument vocabs = ruleComposer.GetAllVocabularies();

            BusinessRulesComposerResponse Response = new BusinessRulesComposerResponse
            {
                success = true,
                vocabs = vocabs
            };

            // CreateJsonStream turns the response, including the XDocument of vocabularies, into a
            // ready-made Message, which the host returns as it is.
            return CreateJsonStream.GetJsonStream(Response);
        }

        /// <summary>
        /// Fetches one policy version as a list of XDocuments. oldName, policyName and both version
        /// strings go to the composer untouched, and nothing here parses or checks them.
        /// </summary>
        public static Message GetSpecificPolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetSpecificPolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            List<XDocument> policy = ruleComposer.GetSpecificPolicy(environmentId, oldName, policyName, versionMajor, versionMinor);

            BusinessRulesComposerResponse Response = new BusinessRulesComposerResponse
            {
                success = true,
                policy = policy
            };

            return CreateJsonStream.GetJsonStream(Response);
        }

        /// <summary>
        /// Hands the brl stream to the composer. This method does not read, rewind or dispose it.
        /// The audit entry is written only after SavePolicy returns, so a failed save leaves no
        /// audit record. If the audit call throws, the exception reaches the caller even though the
        /// save has already run.
        /// </summary>
        public static SavePolicyResponse SavePolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor, Stream brl)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.SavePolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            ruleComposer.SavePolicy(environmentId, oldName, policyName, versionMajor, versionMinor, brl);

            SavePolicyResponse Response = new SavePolicyResponse
            {
                success = true
            };

            // Both parts are joined as strings without parsing, so major "1" and minor "2" give
            // "1.2". A null part formats as empty, so null and "3" give ".3".
            string version = string.Format("{0}.{1}", versionMajor, versionMinor);
            GovernanceHelper objGovernanceHelper = new GovernanceHelper(objBizTalkEnvironmentSetting);
            // Whether oldName is set decides the audit kind. Null or "" records New, and any other
            // value, such as "OrderRules", records Modified.
            if (string.IsNullOrEmpty(oldName))
                objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.New);
            else
                objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.Modified);

            return Response;
        }

        /// <summary>
        /// Passes value and type to the composer and returns its yes/no answer as canConvert. No
        /// operation check is made before the composer is built.
        /// </summary>
        public static CanConvertResponse CanConvert(string value, string type, string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            bool newValue = ruleComposer.CanConvert(value, type);

            CanConvertResponse Response = new CanConvertResponse
            {
                success = true,
                canConvert = newValue
            };

            return Response;
        }

        /// <summary>
        /// Returns whatever type string the composer reports for value. It is checked against the
        /// CheckType operation.
        /// </summary>
        public static CheckTypeResponse CheckType(string value, string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.CheckType);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            string newValue = ruleComposer.CheckType(value);

            CheckTypeResponse Response = new CheckTypeResponse
            {
                success = true,
                type = newValue
            };

            return Response;
        }

        /// <summary>
        /// Deploys the given version, then audits it as Deployed. If DeployPolicy throws, no audit
        /// entry is written and no response is returned.
        /// </summary>
        public static DeployPolicyResponse DeployPolicy(string environmentId, string policyName, string versionMajor, string versionMinor)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.DeployPolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            ruleComposer.DeployPolicy(environmentId, policyName, versionMajor, versionMinor);

            DeployPolicyResponse Response = new DeployPolicyResponse
            {
                success = true
            };

            string version = string.Format("{0}.{1}", versionMajor, versionMinor);
            GovernanceHelper objGovernanceHelper = new GovernanceHelper(objBizTalkEnvironmentSetting);
            objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.Deployed);

            return Response;
        }
        /// <summary>
        /// Mirror of DeployPolicy. It calls UndeployPolicy and audits UnDeployed under the same
        /// "major.minor" version string.
        /// </summary>
        public static UndeployPolicyResponse UndeployPolicy(string environmentId, string policyName, string versionMajor, string versionMinor)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.UndeployPolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            ruleComposer.UndeployPolicy(environmentId, policyName, versionMajor, versionMinor);

            UndeployPolicyResponse Response = new UndeployPolicyResponse
            {
                success = true
            };

            string version = string.Format("{0}.{1}", versionMajor, versionMinor);
            GovernanceHelper objGovernanceHelper = new GovernanceHelper(objBizTalkEnvironmentSetting);
            objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.UnDeployed);

            return Response;
        }
        /// <summary>
        /// oldName goes to the composer but not to the audit. The Removed entry is recorded under
        /// policyName and the joined version only.
        /// </summary>
        public static RemovePolicyResponse RemovePolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.RemovePolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            ruleComposer.RemovePolicy(environmentId, oldName, policyName, versionMajor, versionMinor);

            RemovePolicyResponse Response = new RemovePolicyResponse
            {
                success = true
            };

            string version = string.Format("{0}.{1}", versionMajor, versionMinor);
            GovernanceHelper objGovernanceHelper = new GovernanceHelper(objBizTalkEnvironmentSetting);
            objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.Removed);

            return Response;
        }
        /// <summary>
        /// Like SavePolicy, it hands the brl stream to the composer without touching it. It always
        /// audits Published, whatever oldName holds, unlike SavePolicy's New/Modified choice.
        /// </summary>
        public static PublishPolicyResponse PublishPolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor, Stream brl)
        {

            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.PublishPolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            ruleComposer.PublishPolicy(environmentId, oldName, policyName, versionMajor, versionMinor, brl);

            PublishPolicyResponse Response = new PublishPolicyResponse
            {
                success = true
            };


            string version = string.Format("{0}.{1}", versionMajor, versionMinor);
            GovernanceHelper objGovernanceHelper = new GovernanceHelper(objBizTalkEnvironmentSetting);
            objGovernanceHelper.AuditRuleOperation(policyName, version, RuleAuditOperation.Published);

            return Response;
        }
        /// <summary>
        /// Asks the composer whether type is compatible and returns the answer as isCompatible.
        /// </summary>
        public static IsCompatibleResponse IsCompatible(string environmentId, string type)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.IsCompatible);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            bool response = ruleComposer.IsCompatible(type);

            IsCompatibleResponse Response = new IsCompatibleResponse
            {
                success = true,
                isCompatible = response
            };

            return Response;
        }
        /// <summary>
        /// The composer's string array is split into the value and its base64 form.
        /// </summary>
        public static IsValidValueResponse IsValidValue(string environmentId, string type, string assembly, string value)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.IsValidValue);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            string[] valueRet = ruleComposer.IsValidValue(type, assembly, value);

            // The composer must return at least two elements. Index 0 is the value and index 1 the
            // base64 text. A shorter array makes this initializer throw IndexOutOfRangeException
            // before any response is built.
            EncodedValue test = new EncodedValue
            {
                value = valueRet[0],
                base64 = valueRet[1]
            };
            IsValidValueResponse Response = new IsValidValueResponse
            {
                success = true,
                result = test
            };

            return Response;
        }
        /// <summary>
        /// Lists the facts a policy version needs. The environment id is not passed on; the
        /// composer gets the environment only through its setting, along with policyName and the
        /// two version strings.
        /// </summary>
        public static GetRequiredFactListResponse GetFactList(string environmentId, string policyName, string policyMajVer, string policyMinVer)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetFacts);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            RequiredFactList factNames = ruleComposer.GetRequiredFactList(policyName, policyMajVer, policyMinVer);
            RequiredFactList test = new RequiredFactList();
            test = factNames;

            GetRequiredFactListResponse Response = new GetRequiredFactListResponse
            {
                success = true,
                data = test
            };
            return Response;
        }

        /// <summary>
        /// Checks a server, database and table triple through the composer. The result is reported
        /// as isValid, while success stays true whatever the outcome.
        /// </summary>
        public static IsValidDataConnectionResponse IsValidDataConnection(string environmentId, string serverName, string databaseName, string tableName)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.IsValidDataConnection);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            bool isValid = ruleComposer.IsValidDataConnection(serverName, databaseName, tableName);

            IsValidDataConnectionResponse Response = new IsValidDataConnectionResponse
            {
                success = true,
                isValid = isValid
            };
            return Response;
        }

        /// <summary>
        /// Returns the composer's assembly list. The composer method is spelled GetAsseblyList, and
        /// that name must be kept when calling it.
        /// </summary>
        public static GetAssemblyListResponse GetAssemblyList(string environmentId)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAssemblyList);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            AssemblyList list = ruleComposer.GetAsseblyList();

            GetAssemblyListResponse Response = new GetAssemblyListResponse
            {
                success = true,
                data = list
            };

            return Response;
        }
        /// <summary>
        /// Checked against the GetAssemblyList operation, the same one as GetAssemblyList, rather
        /// than a separate operation.
        /// </summary>
        public static GetAssemblyTypesResponse GetAssemblyTypes(string environmentId, string assembly, string callerType)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.GetAssemblyList);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            bool ShowAllTypes = false;
            // The comparison is ordinal and case-sensitive. Only "FactCreator" turns on
            // ShowAllTypes. "factcreator", null or any other caller gets the shorter list.
            if (callerType == "FactCreator") { ShowAllTypes = true; }
            dotNetTypesList list = ruleComposer.GetAssemblyTypes(assembly, ShowAllTypes);

            GetAssemblyTypesResponse Response = new GetAssemblyTypesResponse
            {
                success = true,
                types = list
            };

            return Response;
        }

        /// <summary>
        /// The composer builds the TestPolicyResponse itself, so its success flag and contents are
        /// passed back without wrapping.
        /// </summary>
        public static TestPolicyResponse TestPolicy(TestPolicyRequest jsonrequest)
        {
            // The environment id comes from the request body's env field. A null jsonrequest
            // throws NullReferenceException before the lookup.
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(jsonrequest.env);
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + jsonrequest.env);
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.TestPolicy);

            BusinessRuleComposer ruleComposer = new BusinessRuleComposer(objBizTalkEnvironmentSetting);

            return ruleComposer.TestPolicy(jsonrequest);
        }

        /// <summary>
        /// Reads the rule audit log without creating a composer. The environment comes from
        /// request.context.environmentSettings rather than a plain id string, so a null request or
        /// context fails before the lookup.
        /// </summary>
        public static GetRulesAuditDataResponse GetRulesAuditData(GetRulesAuditDataRequest request)
        {
            BizTalkEnvironmentSetting objBizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            // This message adds no id, unlike the other methods.
            if (objBizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id ");
            ApiSecurityHelper.ValidateApiOperationAuthorization(objBizTalkEnvironmentSetting, RuleEngineServiceOperation.ViewAuditLog);

            GovernanceAuditDb objGovernanceAuditDb = new GovernanceAuditDb();

            // The static GetRulesAuditData receives the resolved setting together with the
            // request's filter, rowPerPage and pageNumber, unchanged. How paging is applied is
            // decided there, not here.
            var rulesAuditCollection = GovernanceAuditDb.GetRulesAuditData(objBizTalkEnvironmentSetting, request.filter, request.rowPerPage, request.pageNumber);

            GetRulesAuditDataResponse rulesAuditResponse = new GetRulesAuditDataResponse
            {
                success = true,
                rulesAuditCollection = rulesAuditCollection
            };

            return rulesAuditResponse;

        }

    }
}
