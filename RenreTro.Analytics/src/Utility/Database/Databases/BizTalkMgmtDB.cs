/*
 * Reads a BizTalk management database (its bts_ and adm_ tables), whose server and catalog come
 * from a selvetro_admin_BizTalkEnvironment, using Windows integrated security. Each method builds
 * a SQL string and runs it through a new DatabaseManager.ExecuteSQLQuery call. It then maps the
 * returned DataTable into entity objects, a list or a single value. The Get*LastDateModified
 * methods return the newest modification time of a table, and the matching list methods take such
 * a time and return only rows modified strictly after it, so the two can be paired for incremental
 * reads. The two flow methods return FlowList edges between pipelines, ports and orchestrations.
 */
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;

namespace Zalvofen.RenreTro.Analytics.Utility.Database.Databases
{
    public class BizTalkMgmtDB
    {
        /// <summary>
        /// Built once by the public constructor and read by every query method; it stays empty only
        /// on an instance made through the private constructor.
        /// </summary>
        private string connectionString = string.Empty;

        /// <summary>
        /// No null check is made on environment; a null argument throws NullReferenceException as
        /// soon as its properties are read.
        /// </summary>
        public BizTalkMgmtDB(selvetro_admin_BizTalkEnvironment environment)
        {
            // Integrated Security=True makes every query run under the Windows identity of the
            // current process; for example instance SQL01 and catalog MgmtDb give "Data
            // Source=SQL01;Initial Catalog=MgmtDb;Integrated Security=True;Persist Security
            // Info=False".
            string connString = "Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False";
            connectionString = string.Format(connString, environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);
        }

        /// <summary>
        /// Reachable only inside the class; an object built here keeps connectionString empty.
        /// </summary>
        private BizTalkMgmtDB()
        {

        }

        /// <summary>
        /// Doubles every single quote so the value stays inside the surrounding '...' literal, e.g.
        /// 12'3 becomes 12''3. Null passes through unchanged, and string.Format then writes nothing
        /// between the quotes, giving a comparison with ''.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Returns every receive location when the argument is null, otherwise only those whose
        /// DateModified is strictly later. An empty list, never null, comes back when the query
        /// yields no rows.
        /// </summary>
        internal List<bt_ReceiveLocation> GetReceiveLocations(DateTime? selvetro_receiveLocationLastDateModified)
        {
            List<bt_ReceiveLocation> receiveLocations = new List<bt_ReceiveLocation>();
            // WITH (NOLOCK) reads without taking shared locks, so rows written by uncommitted
            // transactions can appear in the result.
            string query = @"SELECT [Id], [Name], [DateModified], [ReceivePortId] FROM [dbo].[adm_ReceiveLocation] WITH (NOLOCK)";

            if (selvetro_receiveLocationLastDateModified.HasValue)
            {
                // The WHERE clause is appended only here, so the base query must not carry its own
                // WHERE. The date is formatted by Helper.ConvertToUTCDateTimeString and compared
                // as a quoted string literal.
                query += string.Format(" WHERE [DateModified] > '{0}'", Helper.ConvertToUTCDateTimeString(selvetro_receiveLocationLastDateModified.Value));
            }

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            // A null table, null rows or zero rows all fall through to the empty list.
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                foreach (DataRow item in recvResult.Rows)
                {
                    bt_ReceiveLocation receiveLocation = new bt_ReceiveLocation();
                    // Convert.ToInt32 and Convert.ToDateTime throw on a DBNull column value,
                    // whereas Convert.ToString turns DBNull into an empty string.
                    receiveLocation.Id = Convert.ToInt32(item["Id"]);

                    receiveLocation.Name = Convert.ToString(item["Name"]);
                    receiveLocation.DateModified = Convert.ToDateTime(item["DateModified"]);
                    receiveLocation.ReceivePortId = Convert.ToInt32(item["ReceivePortId"]);

                    receiveLocations.Add(receiveLocation);
                }
            }

            return receiveLocations;
        }

        /// <summary>
        /// Same incremental pattern as GetReceiveLocations, over bts_receiveport; the list keeps
        /// the name receiveLocations but holds bt_ReceivePort objects.
        /// </summary>
        internal List<bt_ReceivePort> GetReceivePorts(DateTime? selvetro_receivePortsLastDateModified)
        {
            List<bt_ReceivePort> receiveLocations = new List<bt_ReceivePort>();
            string query = @"SELECT [nID]
                                  ,[nvcName]
                                  ,[DateModified]
                                  ,[nApplicationID]
                                 FROM [dbo].[bts_receiveport] WITH(NOLOCK)";

            if (selvetro_receivePortsLastDateModified.HasValue)
            {
                // The comparison is strict, so a port whose DateModified equals the passed value
                // is left out. This includes the value GetReceivePortsLastDateModified just
                // returned.
                query += string.Format(" WHERE [DateModified] > '{0}'", Helper.ConvertToUTCDateTimeString(selvetro_receivePortsLastDateModified.Value));
            }

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                foreach (DataRow item in recvResult.Rows)
                {
                    bt_ReceivePort receiveLocation = new bt_ReceivePort();
                    receiveLocation.nID = Convert.ToInt32(item["nID"]);

                    receiveLocation.nvcName = Convert.ToString(item["nvcName"]);
                    receiveLocation.DateModified = Convert.ToDateTime(item["DateModified"]);
                    receiveLocation.nApplicationID = Convert.ToInt32(item["nApplicationID"]);

                    receiveLocations.Add(receiveLocation);
                }
            }

            return receiveLocations;
        }

        /// <summary>
        /// Returns all send ports for a null argument, otherwise those modified after the given
        /// time; each selected column maps one-to-one onto a bt_SendPort property.
        /// </summary>
        internal List<bt_SendPort> GetSendPorts(DateTime? selvetro_sendPortsLastDateModified)
        {
            List<bt_SendPort> sendPorts = new List<bt_SendPort>();
            string query = @"SELECT [nID]
                                   ,[nvcName]
                                   ,[DateModified]
                                   ,[nApplicationID]
                                   FROM [dbo].[bts_sendport] WITH(NOLOCK)";

            if (selvetro_sendPortsLastDateModified.HasValue)
            {
                query += string.Format(" WHERE [DateModified] > '{0}'", Helper.ConvertToUTCDateTimeString(selvetro_sendPortsLastDateModified.Value));
            }

            DatabaseManager manager = new DatabaseManager();
            DataTable sendResult = manager.ExecuteSQLQuery(connectionString, query);
            if (sendResult != null && sendResult.Rows != null && sendResult.Rows.Count > 0)
            {
                foreach (DataRow item in sendResult.Rows)
                {
                    bt_SendPort sendPort = new bt_SendPort();
                    sendPort.nID = Convert.ToInt32(item["nID"]);

                    sendPort.nvcName = Convert.ToString(item["nvcName"]);
                    sendPort.DateModified = Convert.ToDateTime(item["DateModified"]);
                    sendPort.nApplicationID = Convert.ToInt32(item["nApplicationID"]);

                    sendPorts.Add(sendPort);
                }
            }

            return sendPorts;
        }

        /// <summary>
        /// Same incremental read over bts_sendportgroup, yielding bt_SendPortGroup objects.
        /// </summary>
        internal List<bt_SendPortGroup> GetSendPortGroups(DateTime? selvetro_sendPortGroupsLastDateModified)
        {
            List<bt_SendPortGroup> sendPortGroups = new List<bt_SendPortGroup>();
            string query = @"SELECT [nID]
                                         ,[nvcName]
                                         ,[DateModified]
                                         ,[nApplicationID]
                                   FROM [dbo].[bts_sendportgroup] WITH (NOLOCK)";

            if (selvetro_sendPortGroupsLastDateModified.HasValue)
            {
                query += string.Format(" WHERE [DateModified] > '{0}'", Helper.ConvertToUTCDateTimeString(selvetro_sendPortGroupsLastDateModified.Value));
            }

            DatabaseManager manager = new DatabaseManager();
            DataTable sendPortGroupResult = manager.ExecuteSQLQuery(connectionString, query);
            if (sendPortGroupResult != null && sendPortGroupResult.Rows != null && sendPortGroupResult.Rows.Count > 0)
            {
                foreach (DataRow item in sendPortGroupResult.Rows)
                {
                    bt_SendPortGroup sendPortGroup = new bt_SendPortGroup();

                    sendPortGroup.nID = Convert.ToInt32(item["nID"]);
                    sendPortGroup.nvcName = Convert.ToString(item["nvcName"]);
                    sendPortGroup.DateModified = Convert.ToDateTime(item["DateModified"]);
                    sendPortGroup.nApplicationID = Convert.ToInt32(item["nApplicationID"]);

                    sendPortGroups.Add(sendPortGroup);
                }
            }

            return sendPortGroups;
        }

        /// <summary>
        /// Same incremental read over bts_orchestration, but this table's timestamp column is
        /// dtModified, not DateModified.
        /// </summary>
        internal List<bt_Orchestration> GetOrchestrations(DateTime? selvetro_orchestrationsLastDateModified)
        {
            List<bt_Orchestration> orchestrations = new List<bt_Orchestration>();
            string query = @"SELECT [nID]
                                         ,[nAssemblyID]
                                         ,[nvcFullName]
                                         ,[dtModified]
                                   FROM [dbo].[bts_orchestration] WITH (NOLOCK)";

            if (selvetro_orchestrationsLastDateModified.HasValue)
            {
                // The filter must name dtModified here; DateModified would not match this table's
                // column used in the SELECT list and the mapping.
                query += string.Format(" WHERE [dtModified] > '{0}'", Helper.ConvertToUTCDateTimeString(selvetro_orchestrationsLastDateModified.Value));
            }

            DatabaseManager manager = new DatabaseManager();
            DataTable orchestrationResult = manager.ExecuteSQLQuery(connectionString, query);
            if (orchestrationResult != null && orchestrationResult.Rows != null && orchestrationResult.Rows.Count > 0)
            {
                foreach (DataRow item in orchestrationResult.Rows)
                {
                    bt_Orchestration orchestration = new bt_Orchestration();

                    // nAssemblyID is an int, matching GetAssembly's parameter;
                    // GetApplicationNameByAsmblyId takes the same id as a string.
                    orchestration.nID = Convert.ToInt32(item["nID"]);
                    orchestration.nvcFullName = Convert.ToString(item["nvcFullName"]);
                    orchestration.dtModified = Convert.ToDateTime(item["dtModified"]);
                    orchestration.nAssemblyID = Convert.ToInt32(item["nAssemblyID"]);

                    orchestrations.Add(orchestration);
                }
            }

            return orchestrations;
        }

        /// <summary>
        /// Resolves the receive port's owning application through the nApplicationID join. It
        /// returns an empty string when no row matches or the name is NULL.
        /// </summary>
        internal string GetApplicationNameByRP(string portId)
        {
            string appName = string.Empty;
            // The string portId goes through EscapeSqlLiteral before being placed between quotes
            // and compared with RP.[nID].
            string query = string.Format(@"SELECT TOP 1
                                   APP.[nvcName] 
                                   FROM [dbo].[bts_receiveport] AS RP WITH (NOLOCK) 
                                   JOIN [dbo].[bts_application] AS APP WITH (NOLOCK) 
                                   ON RP.[nApplicationID] = APP.[nID] 
                                   WHERE RP.[nID] = '{0}'", EscapeSqlLiteral(portId));

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                // Only Rows[0] is read; TOP 1 without ORDER BY returns whichever matching row SQL
                // Server reads first.
                appName = Convert.ToString(recvResult.Rows[0]["nvcName"]);
            }

            return appName;
        }

        /// <summary>
        /// Same lookup as GetApplicationNameByRP, starting from bts_sendport and its
        /// nApplicationID.
        /// </summary>
        internal string GetApplicationNameBySP(string portId)
        {
            string appName = string.Empty;
            string query = string.Format(@"SELECT TOP 1
                                   APP.[nvcName] 
                                   FROM [dbo].[bts_sendport] AS SP WITH (NOLOCK) 
                                   JOIN [dbo].[bts_application] AS APP WITH (NOLOCK) 
                                   ON SP.[nApplicationID] = APP.[nID] 
                                   WHERE SP.[nID] = '{0}'", EscapeSqlLiteral(portId));

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                appName = Convert.ToString(recvResult.Rows[0]["nvcName"]);
            }

            return appName;
        }

        /// <summary>
        /// Reads bts_application directly by nID. The query has no TOP 1, so when several rows
        /// match only the first returned row is used.
        /// </summary>
        internal string GetApplicationNameById(string appId)
        {
            string appName = string.Empty;
            string query = string.Format(@"SELECT [nvcName]
                                   FROM [dbo].[bts_application] WITH(NOLOCK) 
                                   where [nID] = '{0}'", EscapeSqlLiteral(appId));

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                appName = Convert.ToString(recvResult.Rows[0]["nvcName"]);
            }

            return appName;
        }

        /// <summary>
        /// The query compares the given value against bts_assembly.nID and returns the name of
        /// the application that owns that assembly; empty string when no row matches.
        /// </summary>
        internal string GetApplicationNameByAsmblyId(string assemblyID)
        {
            // Starting from an empty string means that a missing assembly gives an empty string
            // rather than null. So does an assembly with no matching application, because of the
            // inner join.
            string appName = string.Empty;
            string query = string.Format(@"SELECT TOP 1
                                   APP.[nvcName] 
                                   FROM [dbo].[bts_assembly] AS ASM WITH (NOLOCK) 
                                   JOIN [dbo].[bts_application] AS APP WITH (NOLOCK) 
                                   ON ASM.[nApplicationID] = APP.[nID] 
                                   WHERE ASM.[nID] = '{0}'", EscapeSqlLiteral(assemblyID));

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                appName = Convert.ToString(recvResult.Rows[0]["nvcName"]);
            }

            return appName;
        }

        /// <summary>
        /// When no assembly has that nID, this returns a new bt_Assembly whose properties keep
        /// their defaults, so callers never get null back.
        /// </summary>
        internal bt_Assembly GetAssembly(int assemblyID)
        {
            bt_Assembly orchAssembly = new bt_Assembly();
            // assemblyID is an int, so its text holds only digits and a sign and needs no
            // escaping; it is still quoted like the string lookups.
            string query = string.Format(@"SELECT TOP 1 [nID]
                                         ,[nvcName]
                                         ,[nvcVersion]
                                         ,[nvcCulture]
                                         ,[nvcPublicKeyToken]
                                   FROM [dbo].[bts_assembly] WITH(NOLOCK)
                                   WHERE [nID] = '{0}' ", assemblyID.ToString());

           

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                // Only the first row is read; nvcVersion, nvcCulture and nvcPublicKeyToken become
                // empty strings when the column is NULL.
                orchAssembly.nID = Convert.ToInt32(recvResult.Rows[0]["nID"]);
                orchAssembly.nvcName= Convert.ToString(recvResult.Rows[0]["nvcName"]);
                orchAssembly.nvcVersion = Convert.ToString(recvResult.Rows[0]["nvcVersion"]);
                orchAssembly.nvcCulture = Convert.ToString(recvResult.Rows[0]["nvcCulture"]);
                orchAssembly.nvcPublicKeyToken = Convert.ToString(recvResult.Rows[0]["nvcPublicKeyToken"]);
            }

            return orchAssembly;
        }

        /// <summary>
        /// Returns the newest DateModified in adm_ReceiveLocation, in a form that can be passed
        /// straight to GetReceiveLocations for a later read.
        /// </summary>
        internal DateTime? GetReceiveLocationLastDateModified()
        {
            string query = @"SELECT 
                                    MAX([DateModified]) as [MaxModifiedDate]
                             FROM [dbo].[adm_ReceiveLocation] WITH(NOLOCK)";
           
            DateTime? date = null;

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                // MAX over an empty table still returns one row, with NULL as its value. This
                // check turns that row into a null result instead of letting Convert.ToDateTime
                // throw on DBNull.
                if (!DBNull.Value.Equals(recvResult.Rows[0]["MaxModifiedDate"]))
                {
                    date = Convert.ToDateTime(recvResult.Rows[0]["MaxModifiedDate"]);
                }
            }
            else
            {
                date = null;
            }
            return date;
        }

        /// <summary>
        /// Same as GetReceiveLocationLastDateModified for bts_receiveport, pairing with
        /// GetReceivePorts; an empty table gives null.
        /// </summary>
        internal DateTime? GetReceivePortsLastDateModified()
        {
            string query = @"SELECT 
                                    MAX([DateModified]) as [MaxModifiedDate]
                             FROM [dbo].[bts_receiveport] WITH(NOLOCK)";

            DateTime? date = null;

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                if (!DBNull.Value.Equals(recvResult.Rows[0]["MaxModifiedDate"]))
                {
                    date = Convert.ToDateTime(recvResult.Rows[0]["MaxModifiedDate"]);
                }
            }
            else
            {
                date = null;
            }
            return date;
        }

        /// <summary>
        /// Same as GetReceiveLocationLastDateModified for bts_sendport, pairing with GetSendPorts.
        /// </summary>
        internal DateTime? GetSendPortsLastDateModified()
        {
            string query = @"SELECT 
                                    MAX([DateModified]) as [MaxModifiedDate]
                             FROM [dbo].[bts_sendport] WITH(NOLOCK)";

            DateTime? date = null;

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                if (!DBNull.Value.Equals(recvResult.Rows[0]["MaxModifiedDate"]))
                {
                    date = Convert.ToDateTime(recvResult.Rows[0]["MaxModifiedDate"]);
                }
            }
            else
            {
                date = null;
            }
            return date;
        }

        /// <summary>
        /// Same as GetReceiveLocationLastDateModified for bts_sendportgroup, pairing with
        /// GetSendPortGroups.
        /// </summary>
        internal DateTime? GetSendPortGroupsLastDateModified()
        {
            string query = @"SELECT 
                                    MAX([DateModified]) as [MaxModifiedDate]
                             FROM [dbo].[bts_sendportgroup] WITH(NOLOCK)";

            DateTime? date = null;

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                if (!DBNull.Value.Equals(recvResult.Rows[0]["MaxModifiedDate"]))
                {
                    date = Convert.ToDateTime(recvResult.Rows[0]["MaxModifiedDate"]);
                }
            }
            else
            {
                date = null;
            }
            return date;
        }

        /// <summary>
        /// Takes MAX of dtModified, the same column GetOrchestrations filters on, so the two pair
        /// like the other methods.
        /// </summary>
        internal DateTime? GetOrchestrationsLastDateModified()
        {
            string query = @"SELECT 
                                MAX([dtModified]) as [MaxModifiedDate]
                             FROM [dbo].[bts_orchestration] WITH(NOLOCK)";

            DateTime? date = null;

            DatabaseManager manager = new DatabaseManager();
            DataTable recvResult = manager.ExecuteSQLQuery(connectionString, query);
            if (recvResult != null && recvResult.Rows != null && recvResult.Rows.Count > 0)
            {
                if (!DBNull.Value.Equals(recvResult.Rows[0]["MaxModifiedDate"]))
                {
                    date = Convert.ToDateTime(recvResult.Rows[0]["MaxModifiedDate"]);
                }
            }
            else
            {
                date = null;
            }
            return date;
        }

        /// <summary>
        /// Builds publish-subscribe edges from send port filters. Each row links a source, either a
        /// receive port or another send port, to the send port whose filter names it, with both
        /// ends typed as Pipeline. Send ports whose filter is NULL or empty are excluded by the
        /// ISNULL test.
        /// </summary>
        internal FlowList GetPublishSubscribeMessageFlow()
        {
            FlowList analyticsDatas = new FlowList();

            // First branch: the filter is cast to XML, and the Value of the first Statement with
            // Property BTS.ReceivePortName is joined to a receive port name. For example,
            // Value="RP_Orders" links receive port RP_Orders to this send port, with one row per
            // receive location of that port carrying its receive pipeline. Second branch: the
            // first BTS.SPName value is matched to another send port's name, and that port's
            // non-null nReceivePipelineID supplies the source pipeline. UNION ALL keeps duplicate
            // rows.
            string query = @"SELECT RPAPP.nvcName as fromAPPName, RP.uidGUID as fromUIdServiceId, 'Pipeline' as fromServiceType,  FROMPL.Name as fromServiceName,
                                 (CAST(nvcFilter AS XML)).value('(Filter/Group/Statement[@Property=""BTS.ReceivePortName""]/@Value)[1]', 'NVarchar(1000)') as fromPortName,
                                 SPAPP.nvcName as toAppName,SP.uidGUID as toUIdServiceId, 'Pipeline' as toServiceType, 
                                 ToPL.Name as toServiceName,SP.nvcName AS toPortName
                                 FROM  bts_sendport SP INNER JOIN bts_pipeline ToPL  ON ToPL.Id = SP.nSendPipelineID
                                 INNER JOIN bts_receiveport RP  ON RP.nvcName = (CAST(nvcFilter AS XML)).value('(Filter/Group/Statement[@Property=""BTS.ReceivePortName""]/@Value)[1]', 'NVarchar(1000)')
                                 INNER JOIN adm_ReceiveLocation RL ON RL.ReceivePortId = RP.nID
                                 INNER JOIN bts_pipeline FROMPL ON FROMPL.Id = RL.ReceivePipelineId
                                 INNER JOIN bts_application SPAPP ON SPAPP.nID = SP.nApplicationID
                                 INNER JOIN bts_application RPAPP ON RPAPP.nID = RP.nApplicationID
                                 AND ISNULL(CAST(SP.nvcFilter AS NVARCHAR(MAX)),'') <> ''

                                 UNION ALL

                                SELECT RPAPP.nvcName as fromAPPName, RP.uidGUID as fromUIdServiceId,  'Pipeline' as fromServiceType,FROMPL.Name as fromServiceName,
                                (CAST(SP.nvcFilter AS XML)).value('(Filter/Group/Statement[@Property=""BTS.SPName""]/@Value)[1]', 'NVarchar(1000)') as fromPortName, 
                                SPAPP.nvcName as toAppName ,SP.uidGUID as toUIdServiceId, 'Pipeline' as toServiceType, ToPL.Name as toServiceName,SP.nvcName AS toPortName
                                FROM  bts_sendport SP INNER JOIN bts_pipeline ToPL  ON ToPL.Id = SP.nSendPipelineID
                                INNER JOIN bts_sendport RP ON RP.nvcName = (CAST(SP.nvcFilter AS XML)).value('(Filter/Group/Statement[@Property=""BTS.SPName""]/@Value)[1]', 'NVarchar(1000)')
                                INNER JOIN bts_pipeline FROMPL
                                ON FROMPL.Id = RP.nReceivePipelineID
                                INNER JOIN bts_application SPAPP ON SPAPP.nID = SP.nApplicationID
                                INNER JOIN bts_application RPAPP ON RPAPP.nID = RP.nApplicationID
                                AND RP.nReceivePipelineID IS NOT NULL
                                AND ISNULL(CAST(SP.nvcFilter AS NVARCHAR(MAX)),'') <> ''";

            DatabaseManager manager = new DatabaseManager();
            DataTable ManagementResult = manager.ExecuteSQLQuery(connectionString, query);
            if (ManagementResult != null && ManagementResult.Rows != null && ManagementResult.Rows.Count > 0)
            {
                foreach (DataRow item in ManagementResult.Rows)
                {
                    // Unlike GetOrchestrationFlows, id and name are not assigned here, so they
                    // stay as the AnalyticsData constructor leaves them.
                    AnalyticsData analyticsData = new AnalyticsData();
                     
                    // uidGUID values are stored in their string form, and a NULL from any column
                    // becomes an empty string.
                    analyticsData.fromUidServiceId = Convert.ToString(item["fromUIdServiceId"]);
                    analyticsData.fromAppName = Convert.ToString(item["fromAPPName"]);
                    analyticsData.fromServiceType = Convert.ToString(item["fromServiceType"]);
                    analyticsData.fromServiceName = Convert.ToString(item["fromServiceName"]);
                    analyticsData.fromPortName = Convert.ToString(item["fromPortName"]);

                    analyticsData.toUidServiceId = Convert.ToString(item["toUIdServiceId"]);
                    analyticsData.toAppName = Convert.ToString(item["toAppName"]);
                    analyticsData.toServiceType = Convert.ToString(item["toServiceType"]);
                    analyticsData.toServiceName = Convert.ToString(item["toServiceName"]);

                    analyticsData.toPortName = Convert.ToString(item["toPortName"]);
                    analyticsDatas.Add(analyticsData);
                }
            }
            return analyticsDatas;

        }

        /// <summary>
        /// Builds edges from orchestration port bindings. The nPolarity = 2 branch links a receive
        /// port's receive pipeline to the orchestration bound through nReceivePortID. The nPolarity
        /// = 1 branch links the orchestration to the send pipeline of the send port bound through
        /// nSendPortID.
        /// </summary>
        internal FlowList GetOrchestrationFlows()
        {
            FlowList analyticsDatas = new FlowList();

            // The LEFT OUTER JOINs to the port tables behave as inner joins, because the WHERE
            // clauses require RP.nvcName or SP.nvcName to be non-null. The pipeline, host and
            // application joins stay optional, so those names can come back NULL. DISTINCT applies
            // within each branch only, and UNION ALL keeps duplicates across the two.
            string query = @"SELECT DISTINCT 'Pipeline' as fromServiceType,FROMPL.Name as fromServiceName,   RP.nvcName as fromPortName, RP.uidGUID as fromUIdServiceId, RPAPP.nvcName as fromAppName,
							   'Orchestration' as toServiceType, ORCH.nvcFullName as toServiceName, ORCH.uidGUID as toUIdServiceId, OP.nvcName as toPortName, ORCHAPP.nvcName as toAPPName					    
								FROM [dbo].[bts_orchestration] ORCH
                                INNER JOIN  [dbo].[bts_orchestration_port] OP ON ORCH.nID = OP.nOrchestrationID
                                INNER JOIN [dbo].bts_porttype PT ON PT.nID = OP.nPortTypeID
                                INNER JOIN  [dbo].[bts_orchestration_port_binding] OPB ON OPB.nOrcPortID = OP.nID                                
                                LEFT OUTER JOIN [dbo].[bts_receiveport] RP ON RP.nID = OPB.nReceivePortID
                                LEFT OUTER JOIN adm_ReceiveLocation RL ON RL.ReceivePortId = RP.nID
								LEFT OUTER JOIN bts_pipeline FROMPL ON FROMPL.Id = RL.ReceivePipelineId                               
                                LEFT OUTER JOIN bts_application RPAPP ON RPAPP.nID = RP.nApplicationID
								LEFT OUTER JOIN adm_Host FromHost on ORCH.nAdminHostID = FromHost.Id
								LEFT OUTER JOIN bts_assembly ASM on ORCH.nAssemblyID = ASM.nID
								LEFT OUTER JOIN bts_application ORCHAPP ON ORCHAPP.nID = ASM.nApplicationID
				                WHERE OP.nPolarity = 2 AND RP.nvcName IS NOT NULL AND (OP.nvcName  IS NOT NULL AND RP.nvcName IS NOT NULL)

								UNION ALL

								SELECT  DISTINCT 'Orchestration' as fromServiceType,ORCH.nvcFullName as fromServiceName,   OP.nvcName as fromPortName, ORCH.uidGUID as fromUIdServiceId, ORCHAPP.nvcName as fromAppName,
								'Pipeline' as toServiceType, PIPSP.Name as toServiceName, SP.uidGUID as toUIdServiceId, SP.nvcName as toPortName, SPAPP.nvcName as toAPPName
								FROM [dbo].[bts_orchestration] ORCH
                                INNER JOIN  [dbo].[bts_orchestration_port] OP ON ORCH.nID = OP.nOrchestrationID
                                INNER JOIN [dbo].bts_porttype PT ON PT.nID = OP.nPortTypeID
                                INNER JOIN  [dbo].[bts_orchestration_port_binding] OPB ON OPB.nOrcPortID = OP.nID                                
                                LEFT OUTER JOIN  [dbo].[bts_sendport] SP ON SP.nID = OPB.nSendPortID                                                             
                                LEFT OUTER JOIN [dbo].[bts_pipeline] PIPSP ON PIPSP.Id = SP.nSendPipelineID
								LEFT OUTER JOIN bts_application SPAPP ON SPAPP.nID = SP.nApplicationID 
								LEFT OUTER JOIN adm_Host ToHost on ORCH.nAdminHostID = ToHost.Id
								LEFT OUTER JOIN bts_assembly ASM on ORCH.nAssemblyID = ASM.nID
								LEFT OUTER JOIN bts_application ORCHAPP ON ORCHAPP.nID = ASM.nApplicationID
								WHERE OP.nPolarity = 1 AND SP.nvcName IS NOT NULL AND (OP.nvcName  IS NOT NULL AND SP.nvcName IS NOT NULL)";


            DatabaseManager manager = new DatabaseManager();
            DataTable ManagementResult = manager.ExecuteSQLQuery(connectionString, query);
            if (ManagementResult != null && ManagementResult.Rows != null && ManagementResult.Rows.Count > 0)
            {
                foreach (DataRow item in ManagementResult.Rows)
                {
                    AnalyticsData analyticsData = new AnalyticsData();

                    // id and name are set to empty strings on every flow row.
                    analyticsData.id = string.Empty;
                    analyticsData.name = string.Empty;

                    analyticsData.fromUidServiceId = Convert.ToString(item["fromUIdServiceId"]);
                    // The query aliases these columns fromAppName and toAPPName. The lookups still
                    // succeed because DataRow column lookup by name falls back to a
                    // case-insensitive match.
                    analyticsData.fromAppName = Convert.ToString(item["fromAPPName"]);
                    analyticsData.fromServiceType = Convert.ToString(item["fromServiceType"]);
                    analyticsData.fromServiceName = Convert.ToString(item["fromServiceName"]);
                    analyticsData.fromPortName = Convert.ToString(item["fromPortName"]);

                    analyticsData.toUidServiceId = Convert.ToString(item["toUIdServiceId"]);
                    analyticsData.toAppName = Convert.ToString(item["toAppName"]);
                    analyticsData.toServiceType = Convert.ToString(item["toServiceType"]);
                    analyticsData.toServiceName = Convert.ToString(item["toServiceName"]);
                    analyticsData.toPortName = Convert.ToString(item["toPortName"]);

                    // Rows are added in the order the database returns them; the SQL has no ORDER
                    // BY.
                    analyticsDatas.Add(analyticsData);
                }
            }
            return analyticsDatas;

        }
    }
}
