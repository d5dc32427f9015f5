/*
 * Runs the plugins' SQL against the product database through DatabaseAccessManager, building every
 * query as a parameterized SqlCommand. The auto-correct methods all share one shape of filter:
 * ArtifactFilter supplies the WHERE clause with or without the alarm, and ArtifactCommand and
 * MonitorCommand add the matching parameters. This keeps the query text and its parameters in
 * step. The count lifecycle is an upsert by IncreaseAutoCorrectCount, reads through the
 * GetAutoCorrect methods, and deletion by ResetAutoCorrectCount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using Zalvofen.RenreTro.Common.Database;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// Product database calls of the plug-ins: the auto-correct counters kept per alarm, monitor and
    /// artifact in selvetro_alert_Monitor_AutoCorrection, the auto-correct reset interval, the
    /// environment's SQL servers, and the server names of an integration server group.
    /// An artifact is keyed by its name and a second name (server or assembly name, may be empty).
    /// </summary>
    public static class DatabaseManager
    {
        private const string AutoCorrectResetIntervalKey = "AUTOCORRECT_RESET_INTERVAL";
        private const int AutoCorrectResetIntervalDefault = 10;
        private const string CommaSeparatedSqlServersKey = "COMMA_SEPARATED_SQL_SERVERS";

        /// <summary>
        /// Every call reads the connection string from DatabaseAccessManager, so a change made
        /// there is used by the next query.
        /// </summary>
        private static string RenreTroConnectionString
        {
            get { return DatabaseAccessManager.RenreTroConnectionString; }
        }

        public static DataTable ExecuteSQLQuery(string connectionString, SqlCommand cmd)
        {
            return new DatabaseAccessManager().ExecuteSQLQuery(connectionString, cmd);
        }

        public static object ExecuteScalar(string connectionString, string query)
        {
            return new DatabaseAccessManager().ExecuteScalar(connectionString, query);
        }

        /// <summary>
        /// Current counts of every artifact of the monitor over all alarms, keyed by name + second
        /// name. A non-empty artifactName narrows it to that artifact.
        /// </summary>
        public static Dictionary<string, int> GetAllCurrentAutoCorrectCount(Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName)
        {
            // The counts are summed over every alarm of the monitor, because no @alarmId is
            // passed. Each (ArtifactName, ArtifactAdditionalName) pair gives one row. The clause
            // "@artifactName = ''" turns the name filter off when no artifact is given.
            var cmd = MonitorCommand(string.Format(
                "SELECT [ArtifactName], [ArtifactAdditionalName], SUM([AutoCorrectCount]) AS [AutoCorrectCount] FROM {0} " +
                "WHERE [EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName " +
                "AND (@artifactName = '' OR [ArtifactName] = @artifactName) GROUP BY [ArtifactName], [ArtifactAdditionalName]",
                SqlTableNames.selvetro_alert_Monitor_AutoCorrection), null, environmentId, monitorGroupType, monitorGroupName, monitorName);
            // A null name becomes an empty string, which turns the artifact filter off rather than
            // matching a NULL column.
            cmd.Parameters.AddWithValue("@artifactName", artifactName ?? string.Empty);

            var counts = new Dictionary<string, int>();
            foreach (DataRow row in ExecuteSQLQuery(RenreTroConnectionString, cmd).Rows)
            {
                // The key is the two names joined with no separator. Example: "orders" with
                // additional name "" gives key "orders". When two rows produce the same key, the
                // indexer lets the later row overwrite the earlier one instead of throwing.
                counts[Convert.ToString(row["ArtifactName"]) + Convert.ToString(row["ArtifactAdditionalName"])] = Convert.ToInt32(row["AutoCorrectCount"]);
            }
            return counts;
        }

        public static int GetAutoCorrectCount(Guid alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // This overload is limited to one alarm through ArtifactFilter(true), so the alarm id
            // is both passed and filtered on.
            var cmd = ArtifactCommand("SELECT SUM([AutoCorrectCount]) FROM {0} WHERE " + ArtifactFilter(true), alarmId, environmentId, monitorGroupType, monitorGroupName, monitorName, artifactName, artifactAdditionalName);
            var result = new DatabaseAccessManager().ExecuteScalar(RenreTroConnectionString, cmd);
            // SUM over no rows returns SQL NULL, which arrives as DBNull. Either that or a null
            // result maps to 0, so an artifact that was never corrected counts as 0.
            return result == null || result == DBNull.Value ? 0 : Convert.ToInt32(result);
        }

        /// <summary>
        /// The artifact's count over all alarms of the monitor.
        /// </summary>
        public static int GetAutoCorrectCount(Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // A null alarm id leaves out @alarmId, which matches ArtifactFilter(false) having no
            // alarm condition. The sum then covers every alarm of the monitor.
            var cmd = ArtifactCommand("SELECT SUM([AutoCorrectCount]) FROM {0} WHERE " + ArtifactFilter(false), null, environmentId, monitorGroupType, monitorGroupName, monitorName, artifactName, artifactAdditionalName);
            var result = new DatabaseAccessManager().ExecuteScalar(RenreTroConnectionString, cmd);
            return result == null || result == DBNull.Value ? 0 : Convert.ToInt32(result);
        }

        /// <summary>
        /// Count and last execution time (UTC) of the artifact under the AutoCorrectConstant keys;
        /// empty when the artifact was never auto-corrected.
        /// </summary>
        public static Dictionary<string, string> GetAutoCorrectDetails(Guid alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // Only the first matching row is read. Nothing is returned when no row exists, and
            // callers then get an empty dictionary.
            var cmd = ArtifactCommand("SELECT TOP(1) [AutoCorrectCount], [LastExecutionTime] FROM {0} WHERE " + ArtifactFilter(true), alarmId, environmentId, monitorGroupType, monitorGroupName, monitorName, artifactName, artifactAdditionalName);
            var details = new Dictionary<string, string>();
            var table = ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (table.Rows.Count > 0)
            {
                // Both values are stored as strings, using the default string conversion of the
                // database values, so callers have to parse the count and the UTC time back
                // themselves.
                details.Add(AutoCorrectConstant.autoCorrectCount, Convert.ToString(table.Rows[0]["AutoCorrectCount"]));
                details.Add(AutoCorrectConstant.autoCorrectLastExecutionTime, Convert.ToString(table.Rows[0]["LastExecutionTime"]));
            }
            return details;
        }

        public static void IncreaseAutoCorrectCount(Guid alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // This is an upsert. The UPDATE increments the count and stamps the UTC time. When it
            // touched no row, @@ROWCOUNT is 0 and a new row is inserted with count 1. Example: the
            // first call inserts 1, and later calls raise it to 2, then 3.
            var cmd = ArtifactCommand(
                "UPDATE {0} SET [AutoCorrectCount] = [AutoCorrectCount] + 1, [LastExecutionTime] = GETUTCDATE() WHERE " + ArtifactFilter(true) + "; " +
                "IF @@ROWCOUNT = 0 INSERT INTO {0} ([AlarmId],[EnvironmentId],[MonitorGroupType],[MonitorGroupName],[MonitorName],[ArtifactName],[ArtifactAdditionalName],[AutoCorrectCount],[LastExecutionTime]) " +
                "VALUES (@alarmId, @environmentId, @monitorGroupType, @monitorGroupName, @monitorName, @artifactName, @artifactAdditionalName, 1, GETUTCDATE())",
                alarmId, environmentId, monitorGroupType, monitorGroupName, monitorName, artifactName, artifactAdditionalName);
            new DatabaseAccessManager().ExecuteNonQuery(RenreTroConnectionString, cmd);
        }

        public static void ResetAutoCorrectCount(Guid alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // Deleting the row, rather than setting the count to zero, means the next increment
            // inserts a fresh row with count 1. Until then GetAutoCorrectDetails returns an empty
            // dictionary.
            var cmd = ArtifactCommand("DELETE FROM {0} WHERE " + ArtifactFilter(true), alarmId, environmentId, monitorGroupType, monitorGroupName, monitorName, artifactName, artifactAdditionalName);
            new DatabaseAccessManager().ExecuteNonQuery(RenreTroConnectionString, cmd);
        }

        /// <summary>
        /// Minutes after which an exhausted auto-correct count is reset (global property, default 10).
        /// </summary>
        public static int GetAutoCorrectResetInterval()
        {
            var cmd = new SqlCommand(string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = @settingKey", SqlTableNames.selvetro_admin_GlobalProperties));
            cmd.Parameters.AddWithValue("@settingKey", AutoCorrectResetIntervalKey);
            var result = new DatabaseAccessManager().ExecuteScalar(RenreTroConnectionString, cmd);
            // When no property row exists, ExecuteScalar gives null and the default of 10 minutes
            // is used. A stored value is converted as is.
            return result == null ? AutoCorrectResetIntervalDefault : Convert.ToInt32(result);
        }

        /// <summary>
        /// The SQL servers configured for the environment (stored as the serialized node list of the
        /// additional monitoring sections); empty when none is stored.
        /// </summary>
        public static List<string> GetSQLServerName(Guid environmentId)
        {
            // The setting is read per environment. Its value is an XML document, not plain
            // comma-separated text.
            var cmd = new SqlCommand(string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = @settingKey AND EnvironmentId = @environmentId", SqlTableNames.selvetro_alert_AdditionalMonitoringSections));
            cmd.Parameters.AddWithValue("@settingKey", CommaSeparatedSqlServersKey);
            cmd.Parameters.AddWithValue("@environmentId", environmentId);
            var value = new DatabaseAccessManager().ExecuteScalar(RenreTroConnectionString, cmd);
            var serverNames = new List<string>();
            if (value == null || value == DBNull.Value) return serverNames;

            var document = new XmlDocument();
            // The value is loaded with XmlDocument.LoadXml, which throws XmlException on malformed
            // text. An empty list is returned only for a missing or NULL value.
            document.LoadXml((string)value);
            // Every serverName element is collected in document order, at any depth.
            foreach (XmlNode node in document.GetElementsByTagName("serverName"))
            {
                serverNames.Add(node.InnerText);
            }
            return serverNames;
        }

        /// <summary>
        /// The servers of the integration server group, read from its management database.
        /// </summary>
        public static List<string> GetBizTalkServerNames(string connectionString)
        {
            var serverNames = new List<string>();
            // The query runs against the connection string given, not the product database. WITH
            // (NOLOCK) reads without taking shared locks, so uncommitted rows may be seen.
            foreach (DataRow row in new DatabaseAccessManager().ExecuteSQLQuery(connectionString, "SELECT Name FROM adm_Server WITH (NOLOCK)").Rows)
            {
                serverNames.Add(Convert.ToString(row["Name"]));
            }
            return serverNames;
        }

        private static string ArtifactFilter(bool withAlarm)
        {
            return (withAlarm ? "[AlarmId] = @alarmId AND " : string.Empty) +
                "[EnvironmentId] = @environmentId AND [MonitorGroupType] = @monitorGroupType AND [MonitorGroupName] = @monitorGroupName AND [MonitorName] = @monitorName " +
                "AND [ArtifactName] = @artifactName AND [ArtifactAdditionalName] = @artifactAdditionalName";
        }

        private static SqlCommand ArtifactCommand(string query, Guid? alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string artifactName, string artifactAdditionalName)
        {
            // The {0} in the query is replaced with the auto-correction table name before any
            // parameters are attached, which is why callers write {0} in their SQL.
            var cmd = MonitorCommand(string.Format(query, SqlTableNames.selvetro_alert_Monitor_AutoCorrection), alarmId, environmentId, monitorGroupType, monitorGroupName, monitorName);
            cmd.Parameters.AddWithValue("@artifactName", artifactName ?? string.Empty);
            // Null names are stored and matched as empty strings. This is why the Service Bus
            // monitor's string.Empty additional name lines up with keys built elsewhere.
            cmd.Parameters.AddWithValue("@artifactAdditionalName", artifactAdditionalName ?? string.Empty);
            return cmd;
        }

        private static SqlCommand MonitorCommand(string query, Guid? alarmId, Guid environmentId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName)
        {
            var cmd = new SqlCommand(query);
            if (alarmId.HasValue)
                cmd.Parameters.AddWithValue("@alarmId", alarmId.Value);
            cmd.Parameters.AddWithValue("@environmentId", environmentId);
            // The group type is stored as its enum name text, so renaming an enum member would
            // stop existing rows from matching.
            cmd.Parameters.AddWithValue("@monitorGroupType", monitorGroupType.ToString());
            cmd.Parameters.AddWithValue("@monitorGroupName", monitorGroupName);
            cmd.Parameters.AddWithValue("@monitorName", monitorName);
            return cmd;
        }
    }
}
