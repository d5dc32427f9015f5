/*
 * Static entry points that read Azure Logic Apps and Integration Account data and run Logic App
 * operations for a given environment. Every method follows the same path: resolve the environment
 * id through RestHelper.EnrichBizTalkEnvironmentSetting, reject a null result, load the gateway
 * setting from the admin database, then pass both to LogicAppsService or
 * IntegrationAccountService. The two operation methods also write one audit entry per affected
 * item through GovernanceHelper, after the service call returns. The class holds no fields, so
 * calls share no state and need no particular order. Read methods report success as true whenever
 * no exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Zalvofen.RenreTro.BusinessService.Azure;
using Zalvofen.RenreTro.BusinessService.Azure.Models;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// Names the provider that System.ComponentModel's LicenseManager uses when it validates a
    /// license for this type.
    /// </summary>
    [LicenseProvider(typeof(RenreTro.BusinessService.License.RenreTroLicenseProvider))]
    public class AzureBusinessService
    {
        #region Logic Apps
        /// <summary>
        /// API to get List of logic apps based on Criteria
        /// </summary>
        public static GetAzureLogicAppsResponse GetLogicApps(GetAzureLogicAppsRequest azureLogicAppsRequest)
        {
            // The null-conditional chain yields null when context or environmentSettings is
            // missing, and the empty check below turns that into an ArgumentNullException.
            string environmentSettingId = azureLogicAppsRequest.context?.environmentSettings?.id;
            string subscriptionName = azureLogicAppsRequest?.subscriptionName;
            // maxMatches goes to the service unchanged; this method applies no range check to it.
            int noOfRecordsToTake = azureLogicAppsRequest.maxMatches;
            // The filter may be null and is forwarded as is; LogicAppsService applies it along
            // with the record limit.
            CompositeFilter filter = azureLogicAppsRequest.filter;

            // The exception names "environmentId", although the value comes from
            // context.environmentSettings.id in the request.
            if (string.IsNullOrEmpty(azureLogicAppsRequest.context?.environmentSettings?.id))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            // A null result means the id resolved to no known environment, so it is reported as an
            // argument error that includes the id.
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentSettingId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentSettingId);

            // The gateway setting is read from the admin database on every call; this class does
            // not cache it.
            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            AzureLogicAppList response = LogicAppsService.GetLogicApps(environmentSetting, gatewaySetting, subscriptionName, filter, noOfRecordsToTake);
            // Success is fixed at true, so callers learn of failures only through exceptions
            // thrown above or by the service.
            return new GetAzureLogicAppsResponse
            {
                success = true,
                logicAppsList = response
            };
        }

        /// <summary>
        /// Fetches one named Logic App with its data; nextPageLink is passed through so the service
        /// can continue a paged result. resourceGroupName and nextPageLink are not checked here.
        /// </summary>
        public static GetAzureLogicAppsResponse GetAzureLogicAppsWithData(string environmentId, string subscriptionName, string resourceGroupName, string logicAppName, string nextPageLink)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");
            if (string.IsNullOrEmpty(logicAppName))
                throw new ArgumentNullException("logicAppName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            AzureLogicApps response = LogicAppsService.GetAzureLogicAppsWithData(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, logicAppName, nextPageLink);
            // Wraps the single result in a one-element list so this method returns the same
            // response type as GetLogicApps. If the service returns null, the list still holds one
            // null element.
            return new GetAzureLogicAppsResponse
            {
                success = true,
                logicAppsList = new AzureLogicAppList
                {
                    response
                }
            };
        }

        /// <summary>
        /// Returns the value list for one column of the Logic Apps data. columnName is not checked
        /// here and goes to the service as received.
        /// </summary>
        public static GetLogicAppsColumnValuesResponse GetLogicAppsColumnValues(string environmentId, string subscriptionName, string columnName)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            ValueList valueList = LogicAppsService.GetLogicAppsColumnValues(environmentSetting, gatewaySetting, subscriptionName, columnName);
            return new GetLogicAppsColumnValuesResponse()
            {
                success = true,
                valueList = valueList
            };
        }
        #endregion

        /// <summary>
        /// Performs Logic Apps Operation
        /// </summary>
        public static AzureSubscriptionResponse LogicAppsOperations(AzureLogicAppsOperationsRequest request)
        {
            // This method skips the empty-id checks used by the read methods, and it dereferences
            // context and environmentSettings directly. A request missing either one throws
            // NullReferenceException here rather than ArgumentNullException.
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
                throw new ArgumentNullException("id", "Unable to find the given environment id " + request.context.environmentSettings.id);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // The whole logicAppList goes to the service in one call, and the returned status
            // becomes the response's success flag.
            var operationStatus = LogicAppsService.LogicAppsOperation(request.subcriptionName, request.operation, request.logicAppList, environmentSetting, gatewaySetting);
            //write audit here
            foreach (AzureLogicApps logicApp in request.logicAppList)
            {
                // One audit entry is written per Logic App after the operation, whatever
                // operationStatus is. If the service call throws, no audit is written. A new
                // helper is built on each pass.
                GovernanceHelper helper = new GovernanceHelper(environmentSetting);
                // The request's operation value goes to the audit unchanged, so the audit records
                // the same code the service received.
                helper.AuditLogicAppsOperation(logicApp.name, logicApp.resourceGroup, request.subcriptionName, request.operation);
            }
            return new AzureSubscriptionResponse
            {
                success = operationStatus
            };
        }

        /// <summary>
        /// Resubmit Logic App Runs
        /// </summary>
        public static AzureSubscriptionResponse ResubmitLogicAppsRuns(AzureLogicAppsResubmitRunsRequest request)
        {
            // As in LogicAppsOperations, the environment id is not checked for emptiness, and a
            // missing context throws NullReferenceException.
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (environmentSetting == null)
                throw new ArgumentNullException("id", "Unable to find the given environment id " + request.context.environmentSettings.id);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // The full request.identifier list is resubmitted in one service call. The
            // subscription is passed as an object, while the audit below uses only its
            // SubscriptionName.
            var operationStatus = LogicAppsService.ResubmitLogicAppRuns(request.workflowName, request.resourceGroup, request.subscription, request.triggerName, request.identifier, environmentSetting, gatewaySetting);

            // This fixed code is recorded in the audit for every resubmitted item, in place of any
            // operation code taken from the request.
            int operation = 4;
            // One audit entry per identifier; the loop variable is named triggerName but holds
            // each entry of request.identifier.
            foreach (string triggerName in request.identifier)
            {
                GovernanceHelper helper = new GovernanceHelper(environmentSetting);
                // The audit name joins the identifier and the workflow, for example identifier
                // "abc" with workflowName "wf" gives "abc(wf)".
                string applicationName = triggerName + "(" + request.workflowName + ")";
                helper.AuditLogicAppsOperation(applicationName, request.resourceGroup, request.subscription.SubscriptionName, operation);
            }

            return new AzureSubscriptionResponse
            {
                success = operationStatus
            };
        }

        #region IntegrationAccount

        /// <summary>
        /// Azure Integration Accounts information
        /// </summary>
        public static IntegrationAccountReponse GetIntegrationAccounts(string environmentId, string subscriptionName)
        {
            // Only the environment id and subscription name are checked; every method in this
            // region resolves the environment and gateway in the same way.
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // The service result is placed in the response unchanged.
            var response = IntegrationAccountService.GetIntegrationAccounts(environmentSetting, gatewaySetting, subscriptionName);
            return new IntegrationAccountReponse
            {
                success = true,
                IntegrationAccounts = response
            };
        }

        /// <summary>
        /// Azure Integration Accounts - Get Maps
        /// </summary>
        public static IntegrationAccountMapsReponse GetIntegrationAccountMaps(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            // resourceGroupName and integrationAccountName are not checked here; empty values
            // reach IntegrationAccountService as given. The schemas, partners, agreements and
            // certificates methods below behave the same way.
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // Maps come back from the service already shaped for the response and are not parsed
            // here.
            var response = IntegrationAccountService.GetIntegrationAccountMaps(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, integrationAccountName);
            return new IntegrationAccountMapsReponse
            {
                success = true,
                IntegrationAccountMaps = response
            };
        }

        /// <summary>
        /// Azure Integration Accounts - Get Schemas
        /// </summary>
        public static IntegrationAccountSchemasReponse GetIntegrationAccountSchemas(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // Schemas are passed through unchanged, like maps.
            var response = IntegrationAccountService.GetIntegrationAccountSchemas(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, integrationAccountName);
            return new IntegrationAccountSchemasReponse
            {
                success = true,
                IntegrationAccountSchemas = response
            };
        }

        /// <summary>
        /// Azure Integration Accounts - Get Partners
        /// </summary>
        public static IntegrationAccountPartnersReponse GetIntegrationAccountPartners(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // Partners are passed through unchanged, like maps and schemas.
            var response = IntegrationAccountService.GetIntegrationAccountPartners(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, integrationAccountName);
            return new IntegrationAccountPartnersReponse
            {
                success = true,
                IntegrationAccountPartners = response
            };
        }

        /// <summary>
        /// Azure Integration Accounts - Get Agreements
        /// </summary>
        public static IntegrationAccountAgreementsReponse GetIntegrationAccountAgreements(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // Unlike the other Integration Account calls, agreements come back as a raw JSON
            // string that this method must parse.
            var response = IntegrationAccountService.GetIntegrationAccountAgreements(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, integrationAccountName);
            // JObject.Parse throws a JsonReaderException for malformed text, and also when the
            // top-level JSON is not an object, so such a response surfaces as an exception instead
            // of success = false.
            JObject agreements = JObject.Parse(response);
            // Only the "value" property is returned. For example, {"value":[{...},{...}]} yields
            // that two-item array. If the property is absent, the JObject indexer gives null, and
            // success is still true.
            return new IntegrationAccountAgreementsReponse
            {
                success = true,
                IntegrationAccountAgreements = agreements["value"]
            };
        }

        /// <summary>
        /// Azure Integration Accounts - Get Certificates
        /// </summary>
        public static IntegrationAccountCertificatesReponse GetIntegrationAccountCertificates(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            if (string.IsNullOrEmpty(environmentId))
                throw new ArgumentNullException("environmentId");
            if (string.IsNullOrEmpty(subscriptionName))
                throw new ArgumentNullException("subscriptionName");

            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (environmentSetting == null)
                throw new ArgumentNullException("environmentId", "Unable to fetch details for the given environmentId " + environmentId);

            GatewaySetting gatewaySetting = B360Database.AdminDb.GetGatewaySetting();
            // Certificates are passed through unchanged, like maps, schemas and partners.
            var response = IntegrationAccountService.GetIntegrationAccountCertificates(environmentSetting, gatewaySetting, subscriptionName, resourceGroupName, integrationAccountName);
            return new IntegrationAccountCertificatesReponse
            {
                success = true,
                IntegrationAccountCertificates = response
            };
        }
        #endregion
    }
}
