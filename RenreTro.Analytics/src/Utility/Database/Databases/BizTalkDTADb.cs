/*
 * Lists artifact names recorded in a tracking database so callers can match ids to names. Each
 * listing method first calls GetTrackingDbDetails, which reads the tracking server and database
 * names from adm_Group in the environment's management database. It then opens a separate
 * integrated-security connection to that tracking database and reads id/name pairs into
 * in_ArtifactName objects. The id always lands in PortId and the name in PortName, whatever kind
 * of artifact is read. Every call repeats the management lookup, so listing several kinds costs
 * one extra query per kind.
 */
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.Analytics.Utility.Database.Databases
{
    /// <summary>
    /// Holds static queries only; nothing is cached between calls.
    /// </summary>
    internal class BizTalkDTADb
    {
        #region Get DTA
        /// <summary>
        /// Returns port id/name pairs from dta_PortName; integer ids are stored as their decimal
        /// string, so 17 becomes "17".
        /// </summary>
        internal static List<in_ArtifactName> GetDtaPorts(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            // Integrated security is fixed in this string, so the process identity needs read
            // access to the tracking database; DatabaseManager credentials are not used for this
            // connection.
            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                // NOLOCK reads without taking shared locks, so rows from uncommitted transactions
                // can appear, and rows may be missed or repeated while others write.
                string query = "SELECT [nPortId],[strPortName] FROM [dbo].[dta_PortName] WITH(NOLOCK)";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                // GetInt32 and GetString throw on a NULL cell, so one NULL id or name aborts the
                // whole listing.
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetInt32(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// Schema ids and names are also stored in PortId and PortName, so callers read them from
        /// those properties.
        /// </summary>
        internal static List<in_ArtifactName> GetDtaSchemas(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [nSchemaId], [strSchemaName] FROM [dbo].[dta_SchemaName] WITH(NOLOCK)";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetInt32(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// Adapter ids and names from dta_Adapter, in the same id/name shape as ports.
        /// </summary>
        internal static List<in_ArtifactName> GetAdapters(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [nAdapterId], [strAdapter] FROM [dbo].[dta_Adapter] WITH(NOLOCK)";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetInt32(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// Host ids and names from dta_Host, in the same shape.
        /// </summary>
        internal static List<in_ArtifactName> GetHosts(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [nHostId], [strHostName] FROM [dbo].[dta_Host] WITH(NOLOCK)";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetInt32(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// PortName here holds the strDBName column, the message box database name.
        /// </summary>
        internal static List<in_ArtifactName> GetMsgBoxes(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [nMessageBoxId],[strDBName] FROM [dbo].[dta_MessageBox] WITH(NOLOCK)";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetInt32(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// Returns only services of type Pipeline whose name is not 'Unknown'; ids are GUIDs
        /// rendered by Guid.ToString in the 36-character hyphenated form.
        /// </summary>
        internal static List<in_ArtifactName> GetPipelines(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [uidServiceId], [strServiceName] FROM [dbo].[dta_Services] WITH(NOLOCK) WHERE [strServiceName] != 'Unknown' and [strServiceType] = 'Pipeline'";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetGuid(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }

        /// <summary>
        /// Same dta_Services query as GetPipelines except that strServiceType must be
        /// 'Orchestration'.
        /// </summary>
        internal static List<in_ArtifactName> GetOrchestrations(selvetro_admin_BizTalkEnvironment environment)
        {
            List<in_ArtifactName> in_ArtifactList = new List<in_ArtifactName>();

            TrackingDb trackingDbDetails;

            trackingDbDetails = BizTalkDTADb.GetTrackingDbDetails(environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);

            using (SqlConnection con = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", trackingDbDetails.SqlInstanceName, trackingDbDetails.DatabaseName)))
            {
                string query = "SELECT [uidServiceId], [strServiceName] FROM [dbo].[dta_Services] WITH(NOLOCK) WHERE [strServiceName] != 'Unknown' and [strServiceType] = 'Orchestration'";

                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = query;
                cmd.Connection = con;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    in_ArtifactName artName = new in_ArtifactName();
                    artName.PortId = reader.GetGuid(0).ToString();
                    artName.PortName = reader.GetString(1);
                    in_ArtifactList.Add(artName);
                }
            }

            return in_ArtifactList;
        }
        #endregion

        /// <summary>
        /// Runs the management query through a default DatabaseManager, so it uses integrated
        /// security and the timeout from Constants. Only the first adm_Group row is read; with no
        /// rows the returned TrackingDb keeps its properties unset, and the listing methods then
        /// format those unset values into their connection string.
        /// </summary>
        internal static TrackingDb GetTrackingDbDetails(string mgmtDbSqlInstanceName, string mgmtDbName)
        {
            var dbManager = new DatabaseManager();
            var dataTable = dbManager.ExecuteSQLQuery(mgmtDbSqlInstanceName, mgmtDbName, "SELECT TrackingDBServerName,TrackingDBName FROM adm_Group WITH (NOLOCK)");
            TrackingDb trackingDbDetails = new TrackingDb();
            if (dataTable.Rows.Count > 0)
            {
                DataRow instanceInfo = dataTable.Rows[0];
                // Convert.ToString turns a NULL column into an empty string rather than null.
                trackingDbDetails.SqlInstanceName = System.Convert.ToString(instanceInfo["TrackingDBServerName"]);
                trackingDbDetails.DatabaseName = System.Convert.ToString(instanceInfo["TrackingDBName"]);
            }

            return trackingDbDetails;
        }
    }
}
