/*
 * Exposes Azure Logic Apps and integration account operations as a WCF service, passing each call
 * to the matching AzureBusinessService method. Each method makes that call inside the
 * impersonation scope that IdentityHelper.GetIdentity().Impersonate() returns. Any exception from
 * impersonation or from the business call is turned into a response with success set to false and
 * errors built by ExceptionHelper.CreateBaseErrors, so the caller gets a failure payload instead
 * of an unhandled exception. The first five methods return typed response objects for WCF to
 * serialize. The six integration-account methods serialize their response to JSON themselves and
 * return it as a UTF-8 stream. The class has no fields, so calls share no state.
 */
using System;
using System.IO;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using Newtonsoft.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.Azure.Models;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// The namespace setting sets the XML namespace of the service in its metadata. The Allowed
    /// compatibility mode lets the service be hosted with or without ASP.NET compatibility turned
    /// on.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AzureService : IAzureService
    {
        /// <summary>
        /// Passes the request object unchanged to the business layer and returns whatever response
        /// it builds.
        /// </summary>
        public GetAzureLogicAppsResponse GetLogicApps(GetAzureLogicAppsRequest azureLogicAppsRequest)
        {
            try
            {
                // The impersonation context is disposed when the using block ends, which restores
                // the original identity. This also happens when the business call throws, and on
                // the return path before the value reaches the caller.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AzureBusinessService.GetLogicApps(azureLogicAppsRequest);
                }
            }
            catch (Exception ex)
            {
                // Built only on failure. Any exception type ends up here, so callers must check
                // success instead of expecting a fault.
                return new GetAzureLogicAppsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// Forwards all five strings in the same order to GetAzureLogicAppsWithData. The service
        /// method name differs from the business method name, so search for both when tracing this
        /// call.
        /// </summary>
        public GetAzureLogicAppsResponse GetLogicAppWithData(string environmentId, string subscriptionName, string resourceGroupName,string logicAppName,string nextPageLink)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AzureBusinessService.GetAzureLogicAppsWithData(environmentId, subscriptionName, resourceGroupName, logicAppName, nextPageLink);
                }
            }
            catch (Exception ex)
            {
                return new GetAzureLogicAppsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// Looks up values for one column of the Logic Apps data, scoped by environment and
        /// subscription. The column name is passed through without any check here.
        /// </summary>
        public GetLogicAppsColumnValuesResponse GetLogicAppsColumnValues(string environmentId, string subscriptionName,string columnName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AzureBusinessService.GetLogicAppsColumnValues(environmentId, subscriptionName, columnName);
                }
            }
            catch (Exception ex)
            {
                // The failure response has the same shape as in the other methods, only typed as
                // GetLogicAppsColumnValuesResponse.
                return new GetLogicAppsColumnValuesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }

        }
        /// <summary>
        /// Runs the operation described by the request. Its result type is
        /// AzureSubscriptionResponse, the same type that ResubmitLogicAppsRuns returns.
        /// </summary>
        public AzureSubscriptionResponse LogicAppsOperations(AzureLogicAppsOperationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AzureBusinessService.LogicAppsOperations(request);
                }
            }
            catch (Exception ex)
            {
                return new AzureSubscriptionResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// Passes the resubmit request unchanged. Which runs are resubmitted, and how partial
        /// failures are reported, depends entirely on the business layer.
        /// </summary>
        public AzureSubscriptionResponse ResubmitLogicAppsRuns(AzureLogicAppsResubmitRunsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AzureBusinessService.ResubmitLogicAppsRuns(request);
                }
            }
            catch (Exception ex)
            {
                return new AzureSubscriptionResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }
        /// <summary>
        /// Returns a raw stream instead of a typed object, so the JSON body is exactly what
        /// Newtonsoft.Json writes, not WCF's own serializer output.
        /// </summary>
        public Stream GetIntegrationAccounts(string environmentId, string subscriptionName)
        {
            // Declared outside the try so that both the success branch and the catch branch assign
            // it, and one serialization path follows.
            IntegrationAccountReponse integrationAccountResponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountResponse = AzureBusinessService.GetIntegrationAccounts(environmentId, subscriptionName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountResponse = new IntegrationAccountReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            // Serialization runs outside the try. An exception thrown here is not turned into a
            // failure response and reaches WCF directly.
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountResponse);
            // WebOperationContext.Current is null when no web operation context exists, for
            // example when the method is called directly. In that case the header is skipped and
            // only the stream is returned.
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            // The stream wraps the UTF-8 bytes of the JSON text and starts at position zero, so
            // the reader gets the whole body.
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
        /// <summary>
        /// Same pattern as GetIntegrationAccounts, with two more parameters naming the resource
        /// group and the integration account whose maps are read.
        /// </summary>
        public Stream GetIntegrationAccountMaps(string environmentId, string subscriptionName,string resourceGroupName,string integrationAccountName)
        {
            IntegrationAccountMapsReponse integrationAccountMapsResponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountMapsResponse = AzureBusinessService.GetIntegrationAccountMaps(environmentId, subscriptionName,resourceGroupName,integrationAccountName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountMapsResponse = new IntegrationAccountMapsReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            // Serializes the success or failure response the same way, so the JSON shape for
            // errors matches every other stream method.
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountMapsResponse);
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
        /// <summary>
        /// Reads schemas for the integration account named by the resource group and account name.
        /// The flow is identical to the maps method.
        /// </summary>
        public Stream GetIntegrationAccountSchemas(string environmentId, string subscriptionName,string resourceGroupName,string integrationAccountName)
        {
            IntegrationAccountSchemasReponse integrationAccountSchemasResponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountSchemasResponse = AzureBusinessService.GetIntegrationAccountSchemas(environmentId, subscriptionName, resourceGroupName, integrationAccountName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountSchemasResponse = new IntegrationAccountSchemasReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            // Serialization is again outside the try, so only impersonation and the business call
            // are covered by the error response.
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountSchemasResponse);
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
        /// <summary>
        /// Reads partners for one integration account. The local variable name follows the Reponse
        /// spelling of its type.
        /// </summary>
        public Stream GetIntegrationAccountPartners(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            IntegrationAccountPartnersReponse integrationAccountPartnersReponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountPartnersReponse = AzureBusinessService.GetIntegrationAccountPartners(environmentId, subscriptionName, resourceGroupName, integrationAccountName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountPartnersReponse = new IntegrationAccountPartnersReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            // Uses the same content-type handling as the other stream methods, so clients can
            // parse every integration-account endpoint as JSON.
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountPartnersReponse);
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
        /// <summary>
        /// Reads agreements for one integration account, using the same four-argument lookup as the
        /// maps, schemas and partners methods.
        /// </summary>
        public Stream GetIntegrationAccountAgreements(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            IntegrationAccountAgreementsReponse integrationAccountAgreementsResponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountAgreementsResponse = AzureBusinessService.GetIntegrationAccountAgreements(environmentId, subscriptionName, resourceGroupName, integrationAccountName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountAgreementsResponse = new IntegrationAccountAgreementsReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountAgreementsResponse);
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
        /// <summary>
        /// Reads certificates for one integration account. This is the last of six methods that
        /// share the impersonate, catch, serialize and stream sequence.
        /// </summary>
        public Stream GetIntegrationAccountCertificates(string environmentId, string subscriptionName, string resourceGroupName, string integrationAccountName)
        {
            IntegrationAccountCertificatesReponse integrationAccountCertificatesResponse;
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    integrationAccountCertificatesResponse = AzureBusinessService.GetIntegrationAccountCertificates(environmentId, subscriptionName, resourceGroupName, integrationAccountName);
                }
            }
            catch (Exception ex)
            {
                integrationAccountCertificatesResponse = new IntegrationAccountCertificatesReponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
            // Any change to how the response is serialized has to be repeated in all six stream
            // methods, because each one has its own copy of these three steps.
            var jsonReponse = JsonConvert.SerializeObject(integrationAccountCertificatesResponse);
            if (WebOperationContext.Current != null)
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/json; charset=utf-8";
            return new MemoryStream(Encoding.UTF8.GetBytes(jsonReponse));
        }
    }
}
