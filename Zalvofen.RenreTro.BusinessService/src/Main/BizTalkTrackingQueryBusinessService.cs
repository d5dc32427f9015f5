/*
 * Answers tracking queries against a BizTalk environment and wraps each result in a response
 * object. Every public method starts with an authorization check for its own operation, builds a
 * new query helper from the stored environment setting, and copies what the helper returns into a
 * response marked successful. The only shared state is that read-only setting, so the methods need
 * no particular call order and keep nothing between calls. The two message lookups first ask
 * whether the message is in the tracking spool and return an unsuccessful response with a warning
 * when it is not. Reading a message part also writes an audit entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    //This class is used to get tracking information.
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkTrackingQueryBusinessService
    {
        /// <summary>
        /// The environment setting handed to the authorization check and to every query helper that
        /// the methods create.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        #region Constructor and Destructor

        /// <summary>
        /// Keeps the setting exactly as given. Each call builds its own helpers from it, so no
        /// other setup is needed before calling a method.
        /// </summary>
        public BizTalkTrackingQueryBusinessService(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the builder's whole definition collection unchanged. Once the authorization
        /// check completes, success is set to true.
        /// </summary>
        public GetTrackingQueryDefinitionListResponse sys_tracking_GetTrackingQueryDefinitionList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_tracking_GetTrackingQueryDefinitionList, true);
            TrackingQueryBuilder tqb = new TrackingQueryBuilder(setting);
            GetTrackingQueryDefinitionListResponse rn = new GetTrackingQueryDefinitionListResponse
            {
                success = true,
                trackingQueryDefinitionList = tqb.GetTrackingQueryDefinitionCollection()
            };

            return rn;
        }

        public GetPropertyListForQueryResponse sys_tracking_GetPropertyListForQuery(TrackingQueryType queryType)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_tracking_GetPropertyListForQuery, true);
            TrackingQueryBuilder tqb = new TrackingQueryBuilder(setting);
            // Sorts the properties by alias in ascending order before copying them into the list
            // type the response expects. For example, aliases "Port" and "Adapter" come back as
            // "Adapter", "Port". OrderBy is stable, so entries with the same alias keep the
            // builder's order.
            List<PropertyInfo> listPropertyInfo = tqb.GetPropertyListForQuery(queryType).OrderBy(o => o.alias).ToList();
            PropertyInfoList propList = new PropertyInfoList();
            propList.AddRange(listPropertyInfo);

            GetPropertyListForQueryResponse rn = new GetPropertyListForQueryResponse
            {
                success = true,
                propertyInfoList = propList
            };

            return rn;
        }

        public GetValueListForPropertyResponse sys_tracking_GetValueListForProperty(TrackingQueryType queryType, String propertyName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_tracking_GetValueListForProperty, true);
            TrackingQueryBuilder tqb = new TrackingQueryBuilder(setting);
            // The requested property name is sent back next to its values, so the caller can tell
            // which property the list belongs to.
            ValueList vlist = tqb.GetValueListForProperty(queryType, propertyName);

            GetValueListForPropertyResponse rn = new GetValueListForPropertyResponse
            {
                success = true,
                propertyName = propertyName,
                valueList = vlist
            };

            return rn;
        }

        public GetSchemaPromotedPropertyListResponse sys_tracking_GetSchemaPromotedPropertyList(String schemaName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.sys_tracking_GetSchemaPromotedPropertyList, true);
            TrackingQueryBuilder tqb = new TrackingQueryBuilder(setting);

            // Uses the same alias ordering as the property list for a query type, so clients get
            // both lists in one consistent order.
            List<PropertyInfo> listPropertyInfo = tqb.GetSchemaPromotedPropertyList(schemaName).OrderBy(o => o.alias).ToList();
            PropertyInfoList propList = new PropertyInfoList();
            propList.AddRange(listPropertyInfo);

            GetSchemaPromotedPropertyListResponse rn = new GetSchemaPromotedPropertyListResponse
            {
                success = true,
                propertyInfoList = propList
            };

            return rn;
        }

        /// <summary>
        /// Passes query and maxMatches straight to the data query without checking them. Success is
        /// true whenever the query call returns.
        /// </summary>
        public ExecuteTrackingServiceInstanceQueryResponse ExecuteTrackingServiceInstanceQuery(TrackingQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.ExecuteTrackingServiceInstanceQuery, true);
            TrackingDataQueries tdq = new TrackingDataQueries(setting);
            TrackingServiceInstances result = tdq.GetAllTrackedServiceInstances(query, maxMatches);

            ExecuteTrackingServiceInstanceQueryResponse rn = new ExecuteTrackingServiceInstanceQueryResponse
            {
                success = true,
                trackingServiceInstances = result
            };

            return rn;
        }

        public ExecuteTrackingMessageEventQueryResponse ExecuteTrackingMessageEventQuery(TrackingQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.ExecuteTrackingMessageEventQuery, true);
            TrackingDataQueries tdq = new TrackingDataQueries(setting);
            int totalCount;
            // The data query can return either a typed collection or an XElement, so the result is
            // held as var and inspected below.
            var result = tdq.GetAllTrackedMessageEvents(query, maxMatches, out totalCount);
            TrackingMessageEvents trackingMessageEvents = null;
            string XElementValue = string.Empty;

            // Only one of the two response fields gets filled. A typed result goes into
            // trackingMessageEvents and leaves the XML string empty. An XElement is turned into
            // text and leaves the collection null. Any other type throws, so the caller never gets
            // a successful response with neither field set.
            if (result is TrackingMessageEvents)
            {
                trackingMessageEvents = result as TrackingMessageEvents;
            }
            else if (result is XElement)
            {
                XElementValue = (result as XElement).ToString();
            }
            else
            {
                throw new Exception("Unknown object returned for tracked message events");
            }

            ExecuteTrackingMessageEventQueryResponse rn = new ExecuteTrackingMessageEventQueryResponse
            {
                success = true,
                trackingMessageEvents = trackingMessageEvents,
                trackingMessageEventsAsXElement = XElementValue
            };

            return rn;
        }

        public GetContextPropertiesResponse GetTrackedContextProperties(Guid messageId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetTrackedContextProperties, true);
            string sourceTable;
            int partitionId;
            TrackingMessagesInstancesQueries tdq = new TrackingMessagesInstancesQueries(setting);
            // Besides reporting whether the message is present, this check returns the partition
            // id and source table that the later lookups need. This is why it must run first.
            bool isPresent = tdq.IsMessagePresentInTrackingSpool(messageId, out partitionId, out sourceTable);
            if (isPresent)
            {
                MessagePartNames partsData;
                // One call returns the context properties and, through the out parameter, the
                // message's part names. Both go into the response.
                MessageContextProperties result = tdq.GetContextProperties(messageId, partitionId, out partsData);


                GetContextPropertiesResponse rn = new GetContextPropertiesResponse
                {
                    success = true,
                    partNames = partsData,
                    contextProperties = result
                };

                return rn;
            }
            else
            {
                // A message missing from the spool does not raise an exception. The response has
                // success set to false and a warning that points to tracking settings and the SQL
                // agent.
                GetContextPropertiesResponse rn = new GetContextPropertiesResponse
                {
                    success = false,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings("Message not present in tracking database. Make sure tracking is enabled and SQL agent is running")
                };

                return rn;
            }
        }


        public GetMessagePartResponse GetTrackedMessagePart(MessageViewAuditData auditData, Guid messageId, String partName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetTrackedMessagePart, true);
            GovernanceHelper helper = new GovernanceHelper(setting);
            TrackingMessagesInstancesQueries tdq = new TrackingMessagesInstancesQueries(setting);
            int partitionId;
            string sourceTable;
            bool isPresent = tdq.IsMessagePresentInTrackingSpool(messageId, out partitionId, out sourceTable);
            if (isPresent)
            {
                // The source table from the presence check is parsed as a Guid here. Guid's string
                // constructor throws if the text is not in a GUID format.
                MessagePart result = tdq.GetMessagePart(messageId, new Guid(sourceTable), partitionId);
                // The audit entry is written only after the part has been read, and only when the
                // message is present. It describes the service instance from auditData, not the
                // message id, and records a View operation from the Tracking source.
                helper.AuditServiceInstanceOperation(auditData.ServiceName, auditData.ServiceClass, auditData.StatusDisplayText, auditData.ServiceInstanceId, ServiceInstanceOperation.View, string.Empty, string.Empty, Constants.Tracking);

                GetMessagePartResponse rn = new GetMessagePartResponse
                {
                    success = true,
                    part = result
                };

                return rn;
            }
            else
            {
                // The missing-message case works as in GetTrackedContextProperties: success is
                // false, a warning is attached, no part is returned, and no audit entry is
                // written.
                GetMessagePartResponse rn = new GetMessagePartResponse
                {
                    success = false,
                    warnings = ErrorsWarningsHelper.CreateBaseWarnings("Message not present in tracking database. Make sure tracking is enabled and SQL agent is running")
                };

                return rn;
            }
        }

        public GetMessageFlowResponse GetMessageFlow(Guid instanceId, Guid activityId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting,BizTalkQueryServiceOperation.GetMessageFlow,true);
            MessageFlowQueries mfQueries = new MessageFlowQueries(setting);

            // If activityId equals Guid.Empty, the overload that takes only the instance id is
            // used. Any other activityId is passed along with the instance id.
            MessageFlow result = activityId == new Guid("00000000-0000-0000-0000-000000000000")
                ? mfQueries.GetMessageFlow(instanceId)
                : mfQueries.GetMessageFlow(instanceId, activityId);
            
            GetMessageFlowResponse rn = new GetMessageFlowResponse
            {
                success = true,
                messageFlow = result
            };

            return rn;
        }

        public GetServiceInstanceActivityIdsResponse GetServiceInstanceActivityIds(Guid instanceId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkQueryServiceOperation.GetServiceInstanceActivityIds, true);
            MessageFlowQueries mfQueries = new MessageFlowQueries(setting);
            // The activity ids for one service instance are returned together with that instance
            // id as a string, so a client can match the pair. A client can then pass one of these
            // ids to GetMessageFlow.
            MessageFlowActivityIds result = mfQueries.GetActivityIds(instanceId);

            GetServiceInstanceActivityIdsResponse rn = new GetServiceInstanceActivityIdsResponse
            {
                success = true,
                serviceInstanceId = instanceId.ToString(),
                activityIds = result
            };

            return rn;
        }

        #endregion
    }
}
