/*
 * Each static method serves one Azure read or action for a stored environment, and all follow the
 * same steps. It checks the required string arguments, then resolves the environment setting
 * through RestHelper and rejects an unknown id. Next it reads the gateway setting from the admin
 * database and passes both settings, with the Azure names, to LogicAppsService or
 * IntegrationAccountService. It then wraps the result in a response object. Nothing is kept
 * between calls, and a service failure reaches the caller as an exception rather than as a false
 * success flag.
 */
using System;
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.V2.Azure;
using Microsoft.Azure.Management.Logic.Models;
using Zalvofen.RenreTro.BusinessService.V2.Azure.Models;
using Newtonsoft.Json.Linq;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
	/// <summary>
	/// The attribute names RenreTroLicenseProvider as the provider that LicenseManager consults for
	/// this type. The class has no fields, so each call depends only on its arguments, the database
	/// and the services.
	/// </summary>
	[LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class AzureBusinessService
    {
        /// <summary>
        /// Lists the logic apps in the named subscription of the given environment and returns them
        /// as a single list.
        /// </summary>
        public static GetAzureLogicAppsResponse GetLogicApps(string environmentId, string subscriptionName)
        {
            // string.IsNullOrEmpty rejects an empty string as well as null, and both cases raise
            // ArgumentNullException rather than ArgumentException.
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // An id that resolves to no setting raises the same exception type as a missing id,
            // with the id in the message, so callers cannot tell the two apart by type.
            if (setting == null) throw new ArgumentNullException("environmentId", String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            // The gateway setting is read from the admin database on every call, so a change there
            // takes effect on the next request.
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = LogicAppsService.GetLogicApps(setting, gatewaysetting, subscriptionName);
            // success is set to true unconditionally here, because this line is only reached when
            // the service call returned without throwing.
            var getResponse = new GetAzureLogicAppsResponse()
            {
                success = true,
                logicAppsList = response
            };
            return getResponse;

        }
        /// <summary>
        /// Fetches a single logic app with its data. resourceGroupName is not checked and is passed
        /// to the service even when null or empty.
        /// </summary>
        public static GetAzureLogicAppsResponse GetAzureLogicAppsWithData(string environmentId,string subscriptionName, string resourceGroupName, string logicAppName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            if (string.IsNullOrEmpty(logicAppName)) throw new ArgumentNullException("logicAppName");

            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            
            var response = LogicAppsService.GetAzureLogicAppsWithData(setting, gatewaysetting, subscriptionName, resourceGroupName, logicAppName);
	        // The collection initializer adds the single result to a new AzureLogicAppList, so
	        // callers get the same response shape as GetLogicApps, a list that here holds exactly
	        // one entry.
	        var getResponse = new GetAzureLogicAppsResponse
	        {
		        success = true,
				logicAppsList = new AzureLogicAppList
				{
					response
				}
	        };
            return getResponse;
		}
        /// <summary>
        /// Runs an operation on a set of logic apps. Unlike the other methods, it takes its
        /// environment id from request.context.environmentSettings, so request, context and
        /// environmentSettings must all be non-null before the first line runs.
        /// </summary>
        public static AzureSubscriptionResponse LogicAppsOperation(AzureLogicAppsOperationsRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            // The exception names "id" as the parameter here, not "environmentId" as the other
            // methods do.
            if (setting == null) throw new ArgumentNullException("id",
                String.Format("Unable to find the given environment id {0}", request.context.environmentSettings.id));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();

            // The service takes the subscription, operation and app list first and the two
            // settings last, which is the reverse of the argument order the other service calls
            // use.
            var response = LogicAppsService.LogicAppsOperation(request.subcriptionName, request.operation, request.logicAppList, setting, gatewaysetting);
            // success reports the boolean the service returned, so unlike the read methods it can
            // be false without any exception.
            var getResponse = new AzureSubscriptionResponse()
            {
                success = response
            };
            return getResponse;
        }

        #region IntegratoionAccounts
        /// <summary>
        /// Returns the integration accounts of the subscription, following the same steps as
        /// GetLogicApps.
        /// </summary>
        public static IntegrationAccountReponse GetIntegrationAccounts(string environmentId, string subscriptionName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccounts(setting, gatewaysetting, subscriptionName);
            IntegrationAccountReponse getResponse = new IntegrationAccountReponse
            {
                success = true,
                IntegrationAccounts = response
            };
            return getResponse;
        }
        /// <summary>
        /// Only environmentId and subscriptionName are checked. resourceGroupName and
        /// integrationAccountName go to the service as given, and the same holds for the schema,
        /// partner, agreement and certificate lookups below.
        /// </summary>
        public static IntegrationAccountMapsReponse GetIntegrationAccountMaps(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccountMaps(setting, gatewaysetting, subscriptionName,resourceGroupName,integrationAccountName);
            IntegrationAccountMapsReponse getResponse = new IntegrationAccountMapsReponse
            {
                success = true,
                IntegrationAccountMaps = response
            };
            return getResponse;
        }

        /// <summary>
        /// Returns the schemas stored in the named integration account.
        /// </summary>
        public static IntegrationAccountSchemasReponse GetIntegrationAccountSchemas(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccountSchemas(setting, gatewaysetting, subscriptionName, resourceGroupName, integrationAccountName);
            IntegrationAccountSchemasReponse getResponse = new IntegrationAccountSchemasReponse
            {
                success = true,
                IntegrationAccountSchemas = response
            };
            return getResponse;
        }
        /// <summary>
        /// Returns the partners defined in the named integration account.
        /// </summary>
        public static IntegrationAccountPartnersReponse GetIntegrationAccountPartners(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccountPartners(setting, gatewaysetting, subscriptionName, resourceGroupName, integrationAccountName);
            IntegrationAccountPartnersReponse getResponse = new IntegrationAccountPartnersReponse
            {
                success = true,
                IntegrationAccountPartners = response
            };
            return getResponse;
        }

        /// <summary>
        /// Returns the agreements of the named integration account. Here the service hands back raw
        /// JSON text instead of typed objects.
        /// </summary>
        public static IntegrationAccountAgreementsReponse GetIntegrationAccountAgreements(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccountAgreements(setting, gatewaysetting, subscriptionName, resourceGroupName, integrationAccountName);
           
            IntegrationAccountAgreementsReponse getResponse = new IntegrationAccountAgreementsReponse
            {
                success = true,
                IntegrationAccountAgreements = JObject.Parse(response)["value"]
            };
            return getResponse;
        }

        /// <summary>
        /// Returns the certificates held in the named integration account, following the same
        /// validation and lookup order as the other integration account reads.
        /// </summary>
        public static IntegrationAccountCertificatesReponse GetIntegrationAccountCertificates(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId)) throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName)) throw new ArgumentNullException("subscriptionName");
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (setting == null) throw new ArgumentNullException("environmentId",
                String.Format("Unable to fetch details for the given environmentId {0}", environmentId));
            var gatewaysetting = B360Database.AdminDb.GetGatewaySetting();
            var response = IntegrationAccountService.GetIntegrationAccountCertificates(setting, gatewaysetting, subscriptionName, resourceGroupName, integrationAccountName);
            IntegrationAccountCertificatesReponse getResponse = new IntegrationAccountCertificatesReponse
            {
                success = true,
                IntegrationAccountCertificates = response
            };
            return getResponse;
        }
        #endregion
    }
}
