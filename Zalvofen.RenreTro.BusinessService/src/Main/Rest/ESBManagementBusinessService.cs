/*
 * Static REST entry points for ESB fault handling and ESB statistics, each serving one operation
 * in a self-contained way. Every method first resolves an environment setting through
 * RestHelper.EnrichBizTalkEnvironmentSetting and then passes that setting, with a fixed
 * ESBManagmentServiceOperation value, to ApiSecurityHelper.ValidateApiOperationAuthorization
 * before doing any work. Fault operations then build a new ESBManagement over the setting and
 * return its response unchanged. Statistics operations instead call static ESBStatistics methods
 * with the request's environment id and stime, and wrap the data in a response with success set to
 * true. No state is kept between calls, because each call builds its own ESBManagement.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.ESB;
using Zalvofen.RenreTro.BusinessService.V2.ESB;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The attribute names the license provider that System.ComponentModel licensing uses for this
    /// class when a license check is requested for it.
    /// </summary>
    [System.ComponentModel.LicenseProviderAttribute(typeof(Zalvofen.RenreTro.BusinessService.License.RenreTroLicenseProvider))]
    public class ESBManagementBusinessService
    {
        /// <summary>
        /// Takes a bare environment id, which the helper turns into a full setting before
        /// authorization. The returned response is exactly what ESBManagement produces for the
        /// given column, with no further shaping here.
        /// </summary>
        public static GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column)
        {
            // The setting must be resolved before authorization, because the authorization check
            // is made against the resolved setting and not against the raw id.
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultFilterColumnValues);
            // A fresh ESBManagement is created per call over the authorized setting, so nothing
            // from an earlier request carries into this one.
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBFaultFilterColumnValues(column);
        }

        /// <summary>
        /// Unlike most methods here, this one receives a setting object rather than an id and
        /// enriches that object. Reassigning the parameter only changes the local reference, so the
        /// caller's variable keeps pointing at the object it passed in.
        /// </summary>
        public static GetESBFaultsResponse GetESBFaults(BizTalkEnvironmentSetting setting, CompositeFilter filter, int maxMatches)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaults);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            // filter and maxMatches are forwarded exactly as given, with no range or null checks
            // at this layer.
            return bizTalkObj.GetFaults(filter, maxMatches);
        }

        /// <summary>
        /// Looks up the exception details of one fault by its id in the resolved environment, after
        /// the same resolve-then-authorize sequence.
        /// </summary>
        public static GetESBFaultExceptionResponse GetESBFaultException(string environmentId, string faultId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultException);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBFaultException(faultId);
        }

        /// <summary>
        /// Returns the message instances attached to a single fault; faultId is passed through
        /// without validation.
        /// </summary>
        public static GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string environmentId, string faultId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageInstances);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBFaultMessageInstances(faultId);
        }

        /// <summary>
        /// Context properties are keyed by message id rather than fault id, so callers typically
        /// get the id from the instances response first.
        /// </summary>
        public static GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string environmentId, string messageId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageContextProperties);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBFaultMessageContextProperties(messageId);
        }

        /// <summary>
        /// Reading message content is one of the operations that also identifies the caller. The
        /// executing user is split into domain and user name, and both are handed to ESBManagement
        /// along with the message id.
        /// </summary>
        public static GetESBFaultMessageContentResponse GetESBFaultMessageContent(string environmentId, string messageId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The identity is resolved before authorization, so an identity lookup failure
            // surfaces before any authorization error would.
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string username = IdentityHelper.GetUserName(user);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBFaultMessageContent);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBFaultMessageContent(messageId, domainName, username);
        }

        /// <summary>
        /// The environment id is read from request.context.environmentSettings.id, so a request
        /// without a context or settings object fails before any authorization happens.
        /// </summary>
        public static ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string username = IdentityHelper.GetUserName(user);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.ResubmitSingleMessage);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            // The whole request object is forwarded, together with the caller's domain and user
            // name, so ESBManagement receives both the message data and who is resubmitting it.
            return bizTalkObj.ResubmitSingleMessage(request, domainName, username);
        }

        /// <summary>
        /// When sendEmail is true, emailAddresses is passed along with the message id. The
        /// environment id is also forwarded to ESBManagement, in addition to being used for the
        /// setting lookup.
        /// </summary>
        public static DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string username = IdentityHelper.GetUserName(user);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DownloadESBMessage);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.DownloadESBMessage(environmentId, messageId, sendEmail, emailAddresses, domainName, username);
        }

        /// <summary>
        /// Here the caller identity is resolved before the environment setting, the reverse of
        /// ResubmitSingleMessage. The only visible effect is which failure appears first when both
        /// steps would fail.
        /// </summary>
        public static DownloadESBMessagesInFaultResponse DownloadESBMessagesInFault(DownloadESBMessagesInFaultRequest request)
        {
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string username = IdentityHelper.GetUserName(user);
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DownloadESBMessagesInFault);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.DownloadESBMessagesInFault(request, domainName, username);
        }

        /// <summary>
        /// Deletes one or more faults listed in request.faultIds. The caller's domain and user
        /// name, the action type and any comments are passed along with the ids.
        /// </summary>
        public static DeleteESBFaultResponse DeleteESBFault(DeleteESBFaultRequest request)
        {
            string user = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(user);
            string username = IdentityHelper.GetUserName(user);
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.DeleteESBFault);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            // actionType and comments are forwarded as-is; no defaulting or trimming happens here.
            return bizTalkObj.DeleteESBFault(request.faultIds, domainName, username, request?.actionType, request.comments);
        }

        /// <summary>
        /// Like GetESBFaults, this takes a setting object instead of an id. rowPerPage and
        /// pageNumber are passed straight to ESBManagement, which decides how pages are numbered
        /// and bounded.
        /// </summary>
        public static GetESBAuditDataResponse GetESBAuditData(BizTalkEnvironmentSetting setting, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            setting = RestHelper.EnrichBizTalkEnvironmentSetting(setting);
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetESBAuditData);
            ESBManagement bizTalkObj = new ESBManagement(setting);
            return bizTalkObj.GetESBAuditData(filter, rowPerPage, pageNumber);
        }

        /// <summary>
        /// The statistics methods from here on check for a null setting explicitly and throw before
        /// authorization. The fault methods above have no such check.
        /// </summary>
        public static GetFaultCountByAppResponse GetFaultCountByApp(GetFaultCountByAppRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            // The message embeds the requested id. For example, id "env1" yields "Environment
            // Detail cannot be retrieved with the id env1".
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByApp);

            // The statistics query uses the raw environment id from the request, not the enriched
            // setting; the setting only serves the authorization step. Arguments go in the order
            // stime, then id.
            var data = ESBStatistics.GetFaultCountByApp(request.stime, request.context.environmentSettings.id);
            // The response is always marked successful when it is reached. Any failure in the
            // query propagates as an exception instead of a false flag.
            var response = new GetFaultCountByAppResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Follows the same pattern as GetFaultCountByApp, grouping fault counts by error type over
        /// the period that starts at stime.
        /// </summary>
        public static GetFaultCountByErrorTypeResponse GetFaultCountByErrorType(GetFaultCountByErrorTypeRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByErrorType);

            var data = ESBStatistics.GetFaultCountByErrorType(request.stime, request.context.environmentSettings.id);
            var response = new GetFaultCountByErrorTypeResponse()
            {
                success = true,
                data = data
            };

            return response;
        }
        /// <summary>
        /// Responds with the same response type as GetFaultCountByErrorType, so clients read the
        /// data through that shape.
        /// </summary>
        public static GetFaultCountByErrorTypeResponse GetFaultCountByAppError(GetFaultCountByAppErrorRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByAppError);

            // Adds request.application as a filter between stime and the environment id, narrowing
            // the counts to one application's errors.
            var data = ESBStatistics.GetFaultCountByAppError(request.stime, request.application, request.context.environmentSettings.id);
            var response = new GetFaultCountByErrorTypeResponse()
            {
                success = true,
                data = data
            };

            return response;
        }
        /// <summary>
        /// Same pattern again, grouping fault counts by service over the period that starts at
        /// stime.
        /// </summary>
        public static GetFaultCountByServiceResponse GetFaultCountByService(GetFaultCountByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountByService);

            var data =  ESBStatistics.GetFaultCountByService(request.stime, request.context.environmentSettings.id);
            var response = new GetFaultCountByServiceResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Returns fault counts as a time series per application rather than a single total per
        /// group.
        /// </summary>
        public static GetFaultCountOverTimeByAppResponse GetFaultCountOverTimeByApp(GetFaultCountOverTimeByAppRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByApp);
            var data = ESBStatistics.GetFaultCountOverTimeByApp(request.stime, request.context.environmentSettings.id);
            var response = new GetFaultCountOverTimeByAppResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Time-series fault counts per service, authorized under its own operation value.
        /// </summary>
        public static GetFaultCountOverTimeByServiceResponse GetFaultCountOverTimeByService(GetFaultCountOverTimeByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByService);
            var data = ESBStatistics.GetFaultCountOverTimeByService(request.stime, request.context.environmentSettings.id);
            var response = new GetFaultCountOverTimeByServiceResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Combines the application filter with the per-service time series. The argument order is
        /// stime, application, then environment id.
        /// </summary>
        public static GetFaultCountOverTimeByAppServiceResponse GetFaultCountOverTimeByAppService(GetFaultCountOverTimeByAppServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetFaultCountOverTimeByAppService);
            var data = ESBStatistics.GetFaultCountOverTimeByAppService(request.stime, request.application, request.context.environmentSettings.id);
            var response = new GetFaultCountOverTimeByAppServiceResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Resubmission counts over time per service, following the same resolve, check, authorize
        /// and wrap sequence.
        /// </summary>
        public static GetResubmissionOverTimeByServiceResponse GetResubmissionOverTimeByService(GetResubmissionOverTimeByServiceRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetResubmissionOverTimeByService);
            var data = ESBStatistics.GetResubmissionOverTimeByService(request.stime, request.context.environmentSettings.id);
            var response = new GetResubmissionOverTimeByServiceResponse()
            {
                success = true,
                data = data
            };

            return response;
        }

        /// <summary>
        /// Resubmission counts over time per application; apart from the operation value and the
        /// query it is identical to the method above.
        /// </summary>
        public static GetResubmissionOverTimeByApplicationResponse GetResubmissionOverTimeByApplication(GetResubmissionOverTimeByApplicationRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (setting == null)
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetResubmissionOverTimeByApplication);
            var data = ESBStatistics.GetResubmissionOverTimeByApplication(request.stime, request.context.environmentSettings.id);
            var response = new GetResubmissionOverTimeByApplicationResponse()
            {
                success = true,
                data = data
            };
            return response;
        }

        /// <summary>
        /// The itinerary statistics use the same null check and authorization, but the response is
        /// built inline.
        /// </summary>
        public static GetItineraryExecutionTimesResponse GetItineraryExecutionTimes(GetItineraryExecutionTimesRequest request) { 
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if(setting == null) {
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetItineraryExecutionTimes);

            // For the itinerary queries the argument order is reversed, environment id first and
            // stime second, so copying a call from the fault-count methods needs the order
            // adjusted.
            return new GetItineraryExecutionTimesResponse() {
                success = true,
                data = ESBStatistics.GetItineraryExecutionTimes(request.context.environmentSettings.id, request.stime)
            };
        }

        /// <summary>
        /// Reports itineraries that are currently running for the environment, starting from stime.
        /// </summary>
        public static GetRunningItinerariesResponse GetRunningItineraries(GetRunningItinerariesRequest request) { 
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if(setting == null) {
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetRunningItineraries);

            return new GetRunningItinerariesResponse() {
                success = true,
                data = ESBStatistics.GetRunningItineraries(request.context.environmentSettings.id, request.stime)
            };
        }

        /// <summary>
        /// Reports the services inside running itineraries, using the same id-then-stime argument
        /// order.
        /// </summary>
        public static GetRunningItineraryServicesResponse GetRunningItineraryServices(GetRunningItineraryServicesRequest request) { 
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if(setting == null) {
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetRunningItineraryServices);

            return new GetRunningItineraryServicesResponse() {
                success = true,
                data = ESBStatistics.GetRunningItineraryServices(request.context.environmentSettings.id, request.stime)
            };
        }

        /// <summary>
        /// Reports itineraries that have already been processed. It is authorized under its own
        /// operation value, so permission for running itineraries does not cover it.
        /// </summary>
        public static GetProcessedItinerariesResponse GetProcessedItineraries(GetProcessedItinerariesRequest request) { 
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if(setting == null) {
                throw new Exception($"Environment Detail cannot be retrieved with the id {request.context.environmentSettings.id}");
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, ESBManagmentServiceOperation.GetProcessedItineraries);

            return new GetProcessedItinerariesResponse() {
                success = true,
                data = ESBStatistics.GetProcessedItineraries(request.context.environmentSettings.id, request.stime)
            };
        }
    }
}
