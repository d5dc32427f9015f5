/*
 * Declares the WCF web contract for a rules-engine service that answers in JSON over HTTP. Every
 * GET operation reads its arguments, always including environmentId, from the query string. The
 * five POST operations (SavePolicy, PublishPolicy, TestPolicy, GetRulesAuditData, GetPolicyRule)
 * take a JSON body deserialized into a request type. Many operations identify a policy by its name
 * plus a major and a minor version. Separate routes read policies and their versions either from
 * the engine or from the database, each with its own response type or route.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// This namespace is the same 1.0 value used by the troubleshooter contract. Changing it alters
    /// the contract's qualified names, which existing clients depend on.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    public interface IRulesEngineService
    {
        /// <summary>
        /// Query-string values bind as strings. A query key left out of the request binds its
        /// parameter as null rather than failing route matching, so the implementation sees null
        /// environmentId values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllPolicies?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAllPoliciesResponse GetAllPolicies(string environmentId);


        /// <summary>
        /// This returns a typed response, unlike GetVocab below, which returns a raw Message built
        /// by the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAllVocabularies?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAllVocabulariesResponse GetAllVocabularies(string environmentId);

        /// <summary>
        /// The response is a typed JSON object and not a stream, so the downloaded data travels
        /// inside the serialized response.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DownloadBREData?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        DownloadBREDataResponse DownloadBREData(string environmentId);

        /// <summary>
        /// The explicit Bare body style is the WebGet default, so it behaves like the operations
        /// that omit it. This route returns GetPolicesEngineResponse, while GetPoliciesFromDb
        /// returns GetPolicesResponse, so clients cannot treat the two as interchangeable.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPolicies?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicesEngineResponse GetPolicies(string environmentId);

        /// <summary>
        /// This is the database counterpart of GetPolicies, with the same query key and a different
        /// response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPoliciesFromDb?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicesResponse GetPoliciesFromDb(string environmentId);


        /// <summary>
        /// This method used to get BRE vocabulary nodes 
        /// </summary>
        /// <returns>BRE Vocabulary Nodes Root Node</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/GetVocab?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        Message GetVocab(string environmentId);

        /// <summary>
        /// This method is used to Save business Engine policies
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SavePolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        SavePolicyResponse SavePolicy(SavePolicyRequest request);

        /// <summary>
        /// The template lists value before environmentId, while the signature has the reverse
        /// order. Binding is by name, so order does not matter, but renaming only a template
        /// variable or only a parameter stops the operation from binding.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/CheckType?value={value}&environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        CheckTypeResponse CheckType(string environmentId, string value);

        /// <summary>
        /// The type arrives as a plain string. Nothing in the contract restricts which type names
        /// are accepted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsCompatible?environmentId={environmentId}&type={type}", ResponseFormat = WebMessageFormat.Json)]
        IsCompatibleResponse IsCompatible(string environmentId, string type);

        /// <summary>
        /// This takes four query keys. A URL such as
        /// ?environmentId=1&amp;type=T&amp;assembly=A&amp;value=5 binds "5" as a string, and any
        /// conversion happens past the contract.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsValidValue?environmentId={environmentId}&type={type}&assembly={assembly}&value={value}", ResponseFormat = WebMessageFormat.Json)]
        IsValidValueResponse IsValidValue(string environmentId, string type, string assembly, string value);

        /// <summary>
        /// The template order again differs from the signature order, and name-based binding makes
        /// that harmless.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCanConvert?value={value}&type={type}&environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        CanConvertResponse GetCanConvert(string environmentId, string value, string type);

        /// <summary>
        /// Versions arrive as strings, so for example VersionMajor=abc passes through the contract
        /// unchanged. Clients must send the keys Name, VersionMajor and VersionMinor exactly as
        /// written in the template.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/DeployPolicy?environmentId={environmentId}&Name={name}&VersionMajor={versionMajor}&VersionMinor={versionMinor}", ResponseFormat = WebMessageFormat.Json)]
        DeployPolicyResponse DeployPolicy(string environmentId, string name, string versionMajor, string versionMinor);

        /// <summary>
        /// This uses the same key set and binding as DeployPolicy, so changes to one template
        /// usually belong in both.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UndeployPolicy?environmentId={environmentId}&Name={name}&VersionMajor={versionMajor}&VersionMinor={versionMinor}", ResponseFormat = WebMessageFormat.Json)]
        UndeployPolicyResponse UndeployPolicy(string environmentId, string name, string versionMajor, string versionMinor);

        /// <summary>
        /// An OldName key is required in addition to Name. Both are separate strings passed through
        /// unchanged, as in GetSpecificPolicy.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/RemovePolicy?environmentId={environmentId}&OldName={oldname}&Name={name}&VersionMajor={versionMajor}&VersionMinor={versionMinor}", ResponseFormat = WebMessageFormat.Json)]
        RemovePolicyResponse RemovePolicy(string environmentId, string oldName, string name, string versionMajor, string versionMinor);


        /// <summary>
        /// Unlike Deploy, Undeploy and Remove, publishing takes its input as a JSON body via POST
        /// rather than as query keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/PublishPolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        PublishPolicyResponse PublishPolicy(PublishPolicyRequest request);

        /// <summary>
        /// The policy is keyed by the same name and version strings as DeployPolicy.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetFactList?environmentId={environmentId}&Name={name}&VersionMajor={versionMajor}&VersionMinor={versionMinor}", ResponseFormat = WebMessageFormat.Json)]
        GetRequiredFactListResponse GetFactList(string environmentId, string name, string versionMajor, string versionMinor);

        /// <summary>
        /// The server, database and table names travel in the query string, so they appear in
        /// request URLs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/IsValidDataConnection?environmentId={environmentId}&serverName={serverName}&databaseName={databaseName}&tableName={tableName}", ResponseFormat = WebMessageFormat.Json)]
        IsValidDataConnectionResponse IsValidDataConnection(string environmentId, string serverName, string databaseName, string tableName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetAssemblyList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAssemblyListResponse GetAssemblyList(string environmentId);

        /// <summary>
        /// callerType is a third query key that is passed through as a string alongside the
        /// assembly name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetAssemblyTypes?environmentId={environmentId}&assembly={assembly}&callerType={callerType}", ResponseFormat = WebMessageFormat.Json)]
        GetAssemblyTypesResponse GetAssemblyTypes(string environmentId, string assembly, string callerType);

        /// <summary>
        /// The POST body is deserialized into TestPolicyRequest. The parameter name does not affect
        /// the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/TestPolicy", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        TestPolicyResponse TestPolicy(TestPolicyRequest mydata);

        /// <summary>
        /// This is a read operation that uses POST, so its filter criteria come from a JSON body
        /// rather than from the query string.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetRulesAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetRulesAuditDataResponse GetRulesAuditData(GetRulesAuditDataRequest request);


        /// <summary>
        /// This method used to get BRE Specific policy
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSpecificPolicy?environmentId={environmentId}&OldName={oldname}&PolicyName={policyName}&VersionMajor={versionMajor}&VersionMinor={versionMinor}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        Message GetSpecificPolicy(string environmentId, string oldName, string policyName, string versionMajor, string versionMinor);


        /// <summary>
        /// This returns the same GetPolicyVersionsResponse type as the engine route below, so
        /// clients tell the two sources apart only by the route path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPolicyVersions?environmentId={environmentId}&policyName={policyName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicyVersionsResponse GetPolicyVersions(string environmentId, string policyName);


        [OperationContract]
        [WebGet(UriTemplate = "/GetPolicyEngineVersions?environmentId={environmentId}&policyName={policyName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicyVersionsResponse GetPolicyEngineVersions(string environmentId, string policyName);

        /// <summary>
        /// The route path ends in FromEngine while the method name does not. Clients must call the
        /// path in the template, and the FromDb route returns the same response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPoliciesForApplicationFromEngine?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicesResponse GetPoliciesForApplication(string environmentId, string applicationName);

        /// <summary>
        /// This has the same signature as GetApplicationPolicyVersionsFromDb and differs only in
        /// route.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationPolicyVersionsFromEngine?environmentId={environmentId}&policyName={policyName}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicyVersionsResponse GetApplicationPolicyVersionsFromEngine(string environmentId, string policyName, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationPolicyVersionsFromDb?environmentId={environmentId}&policyName={policyName}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicyVersionsResponse GetApplicationPolicyVersionsFromDb(string environmentId, string policyName, string applicationName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPoliciesForApplicationFromDb?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        GetPolicesResponse GetPoliciesForApplicationFromDb(string environmentId, string applicationName);

        /// <summary>
        /// Fetching a rule uses POST, so the policy and rule are identified in the JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetPolicyRule", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetPolicyRuleResponse GetPolicyRule(GetPolicyRuleRequest request);

    }

}
