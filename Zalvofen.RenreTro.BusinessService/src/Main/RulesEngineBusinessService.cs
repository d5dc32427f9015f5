/*
 * Exposes the business rules operations as one service class: each public method checks that the
 * caller may run the named operation, hands the work to a freshly created helper built from the
 * shared settings, and wraps the result in a response object. Most reads and all edits go through
 * BusinessRuleComposer, while the bulk policy, vocabulary and download calls go through
 * RulesEngineContext. Save, deploy, undeploy, remove and publish also record an audit entry
 * through GovernanceHelper, and they do so only after the rules call has returned. No method keeps
 * state between calls apart from the settings passed to the constructor.
 */
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.BRE;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;

namespace Zalvofen.RenreTro.BusinessService.Main
{
	/// <summary>
	/// Names RenreTroLicenseProvider as the provider that the ComponentModel LicenseManager
	/// consults for this type; the attribute by itself runs no licence check.
	/// </summary>
	[LicenseProvider(typeof(RenreTroLicenseProvider))]
	public class RulesEngineBusinessService
	{
		/// <summary>
		/// Supplies both the authorization context and the id passed to every composer call, so
		/// every operation on one instance acts for the same environment.
		/// </summary>
		private readonly BizTalkEnvironmentSetting settings;
		public RulesEngineBusinessService(BizTalkEnvironmentSetting settings)
		{
			this.settings = settings;
		}
        /// <summary>
        /// Sets success to true unconditionally, as every method here does; none has a path that
        /// returns false, so any failure from the authorization check or the rules call leaves the
        /// method as an exception.
        /// </summary>
        public GetAllPoliciesResponse GetAllPolicies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetAllPolicies);
            BREPolicyList policies = new Utility.BusinessRules.RulesEngineContext(settings).GetAllPolicies();

            GetAllPoliciesResponse response = new GetAllPoliciesResponse { success = true, policies = policies };

            return response;
        }

        public GetAllVocabulariesResponse GetAllVocabularies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetAllVocabularies);
            BREVocabularyList vocaubularies = new Utility.BusinessRules.RulesEngineContext(settings).GetAllVocabularies();

            GetAllVocabulariesResponse response = new GetAllVocabulariesResponse { success = true, vocabularies = vocaubularies };

            return response;
        }

        /// <summary>
        /// Returns only the download URL that RulesEngineContext produces, not the data itself.
        /// </summary>
        public DownloadBREDataResponse DownloadBREData()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.DownloadBREData);

            var downloadUrl = new Utility.BusinessRules.RulesEngineContext(settings).DownloadBREData();

            DownloadBREDataResponse response = new DownloadBREDataResponse { success = true, downloadUrl = downloadUrl };

            return response;
        }

        /// <summary>
        /// Reads policy names from the engine, while GetPoliciesFromDb below reads them from the
        /// database through a separate composer method and returns a different list type.
        /// </summary>
        public GetPolicesEngineResponse GetPolicies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetPolicies);
            BREPolicyEngineNameList policies = new BusinessRuleComposer(settings).GetAllPoliciesFromEngine(settings.id);

            GetPolicesEngineResponse response = new GetPolicesEngineResponse { success = true, policies = policies };

            return response;
        }

        public GetPolicesResponse GetPoliciesFromDb()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetPoliciesFromDb);
            BREPolicyNameList policies = new BusinessRuleComposer(settings).GetAllPoliciesFromDb(settings.id);

            GetPolicesResponse response = new GetPolicesResponse { success = true, policies = policies };

            return response;
        }

		/// <summary>
		/// Authorized under the GetPolicies operation rather than an operation of its own, so any
		/// caller allowed to run GetPolicies can also run this method and the Db variant below.
		/// </summary>
		public GetPolicesResponse GetPoliciesForApplication(string applicationName)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetPolicies);
            BREPolicyNameList policies = new BusinessRuleComposer(settings).GetPoliciesForApplication(settings.id, applicationName);

            GetPolicesResponse response = new GetPolicesResponse { success = true, policies = policies };

			return response;
		}

        public GetPolicesResponse GetPoliciesForApplicationFromDb(string applicationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetPolicies);
            BREPolicyNameList policies = new BusinessRuleComposer(settings).GetPoliciesForApplicationFromDb(settings.id, applicationName);

            GetPolicesResponse response = new GetPolicesResponse { success = true, policies = policies };

            return response;
        }

		/// <summary>
		/// Passes policyName before settings.id, whereas the application variants below put
		/// settings.id first; keep this order in mind when changing either signature.
		/// </summary>
		public GetPolicyVersionsResponse GetPolicyEngineVersions(string policyName)
		{
			BREPolicyVersionsList versions = new BusinessRuleComposer(settings).GetPolicyEngineVersions(policyName, settings.id);

			GetPolicyVersionsResponse response = new GetPolicyVersionsResponse { success = true, versions = versions };

			return response;
		}

		public GetPolicyVersionsResponse GetPolicyVersions(string policyName)
		{
			BREPolicyVersionsList versions = new BusinessRuleComposer(settings).GetPolicyVersions(policyName, settings.id);

			GetPolicyVersionsResponse response = new GetPolicyVersionsResponse { success = true, versions = versions };

			return response;
		}

        public GetPolicyVersionsResponse GetApplicationPolicyVersionsFromEngine(string policyName, string applicationName)
        {
            BREPolicyVersionsList versions = new BusinessRuleComposer(settings).GetApplicationPolicyVersionsFromEngine(settings.id, policyName, applicationName);

            GetPolicyVersionsResponse response = new GetPolicyVersionsResponse { success = true, versions = versions };

            return response;
        }

        public GetPolicyVersionsResponse GetApplicationPolicyVersionsFromDb(string policyName, string applicationName)
        {
            BREPolicyVersionsList versions = new BusinessRuleComposer(settings).GetApplicationPolicyVersionsFromDb(settings.id, policyName, applicationName);

			GetPolicyVersionsResponse response = new GetPolicyVersionsResponse { success = true, versions = versions };

			return response;
		}

		/// <summary>
		/// Returns a raw channel Message that CreateJsonStream.GetJsonStream builds from the
		/// response, instead of the typed response object most other methods return, because the
		/// payload holds an XDocument.
		/// </summary>
		public Message GetVocab()
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetVocab);
            XDocument vocabs = new BusinessRuleComposer(settings).GetAllVocabularies();

			BusinessRulesComposerResponse response = new BusinessRulesComposerResponse
			{
				success = true,

				vocabs = vocabs
			};

			return CreateJsonStream.GetJsonStream(response);
		}

		/// <summary>
		/// oldName is forwarded alongside policyName, and the composer returns a list of
		/// XDocuments, all placed in the policy field of the serialized response.
		/// </summary>
		public Message GetSpecificPolicy (string oldName, string policyName, string versionMajor, string versionMinor)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetSpecificPolicy);
            List<XDocument> policy = new BusinessRuleComposer(settings).GetSpecificPolicy(settings.id, oldName, policyName, versionMajor, versionMinor);

			BusinessRulesComposerResponse response = new BusinessRulesComposerResponse
			{
				success = true,

				policy = policy
			};

			return CreateJsonStream.GetJsonStream(response);
		}

		/// <summary>
		/// Uses null-conditional access, so a null request does not throw here; the composer
		/// receives null for the policy name, both versions and the rule name.
		/// </summary>
		public GetPolicyRuleResponse GetPolicyRule(GetPolicyRuleRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetPolicyRule);
            BusinessRuleComposer composer = new BusinessRuleComposer(settings);
			string policyRule = composer.GetPolicyRule(settings.id, request?.policyName, request?.policyMajorVersion, request?.policyMinorVersion, request?.ruleName);

			GetPolicyRuleResponse response = new GetPolicyRuleResponse
			{
				success = true,

				ruleData = policyRule
			};
			return response;
		}

		/// <summary>
		/// Dereferences request without a null check, so a null request throws before anything is
		/// saved or audited.
		/// </summary>
		public SavePolicyResponse SavePolicy(SavePolicyRequest request)
		{
			ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.SavePolicy);
			new BusinessRuleComposer(settings).SavePolicy(settings.id, request.oldName, request.policyName, request.versionMajor, request.versionMinor, request.brl);

			SavePolicyResponse response = new SavePolicyResponse
			{
				success = true
			};
			// Builds the audit version from the two parts, for example major "2" and minor "5"
			// give "2.5"; the parts are joined as text and not parsed as numbers.
			var version = string.Format("{0}.{1}", request.versionMajor, request.versionMinor);
			var governanceHelper = new GovernanceHelper(settings);
			// A null or empty oldName is audited as a Save, and any other value as a Rename,
			// because a non-empty oldName means the policy was stored under a new name.
			if (string.IsNullOrEmpty(request.oldName))
			{
				// The audit runs after the save has returned, so a failed save is never audited,
				// while a failed audit throws even though the save already succeeded.
				governanceHelper.AuditRuleOperation(request.policyName, version, RuleAuditOperation.Save);
			}
			else
			{
				governanceHelper.AuditRuleOperation(request.policyName, version, RuleAuditOperation.Rename);
			}
			return response;
		}

		/// <summary>
		/// Hands the value and the type name to the composer and reports its yes or no answer.
		/// </summary>
		public CanConvertResponse CanConvert(string value, string type)
		{
			bool canConvert = new BusinessRuleComposer(settings).CanConvert(value, type);
			CanConvertResponse response = new CanConvertResponse { success = true, canConvert = canConvert };

			return response;
		}

		public CheckTypeResponse CheckType(string value)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.CheckType);
            string type = new BusinessRuleComposer(settings).CheckType(value);

			CheckTypeResponse response = new CheckTypeResponse
			{
				success = true,
				type = type
			};

			return response;
		}

		/// <summary>
		/// Versions arrive as separate major and minor strings and are passed on as they are; the
		/// same strings, joined with a dot, label the Deploy audit entry.
		/// </summary>
		public DeployPolicyResponse DeployPolicy(string policyName, string versionMajor, string versionMinor)
		{
			ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.DeployPolicy);
			new BusinessRuleComposer(settings).DeployPolicy(settings.id, policyName, versionMajor, versionMinor);

			DeployPolicyResponse response = new DeployPolicyResponse();
			response.success = true;

			var version = string.Format("{0}.{1}", versionMajor, versionMinor);
			new GovernanceHelper(settings).AuditRuleOperation(policyName, version, RuleAuditOperation.Deploy);

			return response;
		}

		/// <summary>
		/// Mirrors DeployPolicy: undeploy first, then audit with the Undeploy operation and the
		/// joined version.
		/// </summary>
		public UndeployPolicyResponse UndeployPolicy(string policyName, string versionMajor, string versionMinor)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.UndeployPolicy);
            new BusinessRuleComposer(settings).UndeployPolicy(settings.id, policyName, versionMajor, versionMinor);

			UndeployPolicyResponse response = new UndeployPolicyResponse();
			response.success = true;

			var version = string.Format("{0}.{1}", versionMajor, versionMinor);
			new GovernanceHelper(settings).AuditRuleOperation(policyName, version, RuleAuditOperation.Undeploy);

			return response;
		}

		/// <summary>
		/// Audits with the Delete operation under policyName, even though oldName is also passed to
		/// the composer.
		/// </summary>
		public RemovePolicyResponse RemovePolicy(string oldName, string policyName, string versionMajor, string versionMinor)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.RemovePolicy);
            new BusinessRuleComposer(settings).RemovePolicy(settings.id, oldName, policyName, versionMajor, versionMinor);

			RemovePolicyResponse response = new RemovePolicyResponse();
			response.success = true;

			var version = string.Format("{0}.{1}", versionMajor, versionMinor);
			new GovernanceHelper(settings).AuditRuleOperation(policyName, version, RuleAuditOperation.Delete);

			return response;
		}

		/// <summary>
		/// Dereferences request directly like SavePolicy, but always audits as Publish whether or
		/// not oldName is set.
		/// </summary>
		public PublishPolicyResponse PublishPolicy(PublishPolicyRequest request)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.PublishPolicy);
            new BusinessRuleComposer(settings).PublishPolicy(settings.id, request.oldName, request.policyName, request.versionMajor, request.versionMinor);
			PublishPolicyResponse response = new PublishPolicyResponse();
			response.success = true;

			var version = string.Format("{0}.{1}", request.versionMajor, request.versionMinor);
			new GovernanceHelper(settings).AuditRuleOperation(request.policyName, version, RuleAuditOperation.Publish);

			return response;
		}
		public IsCompatibleResponse IsCompatible(string type)
		{
			ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.IsCompatible);
			var isCompatible = new BusinessRuleComposer(settings).IsCompatible(type);
			return new IsCompatibleResponse()
			{
				success = true,
				isCompatible = isCompatible
			};
		}

		/// <summary>
		/// The composer returns an array read by position: element 0 is the value, element 1 the
		/// base64 text, and element 2, when present, the categories.
		/// </summary>
		public IsValidValueResponse IsValidValue(string type, string assembly, string value)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.IsValidValue);
            string[] result = new BusinessRuleComposer(settings).IsValidValue(type, assembly, value);
            EncodedValue encodedValue = new EncodedValue();
            // With three or more elements the third becomes categories; with exactly two,
            // categories is set to an empty string; with fewer than two, reading result[1] throws
            // IndexOutOfRangeException.
            if (result.Length > 2)
            {
                encodedValue = new EncodedValue
                {
                    value = result[0],
                    base64 = result[1],
                    categories = result[2]
                };
            }
            else
            {
                encodedValue = new EncodedValue
                {
                    value = result[0],
                    base64 = result[1],
                    categories = ""
                };
            }

            return new IsValidValueResponse()
			{
				success = true,
				result = encodedValue
			};
		}
		/// <summary>
		/// Forwards the policy name and both version parts to the composer without settings.id,
		/// unlike the other policy lookups.
		/// </summary>
		public GetRequiredFactListResponse GetFactList(string policyName, string policyMajVer, string policyMinVer)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetFactList);
            var required = new BusinessRuleComposer(settings).GetRequiredFactList(policyName, policyMajVer, policyMinVer);

			RequiredFactList requiredList = new RequiredFactList();
			requiredList = required;
			return new GetRequiredFactListResponse()
			{
				success = true,
				data = requiredList
			};
		}

		/// <summary>
		/// Passes the server, database and table names to the composer's connection check and
		/// returns its verdict as isValid.
		/// </summary>
		public IsValidDataConnectionResponse IsValidDataConnection(string serverName, string databaseName, string tableName)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.IsValidDataConnection);
            var result = new BusinessRuleComposer(settings).IsValidDataConnection(serverName, databaseName, tableName);
			return new IsValidDataConnectionResponse()
			{
				success = true,
				isValid = result
			};
		}

		/// <summary>
		/// Returns the assembly list from the composer inside the data field, with no filtering
		/// here.
		/// </summary>
		public GetAssemblyListResponse GetAssemblyList()
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetAssemblyList);
            var assemblyList = new BusinessRuleComposer(settings).GetAsseblyList();

            AssemblyList result = assemblyList;
			return new GetAssemblyListResponse
			{
				success = true,
				data = result
			};
		}

		/// <summary>
		/// Authorized under the GetAssemblyList operation, so permission to list assemblies also
		/// grants access to their types.
		/// </summary>
		public GetAssemblyTypesResponse GetAssemblyTypes(string assembly, string callerType)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetAssemblyList);
            bool returnTypes = false;
			// The comparison is exact and case-sensitive: "FactCreator" sets returnTypes to true,
			// while "factcreator" or a null callerType leaves it false.
			if (callerType == "FactCreator")
			{
				returnTypes = true;
			}
            var types = new BusinessRuleComposer(settings).GetAssemblyTypes(assembly, returnTypes);

            dotNetTypesList result = types;
			return new GetAssemblyTypesResponse
			{
				success = true,
				types = result
			};
		}
		/// <summary>
		/// Returns the composer's response unchanged, so unlike the other methods the success flag
		/// here is whatever TestPolicy sets, not a fixed true.
		/// </summary>
		public TestPolicyResponse TestPolicy(TestPolicyRequest jsonrequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.TestPolicy);
            return new BusinessRuleComposer(settings).TestPolicy(jsonrequest);
        }

        /// <summary>
        /// Reads one page of audit records through the static GovernanceAuditDb.GetRulesAuditData,
        /// passing the filter, the rows per page and the page number from the request; a null
        /// request throws before the query runs.
        /// </summary>
        public GetRulesAuditDataResponse GetRulesAuditData(GetRulesAuditDataRequest request)
		{
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, RuleEngineServiceOperation.GetRulesAuditData);
            var db = new GovernanceAuditDb();
			var rulesAuditData = GovernanceAuditDb.GetRulesAuditData(settings,request.filter, request.rowPerPage, request.pageNumber);
			return new GetRulesAuditDataResponse 
			{
				success = true,
				rulesAuditCollection = rulesAuditData 
			};
		}
	}
}
