/*
 * Exposes the rules engine operations of the REST contract. Each operation is a thin wrapper that
 * forwards its arguments unchanged to a static RulesEngineBusinessService method with the same or
 * a near-matching name. Every call runs inside a using scope over
 * IdentityHelper.GetIdentity().Impersonate(), so the business work happens under that identity,
 * and the scope is disposed both on normal return and on exception. Any exception is caught and
 * turned into a new response of the method's own return type, with success set to false and errors
 * built by ExceptionHelper.CreateBaseErrors. The class has no fields, so its operations share no
 * state and need no particular calling order.
 */
using Zalvofen.RenreTro.BusinessService.BRE;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// ServiceBehavior sets the XML namespace used in the service's WCF metadata. The Allowed
    /// compatibility mode lets the service be hosted with ASP.NET compatibility either switched on
    /// or off.
    /// </summary>
    [ServiceBehavior(
        Namespace = "http://www.servicevendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class RulesEngineService : IRulesEngineService
    {
        /// <summary>
        /// On success, the response built by the business layer is returned unchanged, including
        /// whatever success flag it set itself.
        /// </summary>
        public GetAllPoliciesResponse GetAllPolicies(string environmentId)
        {
            // The try covers the call that obtains and impersonates the identity as well as the
            // business call. A failure in either ends in a failed response rather than an
            // exception leaving the operation.
            try
            {
                // The using sits inside the try, so the impersonation object is disposed before
                // control reaches the catch. The error response below is therefore built after the
                // impersonation scope has ended.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetAllPolicies(environmentId);
                }
            }
            catch (Exception exc)
            {
                // Only success and errors are set on this new response, so callers must check
                // success before relying on any other field.
                var response = new GetAllPoliciesResponse();
                // success false is the only failure marker this wrapper adds; it never alters
                // responses that come back from the business layer without an exception.
                response.success = false;
                // CreateBaseErrors derives the error list from the caught exception. This method
                // does not rethrow or log the exception, so the error list is the only trace the
                // caller gets.
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Takes environmentId as its only input and follows the same impersonate, forward and
        /// convert-on-exception sequence as GetAllPolicies.
        /// </summary>
        public GetAllVocabulariesResponse GetAllVocabularies(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetAllVocabularies(environmentId);

                }
            }
            catch (Exception exc)
            {

                var response = new GetAllVocabulariesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Only environmentId is forwarded; whatever data DownloadBREDataResponse carries is
        /// produced entirely by the business method.
        /// </summary>
        public DownloadBREDataResponse DownloadBREData(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.DownloadBREData(environmentId);
                }
            }
            catch (Exception exc)
            {
                var response = new DownloadBREDataResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Returns GetPolicesEngineResponse, a different type from the GetPolicesResponse returned
        /// by GetPoliciesFromDb. The two operations are not interchangeable for a caller even
        /// though both take only environmentId.
        /// </summary>
        public GetPolicesEngineResponse GetPolicies(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPolicies(environmentId);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicesEngineResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Shares GetPolicesResponse with the two application-scoped policy operations below, so
        /// all three have the same success and failure shape.
        /// </summary>
        public GetPolicesResponse GetPoliciesFromDb(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPoliciesFromDb(environmentId);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// applicationName is forwarded with no null or empty check here, so any narrowing by
        /// application is left to the business method.
        /// </summary>
        public GetPolicesResponse GetPoliciesForApplication(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPoliciesForApplication(environmentId, applicationName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Takes the same inputs in the same order as GetPoliciesForApplication; only the business
        /// method it calls differs.
        /// </summary>
        public GetPolicesResponse GetPoliciesForApplicationFromDb(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPoliciesForApplicationFromDb(environmentId, applicationName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// The argument order environmentId, policyName, applicationName is kept unchanged all the
        /// way to the business call.
        /// </summary>
        public GetPolicyVersionsResponse GetApplicationPolicyVersionsFromEngine(string environmentId, string policyName, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetApplicationPolicyVersionsFromEngine(environmentId, policyName, applicationName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicyVersionsResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Mirrors GetApplicationPolicyVersionsFromEngine, with identical parameters and response
        /// type; only the business method invoked differs.
        /// </summary>
        public GetPolicyVersionsResponse GetApplicationPolicyVersionsFromDb(string environmentId, string policyName, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetApplicationPolicyVersionsFromDb(environmentId, policyName, applicationName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicyVersionsResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Unlike the application-scoped version lookups, this one takes no applicationName and
        /// passes only the environment and policy name.
        /// </summary>
        public GetPolicyVersionsResponse GetPolicyVersions(string environmentId, string policyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPolicyVersions(environmentId, policyName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicyVersionsResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Shares GetPolicyVersionsResponse with GetPolicyVersions, so both have the same failure
        /// shape; only the business method differs.
        /// </summary>
        public GetPolicyVersionsResponse GetPolicyEngineVersions(string environmentId, string policyName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPolicyEngineVersions(environmentId, policyName);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicyVersionsResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Returns a raw WCF Message instead of a typed response, so on success the Message built
        /// by the business method goes out exactly as built.
        /// </summary>
        public Message GetVocab(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetVocab(environmentId);
                }
            }
            catch (Exception exc)
            {

                // A Message operation cannot return a typed response, so the failure is put into a
                // BusinessRulesComposerResponse and then turned into a Message by
                // CreateJsonStream.GetJsonStream.
                var response = new BusinessRulesComposerResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                // GetJsonStream runs inside the catch block, so any exception it throws is not
                // caught by this method.
                return CreateJsonStream.GetJsonStream(response);
            }
        }

        /// <summary>
        /// Passes both oldName and policyName through. The major and minor versions stay strings
        /// and are neither parsed nor checked in this method.
        /// </summary>
        public Message GetSpecificPolicy(string environmentId, string oldName, string policyName, string policyMajVer, string policyMinVer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetSpecificPolicy(environmentId, oldName, policyName, policyMajVer, policyMinVer);
                }
            }
            catch (Exception exc)
            {

                // The error path uses the same BusinessRulesComposerResponse wrapping as GetVocab,
                // so both Message operations report failures in the same shape.
                var response = new BusinessRulesComposerResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return CreateJsonStream.GetJsonStream(response);
            }
        }

        /// <summary>
        /// The request object is forwarded whole; this method does not check it for null before
        /// passing it to the business layer.
        /// </summary>
        public GetPolicyRuleResponse GetPolicyRule(GetPolicyRuleRequest getPolicyRuleRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetPolicyRule(getPolicyRuleRequest);
                }
            }
            catch (Exception exc)
            {

                var response = new GetPolicyRuleResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// If the business layer throws part way through a save, this method only reports the
        /// failure and does nothing to reverse work already done.
        /// </summary>
        public SavePolicyResponse SavePolicy(SavePolicyRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.SavePolicy(request);
                }
            }
            catch (Exception exc)
            {

                var response = new SavePolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        public CheckTypeResponse CheckType(string environmentId, string value)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business method takes value before environmentId, the reverse of this
                    // operation's parameter order. Keep the swap if either signature changes.
                    return RulesEngineBusinessService.CheckType(value, environmentId);
                }

            }
            catch (Exception exc)
            {

                var response = new CheckTypeResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Deploy, undeploy and remove all identify a policy by its name plus major and minor
        /// version strings, forwarded in the order they arrive.
        /// </summary>
        public DeployPolicyResponse DeployPolicy(string environmentId, string policyName, string policyMajVer, string policyMinVer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.DeployPolicy(environmentId, policyName, policyMajVer, policyMinVer);
                }
            }
            catch (Exception exc)
            {

                var response = new DeployPolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Takes the same four inputs as DeployPolicy and passes them in the same order to the
        /// business call.
        /// </summary>
        public UndeployPolicyResponse UndeployPolicy(string environmentId, string policyName, string policyMajVer, string policyMinVer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.UndeployPolicy(environmentId, policyName, policyMajVer, policyMinVer);
                }
            }
            catch (Exception exc)
            {

                var response = new UndeployPolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Passes oldName ahead of policyName, matching the argument order of GetSpecificPolicy.
        /// </summary>
        public RemovePolicyResponse RemovePolicy(string environmentId, string oldName, string policyName, string policyMajVer, string policyMinVer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.RemovePolicy(environmentId, oldName, policyName, policyMajVer, policyMinVer);
                }
            }
            catch (Exception exc)
            {

                var response = new RemovePolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// The publish request is forwarded whole; any validation of its contents happens outside
        /// this method.
        /// </summary>
        public PublishPolicyResponse PublishPolicy(PublishPolicyRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.PublishPolicy(request);
                }
            }
            catch (Exception exc)
            {
                var response = new PublishPolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        public CanConvertResponse GetCanConvert(string environmentId, string value, string type)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The operation is named GetCanConvert but calls CanConvert, and it reorders
                    // its arguments to value, type, environmentId. For example, a call with
                    // environmentId "E", value "5" and type "T" reaches the business method as
                    // ("5", "T", "E").
                    return RulesEngineBusinessService.CanConvert(value, type, environmentId);
                }
            }
            catch (Exception exc)
            {

                var response = new CanConvertResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Unlike CheckType and GetCanConvert, this forwards environmentId first, in the same order
        /// it receives it.
        /// </summary>
        public IsCompatibleResponse IsCompatible(string environmentId, string type)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.IsCompatible(environmentId, type);
                }
            }
            catch (Exception exc)
            {

                var response = new IsCompatibleResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// assembly and value are forwarded exactly as given. This method makes no attempt to load
        /// the assembly or convert the value itself.
        /// </summary>
        public IsValidValueResponse IsValidValue(string environmentId, string type, string assembly, string value)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.IsValidValue(environmentId, type, assembly, value);
                }

            }
            catch (Exception exc)
            {

                var response = new IsValidValueResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Server, database and table names go straight to the business method; nothing in this
        /// method opens a connection or checks the names.
        /// </summary>
        public IsValidDataConnectionResponse IsValidDataConnection(string environmentId,string serverName, string databaseName, string tableName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.IsValidDataConnection(environmentId, serverName, databaseName, tableName);
                }
            }
            catch (Exception exc)
            {

                var response = new IsValidDataConnectionResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// versionMajor and versionMinor are forwarded as strings, so a non-numeric version fails,
        /// if at all, only inside the business call and comes back as a failed response.
        /// </summary>
        public GetRequiredFactListResponse GetFactList(string environmentId, string name, string versionMajor, string versionMinor)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetFactList(environmentId, name, versionMajor, versionMinor);
                }
            }
            catch (Exception exc)
            {

                var response = new GetRequiredFactListResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// Only environmentId is forwarded; the list of assemblies is built entirely by the
        /// business method.
        /// </summary>
        public GetAssemblyListResponse GetAssemblyList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetAssemblyList(environmentId);
                }
            }
            catch (Exception exc)
            {

                GetAssemblyListResponse response = new GetAssemblyListResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// callerType is passed through untouched alongside the assembly name.
        /// </summary>
        public GetAssemblyTypesResponse GetAssemblyTypes(string environmentId, string assembly, string callerType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetAssemblyTypes(environmentId, assembly, callerType);
                }
            }
            catch (Exception exc)
            {

                var response = new GetAssemblyTypesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        /// <summary>
        /// The test request is forwarded whole. Any exception raised while the policy is tested
        /// surfaces to the caller as success false with errors, not as a fault.
        /// </summary>
        public TestPolicyResponse TestPolicy(TestPolicyRequest mydata)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.TestPolicy(mydata);
                }

            }
            catch (Exception exc)
            {

                var response = new TestPolicyResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }

        }


        /// <summary>
        /// The audit request object is passed through unchanged, and failures are reported in the
        /// same way as every other operation here.
        /// </summary>
        public GetRulesAuditDataResponse GetRulesAuditData(GetRulesAuditDataRequest request)
        {

            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return RulesEngineBusinessService.GetRulesAuditData(request);
                }
            }
            catch (Exception exc)
            {
                var response = new GetRulesAuditDataResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }
    }
}
