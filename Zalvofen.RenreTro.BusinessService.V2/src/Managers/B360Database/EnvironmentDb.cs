/*
 * Reads and writes the analytics and admin tables of the database named by the
 * RenreTroConnectionString entry. For artifact checks it also queries an environment's management
 * database. Most methods build a parameterized SqlCommand, either hand it to DatabaseManager or
 * open their own SqlConnection, then map each DataTable or reader row onto an entity list. Calls
 * share no state beyond the static connection string and the ServiceType constant. Some methods
 * chain: flow nodes are classified row by row through GetArtifactInfo, the failure-rate widgets
 * pull one series per ranked row through GetDtaMetricData, and monitored counters are replaced by
 * a delete followed by inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Xml;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Analytics;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    /// <summary>
    /// The instance methods read only the static connection string and keep no fields of their own,
    /// so any instance gives the same results, including a new one made for a single call. The
    /// connection string is read from configuration the first time the type is used. If that entry
    /// is absent, the first use fails with a type initialization error rather than each call
    /// failing on its own.
    /// </summary>
    public class EnvironmentDb
    {
        #region private members

        /// <summary>
        /// Used to store Bizalk 360 database connection string
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// To store service type for database artifact purpose.
        /// </summary>
        private const string ServiceType = "PerfDataActivity";

        #endregion

        /// <summary>
        /// Switches an environment off by setting IsActive to 0, which leaves its row and any
        /// related data where they are. The value returned is the int that
        /// DatabaseManager.ExecuteNonQuery passes back for the update.
        /// </summary>
        internal static int DisableEnvironment(string envId)
        {
            // The table name comes from SqlTableNames and is formatted into the statement text.
            // The id is the only value sent as a parameter.
            string query = string.Format("UPDATE {0} SET [IsActive] = 0 WHERE [EnvironmentId] = @envId",
                SqlTableNames.selvetro_admin_BizTalkEnvironment);
            SqlCommand cmd = new SqlCommand(query);
            // new Guid throws a FormatException on a malformed id, before any database call.
            cmd.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new System.Guid(envId);
            DatabaseManager database = new DatabaseManager();
            // DatabaseManager receives a command with no connection attached, together with the
            // connection string it should run against.
            return database.ExecuteNonQuery(RenreTroConnectionString, cmd);
        }

        /// <summary>
        /// Returns the links of one flow in one environment. Each flows row pairs a source service
        /// (the from columns) with a target (the to columns). The flow can be given by uid or by
        /// name, and an unknown flow or environment gives an empty list, never null.
        /// </summary>
        internal FlowLinkList GetFlowLinks(string environmentId, string flowId)
        {
            // DISTINCT collapses the repeated flow rows that the join to artifacts produces, one
            // for each artifact in the flow.
            var searchquery = @" SELECT Distinct flows.* FROM [selvetro_analytics_artifacts_in_flows] FlowArtifact
                             INNER JOIN [selvetro_analytics_flows] flows ON  FlowArtifact.EnvironmentId = flows.EnvironmentId and FlowArtifact.flowUid = flows.flowUid 
                             INNER JOIN [selvetro_analytics_flows_list] flowsList ON   flows.flowUid = flowsList.flowUid and flowsList.EnvironmentId = flows.EnvironmentId
                             WHERE flowsList.EnvironmentId = @environmentId ";
            // Only whether the parse succeeds is used. The parsed Guid is discarded, and the
            // original string is what gets bound to @flowId.
            Guid parsedValue;
            // A value that parses as a Guid is matched on flowUid and anything else on the flow
            // name. The same @flowId parameter serves both cases.
            if (Guid.TryParse(flowId, out parsedValue))
            {
                searchquery += " and flowsList.flowUid=@flowId ";
            }
            else
            {
                // Several flows in one environment can share a name. A name lookup then matches
                // them all and merges their links into one list.
                searchquery += " and  flowsList.name=@flowId ";
            }

            FlowLinkList _links = new FlowLinkList();

            // The connection, command and reader each sit in a using block, so the connection is
            // closed even when reading a row throws partway through the loop.
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand(searchquery, BizTalkAgentConnection))
                {
                    // AddWithValue types both parameters from their .NET strings, so they are sent
                    // as nvarchar. A null flowId takes the name branch above, and a parameter
                    // whose value is null counts as not supplied, so execution fails.
                    command.Parameters.AddWithValue("@flowId", flowId);
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Convert.ToString turns a DBNull column into an empty string, so
                                // a NULL app, service or port name comes out as "". The id,
                                // flowUid and fromUidServiceId fields rely on that conversion
                                // alone.
                                AnalyticsData data = new AnalyticsData
                                {
                                    id = Convert.ToString(reader["Id"]),
                                    flowUid = Convert.ToString(reader["flowUid"]),
                                    fromUidServiceId = Convert.ToString(reader["fromUidServiceId"]),
                                    fromAppName = reader["fromAppName"] != null ? Convert.ToString(reader["fromAppName"]) : "",
                                    fromServiceType = reader["fromServiceType"] != null ? Convert.ToString(reader["fromServiceType"]) : "",
                                    fromServiceName = reader["fromServiceName"] != null ? Convert.ToString(reader["fromServiceName"]) : "",
                                    fromPortName = reader["fromPortName"] != null ? Convert.ToString(reader["fromPortName"]) : "",
                                    toUidServiceId = reader["toUidServiceId"] != null ? Convert.ToString(reader["toUidServiceId"]) : "",
                                    toAppName = reader["toAppName"] != null ? Convert.ToString(reader["toAppName"]) : "",
                                    toServiceType = reader["toServiceType"] != null ? Convert.ToString(reader["toServiceType"]) : "",
                                    toServiceName = reader["toServiceName"] != null ? Convert.ToString(reader["toServiceName"]) : "",
                                    toPortName = reader["toPortName"] != null ? Convert.ToString(reader["toPortName"]) : "",
                                };
                                _links.Add(data);
                            }
                        }
                    }
                }
            }
            return _links;
        }

        /// <summary>
        /// Lists every flow defined for an environment with uid, name, description and hidden flag.
        /// Every other AnalyticsData field is left at its default. It reads the flows_list table,
        /// while SetFlowList and ManageFlow below write the flows_info table.
        /// </summary>
        internal FlowList GetFlowList(string environmentId)
        {
            FlowList _flows = new FlowList();
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                // The sort is done by the server, so the order of names follows the collation of
                // the name column.
                using (var command = new SqlCommand(@"SELECT [EnvironmentId], [flowUid], [name], [description],[IsHidden] FROM [selvetro_analytics_flows_list] WHERE [EnvironmentId] = @environmentId order by name", BizTalkAgentConnection))
                {
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Convert.ToBoolean rejects DBNull, so every row needs a value in
                                // IsHidden. description goes through Convert.ToString, which
                                // accepts a NULL and yields "".
                                AnalyticsData data = new AnalyticsData
                                {
                                    flowUid = Convert.ToString(reader["flowUid"]),
                                    name = Convert.ToString(reader["name"]),
                                    description = Convert.ToString(reader["description"]),
                                    isHidden = Convert.ToBoolean(reader["IsHidden"])
                                };
                                _flows.Add(data);
                            }
                        }
                    }
                }
            }
            return _flows;
        }



        /// <summary>
        /// Among the methods shown, only SetFlowList writes a name into flows_info. A row created
        /// by ManageFlow has no name, so that flow cannot be found here.
        /// </summary>
        internal string GetFlowUid(string name)
        {
            string flowUid = string.Empty;
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand())
                {
                    command.Connection = BizTalkAgentConnection;
                    command.CommandType = CommandType.Text;
                    // The lookup is by name only, across all environments. When several rows
                    // match, the last one read wins, and no match returns an empty string.
                    command.CommandText = @"SELECT [flowUid] FROM [selvetro_analytics_flows_info] WHERE [Name] = @name";
                    command.Parameters.AddWithValue("@name", name);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                flowUid = Convert.ToString(reader["flowUid"]);
                            }
                        }
                    }
                }
            }
            return flowUid;
        }

        /// <summary>
        /// Stores a flow's display name and description for an environment, keyed by environmentId
        /// and flowUid. Only one branch of the IF/ELSE runs, so the returned count is 1 when that
        /// insert or update touched a row, and 0 when the update found none.
        /// </summary>
        internal int SetFlowList(string environmentId, string flowUid, string name, string description)
        {
            int result = 0;
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand())
                {
                    command.Connection = BizTalkAgentConnection;
                    command.CommandType = CommandType.Text;
                    // This is an upsert keyed on environment and flowUid. It is not atomic, so two
                    // concurrent first-time calls can both take the INSERT branch.
                    command.CommandText = @"IF NOT EXISTS(SELECT 1 from [selvetro_analytics_flows_info] WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid)
                         INSERT into [selvetro_analytics_flows_info] ([EnvironmentId],[flowUid],[name],[description]) VALUES (@environmentId, @flowUid, @name, @description)
                         else
                         UPDATE [selvetro_analytics_flows_info] SET [name]=@name,[description]=@description WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid";
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    command.Parameters.AddWithValue("@flowUid", flowUid);
                    // An empty name or description is stored as NULL, not as an empty string.
                    if (string.IsNullOrEmpty(name))
                        command.Parameters.AddWithValue("@name", DBNull.Value);
                    else
                        command.Parameters.AddWithValue("@name", name);
                    // This follows the same null-for-empty rule as the name. IsNullOrEmpty does
                    // not trim, so a description of spaces only is stored as given.
                    if (string.IsNullOrEmpty(description))
                        command.Parameters.AddWithValue("@description", DBNull.Value);
                    else
                        command.Parameters.AddWithValue("@description", description);
                    result = command.ExecuteNonQuery();
                }
                // The explicit Close is followed by the using block's dispose, which would close
                // the connection anyway. The order has no effect on the result.
                BizTalkAgentConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Writes isHidden into the IsHidden column of flows_info for one environment and flow. It
        /// creates the row first when the pair is new. The returned count is 1 when the row was
        /// inserted or updated.
        /// </summary>
        internal int ManageFlow(string environmentId, string flowUid, bool isHidden)
        {
            int result = 0;
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand())
                {
                    command.Connection = BizTalkAgentConnection;
                    command.CommandType = CommandType.Text;
                    // This upsert only touches IsHidden, so a first-time insert leaves name and
                    // description unset.
                    command.CommandText = @"IF NOT EXISTS(SELECT 1 from [selvetro_analytics_flows_info] WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid)
                         INSERT into [selvetro_analytics_flows_info] ([EnvironmentId],[flowUid],[IsHidden]) VALUES (@environmentId, @flowUid, @isHidden)
                         else
                         UPDATE [selvetro_analytics_flows_info] SET [IsHidden] = @isHidden WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid";
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    command.Parameters.AddWithValue("@flowUid", flowUid);
                    // AddWithValue types a bool as bit, so true is stored as 1 and false as 0.
                    command.Parameters.AddWithValue("@isHidden", isHidden);
                    result = command.ExecuteNonQuery();
                }
                BizTalkAgentConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Removes a flow's rows from the flows table and its row from flows_info for one
        /// environment. The artifacts_in_flows and flows_list tables read by GetFlowLinks and
        /// GetFlowNodes are not part of this batch.
        /// </summary>
        internal int DeleteFlow(string environmentId, string flowUid)
        {
            int result = 0;
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand())
                {
                    command.Connection = BizTalkAgentConnection;
                    command.CommandType = CommandType.Text;
                    // Both deletes run in one batch without a transaction. The returned count is
                    // the number of rows affected by the statements in the batch.
                    command.CommandText = @"DELETE FROM selvetro_analytics_flows WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid; DELETE FROM  [selvetro_analytics_flows_info]  WHERE [EnvironmentId] = @environmentId AND [flowUid] = @flowUid";
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    command.Parameters.AddWithValue("@flowUid", flowUid);
                    // Example: a flow with three link rows and one info row returns 4. A flow
                    // found in neither table returns 0 and raises no error.
                    result = command.ExecuteNonQuery();
                }
                BizTalkAgentConnection.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds the node list of one flow, which can be addressed by uid or by name. Each node is
        /// classified into associatedTo and applicationStatus and, where found, given its parsed
        /// port or orchestration. The status codes 0, 1 and 2 are the ones GetArtifactInfo
        /// computes.
        /// </summary>
        internal FlowNodeList GetFlowNodes(string environmentId, string flowId)
        {
            // Only artifacts_in_flows and flows_list are joined, so a flow with artifacts but no
            // link rows still yields nodes. There is no DISTINCT, so an artifact listed twice in a
            // flow gives two nodes, and each node's id is its ServiceId.
            var searchquery = @"SELECT FlowArtifact.AppName,FlowArtifact.ServiceType,FlowArtifact.ServiceId,FlowArtifact.ServiceName, FlowArtifact.PortName,FlowArtifact.flowUid FROM [selvetro_analytics_artifacts_in_flows] FlowArtifact
                                         INNER JOIN [selvetro_analytics_flows_list] flowsList ON  FlowArtifact.EnvironmentId = flowsList.EnvironmentId and FlowArtifact.flowUid = flowsList.flowUid 
                                         WHERE flowsList.EnvironmentId = @environmentId  ";
            Guid parsedValue;
            // The id-or-name choice is the same as in GetFlowLinks, so a flow can be addressed
            // either way.
            if (Guid.TryParse(flowId, out parsedValue))
            {
                searchquery += " and flowsList.flowUid=@flowId ";
            }
            else
            {
                searchquery += " and  flowsList.name=@flowId ";
            }

            FlowNodeList _nodes = new FlowNodeList();

            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand(searchquery, BizTalkAgentConnection))
                {
                    command.Parameters.AddWithValue("@flowId", flowId);
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // applicationStatus starts at 0, so any node whose branch below
                                // does not assign it, such as an Unknown one, reports 0.
                                FlowNodesData data = new FlowNodesData
                                {
                                    id = Convert.ToString(reader["ServiceId"]),
                                    flowUid = Convert.ToString(reader["flowUid"]),
                                    appName = reader["AppName"] != null ? Convert.ToString(reader["AppName"]) : "",
                                    serviceType = reader["ServiceType"] != null ? Convert.ToString(reader["ServiceType"]) : "",
                                    serviceName = reader["ServiceName"] != null ? Convert.ToString(reader["ServiceName"]) : "",
                                    portName = reader["PortName"] != null ? Convert.ToString(reader["PortName"]) : "",
                                    applicationStatus = 0
                                };
                                // Settings and the artifact lookup are fetched once per row, so a
                                // flow with many nodes makes that many trips to both databases.
                                var settings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
                                var searchBusinessService = new SearchArtifactBusinessService(settings);
                                // Only Pipeline and Orchestration nodes are resolved against
                                // deployed artifacts. Every other service type is marked as not
                                // associated.
                                if (data.serviceType == "Pipeline")
                                {
                                    // Pipeline nodes are looked up by portName inside
                                    // GetArtifactInfo. A null portName is sent there as an empty
                                    // string.
                                    ArtifactInfo artifactInfo = GetArtifactInfo(data, settings);
                                    // The artifact type decides whether a pipeline node is shown
                                    // as a receive port or a send port. An unmatched name falls to
                                    // the default case with status 0.
                                    switch (artifactInfo.artifactType)
                                    {
                                        // For a receive port, the status and the parsed
                                        // ReceivePort from GetArtifactInfo are copied onto the
                                        // node. For a two-way port that includes its receive
                                        // locations.
                                        case "Receive Port":
                                            data.applicationStatus = artifactInfo.applicationStatus;
                                            data.associatedTo = (int)ServiceInstanceAssociation.ReceivePort;
                                            data.receivePorts = artifactInfo.receivePort;
                                            break;
                                        // For a send port, the node takes the computed status and
                                        // the parsed SendPort, including its pipelines when the
                                        // port is two-way.
                                        case "Send Port":
                                            data.applicationStatus = artifactInfo.applicationStatus;
                                            data.associatedTo = (int)ServiceInstanceAssociation.SendPort;
                                            data.sendPorts = artifactInfo.sendPort;
                                            break;
                                        // This case is reached when no artifact row was found. It
                                        // is also reached when the port name resolves to an
                                        // Orchestration artifact, because only the two port types
                                        // are handled here. In both cases the node keeps status 0.
                                        default:
                                            data.associatedTo = (int)ServiceInstanceAssociation.Unknown;
                                            break;
                                    }

                                }
                                else if (data.serviceType == "Orchestration")
                                {
                                    GetOrchestrationResponse gor = new GetOrchestrationResponse();
                                    // Orchestration nodes are matched by serviceName. The
                                    // management-database check for them compares nvcFullName, so
                                    // serviceName must equal the stored full name for the status
                                    // to be 0 or 2 rather than 1.
                                    var artifactInfo = GetArtifactInfo(data, settings);
                                    // artifactName is set only when a lookup row was found, so a
                                    // null name means the orchestration is not known to the
                                    // analytics store.
                                    if (artifactInfo.artifactName != null)
                                    {
                                        // Only the name is filled on this object. The node's
                                        // status comes from artifactInfo, not from here.
                                        gor.orchestration = new BizTalkOrchestration()
                                        {
                                            name = data.serviceName
                                        };
                                        data.applicationStatus = artifactInfo.applicationStatus;
                                        data.associatedTo = (int)ServiceInstanceAssociation.Orchestration;
                                        data.orchestrations = gor.orchestration;
                                    }
                                    else
                                    {

                                        data.associatedTo = (int)ServiceInstanceAssociation.Unknown;
                                    }
                                }
                                else
                                {
                                    data.associatedTo = (int)ServiceInstanceAssociation.Unknown;
                                }
                                // Each node is added after it is classified, so the list follows
                                // the query's row order, and the query has no ORDER BY.
                                _nodes.Add(data);
                            }
                        }
                    }
                }
            }
            return _nodes;
        }

        /// <summary>
        /// Resolves a flow node to its latest stored artifact and works out its applicationStatus.
        /// It looks the name up in artifacts_lastversion, parses the binding XML for port details,
        /// then checks the artifact's presence in the environment's management database and the
        /// user's access policy. Callers tell found from not found by testing artifactType or
        /// artifactName for null.
        /// </summary>
        internal ArtifactInfo GetArtifactInfo(FlowNodesData flowNodeObject,BizTalkEnvironmentSetting settings)
        {
            DatabaseManager _dbManager = new DatabaseManager();

            // Because artifactType is limited to the three handled types, a name that exists only
            // as another artifact type returns no row, the same as an unknown name.
            string query = @"SELECT [artifactName], [artifactType], [bindingInformation] FROM [dbo].[selvetro_analytics_artifacts_lastversion]
                                      where artifactName = @artifactName AND artifactType in ('Orchestration', 'Send Port', 'Receive Port')";

            // Pipeline nodes are matched by their port name and all other nodes by their service
            // name. This name drives both the artifact lookup and the management database query.
            string nodeObjectName = flowNodeObject.serviceType == "Pipeline" ? flowNodeObject.portName : flowNodeObject.serviceName;

            // The access policy is loaded before any query runs, so it is fetched even when no
            // artifact matches.
            uapApplicationList UAPApplist = IdentityHelper.GetUserAccessPolicy(settings).applicationList;

            SqlCommand queryCommand = new SqlCommand(query);
            // A null name is bound as an empty string so the parameter always carries a value.
            queryCommand.Parameters.AddWithValue("@artifactName", (object)nodeObjectName ?? string.Empty);
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, queryCommand);
            var artifactObject = new ArtifactInfo();
            string bindingInformation = string.Empty;
            // isTwoWay stays false unless a port's IsTwoWay attribute reads "true". Orchestrations
            // never set it.
            bool isTwoWay = false;
            // Only the first matching row is used. If a name exists as more than one artifact
            // type, the row order decides which one applies.
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                artifactObject.artifactType = Convert.ToString(dt.Rows[0]["artifactType"]);
                artifactObject.artifactName = Convert.ToString(dt.Rows[0]["artifactName"]);
                bindingInformation = Convert.ToString(dt.Rows[0]["bindingInformation"]);
            }
            // artifactType stays null when no row matched. In that case an empty ArtifactInfo is
            // returned, with no binding parsing and no status.
            if (artifactObject.artifactType != null)
            {
                // The XML declaration is stripped before LoadXml. The stored text must still be
                // well-formed XML, or LoadXml throws.
                bindingInformation = bindingInformation.Replace(@"<?xml version=""1.0""?>", "");
                XmlDocument binding = new XmlDocument();
                binding.LoadXml(bindingInformation);
                // The {0} slot is filled with the management table that matches the artifact type.
                // The WHERE column differs as well: nvcName for both port types and nvcFullName
                // for orchestrations.
                string metaDataQuery = "SELECT * FROM {0}";
                switch (artifactObject.artifactType)
                {
                    case "Receive Port":
                        metaDataQuery = string.Format(metaDataQuery, "[dbo].[bts_receiveport]");
                        metaDataQuery = metaDataQuery + @" where [nvcName] = @nodeObjectName";
                        // The first ReceivePort element in document order is the one used, even if
                        // the binding lists several.
                        XmlNode receivePort = binding.SelectSingleNode("//ReceivePort");
                        // IsTwoWay is compared case-insensitively against "true", so "True" and
                        // "TRUE" both count. A missing attribute throws.
                        isTwoWay = (receivePort.Attributes["IsTwoWay"].Value.ToString().ToLower() == "true") ? true : false;
                        // The port's name is taken from the node's portName, not read from the
                        // XML.
                        artifactObject.receivePort = new ReceivePort
                        {
                            isTwoWay = isTwoWay,
                            name = nodeObjectName
                        };
                        // The collection is created for every receive port but is attached only
                        // when locations are actually read below.
                        ReceiveLocationCollection locations = new ReceiveLocationCollection();
                        XmlNode receiveLocations = receivePort.SelectSingleNode("//ReceiveLocations");
                        // Receive locations are collected only for two-way ports. One-way ports
                        // keep receiveLocations unset.
                        if (receiveLocations != null && isTwoWay)
                        {
                            // Each ReceiveLocation element found becomes one entry, in document
                            // order.
                            XmlNodeList receiveLocationsList = receiveLocations.SelectNodes("//ReceiveLocation");
                            for (int i = 0; i < receiveLocationsList.Count; i++)
                            {
                                XmlNode itemLocation = receiveLocationsList.Item(i);
                                ReceiveLocation receiveLocation = new ReceiveLocation();
                                Pipeline receiveLocationReceivePipeline = new Pipeline();
                                Pipeline receiveLocationSendPipeline = new Pipeline();
                                // The relative .// paths keep both pipeline lookups inside the
                                // current location element.
                                XmlNode ReceivePipeline = itemLocation.SelectSingleNode(".//ReceivePipeline");
                                XmlNode SendPipeline = itemLocation.SelectSingleNode(".//SendPipeline");
                                // Name is required on each location, because reading the
                                // attribute's Value on a missing attribute throws.
                                receiveLocation.name = itemLocation.Attributes["Name"].Value.ToString();
                                // The address is set only when the Address element has child
                                // content, so an empty Address element leaves it null. A location
                                // with no Address element at all throws on HasChildNodes.
                                if (itemLocation.SelectSingleNode(".//Address").HasChildNodes)
                                {
                                    receiveLocation.address = itemLocation.SelectSingleNode(".//Address").FirstChild.Value.ToString();
                                }
                                // Each location records its owning port by the node's portName.
                                receiveLocation.receivePortName = nodeObjectName;
                                if (ReceivePipeline != null)
                                {
                                    // An element that carries xsi:nil is treated as having no
                                    // pipeline, so the pipeline stays unset for that location.
                                    if (ReceivePipeline.Attributes["xsi:nil"] == null)
                                    {
                                        // When xsi:nil is absent, the pipeline element must carry
                                        // a Name attribute, which becomes the pipeline's name.
                                        receiveLocationReceivePipeline.name = ReceivePipeline.Attributes["Name"].Value.ToString();
                                        if (itemLocation.SelectSingleNode("//ApplicationName").HasChildNodes)
                                        {
                                            receiveLocationReceivePipeline.applicationName = itemLocation.SelectSingleNode("//ApplicationName").FirstChild.Value.ToString();
                                        }
                                        receiveLocation.receivePipeline = receiveLocationReceivePipeline;
                                    }
                                }
                                // A location's SendPipeline element, when present and not marked
                                // nil, fills sendPipeline the same way the receive pipeline is
                                // filled above.
                                if (SendPipeline != null)
                                {
                                    if (SendPipeline.Attributes["xsi:nil"] == null)
                                    {
                                        receiveLocationSendPipeline.name = SendPipeline.Attributes["Name"].Value.ToString();
                                        receiveLocationSendPipeline.applicationName = itemLocation.SelectSingleNode("//ApplicationName").FirstChild.Value.ToString();
                                        receiveLocation.sendPipeline = receiveLocationSendPipeline;
                                    }
                                }
                                locations.Add(receiveLocation);
                            }
                            // The collection is attached even when the loop found nothing, so a
                            // two-way port with an empty ReceiveLocations element gets an empty
                            // collection rather than null.
                            artifactObject.receivePort.receiveLocations = locations;
                        }
                        break;
                    // Send ports follow the receive-port pattern. The first SendPort element
                    // supplies IsTwoWay and, for two-way ports, the receive and transmit
                    // pipelines.
                    case "Send Port":
                        metaDataQuery = string.Format(metaDataQuery, "[dbo].[bts_sendport]");
                        metaDataQuery = metaDataQuery + @" where [nvcName] = @nodeObjectName";
                        XmlNode sendPort = binding.SelectSingleNode("//SendPort");
                        isTwoWay = (sendPort.Attributes["IsTwoWay"].Value.ToString().ToLower() == "true") ? true : false;
                        artifactObject.sendPort = new SendPort
                        {
                            isTwoWay = isTwoWay,
                            name = nodeObjectName,
                        };
                        // Pipelines are read only for two-way send ports. A one-way port carries
                        // just its name and direction.
                        if (sendPort != null && isTwoWay)
                        {
                            // Both Pipeline objects are created up front, but each is attached
                            // only when its element exists and is not marked nil.
                            Pipeline sendPortReceivePipeline = new Pipeline();
                            Pipeline sendPortTransmitPipeline = new Pipeline();
                            XmlNode ReceivePipeline = sendPort.SelectSingleNode("//ReceivePipeline");
                            XmlNode TransmitPipeline = sendPort.SelectSingleNode("//TransmitPipeline ");
                            if (ReceivePipeline != null)
                            {
                                if (ReceivePipeline.Attributes["xsi:nil"] == null)
                                {
                                    sendPortReceivePipeline.name = ReceivePipeline.Attributes["Name"].Value.ToString();
                                    sendPortReceivePipeline.applicationName = sendPort.SelectSingleNode("//ApplicationName").FirstChild.Value.ToString();
                                    // The receive pipeline goes to receivePipeline. The transmit
                                    // pipeline below goes to sendPipeline on the same SendPort.
                                    artifactObject.sendPort.receivePipeline = sendPortReceivePipeline;
                                }
                            }
                            if (TransmitPipeline != null)
                            {
                                if (TransmitPipeline.Attributes["xsi:nil"] == null)
                                {
                                    sendPortTransmitPipeline.name = TransmitPipeline.Attributes["Name"].Value.ToString();
                                    sendPortTransmitPipeline.applicationName = sendPort.SelectSingleNode("//ApplicationName").FirstChild.Value.ToString();
                                    artifactObject.sendPort.sendPipeline = sendPortTransmitPipeline;
                                }
                            }
                        }
                        break;
                    // The binding XML has already been loaded for orchestrations too, so it must
                    // parse even though nothing is read from it. Only the management-database
                    // check and the policy check below apply.
                    case "Orchestration":
                        metaDataQuery = string.Format(metaDataQuery, "[dbo].[bts_orchestration]");
                        metaDataQuery = metaDataQuery + @" where [nvcFullName] = @nodeObjectName";
                        break;
                }
                // The management database is reached with the environment's instance and database
                // name using Windows integrated security, so the service account needs access
                // there.
                string btsdb = string.Format("DATA SOURCE={0};Initial Catalog={1};Integrated Security=SSPI;MultipleActiveResultSets=True",
                    settings.mgmtDbSqlInstanceName,
                    settings.mgmtDbName);
                SqlCommand metaDataCommand = new SqlCommand(metaDataQuery);
                metaDataCommand.Parameters.AddWithValue("@nodeObjectName", (object)nodeObjectName ?? string.Empty);
                // This query goes to a different server and database from every other query in the
                // class, using the connection string built just above.
                DataTable validateMap = _dbManager.ExecuteSQLQuery(btsdb, metaDataCommand);
                // applicationStatus is 1 when the artifact is not found in the management
                // database, 2 when it exists but the user's policy does not list its application,
                // and 0 otherwise. Presence is checked first, so a missing artifact reports 1 even
                // when the policy would deny it.
                bool isEmpty = validateMap.Rows != null && validateMap.Rows.Count > 0
                    ? false
                    : true;
                // This is a substring test. The node's appName only has to contain one of the
                // allowed application names, so "App" matches "MyApp1".
                bool allowArtifact = UAPApplist.Any(flowNodeObject.appName.Contains);
                artifactObject.applicationStatus = 0;
                if (isEmpty)
                {
                    artifactObject.applicationStatus = 1;
                }
                else if (!allowArtifact)
                {
                    artifactObject.applicationStatus = 2;
                }

            }
            return artifactObject;
        }

        /// <summary>
        /// Reads the dynamic message pattern flag stored for one environment. ExecuteScalar returns
        /// the first column of the first row only.
        /// </summary>
        internal bool IsDynamicMessagePattern(string environmentId)
        {

            string query = string.Format("SELECT IsDynamicPattern FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_analytics_MessagePattern);

            // The connection and command are disposed by their using blocks even though both
            // return statements exit from inside them.
            using (SqlConnection BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (SqlCommand command = new SqlCommand(query, BizTalkAgentConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = BizTalkAgentConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // The SqlGuid constructor parses the string, so a malformed environment id
                    // throws before the query runs.
                    command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);

                    var queryResult = command.ExecuteScalar();

                    // If no row exists for the environment, the pattern is treated as not dynamic.
                    if (queryResult == null || queryResult is DBNull)
                    {
                        return false;
                    }
                    else
                    {
                        // Unboxing to bool works only on a boxed bool, which is what SqlClient
                        // returns for a bit column. Any other column type throws here.
                        return (bool)queryResult;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the dynamic pattern flag for an environment together with the user and time of
        /// the change. It inserts a row the first time and updates it afterwards. The existence
        /// check runs on its own connection, which is closed before the write opens a second one.
        /// </summary>
        internal void ManageDynamicMessagePattern(string environmentId, bool isDynamicPattern,string userName)
        {

            string selectQuery = string.Format("SELECT IsDynamicPattern FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_analytics_MessagePattern);

            object result = null;
              
            using (SqlConnection BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (SqlCommand command = new SqlCommand(selectQuery, BizTalkAgentConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = BizTalkAgentConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // A malformed environment id fails here, before any write is attempted.
                    command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);
                    result = command.ExecuteScalar();
                }             
            }

            // A null scalar means no row, so the row is inserted; otherwise it is updated. A row
            // whose IsDynamicPattern is NULL returns DBNull, not null, and is updated.
            var query = result == null
                ? string.Format("INSERT INTO {0}(EnvironmentId,IsDynamicPattern,LastModifiedBy,LastModifiedDate) VALUES(@environmentId,@isDynamicPattern,@lastModifiedBy,@lastModifiedDate)", SqlTableNames.selvetro_analytics_MessagePattern)
                : string.Format("UPDATE {0} SET IsDynamicPattern = @isDynamicPattern,LastModifiedBy=@lastModifiedBy,LastModifiedDate = @lastModifiedDate   WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_analytics_MessagePattern);
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand(query, BizTalkAgentConnection))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = BizTalkAgentConnection;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // The id is parsed again for the write. It already parsed once during the
                    // check, so it succeeds here.
                    command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);
                    command.Parameters.Add("@isDynamicPattern", SqlDbType.Bit);
                    command.Parameters["@isDynamicPattern"].Value = isDynamicPattern;
                    command.Parameters.Add("@lastModifiedBy", SqlDbType.NVarChar);
                    // userName must not be null. A parameter whose Value is null counts as
                    // missing, and the command then fails.
                    command.Parameters["@lastModifiedBy"].Value = userName;
                    command.Parameters.Add("@lastModifiedDate", SqlDbType.DateTime);
                    // The timestamp comes from Helper.GetTimeStamp on the application side at the
                    // moment of the write, not from the database clock.
                    command.Parameters["@lastModifiedDate"].Value =  Helper.GetTimeStamp();
                    command.ExecuteNonQuery();
                }
                BizTalkAgentConnection.Close();
            }
        }

        #region Analytics -> Performance -> Analytics Services

        /// <summary>
        /// Looks up the display unit of a counter by its friendly name. Convert.ToString maps both
        /// null and DBNull to "", so a missing counter or a NULL unit comes back as an empty
        /// string.
        /// </summary>
        internal static string GetPerformanceMetricUnit(string CounterName)
        {
            string query = string.Format("SELECT [Unit] FROM {0} WHERE [CounterFriendlyName] = @counterFriendlyName",
                                         "[dbo].[selvetro_perf_CounterFriendlyNames]");
            SqlCommand cmd = new SqlCommand(query);
            // The parameter is typed varchar, so the friendly name is sent as non-Unicode text.
            cmd.Parameters.Add("@counterFriendlyName", SqlDbType.VarChar);
            cmd.Parameters["@counterFriendlyName"].Value = CounterName;
            DatabaseManager database = new DatabaseManager();
            return Convert.ToString(database.ExecuteScalar(RenreTroConnectionString, cmd));
        }

        /// <summary>
        /// Builds the tree of metrics that can be charted for an environment. Type groups sit at
        /// the top, then server or instance nodes, then category, counter and instance nodes. All
        /// rows come from one UNION query, and UNION also removes rows duplicated across the two
        /// branches.
        /// </summary>
        internal static MetricItems GetPerformanceMetrics(string EnvironmentId)
        {
            // The second UNION branch adds every BizTalkDTA counter with NULL server and
            // environment and an empty instance, whatever the environment. The IsEnabled and
            // IsLocked filters do not apply to it.
            string query = string.Format(@"SELECT DISTINCT [EnvironmentId]
                       ,[ServerName] AS Server
	                  ,[CFN].[Type] As Type
	                  ,[CategoryFriendlyName] AS Category
	                  ,[CounterFriendlyName] AS Counter
	                  ,[InstanceName] AS Instance
                      ,[Unit] as Unit
                      FROM {0}
                      JOIN {1} as [CFN]
                      ON ([CategoryName] = [Category] AND [CounterName]=[Counter]) 
                      WHERE [EnvironmentId] = @environmentId and [IsEnabled] = 1 and [IsLocked] = 0
                      UNION
					  SELECT NULL, NULL, [Type] As Type
	                  ,[CategoryFriendlyName] AS Category
	                  ,[CounterFriendlyName] AS Counter
	                  ,'' AS Instance
                      ,[Unit] as Unit
                      FROM {1}
					  WHERE [Type] = 'BizTalkDTA'",
                                         "selvetro_perf_PerfCounter_Expanded",
                                         "selvetro_perf_CounterFriendlyNames");
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.VarChar);
            cmd.Parameters["@environmentId"].Value = EnvironmentId;
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dtMetrics = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dtMetrics != null && dtMetrics.Rows != null && dtMetrics.Rows.Count > 0)
            {
                // Rows are grouped by Type first. Only "BizTalk", "Server" and "BizTalkDTA" are
                // turned into items, and other types are dropped.
                var machines = dtMetrics.AsEnumerable().GroupByMany(dr => dr["Type"]);
                MetricItems mis = new MetricItems();
                foreach (var machine in machines)
                {
                    switch ((string)machine.Key)
                    {
                        case "BizTalk":
                            // Rows of this type are regrouped by Instance, giving one node per
                            // instance with its counters as children. The server is not part of
                            // the key, so the same instance name on two servers shares one node.
                            var instances = machine.Items.Cast<DataRow>().GroupBy(dr => dr["Instance"]);
                            foreach (var instance in instances)
                            {
                                MetricItem mi = new MetricItem()
                                {
                                    name = (string)instance.Key,
                                    metricItems = new MetricItems()
                                };
                                foreach (var dr in instance.AsEnumerable())
                                {
                                    // The instance node takes its type from the first row's
                                    // category, and later rows do not change it.
                                    if (string.IsNullOrEmpty(mi.type))
                                    {
                                        mi.type = Convert.ToString(dr["Category"]);
                                    }
                                    // Counter children in this branch get type "Counter" and no
                                    // metricItems list of their own, unlike the counters built in
                                    // the server branch below.
                                    mi.metricItems.Add(new MetricItem()
                                    {
                                        name = Convert.ToString(dr["Counter"]),
                                        type = "Counter"
                                    });
                                }
                                mis.Add(mi);
                            }
                            break;
                        case "Server":
                        case "BizTalkDTA":
                            // Three key selectors give nested groups: server at the top, then
                            // category through SubGroups, then counter through the next level of
                            // SubGroups. The counter groups' Items are the raw rows that carry
                            // instance names.
                            var mi2s = machine.Items.Cast<DataRow>().GroupByMany(dr => dr["Server"],
                                dr => dr["Category"],
                                dr => dr["Counter"]);
                            foreach (var server in mi2s)
                            {
                                MetricItem serverMI = new MetricItem();
                                // A NULL server key comes from those DTA rows, so the node is
                                // named after the environment instead.
                                if(Convert.IsDBNull(server.Key))
                                {
                                    // DBNull.Value is a single instance, so all NULL-server rows
                                    // of one type fall into one group. The settings lookup
                                    // therefore runs once for each such group.
                                    var settings = RestHelper.EnrichBizTalkEnvironmentSetting(EnvironmentId);
                                    serverMI.name = settings.name;
                                }
                                else
                                {
                                    serverMI.name = (string)server.Key;
                                }                                
                                // The node's type is the group's Type value, which is one of the
                                // two cases that share this branch.
                                serverMI.type = (string)machine.Key;
                                serverMI.metricItems = new MetricItems();
                                foreach (var category in server.SubGroups)
                                {
                                    MetricItem categoryMI = new MetricItem()
                                    {
                                        name = (string)category.Key,
                                        type = "Category",
                                        metricItems = new MetricItems()
                                    };
                                    foreach (var counter in category.SubGroups)
                                    {
                                        MetricItem counterMI = new MetricItem()
                                        {
                                            name = (string)counter.Key,
                                            type = "Counter",
                                            metricItems = new MetricItems()
                                        };
                                        foreach (DataRow item in counter.Items)
                                        {
                                            // Empty or NULL instances are skipped, so DTA counters
                                            // end with no instance children.
                                            if (!Convert.IsDBNull(item["Instance"])
                                                &&
                                                Convert.ToString(item["Instance"]) != String.Empty)
                                            {
                                                // Instance nodes are leaves, and their metricItems
                                                // stays unset.
                                                counterMI.metricItems.Add(
                                                  new MetricItem()
                                                  {
                                                      name = Convert.ToString(item["Instance"]),
                                                      type = "Instance"
                                                  });
                                            }
                                        }
                                        categoryMI.metricItems.Add(counterMI);
                                    }
                                    serverMI.metricItems.Add(categoryMI);
                                }
                                mis.Add(serverMI);
                            }
                            break;
                    }
                }
                // Type groups matched by no case add nothing. When only such types are present,
                // the result is an empty list rather than null.
                return mis;
            }
            else
            {
                // An environment with no enabled counters returns null, not an empty list.
                return null;
            }

        }

        /// <summary>
        /// Fetches one chart series for a counter, optionally moved back one period for comparison.
        /// AnalyticsQueryBuilder returns a batch in which the first result set holds the unit and
        /// the second holds DateTime and Value rows. Each point is rounded to two decimals, and its
        /// x comes from Helper.GetMilliSeconds.
        /// </summary>
        internal static MetricDataPoints GetPerformanceMetricData(string environmentId,
            DateTimeRange dateTimeRange,
            Metric metric)
        {
            // compDays is also used after the query to move each point forward again. It stays 0
            // when no comparison is requested, so the points keep their own times.
            int compDays = 0;
            if (metric.compareWithPrevious)
            {
                // An unknown range name leaves compDays at 0. The window then stays unshifted and
                // the comparison series overlays the current one.
                switch (dateTimeRange.range)
                {
                    case "day":
                        compDays = 1;
                        break;
                    case "week":
                        compDays = 7;
                        break;
                    // A month is taken as a flat 30 days. Example: a month window ending March 31
                    // is moved to end on March 1.
                    case "month":
                        compDays = 30;
                        break;
                    case "custom":
                        // A custom range is shifted back by its own length in whole days.
                        // Convert.ToInt32 rounds to the nearest day, so a range of 2.6 days shifts
                        // by 3 and a range of 0.4 days shifts by 0, which leaves the window where
                        // it was.
                        double totalDays = (Convert.ToDateTime(dateTimeRange.to) -
                                            Convert.ToDateTime(dateTimeRange.from)).TotalDays;
                        compDays = Convert.ToInt32(totalDays);
                        break;
                }
                // The window is moved back by compDays, and each point's timestamp is moved
                // forward by the same amount further down, so the previous period lines up on the
                // current axis. Example: a "week" range of the 8th to the 15th queries the 1st to
                // the 8th, and a reading from the 3rd is plotted at the 10th.
                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1 * compDays).ToString("s");
                // Convert.ToDateTime parses the strings with the current culture. The "s" format
                // then writes them back as yyyy-MM-ddTHH:mm:ss, which drops fractions of a second
                // and any offset.
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * compDays).ToString("s");
            }

            DatabaseManager database = new DatabaseManager();
            // The query builder receives the range after any shift, so the database returns the
            // earlier period's rows.
            string query = AnalyticsQueryBuilder.GetDataPointsQuery(environmentId, dateTimeRange, metric);
            DataSet resultSet = database.ExecuteSQLQueryMultResultSet(RenreTroConnectionString, query);

            // The unit is read from the first row of the first result set. The batch must
            // therefore return at least one unit row, or indexing Rows[0] throws.
            MetricDataPoints mdp = new MetricDataPoints()
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                unit = Convert.ToString(resultSet.Tables[0].Rows[0]["Unit"]).Trim(),
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };
            // Points are added in the order of the second result set, and nothing here sorts them.
            foreach (var dr in resultSet.Tables[1].AsEnumerable())
            {
                // Only a counter named exactly "Memory" is scaled. Its value is divided by 1048576
                // (1024 × 1024) before rounding, so 52428800 becomes 50.
                if (metric.counter == "Memory")
                {
                    mdp.dataPoints.Add(new AverageDataPoint()
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(dr["DateTime"]).AddDays(compDays)),
                        y = Math.Round(Convert.ToDouble(dr["Value"]) / 1048576, 2)
                    });
                }
                else
                {
                    mdp.dataPoints.Add(new AverageDataPoint()
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(dr["DateTime"]).AddDays(compDays)),
                        y = Math.Round(Convert.ToDouble(dr["Value"]), 2)
                    });
                }
            }
            return mdp;
        }

        /// <summary>
        /// Widget implementation for Messaging Performance widget
        /// </summary>
        /// <param name="reqObject">Request object</param>
        /// <returns></returns>
        internal static DataTable GetBizTalkMessagingPerformance(StaticWidgetRequest reqObject)
        {
            // Builds an hourly series of average messaging latency between the request's from and
            // to. A recursive CTE produces one row per hour, from the hour containing @minDateTime
            // up to the hour containing @maxDateTime. DATEADD(HOUR, DATEDIFF(HOUR, 0, x), 0)
            // floors a time to its hour, so 10:47 becomes 10:00, while the 1* and /1 leave the
            // count unchanged.
            string query =
                    @"DECLARE @minDateTime AS DATETIME;
                            DECLARE @maxDateTime AS DATETIME;
                            
                            SET @minDateTime = @fromDateTime;
                            SET @maxDateTime = @toDateTime;
                            WITH DateTimeRange
                                 AS 
                                 (SELECT DATEADD(HOUR, 1*(DATEDIFF(HOUR, 0, @minDateTime)/1), 0) AS TrackingDates
                                 UNION ALL
                                 SELECT Dateadd(hh, 1, TrackingDates)
                                 FROM   DateTimeRange
                                 WHERE  TrackingDates < DATEADD(HOUR, 1*(DATEDIFF(HOUR, 0, @maxDateTime)/1), 0)
                                 )
                                      
                            SELECT DTR.TrackingDates as [Hour], 
                            ISNULL(T.[AverageLatency],0) AS [MessageDelay]
                            from DateTimeRange DTR
                            LEFT JOIN (
                            ";

            // MAXRECURSION 0 lifts SQL Server's default limit of 100 recursion levels, which a
            // range longer than about four days of hours would exceed. ORDER BY 1 sorts on the
            // first column, the hour.
            string subQuery = @" T ON 
		                         DTR.TrackingDates = T.[Hour] Order by 1 ASC
                                 OPTION (MAXRECURSION 0) ";

            // The hourly averages are left-joined onto the generated hours, and ISNULL turns hours
            // with no samples into 0. A gap in the data and a zero average therefore look the
            // same.
            string finalQuery = query + @"SELECT
	                DATEADD(HOUR, 1*(DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0) As Hour
	                ,AVG([Value]) AS AverageLatency
                    FROM [dbo].[selvetro_perf_PerformanceData]
                    WHERE [CategoryName] = 'BizTalk:Messaging Latency'	
	                AND [CollectedDateTime] BETWEEN @minDateTime AND @maxDateTime
                    GROUP BY DATEADD(HOUR, 1*(DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0)
                ) " + subQuery;

            SqlCommand command = new SqlCommand(finalQuery);
            // The dates are bound as strings and converted when they are assigned to the DATETIME
            // variables, so they must be in a form SQL Server can parse. A null becomes an empty
            // string, which converts to 1900-01-01.
            command.Parameters.AddWithValue("@fromDateTime", (object)reqObject.dateTimeRange.from ?? string.Empty);
            command.Parameters.AddWithValue("@toDateTime", (object)reqObject.dateTimeRange.to ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            return dt;
        }

        /// <summary>
        /// Ranks host processes by their average value of one Process counter over the range and
        /// returns the top topCount rows of instance and server. A sortType of 0 ranks by processor
        /// time and 1 by private working set.
        /// </summary>
        internal static DataTable GetTopPerformingHosts(DateTimeRange dtObject, int topCount, int sortType)
        {
            string counterName = string.Empty;
            // Any sortType other than 0 or 1 leaves the counter name empty, which matches no rows.
            switch (sortType)
            {
                case 0:
                    counterName = "% Processor Time";
                    break;
                case 1:
                    counterName = "Working Set - Private";
                    break;
            }
            string instanceName = "BTSNTSvc%";

            // Grouping by server and instance averages each process separately on each server, and
            // ordering by AVG puts the highest first. The trailing % in instanceName makes LIKE a
            // prefix match.
            string query = @"select top {0} [InstanceName], [ServerName] from [dbo].[selvetro_perf_PerformanceData] where 
                                     [CategoryName] = 'Process' 
                                     and [CounterName] = '{1}' 
                                     and [InstanceName] like '{2}'
                                     and [CollectedDateTime] between @fromDateTime and @toDateTime
                                     group by [ServerName] 
                                     , [InstanceName] 
                                     order by AVG([Value]) desc";

            // topCount and the counter name are formatted into the SQL text, while only the dates
            // go in as parameters. topCount must be a positive integer.
            query = string.Format(query, new object[]{
                                topCount,
                                counterName,
                                instanceName
                            });

            SqlCommand command = new SqlCommand(query);
            command.Parameters.AddWithValue("@fromDateTime", (object)dtObject.from ?? string.Empty);
            command.Parameters.AddWithValue("@toDateTime", (object)dtObject.to ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            return dt;
        }

        /// <summary>
        /// Lists the distinct instances tracked for an environment as flat MetricItems with id,
        /// name and type, ordered by type and then by name. An unknown environment gives an empty
        /// list.
        /// </summary>
        internal static MetricItems GetSubFiltersForDTACounter(string environmentId)
        {
            string query = string.Empty;
       
            MetricItems mi = new MetricItems();

            query = @"SELECT DISTINCT
			             	   [InstanceId] as [Id]
                              ,[InstanceName] as [Name]
                              ,[InstanceType] as [Type]
                        FROM [dbo].[selvetro_dta_Counters_Expanded]
                        where [EnvironmentId] = @environmentId
                        order by 
                        [InstanceType],
                        [InstanceName]";
            SqlCommand command = new SqlCommand(query);
            command.Parameters.AddWithValue("@environmentId", (object)environmentId ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            var result = from row in dt.AsEnumerable() select row;
            foreach (DataRow dr in result)
            {
                mi.Add(new MetricItem()
                {
                    id = Convert.ToString(dr["Id"]),
                    name = Convert.ToString(dr["Name"]),
                    type = Convert.ToString(dr["Type"])
                });

            }
            return mi;
        }

        /// <summary>
        /// Returns one row per hour with the message count and the average execution time for an
        /// environment. Each figure comes from its own stored procedure, and the two are paired by
        /// timestamp.
        /// </summary>
        internal static DataTable GetBizTalkDTAPerformance(StaticWidgetRequest reqObject)
        {
            // Both procedures fill table variables that are joined on an exact DateTime, so only
            // hours present in both results appear.
            string query = @"DECLARE @AvgExecTime TABLE
                                        (
                                          DateTime DATETIME2(2), 
                                          Value FLOAT
                                        );
                                        DECLARE @MessageCount TABLE
                                        (
                                          DateTime DATETIME2(2), 
                                          Value FLOAT
                                        );
                                        INSERT INTO @AvgExecTime
                                        EXEC	[dbo].[sp_selvetro_dta_GetAvgExecutionTime]
                                        		@environmentId = @paramEnvironmentId,
                                        		@categoryName = N'Messaging Performance',
                                        		@counterFriendlyName = N'Average Execution Time',
                                        		@instanceName = N'%',
                                        		@instanceType = N'MsgBox',
                                        		@fromDateTime = @paramFromDateTime,
                                        		@toDateTime = @paramToDateTime;
                                        
                                        INSERT INTO @MessageCount
                                        EXEC	[dbo].[sp_selvetro_dta_GetMessageCount]
                                        		@environmentId = @paramEnvironmentId,
                                        		@categoryName = N'Messaging Performance',
                                        		@counterFriendlyName = N'Message Count',
                                        		@instanceName = N'%',
                                        		@instanceType = N'Schema',
                                        		@fromDateTime = @paramFromDateTime,
                                        		@toDateTime = @paramToDateTime;
                                        
                                        SELECT 
                                        	AVGET.DateTime AS 'Hour',
                                        	MC.Value AS 'Count',
                                        	AVGET.Value AS 'AverageDuration'
                                        FROM @AvgExecTime AS AVGET
                                        JOIN @MessageCount AS MC
                                        	ON AVGET.DateTime = MC.DateTime
                                        	ORDER BY [Hour] ASC";

            SqlCommand command = new SqlCommand(query);
            // Missing dates or a missing environment id are sent as empty strings, so the
            // procedures receive '' rather than NULL.
            command.Parameters.AddWithValue("@paramFromDateTime", (object)reqObject.dateTimeRange.from ?? string.Empty);
            command.Parameters.AddWithValue("@paramToDateTime", (object)reqObject.dateTimeRange.to ?? string.Empty);
            command.Parameters.AddWithValue("@paramEnvironmentId", (object)reqObject.environmentId ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            return dt;
        }

        /// <summary>
        /// Maps the query builder's result to pairs of schema name and count. The SQL is passed as
        /// plain text with no command parameters. Each count must fit in an int, because
        /// Convert.ToInt32 throws on larger values.
        /// </summary>
        internal static MessageVolumeList GetMessageVolumeBySchema(StaticWidgetRequest reqObject)
        {
            string query = AnalyticsQueryBuilder.GetMessageVolumeBySchemaQuery(reqObject);

            MessageVolumeList mvl = new MessageVolumeList();
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            var result = from row in dt.AsEnumerable() select row;
            foreach (DataRow dr in result)
            {
                mvl.Add(new MessageVolume()
                {
                    schemaName = Convert.ToString(dr["SchemaName"]),
                    count = Convert.ToInt32(dr["Count"])
                });

            }
            return mvl;
        }

        /// <summary>
        /// Fetches one DTA chart series. When comparing, it moves the window back by compDays and
        /// moves each point forward again, as GetPerformanceMetricData does. Unlike that method, it
        /// reads no unit, and every point is rounded to two decimals with no special case.
        /// </summary>
        internal static MetricDataPoints GetDtaMetricData(string environmentId,
            DateTimeRange dateTimeRange,
            Metric metric)
        {
            int compDays = 0;
            if (metric.compareWithPrevious)
            {
                switch (dateTimeRange.range)
                {
                    case "day":
                        compDays = 1;
                        break;
                    case "week":
                        compDays = 7;
                        break;
                    case "month":
                        compDays = 30;
                        break;
                }
                // Unlike the performance version, there is no "custom" case here. A custom range
                // keeps compDays at 0 and is not shifted.
                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1 * compDays).ToString("s");
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * compDays).ToString("s");
            }

            DatabaseManager database = new DatabaseManager();
            string query = AnalyticsQueryBuilder.GetDTADataPointsQuery(environmentId, dateTimeRange, metric);
            // A single result set is read here, not the two-table batch used for performance
            // counters.
            DataTable result = database.ExecuteSQLQuery(RenreTroConnectionString, query);
            MetricDataPoints mdp = new MetricDataPoints()
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };
            foreach (var dr in result.AsEnumerable())
            {
                mdp.dataPoints.Add(new AverageDataPoint()
                {
                    x = Helper.GetMilliSeconds(Convert.ToDateTime(dr["DateTime"]).AddDays(compDays)),
                    y = Math.Round(Convert.ToDouble(dr["Value"]), 2)
                });
            }
            return mdp;
        }

        /// <summary>
        /// Widget implementation for Failure rate by port type
        /// </summary>
        /// <param name="reqObject">Request object</param>
        /// <returns></returns>
        internal static FailureRateByPortList GetFailureRateByPort(StaticWidgetRequest reqObject)
        {
            // Only rows with Value > 0 are summed, so ports with no failures in the range never
            // appear. BETWEEN includes both end points.
            string query = @"SELECT 
                  	TOP 10 
                  	[InstanceName],
                  	SUM([Value]) AS [CountOfFailure]
                  FROM [dbo].[selvetro_dta_TrackingData] WHERE
                    [EnvironmentId] = @environmentId and
                  	[CategoryName] = 'Failure Rate' AND
                  	[CounterName] = 'FailureCount' AND
                  	[InstanceType] = 'Port' AND
                  	[CollectedDateTime] BETWEEN @fromDateTime AND @toDateTime AND
                  	[Value] > 0
                  GROUP BY [InstanceName]
                  ORDER BY [CountOfFailure] DESC";

            // The ranking query returns at most ten ports. Each of them then gets its own failure
            // series built from the metric below.
            SqlCommand command = new SqlCommand(query);
            command.Parameters.AddWithValue("@fromDateTime", (object)reqObject.dateTimeRange.from ?? string.Empty);
            command.Parameters.AddWithValue("@toDateTime", (object)reqObject.dateTimeRange.to ?? string.Empty);
            command.Parameters.AddWithValue("@environmentId", (object)reqObject.environmentId ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);

            // pmdr only holds the id, range and metric that are passed to GetDtaMetricData. It is
            // not sent anywhere itself.
            PerformanceMetricDataRequest pmdr = new PerformanceMetricDataRequest();
            // The range is copied into a new DateTimeRange, so any change made further down lands
            // on this copy and leaves reqObject's own range as it was.
            DateTimeRange dtr = new DateTimeRange()
            {
                from = reqObject.dateTimeRange.from,
                to = reqObject.dateTimeRange.to,
                range = reqObject.dateTimeRange.range
            };
            // GetDtaMetricData hands this fixed category, type and counter, plus the per-row
            // instance name, to the query builder for every series.
            Metric metric = new Metric()
            {
                category = "Failure Rate",
                counter = "Port",
                instance = new MetricItem(),
                type = "BizTalkDTA",
                legendEnabled = true
            };
            pmdr.environmentId = reqObject.environmentId;
            pmdr.dateTimeRange = dtr;
            pmdr.metric = metric;
            FailureRateByPortList frbpl = new FailureRateByPortList();
            var result = from row in dt.AsEnumerable() select row;
            foreach (DataRow dr in result)
            {
                // A new MetricItem is assigned for each row so that every port's series is queried
                // by its own instance name. The shared pmdr.dateTimeRange is passed by reference,
                // so if compareWithPrevious were set on this metric, each call would shift it
                // again.
                pmdr.metric.instance = new MetricItem()
                {
                    name = Convert.ToString(dr["InstanceName"])
                };
                // One series query runs per ranked port. Example: a full top ten makes eleven
                // database round trips, the ranking plus ten series.
                frbpl.Add(new FailureRateByPort()
                {
                    name = Convert.ToString(dr["InstanceName"]),
                    dataPoints = GetDtaMetricData(pmdr.environmentId, pmdr.dateTimeRange, pmdr.metric).dataPoints
                });
                pmdr.metric.instance.name = Convert.ToString(dr["InstanceName"]);

            }
            return frbpl;
        }

        /// <summary>
        /// Widget implementation for Failure rate by schema type
        /// </summary>
        /// <param name="reqObject">Request object</param>
        /// <returns></returns>
        internal static FailureRateBySchemaList GetFailureRateBySchema(StaticWidgetRequest reqObject)
        {

            // This is the same ranking as by port, but with InstanceType 'Schema'. Zero-value rows
            // are excluded, so a schema with no failures is absent and does not appear as 0.
            string query = @"SELECT 
                  	TOP 10 
                  	[InstanceName],
                  	SUM([Value]) AS [CountOfFailure]
                  FROM [dbo].[selvetro_dta_TrackingData] WHERE
                    [EnvironmentId] = @environmentId and
                  	[CategoryName] = 'Failure Rate' AND
                  	[CounterName] = 'FailureCount' AND
                  	[InstanceType] = 'Schema' AND
                  	[CollectedDateTime] BETWEEN @fromDateTime AND @toDateTime AND
                  	[Value] > 0
                  GROUP BY [InstanceName]
                  ORDER BY [CountOfFailure] DESC";

            // The flow is the same as for ports. The schema ranking is followed by one series
            // query per schema, at most ten.
            SqlCommand command = new SqlCommand(query);
            command.Parameters.AddWithValue("@fromDateTime", (object)reqObject.dateTimeRange.from ?? string.Empty);
            command.Parameters.AddWithValue("@toDateTime", (object)reqObject.dateTimeRange.to ?? string.Empty);
            command.Parameters.AddWithValue("@environmentId", (object)reqObject.environmentId ?? string.Empty);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, command);

            PerformanceMetricDataRequest pmdr = new PerformanceMetricDataRequest();
            DateTimeRange dtr = new DateTimeRange()
            {
                from = reqObject.dateTimeRange.from,
                to = reqObject.dateTimeRange.to,
                range = reqObject.dateTimeRange.range
            };
            Metric metric = new Metric()
            {
                category = "Failure Rate",
                counter = "Schema",
                instance = new MetricItem(),
                type = "BizTalkDTA",
                legendEnabled = true
            };
            pmdr.environmentId = reqObject.environmentId;
            pmdr.dateTimeRange = dtr;
            pmdr.metric = metric;
            FailureRateBySchemaList frbsl = new FailureRateBySchemaList();
            var result = from row in dt.AsEnumerable() select row;
            foreach (DataRow dr in result)
            {
                // Each schema row gets its own instance, so the per-schema series query filters on
                // that schema's name.
                pmdr.metric.instance = new MetricItem()
                {
                    name = Convert.ToString(dr["InstanceName"])
                };
                frbsl.Add(new FailureRateBySchema()
                {
                    name = Convert.ToString(dr["InstanceName"]),
                    dataPoints = GetDtaMetricData(pmdr.environmentId, pmdr.dateTimeRange, pmdr.metric).dataPoints
                });
                pmdr.metric.instance.name = Convert.ToString(dr["InstanceName"]);

            }
            return frbsl;
        }

        /// <summary>
        /// Reports the status of every analytics service row, ordered by friendly name. The three
        /// flags map to yes, no or unknown, and lastException stays unset when the column is NULL.
        /// </summary>
        public static AnalyticsServices GetAnalyticsServices()
        {
            // NOLOCK lets this status read proceed while the services update their rows. The
            // values may be uncommitted.
            string query = string.Format(@"SELECT 
                          [ServiceFriendlyName]
                         ,[ServiceType]
                         ,[Description]
                         ,[PollingInterval]
                         ,[IsPaused]
                         ,[IsRunning]
                         ,[StartedTime]
                         ,[StoppedTime]
                         ,[LastExecutionTime]
                         ,[IsLastExecutionSuccess]
                         ,[LastException]
                     FROM {0} WITH (NOLOCK)
                     order by [ServiceFriendlyName]",
                    SqlTableNames.selvetro_analytics_service);
            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dtServices = _dbManager.ExecuteSQLQuery(RenreTroConnectionString,
                                                                        query);
            AnalyticsServices asl = new AnalyticsServices();
            foreach (DataRow dr in dtServices.Rows)
            {
                // PollingInterval is divided by 1000 with integer division, so 1500 gives 1 and
                // 999 gives 0. A NULL value throws, because Convert.ToInt32 rejects DBNull.
                AnalyticsService aservice = new AnalyticsService()
                {
                    serviceFriendlyName = Convert.ToString(dr["ServiceFriendlyName"]),
                    pollingInterval = Convert.ToInt32(dr["PollingInterval"]) / 1000,
                    serviceName = Convert.ToString(dr["ServiceType"]),
                    description = (dr["Description"] != DBNull.Value)
                                 ? Convert.ToString(dr["Description"])
                                 : String.Empty,
                };
                // A NULL flag maps to Unknown rather than No, so the display can tell "not
                // reported" apart from "false".
                if (dr["IsPaused"] != DBNull.Value)
                {
                    aservice.isPaused = Convert.ToBoolean(dr["IsPaused"])
                        ? ChoiceYesNoUnknown.YES
                        : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    aservice.isPaused = ChoiceYesNoUnknown.UNKNOWN;
                }
                if (dr["IsRunning"] != DBNull.Value)
                {
                    aservice.isRunning = Convert.ToBoolean(dr["IsRunning"])
                        ? ChoiceYesNoUnknown.YES
                        : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    aservice.isRunning = ChoiceYesNoUnknown.UNKNOWN;
                }
                if (dr["IsLastExecutionSuccess"] != DBNull.Value)
                {
                    aservice.isLastExecutionSuccessful = Convert.ToBoolean(dr["IsLastExecutionSuccess"])
                        ? ChoiceYesNoUnknown.YES
                        : ChoiceYesNoUnknown.NO;
                }
                else
                {
                    aservice.isLastExecutionSuccessful = ChoiceYesNoUnknown.UNKNOWN;
                }
                if (dr["LastException"] != DBNull.Value)
                {
                    aservice.lastException = Convert.ToString(dr["LastException"]);
                }
                if (dr["LastExecutionTime"] != DBNull.Value)
                {
                    aservice.lastExecutiongDateTime = Helper.ConvertToUTCDateTimeString(dr["LastExecutionTime"]);
                }
                else
                {
                    // A missing timestamp is replaced by the helper's base UTC string, so the
                    // field is never empty.
                    aservice.lastExecutiongDateTime = Helper.GetBaseUTCDateTimeString();
                }
                if (dr["StartedTime"] != DBNull.Value)
                {
                    aservice.startedDateTime = Helper.ConvertToUTCDateTimeString(dr["StartedTime"]);
                }
                else
                {
                    aservice.startedDateTime = Helper.GetBaseUTCDateTimeString();
                }
                if (dr["StoppedTime"] != DBNull.Value)
                {
                    aservice.stoppedDateTime = Helper.ConvertToUTCDateTimeString(dr["StoppedTime"]);
                }
                else
                {
                    aservice.stoppedDateTime = Helper.GetBaseUTCDateTimeString();
                }
                asl.Add(aservice);
            }
            return asl;
        }

        internal static void SetAnalyticsSubServiceStatus(bool operation)
        {
            // The service row is chosen by the ServiceType constant, so only the
            // "PerfDataActivity" row is paused or resumed. true pauses it and false resumes it.
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Empty;
                if (operation)
                {
                    query = string.Format("UPDATE {0} SET  IsPaused='True' WHERE [ServiceType] = @serviceType",
                        SqlTableNames.selvetro_analytics_service);
                }
                else
                {
                    query = string.Format("UPDATE {0} SET  IsPaused='False' WHERE [ServiceType] = @serviceType",
                        SqlTableNames.selvetro_analytics_service);
                }

                // The IsPaused value is literal text in each statement. Only the service type goes
                // in as a parameter.
                SqlCommand command = new SqlCommand(query);
                command.Parameters.Add("@serviceType", SqlDbType.NVarChar);
                command.Parameters["@serviceType"].Value = ServiceType;
                DatabaseManager _dbManager = new DatabaseManager();
                _dbManager.ExecuteNonQuery(RenreTroConnectionString, command);
                // Complete marks the scope to commit when it is disposed. If an exception skips
                // it, disposing the scope rolls back whatever enlisted in it.
                ts.Complete();
            }
        }

        #endregion

        #region Analytics Servers

        internal static AnalyticsServers GetAnalyticsServers()
        {
            // There is no ORDER BY, so servers come back in whatever order the database returns
            // them.
            string query = string.Format(@"SELECT [Id]
                      ,[RegisteredServer]
                      ,[CurrentlyActive]
                      ,[LastLiveTiming]
                  FROM {0}",
                   "[dbo].[selvetro_analytics_ha]");

            DatabaseManager _dbManager = new DatabaseManager();
            DataTable dtAnalyticsServers = _dbManager.ExecuteSQLQuery(RenreTroConnectionString,
                                                                        query);
            AnalyticsServers analyticsServers = new AnalyticsServers();
            foreach (DataRow dr in dtAnalyticsServers.Rows)
            {
                // lastLiveTime is Convert.ToString of the stored value. A datetime column is
                // therefore rendered in the current culture, not in the UTC string form used by
                // GetAnalyticsServices.
                AnalyticsServer analyticsServer = new AnalyticsServer()
                {
                    id = Convert.ToString(dr["Id"]),
                    registeredServerName = Convert.ToString(dr["RegisteredServer"]),
                    currentlyActive = Convert.ToBoolean(dr["CurrentlyActive"]),
                    lastLiveTime = Convert.ToString(dr["LastLiveTiming"])
                };
                analyticsServers.Add(analyticsServer);
            }
            return analyticsServers;
        }

        internal static void BringAnalyticsServerActive(AnalyticsServer analyticsServer)
        {
            // Both updates share one transaction scope, so no reader sees zero or two active
            // servers after the commit. The blanket update must come first; if the order were
            // reversed, it would clear the flag just set.
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                DatabaseManager _dbManager = new DatabaseManager();

                //Set the other servers as not active
                _dbManager.ExecuteNonQuery(RenreTroConnectionString, string.Format("UPDATE {0} SET CurrentlyActive='False'",
                    "[dbo].[selvetro_analytics_ha]"));

                string query = string.Format("UPDATE {0} SET  CurrentlyActive='True' WHERE [Id] = @id",
                    "[dbo].[selvetro_analytics_ha]");
                SqlCommand command = new SqlCommand(query);
                command.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                // A malformed id throws while this parameter is built, after the blanket update
                // has already run. Complete is never reached, so the scope does not commit that
                // update.
                command.Parameters["@id"].Value = new System.Data.SqlTypes.SqlGuid(analyticsServer.id);
                // If the id matches no row, the scope still completes and every server is left
                // inactive.
                _dbManager.ExecuteNonQuery(RenreTroConnectionString, command);
                ts.Complete();
            }
        }

        #endregion

        internal static void ManageAnalyticsServices(AnalyticsServices analyticsServices, AnalyticsServiceLevelOperation operation)
        {
            // All service updates commit as one unit. A failure on any service rolls back the
            // earlier ones in the loop.
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                // An empty service list runs no updates and completes an empty scope.
                foreach (var service in analyticsServices)
                {
                    string query = string.Empty;
                    // Operations other than Start or Stop leave query empty, and executing an
                    // empty command fails. Only those two values are handled.
                    switch (operation)
                    {
                        case AnalyticsServiceLevelOperation.Start:
                            query = string.Format("UPDATE {0} SET  IsPaused='False' WHERE [ServiceType] = @serviceName",
                                                                        SqlTableNames.selvetro_analytics_service);
                            break;
                        case AnalyticsServiceLevelOperation.Stop:
                            query = string.Format("UPDATE {0} SET  IsPaused='True' WHERE [ServiceType] = @serviceName",
                                                                    SqlTableNames.selvetro_analytics_service);
                            break;
                    }

                    SqlCommand command = new SqlCommand(query);
                    command.Parameters.Add("@serviceName", SqlDbType.NVarChar);
                    // Rows are matched on ServiceType using each item's serviceName. The other
                    // fields of the passed services are not used.
                    command.Parameters["@serviceName"].Value = service.serviceName;
                    DatabaseManager _dbManager = new DatabaseManager();
                    _dbManager.ExecuteNonQuery(RenreTroConnectionString, command);
                }
                ts.Complete();
            }
        }

        internal static MonitoredDtaCounters GetMonitoredDtaCounters(string environmentId)
        {
            MonitoredDtaCounters counters = new MonitoredDtaCounters();
            // An empty environment id returns an empty list without querying. A non-empty id must
            // parse as a Guid.
            if (!string.IsNullOrEmpty(environmentId))
            {
                string query = @"SELECT [CategoryName]
                                   ,[CounterFriendlyName]
                                   ,[InstanceType]
                             FROM [dbo].[selvetro_dta_Monitored_Environments] where 
                             [EnvironmentId] = @environmentId";

                SqlCommand cmd = new SqlCommand(query);
                cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new System.Guid(environmentId);
                DatabaseManager database = new DatabaseManager();

                DataTable table = database.ExecuteSQLQuery(RenreTroConnectionString, cmd);

                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // environmentId is copied from the argument rather than read back from the
                        // row, so it keeps the caller's form, such as letter case or braces.
                        var counter = new MonitoredDtaCounter()
                        {
                            environmentId = environmentId,
                            categoryName = Convert.ToString(row["CategoryName"]),
                            counterName = Convert.ToString(row["CounterFriendlyName"]),
                            instanceType = Convert.ToString(row["InstanceType"]),
                        };
                        counters.Add(counter);
                    }
                }
            }
            return counters;
        }

        internal static void UpdateMonitoredDtaCounters(DtaCounters monCounters, string environmentId)
        {
            // The delete runs in its own transaction scope before this one opens. If an insert
            // below fails, the old counters are already gone and the new set is rolled back, which
            // leaves the environment with none.
            DeleteMonitoredDtaCounters(environmentId);
            using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
            {
                // Each insert opens its own DatabaseManager call inside the one scope, so all rows
                // commit together or not at all. An empty monCounters list clears the
                // environment's counters.
                foreach (DtaCounter counter in monCounters)
                {
                    string query = @"INSERT INTO [dbo].[selvetro_dta_Monitored_Environments] ([EnvironmentId], [CategoryName], [CounterFriendlyName], [InstanceType]) VALUES (@environmentId,@categoryName,@counterName,@instanceType)";
                    SqlCommand command = new SqlCommand(query);
                    command.Parameters.AddWithValue("@environmentId", (object)environmentId ?? string.Empty);
                    // Missing counter fields are stored as empty strings rather than NULL, so
                    // reading them back gives "" for those fields.
                    command.Parameters.AddWithValue("@categoryName", (object)counter.categoryName ?? string.Empty);
                    command.Parameters.AddWithValue("@counterName", (object)counter.counterName ?? string.Empty);
                    command.Parameters.AddWithValue("@instanceType", (object)counter.instanceType ?? string.Empty);
                    DatabaseManager database = new DatabaseManager();
                    database.ExecuteNonQuery(RenreTroConnectionString, command);
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Runs the delete inside a scope of its own that commits before it returns, separate from
        /// any scope the caller opens afterwards.
        /// </summary>
        private static void DeleteMonitoredDtaCounters(string environmentId)
        {
            string query = @"DELETE FROM [dbo].[selvetro_dta_Monitored_Environments] WHERE [EnvironmentId] = @environmentId";

            // A null id skips the delete entirely. An empty string still runs it and matches no
            // environment.
            if (environmentId != null)
            {
                SqlCommand command = new SqlCommand(query);
                command.Parameters.AddWithValue("@environmentId", environmentId);
                using (TransactionScope ts = DatabaseManager.CreateTransactionScope())
                {
                    DatabaseManager database = new DatabaseManager();
                    database.ExecuteNonQuery(RenreTroConnectionString, command);
                    ts.Complete();
                }
            }
        }

        /// <summary>
        /// Returns the master list of counters that can be monitored, ordered by category and then
        /// counter. DISTINCT covers all four columns, so a counter appears twice if two rows differ
        /// only in description.
        /// </summary>
        internal static DtaCounters GetDtaCounters()
        {
            DtaCounters dtaCounters = new DtaCounters();
            string query = @"SELECT DISTINCT [CategoryName], [InstanceType], [CounterFriendlyName], [Description] FROM [dbo].[selvetro_dta_Counter_MasterList] order by [CategoryName],[CounterFriendlyName]";
            DatabaseManager database = new DatabaseManager();
            DataTable table = database.ExecuteSQLQuery(RenreTroConnectionString, query);
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    var counter = new DtaCounter()
                    {
                        categoryName = Convert.ToString(row["CategoryName"]),
                        counterName = Convert.ToString(row["CounterFriendlyName"]),
                        instanceType = Convert.ToString(row["InstanceType"]),
                        description = Convert.ToString(row["Description"])
                    };
                    dtaCounters.Add(counter);
                }
            }
            return dtaCounters;
        }

        /// <summary>
        /// Returns every stored widget, active or not, with no filtering here. An empty table gives
        /// an empty list rather than null.
        /// </summary>
        internal static ExternalIntegrationWidgetList GetExternalIntegrationWidgetList()
        {
            string query = @"SELECT [WidgetId],[Name],[Description],[ScriptPath],[WidgetConfig],[LogoUrl],[IsActive] FROM [dbo].[selvetro_admin_ExternalIntegrationWidget]";

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);

            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            ExternalIntegrationWidgetList externalIntegrationWidgetList = new ExternalIntegrationWidgetList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    // dr["isActive"] finds the IsActive column because DataTable column lookup
                    // falls back to a case-insensitive match. The value must not be NULL, since
                    // Convert.ToBoolean rejects DBNull.
                    externalIntegrationWidgetList.Add(new ExternalIntegrationWidget
                    {
                        description = Convert.ToString(dr["Description"]),
                        isActive = Convert.ToBoolean(dr["isActive"]),
                        logoUrl = Convert.ToString(dr["LogoUrl"]),
                        name = Convert.ToString(dr["Name"]),
                        scriptPath = Convert.ToString(dr["ScriptPath"]),
                        widgetConfig = Convert.ToString(dr["WidgetConfig"]),
                        widgetId = Convert.ToString(dr["WidgetId"])
                    });
                }
            }

            return externalIntegrationWidgetList;
        }

        /// <summary>
        /// Looks a widget up by its id, which is bound as varchar. When several rows share an id,
        /// only the first row returned is used.
        /// </summary>
        internal static ExternalIntegrationWidget GetExternalIntegrationWidget(string WidgetId)
        {
            string query = string.Format(@"SELECT [WidgetId],[Name],[Description],[ScriptPath],[WidgetConfig],[LogoUrl],[IsActive] 
                                                  FROM [dbo].[selvetro_admin_ExternalIntegrationWidget]
                                                  WHERE [WidgetId] = @widgetId");

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            cmd.Parameters["@widgetId"].Value = WidgetId;
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            ExternalIntegrationWidget externalIntegrationWidget = new ExternalIntegrationWidget();
            // When no row matches, an empty widget is returned rather than null, so callers cannot
            // rely on null to detect absence.
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                externalIntegrationWidget = new ExternalIntegrationWidget
                {
                    description = Convert.ToString(dt.Rows[0]["Description"]),
                    isActive = Convert.ToBoolean(dt.Rows[0]["isActive"]),
                    logoUrl = Convert.ToString(dt.Rows[0]["LogoUrl"]),
                    name = Convert.ToString(dt.Rows[0]["Name"]),
                    scriptPath = Convert.ToString(dt.Rows[0]["ScriptPath"]),
                    widgetConfig = Convert.ToString(dt.Rows[0]["WidgetConfig"]),
                    widgetId = Convert.ToString(dt.Rows[0]["WidgetId"])
                };
            }

            return externalIntegrationWidget;
        }

        internal static ExternalIntegrationWidget GetExternalIntegrationWidgetByName(string Name)
        {
            string query = string.Format(@"SELECT [WidgetId],[Name],[Description],[ScriptPath],[WidgetConfig],[LogoUrl],[IsActive] 
                                                  FROM [dbo].[selvetro_admin_ExternalIntegrationWidget]
                                                  WHERE [Name] = @Name");

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@Name", SqlDbType.VarChar);
            cmd.Parameters["@Name"].Value = Name;
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            ExternalIntegrationWidget externalIntegrationWidget = new ExternalIntegrationWidget();
            // Unlike the lookup by id, a missing name returns null rather than an empty object.
            // Callers must check for null.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
                return null;

            externalIntegrationWidget = new ExternalIntegrationWidget
                {
                    description = Convert.ToString(dt.Rows[0]["Description"]),
                    isActive = Convert.ToBoolean(dt.Rows[0]["isActive"]),
                    logoUrl = Convert.ToString(dt.Rows[0]["LogoUrl"]),
                    name = Convert.ToString(dt.Rows[0]["Name"]),
                    scriptPath = Convert.ToString(dt.Rows[0]["ScriptPath"]),
                    widgetConfig = Convert.ToString(dt.Rows[0]["WidgetConfig"]),
                    widgetId = Convert.ToString(dt.Rows[0]["WidgetId"])
                };

            return externalIntegrationWidget;
        }

        /// <summary>
        /// Returns only the stored ScriptPath for a widget id. The result is "" both when no widget
        /// matches and when the path is NULL.
        /// </summary>
        internal static string GetExternalIntegrationWidgetScript(string WidgetId)
        {
            string query = string.Format(@"SELECT [ScriptPath] FROM [dbo].[selvetro_admin_ExternalIntegrationWidget] WHERE [WidgetId] = @widgetId");

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            cmd.Parameters["@widgetId"].Value = WidgetId;
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            string scriptPath = string.Empty;
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                scriptPath = Convert.ToString(dt.Rows[0]["ScriptPath"]);
            }

            return scriptPath;
        }

        /// <summary>
        /// Inserts a widget under the id the caller supplies, since no id is generated here. It
        /// returns true when the insert reports at least one row.
        /// </summary>
        internal static bool CreateExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            string query = @"INSERT INTO [dbo].[selvetro_admin_ExternalIntegrationWidget] ([WidgetId],[Name],[Description],[ScriptPath],[WidgetConfig],[LogoUrl],[IsActive]) VALUES (@widgetId,@name,@description,@scriptPath,@widgetConfig,@logoUrl,@isActive)";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            // Every property must be set. A parameter whose Value is null counts as missing, and
            // SqlClient then fails the command.
            cmd.Parameters["@widgetId"].Value = widget.widgetId;
            cmd.Parameters.Add("@name", SqlDbType.VarChar);
            cmd.Parameters["@name"].Value = widget.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar);
            cmd.Parameters["@description"].Value = widget.description;
            cmd.Parameters.Add("@scriptPath", SqlDbType.VarChar);
            cmd.Parameters["@scriptPath"].Value = widget.scriptPath;
            cmd.Parameters.Add("@widgetConfig", SqlDbType.VarChar);
            cmd.Parameters["@widgetConfig"].Value = widget.widgetConfig;
            cmd.Parameters.Add("@logoUrl", SqlDbType.VarChar);
            cmd.Parameters["@logoUrl"].Value = widget.logoUrl;
            cmd.Parameters.Add("@isActive", SqlDbType.Bit);
            cmd.Parameters["@isActive"].Value = widget.isActive;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            // ExecuteNonQuery reports the rows affected. Zero, for example an unknown id on update
            // or delete, maps to false.
            if (x > 0)
                return true;

            return false;
        }

        internal static bool UpdateExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            // ScriptPath is not in the SET list, so an update by id keeps the stored script path.
            string query = @"UPDATE [dbo].[selvetro_admin_ExternalIntegrationWidget] SET [Name] = @name, [Description] = @description, [WidgetConfig] = @widgetConfig, [LogoUrl] = @logoUrl, [IsActive] = @isActive WHERE [WidgetId] = @widgetId";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            cmd.Parameters["@widgetId"].Value = widget.widgetId;
            cmd.Parameters.Add("@name", SqlDbType.VarChar);
            cmd.Parameters["@name"].Value = widget.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar);
            cmd.Parameters["@description"].Value = widget.description;
            cmd.Parameters.Add("@widgetConfig", SqlDbType.VarChar);
            cmd.Parameters["@widgetConfig"].Value = widget.widgetConfig;
            cmd.Parameters.Add("@logoUrl", SqlDbType.VarChar);
            cmd.Parameters["@logoUrl"].Value = widget.logoUrl;
            cmd.Parameters.Add("@isActive", SqlDbType.Bit);
            cmd.Parameters["@isActive"].Value = widget.isActive;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            // An id that matches no row returns false and raises no error.
            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Every widget whose name matches is updated. The result is true when at least one row
        /// changed.
        /// </summary>
        internal static bool UpdateExternalIntegrationWidgetByName(ExternalIntegrationWidget widget)
        {
            // Rows are matched by name, and the same @name is written back. The widget's id is not
            // part of the match.
            string query = @"UPDATE [dbo].[selvetro_admin_ExternalIntegrationWidget] SET [Name] = @name, [Description] = @description, [WidgetConfig] = @widgetConfig, [LogoUrl] = @logoUrl, [IsActive] = @isActive WHERE [name] = @name";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            cmd.Parameters["@widgetId"].Value = widget.widgetId;
            cmd.Parameters.Add("@name", SqlDbType.VarChar);
            cmd.Parameters["@name"].Value = widget.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar);
            cmd.Parameters["@description"].Value = widget.description;
            cmd.Parameters.Add("@widgetConfig", SqlDbType.VarChar);
            cmd.Parameters["@widgetConfig"].Value = widget.widgetConfig;
            cmd.Parameters.Add("@logoUrl", SqlDbType.VarChar);
            cmd.Parameters["@logoUrl"].Value = widget.logoUrl;
            cmd.Parameters.Add("@isActive", SqlDbType.Bit);
            cmd.Parameters["@isActive"].Value = widget.isActive;
            cmd.Parameters.Add("@scriptPath", SqlDbType.VarChar);
            cmd.Parameters["@scriptPath"].Value = widget.scriptPath;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Only the passed widget's widgetId is used to find the row to remove.
        /// </summary>
        internal static bool DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            string query = @"DELETE FROM [dbo].[selvetro_admin_ExternalIntegrationWidget] WHERE [WidgetId] = @widgetId";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@widgetId", SqlDbType.VarChar);
            cmd.Parameters["@widgetId"].Value = widget.widgetId;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns every placeholder with its key name and stored value, with no filtering. An
        /// empty table gives an empty list.
        /// </summary>
        internal static ExternalIntegrationPlaceHolderList GetExternalIntegrationPlaceHolderList()
        {
            string query = @"SELECT [PlaceholderId],[Name],[Description],[KeyName],[Value] FROM [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder]";

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);

            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            ExternalIntegrationPlaceHolderList externalIntegrationPlaceHolderList = new ExternalIntegrationPlaceHolderList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    externalIntegrationPlaceHolderList.Add(new ExternalIntegrationPlaceHolder
                    {
                        description = Convert.ToString(dr["Description"]),
                        name = Convert.ToString(dr["Name"]),
                        keyName = Convert.ToString(dr["KeyName"]),
                        value = Convert.ToString(dr["Value"]),
                        placeholderId = Convert.ToString(dr["PlaceholderId"])
                    });
                }
            }

            return externalIntegrationPlaceHolderList;
        }

        internal static ExternalIntegrationPlaceHolderList GetRequiredExternalIntegrationPlaceHolderList(string[] keys)
        {
            // Keys are de-duplicated first so each value gets exactly one parameter. An empty
            // array produces "IN ()", which SQL Server rejects, and a null array throws here.
            keys = keys.Distinct().ToArray();
            var query = @"SELECT [PlaceholderId],[Name],[Description],[KeyName],[Value] FROM [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder] WHERE [KeyName] IN ({0})";

            DatabaseManager _dbManager = new DatabaseManager();

            // Each key becomes its own numbered parameter (@key0, @key1, ...) in the IN list, so
            // key text never enters the SQL. Example: three keys give "IN (@key0,@key1,@key2)".
            var placeholderKeys = keys.Select((s, i) => "@key" + i.ToString()).ToArray();
            // Example: the keys ["a","b","a"] become ["a","b"] after Distinct, which gives
            // "@key0,@key1" bound to "a" and "b".
            var placeholderList = string.Join(",", placeholderKeys);

            SqlCommand cmd = new SqlCommand(string.Format(query, placeholderList));
            for (int i = 0; i < keys.Length; i++)
            {
                cmd.Parameters.AddWithValue(placeholderKeys[i], keys[i]);
            }

            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // A key with no stored placeholder is simply absent from the result, and the list is
            // not padded to match the keys.
            ExternalIntegrationPlaceHolderList externalIntegrationPlaceHolderList = new ExternalIntegrationPlaceHolderList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    externalIntegrationPlaceHolderList.Add(new ExternalIntegrationPlaceHolder
                    {
                        description = Convert.ToString(dr["Description"]),
                        name = Convert.ToString(dr["Name"]),
                        keyName = Convert.ToString(dr["KeyName"]),
                        value = Convert.ToString(dr["Value"]),
                        placeholderId = Convert.ToString(dr["PlaceholderId"])
                    });
                }
            }

            return externalIntegrationPlaceHolderList;
        }

        /// <summary>
        /// Inserts a placeholder under the caller's placeholderId. It returns true when a row was
        /// added.
        /// </summary>
        internal static bool CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            string query = @"INSERT INTO [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder] ([PlaceholderId],[Name],[Description],[KeyName],[Value]) VALUES (@placeholderId,@name,@description,@keyName,@value)";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@placeholderId", SqlDbType.VarChar);
            cmd.Parameters["@placeholderId"].Value = placeholder.placeholderId;
            cmd.Parameters.Add("@name", SqlDbType.VarChar);
            cmd.Parameters["@name"].Value = placeholder.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar);
            cmd.Parameters["@description"].Value = placeholder.description;
            cmd.Parameters.Add("@keyName", SqlDbType.VarChar);
            cmd.Parameters["@keyName"].Value = placeholder.keyName;
            cmd.Parameters.Add("@value", SqlDbType.VarChar);
            cmd.Parameters["@value"].Value = placeholder.value;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// An id that matches no row changes nothing and returns false.
        /// </summary>
        internal static bool UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            // KeyName is not updated, so a placeholder's key stays fixed after creation, and only
            // its name, description and value change.
            string query = @"UPDATE [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder] SET [Name] = @name, [Description] = @description, [Value] = @value WHERE [PlaceholderId] = @placeholderId";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@placeholderId", SqlDbType.VarChar);
            cmd.Parameters["@placeholderId"].Value = placeholder.placeholderId;
            cmd.Parameters.Add("@name", SqlDbType.VarChar);
            cmd.Parameters["@name"].Value = placeholder.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar);
            cmd.Parameters["@description"].Value = placeholder.description;
            cmd.Parameters.Add("@value", SqlDbType.VarChar);
            cmd.Parameters["@value"].Value = placeholder.value;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Only placeholderId is used to find the row to remove. It returns false when nothing
        /// matched.
        /// </summary>
        internal static bool DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            string query = @"DELETE FROM [dbo].[selvetro_admin_ExternalIntegrationPlaceHolder] WHERE [PlaceholderId] = @placeholderId";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@placeholderId", SqlDbType.VarChar);
            cmd.Parameters["@placeholderId"].Value = placeholder.placeholderId;

            DatabaseManager _dbManager = new DatabaseManager();
            int x = _dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);

            if (x > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Loads every stored access-policy profile and deserializes its stored XML into a
        /// UserAccessPolicy, one per row.
        /// </summary>
        internal static StoredUserAccessPolicyList GetStoredUserAccessPolicies()
        {
            string query = @"SELECT [Id],[ProfileName],[SerializedUserAccessPolicyData],[IsCustom],[Description] FROM [dbo].[selvetro_admin_StoredUserAccessPolicyProfiles]";

            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);

            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            StoredUserAccessPolicyList storedUserAccessPolicies = new StoredUserAccessPolicyList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    // Id goes through Convert.ToInt16 before the widening cast, so values above
                    // 32767 raise an OverflowException.
                    storedUserAccessPolicies.Add(new StoredUserAccessPolicy
                    {
                        profileName = Convert.ToString(dr["ProfileName"]),
                        isCustom = Convert.ToBoolean(dr["IsCustom"]),
                        uap = XmlSerializerHelper.Deserialize<UserAccessPolicy>(Convert.ToString(dr["SerializedUserAccessPolicyData"])),
                        description = Convert.ToString(dr["Description"]),
                        id = (int)Convert.ToInt16(dr["Id"])
                    });
                }
            }

            return storedUserAccessPolicies;
        }

        /// <summary>
        /// Returns true when the identity appears in the admin user-or-role table or in the user
        /// access policy table, checked in that order with at most two queries.
        /// </summary>
        internal static bool CheckServiceBusIdentity(string userEmail)
        {
            string query = @"SELECT COUNT(*) from [dbo].[selvetro_admin_AdminUserOrRole] WHERE [ServiceBusIdentity] =@userEmail";
            DatabaseManager _dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@userEmail", SqlDbType.NVarChar);
            cmd.Parameters["@userEmail"].Value = userEmail;


            object result = _dbManager.ExecuteScalar(RenreTroConnectionString, cmd);

            // COUNT(*) always returns a row, so DBNull is not expected from this query. The check
            // only guards the cast below.
            if (result is System.DBNull)
                return false;

            // A match in the admin table is enough, and the user access policy table is checked
            // only when the count here is zero.
            if ((int)result != 0)
                return true;

            query = @"SELECT COUNT(*) from[dbo].[selvetro_admin_UserAccessPolicy] WHERE [ServiceBusIdentity] = @userEmail";
            cmd = new SqlCommand(query);
            cmd.Parameters.Add("@userEmail", SqlDbType.NVarChar);
            cmd.Parameters["@userEmail"].Value = userEmail;

            result = _dbManager.ExecuteScalar(RenreTroConnectionString, cmd);

            if (result is System.DBNull)
                return false;

            // COUNT(*) comes back as int, which is why the direct unboxing cast works. A bigint
            // result would throw.
            return (int)result != 0 ? true : false;
        }


        /// <summary>
        /// Get the metric configuration by environment and server
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="serverName"></param>
        /// <returns></returns>
        internal static PerformanceMetrics GetPerformanceMetricsConfiguration(string environmentId, string serverName)
        {
            // Locked counters are excluded, so only counters the user may toggle are listed.
            string query = @"SELECT DISTINCT [Type],[CategoryName],[CounterName],[InstanceName],[isEnabled],[ServerName] FROM selvetro_perf_PerfCounter_Expanded WHERE [EnvironmentId] = @environmentId AND [ServerName] = @serverName AND [isLocked] = 'False' ORDER BY [Type],[CategoryName] ASC";
            // Returns one Metric per distinct counter row for the server. description is always
            // empty, and isActiveCounter mirrors isEnabled.
            PerformanceMetrics performanceMetrics = new PerformanceMetrics();
            using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
            {
                BizTalkAgentConnection.Open();
                using (var command = new SqlCommand(query, BizTalkAgentConnection))
                {
                    command.Parameters.AddWithValue("@environmentId", environmentId);
                    command.Parameters.AddWithValue("@serverName", serverName);
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                // Each metric carries an instance object holding the instance
                                // name. ManagePerformanceMetricsConfiguration reads instance.name
                                // from metrics in this same shape.
                                Metric metric = new Metric
                                {
                                    type = Convert.ToString(reader["Type"]),
                                    category = Convert.ToString(reader["CategoryName"]),
                                    counter = Convert.ToString(reader["CounterName"]),
                                    instance = new MetricItem { name = Convert.ToString(reader["InstanceName"]) },
                                    description = string.Empty,
                                    isActiveCounter = Convert.ToBoolean(reader["isEnabled"]),
                                    serverName = Convert.ToString(reader["ServerName"])
                                };
                                performanceMetrics.Add(metric);
                            }
                        }
                    }
                }
                BizTalkAgentConnection.Close();
            }
            return performanceMetrics;
        }

        /// <summary>
        /// Enable or Disable Performance metrics
        /// </summary>
        /// <param name="environmentId">environmentId</param>
        /// <param name="serverName">serverName</param>
        /// <param name="metrics">List of metrics</param>
        internal static void ManagePerformanceMetricsConfiguration(string environmentId, string serverName, PerformanceMetrics metrics)
        {
            // A null or empty list does nothing and opens no connection.
            if (metrics != null && metrics.Count > 0)
            {
                using (var BizTalkAgentConnection = new SqlConnection(RenreTroConnectionString))
                {
                    BizTalkAgentConnection.Open();
                    foreach (Metric _metric in metrics)
                    {
                        // One update runs per metric on a single shared connection, with no
                        // transaction, so a failure partway leaves the earlier metrics changed.
                        string query = string.Format(@"UPDATE {0} SET [isEnabled]=@isActiveCounter where [EnvironmentId]=@environmentId AND [Type]=@type AND [CategoryName]=@category AND [CounterName] =@counter AND [InstanceName]=@instanceName AND [ServerName]=@serverName", SqlTableNames.selvetro_perf_PerfCounter_Expanded);
                        // A metric that matches no row changes nothing and raises no error. The
                        // count from ExecuteNonQuery is discarded.
                        using (var command = new SqlCommand(query, BizTalkAgentConnection))
                        {
                            command.CommandType = CommandType.Text;
                            command.Connection = BizTalkAgentConnection;
                            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                            // The environment id is parsed again for every metric. A malformed id
                            // fails on the first metric, before any update runs.
                            command.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);
                            command.Parameters.Add("@isActiveCounter", SqlDbType.Bit);
                            command.Parameters["@isActiveCounter"].Value = _metric.isActiveCounter;
                            command.Parameters.Add("@type", SqlDbType.NVarChar);
                            command.Parameters["@type"].Value = _metric.type;
                            command.Parameters.Add("@category", SqlDbType.NVarChar);
                            command.Parameters["@category"].Value = _metric.category;
                            command.Parameters.Add("@counter", SqlDbType.NVarChar);
                            command.Parameters["@counter"].Value = _metric.counter;
                            command.Parameters.Add("@instanceName", SqlDbType.NVarChar);
                            // The metric's instance must not be null here. The instance name is
                            // part of the row match.
                            command.Parameters["@instanceName"].Value = _metric.instance.name;
                            command.Parameters.Add("@serverName", SqlDbType.NVarChar);
                            // serverName comes from the argument, not from each metric, so every
                            // metric in the list is applied to that one server.
                            command.Parameters["@serverName"].Value = serverName;
                            command.ExecuteNonQuery();
                        }
                    }
                    BizTalkAgentConnection.Close();
                }
            }
        }

    }
}
