/*
 * Requests an OAuth access token for a tenant by posting client credentials as a form. The token
 * is handed out two ways: as TokenCredentials for management clients, and as a raw string in
 * AccessToken for hand-built requests.
 */
using System;
using SELVETRO.Common.Azure.Models;
using Microsoft.Rest;
using System.Net;
using System.Net.Http;
using Microsoft.Rest.Azure;
using System.Runtime.Serialization.Json;
using System.Net.Http.Headers;

namespace SELVETRO.Common.Azure.Core
{
    public class AzureAccessTokenManager
    {
        private readonly AzureTokenRequest _azureTokenRequest;
        private readonly string _tenantId;
        private readonly HttpClientHandler _handler;
        /// <summary>
        /// Null until GetTokenCredentials succeeds; each successful call overwrites it.
        /// </summary>
        public string AccessToken { get; private set; }
        public AzureAccessTokenManager(AzureTokenRequest request, HttpClientHandler handler, string tenantId)
        {
            _azureTokenRequest = request;
            _tenantId = tenantId;
            _handler = handler;
        }
        public TokenCredentials GetTokenCredentials()
        {
            TokenCredentials token;

            // Passing false for disposeHandler leaves the caller's handler usable after this
            // client is disposed.
            using (var httpClient = new HttpClient(_handler, false))
            {
                // This sets TLS 1.2 as the only protocol for the whole process, not just for this
                // request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (var request = new HttpRequestMessage(HttpMethod.Post, string.Format(AzureConstants.SubscriptionUri, _tenantId)))
                {
                    // Each non-null property becomes a URL-encoded name=value pair, and the pairs
                    // are joined with &.
                    var values = _azureTokenRequest.GetQueryString();
                    request.Content = new StringContent(values);
                    request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse("application/x-www-form-urlencoded");
                    var response = httpClient.SendAsync(request).Result;
                    // Any status other than 200 aborts with a generic exception.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Unable to get ARM token");
                    }

                    var serializer = new DataContractJsonSerializer(typeof(AzureTokenResponse));

                    //
                    // Deserialize the JSON object into 
                    // .NET object.
                    //
                    var readStreamAsync = response.Content.ReadAsStreamAsync().Result;
                    // With no stream, null is returned and AccessToken keeps its previous value.
                    if (readStreamAsync==null)
                    {
                        return null;
                    }
                    var payload = (AzureTokenResponse)serializer.ReadObject(readStreamAsync);

                    token = new TokenCredentials(payload.AccessToken);
                    AccessToken = payload.AccessToken;
                }

            }
            return token;
        }
    }
}
