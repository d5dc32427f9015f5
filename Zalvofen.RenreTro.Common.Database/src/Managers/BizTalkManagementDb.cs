/*
 * Gathers the names of the databases that belong to a BizTalk setup. It reads them from the
 * management database and the BAM metadata, and it also covers the tool's own database and the
 * databases behind a per-environment ESB connection string. GetBizTalkRelatedDatabases drives the
 * work and uses GetDatabaseFileSizes as a probe: a database is added only when both its data and
 * log file sizes come back above zero, because that method leaves -1 after any failure.
 * GetEsbExceptionDBConnString supplies the server on which the two ESB databases are probed.
 * Connections to named servers go through a default DatabaseAccessManager, which means integrated
 * security and a 7-second connection timeout.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Zalvofen.RenreTro.Common.Database.Managers
{
    public class BizTalkManagementDb
    {
        /// <summary>
        /// This class's own copy of the tool's connection string, read from config when the type is
        /// first used.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Errors reaching the management database or the BAM database propagate to the caller;
        /// only the file-size probes swallow their failures. The final Distinct removes repeated
        /// names using case-sensitive comparison.
        /// </summary>
        public static List<string> GetBizTalkRelatedDatabases(string environmentId, string mgmtDbName, string mgmtSQLInstanceName)
        {
            List<string> databaseList = new List<string>();
            DatabaseAccessManager da = new DatabaseAccessManager();
            #region Fetching BizTalk related databases

            string mgmtConStr = da.ConstructConnectionString(mgmtSQLInstanceName, mgmtDbName);
            // UNION ALL keeps names that appear in both tables; the final Distinct removes such
            // repeats.
            string query = "SELECT DatabaseName FROM [dbo].[adm_OtherDatabases] UNION ALL SELECT DBName as DatabaseName FROM [dbo].[adm_MessageBox]";
            using (SqlConnection conn = new SqlConnection(mgmtConStr))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Column 0 is the only column. A NULL name becomes an empty string,
                        // because DBNull.ToString returns an empty string.
                        databaseList.Add(reader.GetValue(0).ToString());
                    }
                }
                conn.Close();
            }

            SqlConnectionStringBuilder sqlConnectionStringBuilderBiz360 = new SqlConnectionStringBuilder(RenreTroConnectionString);
            // The tool's own database is looked up on the server named in its connection string.
            string dbName_Renretro = sqlConnectionStringBuilderBiz360.InitialCatalog;
            // Despite their names, the _Renretro variables receive the data-file values and the
            // _Mgmt variables the log-file values. All four are reused for every probe below.
            SELVETRO.Common.EntityObjects.Plugin.ChoiceYesNoUnknown autogrowthEnabled_Renretro, autogrowthEnabled_Mgmt;
            int dbSize_Renretro, dbSize_Mgmt;
            GetDatabaseFileSizes(sqlConnectionStringBuilderBiz360.DataSource, dbName_Renretro, out autogrowthEnabled_Renretro, out autogrowthEnabled_Mgmt, out dbSize_Renretro, out dbSize_Mgmt);
            // Both sizes above zero means the probe succeeded and found both a data file and a log
            // file. Sizes are whole megabytes, so a file under 1 MB also fails this test: for
            // example, 100 pages give 800/1024 = 0.
            if (dbSize_Renretro > 0 && dbSize_Mgmt > 0)
            {
                databaseList.Add(dbName_Renretro);
            }

            GetDatabaseFileSizes(mgmtSQLInstanceName, mgmtDbName, out autogrowthEnabled_Renretro, out autogrowthEnabled_Mgmt, out dbSize_Renretro, out dbSize_Mgmt);
            if (dbSize_Renretro > 0 && dbSize_Mgmt > 0)
            {
                databaseList.Add(mgmtDbName);
            }



            // Only the first row of adm_Group is read below; its columns name the tracking and BAM
            // databases and their servers.
            string getTrackingDB = @"SELECT * FROM adm_Group WITH (NOLOCK)";
            DataTable dtAdmGroup = da.ExecuteSQLQuery(mgmtSQLInstanceName, mgmtDbName, getTrackingDB);
            if (dtAdmGroup.Rows.Count > 0)
            {
                DataRow dr = dtAdmGroup.Rows[0];

                #region Get From adm_Group
                /* Get the Tracking Db Name and Server Name */
                string trackingDbName = Convert.ToString(dr["TrackingDBName"]);
                string trackingDbServerName = Convert.ToString(dr["TrackingDBServerName"]);

                // An empty tracking database name skips the probe. The server name is used exactly
                // as stored.
                if (!string.IsNullOrEmpty(trackingDbName))
                {
                    GetDatabaseFileSizes(trackingDbServerName, trackingDbName, out autogrowthEnabled_Renretro, out autogrowthEnabled_Mgmt, out dbSize_Renretro, out dbSize_Mgmt);
                    if (dbSize_Renretro > 0 && dbSize_Mgmt > 0)
                    {
                        databaseList.Add(trackingDbName);
                    }
                }

                /* Get the Bam archive db name and Star Schema db name */
                string bamAnalysisDbName = Convert.ToString(dr["BamDBName"]);
                string bamAnalysisServerName = Convert.ToString(dr["BamDBServerName"]);

                if (!string.IsNullOrEmpty(bamAnalysisDbName))
                {
                    // The BAM primary database is added without a size probe, unlike the tracking
                    // database.
                    databaseList.Add(bamAnalysisDbName);
                    if (!string.IsNullOrEmpty(bamAnalysisDbName))
                    {
                        // Asks bam_Metadata_GetProperty for the DatabaseName property in the
                        // ArchivingDatabase scope. Convert.ToString maps a null or DBNull result
                        // to an empty string, in which case nothing is added.
                        SqlCommand cmd = new SqlCommand("bam_Metadata_GetProperty");
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@propertyName", "DatabaseName");
                        cmd.Parameters.AddWithValue("@scope", "ArchivingDatabase");
                      
                        string connection1 = da.ConstructConnectionString(bamAnalysisServerName, bamAnalysisDbName);
                        /* Returns the Archive db (if it's present) */
                        string archiveBamdb = Convert.ToString(da.ExecuteScalar(connection1, cmd));
                        if (!string.IsNullOrEmpty(archiveBamdb))
                        {
                            databaseList.Add(archiveBamdb);
                        }

                        // Each returned row adds one name. The analysis and star-schema databases
                        // share the DatabaseName property and differ only by Scope.
                        string strQuery = "SELECT PropertyValue FROM dbo.bam_Metadata_Properties where Scope in ('AnalysisDatabase','StarSchemaDatabase') AND PropertyName ='DatabaseName'";
                        using (SqlConnection connection = new SqlConnection(connection1))
                        {
                            connection.Open();
                            using (SqlCommand objCommand = new SqlCommand(strQuery, connection))
                            {
                                SqlDataReader reader = objCommand.ExecuteReader();
                                while (reader.Read())
                                {
                                    databaseList.Add(reader.GetValue(0).ToString());
                                }
                            }
                            connection.Close();
                        }
                    }
                }
                #endregion
            }

            /* EsbExceptionDb metadata */
            string esbExceptionConnString = GetEsbExceptionDBConnString(environmentId);
            // Only the server part of the ESB connection string is used. The two database names
            // are fixed, and each is added only if its probe succeeds on that server.
            if (!string.IsNullOrEmpty(esbExceptionConnString))
            {
                SqlConnectionStringBuilder scb = new SqlConnectionStringBuilder(esbExceptionConnString);
                string serverName = scb.DataSource;
                string esbExceptionDbName = "EsbExceptionDb";
                string esbItineraryDbName = "EsbItineraryDb";
                GetDatabaseFileSizes(serverName, esbExceptionDbName, out autogrowthEnabled_Renretro, out autogrowthEnabled_Mgmt, out dbSize_Renretro, out dbSize_Mgmt);
                if (dbSize_Renretro > 0 && dbSize_Mgmt > 0)
                {
                    databaseList.Add(esbExceptionDbName);
                }

                GetDatabaseFileSizes(serverName, esbItineraryDbName, out autogrowthEnabled_Renretro, out autogrowthEnabled_Mgmt, out dbSize_Renretro, out dbSize_Mgmt);
                if (dbSize_Renretro > 0 && dbSize_Mgmt > 0)
                {
                    databaseList.Add(esbItineraryDbName);
                }
            }

            #endregion

            return databaseList.Distinct().ToList();
        }


        /// <summary>
        /// Reads sys.database_files in the given database. Rows of type 0 set the data-file values
        /// and rows of type 1 set the log-file values; other file types are ignored. When there are
        /// several files of one type, the last row read wins, and a growth of 0 means autogrowth is
        /// off. Any exception leaves the defaults of UNKNOWN and -1.
        /// </summary>
        public static void GetDatabaseFileSizes(string sqlServerInstanceName, string dbName, out ChoiceYesNoUnknown datafileIsAutogrowthEnabled, out ChoiceYesNoUnknown logfileIsAutogrowthEnabled, out int datafileSizeInMB, out int logfileSizeInMB)
        {
            logfileIsAutogrowthEnabled = ChoiceYesNoUnknown.UNKNOWN;
            datafileIsAutogrowthEnabled = ChoiceYesNoUnknown.UNKNOWN;
            datafileSizeInMB = -1;
            logfileSizeInMB = -1;

            DatabaseAccessManager da = new DatabaseAccessManager();
            try
            {
                // size counts 8 KB pages, so integer arithmetic turns 1280 pages into
                // (1280*8)/1024 = 10 MB.
                DataTable dtDatabases = da.ExecuteSQLQuery(sqlServerInstanceName, dbName, "SELECT [type], growth, is_percent_growth, (size*8)/1024 SizeMB FROM sys.database_files");
                if (dtDatabases != null && dtDatabases.Rows != null)
                {
                    foreach (DataRow drDatabase in dtDatabases.Rows)
                    {
                        switch (Convert.ToInt32(drDatabase["type"]))
                        {
                            case 0: //datafile
                                datafileIsAutogrowthEnabled = (Convert.ToInt32(drDatabase["growth"]) == 0 ? ChoiceYesNoUnknown.NO : ChoiceYesNoUnknown.YES);
                                datafileSizeInMB = Convert.ToInt32(drDatabase["SizeMB"]);                                
                                break;
                            case 1://logfile
                                logfileIsAutogrowthEnabled = (Convert.ToInt32(drDatabase["growth"]) == 0 ? ChoiceYesNoUnknown.NO : ChoiceYesNoUnknown.YES);
                                logfileSizeInMB = Convert.ToInt32(drDatabase["SizeMB"]);                                
                                break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /* EsbExceptionDb metadata */
        internal static string GetEsbExceptionDBConnString(string environmentId)
        {
            // The table name is concatenated in from SqlTableNames, while the environment id is
            // passed as a SQL parameter.
            SqlCommand cmd = new SqlCommand(
                string.Format("SELECT EsbExceptionDbConnString FROM " + SqlTableNames.selvetro_admin_EsbExceptionDb + @" WHERE EnvironmentId = @environmentId"));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // new SqlGuid(string) throws FormatException when environmentId is not a GUID, and it
            // does so before any connection opens.
            cmd.Parameters["@environmentId"].Value = new System.Data.SqlTypes.SqlGuid(environmentId);

            object result = null;
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                cmd.Connection = conn;
                // ExecuteScalar takes only the first column of the first row, so if an environment
                // has several rows, only one string is returned.
                result = cmd.ExecuteScalar();
                conn.Close();
            }
            if (result == null || result == DBNull.Value)
            {
                return null;
            }
            // Returns null for no row or a SQL NULL value.
            return (string)result;
        }
    }
}
