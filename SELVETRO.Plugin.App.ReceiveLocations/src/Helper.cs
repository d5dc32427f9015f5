/*
 * Static helpers for receive-location monitoring. GetReceiveLocationCollection hands off to
 * ExplorerOMManager. GetTrackingDatabaseDetails reads the first adm_Group row from the management
 * database to find the tracking database, and the result is meant to be passed to
 * GetInstanceCount. GetInstanceCount counts tracked message events for one port name and URL
 * within a time window. Window bounds are converted to UTC and truncated to the minute before
 * querying. SQL connections here use integrated security with a 10-second timeout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.App.ReceiveLocations
{
    internal class Helper
    {
        internal static ReceiveLocationCollection GetReceiveLocationCollection(BizTalkEnvironmentSetting setting, string applicationName)
        {
            ExplorerOMManager explorerOmManager = new ExplorerOMManager(setting);
            var receiveLocations = explorerOmManager.GetReceiveLocations(applicationName);
            return receiveLocations;
        }

        /// <summary>
        /// fromDate is inclusive and toDate is exclusive. Both are converted by ConvertToUTCTime,
        /// so a window of 10:15:30 to 10:45:59 local becomes whole minutes at 10:15 and 10:45,
        /// shifted to UTC.
        /// </summary>
        internal static int GetInstanceCount(BizTalkDTADetail dtaDetail, string portName, string portUrl, DateTime fromDate,
            DateTime toDate)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT count(*) FROM dta_SchemaName sn with (nolock) ");
            sb.AppendLine(
                "JOIN [dbo].[dta_MessageInOutEvents] mioe with (nolock)ON mioe.nSchemaId = sn.nSchemaId AND mioe.dtTimestamp >= @fromDate AND mioe.dtTimestamp < @toDate ");
            // The WHERE condition on po.strPortName drops rows with no matching port, so only
            // events with a named port are counted.
            sb.AppendLine("LEFT JOIN [dbo].[dta_PortName] po with (nolock) ON po.nPortId = mioe.nPortId  ");
            sb.AppendLine("WHERE po.strPortName = @portName  ");
            // Only events with nStatus 0 and the exact URL given are counted.
            sb.AppendLine("AND nStatus= 0 AND mioe.strUrl = @portUrl ");
            int count;
            var connString = ConstructConnectionString(dtaDetail.SqlInstanceName, dtaDetail.DatabaseName);
            using (var sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand cmd = new SqlCommand(sb.ToString(), sqlConnection))
                {
                    // The values are bound as parameters, so the port name and URL are never
                    // spliced into the SQL text.
                    cmd.Parameters.AddWithValue("@fromDate", ConvertToUTCTime(fromDate));
                    cmd.Parameters.AddWithValue("@toDate", ConvertToUTCTime(toDate));
                    cmd.Parameters.AddWithValue("@portName", portName);
                    cmd.Parameters.AddWithValue("@portUrl", portUrl);

                    // Logs the SQL and the converted parameter values, which the logger then shows
                    // in UTC rather than local time.
                    LoggingHelper.Info(PluginName.ReceiveLocation, "Query SQL : " + sb);
                    LoggingHelper.Info(PluginName.ReceiveLocation, String.Format("Query Param - (UTC Converted) fromDate:{0}, toDate:{1}, portName:{2}, portUrl:{3} ",
                        ConvertToUTCTime(fromDate), ConvertToUTCTime(toDate), portName, portUrl));

                    // COUNT(*) returns a SQL int, so unboxing the scalar directly to int succeeds.
                    count = (int)cmd.ExecuteScalar();
                }
            }
            return count;
        }

        /// <summary>
        /// Reads only the first row of adm_Group. It throws a plain Exception when the table has no
        /// rows.
        /// </summary>
        internal static BizTalkDTADetail GetTrackingDatabaseDetails(BizTalkEnvironmentSetting setting)
        {
            BizTalkDTADetail dtaDetail = new BizTalkDTADetail();
            DataTable trackingTable = ExecuteSQLQuery(setting.MgmtDbSqlInstanceName, setting.MgmtDbName,
                "SELECT * FROM adm_Group WITH (NOLOCK)");
            if (trackingTable != null && trackingTable.Rows != null && trackingTable.Rows.Count > 0)
            {
                DataRow trackingRow = trackingTable.Rows[0];
                // Only the value 1 counts as enabled; any other number gives false.
                bool globalTrackingEnabled = Convert.ToInt32(trackingRow["GlobalTrackingOption"]) == 1;


                string sqlInstanceName = Convert.ToString(trackingRow["TrackingDBServerName"]);
                string databaseName = Convert.ToString(trackingRow["TrackingDBName"]);

                dtaDetail.SqlInstanceName = sqlInstanceName;
                dtaDetail.DatabaseName = databaseName;
                dtaDetail.IsGlobalTrackingEnabled = globalTrackingEnabled;
                return dtaDetail;
            }

            throw new Exception("DTA server and database name cannot be retrieved");
        }

        private static string ConstructConnectionString(string dbServer, string db)
        {
            return String.Format(@"Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi",
                dbServer, db, 10);
        }

        /// <summary>
        /// Loads the whole result into a DataTable and disposes the reader and connection before
        /// returning, so callers work on detached data.
        /// </summary>
        private static DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            var connString = ConstructConnectionString(dbServer, db);
            DataTable dataTable = new DataTable();
            using (var sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();

                using (SqlCommand cmd = new SqlCommand(queryString, sqlConnection))
                using (SqlDataReader dataReader = cmd.ExecuteReader())
                {
                    dataTable.Load(dataReader);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Example: 10:15:42.500 local in a UTC+2 zone becomes 08:15:42.500 UTC, then 08:15:42
        /// after the milliseconds are removed, then 08:15:00 after the seconds are removed.
        /// </summary>
        public static DateTime ConvertToUTCTime(DateTime dt)
        {
            DateTime utc = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
            //Remove milliseconds
            utc = utc.Subtract(new TimeSpan(0, 0, 0, 0, utc.Millisecond));
            //Remove seconds
            utc = utc.Subtract(new TimeSpan(0, 0, 0, utc.Second));
            return utc;
        }

        public static DateTime ConvertToLocalTime(DateTime dt)
        {
            // Treats dt as UTC and returns it in the machine's local time zone; no truncation is
            // applied here.
            return TimeZoneInfo.ConvertTimeFromUtc(dt, TimeZoneInfo.Local);
        }
    }

    /// <summary>
    /// Filled by GetTrackingDatabaseDetails. GetInstanceCount uses only SqlInstanceName and
    /// DatabaseName.
    /// </summary>
    internal class BizTalkDTADetail
    {
        public string SqlInstanceName { get; set; }
        public string DatabaseName { get; set; }
        public bool IsGlobalTrackingEnabled { get; set; }
    }
}
