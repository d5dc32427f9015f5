/*
 * Exposes rules-engine operations as static entry points. Each one takes an environment id, either
 * directly or read from a request object. It resolves that id through
 * RestHelper.EnrichBizTalkEnvironmentSetting, builds a fresh Main.RulesEngineBusinessService from
 * the result and returns whatever the matching instance method returns. No state is kept between
 * calls, so every request does its own environment lookup and service construction, and callers
 * may invoke the methods in any order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.License;
using System.ServiceModel.Channels;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The attribute only names the provider that System.ComponentModel's LicenseManager consults
    /// when license validation is requested for this type; nothing in this class requests it.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class RulesEngineBusinessService
    {
        /// <summary>
        /// The wrapper adds no checks of its own. The inner service receives the enriched
        /// environment setting rather than the raw id, and any validation of the id happens in that
        /// call.
        /// </summary>
        public static GetAllPoliciesResponse GetAllPolicies(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetAllPolicies();
        }
        public static GetAllVocabulariesResponse GetAllVocabularies(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetAllVocabularies();
        }

        public static DownloadBREDataResponse DownloadBREData(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).DownloadBREData();
        }
        /// <summary>
        /// Returns GetPolicesEngineResponse, while GetPoliciesFromDb and the application-scoped
        /// variants below return GetPolicesResponse, so callers must not treat the two groups as
        /// interchangeable.
        /// </summary>
        public static GetPolicesEngineResponse GetPolicies(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPolicies();
        }

        public static GetPolicesResponse GetPoliciesFromDb(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPoliciesFromDb();
        }

        public static GetPolicesResponse GetPoliciesForApplication(string environmentId, string applicationName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPoliciesForApplication(applicationName);
        }

        public static GetPolicesResponse GetPoliciesForApplicationFromDb(string environmentId, string applicationName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPoliciesForApplicationFromDb(applicationName);
        }

        /// <summary>
        /// GetPolicyEngineVersions and GetPolicyVersions take the same arguments and return the
        /// same response type. They differ only in which inner method they forward to.
        /// </summary>
        public static GetPolicyVersionsResponse GetPolicyEngineVersions(string environmentId, string policyName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPolicyEngineVersions(policyName);
        }

        public static GetPolicyVersionsResponse GetPolicyVersions(string environmentId, string policyName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPolicyVersions(policyName);
        }

        /// <summary>
        /// The policy name comes before the application name here, while the environment id stays
        /// first.
        /// </summary>
        public static GetPolicyVersionsResponse GetApplicationPolicyVersionsFromEngine(string environmentId, string policyName, string applicationName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetApplicationPolicyVersionsFromEngine(policyName, applicationName);
        }

        public static GetPolicyVersionsResponse GetApplicationPolicyVersionsFromDb(string environmentId, string policyName, string applicationName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetApplicationPolicyVersionsFromDb(policyName, applicationName);
        }

        /// <summary>
        /// Returns a raw WCF Message instead of a typed response, so the shape of the body is
        /// decided entirely by the inner service.
        /// </summary>
        public static Message GetVocab(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetVocab();
        }
        /// <summary>
        /// The version parts are forwarded as strings without parsing; for version 1.2 the caller
        /// passes "1" and "2". Both oldName and policyName are passed through in that order.
        /// </summary>
        public static Message GetSpecificPolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSpecificPolicy(oldName, policyName, versionMajor, versionMinor);

        }
        /// <summary>
        /// Only the request itself is null-guarded. A null request passes a null id on, but a
        /// non-null request with a null context or environmentSettings throws before the service is
        /// built.
        /// </summary>
        public static GetPolicyRuleResponse GetPolicyRule(GetPolicyRuleRequest getPolicyRuleRequest)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(getPolicyRuleRequest?.context.environmentSettings.id)).GetPolicyRule(getPolicyRuleRequest);
        }

        /// <summary>
        /// The request must be non-null, because its environmentId is read before anything else
        /// runs. The same request object is then forwarded whole to the inner SavePolicy.
        /// </summary>
        public static SavePolicyResponse SavePolicy(SavePolicyRequest request)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.environmentId)).SavePolicy(request);
        }

        /// <summary>
        /// Unlike most methods here, the environment id comes last: value, then type, then
        /// environmentId. Callers that swap positions silently resolve the wrong environment.
        /// </summary>
        public static CanConvertResponse CanConvert(string value, string type, string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).CanConvert( value, type);
        }
        /// <summary>
        /// The environment id is again the last argument, after the value being checked.
        /// </summary>
        public static CheckTypeResponse CheckType(string value, string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).CheckType(value);
        }

        /// <summary>
        /// Deploy and undeploy take the same name and version strings, so a deploy can be reversed
        /// by an undeploy with identical arguments.
        /// </summary>
        public static DeployPolicyResponse DeployPolicy(string environmentId, string policyName, string versionMajor, string versionMinor)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).DeployPolicy(policyName, versionMajor, versionMinor);

        }
        public static UndeployPolicyResponse UndeployPolicy(string environmentId, string policyName, string versionMajor, string versionMinor)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).UndeployPolicy(policyName, versionMajor, versionMinor);

        }
        /// <summary>
        /// Mirrors GetSpecificPolicy's argument shape, with oldName ahead of policyName and the
        /// version parts kept as strings.
        /// </summary>
        public static RemovePolicyResponse RemovePolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).RemovePolicy(oldName, policyName, versionMajor, versionMinor);
        }
        /// <summary>
        /// The request must be non-null because its environmentId is dereferenced directly.
        /// </summary>
        public static PublishPolicyResponse PublishPolicy(PublishPolicyRequest request)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.environmentId)).PublishPolicy(request);
        }
        public static IsCompatibleResponse IsCompatible(string environmentId, string type)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).IsCompatible(type);

        }
        public static IsValidValueResponse IsValidValue(string environmentId, string type, string assembly, string value)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).IsValidValue(type, assembly, value);

        }
        public static IsValidDataConnectionResponse IsValidDataConnection(string environmentId, string serverName, string databaseName, string tableName)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).IsValidDataConnection(serverName, databaseName, tableName);

        }
        /// <summary>
        /// The policy is identified by name and string version parts, in the same way as
        /// DeployPolicy.
        /// </summary>
        public static GetRequiredFactListResponse GetFactList(string environmentId, string name, string versionMajor, string versionMinor)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetFactList( name, versionMajor, versionMinor);

        }

        public static GetAssemblyListResponse GetAssemblyList(string environmentId)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetAssemblyList();

        }
        public static GetAssemblyTypesResponse GetAssemblyTypes(string environmentId, string assembly, string callerType)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetAssemblyTypes(assembly, callerType);

        }
        /// <summary>
        /// The environment id is read from the request's env member rather than environmentId, and
        /// the request must be non-null.
        /// </summary>
        public static TestPolicyResponse TestPolicy(TestPolicyRequest testPolicyRequest)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(testPolicyRequest.env)).TestPolicy(testPolicyRequest);
        }


        /// <summary>
        /// The request itself must be non-null. Its context and environmentSettings are
        /// null-conditional, so a missing one yields a null id instead of an exception here.
        /// </summary>
        public static GetRulesAuditDataResponse GetRulesAuditData(GetRulesAuditDataRequest getRulesAuditDataRequest)
        {
            return new Main.RulesEngineBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(getRulesAuditDataRequest.context?.environmentSettings?.id)).GetRulesAuditData(getRulesAuditDataRequest);

        }
    }
}
