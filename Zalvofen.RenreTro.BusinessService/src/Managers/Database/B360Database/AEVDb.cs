/*
 * Reads Windows-style event log rows from a database table and turns them into EventLogData
 * objects. GetEventLogData and GetDistinctEventLogDataColumn build their SQL as text and limit it
 * to the given computers with the filter from ConstructServerListClause. GetEventLogData also
 * fills {0}, {1} and {2} placeholders through string.Format. GetEventLogs and
 * GetEventLogDataMessage bind their values as SqlCommand parameters instead. Each query runs
 * through a new DatabaseManager against one static connection string, which is the only state the
 * methods share.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public class AEVDb
    {
        /// <summary>
        /// Set by the static initializer, so a missing "RenreTroConnectionString" entry makes the
        /// indexer return null and the first use of the class throws.
        /// </summary>
        public static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns at most maximumMatches rows, newest first. A caller-supplied whereClause also
        /// goes through string.Format, so it may use {0} to {2} and must double any literal braces.
        /// </summary>
        internal static EventLogDataCollection GetEventLogData(string environmentId, string whereClause, int maximumMatches, List<string> serverNames)
        {
            if (string.IsNullOrEmpty(whereClause))
            {
                // {2} becomes the environment Guid, so rows with no environment or with the
                // requested one match.
                whereClause = "([Type] = 'Error' OR [Type] = 'Warning' OR  [Type] = 'Information') AND ([EnvironmentId] IS NULL OR [EnvironmentId]= '{2}')";
            }

            string serverCondition = ConstructServerListClause(serverNames);

            StringBuilder selectCommand = new StringBuilder();
            selectCommand.Append("select top({0}) ");
            selectCommand.Append("ev.Id,");
            selectCommand.Append("ServerId,");
            selectCommand.Append("EnvironmentId,");
            selectCommand.Append("EventLog,");
            selectCommand.Append("Message,");
            selectCommand.Append("[Type],");
            selectCommand.Append("[TimeStamp],");
            selectCommand.Append("Source,");
            selectCommand.Append("Category,");
            selectCommand.Append("EventId,");
            selectCommand.Append("[User],");
            selectCommand.Append("Computer,");
            selectCommand.Append("RecordNumber ");
            selectCommand.Append("from ");
            selectCommand.Append("{1} ev ");
            selectCommand.Append("where ");
            selectCommand.Append(whereClause);
            // The server filter is ANDed in parentheses so its OR terms cannot loosen the where
            // clause.
            selectCommand.Append(string.Format(" and ({0})", serverCondition));
            selectCommand.Append(" order by [TimeStamp] desc");

            // Guid.Parse throws FormatException for a non-Guid environmentId, even when the where
            // clause never uses {2}. With maximumMatches 50 the query starts "select top(50)".
            string command = string.Format(selectCommand.ToString(), maximumMatches, SqlTableNames.selvetro_ev_EventLogData, Guid.Parse(environmentId));

            DatabaseManager dbManquery = new DatabaseManager();
            var dt = dbManquery.ExecuteSQLQuery(RenreTroConnectionString, command);

            var eventLogDatas = new EventLogDataCollection();
            foreach (DataRow row in dt.Rows)
            {
                EventLogData eventLogData = new EventLogData
                {
                    eventLogDataId = Convert.ToString(row["Id"]),
                    serverId = Convert.ToString(row["ServerId"]),
                    environmentId = Convert.ToString(row["EnvironmentId"]),
                    articleIds = null,
                    eventLog = Convert.ToString(row["EventLog"]),
                    message = Convert.ToString(row["Message"]),
                    source = Convert.ToString(row["Source"]),
                    category = Convert.ToString(row["Category"]),
                    eventId = Convert.ToString(row["EventId"]),
                    user = Convert.ToString(row["User"]),
                    computer = Convert.ToString(row["Computer"]),
                    recordNumber = Convert.ToUInt32(row["RecordNumber"])
                };

                // A NULL timestamp gets Helper's base UTC string, so every item has a timestamp.
                if (row["TimeStamp"] != DBNull.Value)
                {
                    eventLogData.timeStamp = Helper.ConvertToUTCDateTimeString(row["TimeStamp"]);
                }
                else
                {
                    eventLogData.timeStamp = Helper.GetBaseUTCDateTimeString();
                }

                string typeString = Convert.ToString(row["Type"]);
                EventLogDataImageType imageType;
                // The match ignores case, so "error" and "Error" both map to Error, while a
                // matched row keeps its stored spelling in type. Anything else, including NULL
                // (which Convert.ToString turns into ""), is stored as "Unknown".
                switch (typeString.ToUpper())
                {
                    case "ERROR":
                        imageType = EventLogDataImageType.Error;
                        break;
                    case "INFORMATION":
                        imageType = EventLogDataImageType.Information;
                        break;
                    case "WARNING":
                        imageType = EventLogDataImageType.Warning;
                        break;
                    case "SECURITY_AUDIT_SUCCESS":
                        imageType = EventLogDataImageType.SuccessAudit;
                        break;
                    case "SECURITY_AUDIT_FAILURE":
                        imageType = EventLogDataImageType.FailureAudit;
                        break;
                    default:
                        typeString = "Unknown";
                        imageType = EventLogDataImageType.Unknown;
                        break;
                }

                eventLogData.type = typeString;
                eventLogData.imageType = imageType;

                eventLogDatas.Add(eventLogData);
            }

            return eventLogDatas;
        }

        /// <summary>
        /// The enum value's name is used both as the SQL column name and as the row key, so each
        /// member name must equal a column of the table. ORDER BY 1 sorts on that single column. A
        /// null table gives an empty list.
        /// </summary>
        internal static List<string> GetDistinctEventLogDataColumn(EventLogFilterColumn column, List<string> serverNames)
        {
            string serverCondition = ConstructServerListClause(serverNames);
            string command = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE ({2}) ORDER BY 1", column, SqlTableNames.selvetro_ev_EventLogData, serverCondition);

            DatabaseManager dbManquery = new DatabaseManager();
            var dt = dbManquery.ExecuteSQLQuery(RenreTroConnectionString, command);
            var result = new List<string>();
            if (dt != null)
            {
                result.AddRange(
                    from DataRow dr in dt.Rows
                    select Convert.ToString(dr[column.ToString()]));
            }

            return result;
        }

        internal static string GetEventLogDataMessage(string eventLogDataId)
        {
            SqlCommand selectCommand = new SqlCommand(
                                string.Format("SELECT [Message] FROM {0} WHERE Id = @id",
                                SqlTableNames.selvetro_ev_EventLogData)
                            );
            selectCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
            // The SqlGuid constructor throws FormatException when eventLogDataId is not a Guid
            // string.
            selectCommand.Parameters["@id"].Value = new SqlGuid(eventLogDataId);

            DatabaseManager dbManquery = new DatabaseManager();
            object result = dbManquery.ExecuteScalar(RenreTroConnectionString, selectCommand);

            // Only a database NULL becomes an empty string. Any other value is cast to string, so
            // a null reference comes back as null.
            if (result is DBNull)
            {
                return string.Empty;
            }
            else
            {
                return (string)result;
            }
        }
        /// <summary>
        /// The filter is on MS.EnvironmentId, so events whose ServerId has no monitored server get
        /// NULL there and are dropped despite the outer join. Only Id, EventId, Message, Computer
        /// and type are filled.
        /// </summary>
        public static EventLogDataCollection GetEventLogs(string whereClause, string environmentId)
        {
            StringBuilder selectCommand = new StringBuilder();
            selectCommand.Append("SELECT evData.Id,EventId,Message,Computer,[Type] as eventType from " + SqlTableNames.selvetro_ev_EventLogData + " evData ");
            selectCommand.Append("LEFT OUTER JOIN " + SqlTableNames.selvetro_ev_MonitoredServers + " MS ON evData.ServerId = MS.Id ");
            selectCommand.Append("WHERE MS.EnvironmentId = @environmentId ");
            // whereClause is appended as is after the environment condition, so it must be empty
            // or begin with a connector such as "AND".
            selectCommand.Append(" " + whereClause + " ");

            SqlCommand command = new SqlCommand(selectCommand.ToString());
            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            // A null environmentId is bound as an empty string, so only rows whose stored
            // EnvironmentId compares equal to '' can match.
            command.Parameters["@environmentId"].Value = environmentId ?? string.Empty;

            DatabaseManager dbManquery = new DatabaseManager();
            var dt = dbManquery.ExecuteSQLQuery(RenreTroConnectionString, command);
            var eventLogDatas = new EventLogDataCollection();
            foreach (DataRow row in dt.Rows)
            {
                EventLogData eventLogData = new EventLogData
                {
                    eventLogDataId = Convert.ToString(row["Id"]),
                    eventId = Convert.ToString(row["EventId"]),
                    message = Convert.ToString(row["Message"]),
                    computer = Convert.ToString(row["Computer"]),
                    type = Convert.ToString(row["eventType"]),
                 };
                eventLogDatas.Add(eventLogData);
            }
            return eventLogDatas;
        }

        /// <summary>
        /// Joins the names into Computer = '...' tests separated by OR. A null sequence throws in
        /// the foreach.
        /// </summary>
        private static string ConstructServerListClause(IEnumerable<string> serverNames)
        {
            string serverCondition = string.Empty;
            foreach (string serverName in serverNames)
            {
                // Names are trimmed and single quotes are doubled, so "o'db" becomes the literal
                // 'o''db'.
                serverCondition += string.Format("Computer = '{0}' or ", serverName.Trim().Replace("'", "''"));
            }

            // Strips the final " or ". For ["web1", "o'db"] the string "Computer = 'web1' or
            // Computer = 'o''db' or " becomes "Computer = 'web1' or Computer = 'o''db'". Trimming
            // stops at the closing quote because each term ends with one.
            serverCondition = serverCondition.TrimEnd('o', 'r', ' ');

            // No server in the group matches no event.
            return serverCondition.Length > 0 ? serverCondition : "1 = 0";
        }
    }
}
