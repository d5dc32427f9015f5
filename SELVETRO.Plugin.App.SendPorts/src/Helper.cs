/*
 * Serves the send port plug-in: it lists an application's send ports through ExplorerOMManager and
 * counts tracked outgoing messages for a port in the tracking database. GetTrackingDatabaseDetails
 * reads the tracking server and database names from the management database, and GetInstanceCount
 * uses that result to build its own connection. Both queries run through
 * DatabaseManager.ExecuteSQLQuery with a connection string built here, using Windows
 * authentication and a 10-second timeout.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.App.SendPorts
{
    /// <summary>
    /// The send port counterpart of the receive location plug-in's Helper: ports through the
    /// catalog, process monitoring counts from the tracking database (queried through 012's DatabaseManager).
    /// </summary>
    internal class Helper
    {
        internal static SendPortCollection GetSendPortCollection(BizTalkEnvironmentSetting setting, string applicationName)
        {
            ExplorerOMManager explorerOmManager = new ExplorerOMManager(setting);
            return explorerOmManager.GetSendPorts(applicationName);
        }

        /// <summary>
        /// Counts tracked outgoing messages (nStatus 1) for one port name between fromDate and
        /// toDate; the URL is matched only for a static port, as a dynamic port has none of its own.
        /// </summary>
        internal static int GetInstanceCount(BizTalkDTADetail dtaDetail, string portName, string portUrl, DateTime fromDate,
            DateTime toDate, bool isDynamic)
        {
            StringBuilder sb = new StringBuilder();
            // The tables are read with nolock, so the count can include rows from transactions
            // that have not yet committed.
            sb.AppendLine("SELECT count(*) FROM dta_SchemaName sn with (nolock) ");
            // The time window is half-open: it includes fromDate and excludes toDate, so
            // back-to-back windows that share a boundary never count the same event twice.
            sb.AppendLine(
                "JOIN [dbo].[dta_MessageInOutEvents] mioe with (nolock)ON mioe.nSchemaId = sn.nSchemaId AND mioe.dtTimestamp >= @fromDate AND mioe.dtTimestamp < @toDate ");
            sb.AppendLine("LEFT JOIN [dbo].[dta_PortName] po with (nolock) ON po.nPortId = mioe.nPortId  ");
            // The WHERE test on po.strPortName drops rows that have no matching port name, so the
            // LEFT JOIN keeps only events that belong to the named port.
            sb.AppendLine("WHERE nStatus=1 AND po.strPortName = @portName  ");
            // The URL condition and its parameter are added under the same test, so the parameters
            // always match the placeholders in the text.
            if (!isDynamic)
            {
                sb.AppendLine("AND mioe.strUrl = @portUrl ");
            }
            using (SqlCommand cmd = new SqlCommand(sb.ToString()))
            {
                // Both bounds are converted to UTC and cut down to the whole minute before
                // binding, so they line up with the minute-precision values written to the log.
                cmd.Parameters.AddWithValue("@fromDate", ConvertToUTCTime(fromDate));
                cmd.Parameters.AddWithValue("@toDate", ConvertToUTCTime(toDate));
                cmd.Parameters.AddWithValue("@portName", portName);
                if (!isDynamic)
                {
                    cmd.Parameters.AddWithValue("@portUrl", portUrl);
                }

                // The command text holds only placeholders, so the converted parameter values are
                // logged on a separate line.
                LoggingHelper.Info(PluginName.SendPort, "Query SQL : " + sb);
                LoggingHelper.Info(PluginName.SendPort, String.Format("Query Param - (UTC Converted) fromDate:{0}, toDate:{1}, portName:{2}, portUrl:{3}, isDynamic:{4} ",
                    ConvertToUTCTime(fromDate), ConvertToUTCTime(toDate), portName, portUrl, isDynamic));

                // count(*) always returns exactly one row, which is 0 when nothing matches, and
                // its value is an int in SQL Server, so Rows[0][0] can be unboxed straight to int.
                return (int)DatabaseManager.ExecuteSQLQuery(ConstructConnectionString(dtaDetail.SqlInstanceName, dtaDetail.DatabaseName), cmd).Rows[0][0];
            }
        }

        /// <summary>
        /// Only the first row of adm_Group is used and any further rows are ignored; an empty table
        /// throws instead of returning partial details.
        /// </summary>
        internal static BizTalkDTADetail GetTrackingDatabaseDetails(BizTalkEnvironmentSetting setting)
        {
            BizTalkDTADetail dtaDetail = new BizTalkDTADetail();
            DataTable trackingTable = DatabaseManager.ExecuteSQLQuery(ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName),
                new SqlCommand("SELECT * FROM adm_Group WITH (NOLOCK)"));
            if (trackingTable.Rows.Count > 0)
            {
                DataRow trackingRow = trackingTable.Rows[0];
                // Convert.ToString turns a DBNull column into an empty string, but Convert.ToInt32
                // on a DBNull GlobalTrackingOption throws. Tracking counts as enabled only when
                // the value is exactly 1.
                dtaDetail.SqlInstanceName = Convert.ToString(trackingRow["TrackingDBServerName"]);
                dtaDetail.DatabaseName = Convert.ToString(trackingRow["TrackingDBName"]);
                dtaDetail.IsGlobalTrackingEnabled = Convert.ToInt32(trackingRow["GlobalTrackingOption"]) == 1;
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
        /// The input is treated as local time, and a DateTime whose Kind is Utc makes
        /// ConvertTimeToUtc throw. For example, 14:07:33.250 local at UTC+2 becomes 12:07:33.250,
        /// and removing the milliseconds and then the seconds gives 12:07:00.
        /// </summary>
        private static DateTime ConvertToUTCTime(DateTime dt)
        {
            DateTime utc = TimeZoneInfo.ConvertTimeToUtc(dt, TimeZoneInfo.Local);
            //Remove milliseconds
            utc = utc.Subtract(new TimeSpan(0, 0, 0, 0, utc.Millisecond));
            //Remove seconds
            utc = utc.Subtract(new TimeSpan(0, 0, 0, utc.Second));
            return utc;
        }
    }

    /// <summary>
    /// Carries the tracking server, the database name and the global tracking flag from
    /// GetTrackingDatabaseDetails to GetInstanceCount.
    /// </summary>
    internal class BizTalkDTADetail
    {
        public string SqlInstanceName { get; set; }
        public string DatabaseName { get; set; }
        public bool IsGlobalTrackingEnabled { get; set; }
    }
}
