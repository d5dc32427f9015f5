/*
 * Builds a MessageFlow for one service instance from the tracking database: the instance's own
 * details, the messages it received and sent, and, for each message, the service instances on the
 * other side of it. The constructor looks up where the tracking database lives once, using the
 * management-database coordinates in the settings, and every query method then runs a stored
 * procedure there through DatabaseManager. GetMessageFlow works in a fixed order: it resolves the
 * activity id if the caller did not pass one, loads the instance details, loads the message
 * events, and then tries to link the instance to a receive port, a send port or an orchestration
 * through the management-database helper and ExplorerOMManager. One static row mapper turns
 * tracking rows into MessageFlowServiceInstanceInfo objects, both for the instance itself and for
 * the services tied to each message.
 */
namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
    using Zalvofen.RenreTro.BusinessService.Utility;

    /// <summary>
    /// Holds the SQL instance name and database name of the tracking database, in the form
    /// CommonQueries.GetTrackingDbDetails returns them to the constructor.
    /// </summary>
    internal class TrackingDb
    {
        public string SqlInstanceName { get; set; }

        public string DatabaseName { get; set; }
    }

    /// <summary>
    /// Pairs a SQL instance name with a database name, in the same shape as TrackingDb.
    /// </summary>
    internal class RuleEngineDb
    {
        public string SqlInstanceName { get; set; }

        public string DatabaseName { get; set; }
    }

    internal class MessageFlowQueries
    {
        /// <summary>
        /// The tracking Db SQL Instance Name.
        /// </summary>
        private readonly string trackingDbSQLInstanceName;

        /// <summary>
        /// The tracking Db Name.
        /// </summary>
        private readonly string trackingDbName;

        /// <summary>
        /// Kept because GetMessageFlow builds new ExplorerOMManager and management-database helper
        /// objects from these settings on every call.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFlowQueries"/> class.
        /// </summary>
        /// <param name="settings">The environment settings.</param>
        public MessageFlowQueries(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
            // The tracking database location is resolved once here, so every later query on this
            // object goes to the database named at construction time, even if that configuration
            // changes afterwards.
            TrackingDb trackingDb = CommonQueries.GetTrackingDbDetails(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            this.trackingDbSQLInstanceName = trackingDb.SqlInstanceName;
            this.trackingDbName = trackingDb.DatabaseName;
        }

        /// <summary>
        /// The get message flow.
        /// </summary>
        /// <param name="instanceId">
        /// The instance id.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlow"/>.
        /// </returns>
        internal MessageFlow GetMessageFlow(Guid instanceId)
        {
            // The activity id is the scalar that dtasp_GetActivityId returns for this instance.
            // The two-argument overload then does all the remaining work.
            Guid activityId = this.GetActivityId(instanceId);

            return this.GetMessageFlow(instanceId, activityId);
        }

        /// <summary>
        /// The get message flow.
        /// </summary>
        /// <param name="instanceId">
        /// The instance id.
        /// </param>
        /// <param name="activityId">
        /// The activity id.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlow"/>.
        /// </returns>
        internal MessageFlow GetMessageFlow(Guid instanceId, Guid activityId)
        {
            // Only the first row of dtasp_GetServiceInstanceInfo is used for the instance details.
            MessageFlowServiceInstanceInfo serviceInstanceInfo = this.GetServiceInstanceInfo(instanceId, activityId);

            MessageFlowReceivedMessageEvents receivedMessageEvents;
            MessageFlowTransmittedMessageEvents transmittedMessageEvents;

            // GetMessageEvents always assigns new collections to both out parameters before it
            // queries. When the instance has no tracked messages, the collections come back empty
            // rather than null.
            this.GetMessageEvents(instanceId, activityId, out receivedMessageEvents, out transmittedMessageEvents);

            // Starts as Unknown. The pipeline or orchestration branches below overwrite it only
            // when they resolve a port or an orchestration, so any case left unresolved keeps
            // Unknown.
            serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.Unknown;

            ExplorerOMManager explorerOMManager = new ExplorerOMManager(this.settings);
            // The service type is compared in lower case, so "Pipeline" and "pipeline" both match.
            // The port name comes only from the first received event, and transmitted events are
            // never looked at here.
            if (serviceInstanceInfo.serviceType.ToLower() == "pipeline" && receivedMessageEvents != null && receivedMessageEvents.Count > 0)
            {
                string portName = receivedMessageEvents[0].messageEvent.port;
                BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(this.settings);
                // The dictionary is keyed by port direction, and the filters below look for the
                // keys "receive" and "send". Each value is the application that owns a port with
                // this name. The number of entries decides which resolution path runs, and a count
                // above two matches no branch, which leaves the association Unknown.
                Dictionary<string, string> applicationNames = bizTalkMgmtDb.GetApplicationNameForPortName(portName);
                if (applicationNames != null)
                {
                    // there is no port found matching with portName
                    if (applicationNames.Count == 0)
                    {
                        // No port with this name exists any more, so the flow cannot be tied to a
                        // port and the whole call fails instead of returning a partial result.
                        throw new Exception("Messaging (Pipeline) Service instance info must be attached to a send or receive port, we cannot determine it at this stage. Possible reason port name is changed in the BizTalkMgmtDb for this tracking information");
                    }

                    // there is only one receive port or send port with same name
                    else if (applicationNames.Count == 1)
                    {
                        // With a single entry, at most one of the two filters can match. An entry
                        // whose key is neither "receive" nor "send" leaves the association
                        // Unknown.
                        IEnumerable<KeyValuePair<string, string>> receivePorts = applicationNames.Where(c => c.Key == "receive");
                        if (receivePorts.Any())
                        {
                            // The port object is fetched through ExplorerOMManager using the
                            // application name from the dictionary value together with the port
                            // name.
                            ReceivePort receivePort = explorerOMManager.GetReceivePort(receivePorts.First().Value, portName);
                            serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.ReceivePort;
                            serviceInstanceInfo.receivePort = receivePort;
                        }

                        IEnumerable<KeyValuePair<string, string>> sendPorts = applicationNames.Where(c => c.Key == "send");
                        if (sendPorts.Any())
                        {
                            SendPort sendPort = explorerOMManager.GetSendPort(sendPorts.First().Value, portName);
                            serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.SendPort;
                            serviceInstanceInfo.sendPort = sendPort;
                        }
                    }

                    // if the count if two in the ApplicationCOllection is means, there is one port with receiving and one with send instance
                    // resolve both ports and assing the same to the MessageFlow object
                    else if (applicationNames.Count == 2)
                    {
                        string applicationName = bizTalkMgmtDb.GetApplicationNameForReceivePort(portName, receivedMessageEvents[0].messageEvent.url);
                        if (!string.IsNullOrEmpty(applicationName))
                        {
                            ReceivePort receivePort = explorerOMManager.GetReceivePort(applicationName, portName);
                            serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.ReceivePort;
                            serviceInstanceInfo.receivePort = receivePort;
                        }

                        // This check runs after the receive check. When both lookups return a
                        // name, receivePort and sendPort are both filled in, but associatedTo ends
                        // as SendPort.
                        applicationName = bizTalkMgmtDb.GetApplicationNameForSendPort(portName, receivedMessageEvents[0].messageEvent.url);
                        if (!string.IsNullOrEmpty(applicationName))
                        {
                            SendPort sendPort = explorerOMManager.GetSendPort(applicationName, portName);
                            serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.SendPort;
                            serviceInstanceInfo.sendPort = sendPort;
                        }
                    }
                }
            }

            // This test is separate from the pipeline test above, but the two service types cannot
            // both match, so at most one of the two linking paths runs for a given instance.
            if (serviceInstanceInfo.serviceType.ToLower() == "orchestration")
            {
                string orchestrationName = serviceInstanceInfo.serviceName;
                BizTalkMgmtDb bizTalkMgmtDb = new BizTalkMgmtDb(this.settings);
                // Only the orchestration name is given as a search filter, and the number of
                // matches is capped at GlobalPropertiesDefault.MAX_MATCHES_COUNT.
                OrchestrationCollection orchestrations = bizTalkMgmtDb.SearchOrchestrations(
                    orchestrationName,
                    null,
                    null,
                    null,
                    GlobalPropertiesDefault.MAX_MATCHES_COUNT,
                    null);

                // If no orchestration with this name is found, the association stays Unknown and
                // the flow is still returned.
                if (orchestrations.Any())
                {
                    // Only the first match is used, and its application name is needed to load the
                    // full orchestration through ExplorerOMManager. If several applications hold
                    // orchestrations with the same name, the first one in the search order wins.
                    BizTalkOrchestration firstOrch = orchestrations.First();
                    BizTalkOrchestration orchestration =
                        explorerOMManager.GetOrchestration(
                        firstOrch.applicationName,
                                              orchestrationName);
                    serviceInstanceInfo.associatedTo = ServiceInstanceAssociation.Orchestration;
                    serviceInstanceInfo.orchestration = orchestration;
                }
            }
            return new MessageFlow
            {
                serviceInstanceInfo = serviceInstanceInfo,
                receivedMessageEvents = receivedMessageEvents,
                transmittedMessageEvents = transmittedMessageEvents
            };
        }

        /// <summary>
        /// The get message event.
        /// </summary>
        /// <param name="serviceInstanceId">
        /// The service Instance ID.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlowActivityIds"/>.
        /// </returns>
        internal MessageFlowActivityIds GetActivityIds(Guid serviceInstanceId)
        {
            // Runs the same procedure as GetActivityId, but this method collects the uidActivityId
            // of every returned row as a string instead of reading a single scalar value.
            SqlCommand sqlCommand = new SqlCommand("dtasp_GetActivityId")
            {
                CommandType = CommandType.StoredProcedure
            };

            sqlCommand.Parameters.Add("@uidInstanceId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidInstanceId"].Value = serviceInstanceId;

            // The message id is sent as SQL NULL, so the procedure is asked by instance id alone.
            sqlCommand.Parameters.AddWithValue("@uidMessageId", DBNull.Value);

            DatabaseManager db = new DatabaseManager();
            DataTable dataTable = db.ExecuteSQLQuery(this.trackingDbSQLInstanceName, this.trackingDbName, sqlCommand);
            MessageFlowActivityIds activityIds = new MessageFlowActivityIds();
            // When there are no rows, the result is an empty collection, never null.
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                activityIds.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr["uidActivityId"])));
            }

            return activityIds;
        }

        /// <summary>
        /// The get service instance info.
        /// </summary>
        /// <param name="serviceInstanceId">
        /// The service instance id.
        /// </param>
        /// <param name="activityId">
        /// The activity id.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlowServiceInstanceInfo"/>.
        /// </returns>
        private MessageFlowServiceInstanceInfo GetServiceInstanceInfo(Guid serviceInstanceId, Guid activityId)
        {
            // Returns null when the procedure yields no rows. Otherwise the first row is mapped
            // and any further rows are ignored.
            SqlCommand sqlCommand = new SqlCommand("dtasp_GetServiceInstanceInfo");
            sqlCommand.CommandType = CommandType.StoredProcedure;
            sqlCommand.Parameters.Add("@uidInstanceId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidInstanceId"].Value = serviceInstanceId;
            sqlCommand.Parameters.Add("@activityId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@activityId"].Value = activityId;

            DatabaseManager db = new DatabaseManager();
            DataTable dataTable = db.ExecuteSQLQuery(this.trackingDbSQLInstanceName, this.trackingDbName, sqlCommand);

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                return MessageFlowServiceInstanceInfo(dataTable.Rows[0]);
            }

            return null;
        }

        /// <summary>
        /// The get activity id.
        /// </summary>
        /// <param name="serviceInstanceId">
        /// The service instance id.
        /// </param>
        /// <returns>
        /// The <see cref="Guid"/>.
        /// </returns>
        private Guid GetActivityId(Guid serviceInstanceId)
        {
            // Uses the same procedure and parameters as GetActivityIds, but only the single scalar
            // that ExecuteScalar returns is used.
            SqlCommand sqlCommand = new SqlCommand("dtasp_GetActivityId")
            {
                CommandType = CommandType.StoredProcedure
            };

            sqlCommand.Parameters.Add("@uidInstanceId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidInstanceId"].Value = serviceInstanceId;

            sqlCommand.Parameters.AddWithValue("@uidMessageId", DBNull.Value);

            DatabaseManager db = new DatabaseManager();
            // The scalar is unboxed straight to Guid, so the procedure's first column must hold a
            // uniqueidentifier value.
            return (Guid)db.ExecuteScalar(this.trackingDbSQLInstanceName, this.trackingDbName, sqlCommand);
        }

        /// <summary>
        /// The get message events.
        /// </summary>
        /// <param name="serviceInstanceId">
        /// The service instance id.
        /// </param>
        /// <param name="activityId">
        /// The activity id.
        /// </param>
        /// <param name="receivedMessages">
        /// The received messages.
        /// </param>
        /// <param name="transmittedMessages">
        /// The transmitted messages.
        /// </param>
        private void GetMessageEvents(Guid serviceInstanceId, Guid activityId, out MessageFlowReceivedMessageEvents receivedMessages, out MessageFlowTransmittedMessageEvents transmittedMessages)
        {
            // The collections are created before the query runs, so callers always receive
            // instances even when the query returns no rows.
            receivedMessages = new MessageFlowReceivedMessageEvents();
            transmittedMessages = new MessageFlowTransmittedMessageEvents();
            SqlCommand sqlCommand = new SqlCommand("dtasp_GetMessageListForServiceInstance")
            {
                CommandType = CommandType.StoredProcedure
            };

            sqlCommand.Parameters.Add("@instanceId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@instanceId"].Value = serviceInstanceId;
            sqlCommand.Parameters.Add("@activityId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@activityId"].Value = activityId;

            DatabaseManager db = new DatabaseManager();
            DataTable dataTable = db.ExecuteSQLQuery(this.trackingDbSQLInstanceName, this.trackingDbName, sqlCommand);

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // A status of 0 means the message was received, and any other value counts as
                    // sent. For example, a status of 1 or 2 becomes Send. Exactly one of the two
                    // Add branches below runs for each row.
                    MessageFlowEventType messageFlowEventType = Convert.ToInt32(dr["nMessageStatusId"]) == 0 ? MessageFlowEventType.Receive : MessageFlowEventType.Send;
                    // The message id is kept as a string on the event and parsed back with new
                    // Guid further down, so this column must hold a value in GUID format.
                    string messageId = Convert.ToString(dr["MessageInstance/InstanceID"]);
                    // NULL columns become an empty string or zero. The timestamp is not checked
                    // for NULL and is converted to local time through Helper.
                    MessageFlowMessageEvent messageEvent = new MessageFlowMessageEvent
                    {
                        messageType = dr["MessageInstance/SchemaName"] == DBNull.Value ? string.Empty : Convert.ToString(dr["MessageInstance/SchemaName"]),
                        eventType = messageFlowEventType,
                        messageEventStatus = Convert.ToString(dr["strStatus"]),
                        messageId = messageId,
                        messageSize = dr["MessageInstance/Size"] == DBNull.Value ? 0 : Convert.ToInt32(dr["MessageInstance/Size"]),
                        timeStamp = Helper.ConvertToLocalTime(Convert.ToDateTime(dr["Event/Timestamp"])),
                        adapter = dr["Event/Adapter"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Event/Adapter"]),
                        url = dr["Event/URL"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Event/URL"]),
                        port = dr["Event/Port"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Event/Port"])
                    };
                    if (messageFlowEventType == MessageFlowEventType.Receive)
                    {
                        // Each message row starts its own dtasp_GetMessageInstanceServices query,
                        // so a flow with N messages costs N extra database round trips.
                        receivedMessages.Add(
                            new MessageFlowReceivedMessageEvent
                            {
                                messageEvent = messageEvent,
                                serviceInstanceInfos = this.GetMessageInstanceServices(serviceInstanceId, activityId, new Guid(messageId), MessageFlowEventType.Receive)
                            });
                    }

                    if (messageFlowEventType == MessageFlowEventType.Send)
                    {
                        transmittedMessages.Add(new MessageFlowTransmittedMessageEvent
                        {
                            messageEvent = messageEvent,
                            serviceInstanceInfos = this.GetMessageInstanceServices(serviceInstanceId, activityId, new Guid(messageId), MessageFlowEventType.Send)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// The get message instance services.
        /// </summary>
        /// <param name="serviceInstanceId">
        /// The service instance id.
        /// </param>
        /// <param name="activityId">
        /// The activity id.
        /// </param>
        /// <param name="messageInstanceId">
        /// The message instance id.
        /// </param>
        /// <param name="eventType">
        /// The event type.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlowServiceInstanceInfos"/>.
        /// </returns>
        private MessageFlowServiceInstanceInfos GetMessageInstanceServices(Guid serviceInstanceId, Guid activityId, Guid messageInstanceId, MessageFlowEventType eventType)
        {
            SqlCommand sqlCommand = new SqlCommand("dtasp_GetMessageInstanceServices")
            {
                CommandType = CommandType.StoredProcedure
            };
            sqlCommand.Parameters.Add("@uidServiceInstanceId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidServiceInstanceId"].Value = serviceInstanceId;
            sqlCommand.Parameters.Add("@uidSourceActivityId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidSourceActivityId"].Value = activityId;
            sqlCommand.Parameters.Add("@uidMessageInstanceid", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@uidMessageInstanceid"].Value = messageInstanceId;
            sqlCommand.Parameters.Add("@direction", SqlDbType.Int);
            // The direction flag is the reverse of the status mapping above: Receive is sent as 1
            // and Send as 0. For example, a row with status 0 becomes Receive here, and its
            // services are then requested with direction 1.
            sqlCommand.Parameters["@direction"].Value = eventType == MessageFlowEventType.Receive ? 1 : 0;

            DatabaseManager db = new DatabaseManager();
            DataTable dataTable = db.ExecuteSQLQuery(this.trackingDbSQLInstanceName, this.trackingDbName, sqlCommand);

            // Returns null rather than an empty collection when no services are found, so the
            // serviceInstanceInfos of an event can be null.
            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                MessageFlowServiceInstanceInfos messageFlowServices = new MessageFlowServiceInstanceInfos();

                foreach (DataRow dr in dataTable.Rows)
                {
                    // Uses the same mapper as GetServiceInstanceInfo, so every entry here also
                    // starts with associatedTo set to Unknown and is not linked to a port or an
                    // orchestration.
                    MessageFlowServiceInstanceInfo instanceInfo = MessageFlowServiceInstanceInfo(dr);
                    messageFlowServices.Add(instanceInfo);
                }

                return messageFlowServices;
            }

            return null;
        }

        /// <summary>
        /// The message flow service instance info.
        /// </summary>
        /// <param name="dr">
        /// The dr.
        /// </param>
        /// <returns>
        /// The <see cref="MessageFlowServiceInstanceInfo"/>.
        /// </returns>
        private static MessageFlowServiceInstanceInfo MessageFlowServiceInstanceInfo(DataRow dr)
        {
            // Returns null for a null row, so callers get null instead of an exception at the
            // first column read.
            if (dr == null)
            {
                return null;
            }

            // The four identifier columns are copied as strings without a DBNull check. Every
            // other column falls back to an empty string, or to zero for the duration, when it is
            // NULL.
            MessageFlowServiceInstanceInfo serviceInstanceInfo = new MessageFlowServiceInstanceInfo
            {
                activityId = Convert.ToString(dr["ServiceInstance/ActivityID"]),
                instanceId = Convert.ToString(dr["ServiceInstance/InstanceID"]),
                serviceId = Convert.ToString(dr["Service/ServiceGUID"]),
                serviceClassId = Convert.ToString(dr["Service/ServiceClassGUID"]),
                serviceName = dr["Service/Name"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Service/Name"]),
                serviceType = dr["Service/Type"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Service/Type"]),
                serviceInstanceState = dr["ServiceInstance/State"] == DBNull.Value ? string.Empty : Convert.ToString(dr["ServiceInstance/State"]),
                host = dr["ServiceInstance/Host"] == DBNull.Value ? string.Empty : Convert.ToString(dr["ServiceInstance/Host"]),
                exitCode = dr["ServiceInstance/ExitCode"] == DBNull.Value ? string.Empty : Convert.ToString(dr["ServiceInstance/ExitCode"]),
                errorInfo = dr["ServiceInstance/ErrorInfo"] == DBNull.Value ? string.Empty : Convert.ToString(dr["ServiceInstance/ErrorInfo"]),
                duration = dr["ServiceInstance/Duration"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ServiceInstance/Duration"]),
                assemblyName = dr["Service/AssemblyName"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Service/AssemblyName"]),
                assemblyVersion = dr["Service/AssemblyVersion"] == DBNull.Value ? string.Empty : Convert.ToString(dr["Service/AssemblyVersion"]),
                associatedTo = ServiceInstanceAssociation.Unknown
            };

            // The three times are stored as UTC strings. A NULL column gets Helper's base UTC
            // value, so these fields are never left empty or null.
            serviceInstanceInfo.startTime = dr["ServiceInstance/StartTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ServiceInstance/StartTime"]) : Helper.GetBaseUTCDateTimeString();
            serviceInstanceInfo.endTime = dr["ServiceInstance/EndTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ServiceInstance/EndTime"]) : Helper.GetBaseUTCDateTimeString();
            serviceInstanceInfo.deploymentTime = dr["Service/DeploymentTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["Service/DeploymentTime"]) : Helper.GetBaseUTCDateTimeString();

            if (!string.IsNullOrEmpty(serviceInstanceInfo.serviceName))
            {
                // The short name is the last dot-separated part of the name, for example
                // "Sales.Orders.Process" becomes "Process". A name without a dot is kept whole.
                string[] serviceNameSplitString = serviceInstanceInfo.serviceName.Split('.');
                serviceInstanceInfo.serviceShortName = serviceNameSplitString[serviceNameSplitString.Length - 1];
            }
            else
            {
                // An empty or NULL service name gives an empty short name rather than null.
                serviceInstanceInfo.serviceShortName = string.Empty;
            }

            return serviceInstanceInfo;
        }
    }
}
