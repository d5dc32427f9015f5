/*
 * Exposes BizTalk tracking settings as static service operations. Every method turns an
 * environment id into a BizTalkEnvironmentSetting through
 * RestHelper.EnrichBizTalkEnvironmentSetting and then builds a fresh TrackingManager from that
 * setting. In most methods it then passes the manager one or two values taken unchanged from the
 * request. The setter methods read the id from request.context.environmentSettings.id, while the
 * getters near the end take it, and sometimes an application name, as plain string parameters. No
 * state is kept between calls: each call creates and drops its own manager, so calls may come in
 * any order. An unknown environment ends the call with a plain Exception, and anything the manager
 * throws passes straight out, so every returned response has success set to true.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.Tracking;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// Has only static methods and no fields, so callers need no instance and nothing carries over
    /// from one request to the next; two calls for the same environment each repeat the lookup and
    /// build their own manager.
    /// </summary>
    public class BizTalkTrackingBusinessService
    {
        #region Orchestration
        /// <summary>
        /// Sets the orchestration tracking.,
        /// </summary> 
        public static SetOrchestrationTrackingResponse SetOrchestrationTracking(SetOrchestrationTrackingRequest request)
        {
           
            // Reads request, request.context and request.context.environmentSettings before
            // anything else, so a request that lacks any of these fails here with a
            // NullReferenceException instead of the descriptive message below. The setting
            // returned here is the only thing the manager is built from.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            // A null result means the id matched no environment the helper could resolve; stopping
            // here means the TrackingManager below is never built from a null setting.
            if (bizTalkEnvironmentDetails == null)
            {
                // The id is concatenated onto the text, and C# treats a null string operand as
                // empty, so a null id gives a message that ends right after "with the id ". The
                // exception is the base Exception type, so callers cannot tell it apart from other
                // failures by type alone.
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }

            // A new manager is built on every call and nothing is cached, so each call works from
            // the setting looked up just above and a change to the environment data shows up on
            // the next request.
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The orchestration name list goes through exactly as received. This method does not
            // check it for null, emptiness or duplicates, so how such lists behave depends
            // entirely on TrackingManager.
            tkman.SetOrchestrationTracking(request.orchestrationNameList);
            // success is set only after the manager call has returned; if that call throws, this
            // line is never reached and the exception goes to the caller instead of a response
            // with success set to false.
            SetOrchestrationTrackingResponse response = new SetOrchestrationTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the orchestrations tracking.,
        /// </summary> 
        public static SetOrchestrationsTrackingResponse SetOrchestrationsTracking(SetOrchestrationsTrackingRequest request)
        {
            // Same lookup and null check as SetOrchestrationTracking. The two methods differ only
            // in the request field they pass to the manager.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes request.orchTrackingTypes as the only argument, in place of the orchestration
            // name list used by the single-orchestration method above.
            tkman.SetOrchestrationsTracking(request.orchTrackingTypes);
            SetOrchestrationsTrackingResponse response = new SetOrchestrationsTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the orchestration tracking for applications.,
        /// </summary> 
        public static SetOrchestrationTrackingForApplicationsResponse SetOrchestrationTrackingForApplications(SetOrchestrationTrackingForApplicationsRequest request)
        {
            // The environment lookup has to come first here as well, because the manager that
            // applies the per-application setting cannot be built without it.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Two request fields are passed in this order: the application name tracking list
            // first, then orchTrackingTypes. Neither is checked here, so an empty application list
            // reaches the manager unchanged.
            tkman.SetOrchestrationTrackingForApplications(request.applicationNameTrackingList, request.orchTrackingTypes);
            SetOrchestrationTrackingForApplicationsResponse response = new SetOrchestrationTrackingForApplicationsResponse() { success = true };
            return response;
        }
        #endregion

        #region ReceivePort
        /// <summary>
        /// Sets the receive port tracking.,
        /// </summary> 
        public static SetReceivePortTrackingResponse SetReceivePortTracking(SetReceivePortTrackingRequest request)
        {

            // Receive port tracking follows the same steps as the orchestration methods: resolve
            // the environment, reject a null result, build a manager, make one call.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }

            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The receive port names are passed as one list. The next two methods differ from this
            // one only in which request fields they pass.
            tkman.SetReceivePortTracking(request.receivePortNameList);
            SetReceivePortTrackingResponse response = new SetReceivePortTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the receive ports tracking.,
        /// </summary> 
        public static SetReceivePortsTrackingResponse SetReceivePortsTracking(SetReceivePortsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes request.trackingTypes. The field name differs from the orchestration
            // request's orchTrackingTypes, so this request type cannot be swapped for that one.
            tkman.SetReceivePortsTracking(request.trackingTypes);
            SetReceivePortsTrackingResponse response = new SetReceivePortsTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the receive port tracking for applications.,
        /// </summary> 
        public static SetReceivePortTrackingForApplicationsResponse SetReceivePortTrackingForApplications(SetReceivePortTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Has the same two-argument shape as the per-application orchestration call:
            // application list first, then trackingTypes.
            tkman.SetReceivePortTrackingForApplications(request.applicationNameTrackingList, request.trackingTypes);
            SetReceivePortTrackingForApplicationsResponse response = new SetReceivePortTrackingForApplicationsResponse() { success = true };
            return response;
        }
        #endregion

        #region SendPort
        /// <summary>
        /// Sets the send port tracking.,
        /// </summary> 
        public static SetSendPortTrackingResponse SetSendPortTracking(SetSendPortTrackingRequest request)
        {
            // Send port methods repeat the receive port pattern, including the check that turns an
            // unknown environment id into an Exception before any manager exists.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The send port name list is passed unchanged. The manager call is the only step that
            // differs from the receive port version.
            tkman.SetSendPortTracking(request.sendPortNameList);
            SetSendPortTrackingResponse response = new SetSendPortTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the send ports tracking.,
        /// </summary> 
        public static SetSendPortsTrackingResponse SetSendPortsTracking(SetSendPortsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // As with receive ports, the collective variant passes request.trackingTypes and no
            // names.
            tkman.SetSendPortsTracking(request.trackingTypes);
            SetSendPortsTrackingResponse response = new SetSendPortsTrackingResponse() { success = true };
            return response;
        }
        /// <summary>
        /// Sets the send port tracking for applications.,
        /// </summary> 
        public static SetSendPortTrackingForApplicationsResponse SetSendPortTrackingForApplications(SetSendPortTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Application list first, trackingTypes second, matching the order used by the other
            // per-application methods in this class.
            tkman.SetSendPortTrackingForApplications(request.applicationNameTrackingList, request.trackingTypes);
            SetSendPortTrackingForApplicationsResponse response = new SetSendPortTrackingForApplicationsResponse() { success = true };
            return response;
        }
        #endregion
        #region Pipeline
        /// <summary>
        /// Sets the Pipeline tracking.,
        /// </summary> 
        public static SetPipelineTrackingResponse SetPipelineTracking(SetPipelineTrackingRequest request)
        {
            // Pipeline tracking uses the same environment resolution as every other method here,
            // so an id that fails for one kind of item fails the same way for all of them.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }

            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes the pipeline name list as received.
            tkman.SetPipelineTracking(request.pipelineNameList);
            SetPipelineTrackingResponse response = new SetPipelineTrackingResponse() { success = true };
            return response;
        }
        /// <summary>
        /// Sets the Pipelines tracking.,
        /// </summary> 
        public static SetPipelinesTrackingResponse SetPipelinesTracking(SetPipelinesTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
           
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // This request type names its field pipeTrackingTypes, while the per-application
            // pipeline method below reads trackingTypes from its own request type, so the two
            // request shapes are not interchangeable.
            tkman.SetPipelinesTracking(request.pipeTrackingTypes);
            SetPipelinesTrackingResponse response = new SetPipelinesTrackingResponse() { success = true };
            return response;
        }
        /// <summary>
        /// Sets the Pipeline tracking for applications.,
        /// </summary> 
        public static SetPipelineTrackingForApplicationsResponse SetPipelineTrackingForApplications(SetPipelineTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes the application list and the request's trackingTypes, in that order.
            tkman.SetPipelineTrackingForApplications(request.applicationNameTrackingList, request.trackingTypes);
            SetPipelineTrackingForApplicationsResponse response = new SetPipelineTrackingForApplicationsResponse() { success = true };
            return response;
        }
        #endregion

        #region Application
        /// <summary>
        /// Sets the application tracking.,
        /// </summary> 
        public static SetApplicationTrackingResponse SetApplicationTracking(SetApplicationTrackingRequest request)
        {
            // The environment is still resolved and checked here, so an unknown id makes this call
            // fail the same way it does everywhere else.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            SetApplicationTrackingResponse response = new SetApplicationTrackingResponse() { success = true };
            return response;
        }
        /// <summary>
        /// Sets the applications tracking.,
        /// </summary> 
        public static SetApplicationsTrackingResponse SetApplicationsTracking(SetApplicationsTrackingRequest request)
        {
            // Same resolution and null check as the single-application method above.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            SetApplicationsTrackingResponse response = new SetApplicationsTrackingResponse() { success = true };
            return response;
        }
        #endregion

        #region Schema
        /// <summary>
        /// Sets the schema tracking.,
        /// </summary> 
        public static SetSchemaTrackingResponse SetSchemaTracking(SetSchemaTrackingRequest request)
        {
            // Schema tracking resolves the environment in the same way before the manager is
            // built.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The schema name list is passed through as received, with no filtering here.
            tkman.SetSchemaTracking(request.schemaNameList);
            SetSchemaTrackingResponse response = new SetSchemaTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the schemas tracking.,
        /// </summary> 
        public static SetSchemasTrackingResponse SetSchemasTracking(SetSchemasTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }

            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes request.schemaEnable as the only argument, with no name list, unlike the
            // single-schema method above.
            tkman.SetSchemasTracking(request.schemaEnable);
            SetSchemasTrackingResponse response = new SetSchemasTrackingResponse() { success = true };
            return response;
        }

        /// <summary>
        /// Sets the schema tracking for applications.,
        /// </summary> 
        public static SetSchemaTrackingForApplicationsResponse SetSchemaTrackingForApplications(SetSchemaTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The same schemaEnable field is paired with the application list, and the application
            // list comes first, as in the other per-application calls.
            tkman.SetSchemaTrackingForApplications(request.applicationNameTrackingList, request.schemaEnable);
            SetSchemaTrackingForApplicationsResponse response = new SetSchemaTrackingForApplicationsResponse() { success = true };
            return response;
        }

        #endregion

        #region Global
        /// <summary>
        /// Sets the global tracking.,
        /// </summary> 
        public static SetGlobalTrackingResponse SetGlobalTracking(SetGlobalTrackingRequest request)
        {
            // Global tracking still needs a specific environment id; the setting is looked up and
            // checked before anything is applied.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes only request.globalTrackingValue; no name list or application list is
            // involved.
            tkman.SetGlobalTracking(request.globalTrackingValue);
            SetGlobalTrackingResponse response = new SetGlobalTrackingResponse() { success = true };
            return response;
        }
        #endregion

        #region Rules
        /// <summary>
        /// Sets the rules tracking.,
        /// </summary> 
        public static SetRulesTrackingResponse SetRulesTracking(SetRulesTrackingRequest request)
        {
            // Rules tracking keeps the same lookup, check and manager steps as the other setters.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // Passes request.rulesTrackingList unchanged.
            tkman.SetRulesTracking(request.rulesTrackingList);
            SetRulesTrackingResponse response = new SetRulesTrackingResponse() { success = true };
            return response;
        }
        #endregion

        #region List of Tracking Response
        /// <summary>
        /// Gets the application tracking list.,
        /// </summary> 
        public static GetApplicationTrackingListResponse GetApplicationTrackingList(string environmentId)
        {
                   
            // The getters take the id as a parameter instead of reading it from a request object,
            // so a null environmentId goes straight to EnrichBizTalkEnvironmentSetting instead of
            // failing on a member access in this method.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentDetails == null)
            {
                // Built from the environmentId parameter. With a null id the message ends right
                // after "with the id ", just as in the setters.
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // The list is fetched while the response's object initializer runs, so if the manager
            // throws, no response is returned. environmentId is also passed to the manager here,
            // even though the manager was already built from the setting for that id.
            GetApplicationTrackingListResponse response = new GetApplicationTrackingListResponse()
            {
                success = true,
                applicationTrackingList = tkman.GetApplicationTrackingList(environmentId)
            };
            return response;
        }

        /// <summary>
        /// Gets the rules tracking list.,
        /// </summary> 
        public static GetRulesTrackingListResponse GetRulesTrackingList(string environmentId)
        {
            
            // Uses the same parameter-based lookup as the application list getter above.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // This is the only getter whose manager call takes no argument, so the rules returned
            // depend only on the environment setting the manager was built with.
            GetRulesTrackingListResponse response = new GetRulesTrackingListResponse()
            {
                success = true,
                rulesTrackingList = tkman.GetRulesTrackingList(),
            };
            return response;
        }

        /// <summary>
        /// Gets the schemas tracking list.,
        /// </summary> 
        public static GetSchemasTrackingListResponse GetSchemasTrackingList(string environmentId,string applicationName)
        {

            // The environment check runs before applicationName is used, so an unknown environment
            // fails even when the application name is valid.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // applicationName goes to the manager unchecked. Whatever a null or empty name
            // produces is decided by GetSchemasTrackingList, not here.
            GetSchemasTrackingListResponse response = new GetSchemasTrackingListResponse()
            {
                success = true,
                schemasTrackingList = tkman.GetSchemasTrackingList(applicationName),
            };
            return response;
        }

        /// <summary>
        /// Gets the pipeline tracking list.,
        /// </summary> 
        public static GetPipelinesTrackingListResponse GetPipelinesTrackingList(string environmentId,string applicationName)
        {

            // Same lookup and failure path as the schema getter.
            BizTalkEnvironmentSetting bizTalkEnvironmentDetails = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentDetails == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            TrackingManager tkman = new TrackingManager(bizTalkEnvironmentDetails);
            // applicationName is passed unchanged, as in the schema getter, and the result is
            // stored in the response's pieplinesTrackingList field. success is set in the same
            // initializer, so a response is returned only if the fetch completes.
            GetPipelinesTrackingListResponse response = new GetPipelinesTrackingListResponse()
            {
                success = true,
                pieplinesTrackingList = tkman.GetPipelinesTrackingList(applicationName),
            };
            return response;
        }
        #endregion
    }
}
