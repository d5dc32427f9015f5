/*
 * Declares a WCF REST contract for looking up Azure Logic Apps and integration account resources
 * over HTTP. Every GET operation binds its arguments by name from the query string in its
 * UriTemplate. Each call starts from environmentId and subscriptionName, and the longer lookups
 * add a resource group plus an app or integration account name. The Logic App operations return
 * typed response objects serialized as JSON. The integration account reads return a raw Stream
 * whose bytes the implementation writes itself. The one POST operation takes its whole input as a
 * JSON request body.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.WCFContracts
{
     /// <summary>
     /// The Namespace string names the contract in generated metadata and SOAP messages, so
     /// changing it breaks clients generated against the old value.
     /// </summary>
     [ServiceContract(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    public interface IAzureService
    {
        /// <summary>
        /// The blank line between the two attributes has no effect, and both still apply to
        /// GetLogicApps. It takes only the environment and subscription, while GetLogicAppWithData
        /// also needs a resource group and app name.
        /// </summary>
        [OperationContract]

        [WebGet(UriTemplate = "/GetLogicApps?environmentId={environmentId}&subscriptionName={subscriptionName}", ResponseFormat = WebMessageFormat.Json)]
        GetAzureLogicAppsResponse GetLogicApps(string environmentId, string subscriptionName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetLogicAppWithData?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&logicAppName={logicAppName}", ResponseFormat = WebMessageFormat.Json)]
        GetAzureLogicAppsResponse GetLogicAppWithData(string environmentId, string subscriptionName,
            string resourceGroupName, string logicAppName);

        /// <summary>
        /// Under the default bare body style, the JSON body is deserialized straight into the
        /// single AzureLogicAppsOperationsRequest parameter, with no wrapper object named after it.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/LogicAppsOperations", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse LogicAppsOperations(AzureLogicAppsOperationsRequest subscription);

        /// <summary>
        /// Because the return type is Stream, WCF sends the bytes the implementation writes as they
        /// are. ResponseFormat serializes nothing here, so the payload and its content type are up
        /// to the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccounts?environmentId={environmentId}&subscriptionName={subscriptionName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccounts(string environmentId, string subscriptionName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountMaps?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountMaps(string environmentId, string subscriptionName,
            string resourceGroupName, string integrationAccountName);

        /// <summary>
        /// Unlike its siblings this operation states no ResponseFormat. Since it returns a Stream,
        /// the body is the implementation's bytes either way.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountSchemas?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}")]
        Stream GetIntegrationAccountSchemas(string environmentId, string subscriptionName,
            string resourceGroupName, string integrationAccountName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountPartners?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountPartners(string environmentId, string subscriptionName,
            string resourceGroupName, string integrationAccountName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountAgreements?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountAgreements(string environmentId, string subscriptionName, string resourceGroupName,
            string integrationAccountName);

        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountCertificates?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountCertificates(string environmentId, string subscriptionName,
            string resourceGroupName, string integrationAccountName);
    }
}
