/*
 * Exposes the BizTalk group operations of a WCF REST service by forwarding each call to a static
 * business service reached through the AsyncTask alias. Each operation method follows one path. It
 * looks up the caller's identity with IdentityHelper, impersonates it, calls the matching business
 * method with the arguments exactly as received, and returns that method's response object
 * unchanged. An exception thrown at any of these steps, or while the impersonation is undone, is
 * caught. It becomes a newly built response of the method's own type, with success false and
 * errors from ExceptionHelper.CreateBaseErrors. GetBizTalkServer and GetNTServices first wrap the
 * exception with the server name. The class has no fields, so calls share no state here. The
 * sample methods at the end build example request bodies and return null on failure.
 */
using System.Runtime.InteropServices;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using AsyncTask = Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using System;
using Zalvofen.RenreTro.BusinessService;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.WCFService.Utility;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// Allowed lets the service run whether or not ASP.NET compatibility mode is on in the hosting
    /// configuration. If this were changed to Required, hosting without that mode would fail at
    /// activation.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public class BizTalkGroupService: IBizTalkGroupService
    {
        /// <summary>
        /// Each public method here is a thin shell over the business service of the same name. It
        /// adds impersonation and the conversion of exceptions into error responses, so any new
        /// operation should follow the same shape.
        /// </summary>
        public GetBizTalkServerListResponse GetBizTalkServerList(string environmentId)
        {
            // The try sits outside the using block. A failure inside GetIdentity or Impersonate is
            // therefore caught too, and the client gets an error response instead of a fault.
            try
            {
                // Impersonate returns a context whose Dispose undoes the impersonation. The using
                // block restores the worker thread's own identity even when the return statement
                // leaves the block early or the business call throws. Every method below relies on
                // this same pattern, so the business layer always runs as the caller.
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business service's result is passed back unchanged, so its success flag
                    // and errors reach the client as they are. Only exceptions that escape the
                    // call are turned into an error response here.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkServerList(environmentId);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a normal response with success set to false. A client must
                // check the success flag rather than wait for a transport fault.
                return new GetBizTalkServerListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Both string arguments are forwarded in the order environment id, then server name, which
        /// is the business method's parameter order. Both are strings, so swapping them would still
        /// compile yet send the wrong values. Keep the order when editing.
        /// </summary>
        public GetBizTalkServerResponse GetBizTalkServer(string environmentId, string biztalkServerName)
        {
            // Identity lookup, impersonation, the business call and the Dispose that ends
            // impersonation all sit inside this try. A throw at any of those steps reaches the
            // catch that adds the server name to the error.
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // On success the business layer's own object is returned with no field set or
                    // cleared here. biztalkServerName is used again only if the catch runs.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkServer(environmentId, biztalkServerName);
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped with the server name before it is converted. The error
                // then says which server could not be reached, not only what went wrong. Only this
                // method and GetNTServices wrap this way, so other methods that take a server name
                // report the raw exception.
                return new GetBizTalkServerResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(new LogServerUnAvailableException(biztalkServerName, ex)) };
            }
        }

        /// <summary>
        /// The environment id and SQL instance name pass straight through. The error is built from
        /// the raw exception, so unlike GetBizTalkServer it does not carry the instance name.
        /// </summary>
        public GetSqlJobsResponse GetSqlJobs(string environmentId, string sqlInstanceName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSqlJobs(environmentId, sqlInstanceName);
                }
            }
            catch (Exception ex)
            {
                // The catch runs only after the using block has disposed the impersonation
                // context. CreateBaseErrors therefore builds the error list under the worker
                // thread's own identity, not the caller's.
                return new GetSqlJobsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// jobId is marked Optional, so a caller may leave it out and the business service receives
        /// the default. maxMatches is passed on as given, with no range check at this level.
        /// </summary>
        public GetSqlJobsHistoryResponse GetSqlJobsHistory(string environmentId, string sqlInstanceName, int maxMatches, [Optional]string jobId)
        {
            try
            {
                // The impersonation covers only the single business call. The identity is back to
                // the worker thread's own before the method returns and the result is serialised.
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // All four arguments go to the business layer unchanged. Limiting how many
                    // history rows come back, and filtering by job, happen there.
                    return AsyncTask.BizTalkGroupBusinessService.GetSqlJobsHistory(environmentId, sqlInstanceName, maxMatches, jobId);
                }
            }
            catch (Exception ex)
            {
                // The failure response holds no history rows, only success false and the converted
                // errors. Neither maxMatches nor jobId is echoed back.
                return new GetSqlJobsHistoryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The request object is passed whole, so any checking of its contents happens in the
        /// business layer. This method reads none of its fields, not even in the catch.
        /// </summary>
        public ManageSqlJobsResponse ManageSqlJobs(ManageSqlJobsRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ManageSqlJobs(request);
                }
            }
            catch (Exception ex)
            {
                // This failure response echoes nothing from the request. A caller that sends
                // several job requests has to keep its own link between each request and its
                // reply, unlike with the host operation methods, which echo names and operation.
                return new ManageSqlJobsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes only the environment id. It and GetPhysicalSqlServers below share that input but
        /// have separate response types, so each catch builds its own type.
        /// </summary>
        public GetSqlServerPhysicalNamesResponse GetSqlServerPhysicalNames(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSqlServerPhysicalNames(environmentId);
                }
            }
            catch (Exception ex)
            {
                // In C#, new T() { ... } with empty parentheses is the same as new T { ... }
                // without them. Both call the parameterless constructor and then set success and
                // errors.
                return new GetSqlServerPhysicalNamesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The collection form takes only the environment id. GetPhysicalSqlServer below adds a
        /// server name and returns the singular response type.
        /// </summary>
        public GetPhysicalSqlServersResponse GetPhysicalSqlServers(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetPhysicalSqlServers(environmentId);
                }
            }
            catch (Exception ex)
            {
                // A failure always yields a freshly built response, so nothing from an interrupted
                // business call reaches the client alongside the errors.
                return new GetPhysicalSqlServersResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        
        /// <summary>
        /// The physical server name is forwarded unchanged. It is not wrapped into the error on
        /// failure, unlike the server name in GetBizTalkServer and GetNTServices.
        /// </summary>
        public GetPhysicalSqlServerResponse GetPhysicalSqlServer(string environmentId, string sqlPhysicalServerName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetPhysicalSqlServer(environmentId, sqlPhysicalServerName);
                }
            }
            catch (Exception ex)
            {
                return new GetPhysicalSqlServerResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// GetSqlServerInstances and GetSqlServerInstance mirror the physical server pair above.
        /// One is a collection call keyed by environment id, and the other adds a name for a single
        /// entry.
        /// </summary>
        public GetSqlServerInstancesResponse GetSqlServerInstances(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSqlServerInstances(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetSqlServerInstancesResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }        
        
        public GetSqlServerInstanceResponse GetSqlServerInstance(string environmentId, string sqlServerInstanceName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // sqlServerInstanceName goes through without trimming or case change, so any
                    // matching rules for the name belong to the business layer.
                    return AsyncTask.BizTalkGroupBusinessService.GetSqlServerInstance(environmentId, sqlServerInstanceName);
                }
            }
            catch (Exception ex)
            {
                return new GetSqlServerInstanceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The minimal and full host listings share one response type. Clients can switch between
        /// them without changing how they read the result.
        /// </summary>
        public GetBizTalkHostsResponse GetBizTalkHostsMinimal(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the business method called differs from GetBizTalkHosts. The try,
                    // impersonation and catch are identical, so a change to one should be checked
                    // against the other.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkHostsMinimal(environmentId);
                }
            }
            catch (Exception ex)
            {
                // The failure response is the shared hosts type. A caller cannot tell from the
                // type whether the minimal or the full call failed, only from the endpoint it
                // called.
                return new GetBizTalkHostsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        public GetBizTalkHostsResponse GetBizTalkHosts(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The full host listing returns whatever the business layer builds. Nothing
                    // here trims it down to the minimal form or adds to it.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkHosts(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// hostName is forwarded untouched after the environment id. The failure response carries
        /// neither the name nor any host data.
        /// </summary>
        public GetBizTalkHostResponse GetBizTalkHost(string environmentId, string hostName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkHost(environmentId, hostName);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The request carries the host names and the operation. This method reads them only in the
        /// catch, while the business call receives the whole object.
        /// </summary>
        public ExecuteBizTalkHostOperationResponse ExecuteBizTalkHostOperation(ExecuteBizTalkHostOperationRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ExecuteBizTalkHostOperation(request);
                }
            }
            catch (Exception ex)
            {
                // The failure response echoes the request's host names and operation. A client
                // that sends several requests can match this failure to the request that caused
                // it. This line reads the request, so the request must be non-null for the echo to
                // work.
                return new ExecuteBizTalkHostOperationResponse { success = false, hostNames = request.hostNames, bizTalkHostOperation = request.operation, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Three arguments pass through: the environment id, a filter name string and a
        /// BizTalkHostInstanceFilter value. How the two filter arguments combine is decided in the
        /// business layer, not here.
        /// </summary>
        public GetBizTalkHostInstancesResponse GetBizTalkHostInstanceByFilter(string environmentId, string filterName, BizTalkHostInstanceFilter filter)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkHostInstanceByFilter(environmentId, filterName, filter);
                }
            }
            catch (Exception ex)
            {
                // The failure response uses the plural host instances type with no instance list
                // set. The caller sees the errors without any partial results.
                return new GetBizTalkHostInstancesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This is the single host instance form. The request names one host, which the catch reads
        /// back as hostName, in contrast to the hostNames list of the host operation above.
        /// </summary>
        public ExecuteBizTalkHostInstanceOperationResponse ExecuteBizTalkHostInstanceOperation(ExecuteBizTalkHostInstanceOperationRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ExecuteBizTalkHostInstanceOperation(request);
                }
            }
            catch (Exception ex)
            {
                // The failure response echoes the host name and operation from the request. This
                // lets the caller tell which host instance action failed. This line reads the
                // request, so it depends on a non-null request.
                return new ExecuteBizTalkHostInstanceOperationResponse { success = false, hostName = request.hostName, bizTalkHostInstanceOperation = request.operation, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The bulk form carries a collection of host instance objects. On success the business
        /// response is returned as is, and only the failure path copies hostInstances from the
        /// request.
        /// </summary>
        public ExecuteBizTalkHostInstanceOperationBulkResponse ExecuteBizTalkHostInstanceOperationBulk(ExecuteBizTalkHostInstanceOperationBulkRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ExecuteBizTalkHostInstanceOperationBulk(request);
                }
            }
            catch (Exception ex)
            {
                // The failure response echoes the whole host instance list and the operation from
                // the request. A bulk caller can then see which batch failed without keeping its
                // own copy.
                return new ExecuteBizTalkHostInstanceOperationBulkResponse { success = false, hostInstances = request.hostInstances, bizTalkHostInstanceOperation = request.operation, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Collection call for adapter settings keyed by environment id. GetBizTalkAdapterSetting
        /// below narrows it to one adapter by name.
        /// </summary>
        public GetBizTalkAdapterSettingsResponse GetBizTalkAdapterSettings(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkAdapterSettings(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkAdapterSettingsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// adapterName is forwarded as received. The failure response has only success and errors,
        /// so a client cannot learn from it which adapter was asked for.
        /// </summary>
        public GetBizTalkAdapterSettingResponse GetBizTalkAdapterSetting(string environmentId, string adapterName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkAdapterSetting(environmentId, adapterName);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkAdapterSettingResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// GetBizTalkApplicationNames, GetBizTalkApplication and GetBizTalkApplicationsList each
        /// have their own response type. They differ only in which business method they call.
        /// </summary>
        public GetBizTalkApplicationNamesResponse GetBizTalkApplicationNames(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkApplicationNames(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkApplicationNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        public GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // applicationName goes second, after the environment id. Both are strings, so
                    // the order must stay in line with the business method's signature.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkApplication(environmentId, applicationName);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkApplicationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        public GetBizTalkApplicationsListResponse GetBizTalkApplicationsList(string environmentId)
        {
            try 
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The list response returned here is the same type used by
                    // GetBizTalkApplicationsListForMonitoring. A change to that type affects both
                    // endpoints at once.
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkApplicationsList(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkApplicationsListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This method returns the same response type as GetBizTalkApplicationsList. Only the
        /// business call differs, so the two can be used interchangeably by a client.
        /// </summary>
        public GetBizTalkApplicationsListResponse GetBizTalkApplicationsListForMonitoring(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkApplicationsListForMonitoring(environmentId);
                }
            }
            catch (Exception ex)
            {
                // The catch builds exactly the same failure object as the one in
                // GetBizTalkApplicationsList. Failures from the two endpoints differ only in their
                // error content.
                return new GetBizTalkApplicationsListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The environment id is the only input. The MessageBox database response is returned as
        /// the business layer produced it.
        /// </summary>
        public GetMessageBoxDatabasesResponse GetMessageBoxDatabases(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetMessageBoxDatabases(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetMessageBoxDatabasesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The result is returned unchanged, and the exception is not wrapped on failure, as in the
        /// other statistics methods further down.
        /// </summary>
        public GetPlatformSettingsStatisticsResponse GetPlatformSettingsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetPlatformSettingsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetPlatformSettingsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// serverName is used twice. It is forwarded to the business call and, on failure, placed
        /// into the wrapping exception, so the name in the error is the one the client sent.
        /// </summary>
        public GetNTServicesResponse GetNTServices(string environmentId, string serverName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetNTServices(environmentId, serverName);
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped with the server name, as GetBizTalkServer does. This
                // lets the client tell which server's services could not be listed.
                return new GetNTServicesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(new LogServerUnAvailableException(serverName, ex)) };
            }
        }
        
        /// <summary>
        /// Returns the plural GetNTServicesResponse although it takes a single service name.
        /// Clients read the one service from the same response type that GetNTServices uses.
        /// </summary>
        public GetNTServicesResponse GetNTService(string environmentId, string serverName, string ntServiceName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetNTService(environmentId, serverName, ntServiceName);
                }
            }
            catch (Exception ex)
            {
                // The raw exception is reported here, not wrapped with the server name as in
                // GetNTServices. A caller that reads the error text should not expect the server
                // name in it.
                return new GetNTServicesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// ManageNTServices takes its request whole. The failure response echoes none of it, unlike
        /// the host operation methods.
        /// </summary>
        public ManageNTServicesResponse ManageNTServices(ManageNTServicesRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ManageNTServices(request);
                }
            }
            catch (Exception ex)
            {
                return new ManageNTServicesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Send ports, receive ports and orchestrations each come in a per-host form that takes
        /// hostName and a basic form that takes only the environment id. Each pair shares one
        /// response type.
        /// </summary>
        public GetSendPortsResponse GetSendPorts(string environmentId, string hostName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSendPorts(environmentId, hostName);
                }
            }
            catch (Exception ex)
            {
                return new GetSendPortsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// hostName is forwarded as the second argument. The orchestration method below uses the
        /// same two-argument order.
        /// </summary>
        public GetReceivePortsResponse GetReceivePorts(string environmentId, string hostName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetReceivePorts(environmentId, hostName);
                }
            }
            catch (Exception ex)
            {
                return new GetReceivePortsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Same shape as GetSendPorts and GetReceivePorts with its own response type. On failure
        /// hostName is left out of the error.
        /// </summary>
        public GetOrchestrationsResponse GetOrchestrations(string environmentId, string hostName)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetOrchestrations(environmentId, hostName);
                }
            }
            catch (Exception ex)
            {
                return new GetOrchestrationsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The basic listings take only the environment and no host name. Send ports, receive ports
        /// and orchestrations then come back for the whole environment rather than per host.
        /// </summary>
        public GetSendPortsResponse GetSendPortsBasic(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The only changes from GetSendPorts are the missing hostName and the business
                    // method name. The failure object is the very same type.
                    return AsyncTask.BizTalkGroupBusinessService.GetSendPortsBasic(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetSendPortsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Shares GetReceivePortsResponse with GetReceivePorts, so clients deserialise the per-host
        /// and basic results the same way.
        /// </summary>
        public GetReceivePortsResponse GetReceivePortsBasic(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetReceivePortsBasic(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetReceivePortsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Shares GetOrchestrationsResponse with GetOrchestrations. Only the absent hostName
        /// argument and the business method differ.
        /// </summary>
        public GetOrchestrationsResponse GetOrchestrationsBasic(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetOrchestrationsBasic(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetOrchestrationsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes only the environment id and hands back the topology response from the business
        /// layer untouched.
        /// </summary>
        public GetTopologyResponse GetTopology(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetTopology(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetTopologyResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Group statistics are read per environment. Like the other statistics calls, the
        /// exception is reported without wrapping.
        /// </summary>
        public GetBizTalkGroupStatisticsResponse GetBizTalkGroupStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkGroupStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkGroupStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The method is GetBizTalkGeneral, but its response type is
        /// GetBizTalkGroupGeneralResponse. The business method it calls follows the method name,
        /// not the response type.
        /// </summary>
        public GetBizTalkGroupGeneralResponse GetBizTalkGeneral(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkGeneral(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkGroupGeneralResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The same naming split applies here: GetBizTalkDatabases returns
        /// GetBizTalkGroupDatabasesResponse and calls the business method of the same name as
        /// itself.
        /// </summary>
        public GetBizTalkGroupDatabasesResponse GetBizTalkDatabases(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkDatabases(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkGroupDatabasesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        public GetUserNTGroupsResponse GetUserNTGroups(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetUserNTGroups(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetUserNTGroupsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// level is a SuspendedInstancesLevel value forwarded with the application name. No range
        /// check is made on it at this level, so any value that reaches this method is passed on.
        /// </summary>
        public GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(string environmentId, string applicationName, SuspendedInstancesLevel level)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSuspendedInstancesCount(environmentId, applicationName, level);
                }
            }
            catch (Exception ex)
            {
                return new GetSuspendedInstancesCountResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Takes only the environment id and returns the property names response as given by the
        /// business layer.
        /// </summary>
        public GetDocSpecPropertyNamesResponse GetDocSpecPropertyNames(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetDocSpecPropertyNames(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetDocSpecPropertyNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// All the audit data methods take the same request type. One filtered request can
        /// therefore be sent to host instance, server, application, tracking manager or logic apps
        /// audit data.
        /// </summary>
        public GetHostInstanceAuditDataResponse GetHostInstanceAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetHostInstanceAuditData(request);
                }
            }
            catch (Exception ex)
            {
                // On failure only success and errors are set, and the request's filter is not
                // echoed. A caller sending one filter to several audit endpoints must track for
                // itself which call failed.
                return new GetHostInstanceAuditDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Same request type as the host instance audit call, with its own response type,
        /// GetServerAuditDataResponse.
        /// </summary>
        public GetServerAuditDataResponse GetServerAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetServerAuditData(request);
                }
            }
            catch (Exception ex)
            {
                return new GetServerAuditDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Application audit data follows the same pattern. The request goes through unchanged, and
        /// the failure response type matches the declared return type.
        /// </summary>
        public GetApplicationAuditDataResponse GetApplicationAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetApplicationAuditData(request);
                }
            }
            catch (Exception ex)
            {
                return new GetApplicationAuditDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Tracking manager audit data again takes the shared request and builds its own response
        /// type on failure.
        /// </summary>
        public GetTrackingManagerAuditDataResponse GetTrackingManagerAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetTrackingManagerAuditData(request);
                }
            }
            catch (Exception ex)
            {
                return new GetTrackingManagerAuditDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The response type here is the logic apps data response, not an audit data response like
        /// its neighbours. Clients must deserialise it with that type.
        /// </summary>
        public GetLogicAppsDataResponse GetLogicAppsAuditData(GetGovernanceAuditDataRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The business method name matches this method's name. Only the response type
                    // departs from the audit naming used by its neighbours.
                    return AsyncTask.BizTalkGroupBusinessService.GetLogicAppsAuditData(request);
                }
            }
            catch (Exception ex)
            {
                return new GetLogicAppsDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The contract name ends in Data, but the business method it calls is
        /// GetGovernanceAuditData. Renaming either side needs a matching change to this call.
        /// </summary>
        public GetGovernanceAuditActivityHistoryResponse GetGovernanceAuditActivityHistoryData(GetGovernanceAuditActivityHistoryRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetGovernanceAuditData(request);
                }
            }
            catch (Exception ex)
            {
                // The failure object is the activity history response, matching this method's
                // declared return type rather than the business method's name.
                return new GetGovernanceAuditActivityHistoryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// GetAuditArtifactsCount takes its own request type, not the governance audit data request
        /// used by the methods above.
        /// </summary>
        public GetAuditArtifactsCountResponse GetAuditArtifactsCount(GetAuditArtifactsCountRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetAuditArtifactsCount(request);
                }
            }
            catch (Exception ex)
            {
                return new GetAuditArtifactsCountResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Both strings are forwarded in the order environment id, report id. Both are strings, so
        /// a swap would compile and go unnoticed.
        /// </summary>
        public GetBHMReportResponse GetBHMReport(string environmentId, string reportId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBHMReport(environmentId, reportId);
                }
            }
            catch (Exception ex)
            {
                return new GetBHMReportResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The method name mentions profiles and reports, while the response type is named only for
        /// the report list. Both come from one business call.
        /// </summary>
        public GetBHMReportListResponse GetBHMProfilesAndReportList(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBHMProfilesAndReportList(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBHMReportListResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The second argument here is a profile id, not a report id as in GetBHMReport.
        /// </summary>
        public GetBHMLastReportResponse GetBHMLastReport(string environmentId, string profileId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBHMLastReport(environmentId, profileId);
                }
            }
            catch (Exception ex)
            {
                return new GetBHMLastReportResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Three strings are forwarded in the order environment id, profile id, query report id.
        /// Mixing them up would still compile, so keep the order in line with the business method.
        /// </summary>
        public GetBHMQueryReportResponse GetBHMQueryReport(string environmentId, string profileId, string queryReportId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBHMQueryReport(environmentId, profileId, queryReportId);
                }
            }
            catch (Exception ex)
            {
                return new GetBHMQueryReportResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// RunBHMNow returns only the base response. The client learns whether the run was started,
        /// not the report itself, which is read later through the report methods.
        /// </summary>
        public BizTalkGroupServiceResponse RunBHMNow(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.RunBHMNow(environmentId);
                }
            }
            catch (Exception ex)
            {
                // Failure is reported through the base BizTalkGroupServiceResponse, the same type
                // this method returns on success.
                return new BizTalkGroupServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The response type name is spelled Reponse. It must stay that way to match the contract
        /// and the business service's return type.
        /// </summary>
        public GetAllScheduledBHMProfilesReponse GetScheduledBHMProfiles(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetScheduledBHMProfiles(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetAllScheduledBHMProfilesReponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Custom SQL query names are read by environment id. The query operations below take
        /// request objects instead of plain strings.
        /// </summary>
        public GetCustomSQLQueryNamesResponse GetCustomSQLQueryNames(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetCustomSQLQueryNames(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetCustomSQLQueryNamesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The execute request is forwarded whole. On failure nothing from its query is echoed
        /// back.
        /// </summary>
        public ExecuteCustomSQLQueryResponse ExecuteCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ExecuteCustomSQLQuery(request);
                }
            }
            catch (Exception ex)
            {
                return new ExecuteCustomSQLQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Validation reuses the execute request type. The same query object can be validated first
        /// and then executed without being rebuilt.
        /// </summary>
        public BizTalkGroupServiceResponse ValidateCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ValidateCustomSQLQuery(request);
                }
            }
            catch (Exception ex)
            {
                // An exception during validation is reported in the base response type, the same
                // type a successful validation returns.
                return new BizTalkGroupServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// ManageCustomSQLQuery takes its own request type, not the ExecuteCustomSQLQueryRequest
        /// used by execute and validate.
        /// </summary>
        public ManageCustomSQLQueryResponse ManageCustomSQLQuery(ManageCustomSQLQueryRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.ManageCustomSQLQuery(request);
                }
            }
            catch (Exception ex)
            {
                return new ManageCustomSQLQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The method name is plural, while the request and response types are singular. The
        /// business method it calls uses the plural name too.
        /// </summary>
        public DeleteCustomSQLQueryResponse DeleteCustomSQLQueries(DeleteCustomSQLQueryRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.DeleteCustomSQLQueries(request);
                }
            }
            catch (Exception ex)
            {
                return new DeleteCustomSQLQueryResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The standby instance getter and its update further down have different shapes. The
        /// getter takes an environment id string, and the update takes a request object.
        /// </summary>
        public GetConfiguredStandbySQLInstanceResponse GetConfiguredStandbySQLInstance(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetConfiguredStandbySQLInstance(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetConfiguredStandbySQLInstanceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Live and standby backup health are read by separate calls with separate response types.
        /// Both take only the environment id.
        /// </summary>
        public GetLiveBackupHealthDetailsResponse GetLiveBackupHealthDetails(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetLiveBackupHealthDetails(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetLiveBackupHealthDetailsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Mirrors GetLiveBackupHealthDetails line for line apart from the business method and
        /// response type.
        /// </summary>
        public GetStandByBackupHealthDetailsResponse GetStandByBackupHealthDetails(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetStandByBackupHealthDetails(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetStandByBackupHealthDetailsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The backup job configuration read takes an environment id. UpdateBackupJobConfiguration
        /// below takes a request and returns its own response type rather than the base one.
        /// </summary>
        public GetBackupJobConfigurationResponse GetBackupJobConfiguration(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBackupJobConfiguration(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBackupJobConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// This update returns only the base response, with success and errors. No updated
        /// configuration is sent back.
        /// </summary>
        public BizTalkGroupServiceResponse UpdateConfiguredStandbySQLInstance(UpdateConfiguredStandbySQLInstanceRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.UpdateConfiguredStandbySQLInstance(request);
                }
            }
            catch (Exception ex)
            {
                return new BizTalkGroupServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Unlike UpdateConfiguredStandbySQLInstance, this update has a dedicated response type, so
        /// its failure object is UpdateBackupJobConfigurationResponse.
        /// </summary>
        public UpdateBackupJobConfigurationResponse UpdateBackupJobConfiguration(UpdateBackupJobConfigurationRequest request)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.UpdateBackupJobConfiguration(request);
                }
            }
            catch (Exception ex)
            {
                return new UpdateBackupJobConfigurationResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// The five statistics methods from here to the samples each take only the environment id
        /// and return their own statistics response type.
        /// </summary>
        public GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetSendPortsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetSendPortsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// On the receive side this statistics call covers receive locations, while the listing
        /// methods above cover receive ports.
        /// </summary>
        public GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetReceiveLocationsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetReceiveLocationsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Orchestration statistics follow the same pass-through shape, with no argument beyond the
        /// environment id.
        /// </summary>
        public GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetOrchestrationsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetOrchestrationsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Application statistics are returned exactly as the business layer produced them.
        /// </summary>
        public GetBizTalkApplicationsStatisticsResponse GetBizTalkApplicationsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkApplicationsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkApplicationsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Host statistics close the statistics group. A failure yields a new
        /// GetBizTalkHostsStatisticsResponse with success false.
        /// </summary>
        public GetBizTalkHostsStatisticsResponse GetBizTalkHostsStatistics(string environmentId)
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    return AsyncTask.BizTalkGroupBusinessService.GetBizTalkHostsStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetBizTalkHostsStatisticsResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }


        // API SAMPLE BELOW

        public ExecuteBizTalkHostOperationRequest ExecuteBizTalkHostOperationRequestSample()
        {
            // The sample methods follow the same impersonation pattern as the real operations,
            // although they only build objects.
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // This builds a filled-in request so a client can see the expected JSON or XML
                    // shape. The environment id and names are placeholders that the caller
                    // replaces with values from its own environment.
                    return new ExecuteBizTalkHostOperationRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        operation = BizTalkHostOperation.Stop,
                        hostNames = new StringList { "host name 1", "host name 2" }
                    };
                }
            }
            catch (Exception ex)
            {
                // On failure a sample method returns null rather than an error response. A client
                // reading a sample must handle an empty body.
                return null;
            }
        }

        /// <summary>
        /// Returns a request with Start as the operation and one host name. The type matches the
        /// parameter of ExecuteBizTalkHostInstanceOperation, so the body can be posted there after
        /// editing.
        /// </summary>
        public ExecuteBizTalkHostInstanceOperationRequest ExecuteBizTalkHostInstanceOperationRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // A single host instance request names one host. The bulk sample below shows
                    // the list form.
                    return new ExecuteBizTalkHostInstanceOperationRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        operation = BizTalkHostInstanceOperation.Start,
                        hostName = "host name"
                    };
                }
            }
            catch (Exception ex)
            {
                // Sample methods have no response wrapper, so null is the only failure signal they
                // give.
                return null;
            }
        }

        /// <summary>
        /// Produces a request for ExecuteBizTalkHostInstanceOperationBulk with two host instance
        /// entries and Start as the operation.
        /// </summary>
        public ExecuteBizTalkHostInstanceOperationBulkRequest ExecuteBizTalkHostInstanceOperationBulkRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The bulk request carries host instance objects rather than plain names. Only
                    // name is set here, which shows the smallest object a caller needs to supply.
                    return new ExecuteBizTalkHostInstanceOperationBulkRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        operation = BizTalkHostInstanceOperation.Start,
                        hostInstances = new BizTalkHostInstances { new BizTalkHostInstance { name = "host name 1" }, new BizTalkHostInstance { name = "host name 2" } }
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// The filter is a CompositeFilter holding one FilterDescriptor. Adding more descriptors to
        /// the collection narrows the match further, since they are combined with And.
        /// </summary>
        public GetGovernanceAuditDataRequest GetHostInstanceAuditDataRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The audit samples show a composite filter. Every descriptor in the
                    // collection is combined with And.
                    return new GetGovernanceAuditDataRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        filter = new CompositeFilter
                        {
                            compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                            filterDescriptorCollection = new FilterDescriptorCollection {
                                new FilterDescriptor
                                {
                                    // The member name is matched as a standard field. The filter
                                    // selects audit entries whose Type contains the text Error.
                                    member = "Type",
                                    memberType = FilterMemberType.String,
                                    filterOperator = FilterOperator.Contains,
                                    value = "Error"
                                }
                            }
                        }
                        
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a request for GetApplicationAuditData. A new object is created on each call, so
        /// repeated calls return equal but separate requests.
        /// </summary>
        public GetGovernanceAuditDataRequest GetApplicationAuditDataRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // This sample has the same shape as the host instance audit sample, because
                    // both operations take the same request type.
                    return new GetGovernanceAuditDataRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        filter = new CompositeFilter
                        {
                            compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                            filterDescriptorCollection = new FilterDescriptorCollection {
                                new FilterDescriptor
                                {
                                    // This descriptor matches the host instance sample field by
                                    // field: member Type, a string member type, the Contains
                                    // operator and the value Error.
                                    member = "Type",
                                    memberType = FilterMemberType.String,
                                    filterOperator = FilterOperator.Contains,
                                    value = "Error"
                                }
                            }
                        }

                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// The request wraps a single CustomSQLQuery. ExecuteCustomSQLQuery and
        /// ValidateCustomSQLQuery both accept this exact type, so one sample serves both.
        /// </summary>
        public ExecuteCustomSQLQueryRequest ExecuteCustomSQLQueryRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The query object carries the SQL instance, database and statement text. The
                    // name is only a label for the client.
                    return new ExecuteCustomSQLQueryRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        query = new CustomSQLQuery
                        {
                            database = "database name",
                            name = "friendly name for your query",
                            sqlInstance = "SQL Instance name",
                            sqlQuery = "SELECT * FROM BLAU"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// ManageCustomSQLQueryRequest is a different type from the execute request even though
        /// both carry query. This body belongs to ManageCustomSQLQuery.
        /// </summary>
        public ManageCustomSQLQueryRequest ManageCustomSQLQueryRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // Managing a query uses the same query object as executing one. A query that
                    // has been run can then be saved without reshaping it.
                    return new ManageCustomSQLQueryRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        query = new CustomSQLQuery
                        {
                            database = "database name",
                            name = "friendly name for your query",
                            sqlInstance = "SQL Instance name",
                            sqlQuery = "SELECT * FROM BLAU"
                        }
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the body for UpdateConfiguredStandbySQLInstance, which answers with the base
        /// response only.
        /// </summary>
        public UpdateConfiguredStandbySQLInstanceRequest UpdateConfiguredStandbySQLInstanceRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the standby instance name is needed, besides the context, to change the
                    // configured standby instance.
                    return new UpdateConfiguredStandbySQLInstanceRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE" },
                        standbySqlInstanceName = "Your standby SQL instance name"
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the body for UpdateBackupJobConfiguration, which answers with its own response
        /// type rather than the base response.
        /// </summary>
        public UpdateBackupJobConfigurationRequest UpdateBackupJobConfigurationRequestSample()
        {
            try
            {
                using (var identity = IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the context is filled in for this request.
                    return new UpdateBackupJobConfigurationRequest
                    {
                        context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" }, callerReference = "REST-SAMPLE - NOT IMPLEMENTED" }
                    };
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
