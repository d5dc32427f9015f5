/*
 * Validates one Azure subscription's client credentials by requesting an Azure Resource Manager
 * token with the client-credentials grant, optionally through a proxy. The subscription is fixed
 * at construction and is the same object placed in the returned status. Failures are reported
 * through the status object rather than as a faulted task.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using SELVETRO.Common.Azure;
using SELVETRO.Common.Azure.Core;
using SELVETRO.Common.Azure.Models;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Checks an Azure subscription whose credentials arrive encrypted by the client.
    /// </summary>
    internal class AzureHelper
    {
        private readonly AzureSubscription subscription;

        internal AzureHelper(AzureSubscription subscription)
        {
            this.subscription = subscription;
        }

        /// <summary>
        /// Decrypts the client values in place and asks Azure AD for a management token with them;
        /// the subscription is valid when a token is issued.
        /// </summary>
        internal Task<AzureSubscriptionValidationStatus> ValidateAzureSubscription(WebProxy proxy)
        {
            return Task.Run(() =>
            {
                var status = new AzureSubscriptionValidationStatus { Subscription = subscription };
                try
                {
                    // Decryption has to come before the token request is built, because that
                    // request reads the client id and secret from this same object.
                    RenreTroCryptoGraphyHandler.DecryptClientObject(subscription);
                    var handler = new HttpClientHandler();
                    // With no proxy, the handler keeps its default proxy settings.
                    if (proxy != null)
                        handler.Proxy = proxy;
                    var tokenRequest = new AzureTokenRequest
                    {
                        client_id = subscription.ClientId,
                        client_secret = subscription.SecertKey,
                        grant_type = "client_credentials",
                        resource = AzureConstants.AzureResourceManager
                    };
                    // Only whether the credentials are null matters here; the token itself is
                    // discarded.
                    status.Status = new AzureAccessTokenManager(tokenRequest, handler, subscription.TentantId).GetTokenCredentials() != null;
                    status.StatusMessage = status.Status ? string.Empty : "Unable to get ARM token";
                }
                catch (Exception ex)
                {
                    status.Status = false;
                    // Any exception, including one from decryption, yields false; the inner
                    // message is preferred because it usually carries the underlying cause.
                    status.StatusMessage = ex.InnerException?.Message ?? ex.Message;
                }
                return status;
            });
        }
    }
}
