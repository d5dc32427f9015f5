/*
 * Exposes BizTalk application lookups, status changes, artifact searches and tracking settings
 * over a REST-facing WCF service. Each operation forwards its arguments to one static
 * business-service call and returns that call's response object as it comes back. Lookups take an
 * environment id and names as separate strings, while status changes and searches read the
 * environment from the request's context, and tracking setters hand the whole request to the
 * tracking business service. The identity lookup sits inside each operation's try, and the
 * impersonation scope closes before any catch runs, so error responses are built under the
 * service's own identity. The class holds no fields, so calls share no state and may arrive in any
 * order, and the sample methods at the end only build example request bodies.
 */
using System;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel.Activation;
using System.ServiceModel;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.Main.Rest;
using Zalvofen.RenreTro.WCFService.Utility;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// Every operation runs its business call inside an impersonation scope and turns any exception
    /// into a response with success set to false, so callers must check success rather than expect
    /// a fault.
    /// </summary>
    [ServiceBehavior(Namespace = "http://www.zalvofen.co.uk/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class BizTalkApplicationService : IBizTalkApplicationService
    {
        /// <summary>
        /// Returns one application by name within the given environment.
        /// </summary>
        public GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName)
        {
            // The identity lookup and the Impersonate call sit inside this try as well as the
            // business call. A failure to obtain or assume the identity therefore comes back in
            // the same kind of error response as a failure in the business layer, rather than as a
            // WCF fault.
            try
            {
                // Disposing the impersonation context when the block ends restores the original
                // identity, including when the call throws.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Both arguments are passed on without any null, empty or trim check here, so
                    // a missing application name reaches the business layer unchanged. On the
                    // normal path this layer adds no success flag or errors of its own; whatever
                    // the business response holds is what the caller sees.
                    return BizTalkApplicationBusinessService.GetBizTalkApplication(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // Only the success flag and errors are set; every other field of the response
                // keeps its default.
                return new GetBizTalkApplicationResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the send ports of one application.
        /// </summary>
        public GetSendPortsResponse GetSendPorts(string environmentId, string applicationName)
        {
            // Same guard as GetBizTalkApplication: one try around identity, impersonation and the
            // business call, with no second attempt on failure.
            try
            {
                // The return value below is computed first, then this scope is disposed, then the
                // method returns. WCF serializes the response only after the method returns, so
                // serialization runs under the service's own identity, not the impersonated one.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Whatever the business layer returns for an unknown application, null
                    // included, is passed straight to the caller; this method does not inspect the
                    // result.
                    return BizTalkApplicationBusinessService.GetSendPorts(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // A fresh response object is built on failure, so nothing the business call
                // gathered before it threw reaches the caller.
                return new GetSendPortsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the send port groups of one application.
        /// </summary>
        public GetSendPortGroupsResponse GetSendPortGroups(string environmentId, string applicationName)
        {
            // The catch below takes every managed exception type, including argument and
            // null-reference errors raised deep in the business layer, so exceptions raised inside
            // this try do not surface as faults.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // environmentId picks the environment by its id string. The request-based
                    // operations further down pick it from context.environmentSettings instead, so
                    // the two groups of operations are addressed differently by clients.
                    return BizTalkApplicationBusinessService.GetSendPortGroups(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // errors is filled from the caught exception through the CreateBaseErrors
                // extension, so what the caller reads about the failure is decided by that
                // extension, not here.
                return new GetSendPortGroupsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the orchestrations of one application.
        /// </summary>
        public GetOrchestrationsResponse GetOrchestrations(string environmentId, string applicationName)
        {
            // The shape here matches the other list operations; a change to how errors are
            // reported has to be made in each operation, since there is no shared wrapper.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Changing this method's signature also requires the same change in
                    // IBizTalkApplicationService, which this class implements, or the class will
                    // not compile.
                    return BizTalkApplicationBusinessService.GetOrchestrations(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // Built only when the try fails, after the using block has already undone the
                // impersonation.
                return new GetOrchestrationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the receive ports of one application.
        /// </summary>
        public GetReceivePortsResponse GetReceivePorts(string environmentId, string applicationName)
        {
            // Same guard as the other list operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Receive ports are listed per application here; single receive locations
                    // inside a port are fetched through GetReceiveLocation, which also takes the
                    // port name.
                    return BizTalkApplicationBusinessService.GetReceivePorts(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // The list field of this response is left at its default, so callers that read it
                // without checking success first will see that default.
                return new GetReceivePortsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the schemas of one application.
        /// </summary>
        public GetSchemasResponse GetSchemas(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other list operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This call lists the schemas; the XML body of one schema comes from
                    // GetSchemaXmlContent, which needs the schema name and its assembly's full
                    // name as well.
                    return BizTalkApplicationBusinessService.GetSchemas(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // As with every failure path here, only success and errors carry information.
                return new GetSchemasResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns the XML content of one schema, identified by name together with the full name of
        /// its assembly.
        /// </summary>
        public GetSchemaXmlContentResponse GetSchemaXmlContent(string environmentId, string applicationName, string schemaName,
            string schemaAssemblyFullName)
        {
            // Four string keys flow through this try; any exception from resolving them, including
            // one for a schema that cannot be found, ends in the catch below.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // All four arguments are strings, so swapping schemaName and
                    // schemaAssemblyFullName would still compile yet look up the wrong schema; the
                    // order must match the business method's parameters exactly.
                    return BizTalkApplicationBusinessService.GetSchemaXmlContent(environmentId, applicationName, schemaName, schemaAssemblyFullName);
                }
            }
            catch (Exception exception)
            {
                // The XML content field stays at its default here, so callers must check success
                // before reading it.
                return new GetSchemaXmlContentResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the maps of one application.
        /// </summary>
        public GetTransformsResponse GetTransforms(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other list operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Maps are called transforms throughout this API; this is the list counterpart
                    // of GetTransform, which takes a map name and assembly name.
                    return BizTalkApplicationBusinessService.GetTransforms(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetTransformsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the pipelines of one application.
        /// </summary>
        public GetPipelinesResponse GetPipelines(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other list operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Lists pipelines only; the stages of one pipeline come from
                    // GetPipelineComponentStages, which also needs the port, its type and the data
                    // direction.
                    return BizTalkApplicationBusinessService.GetPipelines(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // No retry here; the first exception from the pipeline lookup decides the
                // response.
                return new GetPipelinesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the host instances for one application.
        /// </summary>
        public GetHostInstancesResponse GetHostInstances(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other list operations.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Takes the same two keys as the artifact lists, so which host instances count
                    // as belonging to the application is decided by the business service.
                    return BizTalkApplicationBusinessService.GetHostInstances(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetHostInstancesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns adapter properties for one receive location inside a named receive port.
        /// </summary>
        public GetReceiveLocationAdapterPropertiesResponse GetReceiveLocationAdapterProperties(string environmentId, string applicationName,
            string receivePortName, string receiveLocationName)
        {
            // The guard is identical to the single-item lookups; only the arity of the keys
            // differs.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The four strings are forwarded in the order environment, application,
                    // receive port, receive location. The compiler cannot catch a swap between
                    // them, so this order must stay in step with the business method.
                    return BizTalkApplicationBusinessService.GetReceiveLocationAdapterProperties(environmentId, applicationName, receivePortName, receiveLocationName);
                }
            }
            catch (Exception exception)
            {
                // Its failure response type is the one GetAllReceiveLocationAdapterProperties also
                // returns.
                return new GetReceiveLocationAdapterPropertiesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Shares its response type with GetReceiveLocationAdapterProperties but calls the business
        /// layer's GetAll variant.
        /// </summary>
        public GetReceiveLocationAdapterPropertiesResponse GetAllReceiveLocationAdapterProperties(string environmentId, string applicationName,
            string receivePortName, string receiveLocationName)
        {
            // Same guard as GetReceiveLocationAdapterProperties; only the business method differs.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Takes the same four keys as the single variant, so a client can switch
                    // between the two operations without changing its arguments.
                    return BizTalkApplicationBusinessService.GetAllReceiveLocationAdapterProperties(environmentId, applicationName, receivePortName, receiveLocationName);
                }
            }
            catch (Exception exception)
            {
                // Errors from either variant come back as the same response type, so a caller
                // cannot tell from the type alone which variant failed.
                return new GetReceiveLocationAdapterPropertiesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// The port type and data type are passed through with the pipeline name to pick which
        /// pipeline's stages are returned.
        /// </summary>
        public GetPipelineComponentStagesResponse GetPipelineComponentStages(string environmentId, string applicationName,
            string portName, PipelinePortType portType, PipelineDataType pipelineDataType, string fullyQualifiedPipelineName)
        {
            // Six arguments pass through this try; an exception from any of them being rejected by
            // the business layer ends in the catch below.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // portType and pipelineDataType are enum values passed through as received;
                    // this layer applies no check that they fit the named port or pipeline. An
                    // enum value outside the declared members would also reach the business
                    // service unchanged.
                    return BizTalkApplicationBusinessService.GetPipelineComponentStages(environmentId, applicationName, portName, portType, pipelineDataType, fullyQualifiedPipelineName);
                }
            }
            catch (Exception exception)
            {
                // The stage list stays at its default on failure.
                return new GetPipelineComponentStagesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// The transport type chooses which of the send port's adapters to read.
        /// </summary>
        public GetSendAdapterPropertiesResponse GetSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport)
        {
            // Same single-attempt guard as the other lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // sendPortTransport is passed through as received, with no check here that the
                    // port actually has an adapter of that kind.
                    return BizTalkApplicationBusinessService.GetSendAdapterProperties(environmentId, applicationName,
                        sendPortName, sendPortTransport);
                }
            }
            catch (Exception exception)
            {
                // Shares this failure response type with GetAllSendAdapterProperties.
                return new GetSendAdapterPropertiesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Shares its response type with GetSendAdapterProperties but calls the business layer's
        /// GetAll variant.
        /// </summary>
        public GetSendAdapterPropertiesResponse GetAllSendAdapterProperties(string environmentId, string applicationName, string sendPortName, SendPortTransportType sendPortTransport)
        {
            // Same guard as GetSendAdapterProperties; only the business method differs.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Takes the same four arguments as the single variant, including the transport
                    // type, so both operations are called the same way.
                    return BizTalkApplicationBusinessService.GetAllSendAdapterProperties(environmentId, applicationName,
                        sendPortName, sendPortTransport);
                }
            }
            catch (Exception exception)
            {
                // As with the receive location pair, the response type does not say which variant
                // produced the error.
                return new GetSendAdapterPropertiesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one receive location inside a named receive port.
        /// </summary>
        public GetReceiveLocationResponse GetReceiveLocation(string environmentId, string applicationName,
            string receivePortName, string receiveLocationName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Takes the same four keys as GetReceiveLocationAdapterProperties, so a client
                    // that has one location's keys can call both operations with them.
                    return BizTalkApplicationBusinessService.GetReceiveLocation(environmentId, applicationName, receivePortName, receiveLocationName);
                }
            }
            catch (Exception exception)
            {
                return new GetReceiveLocationResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns the resources of one application.
        /// </summary>
        public GetBizTalkApplicationResourcesResponse GetBizTalkApplicationResources(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Scoped to one application by the same two keys as the artifact lists.
                    return BizTalkApplicationBusinessService.GetBizTalkApplicationResources(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetBizTalkApplicationResourcesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the rule policies of one application.
        /// </summary>
        public GetRulePoliciesResponse GetRulePolicies(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the other lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Rule policies are looked up per application here, while GetRulesTrackingList
                    // further down takes only the environment id.
                    return BizTalkApplicationBusinessService.GetRulePolicies(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetRulePoliciesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one send port by name.
        /// </summary>
        public GetSendPortResponse GetSendPort(string environmentId, string applicationName, string sendPortName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The send port name is the third key after environment and application; the
                    // list form is GetSendPorts.
                    return BizTalkApplicationBusinessService.GetSendPort(environmentId, applicationName, sendPortName);
                }
            }
            catch (Exception exception)
            {
                return new GetSendPortResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one send port group by name.
        /// </summary>
        public GetSendPortGroupResponse GetSendPortGroup(string environmentId, string applicationName,
            string sendportGroupName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The group name is forwarded as received; the list form is GetSendPortGroups.
                    return BizTalkApplicationBusinessService.GetSendPortGroup(environmentId, applicationName, sendportGroupName);
                }
            }
            catch (Exception exception)
            {
                return new GetSendPortGroupResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one orchestration by name.
        /// </summary>
        public GetOrchestrationResponse GetOrchestration(string environmentId, string applicationName,
            string orchestrationName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The orchestration name is forwarded as received; the list form is
                    // GetOrchestrations.
                    return BizTalkApplicationBusinessService.GetOrchestration(environmentId, applicationName, orchestrationName);
                }
            }
            catch (Exception exception)
            {
                return new GetOrchestrationResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one receive port by name.
        /// </summary>
        public GetReceivePortResponse GetReceivePort(string environmentId, string applicationName,
            string receivePortName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The receive port name is forwarded as received; the list form is
                    // GetReceivePorts.
                    return BizTalkApplicationBusinessService.GetReceivePort(environmentId, applicationName, receivePortName);
                }
            }
            catch (Exception exception)
            {
                return new GetReceivePortResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one schema, identified by schema name and assembly name.
        /// </summary>
        public GetSchemaResponse GetSchema(string environmentId, string applicationName, string schemaName,
            string assemblyName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // assemblyName here is forwarded as the fourth key, in the same position
                    // GetSchemaXmlContent uses for schemaAssemblyFullName.
                    return BizTalkApplicationBusinessService.GetSchema(environmentId, applicationName, schemaName, assemblyName);
                }
            }
            catch (Exception exception)
            {
                return new GetSchemaResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one map, identified by map name and assembly name.
        /// </summary>
        public GetTransformResponse GetTransform(string environmentId, string applicationName,
            string transformName, string assemblyName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Map name and assembly name are both strings, so their order must match the
                    // business method; a swap compiles but looks up the wrong map.
                    return BizTalkApplicationBusinessService.GetTransform(environmentId, applicationName, transformName,
                        assemblyName);
                }
            }
            catch (Exception exception)
            {
                return new GetTransformResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns one pipeline, identified by pipeline name and assembly name.
        /// </summary>
        public GetPipelineResponse GetPipeline(string environmentId, string applicationName,
            string pipelineName, string assemblyName)
        {
            // Same single-attempt guard as the other single-item lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Pipeline name and assembly name are both strings, so their order must match
                    // the business method; a swap compiles but looks up the wrong pipeline.
                    return BizTalkApplicationBusinessService.GetPipeline(environmentId, applicationName, pipelineName, assemblyName);
                }
            }
            catch (Exception exception)
            {
                return new GetPipelineResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Only the send port status change and the send port group status change retry on failure;
        /// the other status changes fail on the first exception.
        /// </summary>
        public ChangeSendPortStatusResponse ChangeSendPortStatus(ChangeSendPortStatusRequest request)
        {
            // The outer try covers only the first attempt. The retry has its own try inside the
            // catch, so an exception from the retry is caught there too instead of escaping as a
            // fault.
            try
            {
                // When the first call throws, this scope is disposed before the catch runs, so the
                // two-second wait happens under the service's own identity and the retry opens a
                // fresh scope.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The environment comes from the request context, not from an id argument, so
                    // a request without a context throws here and ends up in the error response.
                    return BizTalkApplicationBusinessService.ChangeSendPortStatus(request.context.environmentSettings, request.applicationName,
                        request.sendPorts, request.operation);

                }
            }
            catch (Exception exception)
            {
                // Worked example: the first call throws, the thread waits 2000 ms, and the second
                // call succeeds; the caller then gets the business response with no sign of the
                // first failure, after at least two extra seconds. The sleep blocks the thread
                // serving this request for that time.
                try
                {
                    // A failed status change is retried once after a two-second pause, and the
                    // request is resent unchanged.
                    System.Threading.Thread.Sleep(2000);
                    // GetIdentity is called again rather than reusing the first scope, since that
                    // scope ended when the outer using block was left.
                    using (IdentityHelper.GetIdentity().Impersonate())
                    {
                        // The retry repeats the same arguments, including request.context. If the
                        // first failure came from a null request or context, the retry throws the
                        // same way and the error response below is built from the first exception.
                        return BizTalkApplicationBusinessService.ChangeSendPortStatus(request.context.environmentSettings, request.applicationName,
                            request.sendPorts, request.operation);
                    }
                }
                catch
                {
                    // The caller sees the first exception, not the one from the retry, so the
                    // reported errors describe the original failure.
                    return new ChangeSendPortStatusResponse
                    {
                        success = false,
                        errors = exception.CreateBaseErrors()
                    };
                }
            }
        }

        /// <summary>
        /// Applies one operation to all listed orchestrations of the application.
        /// </summary>
        public ChangeOrchestrationStatusResponse ChangeOrchestrationStatus(ChangeOrchestrationStatusRequest request)
        {
            // A single attempt only: the first exception goes straight to the error response, with
            // no wait.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // A null request or context throws when request.context is read, before the
                    // business service is called, and ends in the error response below.
                    return BizTalkApplicationBusinessService.ChangeOrchestrationStatus(request.context.environmentSettings, request.applicationName,
                        request.orchestrations, request.operation);

                }
            }
            catch (Exception exception)
            {
                // The caller receives only success and errors here.
                return new ChangeOrchestrationStatusResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Applies one operation to all listed receive locations of the application.
        /// </summary>
        public ChangeReceiveLocationStatusResponse ChangeReceiveLocationStatus(ChangeReceiveLocationStatusRequest request)
        {
            // A single attempt, like ChangeOrchestrationStatus.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The environment comes from request.context.environmentSettings, so the
                    // request body, not the URL, chooses where the receive locations are changed.
                    return BizTalkApplicationBusinessService.ChangeReceiveLocationStatus(request.context.environmentSettings, request.applicationName,
                        request.receiveLocations, request.operation);

                }
            }
            catch (Exception exception)
            {
                // No second attempt is made before this response is returned.
                return new ChangeReceiveLocationStatusResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Applies one operation to all listed send port groups of the application.
        /// </summary>
        public ChangeSendPortGroupStatusResponse ChangeSendPortGroupStatus(ChangeSendPortGroupStatusRequest request)
        {
            // Mirrors ChangeSendPortStatus: this outer try covers the first attempt and the catch
            // holds the retry.
            try
            {
                // This scope closes before the catch runs, so the retry below needs its own
                // GetIdentity and Impersonate.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return BizTalkApplicationBusinessService.ChangeSendPortGroupStatus(request.context.environmentSettings, request.applicationName,
                    request.sendPortGroups, request.operation);

                }
            }
            catch (Exception exception)
            {
                // Worked example: a first attempt that throws costs at least 2000 ms before the
                // second call starts; if that second call also throws, the caller waits for both
                // calls plus the pause and still gets the first error.
                try
                {
                    // A failed group status change is retried once after a two-second pause, and
                    // the request is resent unchanged.
                    System.Threading.Thread.Sleep(2000);
                    // A fresh impersonation scope for the second attempt, opened after the wait.
                    using (IdentityHelper.GetIdentity().Impersonate())
                    {
                        // The same request fields are read again, so a null request or context
                        // fails in both attempts and ends in the error response from the first
                        // exception.
                        return BizTalkApplicationBusinessService.ChangeSendPortGroupStatus(request.context.environmentSettings, request.applicationName,
                        request.sendPortGroups, request.operation);
                    }
                }
                catch
                {
                    // The errors come from the first exception; the exception from the retry is
                    // discarded.
                    return new ChangeSendPortGroupStatusResponse
                    {
                        success = false,
                        errors = exception.CreateBaseErrors()
                    };
                }
            }

        }

        /// <summary>
        /// Lists the query definitions that the artifact search accepts for an environment.
        /// </summary>
        public GetSearchArtifactQueryDefinitionListResponse sys_SearchArtifact_GetSearchArtifactQueryDefinitionList(string environmentId)
        {
            // Same single-attempt guard as the lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the environment id is needed; the returned definitions do not depend on
                    // any application.
                    return BizTalkApplicationBusinessService.sys_SearchArtifact_GetSearchArtifactQueryDefinitionList(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetSearchArtifactQueryDefinitionListResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the properties that can be filtered on for one query type.
        /// </summary>
        public GetPropertyListForQueryResponse sys_SearchArtifact_GetPropertyListForQuery(string environmentId,
            SearchArtifactQueryType queryType)
        {
            // Same single-attempt guard as the lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // queryType is passed through as received; this layer does not check that it
                    // is a declared member of SearchArtifactQueryType.
                    return BizTalkApplicationBusinessService.sys_SearchArtifact_GetPropertyListForQuery(environmentId, queryType);
                }
            }
            catch (Exception exception)
            {
                return new GetPropertyListForQueryResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Lists the values known for one property of one query type.
        /// </summary>
        public GetValueListForPropertyResponse sys_SearchArtifact_GetValueListForProperty(string environmentId,
            SearchArtifactQueryType queryType, string propertyName)
        {
            // Same single-attempt guard as the lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // propertyName is a free string forwarded unchanged; GetPropertyListForQuery
                    // is the operation that lists the names that apply to a query type.
                    return BizTalkApplicationBusinessService.sys_SearchArtifact_GetValueListForProperty(environmentId, queryType, propertyName);
                }
            }
            catch (Exception exception)
            {
                return new GetValueListForPropertyResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Each search takes the environment from the request context and passes the query object
        /// through unchanged.
        /// </summary>
        public SearchOrchestrationsResponse SearchOrchestrations(SearchArtifactsRequest request)
        {
            // Same single-attempt guard as the lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.query.queryType is not compared with the endpoint here, so a query
                    // whose type names another artifact kind still goes to the orchestration
                    // search.
                    return BizTalkApplicationBusinessService.SearchOrchestrations(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchOrchestrationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the send port search.
        /// </summary>
        public SearchSendPortsResponse SearchSendPorts(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // As with the other searches, a null request or context throws on
                    // request.context and is returned as an error response.
                    return BizTalkApplicationBusinessService.SearchSendPorts(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchSendPortsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Shares its request and response types with SearchSendPorts but calls the business
        /// layer's SearchAll variant.
        /// </summary>
        public SearchSendPortsResponse SearchAllSendPorts(SearchArtifactsRequest request)
        {
            // Same single-attempt guard as the other searches.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Reads the same two request fields as SearchSendPorts, so one request body
                    // can be sent to either endpoint.
                    return BizTalkApplicationBusinessService.SearchAllSendPorts(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                // Same failure response type as SearchSendPorts.
                return new SearchSendPortsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the send port group search.
        /// </summary>
        public SearchSendPortGroupsResponse SearchSendPortGroups(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.query is passed through without inspection, including its maxMatches
                    // and queryType.
                    return BizTalkApplicationBusinessService.SearchSendPortGroups(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchSendPortGroupsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the receive port search.
        /// </summary>
        public SearchReceivePortsResponse SearchReceivePorts(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The query's queryType is not checked against this endpoint here.
                    return BizTalkApplicationBusinessService.SearchReceivePorts(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchReceivePortsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the receive location search.
        /// </summary>
        public SearchReceiveLocationsResponse SearchReceiveLocations(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Reads the same request fields as SearchAllReceiveLocations, so one request
                    // body fits both.
                    return BizTalkApplicationBusinessService.SearchReceiveLocations(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchReceiveLocationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Shares its request and response types with SearchReceiveLocations but calls the business
        /// layer's SearchAll variant.
        /// </summary>
        public SearchReceiveLocationsResponse SearchAllReceiveLocations(SearchArtifactsRequest request)
        {
            // Same single-attempt guard as the other searches.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Only the business method differs from SearchReceiveLocations; arguments and
                    // error handling are the same.
                    return BizTalkApplicationBusinessService.SearchAllReceiveLocations(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchReceiveLocationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the pipeline search.
        /// </summary>
        public SearchPipelinesResponse SearchPipelines(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.query is forwarded as received, with no check on its filters here.
                    return BizTalkApplicationBusinessService.SearchPipelines(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchPipelinesResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the schema search.
        /// </summary>
        public SearchSchemasResponse SearchSchemas(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The query's queryType is not checked against this endpoint here.
                    return BizTalkApplicationBusinessService.SearchSchemas(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchSchemasResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the map search.
        /// </summary>
        public SearchTransformsResponse SearchTransforms(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // request.query is forwarded as received, with no check on its filters here.
                    return BizTalkApplicationBusinessService.SearchTransforms(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchTransformsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Takes the environment from the request context and passes the query through unchanged to
        /// the application search.
        /// </summary>
        public SearchBizTalkApplicationsResponse SearchBizTalkApplications(SearchArtifactsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The query's queryType is not checked against this endpoint here.
                    return BizTalkApplicationBusinessService.SearchBizTalkApplications(request.context.environmentSettings, request.query);
                }
            }
            catch (Exception exception)
            {
                return new SearchBizTalkApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns statistics over the send ports of one application.
        /// </summary>
        public GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId, string applicationName)
        {
            // Same single-attempt guard as the lookups.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the same two keys as GetSendPorts, so a client can fetch the list and
                    // its statistics with one set of arguments.
                    return BizTalkApplicationBusinessService.GetSendPortsStatistics(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetSendPortsStatisticsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns statistics over the receive locations of one application.
        /// </summary>
        public GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the same two keys as the receive location lookups at application level.
                    return BizTalkApplicationBusinessService.GetReceiveLocationsStatistics(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetReceiveLocationsStatisticsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns statistics over the orchestrations of one application.
        /// </summary>
        public GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the same two keys as GetOrchestrations.
                    return BizTalkApplicationBusinessService.GetOrchestrationsStatistics(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetOrchestrationsStatisticsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns statistics over the send port groups of one application.
        /// </summary>
        public GetSendPortGroupsStatisticsResponse GetSendPortGroupsStatistics(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Uses the same two keys as GetSendPortGroups.
                    return BizTalkApplicationBusinessService.GetSendPortGroupsStatistics(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetSendPortGroupsStatisticsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }
        #region Tracking

        /// <summary>
        /// The tracking setters pass the whole request to the tracking business service, so each
        /// request must carry its own environment context.
        /// </summary>
        public SetOrchestrationTrackingResponse SetOrchestrationTracking(SetOrchestrationTrackingRequest request)
        {
            // The tracking setters have no retry, unlike the send port and send port group status
            // changes.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Because the whole request object is handed over, fields added to the request
                    // type reach the business service without changing this method; a null request
                    // is also forwarded, not rejected here.
                    return BizTalkTrackingBusinessService.SetOrchestrationTracking(request);
                }
            }
            catch (Exception exception)
            {
                // Only success and errors are set on failure, as elsewhere.
                return new SetOrchestrationTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the orchestration tracking setter, for several orchestrations in one
        /// request.
        /// </summary>
        public SetOrchestrationsTrackingResponse SetOrchestrationsTracking(SetOrchestrationsTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request goes to the tracking business service, which reads the
                    // orchestration list from it.
                    return BizTalkTrackingBusinessService.SetOrchestrationsTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetOrchestrationsTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }
        /// <summary>
        /// Sets orchestration tracking across the applications named in the request.
        /// </summary>
        public SetOrchestrationTrackingForApplicationsResponse SetOrchestrationTrackingForApplications(SetOrchestrationTrackingForApplicationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request goes to the tracking business service, which reads the
                    // application names from it.
                    return BizTalkTrackingBusinessService.SetOrchestrationTrackingForApplications(request);
                }
            }
            catch (Exception exception)
            {
                return new SetOrchestrationTrackingForApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for a single receive port.
        /// </summary>
        public SetReceivePortTrackingResponse SetReceivePortTracking(SetReceivePortTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetReceivePortTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetReceivePortTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the receive port tracking setter.
        /// </summary>
        public SetReceivePortsTrackingResponse SetReceivePortsTracking(SetReceivePortsTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; the plural and single forms call
                    // separate business methods.
                    return BizTalkTrackingBusinessService.SetReceivePortsTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetReceivePortsTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets receive port tracking across the applications named in the request.
        /// </summary>
        public SetReceivePortTrackingForApplicationsResponse SetReceivePortTrackingForApplications(SetReceivePortTrackingForApplicationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetReceivePortTrackingForApplications(request);
                }
            }
            catch (Exception exception)
            {
                return new SetReceivePortTrackingForApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for a single send port.
        /// </summary>
        public SetSendPortTrackingResponse SetSendPortTracking(SetSendPortTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetSendPortTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSendPortTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the send port tracking setter.
        /// </summary>
        public SetSendPortsTrackingResponse SetSendPortsTracking(SetSendPortsTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; the plural and single forms call
                    // separate business methods.
                    return BizTalkTrackingBusinessService.SetSendPortsTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSendPortsTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }


        /// <summary>
        /// Sets send port tracking across the applications named in the request.
        /// </summary>
        public SetSendPortTrackingForApplicationsResponse SetSendPortTrackingForApplications(SetSendPortTrackingForApplicationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetSendPortTrackingForApplications(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSendPortTrackingForApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for a single pipeline.
        /// </summary>
        public SetPipelineTrackingResponse SetPipelineTracking(SetPipelineTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetPipelineTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetPipelineTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the pipeline tracking setter.
        /// </summary>
        public SetPipelinesTrackingResponse SetPipelinesTracking(SetPipelinesTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; the plural and single forms call
                    // separate business methods.
                    return BizTalkTrackingBusinessService.SetPipelinesTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetPipelinesTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets pipeline tracking across the applications named in the request.
        /// </summary>
        public SetPipelineTrackingForApplicationsResponse SetPipelineTrackingForApplications(SetPipelineTrackingForApplicationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetPipelineTrackingForApplications(request);
                }
            }
            catch (Exception exception)
            {
                return new SetPipelineTrackingForApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the schema tracking setter.
        /// </summary>
        public SetSchemasTrackingResponse SetSchemasTracking(SetSchemasTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; the plural and single forms call
                    // separate business methods.
                    return BizTalkTrackingBusinessService.SetSchemasTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSchemasTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for a single schema.
        /// </summary>
        public SetSchemaTrackingResponse SetSchemaTracking(SetSchemaTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetSchemaTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSchemaTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets schema tracking across the applications named in the request.
        /// </summary>
        public SetSchemaTrackingForApplicationsResponse SetSchemaTrackingForApplications(SetSchemaTrackingForApplicationsRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetSchemaTrackingForApplications(request);
                }
            }
            catch (Exception exception)
            {
                return new SetSchemaTrackingForApplicationsResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for a single application.
        /// </summary>
        public SetApplicationTrackingResponse SetApplicationTracking(SetApplicationTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetApplicationTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetApplicationTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Plural form of the application tracking setter.
        /// </summary>
        public SetApplicationsTrackingResponse SetApplicationsTracking(SetApplicationsTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; the plural and single forms call
                    // separate business methods.
                    return BizTalkTrackingBusinessService.SetApplicationsTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetApplicationsTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking settings that apply to the whole environment rather than to one artifact.
        /// </summary>
        public SetGlobalTrackingResponse SetGlobalTracking(SetGlobalTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged; scope is set by the request, not by
                    // any argument here.
                    return BizTalkTrackingBusinessService.SetGlobalTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetGlobalTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Sets tracking for business rules.
        /// </summary>
        public SetRulesTrackingResponse SetRulesTracking(SetRulesTrackingRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Forwards the request object unchanged.
                    return BizTalkTrackingBusinessService.SetRulesTracking(request);
                }
            }
            catch (Exception exception)
            {
                return new SetRulesTrackingResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns tracking settings for every application in the environment.
        /// </summary>
        public GetApplicationTrackingListResponse GetApplicationTrackingList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The tracking readers take plain id and name arguments, unlike the tracking
                    // setters above, which take a request object.
                    return BizTalkTrackingBusinessService.GetApplicationTrackingList(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetApplicationTrackingListResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns tracking settings for rules in the environment.
        /// </summary>
        public GetRulesTrackingListResponse GetRulesTrackingList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Takes only the environment id, with no application name.
                    return BizTalkTrackingBusinessService.GetRulesTrackingList(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetRulesTrackingListResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns schema tracking settings scoped to one application.
        /// </summary>
        public GetSchemasTrackingListResponse GetSchemasTrackingList(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Scoped by application name as well as environment id.
                    return BizTalkTrackingBusinessService.GetSchemasTrackingList(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                return new GetSchemasTrackingListResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }

        /// <summary>
        /// Returns pipeline tracking settings scoped to one application.
        /// </summary>
        public GetPipelinesTrackingListResponse GetPipelinesTrackingList(string environmentId, string applicationName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Scoped by application name as well as environment id.
                    return BizTalkTrackingBusinessService.GetPipelinesTrackingList(environmentId, applicationName);
                }
            }
            catch (Exception exception)
            {
                // The pipeline list field stays at its default on failure.
                return new GetPipelinesTrackingListResponse
                {
                    success = false,
                    errors = exception.CreateBaseErrors()
                };
            }
        }
        #endregion



        #region Request Sample
        /// <summary>
        /// The sample methods build example request bodies for clients to copy; they call no
        /// business service and change nothing.
        /// </summary>
        public ChangeSendPortStatusRequest ChangeSendPortStatusRequestSample()
        {
            // A failure to obtain or assume the identity, or to build the object, makes this
            // sample return null.
            try
            {
                // Impersonation is entered here as in the other operations, so the sample also
                // depends on GetIdentity succeeding.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The name strings are instructions to the reader, and only the name of each
                    // port is needed in a real request.
                    return new ChangeSendPortStatusRequest
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        sendPorts = new SendPortCollection
                        {
                            new SendPort { name = "Send Port Name1 (only send port name required, other properties are auto generated)" },
                            new SendPort { name = "Send Port Name2 (only send port name required, other properties are auto generated)" }
                        },
                        applicationName = "Application Name(Ex: BizTalk Application 1)",
                        operation = SendPortOperation.Stop
                    };
                }
            }
            catch (Exception)
            {
                // The sample methods return null instead of an error response because their return
                // types are request types with no error fields.
                return null;
            }
        }

        /// <summary>
        /// The sample uses Enlist; any other OrchestrationOperation value fits the same shape.
        /// </summary>
        public ChangeOrchestrationStatusRequest ChangeOrchestrationStatusRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The environment id string and callerReference label are the same literals in
                    // every sample, so changing them means editing each sample.
                    return new ChangeOrchestrationStatusRequest
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        orchestrations = new OrchestrationCollection
                        {
                            new BizTalkOrchestration { name="BizTalk Orchestration Name1 (only BizTalk Orchestration required, other properties are auto generated)" },
                            new BizTalkOrchestration { name="BizTalk Orchestration Name2 (only BizTalk Orchestration required, other properties are auto generated)" }
                        },
                        applicationName = "Application Name(Ex: BizTalk Application 1)",
                        operation = OrchestrationOperation.Enlist
                    };
                }
            }
            catch (Exception)
            {
                // A caller receives null from this method when building the sample or entering
                // impersonation fails.
                return null;
            }
        }

        /// <summary>
        /// Receive locations are listed by name only, with the other properties left to be filled
        /// in.
        /// </summary>
        public ChangeReceiveLocationStatusRequest ChangeReceiveLocationStatusRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Stop in the send port samples, Enlist for orchestrations and Disable here
                    // show that each status change uses its own operation enum.
                    return new ChangeReceiveLocationStatusRequest
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        receiveLocations = new ReceiveLocationCollection
                        {
                            new ReceiveLocation { name="ReceiveLocation Name1 (only Receive Location required, other properties are auto generated)" },
                            new ReceiveLocation { name="ReceiveLocation Name2 (only Receive Location required, other properties are auto generated)" }
                        },
                        applicationName = "Application Name(Ex: BizTalk Application 1)",
                        operation = ReceiveLocationOperation.Disable
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure, like the other samples.
                return null;
            }
        }

        /// <summary>
        /// The group sample reuses the send port wording for its names; only the group name is
        /// read.
        /// </summary>
        public ChangeSendPortGroupStatusRequest ChangeSendPortGroupStatusRequestSample()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The collection holds SendPortGroup objects even though the name strings
                    // describe send ports.
                    return new ChangeSendPortGroupStatusRequest
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        sendPortGroups = new SendPortGroupCollection
                        {
                            new SendPortGroup { name = "Send Port Name1 (only send port name required, other properties are auto generated)" },
                            new SendPortGroup { name = "Send Port Name2 (only send port name required, other properties are auto generated)" }
                        },
                        applicationName = "Application Name(Ex: BizTalk Application 1)",
                        operation = SendPortGroupOperation.Stop
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure, like the other samples.
                return null;
            }
        }

        /// <summary>
        /// Every search sample shares one filter shape and differs only in queryType, which must
        /// match the endpoint the request is sent to.
        /// </summary>
        public SearchArtifactsRequest SearchOrchestrationsRequestSample(string format)
        {
            // The format argument plays no part in building this request.
            try
            {
                // Same identity dependency as the other samples.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // maxMatches is set to 10 and queryString to a fixed placeholder phrase in
                    // each search sample.
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // A single filter with the None logical operator, so no
                                        // combining of filters is shown.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.Orchestration
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure, like the other samples.
                return null;
            }
        }

        /// <summary>
        /// Same request shape as the orchestration sample, with the send port query type.
        /// </summary>
        public SearchArtifactsRequest SearchSendPortsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // Each FilterDescriptor carries a member name, a member
                                        // type, an operator and a value; every search sample sets
                                        // them to Type, String, IsGreaterThan and Error.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.SendPort
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the send port group query type.
        /// </summary>
        public SearchArtifactsRequest SearchSendPortGroupsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.SendPortGroup
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the receive port query type.
        /// </summary>
        public SearchArtifactsRequest SearchReceivePortsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.ReceivePort
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the receive location query type.
        /// </summary>
        public SearchArtifactsRequest SearchReceiveLocationsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.ReceiveLocation
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the pipeline query type.
        /// </summary>
        public SearchArtifactsRequest SearchPipelinesRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.Pipeline
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the schema query type.
        /// </summary>
        public SearchArtifactsRequest SearchSchemasRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.Schema
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the map query type.
        /// </summary>
        public SearchArtifactsRequest SearchTransformsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.Transform
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure.
                return null;
            }
        }

        /// <summary>
        /// Same request shape, with the application query type.
        /// </summary>
        public SearchArtifactsRequest SearchBizTalkApplicationsRequestSample()
        {
            // Same guard and null-on-failure handling as the orchestration search sample.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return new SearchArtifactsRequest()
                    {
                        context = new BaseRequestContext
                        {
                            environmentSettings = new BizTalkEnvironmentSetting { id = "c07c65a6-e4f7-4e0a-835d-99dca83d6460" },
                            callerReference = "REST-SAMPLE"
                        },
                        query = new SearchArtifactQueryRequest
                        {
                            compositeFilter = new CompositeFilter
                            {
                                compositeFilterLogicalOperator =
                                    CompositeFilterLogicalOperator.None,
                                filterDescriptorCollection = new FilterDescriptorCollection
                                {
                                    new FilterDescriptor
                                    {
                                        // The single filter here is identical to the one in the
                                        // orchestration sample.
                                        member = "Type",
                                        memberType =
                                            FilterMemberType.String,
                                        filterOperator = FilterOperator.IsGreaterThan,
                                        value = "Error"
                                    }
                                }
                            },
                            maxMatches = 10,
                            queryString = "search string",
                            queryType = SearchArtifactQueryType.Application
                        }
                    };
                }
            }
            catch (Exception)
            {
                // Returns null on failure, like every sample method.
                return null;
            }
        }
        #endregion
    }
}
