/*
 * Reads integration account contents from Logic Apps management: the accounts in the subscription,
 * and the maps, schemas, partners, certificates and agreements of one account. Most methods
 * delegate to a LogicManagementClient built in the constructor. Agreements are fetched with a
 * hand-built REST GET instead. That request reuses the raw bearer token the token manager stored
 * when the constructor requested credentials.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SELVETRO.Common.Azure.Core;
using SELVETRO.Common.Azure.Models;
using Microsoft.Azure.Management.Logic;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest;
using System.Net;
using System.Net.Http;
using Microsoft.Rest.Azure.OData;

namespace SELVETRO.Common.Azure.Managers
{
    public class IntegrationAccountManager
    {
        private readonly LogicManagementClient _logicManagementClient;
        /// <summary>
        /// Kept so that GetAgreements can read the AccessToken string cached by
        /// GetTokenCredentials.
        /// </summary>
        private readonly AzureAccessTokenManager _azureAccessTokenManager;
        private readonly HttpClientHandler _httpClientHandler;
        /// <summary>
        /// Used only to build the agreements address.
        /// </summary>
        readonly string _subscriptionId;

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="azureTokenRequest">AzureTokenRequest</param>
        ///<param name="handler">HttpClientHandler</param>
        ///<param name="tenantId">tenantID</param>
        ///<param name="subscriptionId"> subscriptionId</param>
        /// <exception cref="Exception"></exception>
        public IntegrationAccountManager(AzureTokenRequest azureTokenRequest, HttpClientHandler handler, string tenantId, string subscriptionId)
        {
            _httpClientHandler = handler;
            // One handler serves the token request, the management client and every agreements
            // request.
            _azureAccessTokenManager = new AzureAccessTokenManager(azureTokenRequest, _httpClientHandler, tenantId);
            _subscriptionId = subscriptionId;

            // This call is what fills AccessToken. The token is fetched once here and reused by
            // every later GetAgreements call.
            _logicManagementClient = new LogicManagementClient(_azureAccessTokenManager.GetTokenCredentials(), _httpClientHandler)
            {
                SubscriptionId = subscriptionId
            };
        }
        ///<summary>
        /// Method to get all the Integrated Accounts across all the resource groups in subscription
        ///</summary>
        ///<returns>IEnumerable IntegrationAccount</returns>
        public IEnumerable<IntegrationAccount> Get()
        {
            return _logicManagementClient.IntegrationAccounts.ListBySubscription();
        }

        ///<summary>
        /// Method to get all the Maps in Integration Account
        ///</summary>
        ///<returns>IEnumerable Maps</returns>
        public IEnumerable<IntegrationAccountMap> GetMaps(string resourceGroupName, string integrationAccountName)
        {
            return _logicManagementClient.IntegrationAccountMaps.List(resourceGroupName, integrationAccountName);
        }

        ///<summary>
        /// Method to get all the Schemas in Integration Account
        ///</summary>
        ///<returns>IEnumerable Schemas</returns>
        public IEnumerable<IntegrationAccountSchema> GetSchemas(string resourceGroupName, string integrationAccountName)
        {
            return _logicManagementClient.IntegrationAccountSchemas.List(resourceGroupName, integrationAccountName);
        }

        ///<summary>
        /// Method to get all the Partners in Integration Account
        ///</summary>
        ///<returns>IEnumerable Partners</returns>
        public IEnumerable<IntegrationAccountPartner> GetPartners(string resourceGroupName, string integrationAccountName)
        {
            return _logicManagementClient.IntegrationAccountPartners.List(resourceGroupName, integrationAccountName);
        }

        ///<summary>
        /// Method to get all the Certificates in Integration Account
        ///</summary>
        ///<returns>IEnumerable Certificates</returns>
        public IEnumerable<IntegrationAccountCertificate> GetCertificates(string resourceGroupName, string integrationAccountName)
        {
            return _logicManagementClient.IntegrationAccountCertificates.List(resourceGroupName, integrationAccountName);
        }

        /// <summary>
        /// Returns the raw JSON body of the agreements list rather than typed objects. The
        /// subscription, group and account names are concatenated into the path exactly as given.
        /// </summary>
        public string GetAgreements(string resourceGroupName, string integrationAccountName)
        {

            var requestUri = new Uri("https://management.azure.com/subscriptions/" + _subscriptionId + "/resourceGroups/" + resourceGroupName + "/providers/Microsoft.Logic/integrationAccounts/" + integrationAccountName + "/agreements?api-version=2016-06-01");

            // Passing false for disposeHandler keeps the shared handler alive after this client is
            // disposed.
            using (var httpClient = new HttpClient(_httpClientHandler, false))
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, requestUri))
                {
                    // Authorizes with the token cached at construction.
                    request.Headers.Add("Authorization", "Bearer " + _azureAccessTokenManager.AccessToken);
                    var response = httpClient.SendAsync(request).Result;

                    // Any status other than 200, including other success codes, throws with the
                    // response's reason phrase.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception(response.ReasonPhrase);
                    }

                    string json;
                    using (var reader = new StreamReader(response.Content.ReadAsStreamAsync().Result))
                    {
                        json = reader.ReadToEnd();
                    }

                    return json;
                }
            }

        }

    }
}
