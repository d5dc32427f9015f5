/*
 * Exposes BizTalk group administration and monitoring as WCF operations, each a thin wrapper over
 * BizTalkGroupBusinessService. Every operation follows the same steps: it impersonates the
 * identity from IdentityHelper.GetIdentity, calls the business layer with the caller's environment
 * settings, and returns that response unchanged. The class has no fields, so operations share no
 * state between calls. Operations up to the audit region build a fresh business service instance
 * per call, while the health monitoring, custom query and backup operations call static members.
 * Any exception caught inside an operation becomes a typed response with success false and errors
 * from ExceptionHelper.CreateBaseErrors, so callers receive failures as data rather than as
 * service faults.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Runtime.InteropServices;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// The contract is declared on the class itself with no separate interface, so every public
    /// method marked OperationContract is part of the wire contract. Renaming, reordering or
    /// retyping a parameter changes the messages that existing clients send. The same namespace is
    /// set on the contract and on the behavior so that the contract and service metadata agree;
    /// changing only one of them splits them. With compatibility mode Allowed, the service can be
    /// hosted with or without ASP.NET compatibility turned on.
    /// </summary>
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BizTalkGroupService
    {
        #region Group Management

        /// <summary>
        /// Get Server list for the BizTalk Group(Topology)
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        public GetBizTalkServerListResponse GetBizTalkServerList(BizTalkGroupServiceRequest request)
        {
            // The try also covers getting the identity and starting impersonation, so a failure
            // there comes back as a failed response and not as an unhandled fault.
            try
            {
                // Whatever Impersonate returns is disposed on every exit from this block. When the
                // block returns normally, the response is already built before disposal. When it
                // throws, disposal runs before the catch, so the error response is built outside
                // the impersonation scope.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // If request or its context is null, this line throws a NullReferenceException
                    // inside the try, and the caller gets a failed GetBizTalkServerListResponse.
                    // The environment settings are handed over as they are, and the business
                    // service decides from them which group to query.
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The success flag and payload come entirely from the business layer; this
                    // class sets success only on the failure path.
                    var response = bizTalkGroupBusinessService.GetServerList();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure only success and errors are set; the server list and any other
                // members keep their defaults, so callers must check success before reading data.
                return new GetBizTalkServerListResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }

        }

        /// <summary>
        /// Shows Bizatlk server detail by given name
        /// </summary>
        /// <param name="biztalkServerName"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        public GetBizTalkServerResponse GetBizTalkServer(string biztalkServerName, BizTalkGroupServiceRequest request)
        {
            // Same pattern as the server list: any exception, including a missing request context,
            // is turned into a failed GetBizTalkServerResponse.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A new business service is created per call; nothing built for an earlier
                    // call is reused.
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The server name is passed on without checks, so a null, empty or unknown
                    // name is handled entirely by the business layer, and any exception it raises
                    // ends in the catch below.
                    var response = bizTalkGroupBusinessService.GetBizTalkServer(biztalkServerName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not echo the requested server name, so a caller
                // issuing several lookups must track which name each failure belongs to.
                return new GetBizTalkServerResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Databases

        /// <summary>
        /// Get SQL Server instance jobs
        /// </summary>
        /// <param name="sqlInstanceName"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        public GetSqlJobsResponse GetSqlJobs(string sqlInstanceName, BizTalkGroupServiceRequest request)
        {
            // Every step, including reading request.context, happens inside this try, so no
            // exception escapes to the WCF runtime.
            try
            {
                // The business call runs while the impersonation scope is open, and the scope
                // closes when this block exits.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The instance name goes straight to the business layer; resolving it against
                    // the environment's SQL instances happens there.
                    var response = bizTalkGroupBusinessService.GetSqlJobs(sqlInstanceName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Only the error list distinguishes this failure from an empty result, so callers
                // should test success rather than counting jobs.
                return new GetSqlJobsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get SQl Jobs history
        /// </summary>
        /// <param name="sqlInstanceName"></param>
        /// <param name="request"></param>
        /// <param name="maxMatches"></param>
        /// <param name="jobId"></param>
        /// <returns></returns>
        [OperationContract]
        public GetSqlJobsHistoryResponse GetSqlJobsHistory(string sqlInstanceName, BizTalkGroupServiceRequest request, int maxMatches, [Optional] string jobId)
        {
            // Unlike most operations here, the request is the second parameter, so positional
            // callers must keep this order.
            try
            {
                // Impersonation wraps only the business call; the error handling below runs after
                // the scope is closed.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // maxMatches is forwarded unvalidated, so zero or negative values are
                    // interpreted by the business layer. jobId carries OptionalAttribute, so a
                    // caller may omit it; it then arrives as null and is passed through unchanged.
                    var response = bizTalkGroupBusinessService.GetSqlJobsHistory(sqlInstanceName, maxMatches, jobId);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response carries no history rows and does not repeat the instance
                // name, maximum or job id.
                return new GetSqlJobsHistoryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the business layer's list of physical SQL Server names for the environment in
        /// the request; it takes no other input.
        /// </summary>
        [OperationContract]
        public GetSqlServerPhysicalNamesResponse GetSqlServerPhysicalNames(BizTalkGroupServiceRequest request)
        {
            // Errors from reading the request, from impersonation or from the business call all
            // land in the same catch.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The response object built by the business layer is returned as is, with no
                    // filtering or sorting here.
                    var response = bizTalkGroupBusinessService.GetSqlServerPhysicalNames();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the names collection is left at its default, and errors holds what
                // CreateBaseErrors built from the exception.
                return new GetSqlServerPhysicalNamesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the physical SQL servers for the request's environment. This pairs with
        /// GetSqlServerPhysicalNames above, which returns a separate response type from a separate
        /// business call.
        /// </summary>
        [OperationContract]
        public GetPhysicalSqlServersResponse GetPhysicalSqlServers(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A per-call business service is built from the environment settings; a null
                    // context fails here and is reported through the catch.
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    var response = bizTalkGroupBusinessService.GetPhysicalSqlServers();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns an empty GetPhysicalSqlServersResponse apart from success and
                // errors.
                return new GetPhysicalSqlServersResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Looks up one physical SQL server by name; the name is placed before the request in the
        /// parameter list.
        /// </summary>
        [OperationContract]
        public GetPhysicalSqlServerResponse GetPhysicalSqlServer(string sqlPhysicalServerName, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The name is not trimmed or checked before the call, so matching rules are
                    // whatever the business layer applies.
                    var response = bizTalkGroupBusinessService.GetPhysicalSqlServer(sqlPhysicalServerName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not include the requested server name.
                return new GetPhysicalSqlServerResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Lists the SQL Server instances for the environment; the single-instance lookup follows
        /// below.
        /// </summary>
        [OperationContract]
        public GetSqlServerInstancesResponse GetSqlServerInstances(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The response passes through untouched, so any ordering of instances is set
                    // by the business layer.
                    var response = bizTalkGroupBusinessService.GetSqlServerInstances();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // An exception anywhere in the try yields this response with success false.
                return new GetSqlServerInstancesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Looks up one SQL Server instance by name for the request's environment.
        /// </summary>
        [OperationContract]
        public GetSqlServerInstanceResponse GetSqlServerInstance(string sqlServerInstanceName, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // A null or unmatched instance name is left to the business layer; if it
                    // throws, the catch converts the exception.
                    var response = bizTalkGroupBusinessService.GetSqlServerInstance(sqlServerInstanceName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not carry the instance name back to the caller.
                return new GetSqlServerInstanceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region BizTalk Hosts and Host Instances

        /// <summary>
        /// Calls the same business method as GetBizTalkHosts, but with false instead of true; that
        /// flag is the only difference between the two operations.
        /// </summary>
        [OperationContract]
        public GetBizTalkHostsResponse GetBizTalkHostsMinimal(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The false argument is what separates this operation from the full host list.
                    var response = bizTalkGroupBusinessService.GetBizTalkHostsResponse(false);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Both host list operations share GetBizTalkHostsResponse, so failures look the
                // same whichever variant was called.
                return new GetBizTalkHostsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Full variant of the host list; it passes true to the shared business method.
        /// </summary>
        [OperationContract]
        public GetBizTalkHostsResponse GetBizTalkHosts(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // Changing this argument to false would make this operation return the same
                    // data as GetBizTalkHostsMinimal.
                    var response = bizTalkGroupBusinessService.GetBizTalkHostsResponse(true);
                    return response;
                }
            }
            catch (Exception exception)
            {
                return new GetBizTalkHostsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns a single host by name through a separate business method from the list
        /// operations.
        /// </summary>
        [OperationContract]
        public GetBizTalkHostResponse GetBizTalkHost(string hostName, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The host name is forwarded unchecked, and name matching is done in the
                    // business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkHostResponse(hostName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure no host data and no host name are returned, only the error list.
                return new GetBizTalkHostResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Applies one host operation to every name in hostNames via a single business call; how
        /// each name is processed is decided by the business layer.
        /// </summary>
        [OperationContract]
        public ExecuteBizTalkHostOperationResponse ExecuteBizTalkHostOperation(StringList hostNames, BizTalkHostOperation operation, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // An empty or null hostNames list is not rejected here; it goes to the
                    // business layer as is.
                    var response = bizTalkGroupBusinessService.ExecuteBizTalkHostOperation(hostNames, operation);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the requested host names and operation are echoed back, so the caller
                // can match the error to its request. An exception thrown midway still yields a
                // single failed response, and this class does not report which hosts were
                // processed before it.
                return new ExecuteBizTalkHostOperationResponse
                {
                    success = false,
                    hostNames = hostNames,
                    bizTalkHostOperation = operation,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns host instances chosen by a filter kind and a filter value; both are passed
        /// straight through.
        /// </summary>
        [OperationContract]
        public GetBizTalkHostInstancesResponse GetBizTalkHostInstanceByFilter(string filterName, BizTalkHostInstanceFilter filter, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The filter enum picks how filterName is matched, and that interpretation
                    // lives entirely in the business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkHostInstanceByFilter(filterName, filter);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response holds no host instances and does not echo the filter.
                return new GetBizTalkHostInstancesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Runs one operation on the host instance identified by a server name and a host name.
        /// </summary>
        [OperationContract]
        public ExecuteBizTalkHostInstanceOperationResponse ExecuteBizTalkHostInstanceOperation(string biztalkServerName, string hostName, BizTalkHostInstanceOperation operation, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // Both names and the operation are forwarded without validation, and any
                    // exception from the business layer reaches the catch.
                    var response = bizTalkGroupBusinessService.ExecuteBizTalkHostInstanceOperation(biztalkServerName, hostName, operation);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The host name and operation are echoed on failure, but the BizTalk server name
                // is not, so two failures for the same host on different servers cannot be told
                // apart from this response alone.
                return new ExecuteBizTalkHostInstanceOperationResponse
                {
                    success = false,
                    hostName = hostName,
                    bizTalkHostInstanceOperation = operation,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }


        /// <summary>
        /// Bulk form of the host instance operation: one operation is applied to a whole collection
        /// in a single business call.
        /// </summary>
        [OperationContract]
        public ExecuteBizTalkHostInstanceOperationBulkResponse ExecuteBizTalkHostInstanceOperationBulk(BizTalkHostInstances hostInstances, BizTalkHostInstanceOperation operation, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // Only one response comes back for the whole batch; per-item results, if any,
                    // are built by the business layer.
                    var response = bizTalkGroupBusinessService.ExecuteBizTalkHostInstanceOperationBulk(hostInstances, operation);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the full hostInstances collection and the operation are echoed, but
                // nothing here marks which instances, if any, were changed before the exception.
                return new ExecuteBizTalkHostInstanceOperationBulkResponse
                {
                    success = false,
                    hostInstances = hostInstances,
                    bizTalkHostInstanceOperation = operation,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region BizTalk Adapters

        /// <summary>
        /// Returns the settings of all adapters for the request's environment.
        /// </summary>
        [OperationContract]
        public GetBizTalkAdapterSettingsResponse GetBizTalkAdapterSettings(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The whole adapter settings response is produced by the business layer and
                    // returned unchanged.
                    var response = bizTalkGroupBusinessService.GetBizTalkAdapterSettings();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure leaves the adapter settings empty and reports the exception through
                // errors.
                return new GetBizTalkAdapterSettingsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the settings of one adapter by name.
        /// </summary>
        [OperationContract]
        public GetBizTalkAdapterSettingResponse GetBizTalkAdapterSetting(string adapterName, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The adapter name is forwarded without checks; an unknown name is handled by
                    // the business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkAdapterSetting(adapterName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not include the requested adapter name.
                return new GetBizTalkAdapterSettingResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region BizTalk Applications

        /// <summary>
        /// Get BizTalk Application names
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Return the BizTalk Application names</returns>
        [OperationContract]

        public GetBizTalkApplicationNamesResponse GetBizTalkApplicationNames(BizTalkGroupServiceRequest request)
        {
            // This returns names only; GetBizTalkApplicationsList below returns the full
            // application objects through a separate business call.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The business service is created inside the impersonation scope, so its work,
                    // including construction, runs under the impersonated identity.
                    var response = bizTalkGroupBusinessService.GetBizTalkApplicationNames();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the names collection is left at its default.
                return new GetBizTalkApplicationNamesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns one application by name for the request's environment.
        /// </summary>
        [OperationContract]
        public GetBizTalkApplicationResponse GetBizTalkApplication(string applicationName, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The application name is passed as given, and name matching happens in the
                    // business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkApplication(applicationName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // No application name is echoed on failure; only success and errors are set.
                return new GetBizTalkApplicationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get BizTalk Application details
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Return the complete BizTalk Application Objects</returns>
        [OperationContract]
        public GetBizTalkApplicationsListResponse GetBizTalkApplicationsList(BizTalkGroupServiceRequest request)
        {
            // As with every operation here, an exception from any step becomes a typed failure
            // response.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // This is the heaviest of the application calls, since it returns full
                    // objects, but it gets no paging or filter arguments here.
                    var response = bizTalkGroupBusinessService.GetBizTalkApplicationsList();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response carries no partial list, even if the business layer had
                // built part of it.
                return new GetBizTalkApplicationsListResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region MessageBox


        /// <summary>
        /// Returns the MessageBox databases for the environment; the request is its only input.
        /// </summary>
        [OperationContract]
        public GetMessageBoxDatabasesResponse GetMessageBoxDatabases(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The response passes through untouched, including its success flag.
                    var response = bizTalkGroupBusinessService.GetMessageBoxDatabases();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure yields an empty database list plus the converted errors.
                return new GetMessageBoxDatabasesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Platform settings
        /// <summary>
        /// Returns platform settings statistics for the environment, using the same per-call
        /// service pattern.
        /// </summary>
        [OperationContract]
        public GetPlatformSettingsStatisticsResponse GetPlatformSettingsStatistics(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // This class does not compute or cache any statistic; everything comes from
                    // the business layer on every call.
                    var response = bizTalkGroupBusinessService.GetPlatformSettingsStatistics();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response holds no statistics.
                return new GetPlatformSettingsStatisticsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion

        #region Topology Viewer

        /// <summary>
        /// Get the send ports for the given host
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns>Return the collection of Send Port Objects for the given host</returns>
        [OperationContract]
        public GetSendPortsResponse GetSendPorts(string hostName, BizTalkGroupServiceRequest request)
        {
            // The host name is the first parameter, and the request is still needed for its
            // environment settings.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // A null host name is not stopped here; it goes to the business layer
                    // unchanged.
                    var response = bizTalkGroupBusinessService.GetSendPorts(hostName);
                    return response;
                }

            }
            catch (Exception exception)
            {
                // Failure returns no send ports and does not repeat the host name.
                return new GetSendPortsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get the receive ports the given host
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns>Return the collection of Receive Port Objects for the given host</returns>
        [OperationContract]
        public GetReceivePortsResponse GetReceivePorts(string hostName, BizTalkGroupServiceRequest request)
        {
            // Same pattern as the send port lookup, for receive ports on the given host.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // Each call builds its own business service, so concurrent topology requests
                    // do not share an instance.
                    var response = bizTalkGroupBusinessService.GetReceivePorts(hostName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The receive port collection stays at its default on failure.
                return new GetReceivePortsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get the orchestrations for the given host
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns>Return the collection orchestrations for the given host</returns>
        [OperationContract]
        public GetOrchestrationsResponse GetOrchestrations(string hostName, BizTalkGroupServiceRequest request)
        {
            // Orchestrations for one host, built by the same wrapper steps as the port lookups
            // above.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The host name is not checked for null or emptiness before the business call.
                    var response = bizTalkGroupBusinessService.GetOrchestrations(hostName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure carries only success and errors, with no orchestrations.
                return new GetOrchestrationsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Dashboard

        /// <summary>
        /// Gets full topology viewer.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        public GetTopologyResponse GetTopology(BizTalkGroupServiceRequest request)
        {
            // Returns the full topology in one call, separately from the per-host port and
            // orchestration operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The business layer assembles the whole topology, and this wrapper adds
                    // nothing to it.
                    var response = bizTalkGroupBusinessService.GetTopology();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure no partial topology is returned.
                return new GetTopologyResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }



        /// <summary>
        /// Get BizTalk Group Statistics base on the configured environment
        /// </summary>
        /// <param name="request"></param>
        /// <returns>Returns BizTalkGroupStatistics object </returns>
        [OperationContract]
        public GetBizTalkGroupStatisticsResponse GetBizTalkGroupStatistics(BizTalkGroupServiceRequest request)
        {
            // Statistics are computed for the environment chosen by the request's settings; there
            // are no other inputs.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The returned object is passed through unchanged, and its success value comes
                    // from the business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkGroupStatistics();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response contains no statistics, only the error list.
                return new GetBizTalkGroupStatisticsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }

        }

        /// <summary>
        /// The operation name lacks the word Group, but the response type includes it; both names
        /// are part of the contract and must stay as they are for existing clients.
        /// </summary>
        [OperationContract]
        public GetBizTalkGroupGeneralResponse GetBizTalkGeneral(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The general group information comes entirely from the business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkGeneral();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Only success and errors are set when an exception occurs.
                return new GetBizTalkGroupGeneralResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// As with GetBizTalkGeneral, the operation and response type names differ, and both are
        /// fixed by the contract.
        /// </summary>
        [OperationContract]
        public GetBizTalkGroupDatabasesResponse GetBizTalkDatabases(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // Returns the group's databases as built by the business layer.
                    var response = bizTalkGroupBusinessService.GetBizTalkDatabases();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns an empty database response.
                return new GetBizTalkGroupDatabasesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Takes no user argument; the request supplies only the environment settings, and the
        /// business layer decides whose groups are returned.
        /// </summary>
        [OperationContract]
        public GetUserNTGroupsResponse GetUserNTGroups(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The call runs inside the impersonation scope, like every other business call
                    // in this class.
                    var response = bizTalkGroupBusinessService.GetUserNTGroups();
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure no groups are returned, only the converted errors.
                return new GetUserNTGroupsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// This request type has its own context and is also passed whole to the business layer,
        /// which reads any filter members from it.
        /// </summary>
        [OperationContract]
        public GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(GetSuspendedInstancesCountRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The same request object supplies the environment settings for the
                    // constructor and is passed to the method, so both uses must refer to the same
                    // environment.
                    var response = bizTalkGroupBusinessService.GetSuspendedInstancesCount(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure gives no count; because the count member keeps its default, callers must
                // check success before treating the count as a real value.
                return new GetSuspendedInstancesCountResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Scheduled Audit report email 
        /// <summary>
        /// The filter and paging values go to the business layer unchanged, so zero, negative or
        /// out-of-range page values are handled there.
        /// </summary>
        [OperationContract]
        public GetHostInstanceAuditDataResponse GetHostInstanceAuditData(CompositeFilter filter, int rowPerPage, int pageNumber, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // How rowPerPage and pageNumber map to rows, and whether page numbering starts
                    // at zero or one, is defined in the business layer, not here.
                    var response = bizTalkGroupBusinessService.GetHostInstanceAuditData(filter, rowPerPage, pageNumber);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // No audit rows or paging information are returned on failure.
                return new GetHostInstanceAuditDataResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Application audit data uses the same filter and paging parameters as the host instance
        /// audit above.
        /// </summary>
        [OperationContract]
        public GetApplicationAuditDataResponse GetApplicationAuditData(CompositeFilter filter, int rowPerPage, int pageNumber, BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var bizTalkGroupBusinessService = new BizTalkGroupBusinessService(request.context.environmentSettings);
                    // The composite filter is not checked for null before the call.
                    var response = bizTalkGroupBusinessService.GetApplicationAuditData(filter, rowPerPage, pageNumber);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the response holds no audit data.
                return new GetApplicationAuditDataResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region BamBoo Health Monitoring


        /// <summary>
        /// Health monitoring operations call static business members, so no business service
        /// instance is created; the environment settings are passed directly as an argument.
        /// </summary>
        [OperationContract]
        public GetBHMReportResponse GetBHMReport(BizTalkGroupServiceRequest request, string reportId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // reportId is forwarded without validation; a missing or unknown id is handled
                    // by the static business method.
                    var response = BizTalkGroupBusinessService.GetBHMReport(request.context.environmentSettings, reportId);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not echo the requested report id.
                return new GetBHMReportResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the monitoring profiles and the report list together in a single response.
        /// </summary>
        [OperationContract]
        public GetBHMReportListResponse GetBHMProfilesAndReportList(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the environment settings are taken from the request; reading
                    // request.context here still throws inside the try when the context is null.
                    var response = BizTalkGroupBusinessService.GetBHMProfilesAndReportList(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns neither profiles nor reports.
                return new GetBHMReportListResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the most recent report for the given profile id.
        /// </summary>
        [OperationContract]
        public GetBHMLastReportResponse GetBHMLastReport(BizTalkGroupServiceRequest request, string profileId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The profile id is passed straight through to the static business method.
                    var response = BizTalkGroupBusinessService.GetBHMLastReport(request.context.environmentSettings, profileId);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // No profile id or report is echoed back on failure.
                return new GetBHMLastReportResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Starts a monitoring run and returns the base response type, which carries only the
        /// success flag and errors.
        /// </summary>
        [OperationContract]
        public BizTalkGroupServiceResponse RunBHMNow(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Whether the run finishes before this call returns is decided by the business
                    // layer; this wrapper just returns what it gets.
                    var response = BizTalkGroupBusinessService.RunBHMNow(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // A failure to start the run is reported the same way as any other exception.
                return new BizTalkGroupServiceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Custom query


        /// <summary>
        /// Returns the names of stored custom SQL queries for the environment.
        /// </summary>
        [OperationContract]
        public GetCustomSQLQueryNamesResponse GetCustomSQLQueryNames(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The names come from a static business method that receives only the
                    // environment settings.
                    var response = BizTalkGroupBusinessService.GetCustomSQLQueryNames(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure leaves the name list empty.
                return new GetCustomSQLQueryNamesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }


        /// <summary>
        /// The whole request is passed to the business layer, and no environment settings are read
        /// here, so a null request is not caught by this wrapper but is handed on as it is.
        /// </summary>
        [OperationContract]
        public ExecuteCustomSQLQueryResponse ExecuteCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The query to run and its target are taken from the request by the business
                    // layer; this wrapper does not inspect or change them.
                    var response = BizTalkGroupBusinessService.ExecuteCustomSQLQuery(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response carries no result rows.
                return new ExecuteCustomSQLQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Validation shares the request type with execution but returns only the base response, so
        /// the outcome is reported through success and errors alone.
        /// </summary>
        [OperationContract]
        public BizTalkGroupServiceResponse ValidateCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The request object goes unchanged to the static validation method.
                    var response = BizTalkGroupBusinessService.ValidateCustomSQLQuery(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // An exception during validation looks the same to the caller as a validation that
                // reports failure through errors, apart from the content of those errors.
                return new BizTalkGroupServiceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Saves or changes a custom SQL query, as described by the request passed to the business
        /// layer.
        /// </summary>
        [OperationContract]
        public ManageCustomSQLQueryResponse ManageCustomSQLQuery(ManageCustomSQLQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Any checking of the request contents happens in the business layer.
                    var response = BizTalkGroupBusinessService.ManageCustomSQLQuery(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns success false and errors; no query data is echoed back.
                return new ManageCustomSQLQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// The operation name is plural while the request and response types are singular; the
        /// types come from the business layer and decide how many queries one call can delete.
        /// </summary>
        [OperationContract]
        public DeleteCustomSQLQueryResponse DeleteCustomSQLQueries(DeleteCustomSQLQueryRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The delete request is forwarded whole, without inspection.
                    var response = BizTalkGroupBusinessService.DeleteCustomSQLQueries(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // This class does not report which queries, if any, were deleted before the
                // exception.
                return new DeleteCustomSQLQueryResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion
        #region BizTalk Backup Monitor


        /// <summary>
        /// Backup monitor operations also use static business members and pass only the environment
        /// settings from the request.
        /// </summary>
        [OperationContract]
        public GetConfiguredStandbySQLInstanceResponse GetConfiguredStandbySQLInstance(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Reads which standby SQL instance is currently configured for the
                    // environment.
                    var response = BizTalkGroupBusinessService.GetConfiguredStandbySQLInstance(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns no instance name.
                return new GetConfiguredStandbySQLInstanceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// The new standby instance name is passed as given, with no null or format check here.
        /// </summary>
        [OperationContract]
        public BizTalkGroupServiceResponse UpdateConfiguredStandbySQLInstance(BizTalkGroupServiceRequest request, string standbySqlInstanceName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The update happens in the static business method, and this wrapper returns
                    // only the base response.
                    var response = BizTalkGroupBusinessService.UpdateConfiguredStandbySQLInstance(request.context.environmentSettings, standbySqlInstanceName);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure the caller cannot tell from this response whether the setting was
                // changed before the exception.
                return new BizTalkGroupServiceResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        /// <summary>
        /// Returns health details for the live backup side, next to the standby variant below.
        /// </summary>
        [OperationContract]
        public GetLiveBackupHealthDetailsResponse GetLiveBackupHealthDetails(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The details are computed in the business layer from the environment settings
                    // alone.
                    var response = BizTalkGroupBusinessService.GetLiveBackupHealthDetails(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // No health details are returned on failure.
                return new GetLiveBackupHealthDetailsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Standby counterpart of the live backup health details, with its own response type.
        /// </summary>
        [OperationContract]
        public GetStandByBackupHealthDetailsResponse GetStandByBackupHealthDetails(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the environment settings are passed; which standby instance is checked
                    // is decided by the business layer.
                    var response = BizTalkGroupBusinessService.GetStandByBackupHealthDetails(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // Failure returns an empty standby health response.
                return new GetStandByBackupHealthDetailsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Reads the backup job configuration for the environment.
        /// </summary>
        [OperationContract]
        public GetBackupJobConfigurationResponse GetBackupJobConfiguration(BizTalkGroupServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The configuration object is returned as built by the business layer.
                    var response = BizTalkGroupBusinessService.GetBackupJobConfiguration(request.context.environmentSettings);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // On failure no configuration is returned.
                return new GetBackupJobConfigurationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// The update request is passed whole, like the custom query writes, so its environment and
        /// its new values are both read by the business layer.
        /// </summary>
        [OperationContract]
        public UpdateBackupJobConfigurationResponse UpdateBackupJobConfiguration(UpdateBackupJobConfigurationRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A null request is not checked here; it reaches the static business method
                    // unchanged.
                    var response = BizTalkGroupBusinessService.UpdateBackupJobConfiguration(request);
                    return response;
                }
            }
            catch (Exception exception)
            {
                // The failure response does not repeat the configuration that was sent.
                return new UpdateBackupJobConfigurationResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion

    }//class end
}//namespace end
