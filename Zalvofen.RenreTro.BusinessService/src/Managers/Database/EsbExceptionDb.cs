/*
 * Reads and maintains fault records in an ESB exception database whose connection string is looked
 * up per environment in a RenreTro admin table. The constructor resolves that connection string
 * once, and every instance query then runs against it; only the connection-string lookup and the
 * audit-column lookup use the static RenreTroConnectionString. Most reads build a SqlCommand with
 * GUID parameters, run it through DatabaseManager and map each DataRow into an entity object, with
 * GetESBFaultRecord shared by both fault queries. Writes cover resubmit flags, a transactional
 * delete of a fault with its child rows, and audit logging into both databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Configuration;
using System.Linq;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Each instance is bound to one environment: the ESB connection string is fixed at
    /// construction and is never changed afterwards, so a different environment needs a new
    /// instance.
    /// </summary>
    public class EsbExceptionDb
    {
        /// <summary>
        /// Static readonly, so it is read from configuration when the type is first used; if the
        /// "RenreTroConnectionString" entry is absent, the .ConnectionString access fails inside
        /// the type initializer and the class becomes unusable for the rest of the process.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        private readonly string _esbExceptionDbConnectionString;
        /// <summary>
        /// Serves both as the fault column name read in GetESBFaultRecord and as the enum name
        /// compared in GetDistinctESBFaultDataColumn, so the enum member and the column must keep
        /// this exact spelling.
        /// </summary>
        private const string APPLICATION = "Application";


        /// <summary>
        /// Runs a database query on every construction; when the environment has no configured row,
        /// the stored connection string is null and every later instance query receives that null.
        /// </summary>
        public EsbExceptionDb(string environmentId)
        {
            _esbExceptionDbConnectionString = GetConnectionString(environmentId);
        }

        public string ESBExceptionDbConnectionString
        {
            get { return _esbExceptionDbConnectionString; }
        }

        /// <summary>
        /// Thin pass-through kept separate from GetEsbExceptionDbConfig; both give the same result
        /// for the same environmentId.
        /// </summary>
        internal static string GetConnectionString(string environmentId)
        {
            return GetEsbExceptionDbConfig(environmentId);
        }

        internal static string GetEsbExceptionDbConfig(string environmentId)
        {
            // The column name and table name are formatted into the text, but the environment id
            // goes in as a typed UniqueIdentifier parameter.
            SqlCommand command = new SqlCommand(string.Format("SELECT {0} FROM {1} WHERE EnvironmentId = @environmentId", "EsbExceptionDbConnString", SqlTableNames.selvetro_admin_EsbExceptionDb));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // SqlGuid parses the string as a GUID, so a malformed or null environmentId throws
            // here before any database call is made.
            command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DatabaseManager dbManager = new DatabaseManager();
            // Runs against the RenreTro database, not the ESB exception database, because the ESB
            // connection string is not yet known at this point.
            var esbExceptionDbConnString = dbManager.ExecuteScalar(RenreTroConnectionString,command);
            // Null means DatabaseManager found no row for this environment; the caller then stores
            // null as its connection string.
            if (esbExceptionDbConnString == null)
            {
                return null;
            }

            return (string) esbExceptionDbConnString;
        }


        /// <summary>
        /// Returns up to maximumMatches faults, newest first by [DateTime], each joined to its
        /// Message row, optionally narrowed by a caller-supplied predicate and by an application
        /// list. whereClause is placed into the SQL text verbatim, so it must be a valid predicate
        /// that can refer to the FA and ME aliases.
        /// </summary>
        public ESBFaults GetFaults(string whereClause, int maximumMatches, List<string> uapAppList = null)
        {
            string query = "";

            // A null list means no application filter at all, whereas an empty list still adds an
            // IN filter, as traced on the next lines.
            if (uapAppList != null)
            {
                // Each name becomes an N-prefixed literal with embedded quotes doubled and null
                // entries turned into empty strings; for example ["Orders", "O'Neil"] becomes
                // N'Orders',N'O''Neil'.
                string str = string.Join(",", uapAppList.ToArray().Select(x => string.Format("N'{0}'", (x ?? string.Empty).Replace("'", "''"))));
                // An empty list would otherwise produce "IN ()", which is invalid SQL; "''" keeps
                // the query valid and limits the match to rows whose Application is an empty
                // string.
                str = str != "" ? str : "''";

                // Four query shapes come from two independent choices, whether a where clause is
                // given and whether an application list is given; the selected columns, the join
                // and the ordering are identical in all four.
                query = string.IsNullOrEmpty(whereClause)
                    ? string.Format("SELECT top({0}) {1} FROM {2} FA INNER JOIN {3} ME ON FA.FaultID=ME.FaultID WHERE [Application] in ({4}) ORDER BY [DateTime] DESC",
                        maximumMatches, 
                        "FA.FaultID,FA.NativeMessageID,FA.ActivityID,FA.Application,FA.ErrorType,FA.FaultCode,FA.FaultDescription,FA.FailureCategory,FA.FaultSeverity,FA.Scope,FA.ServiceInstanceID,FA.ServiceName,FA.FaultGenerator,FA.MachineName,FA.DateTime,FA.ExceptionType, FA.ExceptionMessage, FA.ExceptionSource, FA.ExceptionTargetSite,FA.InsertMessagesFlag,FA.InsertedDate,ME.ResubmitSuccessful",
                        EsbSqlTableNames.Fault, EsbSqlTableNames.Message, str)
                    : string.Format("SELECT top({0}) {1} FROM {2} FA INNER JOIN {3} ME ON FA.FaultID=ME.FaultID WHERE {4} AND [Application] in ({5})  ORDER BY [DateTime] DESC",
                        maximumMatches, 
                        "FA.FaultID,FA.NativeMessageID,FA.ActivityID,FA.Application,FA.ErrorType,FA.FaultCode,FA.FaultDescription,FA.FailureCategory,FA.FaultSeverity,FA.Scope,FA.ServiceInstanceID,FA.ServiceName,FA.FaultGenerator,FA.MachineName,FA.DateTime,FA.ExceptionType, FA.ExceptionMessage, FA.ExceptionSource, FA.ExceptionTargetSite,FA.InsertMessagesFlag,FA.InsertedDate,ME.ResubmitSuccessful",
                        EsbSqlTableNames.Fault, EsbSqlTableNames.Message, whereClause , str);
            }
            else
            {
                // Without an application list, only whereClause (if any) restricts the rows, so
                // every application's faults can be returned.
                query = string.IsNullOrEmpty(whereClause)
                    ? string.Format("SELECT top({0}) {1} FROM {2} FA INNER JOIN {3} ME ON FA.FaultID=ME.FaultID  ORDER BY [DateTime] DESC",
                        maximumMatches,
                        "FA.FaultID,FA.NativeMessageID,FA.ActivityID,FA.Application,FA.ErrorType,FA.FaultCode,FA.FaultDescription,FA.FailureCategory,FA.FaultSeverity,FA.Scope,FA.ServiceInstanceID,FA.ServiceName,FA.FaultGenerator,FA.MachineName,FA.DateTime,FA.ExceptionType, FA.ExceptionMessage, FA.ExceptionSource, FA.ExceptionTargetSite,FA.InsertMessagesFlag,FA.InsertedDate,ME.ResubmitSuccessful",
                        EsbSqlTableNames.Fault, EsbSqlTableNames.Message)
                    : string.Format("SELECT top({0}) {1} FROM {2} FA INNER JOIN {3} ME ON FA.FaultID=ME.FaultID WHERE {4} ORDER BY [DateTime] DESC",
                        maximumMatches,
                        "FA.FaultID,FA.NativeMessageID,FA.ActivityID,FA.Application,FA.ErrorType,FA.FaultCode,FA.FaultDescription,FA.FailureCategory,FA.FaultSeverity,FA.Scope,FA.ServiceInstanceID,FA.ServiceName,FA.FaultGenerator,FA.MachineName,FA.DateTime,FA.ExceptionType, FA.ExceptionMessage, FA.ExceptionSource, FA.ExceptionTargetSite,FA.InsertMessagesFlag,FA.InsertedDate,ME.ResubmitSuccessful",
                        EsbSqlTableNames.Fault, EsbSqlTableNames.Message, whereClause);
            }

            var dbManager = new DatabaseManager();
            // Runs the text query as-is on the ESB exception database; there are no parameters in
            // this path.
            var dataTableFault = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, query);
            ESBFaults faults = new ESBFaults();

            // Row order from the query is preserved, so the collection stays newest first.
            foreach (DataRow rowFault in dataTableFault.Rows)
            {
                ESBFault esbFault = GetESBFaultRecord(rowFault);

                faults.Add(esbFault);
            }

            return faults;
        }

        
        /// <summary>
        /// Never returns null: a null or empty faultId, or an id with no matching fault joined to a
        /// message, yields a freshly constructed ESBFault with default values, so callers must
        /// inspect its fields to detect "not found".
        /// </summary>
        public ESBFault GetESBFault(string faultId)
        {
            ESBFault fault = new ESBFault();

            if (!string.IsNullOrEmpty(faultId))
            {
                // The INNER JOIN to Message means a fault with no message rows is not found here,
                // even though it exists in the Fault table.
                SqlCommand command = new SqlCommand(string.Format("SELECT top 1 {0} FROM {1} FA INNER JOIN {2} ME ON FA.FaultID=ME.FaultID WHERE FA.FaultID=@faultID ORDER BY [DateTime] DESC",
                    "FA.FaultID,FA.NativeMessageID,FA.ActivityID,FA.Application,FA.ErrorType,FA.FaultCode,FA.FaultDescription,FA.FailureCategory,FA.FaultSeverity,FA.Scope,FA.ServiceInstanceID,FA.ServiceName,FA.FaultGenerator,FA.MachineName,FA.DateTime,FA.ExceptionType, FA.ExceptionMessage, FA.ExceptionSource, FA.ExceptionTargetSite,FA.InsertMessagesFlag,FA.InsertedDate,ME.ResubmitSuccessful", EsbSqlTableNames.Fault, EsbSqlTableNames.Message));
                command.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
                command.Parameters["@faultID"].Value = new SqlGuid(faultId);

                var dbManager = new DatabaseManager();
                var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, command);

                // The query returns at most one row, so this loop assigns at most once.
                foreach (DataRow row in dataTableEsbQueueInformation.Rows)
                {
                    fault = GetESBFaultRecord(row);
                }
            }

            return fault;
        }

        /// <summary>
        /// Maps one joined fault/message row into an ESBFault; it is shared by GetFaults and
        /// GetESBFault, so both queries must keep selecting every column read here. Both date
        /// columns are converted to DateTime and then formatted by
        /// Helper.ConvertToUTCDateTimeString, and FaultSeverity and the two flags go through
        /// Convert so they keep numeric and boolean types.
        /// </summary>
        private ESBFault GetESBFaultRecord(DataRow rowFault)
        {
            ESBFault fault = new ESBFault {faultId = Convert.ToString(rowFault["FaultID"]),
                nativeMessageId = Convert.ToString(rowFault["NativeMessageID"]),
                activityId = Convert.ToString(rowFault["ActivityID"]),
                application = Convert.ToString(rowFault[APPLICATION]),
                errorType = Convert.ToString(rowFault["ErrorType"]),
                faultCode = Convert.ToString(rowFault["FaultCode"]),
                faultDescription = Convert.ToString(rowFault["FaultDescription"]),
                failureCategory = Convert.ToString(rowFault["FailureCategory"]),
                faultSeverity = Convert.ToInt32(rowFault["FaultSeverity"]),
                scope = Convert.ToString(rowFault["Scope"]),
                serviceInstanceId = Convert.ToString(rowFault["ServiceInstanceID"]),
                serviceName = Convert.ToString(rowFault["ServiceName"]),
                faultGenerator = Convert.ToString(rowFault["FaultGenerator"]),
                machineName = Convert.ToString(rowFault["MachineName"]),
                datetime = Helper.ConvertToUTCDateTimeString(Convert.ToDateTime(rowFault["DateTime"])),
                insertMessagesFlag = Convert.ToBoolean (rowFault["InsertMessagesFlag"]),
                insertedDate = Helper.ConvertToUTCDateTimeString(Convert.ToDateTime (rowFault["InsertedDate"])),
                exceptionMessage = Convert.ToString(rowFault["ExceptionMessage"]),
                resubmitSuccessful = Convert.ToBoolean(rowFault["ResubmitSuccessful"])
            };

            return fault;
        }

        /// <summary>
        /// Reads the detailed exception columns for one fault from the Fault table alone, with no
        /// join to Message, and returns null when the fault does not exist.
        /// </summary>
        internal ESBFaultException GetESBFaultException(string faultId)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT {0} FROM {1} WHERE FaultID=@faultID",
                "FaultID,ExceptionType,ExceptionMessage, ExceptionSource, ExceptionTargetSite, ExceptionStackTrace, InnerExceptionMessage,InsertedDate",
                EsbSqlTableNames.Fault));
            command.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
            command.Parameters["@faultID"].Value = new SqlGuid(faultId);
            var dbManager = new DatabaseManager();
            var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, command);

            // The null and count checks mean an empty result returns null instead of failing on
            // Rows[0].
            if (dataTableEsbQueueInformation != null && dataTableEsbQueueInformation.Rows != null && dataTableEsbQueueInformation.Rows.Count > 0)
            {
                DataRow row = dataTableEsbQueueInformation.Rows[0];

                // Unlike GetESBFaultRecord, InsertedDate is handed to the helper as the raw column
                // object, not after Convert.ToDateTime.
                return new ESBFaultException(){faultId = Convert.ToString(row["FaultID"]),
                    exceptionType = Convert.ToString(row["ExceptionType"]),
                    exceptionMessage = Convert.ToString(row["ExceptionMessage"]),
                    exceptionSource = Convert.ToString(row["ExceptionSource"]),
                    exceptionTargetSite = Convert.ToString(row["ExceptionTargetSite"]),
                    exceptionStackTrace = Convert.ToString(row["ExceptionStackTrace"]),
                    innerExceptionMessage = Convert.ToString(row["InnerExceptionMessage"]),
                    insertedDate = Helper.ConvertToUTCDateTimeString(row["InsertedDate"])
                };
            }
            return null;
        }
        /// <summary>
        /// Lists every Message row belonging to one fault, ordered by MessageName; a fault with no
        /// messages gives an empty collection, not null.
        /// </summary>
        internal ESBFaultMessageInstances GetESBFaultMessageInstances(string faultId)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT {0} FROM {1} WHERE FaultID=@faultID ORDER BY [MessageName]", "FaultID,MessageID,ActivityID,NativeMessageID,ContentType,MessageName,InterchangeID,RoutingUrl,ResubmitAttempted,ResubmitSuccessful,InsertedDate", EsbSqlTableNames.Message));
            command.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
            command.Parameters["@faultID"].Value = new SqlGuid(faultId);

            DatabaseManager dbManager = new DatabaseManager();
            var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, command);

            ESBFaultMessageInstances instances = new ESBFaultMessageInstances();

            foreach (DataRow row in dataTableEsbQueueInformation.Rows)
            {
                // Every field, including the two resubmit flags, is kept as text here, whereas
                // GetESBMessage converts the same flags to booleans.
                ESBFaultMessageInstance instance = new ESBFaultMessageInstance() {
                    faultId = Convert.ToString(row["FaultID"]),
                    messageId = Convert.ToString(row["MessageID"]),
                    activityId = Convert.ToString(row["ActivityID"]),
                    nativeMessageId = Convert.ToString(row["NativeMessageID"]),
                    contentType = Convert.ToString(row["ContentType"]),
                    messageName = Convert.ToString(row["MessageName"]),
                    interchangeId = Convert.ToString(row["InterchangeID"]),
                    routingUrl = Convert.ToString(row["RoutingUrl"]),
                    resubmitAttempted = Convert.ToString(row["ResubmitAttempted"]),
                    resubmitSuccessful = Convert.ToString(row["ResubmitSuccessful"]),
                    insertedDate = Helper.ConvertToUTCDateTimeString(row["InsertedDate"])
                };
                instances.Add(instance);
            }

            return instances;
        }
        /// <summary>
        /// Returns the distinct values of one Fault column, sorted by that column. The enum's
        /// ToString names the column both in the SQL and when reading each row, so member names
        /// must equal column names.
        /// </summary>
        public List<string> GetDistinctESBFaultDataColumn(ESBFaultFilterColumn column, List<string> uapAppList = null)
        {
            string query = "";
            // The first assignment to an empty string is overwritten at once; only this formatted
            // query is used.
            query = string.Format("SELECT DISTINCT [{0}] FROM {1} ORDER BY 1", column, EsbSqlTableNames.Fault);

           
            var dbManager = new DatabaseManager();
            var dataTableEsbFaultData = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, query);

            List<string> values = new List<string>();
            // A null DataTable leaves the list empty instead of failing.
            if (dataTableEsbFaultData != null)
            {
                values.AddRange((from DataRow dr in dataTableEsbFaultData.Rows select Convert.ToString(dr[column.ToString()])).ToList());
            }
            // Only for the Application column, and only when a list is passed, are the caller's
            // application names placed first, followed by any database values not already present.
            // For example, uapAppList [A, B] and database values [B, C] give [A, B, C]. The
            // caller's list object itself is extended and returned, so the caller sees the added
            // entries in its own list.
            if(column.ToString().Equals(APPLICATION) && uapAppList != null)
            {
             var result = values.Except(uapAppList);
               uapAppList.AddRange(result);
               values = uapAppList;
            }
            return values;
        }
        /// <summary>
        /// Loads the context properties of one message, ordered by Name; [Value] and [Type] are
        /// bracketed in the column list, and all four fields are read as strings.
        /// </summary>
        internal ESBFaultMessageContextProperties GetESBMessageContextProperties(string messageId)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT {0} FROM {1} WHERE MessageID=@messageId ORDER BY [Name]",
                                                              "ContextPropertyID, Name, [Value], [Type]",
                                                              EsbSqlTableNames.ContextProperty));

            command.Parameters.Add("@messageId", SqlDbType.UniqueIdentifier);
            command.Parameters["@messageId"].Value = new SqlGuid(messageId);

            DatabaseManager dbManager = new DatabaseManager();
            var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString,command);

            ESBFaultMessageContextProperties cp = new ESBFaultMessageContextProperties();

            // A message without properties gives an empty collection.
            foreach (DataRow row in dataTableEsbQueueInformation.Rows)
            {
                ESBFaultMessageContextProperty contextProperty = new ESBFaultMessageContextProperty
                    {
                        contextPropertyId = Convert.ToString(row["ContextPropertyID"]),
                        name = Convert.ToString(row["Name"]),
                        type = Convert.ToString(row["Type"]),
                        value = Convert.ToString(row["Value"])
                    };
                cp.Add(contextProperty);
            }

            return cp;
        }

        /// <summary>
        /// Loads one message body with its content type and classifies it for display; it returns
        /// null when no row exists or the stored body is empty.
        /// </summary>
        internal ESBFaultMessagePart GetESBFaultMessageContent(string messageId)
        {
            string query = "SELECT msgData.MessageData , msg.ContentType from dbo.MessageData msgData INNER JOIN dbo.Message msg ON msgData.MessageID = msg.MessageID where msgData.MessageID = @messageId";

            string messageData = string.Empty;
            string contentType = string.Empty;

            // Uses its own connection and reader instead of DatabaseManager, so the body is read
            // straight from the MessageData table.
            using (SqlConnection connection = new SqlConnection(ESBExceptionDbConnectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.Parameters.Add("@messageId", SqlDbType.UniqueIdentifier);
                    command.Parameters["@messageId"].Value = new SqlGuid(messageId);

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // If several rows were returned, the last one read wins, since each pass
                        // overwrites both values.
                        while (reader.Read())
                        {
                            messageData = (string)reader["MessageData"];
                            contentType = (string)reader["ContentType"];
                        }
                    }

                }
            }
            if (!string.IsNullOrEmpty(messageData))
            {
                bool isParsed;
                string error = string.Empty;
                ESBMessageContentType conType;
                // Classification order matters: a content type of exactly "text/xml" is trusted as
                // XML without inspecting the body; otherwise the body is treated as a flat file
                // unless it contains a run of four NUL characters, which marks it as unreadable.
                if (contentType == "text/xml")
                {
                    isParsed = true;
                    conType = ESBMessageContentType.xml;
                }
                else if (!messageData.Contains("\0\0\0\0"))
                {
                    isParsed = true;
                    conType = ESBMessageContentType.flatFile;
                }
                else
                {
                    isParsed = false;
                    error = "Unable to parse the content, possibly binary data";
                    conType = ESBMessageContentType.unknown;
                    // Clearing the body means an unparsable part is returned with empty content
                    // and only the error text.
                    messageData = string.Empty;
                }
                // Very large content is cut short here and flagged as not parsed, with an error
                // text explaining the cut.
                if (messageData.Length > 500000)
                {
                    isParsed = false;
                    messageData = messageData.Substring(0, 49999);
                    error = "Content truncated, since it was more than 50000 chars";
                }
                ESBFaultMessagePart part = new ESBFaultMessagePart() { isParsed = isParsed, parseError = error, partContentType = conType, content = messageData };
                return part;
            }
            return null;
        }

        /// <summary>
        /// Either id may be null, and a null id matches any value. With both null, the first row of
        /// the join is returned. Only the first row is used, and null is returned when nothing
        /// matches.
        /// </summary>
        internal ESBMessage GetESBMessage(string faultId, string messageId)
        {
            // ISNULL(@param, column) compares a column with itself when the parameter is NULL,
            // which turns that condition into no filter at all.
            SqlCommand command = new SqlCommand("SELECT M.MessageID,M.NativeMessageID, M.FaultID, M.ContentType, M.MessageName, M.InterchangeID, M.RoutingUrl, MD.MessageData, M.ResubmitAttempted, M.ResubmitSuccessful, M.InsertedDate FROM dbo.Message M INNER JOIN dbo.MessageData MD ON M.MessageID = MD.MessageID WHERE M.MessageID = ISNULL(@MessageID, M.MessageID) AND M.FaultID = ISNULL(@FaultID, FaultID)");
            command.Parameters.Add("@MessageID", SqlDbType.UniqueIdentifier);

            // The parameter is declared as UniqueIdentifier in both branches; only its value
            // switches between DBNull and a parsed GUID.
            if (messageId == null)
            {
                command.Parameters["@MessageID"].Value = System.DBNull.Value;
            }
            else
            {
                command.Parameters["@MessageID"].Value = new SqlGuid(messageId);
            }


            command.Parameters.Add("@FaultID", SqlDbType.UniqueIdentifier);

            if (faultId == null)
            {
                command.Parameters["@FaultID"].Value = System.DBNull.Value;
            }
            else
            {
                command.Parameters["@FaultID"].Value = new SqlGuid(faultId);
            }

            DatabaseManager dbManager = new DatabaseManager();
            var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, command);

            if (dataTableEsbQueueInformation != null && dataTableEsbQueueInformation.Rows != null && dataTableEsbQueueInformation.Rows.Count > 0)
            {
                DataRow row = dataTableEsbQueueInformation.Rows[0];

                // The resubmit flags go through Convert.ToBoolean here, unlike the string flags in
                // GetESBFaultMessageInstances.
                return new ESBMessage(){messageID = Convert.ToString(row["MessageID"]),
                    nativeMessageID = Convert.ToString(row["NativeMessageID"]),
                    faultID = Convert.ToString(row["FaultID"]),
                    contentType = Convert.ToString(row["ContentType"]),
                    messageName = Convert.ToString(row["MessageName"]),
                    interchangeID = Convert.ToString(row["InterchangeID"]),
                    routingUrl = Convert.ToString(row["RoutingUrl"]),
                    messageData = Convert.ToString(row["MessageData"]),
                    resubmitAttempted = Convert.ToBoolean(row["ResubmitAttempted"]),
                    resubmitSuccessful = Convert.ToBoolean(row["ResubmitSuccessful"]),
                    insertedDate = Helper.ConvertToUTCDateTimeString(row["InsertedDate"])
                };
            }
            return null;
        }

        /// <summary>
        /// Overwrites both resubmit flags of one message in a single UPDATE; if no row has this id,
        /// nothing changes and no error is raised.
        /// </summary>
        internal void UpdateMessageResubmitStatus(string messageId, bool resubmitAttempted, bool resubmitSuccesful)
        {
            using (SqlConnection connection = new SqlConnection(ESBExceptionDbConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(@"UPDATE [dbo].[Message]
                                           SET [ResubmitAttempted] = @ResubmitAttempted, 
                                           [ResubmitSuccessful] = @ResubmitSuccessful 
                                           WHERE [MessageID] = @MessageID ",
                    connection))
                {
                    command.Parameters.Add("@ResubmitAttempted", SqlDbType.Bit).Value = resubmitAttempted;
                    command.Parameters.Add("@ResubmitSuccessful", SqlDbType.Bit).Value = resubmitSuccesful;
                    // new Guid(messageId) throws on a null or malformed id before the command
                    // runs, so nothing is updated in that case.
                    command.Parameters.Add("@MessageID", SqlDbType.UniqueIdentifier).Value = new Guid(messageId);
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
            
        }

        /// <summary>
        /// Deletes a fault and everything hanging off its messages inside one transaction. It
        /// returns false only for a null or empty id; any database error propagates as an
        /// exception, because nothing here catches it.
        /// </summary>
        internal bool DeleteESBFault(string faultId)
        {
            bool isDeleted = false;

            if (!string.IsNullOrEmpty(faultId))
            {
                // Because Complete is reached only after all four deletes succeed, a failure in
                // any step leaves the scope uncompleted, and its disposal rolls every delete back.
                using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
                {
                    using (var esbConnection = new SqlConnection(ESBExceptionDbConnectionString))
                    {
                        esbConnection.Open();
                        // MessageData and ContextProperty rows are found by joining through
                        // Message, so they must be removed before the Message rows; deleting
                        // Message first would leave those joins empty and the child rows orphaned.
                        using (var esbCommand = new SqlCommand("DELETE MD FROM MessageData MD INNER JOIN Message M ON MD.MessageID = M.MessageID INNER JOIN Fault F ON M.FaultID = F.FaultID WHERE F.FaultID = @faultID", esbConnection))
                        {
                            esbCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
                            esbCommand.Parameters["@faultID"].Value = new SqlGuid(faultId);
                            esbCommand.ExecuteNonQuery();
                        }
                        using (var esbCommand = new SqlCommand("DELETE CP FROM ContextProperty CP INNER JOIN Message M ON CP.MessageID = M.MessageID INNER JOIN Fault F ON M.FaultID = F.FaultID WHERE F.FaultID = @faultID", esbConnection))
                        {
                            esbCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
                            esbCommand.Parameters["@faultID"].Value = new SqlGuid(faultId);
                            esbCommand.ExecuteNonQuery();
                        }
                        using (var esbCommand = new SqlCommand("DELETE M FROM  Message M INNER JOIN Fault F ON M.FaultID = F.FaultID WHERE F.FaultID = @faultID", esbConnection))
                        {
                            esbCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
                            esbCommand.Parameters["@faultID"].Value = new SqlGuid(faultId);
                            esbCommand.ExecuteNonQuery();
                        }
                        // Fault goes last because the earlier deletes reach their rows through it.
                        using (var esbCommand = new SqlCommand("DELETE FROM Fault WHERE FaultID=@faultID", esbConnection))
                        {
                            esbCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier);
                            esbCommand.Parameters["@faultID"].Value = new SqlGuid(faultId);
                            esbCommand.ExecuteNonQuery();
                        }
                        esbConnection.Close();
                    }
                    transaction.Complete();
                    // Set only after Complete, so true means every delete ran in a transaction
                    // marked for commit.
                    isDeleted = true;
                }
            }
            return isDeleted;
        }
        /// <summary>
        /// Writes one audit entry into the ESB exception database through a stored procedure and
        /// then a governance entry through B360Database.GovernanceAuditDb. Several of the arguments
        /// are used only in the second record, not in the stored procedure call.
        /// </summary>
        internal void InsertAuditLog(string messageId, string faultId, string actionName, string resubmitCode,
                                     string resubmitMessage, string resubmitUrl, string contentType, string messageName, string messageContent,string fullyQualifiedUserName, string environmentId, string application, string serviceName, string actionType, string comments)
        {
            //Insert the record in the AuditLog table in the ESB exception database
            using (var esbExceptionDbConnection = new SqlConnection(ESBExceptionDbConnectionString))
            {
                esbExceptionDbConnection.Open();
                using (var command = new SqlCommand("[dbo].[usp_insert_AuditLog]", esbExceptionDbConnection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.Add("@ActionName", SqlDbType.VarChar).Value = actionName;
                    // messageId is required: new Guid throws on null or malformed input, before
                    // either audit record is written.
                    command.Parameters.Add("@MessageID", SqlDbType.UniqueIdentifier).Value = new Guid(messageId);
                    command.Parameters.Add("@AuditUserName", SqlDbType.VarChar).Value = fullyQualifiedUserName;
                    
                    // Each optional text argument is sent as DBNull when null or empty, so the
                    // procedure receives NULL instead of an empty string.
                    if (string.IsNullOrEmpty(resubmitCode))
                    {
                        command.Parameters.Add("@ResubmitCode", SqlDbType.VarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        command.Parameters.Add("@ResubmitCode", SqlDbType.VarChar).Value = resubmitCode;
                    }
                    if (string.IsNullOrEmpty(messageContent))
                    {
                        command.Parameters.Add("@MessageData", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        command.Parameters.Add("@MessageData", SqlDbType.NVarChar).Value = messageContent;
                    }
                    if (string.IsNullOrEmpty(resubmitUrl))
                    {
                        command.Parameters.Add("@ResubmitUrl", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        command.Parameters.Add("@ResubmitUrl", SqlDbType.NVarChar).Value = resubmitUrl;
                    }
                    if (string.IsNullOrEmpty(resubmitMessage))
                    {
                        command.Parameters.Add("@ResubmitMessage", SqlDbType.VarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        command.Parameters.Add("@ResubmitMessage", SqlDbType.VarChar).Value = resubmitMessage;
                    }

                    command.ExecuteNonQuery();
                }

                esbExceptionDbConnection.Close();
            }

            //if fault ID is passed as empty then we will frame for that message ID if available for audit
            if (string.IsNullOrEmpty(faultId))
            {
                // The fault id is recovered from earlier AuditLog rows for the same message; if
                // none exist, faultId stays empty for the governance record.
                SqlCommand query = new SqlCommand("Select DISTINCT FaultID from AuditLog where MessageID=@messageId");
                query.Parameters.Add("@messageId", SqlDbType.UniqueIdentifier);
                query.Parameters["@messageId"].Value = new SqlGuid(messageId);
                var dbManager = new DatabaseManager();
                var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(ESBExceptionDbConnectionString, query);
                // Only the first of the distinct fault ids is used when a message appears under
                // several faults.
                if (dataTableEsbQueueInformation.Rows.Count > 0)
                {
                    faultId = dataTableEsbQueueInformation.Rows[0]["FaultID"].ToString();
                }
            }

            //Inserting a record in SELVETRO database for Governance(EsbException)
            B360Database.GovernanceAuditDb.ManageAuditESBException(environmentId, fullyQualifiedUserName, messageId, faultId, actionName, resubmitCode, resubmitMessage, resubmitUrl, contentType, messageName, messageContent, application, serviceName, actionType, comments);
        }
        /// <summary>
        /// Returns the distinct values of one column of the governance ESB exception table for a
        /// single environment, read from the RenreTro database rather than the ESB exception
        /// database.
        /// </summary>
        internal List<string> GetDistinctESBAuditDataColumn(string environmentId, string column)
        {
            // The column name is wrapped in brackets with any ']' doubled, so a name like a]b
            // becomes [a]]b].
            SqlCommand query = new SqlCommand("SELECT DISTINCT [" + (column ?? string.Empty).Replace("]", "]]") + "] from " + SqlTableNames.selvetro_governance_ESBException + " where EnvironmentId=@environmentId");
            // A null environment id is sent as DBNull, and in SQL an equality comparison with NULL
            // matches no row, so the result is then empty.
            query.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = (object)environmentId ?? DBNull.Value;
            DatabaseManager dbManager = new DatabaseManager();
            var dataTableEsbQueueInformation = dbManager.ExecuteSQLQuery(RenreTroConnectionString,query);

            List<string> values = new List<string>();
            if (dataTableEsbQueueInformation != null)
            {
                values.AddRange((from DataRow dr in dataTableEsbQueueInformation.Rows select Convert.ToString(dr[column.ToString()])).ToList());
            }
            return values;
        }
        /// <summary>
        /// Returns true when the message's ResubmitSuccessful bit is 0, because the query selects
        /// its bitwise complement; a missing message returns false.
        /// </summary>
        internal bool CanResubmitMessage(string messageId)
        {
            // "~" flips the bit in SQL, so a message already resubmitted successfully yields 0,
            // which becomes false below.
            SqlCommand command = new SqlCommand(string.Format("SELECT {0} FROM [Message] WHERE [MessageID] = @MessageID", "~[ResubmitSuccessful]"));

            command.Parameters.Add("@MessageID", SqlDbType.UniqueIdentifier);
            command.Parameters["@MessageID"].Value = new SqlGuid(messageId);

            DatabaseManager dbManager = new DatabaseManager();
            var exceptionDbConnectionString = dbManager.ExecuteScalar(ESBExceptionDbConnectionString,command);
            // A null scalar means the message was not found, and that case is treated as not
            // resubmittable.
            if (exceptionDbConnectionString == null)
            {
                return false;
            }

            return (bool) exceptionDbConnectionString;
        }

    }
}
