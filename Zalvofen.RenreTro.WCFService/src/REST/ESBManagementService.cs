/*
 * Exposes the ESB management operations as a WCF service, and nearly all of them hand their
 * arguments, or fields taken from a request object, to the static ESBManagementBusinessService and
 * return its response unchanged. Every method first calls
 * IdentityHelper.GetIdentity().Impersonate() and holds the returned context in a using block for
 * the length of the work. Any exception is caught and turned into a new response of the method's
 * own type with success set to false and errors built by ExceptionHelper.CreateBaseErrors, so
 * failures reach the caller as data. Two methods at the end build fixed sample requests and return
 * null when anything fails.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Web.UI.WebControls;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// Reporitory for ESB
    /// </summary>
    [ServiceBehavior(Namespace = "http://services.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ESBManagementService : IESBManagementService
    {
        #region Fault Management

        /// <summary>
        /// Passes the environment id and the chosen filter column through unchanged; nothing here
        /// checks either value, so a null or unknown id reaches the business layer as given.
        /// </summary>
        public GetESBFaultFilterColumnValuesResponse GetESBFaultFilterColumnValues(string environmentId, ESBFaultFilterColumn column)
        {
            try
            {
                // The object returned by Impersonate is disposed when this block exits, whether it
                // exits normally or by exception. That disposal runs before the catch body below,
                // so the error response is built after the using scope has closed.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaultFilterColumnValues(environmentId, column); ;
                }
            }
            catch (Exception exception)
            {
                // The failure response is a new object with only success and errors set, and every
                // other field keeps its default, so callers should test success before reading any
                // payload.
                var response = new GetESBFaultFilterColumnValuesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Takes the environment settings from the request's context, plus the filter and the match
        /// limit. A null request or a null context makes these member accesses throw inside the
        /// try, so the caller gets a failure response rather than an unhandled fault.
        /// </summary>
        public GetESBFaultsResponse GetESBFaults(GetESBFaultsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaults(request.context.environmentSettings, request.filter, request.maxMatches);
                }
            }
            catch (Exception exception)
            {
                // Same failure shape as the other operations; the request passed in is not echoed
                // back.
                var response = new GetESBFaultsResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Takes plain string ids, unlike GetESBFaults, which takes full environment settings; both
        /// ids go to the business layer without any check.
        /// </summary>
        public GetESBFaultExceptionResponse GetESBFaultException(string environmentId, string faultId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaultException(environmentId, faultId);
                }
            }
            catch (Exception exception)
            {
                var response = new GetESBFaultExceptionResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Keyed by environment and fault id, while the three message-level calls that follow are
        /// keyed by a message id instead.
        /// </summary>
        public GetESBFaultMessageInstancesResponse GetESBFaultMessageInstances(string environmentId, string faultId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaultMessageInstances(environmentId, faultId);
                }
            }
            catch (Exception exception)
            {
                var response = new GetESBFaultMessageInstancesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Context properties and message content are fetched by separate calls that take the same
        /// environment and message id pair.
        /// </summary>
        public GetESBFaultMessageContextPropertiesResponse GetESBFaultMessageContextProperties(string environmentId, string messageId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaultMessageContextProperties(environmentId, messageId);
                }
            }
            catch (Exception exception)
            {
                var response = new GetESBFaultMessageContextPropertiesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        public GetESBFaultMessageContentResponse GetESBFaultMessageContent(string environmentId, string messageId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetESBFaultMessageContent(environmentId, messageId);
                }
            }
            catch (Exception exception)
            {
                var response = new GetESBFaultMessageContentResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Passes the whole request object to the business layer without reading any of its fields
        /// here, so any check of a null or incomplete request happens downstream; an exception
        /// raised there still comes back as a failure response.
        /// </summary>
        public ResubmitSingleMessageResponse ResubmitSingleMessage(ResubmitSingleMessageRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.ResubmitSingleMessage(request);
                }
            }
            catch (Exception exception)
            {
                var response = new ResubmitSingleMessageResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// The sendEmail flag and the emailAddresses string are forwarded unchanged; this method
        /// does no parsing or checking of the address list.
        /// </summary>
        public DownloadESBMessageResponse DownloadESBMessage(string environmentId, string messageId, bool sendEmail, string emailAddresses)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.DownloadESBMessage(environmentId, messageId, sendEmail, emailAddresses);
                }
            }
            catch (Exception exception)
            {
                var response = new DownloadESBMessageResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Takes a single request object instead of the separate environment and message id
        /// arguments that DownloadESBMessage uses.
        /// </summary>
        public DownloadESBMessagesInFaultResponse DownloadESBMessagesInFault(DownloadESBMessagesInFaultRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.DownloadESBMessagesInFault(request);
                }
            }
            catch (Exception exception)
            {
                var response = new DownloadESBMessagesInFaultResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Unlike GetESBFaults, which limits results with maxMatches, this call pages. rowPerPage
        /// and pageNumber go through as given; for example, the audit sample further down asks for
        /// 10 rows on page 1.
        /// </summary>
        public GetESBAuditDataResponse GetESBAuditData(GetESBAuditDataRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The result is kept in a local only to be returned; it is not inspected or
                    // changed.
                    var response = ESBManagementBusinessService.GetESBAuditData(
                        request.context.environmentSettings, request.filter
                        , request.rowPerPage, request.pageNumber);
                    return response;
                }
            }
            catch (Exception exception)
            {
                var response = new GetESBAuditDataResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Deletion runs inside the same impersonation scope as the reads, so it runs with whatever
        /// rights that identity carries.
        /// </summary>
        public DeleteESBFaultResponse DeleteESBFault(DeleteESBFaultRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.DeleteESBFault(request);
                }
            }
            catch (Exception exception)
            {
                var response = new DeleteESBFaultResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// The count operations from here on pass their request objects through whole, and each has
        /// its own request and response types.
        /// </summary>
        public GetFaultCountByAppResponse GetFaultCountByApp(GetFaultCountByAppRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountByApp(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountByAppResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Its response type is shared with GetFaultCountByAppError below.
        /// </summary>
        public GetFaultCountByErrorTypeResponse GetFaultCountByErrorType(GetFaultCountByErrorTypeRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountByErrorType(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountByErrorTypeResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Returns GetFaultCountByErrorTypeResponse, the same type that GetFaultCountByErrorType
        /// returns, and builds that type again in its catch, so both operations give callers one
        /// response shape.
        /// </summary>
        public GetFaultCountByErrorTypeResponse GetFaultCountByAppError(GetFaultCountByAppErrorRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountByAppError(request);
                }
            }
            catch (Exception exception)
            {
                // Uses the shared response type so the failure path matches the declared return
                // type.
                var response = new GetFaultCountByErrorTypeResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// None of the count results are reshaped or merged in this class; each business call's
        /// response is returned exactly as produced.
        /// </summary>
        public GetFaultCountByServiceResponse GetFaultCountByService(GetFaultCountByServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountByService(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountByServiceResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Each over-time operation has its own request and response pair, and no fields are
        /// unpacked here, so any time-range handling lives entirely in the business layer.
        /// </summary>
        public GetFaultCountOverTimeByAppResponse GetFaultCountOverTimeByApp(GetFaultCountOverTimeByAppRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountOverTimeByApp(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountOverTimeByAppResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        public GetFaultCountOverTimeByServiceResponse GetFaultCountOverTimeByService(GetFaultCountOverTimeByServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountOverTimeByService(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountOverTimeByServiceResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        public GetFaultCountOverTimeByAppServiceResponse GetFaultCountOverTimeByAppService(GetFaultCountOverTimeByAppServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetFaultCountOverTimeByAppService(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetFaultCountOverTimeByAppServiceResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// The two resubmission operations follow the same wrapper pattern and differ only in their
        /// request and response types.
        /// </summary>
        public GetResubmissionOverTimeByServiceResponse GetResubmissionOverTimeByService(GetResubmissionOverTimeByServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetResubmissionOverTimeByService(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetResubmissionOverTimeByServiceResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        public GetResubmissionOverTimeByApplicationResponse GetResubmissionOverTimeByApplication(GetResubmissionOverTimeByApplicationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetResubmissionOverTimeByApplication(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetResubmissionOverTimeByApplicationResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// The itinerary operations sit inside the Fault Management region but use the same
        /// impersonate, forward and catch pattern as the fault calls.
        /// </summary>
        public GetItineraryExecutionTimesResponse GetItineraryExecutionTimes(GetItineraryExecutionTimesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetItineraryExecutionTimes(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetItineraryExecutionTimesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// The request object is forwarded untouched, and failures become a failure response of
        /// this method's type.
        /// </summary>
        public GetRunningItinerariesResponse GetRunningItineraries(GetRunningItinerariesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetRunningItineraries(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetRunningItinerariesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        public GetRunningItineraryServicesResponse GetRunningItineraryServices(GetRunningItineraryServicesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetRunningItineraryServices(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetRunningItineraryServicesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        /// <summary>
        /// Last forwarding operation; the two methods after the region only build sample requests.
        /// </summary>
        public GetProcessedItinerariesResponse GetProcessedItineraries(GetProcessedItinerariesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ESBManagementBusinessService.GetProcessedItineraries(request);
                }
            }
            catch (Exception exception)
            {
                var response = new GetProcessedItinerariesResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exception);
                return response;
            }
        }

        #endregion

        /// <summary>
        /// Returns a ready-made GetESBFaultsRequest that callers can use as a template: a match
        /// limit of 10, caller reference REST-SAMPLE, a fixed environment id, and one And-joined
        /// filter where the string member Type must equal Error.
        /// </summary>
        public GetESBFaultsRequest GetESBFaultsRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var sampleRequest = new GetESBFaultsRequest()
                    {
                        maxMatches = 10,
                        context = new BaseRequestContext
                        {
                            callerReference = "REST-SAMPLE",
                            environmentSettings = new BizTalkEnvironmentSetting()
                            {
                                id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                            }
                        },
                        filter = new CompositeFilter()
                        {
                            compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                            filterDescriptorCollection = new FilterDescriptorCollection()
                            {
                                new FilterDescriptor()
                                {
                                    // With a single descriptor the And operator has nothing to
                                    // join; a second descriptor added to this collection would
                                    // also have to match.
                                    member = "Type",
                                    filterOperator = FilterOperator.IsEqualTo,
                                    memberType = FilterMemberType.String,
                                    value = "Error"
                                }
                            }
                        }
                    };

                    // No business call is made, so the impersonation scope only wraps object
                    // construction.
                    return sampleRequest;
                }
            }
            catch (Exception)
            {
                // Returns null rather than an error object, and nothing from the exception is
                // kept, so callers must check for null.
                return null;
            }
        }

        /// <summary>
        /// Builds the audit counterpart of the faults sample, with rowPerPage 10 and pageNumber 1
        /// in place of maxMatches and the same context and environment id.
        /// </summary>
        public GetESBAuditDataRequest GetESBAuditDataRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Each sample builds its own objects, so changing one sample does not affect
                    // the other.
                    var sampleRequest = new GetESBAuditDataRequest
                    {
                        rowPerPage = 10,
                        pageNumber = 1,
                        context = new BaseRequestContext
                        {
                            callerReference = "REST-SAMPLE",
                            environmentSettings = new BizTalkEnvironmentSetting()
                            {
                                id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460"
                            }
                        },
                        filter = new CompositeFilter()
                        {
                            compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                            filterDescriptorCollection = new FilterDescriptorCollection()
                            {
                                new FilterDescriptor()
                                {
                                    // This filter matches the faults sample exactly: the string
                                    // member Type must equal Error.
                                    member = "Type",
                                    filterOperator = FilterOperator.IsEqualTo,
                                    memberType = FilterMemberType.String,
                                    value = "Error"
                                }
                            }
                        }
                    };
                    return sampleRequest;
                }
            }
            catch (Exception)
            {
                // Same null-on-failure rule as the faults sample.
                return null;
            }
        }
    }
}
