/*
 * Exposes static REST entry points for ESB fault handling and ESB statistics on one BizTalk
 * environment. Every method first resolves an environment setting with
 * RestHelper.EnrichBizTalkEnvironmentSetting, from an id or from a setting object, and then calls
 * ApiSecurityHelper.ValidateApiOperationAuthorization with its own ESBManagmentServiceOperation
 * value before it reads any data. Fault browsing and fault actions run through a new ESBManagement
 * built on that setting. Statistics methods instead call static ESBStatistics methods with the
 * request's stime and the raw environment id, and wrap the result in a response with success set
 * to true. The four methods that resubmit, download or delete also capture the executing user's
 * domain and name through IdentityHelper and forward them. The class holds no fields, so calls
 * share no state and can run in any order.
 */
#region NameSpace

using System;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.ComponentModel;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.ESB;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.ESB;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;

#endregion

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// The class carries a LicenseProvider attribute naming RenreTroLicenseProvider and has only
    /// static methods. Each call builds its own setting and, where needed, its own ESBManagement
    /// instance, so nothing is cached between requests.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class ESBManagementBusinessService
    {
        /// <summary>
        /// Fetches the values available for one fault filter column from ESBManagement. The
        /// authorization check uses the GetESBFaultFilterColumnValues operation and runs before the
        /// ESBManagement instance is created. This is the order every method in this class follows.
        /// </summary>
        public static GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column)
        {
            // The environment id is turned into a full BizTalkEnvironmentSetting here. That
            // enriched setting is the one the authorization check and ESBManagement receive.
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultFilterColumnValues);
            var ecssManagement = new ESBManagement(setting);
            return ecssManagement.GetESBFaultFilterColumnValues(column);
        }

        /// <summary>
        /// Takes a setting object instead of an id. The parameter is overwritten with its enriched
        /// form, so the enriched setting is what the authorization check and ESBManagement receive.
        /// filter and maxMatches go to GetFaults unchanged.
        /// </summary>
        public static GetESBFaultsResponse GetESBFaults(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaults);
            var esbManagment = new ESBManagement(setting);
            return esbManagment.GetFaults(filter, maxMatches);
        }

        /// <summary>
        /// Returns the exception details recorded for one fault, looked up by faultId, and is
        /// authorized as GetESBFaultException.
        /// </summary>
        public static GetESBFaultExceptionResponse GetESBFaultException(string environmentId, string faultId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultException);
            var ecssManagement = new ESBManagement(setting);
            return ecssManagement.GetESBFaultException(faultId);
        }

        /// <summary>
        /// Lists the message instances attached to one fault, looked up by faultId. The message ids
        /// it yields are the kind of key the context-property, content and download methods below
        /// take.
        /// </summary>
        public static GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string environmentId, string faultId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageInstances);
            var ecssManagement = new ESBManagement(setting);
            return ecssManagement.GetESBFaultMessageInstances(faultId);
        }

        /// <summary>
        /// Returns the context properties of a single message, keyed by messageId rather than
        /// faultId. It is authorized as GetESBFaultMessageContextProperties.
        /// </summary>
        public static GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string environmentId, string messageId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageContextProperties);
            var ecssManagement = new ESBManagement(setting);
            return ecssManagement.GetESBFaultMessageContextProperties(messageId);
        }

        /// <summary>
        /// Returns the body content of a single message, keyed by messageId, under the
        /// GetESBFaultMessageContent operation.
        /// </summary>
        public static GetESBFaultMessageContentResponse GetESBFaultMessageContent(string environmentId, string messageId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageContent);
            var ecssManagement = new ESBManagement(setting);
            return ecssManagement.GetESBFaultMessageContent(messageId);
        }

        /// <summary>
        /// The environment id comes from request.context.environmentSettings.id, so the request and
        /// its nested context must be present. The executing user's domain and name are resolved
        /// before authorization and forwarded with the whole request to
        /// ESBManagement.ResubmitSingleMessage.
        /// </summary>
        public static ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request)
        {
            var environmentId = request.context.environmentSettings.id;
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            var user = IdentityHelper.GetExecutingUser();
            var domain = IdentityHelper.GetDomainName(user);
            var name = IdentityHelper.GetUserName(user);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.ResubmitSingleMessage);
            var esbManagement = new ESBManagement(setting);
            return esbManagement.ResubmitSingleMessage(request, domain, name);
        }

        /// <summary>
        /// The same environmentId is used twice: it is enriched for the setting, and it is passed
        /// again to DownloadESBMessage together with the messageId. sendEmail and emailAddresses go
        /// through unchanged. The operation checked is the enum value named
        /// DownloadESBMessageResponse.
        /// </summary>
        public static DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            var user = IdentityHelper.GetExecutingUser();
            var domain = IdentityHelper.GetDomainName(user);
            var name = IdentityHelper.GetUserName(user);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DownloadESBMessageResponse);
            var esbManagement = new ESBManagement(setting);
            return esbManagement.DownloadESBMessage(environmentId, messageId, sendEmail, emailAddresses, domain, name);
        }

        /// <summary>
        /// Here the user identity is resolved first and the environment second, the reverse of
        /// ResubmitSingleMessage. Neither step depends on the other, and both finish before the
        /// DownloadESBMessageInFault authorization check.
        /// </summary>
        public static DownloadESBMessagesInFaultResponse DownloadESBMessagesInFault(DownloadESBMessagesInFaultRequest request)
        {
            var user = IdentityHelper.GetExecutingUser();
            var domain = IdentityHelper.GetDomainName(user);
            var name = IdentityHelper.GetUserName(user);

            var environmentId = request.context.environmentSettings.id;
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DownloadESBMessageInFault);
            ESBManagement esbManagement = new ESBManagement(setting);
            return esbManagement.DownloadESBMessagesInFault(request, domain, name);
        }

        /// <summary>
        /// Forwards request.faultIds, request.actionType and request.comments to
        /// ESBManagement.DeleteESBFault, along with the executing user's domain and name. The
        /// environment comes from request.context.environmentSettings.id, and the operation checked
        /// is DeleteESBFault.
        /// </summary>
        public static DeleteESBFaultResponse DeleteESBFault(DeleteESBFaultRequest request)
        {
            var user = IdentityHelper.GetExecutingUser();
            var domain = IdentityHelper.GetDomainName(user);
            var name = IdentityHelper.GetUserName(user);

            var environmentId = request.context.environmentSettings.id;
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DeleteESBFault);
            ESBManagement esbManagement = new ESBManagement(setting);
            return esbManagement.DeleteESBFault(request.faultIds, domain, name, request?.actionType, request.comments);
        }

        /// <summary>
        /// Like GetESBFaults, this takes a setting object and replaces it with the enriched
        /// version. rowPerPage and pageNumber are passed as given to GetESBAuditData for paging,
        /// together with the filter.
        /// </summary>
        public static GetESBAuditDataResponse GetESBAuditData(BizTalkEnvironmentSetting setting, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBAuditData);
            var esbManagment = new ESBManagement(setting);
            return esbManagment.GetESBAuditData(filter, rowPerPage, pageNumber);
        }

        /// <summary>
        /// Opens the statistics pattern the rest of the class repeats: enrich the setting, throw a
        /// plain Exception naming the id when the setting is null, authorize, then query
        /// ESBStatistics. Only the raw environment id reaches ESBStatistics; the enriched setting
        /// serves just the null check and the authorization.
        /// </summary>
        public static GetFaultCountByAppResponse GetFaultCountByApp(GetFaultCountByAppRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByApp);

            // Counts faults per application from request.stime onward for the environment. The
            // result is held in query before the response object is built.
            var query = ESBStatistics.GetFaultCountByApp(request.stime,
                request.context.environmentSettings.id);

            // success is set to true on every path that returns. A failure surfaces as a thrown
            // exception, never as a response with success false.
            GetFaultCountByAppResponse responself = new GetFaultCountByAppResponse
            {
                success = true,
                data = query

            };

            return responself;
        }
        /// <summary>
        /// Same pattern as GetFaultCountByApp, grouped by error type instead of by application. The
        /// ESBStatistics call runs inside the response initializer.
        /// </summary>
        public static GetFaultCountByErrorTypeResponse GetFaultCountByErrorType(GetFaultCountByErrorTypeRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByErrorType);

            GetFaultCountByErrorTypeResponse responself = new GetFaultCountByErrorTypeResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountByErrorType(request.stime,
                request.context.environmentSettings.id)

            };

            return responself;
        }
        /// <summary>
        /// Narrows the error-type breakdown to one application by passing request.application
        /// between stime and the id. The result uses GetFaultCountByErrorTypeResponse, the same
        /// response type as GetFaultCountByErrorType, even though it takes its own request type.
        /// </summary>
        public static GetFaultCountByErrorTypeResponse GetFaultCountByAppError(GetFaultCountByAppErrorRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByAppError);

            GetFaultCountByErrorTypeResponse responself = new GetFaultCountByErrorTypeResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountByAppError(request.stime, request.application,
                request.context.environmentSettings.id)

            };

            return responself;
        }
        /// <summary>
        /// Groups fault counts by service from request.stime onward, under the
        /// GetFaultCountByService operation.
        /// </summary>
        public static GetFaultCountByServiceResponse GetFaultCountByService(GetFaultCountByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByService);

            GetFaultCountByServiceResponse responself = new GetFaultCountByServiceResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountByService(request.stime,
                request.context.environmentSettings.id)

            };

            return responself;
        }
        /// <summary>
        /// Returns fault counts per application as a time series from request.stime. Apart from the
        /// operation value and the ESBStatistics method, the flow matches GetFaultCountByApp.
        /// </summary>
        public static GetFaultCountOverTimeByAppResponse GetFaultCountOverTimeByApp(GetFaultCountOverTimeByAppRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByApp);

            GetFaultCountOverTimeByAppResponse responself = new GetFaultCountOverTimeByAppResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountOverTimeByApp(request.stime,
                request.context.environmentSettings.id)

            };

            return responself;
        }
        /// <summary>
        /// Time-series counterpart of GetFaultCountByService, authorized as
        /// GetFaultCountOverTimeByService.
        /// </summary>
        public static GetFaultCountOverTimeByServiceResponse GetFaultCountOverTimeByService(GetFaultCountOverTimeByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByService);

            var responself = new GetFaultCountOverTimeByServiceResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountOverTimeByService(request.stime,
                                    request.context.environmentSettings.id)
            };

            return responself;
        }
        /// <summary>
        /// Restricts the over-time fault series to the services of one application.
        /// request.application sits between stime and the environment id, the same argument order
        /// GetFaultCountByAppError uses.
        /// </summary>
        public static GetFaultCountOverTimeByAppServiceResponse GetFaultCountOverTimeByAppService(GetFaultCountOverTimeByAppServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByAppService);

            var responself = new GetFaultCountOverTimeByAppServiceResponse
            {
                success = true,
                data = ESBStatistics.GetFaultCountOverTimeByAppService(request.stime,request.application,
                                    request.context.environmentSettings.id)
            };

            return responself;
        }

        /// <summary>
        /// Reports resubmissions over time grouped by service. The method checks the setting for
        /// null and authorizes before querying, exactly as the fault statistics do.
        /// </summary>
        public static GetResubmissionOverTimeByServiceResponse GetResubmissionOverTimeByService(GetResubmissionOverTimeByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetResubmissionOverTimeByService);

            var responself = new GetResubmissionOverTimeByServiceResponse
            {
                success = true,
                data = ESBStatistics.GetResubmissionOverTimeByService(request.stime, request.context.environmentSettings.id)
            };

            return responself;
        }
        /// <summary>
        /// Reports resubmissions over time grouped by application, with the same arguments as the
        /// service variant: stime first, then the environment id.
        /// </summary>
        public static GetResubmissionOverTimeByApplicationResponse GetResubmissionOverTimeByApplication(GetResubmissionOverTimeByApplicationRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetResubmissionOverTimeByApplication);

            var responself = new GetResubmissionOverTimeByApplicationResponse
            {
                success = true,
                data = ESBStatistics.GetResubmissionOverTimeByApplication(request.stime, request.context.environmentSettings.id)
            };

            return responself;
        }
        /// <summary>
        /// From here on, ESBStatistics takes the environment id first and stime second, the reverse
        /// of the fault and resubmission methods above. Swapping them when editing would pass
        /// values into the wrong parameters.
        /// </summary>
        public static GetItineraryExecutionTimesResponse GetItineraryExecutionTimes(GetItineraryExecutionTimesRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetItineraryExecutionTimes);

            var responself = new GetItineraryExecutionTimesResponse
            {
                success = true,
                data = ESBStatistics.GetItineraryExecutionTimes(request.context.environmentSettings.id, request.stime)
            };

            return responself;
        }

        /// <summary>
        /// Returns itineraries running for the environment since request.stime, with the id-first
        /// argument order and the GetRunningItineraries operation check.
        /// </summary>
        public static GetRunningItinerariesResponse GetRunningItineraries(GetRunningItinerariesRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetRunningItineraries);

            var responself = new GetRunningItinerariesResponse
            {
                success = true,
                data = ESBStatistics.GetRunningItineraries(request.context.environmentSettings.id, request.stime)
            };

            return responself;
        }

        /// <summary>
        /// Returns the services of running itineraries, with the same id-then-stime arguments and
        /// the null check before authorization.
        /// </summary>
        public static GetRunningItineraryServicesResponse GetRunningItineraryServices(GetRunningItineraryServicesRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetRunningItineraryServices);

            var responself = new GetRunningItineraryServicesResponse
            {
                success = true,
                data = ESBStatistics.GetRunningItineraryServices(request.context.environmentSettings.id, request.stime)
            };

            return responself;
        }

        /// <summary>
        /// Returns processed itineraries since request.stime. Like every statistics method here, it
        /// throws when the environment cannot be resolved and otherwise returns success true with
        /// the ESBStatistics result as data.
        /// </summary>
        public static GetProcessedItinerariesResponse GetProcessedItineraries(GetProcessedItinerariesRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);

            if (setting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);

            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetProcessedItineraries);

            var responself = new GetProcessedItinerariesResponse
            {
                success = true,
                data = ESBStatistics.GetProcessedItineraries(request.context.environmentSettings.id, request.stime)
            };

            return responself;
        }
       
    }
}
