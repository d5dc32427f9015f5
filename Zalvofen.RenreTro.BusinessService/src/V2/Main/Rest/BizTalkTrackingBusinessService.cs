/*
 * Exposes static REST-facing operations that read or change BizTalk tracking settings for one
 * environment at a time. Each operation first resolves an environment id through
 * RestHelper.EnrichBizTalkEnvironmentSetting, taken from request.context.environmentSettings.id
 * for setters or from the environmentId argument for getters. A null result becomes an Exception
 * naming the id, and otherwise a fresh TrackingManager is built from the resolved setting. Most
 * setters pass one request field plus that same setting to the matching TrackingManager method and
 * report success, while getters place the manager's result in the response. The class keeps no
 * state between calls, so the operations need no particular call order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Tracking;
using System;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// Has no fields and only static methods; each call creates its own BizTalkEnvironmentSetting
    /// and TrackingManager, so nothing is shared between calls inside this class.
    /// </summary>
    public class BizTalkTrackingBusinessService
    {
        /// <summary>
        /// Applies orchestration tracking to the orchestrations named in
        /// request.orchestrationNameList. The sibling SetOrchestrationsTracking takes tracking
        /// types instead, and SetOrchestrationTrackingForApplications scopes by application.
        /// </summary>
        public static SetOrchestrationTrackingResponse SetOrchestrationTracking(SetOrchestrationTrackingRequest request)
        {
            // request, request.context and request.context.environmentSettings must all be
            // non-null, or this member access throws NullReferenceException before any lookup
            // happens. The same precondition holds for every setter below.
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            // A null setting means the id did not resolve, and the id is appended to the message.
            // For example, id "prod" gives "Environment Detail cannot be retrieved with the id
            // prod", and no tracking change is attempted.
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            // The manager is built only after the null check, so this method never hands it a null
            // setting.
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // The same setting instance goes to both the constructor and this call. Any return
            // value from the manager is not read.
            trackingManager.SetOrchestrationTracking(request.orchestrationNameList, bizTalkEnvironmentSetting);
            // success is set to true unconditionally once the manager call returns. A failure
            // inside the manager reaches the caller only as a propagated exception, never as
            // success = false.
            return new SetOrchestrationTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Unlike SetOrchestrationTracking, this forwards request.orchTrackingTypes rather than a
        /// list of names. It has the same lookup, null check and always-true success.
        /// </summary>
        public static SetOrchestrationsTrackingResponse SetOrchestrationsTracking(SetOrchestrationsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetOrchestrationsTracking(request.orchTrackingTypes,bizTalkEnvironmentSetting);
            return new SetOrchestrationsTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards two request fields in order: the application list first, then the orchestration
        /// tracking types.
        /// </summary>
        public static SetOrchestrationTrackingForApplicationsResponse SetOrchestrationTrackingForApplications(SetOrchestrationTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // Argument order matters here: applicationNameTrackingList, then orchTrackingTypes,
            // then the setting.
            trackingManager.SetOrchestrationTrackingForApplications(request.applicationNameTrackingList,request.orchTrackingTypes, bizTalkEnvironmentSetting);
            return new SetOrchestrationTrackingForApplicationsResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Applies tracking to the receive ports named in request.receivePortNameList, using the
        /// same resolve, check, build and call sequence as the orchestration setters.
        /// </summary>
        public static SetReceivePortTrackingResponse SetReceivePortTracking(SetReceivePortTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetReceivePortTracking(request.receivePortNameList, bizTalkEnvironmentSetting);
            return new SetReceivePortTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards request.trackingTypes, which is not the orch-prefixed field the orchestration
        /// variant uses. Each request type carries its own field names.
        /// </summary>
        public static SetReceivePortsTrackingResponse SetReceivePortsTracking(SetReceivePortsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // The trackingTypes value from the request is passed on unchanged.
            trackingManager.SetReceivePortsTracking(request.trackingTypes, bizTalkEnvironmentSetting);
            return new SetReceivePortsTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Combines an application list with request.trackingTypes for receive ports.
        /// </summary>
        public static SetReceivePortTrackingForApplicationsResponse SetReceivePortTrackingForApplications(SetReceivePortTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // Argument order is application list, then tracking types, then the setting.
            trackingManager.SetReceivePortTrackingForApplications(request.applicationNameTrackingList ,request.trackingTypes, bizTalkEnvironmentSetting);
            return new SetReceivePortTrackingForApplicationsResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Applies tracking to the send ports named in request.sendPortNameList. It throws the same
        /// exception text as the other setters when the id does not resolve.
        /// </summary>
        public static SetSendPortTrackingResponse SetSendPortTracking(SetSendPortTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSendPortTracking(request.sendPortNameList, bizTalkEnvironmentSetting);
            return new SetSendPortTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Send-port counterpart of SetReceivePortsTracking; request.trackingTypes is forwarded
        /// unchanged.
        /// </summary>
        public static SetSendPortsTrackingResponse SetSendPortsTracking(SetSendPortsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSendPortsTracking(request.trackingTypes, bizTalkEnvironmentSetting);
            return new SetSendPortsTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Send-port counterpart of SetReceivePortTrackingForApplications, with the same argument
        /// order.
        /// </summary>
        public static SetSendPortTrackingForApplicationsResponse SetSendPortTrackingForApplications(SetSendPortTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSendPortTrackingForApplications(request.applicationNameTrackingList, request.trackingTypes, bizTalkEnvironmentSetting);
            return new SetSendPortTrackingForApplicationsResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Applies tracking to the pipelines named in request.pipelineNameList.
        /// </summary>
        public static SetPipelineTrackingResponse SetPipelineTracking(SetPipelineTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetPipelineTracking(request.pipelineNameList, bizTalkEnvironmentSetting);
            return new SetPipelineTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards request.pipeTrackingTypes, a field name specific to this request type.
        /// </summary>
        public static SetPipelinesTrackingResponse SetPipelinesTracking(SetPipelinesTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // The setting passed here is the one already resolved and null-checked above.
            trackingManager.SetPipelinesTracking(request.pipeTrackingTypes,bizTalkEnvironmentSetting);
            return new SetPipelinesTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Unlike SetPipelinesTracking, this reads request.trackingTypes, not pipeTrackingTypes,
        /// together with the application list.
        /// </summary>
        public static SetPipelineTrackingForApplicationsResponse SetPipelineTrackingForApplications(SetPipelineTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetPipelineTrackingForApplications(request.applicationNameTrackingList, request.trackingTypes, bizTalkEnvironmentSetting);
            return new SetPipelineTrackingForApplicationsResponse()
            {
                success = true
            };
        }

        public static SetApplicationTrackingResponse SetApplicationTracking(SetApplicationTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            return new SetApplicationTrackingResponse()
            {
                success = true
            };
        }

        public static SetApplicationsTrackingResponse SetApplicationsTracking(SetApplicationsTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            return new SetApplicationsTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Applies schema tracking to the schemas named in request.schemaNameList.
        /// </summary>
        public static SetSchemaTrackingResponse SetSchemaTracking(SetSchemaTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSchemaTracking(request.schemaNameList, bizTalkEnvironmentSetting);
            return new SetSchemaTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards request.schemaEnable instead of a tracking-types list. The value is passed as
        /// is, so any interpretation of it happens inside TrackingManager.
        /// </summary>
        public static SetSchemasTrackingResponse SetSchemasTracking(SetSchemasTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSchemasTracking(request.schemaEnable, bizTalkEnvironmentSetting);
            return new SetSchemasTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Passes the application list together with request.schemaEnable, in that order.
        /// </summary>
        public static SetSchemaTrackingForApplicationsResponse SetSchemaTrackingForApplications(SetSchemaTrackingForApplicationsRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetSchemaTrackingForApplications(request.applicationNameTrackingList, request.schemaEnable, bizTalkEnvironmentSetting);
            return new SetSchemaTrackingForApplicationsResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards request.globalTrackingValue unchanged. The environment is still resolved and
        /// checked first, so an unknown id stops the call before any global setting is touched.
        /// </summary>
        public static SetGlobalTrackingResponse SetGlobalTracking(SetGlobalTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetGlobalTracking( request.globalTrackingValue, bizTalkEnvironmentSetting);
            return new SetGlobalTrackingResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Forwards request.rulesTrackingList with the resolved setting and reports success once
        /// the call returns.
        /// </summary>
        public static SetRulesTrackingResponse SetRulesTracking(SetRulesTrackingRequest request)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.context.environmentSettings.id);
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            trackingManager.SetRulesTracking(request.rulesTrackingList,bizTalkEnvironmentSetting);
            return new SetRulesTrackingResponse()
            {
                success = true
            };
        }


        /// <summary>
        /// Read operation. It takes the environment id directly instead of from a request context,
        /// so only a null result from the lookup is checked here.
        /// </summary>
        public static GetApplicationTrackingListResponse GetApplicationTrackingList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The message uses environmentId as given. For example, "test" gives "Environment
            // Detail cannot be retrieved with the id test".
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            // This getter keeps the manager in a local, and the query runs inside the response
            // initializer below.
            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
          

            // GetApplicationTrackingList runs while the response is being initialized. If it
            // throws, no response is created, so success is only ever returned as true.
            return new GetApplicationTrackingListResponse()
            {
                success = true,
                applicationTrackingList= trackingManager.GetApplicationTrackingList(environmentId)
            };
        }
        /// <summary>
        /// Same resolve and check as the other getters. The manager query here takes no argument,
        /// so the environment reaches it only through the constructor.
        /// </summary>
        public static GetRulesTrackingListResponse GetRulesTrackingList(string environmentId)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // rulesTrackingList holds whatever GetRulesTrackingList returns, without filtering or
            // copying here.
            return new GetRulesTrackingListResponse()
            {
                success = true,
                rulesTrackingList = trackingManager.GetRulesTrackingList()
            };
        }

        /// <summary>
        /// Takes both an environment id and an application name. Only the id is validated here;
        /// applicationName is forwarded unchanged, so null or empty handling is left to the
        /// manager.
        /// </summary>
        public static GetSchemasTrackingListResponse GetSchemasTrackingList(string environmentId,string applicationName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // schemasTrackingList is filled from the manager query scoped by applicationName.
            return new GetSchemasTrackingListResponse()
            {
                success = true,
                schemasTrackingList = trackingManager.GetSchemasTrackingList(applicationName)
            };
        }

        /// <summary>
        /// Pipeline counterpart of GetSchemasTrackingList. The environment id drives the lookup and
        /// applicationName is passed unchanged to the manager.
        /// </summary>
        public static GetPipelinesTrackingListResponse GetPipelinesTrackingList(string environmentId,string applicationName)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);

            TrackingManager trackingManager = new TrackingManager(bizTalkEnvironmentSetting);
            // The result is stored in the response property pieplinesTrackingList, which callers
            // read by that exact name.
            return new GetPipelinesTrackingListResponse()
            {
                success = true,
                pieplinesTrackingList = trackingManager.GetPipelinesTrackingList(applicationName)
            };
        }
    }
}
