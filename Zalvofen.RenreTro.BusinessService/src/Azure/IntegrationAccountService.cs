/*
 * Lists an Azure Integration Account and its maps, schemas, partners, agreements and certificates
 * for a named subscription. Each public method builds a new IntegrationAccountManager through the
 * private helper, makes one call on it, and returns the result; lists are copied out with ToList.
 * The helper finds the subscription's credentials, prepares a client-credentials token request and
 * an HTTP handler, and adds a proxy when the gateway setting names a proxy server. Nothing is
 * cached, so every call repeats the lookup and builds a fresh manager.
 */
using SELVETRO.Common.Azure.Managers;
using SELVETRO.Common.Azure.Models;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.Azure.Management.Logic.Models;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;

namespace Zalvofen.RenreTro.BusinessService.Azure
{
    public class IntegrationAccountService
    {
        #region Integration Account

        /// <summary>
        /// ToList runs the manager's enumeration now, so the caller gets a finished list and not a
        /// lazy sequence.
        /// </summary>
        public static List<IntegrationAccount> GetIntegrationAccounts(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).Get().ToList();
        }

        public static List<IntegrationAccountMap> GetIntegrationAccountMaps(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).GetMaps(resourceGroupName, integrationAccountName).ToList();
        }

        public static List<IntegrationAccountSchema> GetIntegrationAccountSchemas(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).GetSchemas(resourceGroupName, integrationAccountName).ToList();
        }

        public static List<IntegrationAccountPartner> GetIntegrationAccountPartners(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).GetPartners(resourceGroupName, integrationAccountName).ToList();
        }
        /// <summary>
        /// Unlike the other getters, agreements come back as the manager's string, passed on
        /// unchanged.
        /// </summary>
        public static string GetIntegrationAccountAgreements(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).GetAgreements(resourceGroupName, integrationAccountName);
        }

        public static List<IntegrationAccountCertificate> GetIntegrationAccountCertificates(BizTalkEnvironmentSetting setting, GatewaySetting gatewaySetting, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            return GetIntegrationAccountManager(gatewaySetting, subscriptionName).GetCertificates(resourceGroupName, integrationAccountName).ToList();
        }
        #endregion
        #region private methods
        /// <summary>
        /// Callers in this class need only the subscription name and gateway setting; the
        /// subscription's client id, key, tenant and subscription ids come from AzureADManager.
        /// </summary>
        private static IntegrationAccountManager GetIntegrationAccountManager(GatewaySetting gatewaySetting, string subscriptionName)
        {
            var azureSubscription = AzureADManager.GetAzureSubscription(subscriptionName);

            AzureTokenRequest tokenRequest = new AzureTokenRequest();
            tokenRequest.client_id = azureSubscription.ClientId;
            tokenRequest.client_secret = azureSubscription.SecertKey;
            // Client credentials let the service sign in as itself with the subscription's client
            // id and key, with the token aimed at the management endpoint below.
            tokenRequest.grant_type = "client_credentials";
            tokenRequest.resource = "https://management.core.windows.net/";

            var httpClientHandler = new HttpClientHandler();

            // A null gatewaySetting, a null proxy or an empty server name all skip this block, so
            // the handler goes straight out.
            if (!string.IsNullOrEmpty(gatewaySetting?.proxy?.server))
            {
                // This changes the protocol setting for the whole process, not just this handler:
                // Ssl3|Tls becomes Tls|Tls12.
                System.Net.ServicePointManager.SecurityProtocol = (System.Net.ServicePointManager.SecurityProtocol | System.Net.SecurityProtocolType.Tls12) & ~System.Net.SecurityProtocolType.Ssl3;
                httpClientHandler.Proxy = AzureADManager.GetWebProxy(GatewayHelper.ConvertGatewayProxy(gatewaySetting.proxy));
            }

            return new IntegrationAccountManager(tokenRequest, httpClientHandler, azureSubscription.TentantId, azureSubscription.SubscriptionId);
        }
        #endregion
    }
}
