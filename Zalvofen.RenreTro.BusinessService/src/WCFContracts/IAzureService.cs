/*
 * Declares the WCF contract for a REST-style service that reads and manages Azure Logic Apps and
 * integration accounts. Each operation is bound to an HTTP verb and address by WebGet or WebInvoke
 * and its UriTemplate. POST operations take one JSON request object from the body. GET operations
 * bind their string parameters from the query string. Logic App calls return typed responses
 * serialized as JSON, while the integration account lookups return a raw Stream.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// Clients generated from metadata are tied to this namespace, so changing it changes the
    /// contract's qualified names and breaks those clients.
    /// </summary>
    [ServiceContract(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    public interface IAzureService
    {
        /// <summary>
        /// With the default bare body style, the whole JSON body is deserialized straight into the
        /// single request parameter, with no wrapper object around it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/GetLogicApps", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAzureLogicAppsResponse GetLogicApps(GetAzureLogicAppsRequest azureLogicAppsRequest);


        /// <summary>
        /// Each query placeholder is matched to the parameter with the same name. Any value left
        /// out of the URL binds as null, so a caller may omit nextPageLink. This returns the same
        /// response type as GetLogicApps.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetLogicAppWithData?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&logicAppName={logicAppName}&nextPageLink={nextPageLink}", ResponseFormat = WebMessageFormat.Json)]
        GetAzureLogicAppsResponse GetLogicAppWithData(string environmentId,
                                                      string subscriptionName,
                                                      string resourceGroupName,
                                                      string logicAppName,
                                                      string nextPageLink);



        /// <summary>
        /// All three values are read from the query string, and columnName selects which column's
        /// values come back.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetLogicAppsColumnValues?environmentId={environmentId}&subscriptionName={subscriptionName}&columnName={columnName}", ResponseFormat = WebMessageFormat.Json)]
        GetLogicAppsColumnValuesResponse GetLogicAppsColumnValues(string environmentId,
                                                                  string subscriptionName,
                                                                  string columnName);

        /// <summary>
        /// The parameter named subscription holds the operations request, and its result type is
        /// shared with ResubmitLogicAppsRuns.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/LogicAppsOperations", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse LogicAppsOperations(AzureLogicAppsOperationsRequest subscription);

        /// <summary>
        /// Like the other POST operations, this expects a JSON body that maps directly onto the
        /// request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ResubmitLogicAppsRuns", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        AzureSubscriptionResponse ResubmitLogicAppsRuns(AzureLogicAppsResubmitRunsRequest subscription);

        /// <summary>
        /// Because the return type is Stream, WCF sends the stream's bytes as the response body
        /// instead of serializing an object.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccounts?environmentId={environmentId}&subscriptionName={subscriptionName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccounts(string environmentId, string subscriptionName);

        /// <summary>
        /// This and the following integration account lookups take the same four query values,
        /// naming the account through subscription and resource group.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountMaps?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountMaps(string environmentId, string subscriptionName, string resourceGroupName,
                               string integrationAccountName);

        /// <summary>
        /// This template sets no ResponseFormat, and the Stream's contents become the body just as
        /// they are.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountSchemas?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}")]
        Stream GetIntegrationAccountSchemas(string environmentId, string subscriptionName, string resourceGroupName,
                               string integrationAccountName);

        /// <summary>
        /// Partners are looked up with the same account identification as maps and schemas.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountPartners?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountPartners(string environmentId, string subscriptionName, string resourceGroupName,
                               string integrationAccountName);


        /// <summary>
        /// Agreements use the same four query values, and the result is likewise streamed.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountAgreements?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountAgreements(string environmentId, string subscriptionName, string resourceGroupName,
                               string integrationAccountName);

        /// <summary>
        /// Certificates are returned the same way, as a raw Stream for the given integration
        /// account.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetIntegrationAccountCertificates?environmentId={environmentId}&subscriptionName={subscriptionName}&resourceGroupName={resourceGroupName}&integrationAccountName={integrationAccountName}", ResponseFormat = WebMessageFormat.Json)]
        Stream GetIntegrationAccountCertificates(string environmentId, string subscriptionName, string resourceGroupName,
                               string integrationAccountName);
    }

}
