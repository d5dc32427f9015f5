/*
 * Exposes analytics operations as service methods that each wrap exactly one call into the static
 * AnalyticsDataBusinessService. The operations cover flows and message patterns, widget,
 * performance and throttling data, monitored servers and analytics services, report dashboards and
 * schedules, database reports and metric configuration. Every method gets an identity from
 * IdentityHelper and impersonates it only around that business call. It then hands back the
 * business response unchanged, except GetRPDashboards, which copies three members into a fresh
 * response. Any exception from the identity lookup, impersonation, request access or business call
 * is caught and returned as a response of the method's own type, with success false and errors
 * from ExceptionHelper.CreateBaseErrors. The class keeps no fields, so calls share no state here.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using IAnalyticsDataService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IAnalyticsDataService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// Namespace sets the XML namespace under which the service description is published in
    /// metadata, so changing it alters what generated clients see; Allowed lets the host run this
    /// service with or without ASP.NET compatibility mode switched on.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AnalyticsDataService : IAnalyticsDataService
    {
        
        /// <summary>
        /// Forwards both strings, in environment-then-analytics-id order, to ExportFlowLinks; no
        /// null or empty check happens here, so such values reach the business layer as they are.
        /// </summary>
        public GetFlowLinksResponse GetFlowLinks(string environmentid, string analyticsId)
        {
            // The try also covers GetIdentity and Impersonate, so failing to obtain or assume the
            // identity becomes an error response rather than an exception reaching the service
            // host.
            try
            {
                // The below code line will make sure that the code will be executed using the service account contextual identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Returning from inside the using still disposes the impersonation before
                    // control leaves the method, so the thread is back on its own identity by the
                    // time the response is serialized.
                    return AnalyticsDataBusinessService.ExportFlowLinks(environmentid,analyticsId);
                }
            }
            catch (Exception ex)
            {
                // By the time this catch runs, the using block has already disposed the
                // impersonation while the exception unwound, so CreateBaseErrors executes under
                // the original identity; only success and errors are set on this response.
                return new GetFlowLinksResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Lists the flows of one environment through ExportFlowList, the only flow read here that
        /// needs no analytics id.
        /// </summary>
        public GetFlowListResponse GetFlowList(string environmentid)
        {
            try
            {
                // The below code line will make sure that the code will be executed using the service account contextual identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ExportFlowList(environmentid);
                }
            }
            catch (Exception ex)
            {
                return new GetFlowListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes the same environment and analytics id pair as GetFlowLinks and forwards them in
        /// the same order to ExportFlowNodes, so a caller can fetch the nodes and the links of one
        /// flow with identical arguments.
        /// </summary>
        public GetFlowNodeResponse GetFlowNodes(string environmentid, string analyticsId)
        {
            try
            {
                // The below code line will make sure that the code will be executed using the service account contextual identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Both ids are positional strings, so swapping them here would compile and
                    // send each value into the other's slot.
                    return AnalyticsDataBusinessService.ExportFlowNodes(environmentid, analyticsId);
                }
            }
            catch (Exception ex)
            {
                return new GetFlowNodeResponse {success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Although named as a setter, this writes by calling ImportFlowList; the four strings are
        /// positional, so environment, analytics id, name and description must stay in this order
        /// to match the business method.
        /// </summary>
        public GetFlowModifyResponse SetFlowList(string environmentid, string analyticsId, string name, string description)
        {
            try
            {
                // This using must enclose the business call itself, not just the identity lookup,
                // for that call to run under the impersonated identity; every method below follows
                // the same shape.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ImportFlowList(environmentid, analyticsId, name, description);
                }
            }
            catch (Exception ex)
            {
                return new GetFlowModifyResponse {success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Parameter order here is name first, then environment id, the reverse of the other flow
        /// methods; both are strings, so swapping them compiles yet sends each value into the
        /// other's slot of GetFlowUid.
        /// </summary>
        public GetFlowUidResponse GetFlowUid(string name, string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetFlowUid(name, environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetFlowUidResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Unpacks environmentId and manageFlows from the request rather than passing the request
        /// on, so the business method sees only those two members.
        /// </summary>
        public ManageFlowResponse ManageFlow(ManageFlowRequest manageFlowRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request is dereferenced after impersonation begins, so a null request
                    // throws NullReferenceException here, the using reverts the identity, and the
                    // catch returns it as an error response.
                    return AnalyticsDataBusinessService.ManageFlow(manageFlowRequest.environmentId, manageFlowRequest.manageFlows);
                }
            }
            catch (Exception ex)
            {
                return new ManageFlowResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Deletes the flows whose uids are listed in the request, within the request's
        /// environment, by delegating to DeleteFlows.
        /// </summary>
        public DeleteFlowResponse DeleteFlow(DeleteFlowRequest deleteFlowRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The cast requires flowUIdList to hold a List<string> or null at run time;
                    // any other collection, such as a string array, throws InvalidCastException
                    // before DeleteFlows is reached, and the catch reports it as errors with
                    // nothing deleted.
                    return AnalyticsDataBusinessService.DeleteFlows(deleteFlowRequest.environmentId, (List<string>)deleteFlowRequest.flowUIdList);
                }
            }
            catch (Exception ex)
            {
                return new DeleteFlowResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns whatever IsDynamicMessagePattern decides for the environment; on failure the
        /// response has success false, so callers must check success before trusting any result it
        /// carries.
        /// </summary>
        public IsDynamicMessagePatternResponse IsDynamicMessagePattern(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.IsDynamicMessagePattern(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new IsDynamicMessagePatternResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Unlike ManageFlow, the whole request goes to the business layer, so this method reads
        /// none of its members and a null request is passed straight through.
        /// </summary>
        public ManageDynamicMessagePatternResponse ManageDynamicMessagePattern(ManageDynamicMessagePatternRequest manageDynamicMessagePatternRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ManageDynamicMessagePattern(manageDynamicMessagePatternRequest);
                }
            }
            catch (Exception ex)
            {
                return new ManageDynamicMessagePatternResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This and the next two widget queries take a StaticWidgetRequest and forward it untouched
        /// to the business method of the same name, each returning its own response type.
        /// </summary>
        public GetMessageVolumeBySchemaResponse GetMessageVolumeBySchema(StaticWidgetRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMessageVolumeBySchema(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetMessageVolumeBySchemaResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Delegates to GetFailureRateByPort; an exception there comes back as
        /// GetFailureRateByPortResponse, so the caller deserializes the same shape whether the
        /// query worked or not.
        /// </summary>
        public GetFailureRateByPortResponse GetFailureRateByPort(StaticWidgetRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetFailureRateByPort(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetFailureRateByPortResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Same request type as the port query, forwarded to GetFailureRateBySchema with no
        /// filtering or defaults applied here.
        /// </summary>
        public GetFailureRateBySchemaResponse GetFailureRateBySchema(StaticWidgetRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetFailureRateBySchema(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetFailureRateBySchemaResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes a PerformanceDataRequest, whereas the hosts variant below takes
        /// BizTalkHostsPerformanceRequest and the messaging variant a StaticWidgetRequest; each
        /// request is passed through whole.
        /// </summary>
        public GetBizTalkServersPerformanceResponse GetBizTalkServersPerformance(PerformanceDataRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetBizTalkServersPerformance(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkServersPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Forwards the hosts request to GetBizTalkHostsPerformance; GetBizTalkHostsReportByCPU and
        /// several report methods further down return this same response type.
        /// </summary>
        public GetBizTalkHostsPerformanceResponse GetBizTalkHostsPerformance(BizTalkHostsPerformanceRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetBizTalkHostsPerformance(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Reuses StaticWidgetRequest, like the widget queries above, and delegates to
        /// GetBizTalkMessagingPerformance.
        /// </summary>
        public GetBizTalkMessagingPerformanceResponse GetBizTalkMessagingPerformance(StaticWidgetRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetBizTalkMessagingPerformance(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkMessagingPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Needs only an environment id; GetPerformanceMetricData below takes a full request object
        /// instead.
        /// </summary>
        public GetPerformanceMetricsResponse GetPerformanceMetrics(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetPerformanceMetrics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetPerformanceMetricsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Passes the PerformanceMetricDataRequest unchanged to GetPerformanceMetricData; no range
        /// or metric validation is done in this method.
        /// </summary>
        public GetPerformanceMetricDataResponse GetPerformanceMetricData(PerformanceMetricDataRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetPerformanceMetricData(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetPerformanceMetricDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetMessageBoxKPI with the request as given, so a null request reaches the
        /// business layer unchanged.
        /// </summary>
        public GetMessageBoxKPIResponse GetMessageBoxKPI(GetMessageBoxKPIRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMessageBoxKPI(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetMessageBoxKPIResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The filePath argument is not used as a filesystem path here: it names a FileUpload enum
        /// member, and only the parsed enum value reaches UploadFile, together with the stream and
        /// file name.
        /// </summary>
        public FileUploadResponse UploadFile(Stream fileStream, string fileName, string filePath)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Enum.Parse with ignoreCase true accepts a member name in any casing and also
                    // a numeric string, even one no member defines; null throws
                    // ArgumentNullException and an unknown name throws ArgumentException, both
                    // returned as errors before UploadFile runs. The stream is handed on without
                    // being read or disposed here.
                    return AnalyticsDataBusinessService.UploadFile(fileStream, fileName, (FileUpload)Enum.Parse(typeof(FileUpload), filePath, true));
                }
            }
            catch(Exception ex)
            {
                return new FileUploadResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards server name before host name, then the window and throttling type; the DateTime
        /// values pass through with no Kind conversion and no check that start precedes end.
        /// </summary>
        public GetThrottlingDataResponse GetThrottlingData(string environmentId, string serverName, string hostName, DateTime startUTCDateTime, DateTime endUTCDateTime, ThrottlingType throttlingType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetThrottlingData(environmentId, serverName, hostName,startUTCDateTime,endUTCDateTime,throttlingType);
                }
            }
            catch (Exception ex)
            {
                return new GetThrottlingDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Here host name comes before server name, the reverse of GetThrottlingData, and
        /// GetThrottlingErrors receives them in this same order; since both are strings, swapping
        /// them in either method compiles but queries with the values crossed.
        /// </summary>
        public GetThrottlingErrorsResponse GetThrottlingErrors(string environmentId, string hostName,string serverName, DateTime from, DateTime to)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetThrottlingErrors(environmentId, hostName,serverName, from,to);
                }
            }
            catch (Exception ex)
            {
                return new GetThrottlingErrorsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// From here through GetUnprocessedMessageThrottling, each method takes the same
        /// environment and throttling id pair and differs only in the business call and in the
        /// response type it builds on failure.
        /// </summary>
        public GetRateThrottlingResponse GetRateThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetRateThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetRateThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards both ids to GetProcessMemoryThrottling; an exception yields a
        /// GetProcessMemoryThrottlingResponse with success false.
        /// </summary>
        public GetProcessMemoryThrottlingResponse GetProcessMemoryThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetProcessMemoryThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetProcessMemoryThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetSystemMemoryThrottling with the ids unchanged.
        /// </summary>
        public GetSystemMemoryThrottlingResponse GetSystemMemoryThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetSystemMemoryThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetSystemMemoryThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetDatabaseSessionThrottling; neither id is checked for null or format
        /// here.
        /// </summary>
        public GetDatabaseSessionThrottlingResponse GetDatabaseSessionThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetDatabaseSessionThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetDatabaseSessionThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetDatabaseSizeThrottling with the same id pair.
        /// </summary>
        public GetDatabaseSizeThrottlingResponse GetDatabaseSizeThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetDatabaseSizeThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetDatabaseSizeThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetThreadCountThrottling with the same id pair.
        /// </summary>
        public GetThreadCountThrottlingResponse GetThreadCountThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetThreadCountThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetThreadCountThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Last of the per-id throttling reads; delegates to GetUnprocessedMessageThrottling.
        /// </summary>
        public GetUnprocessedMessageThrottlingResponse GetUnprocessedMessageThrottling(string environmentId, string throttlingId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetUnprocessedMessageThrottling(environmentId, throttlingId);
                }
            }
            catch (Exception ex)
            {
                return new GetUnprocessedMessageThrottlingResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes the same window and throttling type as GetThrottlingData but no server or host
        /// name, so only environment, window and type reach GetThrottlingEnvironmentMatrix.
        /// </summary>
        public GetThrottlingEnvironmentMatrixResponse GetThrottlingEnvironmentMatrix(string environmentId, DateTime startUTCDateTime, DateTime endUTCDateTime, ThrottlingType throttlingType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetThrottlingEnvironmentMatrix(environmentId, startUTCDateTime, endUTCDateTime, throttlingType);
                }
            }
            catch (Exception ex)
            {
                return new GetThrottlingEnvironmentMatrixResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no arguments, so its result depends only on the business layer and the
        /// impersonated identity.
        /// </summary>
        public GetAnalyticsServicesResponse GetAnalyticsServices()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetAnalyticsServices();
                }
            }
            catch (Exception ex)
            {
                return new GetAnalyticsServicesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the request to AnalyticsDataBusinessService.GetMonitoredServers and returns the
        /// GetMoniteredServersResponse it produces.
        /// </summary>
        public GetMoniteredServersResponse GetMoniteredServers(MoniteredServerRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMonitoredServers(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetMoniteredServersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Write counterpart of GetMoniteredServers; the whole request goes to SetMoniteredServers.
        /// </summary>
        public SetMoniteredServersResponse SetMoniteredServers(SetMoniteredServersRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.SetMoniteredServers(request);
                }
            }
            catch (Exception ex)
            {
                return new SetMoniteredServersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to SetAnalyticsSubServiceStatus with the whole request.
        /// </summary>
        public SetAnalyticsSubServiceResponse SetAnalyticsSubServiceStatus(SetAnalyticsSubServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.SetAnalyticsSubServiceStatus(request);
                }
            }
            catch (Exception ex)
            {
                return new SetAnalyticsSubServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes no arguments and returns the GetAnalyticsServersHAResponse from
        /// GetAnalyticsServers.
        /// </summary>
        public GetAnalyticsServersHAResponse GetAnalyticsServers()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetAnalyticsServers();
                }
            }
            catch (Exception ex)
            {
                return new GetAnalyticsServersHAResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Receives an AnalyticsServer entity directly, not a request wrapper, and passes it to
        /// BringAnalyticsServerActive.
        /// </summary>
        public BringAnalyticsServerActiveResponse BringAnalyticsServerActive(AnalyticsServer analyticsServer)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.BringAnalyticsServerActive(analyticsServer);
                }
            }
            catch (Exception ex)
            {
                return new BringAnalyticsServerActiveResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to ManageAnalyticsServices with the request as given.
        /// </summary>
        public ManageAnalyticsServicesResponse ManageAnalyticsServices(ManageAnalyticsServicesRequest requestObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ManageAnalyticsServices(requestObject);
                }
            }
            catch (Exception ex)
            {
                return new ManageAnalyticsServicesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the monitored counters for one environment via GetMonitoredDtaCounters.
        /// </summary>
        public GetMonitoredDtaCounterResponse GetMonitoredDtaCounters(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMonitoredDtaCounters(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetMonitoredDtaCounterResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Write counterpart of GetMonitoredDtaCounters, forwarding the whole request to
        /// UpdateMonitoredDtaCounters.
        /// </summary>
        public UpdateMonitoredDtaCountersResponse UpdateMonitoredDtaCounters(UpdateMonitoredDtaCountersRequest requestObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.UpdateMonitoredDtaCounters(requestObject);
                }
            }
            catch (Exception ex)
            {
                return new UpdateMonitoredDtaCountersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The operation GetDtaMasterList is served by the business method GetDtaMasterCounters and
        /// takes no arguments.
        /// </summary>
        public GetDtaMasterListResponse GetDtaMasterList()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetDtaMasterCounters();
                }
            }
            catch (Exception ex)
            {
                return new GetDtaMasterListResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetTrackingDatabaseSize for one environment.
        /// </summary>
        public GetTrackingDatabaseSizeResponse GetTrackingDatabaseSize(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetTrackingDatabaseSize(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetTrackingDatabaseSizeResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the service name to GetNTServiceStatus; on failure the status field is still
        /// filled, as the catch below shows.
        /// </summary>
        public GetNTServiceStatusResponse GetNTServiceStatus(string serviceName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetNTServiceStatus(serviceName);
                }
            }
            catch (Exception ex)
            {
                // Setting serviceStatus to the name of NTServiceState.Unknown means a failed call
                // still carries a status string rather than null, so callers that read only the
                // status see Unknown.
                return new GetNTServiceStatusResponse() { serviceStatus = NTServiceState.Unknown.ToString(), success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the report dashboards of one environment; unlike every other method, it rebuilds
        /// the response instead of returning it directly.
        /// </summary>
        public GetRPDashboardsResponse GetRPDashboards(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var response = AnalyticsDataBusinessService.GetRPDashboards(environmentId);
                    // Only success, errors and dashboards are copied into a new
                    // GetRPDashboardsResponse, and any other member of the business result is
                    // dropped; a null result throws here and is caught below.
                    return new GetRPDashboardsResponse { success = response.success, errors = response.errors, dashboards = response.dashboards };
                }
            }
            catch (Exception ex)
            {
                return new GetRPDashboardsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Fetches one dashboard's data, identified by environment id and dashboard name.
        /// </summary>
        public GetRPDashboardDataResponse GetRPDashboardData(string environmentId, string dashboardName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetRPDashboardData(environmentId, dashboardName);
                }
            }
            catch (Exception ex)
            {
                return new GetRPDashboardDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates dashboard creation with the whole RPDashboardRequest.
        /// </summary>
        public CreateRPDashboardResponse CreateRPDashboard(RPDashboardRequest rpDashboardRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.CreateRPDashboard(rpDashboardRequest);
                }
            }
            catch (Exception ex)
            {
                return new CreateRPDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Uses the same RPDashboardRequest as creation and delegates to UpdateRPDashboard.
        /// </summary>
        public UpdateRPDashboardResponse UpdateRPDashboard(RPDashboardRequest rpDashboardRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.UpdateRPDashboard(rpDashboardRequest);
                }
            }
            catch (Exception ex)
            {
                return new UpdateRPDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Shares both request and response types with UpdateRPDashboard but calls
        /// UpdateRPDashboardSchedule, so the two differ only in the business method.
        /// </summary>
        public UpdateRPDashboardResponse UpdateRPDashboardSchedule(RPDashboardRequest rpDashboardRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.UpdateRPDashboardSchedule(rpDashboardRequest);
                }
            }
            catch (Exception ex)
            {
                return new UpdateRPDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Deletes a dashboard addressed by environment id and dashboard name, the same key pair
        /// that GetRPDashboardData uses.
        /// </summary>
        public DeleteRPDashboardResponse DeleteRPDashboard(string environmentId, string dashboardName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.DeleteRPDashboard(environmentId, dashboardName);
                }
            }
            catch (Exception ex)
            {
                return new DeleteRPDashboardResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Lists report schedules for one environment.
        /// </summary>
        public GetRPSchedulesResponse GetRPSchedules(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetRPSchedules(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetRPSchedulesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Creates a schedule from an RPScheduleRequest; UpdateRPSchedule below takes the same
        /// type.
        /// </summary>
        public CreateRPScheduleResponse CreateRPSchedule(RPScheduleRequest rpScheduleRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.CreateRPSchedule(rpScheduleRequest);
                }
            }
            catch (Exception ex)
            {
                return new CreateRPScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Deletes by environment id and schedule id rather than by request object.
        /// </summary>
        public DeleteRPScheduleResponse DeleteRPSchedule(string environmentId, string rpScheduleId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.DeleteRPSchedule(environmentId, rpScheduleId);
                }
            }
            catch (Exception ex)
            {
                return new DeleteRPScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to UpdateRPSchedule with the whole request.
        /// </summary>
        public UpdateRPScheduleResponse UpdateRPSchedule(RPScheduleRequest rpScheduleRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.UpdateRPSchedule(rpScheduleRequest);
                }
            }
            catch (Exception ex)
            {
                return new UpdateRPScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads report history for one dashboard, keyed like GetRPDashboardData.
        /// </summary>
        public GetReportHistoryResponse GetReportHistory(string environmentId, string dashboardName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetReportHistory(environmentId, dashboardName);
                }
            }
            catch (Exception ex)
            {
                return new GetReportHistoryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Passes maxMatches to GetReportNotifictionHistory unchanged; zero or negative values are
        /// not rejected here.
        /// </summary>
        public GetReportNotificationHistoryResponse GetReportNotificationHistory(string environmentId, int maxMatches)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetReportNotifictionHistory(environmentId, maxMatches);
                }
            }
            catch (Exception ex)
            {
                return new GetReportNotificationHistoryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This and the next three report methods take BizTalkHostsReportRequest and return
        /// GetBizTalkHostsPerformanceResponse, so their success and failure results share one
        /// shape.
        /// </summary>
        public GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByCPU(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetBizTalkHostsReportByCpu(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Same request and response as the CPU report; delegates to GetBizTalkHostsReportByMemory.
        /// </summary>
        public GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByMemory(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetBizTalkHostsReportByMemory(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Shares the hosts report request and response types but delegates to
        /// GetSQLServersPerformance.
        /// </summary>
        public GetBizTalkHostsPerformanceResponse GetSQLServersPerformance(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetSQLServersPerformance(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Shares the hosts report request and response types but delegates to
        /// GetIISServersPerformance.
        /// </summary>
        public GetBizTalkHostsPerformanceResponse GetIISServersPerformance(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetIISServersPerformance(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsPerformanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This and the tracking variant return GetBizTalkDataBaseDiskUsageResponse from the same
        /// request type and differ only in the business method called.
        /// </summary>
        public GetBizTalkDataBaseDiskUsageResponse GetMessageDatabaseDiskUsages(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMessageDatabaseDiskUsages(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkDataBaseDiskUsageResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetTrackingDatabaseDiskUsages.
        /// </summary>
        public GetBizTalkDataBaseDiskUsageResponse GetTrackingDatabaseDiskUsages(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetTrackingDatabaseDiskUsages(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkDataBaseDiskUsageResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This and the tracking variant return GetBizTalkDataBaseTopTablesResponse and differ only
        /// in the business method called.
        /// </summary>
        public GetBizTalkDataBaseTopTablesResponse GetMessageDatabaseTopTables(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetMessageDatabaseTopTables(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkDataBaseTopTablesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Delegates to GetTrackingDatabaseTopTables.
        /// </summary>
        public GetBizTalkDataBaseTopTablesResponse GetTrackingDatabaseTopTables(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetTrackingDatabaseTopTables(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkDataBaseTopTablesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The operation GetEventLogsDataCount is served by the business method
        /// GetEventsLogDataCount.
        /// </summary>
        public GetEventLogsCountResponse GetEventLogsDataCount(BizTalkHostsReportRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetEventsLogDataCount(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new GetEventLogsCountResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Returns the ExecuteCustomSQLQueryResponse from GetSecureSQLQueryResult; the request is
        /// forwarded whole and none of its members is inspected here.
        /// </summary>
        public ExecuteCustomSQLQueryResponse GetSecureSQLQueryResult(GetSQLQueryResultRequest reqObject)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetSecureSQLQueryResult(reqObject);
                }
            }
            catch (Exception ex)
            {
                return new ExecuteCustomSQLQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This method and the update below share one response type, so reads and updates report
        /// results and failures in the same shape.
        /// </summary>
        public DynatraceConfigurationResponse GetDynatraceConfiguration()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetDynatraceConfiguration();
                }
            }
            catch (Exception ex)
            {
                return new DynatraceConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards the whole request to the business update method.
        /// </summary>
        public DynatraceConfigurationResponse UpdateDynatraceConfiguration(DynatraceConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.UpdateDynatraceConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new DynatraceConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads metric configuration for one server in one environment; both strings are passed
        /// through unchecked.
        /// </summary>
        public GetPerformanceMetricsConfigurationResponse GetPerformanceMetricsConfiguration(string environmentId, string serverName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetPerformanceMetricsConfiguration(environmentId, serverName);
                }
            }
            catch (Exception ex)
            {
                return new GetPerformanceMetricsConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Write counterpart of GetPerformanceMetricsConfiguration, forwarding the whole request.
        /// </summary>
        public ManagePerformanceMetricsConfigurationResponse ManagePerformanceMetricsConfiguration(ManagePerformanceMetricsConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ManagePerformanceMetricsConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new ManagePerformanceMetricsConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads tracking metrics configuration for one environment.
        /// </summary>
        public GetTrackingMetricsConfigurationResponse GetTrackingMetricsConfiguration(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.GetTrackingMetricsConfiguration(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetTrackingMetricsConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Write counterpart of GetTrackingMetricsConfiguration, forwarding the request whole to
        /// ManageTrackingMetricsConfiguration.
        /// </summary>
        public ManageTrackingMetricsConfigurationResponse ManageTrackingMetricsConfiguration(ManageTrackingMetricsConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AnalyticsDataBusinessService.ManageTrackingMetricsConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new ManageTrackingMetricsConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
    }
}
