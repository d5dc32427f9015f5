/*
 * Builds a health snapshot for each monitored profile by querying the SQL Server database named by
 * the RenreTroConnectionString setting. GetMessageBoxViewerReport first finds the environment's
 * GUID from its name and management SQL instance. It then checks that the profile is registered
 * for that environment, is listed in the environment's schedule, and that a tool directory setting
 * exists. Only then does it read the newest execution's XML and count its errors and warnings; if
 * any check fails, the profile is reported as orphaned. ThresholdChecks afterwards turns those
 * counts and flags into a status for each profile.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.SqlTypes;


namespace SELVETRO.Plugin.Env.MessageBoxViewer
{
    internal class Helper
    {
        /// <summary>
        /// Read once when Helper is first used; if the entry is missing from the config file, the
        /// indexer returns null and the type initializer throws, so no member of Helper can then be
        /// called.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Fills only the measured values (counts, lastRunTime, isAnyMBVReportsPresent, isOrphaned)
        /// plus the id and name. The configured limits are not set here, so callers copy the fields
        /// they need onto their stored profile.
        /// </summary>
        internal static MonitoringMessageBoxViewerReport GetMessageBoxViewerReport(BizTalkEnvironmentSetting environment, string profileId, string profileName)
        {
            // Throws if no environment row matches, because GetEnvironmentId cannot parse an empty
            // result as a GUID.
            Guid environmentId = GetEnvironmentId(environment.Name, environment.MgmtDbSqlInstanceName);
            int totalProfileConfigFound = 0;
            MonitoringMessageBoxViewerReport monitoringMessageBoxViewerReport = new MonitoringMessageBoxViewerReport();

            var query = "SELECT COUNT(*) FROM [dbo].[selvetro_bhm_Profiles] WHERE EnvironmentId = @environmentId AND Id=@profileId";
            SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString);
            sqlConnection.Open();

            using (SqlCommand cmd = new SqlCommand(query, sqlConnection))
            {
                cmd.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

                cmd.Parameters.Add("@profileId", System.Data.SqlDbType.UniqueIdentifier);
                // new SqlGuid(string) parses the text, so a profileId that is not a valid GUID
                // throws FormatException before the query runs.
                cmd.Parameters["@profileId"].Value = new SqlGuid(profileId);

                // COUNT(*) always returns a row, so the scalar is never null; 0 means the profile
                // is not registered for this environment.
                totalProfileConfigFound = Convert.ToInt32(cmd.ExecuteScalar());
            }
            sqlConnection.Close();

            // && short-circuits, so the schedule lookup and the settings read only run once the
            // count is above 0. The schedule is matched with environment.Id as passed in, whereas
            // the count above used the GUID looked up by name.
            if (totalProfileConfigFound > 0 && IsProfileExistInSchedule(environment.Id, profileId) && (GetBHMToolDirecotry() != string.Empty))
            {
                monitoringMessageBoxViewerReport = GetBHMReportDetails(environmentId, profileId, profileName);
            }
            else
            {
                // Any failed condition yields an orphaned snapshot with zero counts and no
                // lastRunTime; ThresholdChecks and GetMonitorStatus both turn that into Warning.
                MonitoringMessageBoxViewerReport noReportConfigured = new MonitoringMessageBoxViewerReport();
                noReportConfigured.currentMaxCriticalErrors = 0;
                noReportConfigured.currentMaxNonCriticalErrors = 0;
                noReportConfigured.isAnyMBVReportsPresent = false;
                noReportConfigured.profileId = profileId;
                noReportConfigured.profileName = profileName;
                noReportConfigured.isOrphaned = true;
                return noReportConfigured;
            }

            return monitoringMessageBoxViewerReport;
        }

        private static bool IsProfileExistInSchedule(string environmentId, string profileId)
        {
            // ExecuteScalar reads only the first column of the first returned row.
            var query = "SELECT [SelectedProfiles] FROM [dbo].[selvetro_bhm_Schedule] WHERE EnvironmentId = @environmentId";

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                using (SqlCommand cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
                    var returnValue = cmd.ExecuteScalar();

                    if (returnValue != null)
                    {
                        // SelectedProfiles holds a JSON array of strings, and the whole text is
                        // lowercased before parsing. For example, ["ABC-1"] becomes ["abc-1"], so
                        // Contains matches only a profileId written in lowercase.
                        return (JsonConvert.DeserializeObject<List<string>>(returnValue.ToString().ToLower())).Contains(profileId);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        private static MonitoringMessageBoxViewerReport GetBHMReportDetails(Guid environmentId, string profileId, string profileName)
        {
            // Newest first by CreatedDateTime, so TOP(1) picks the latest run for this profile.
            var query = "SELECT TOP(1) [XmlContent] FROM [dbo].[selvetro_bhm_Executions] WHERE EnvironmentId = @environmentId AND BhmProfileId = @profileId ORDER BY CreatedDateTime DESC";
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add("@environmentId", System.Data.SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

                    cmd.Parameters.Add("@profileId", System.Data.SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@profileId"].Value = new SqlGuid(profileId);

                    object returnData = cmd.ExecuteScalar();

                    // No execution exists yet, but the profile is registered and scheduled, so
                    // isOrphaned stays false. The zero counts pass any limit of 0 or more.
                    if (returnData == null)
                    {
                        MonitoringMessageBoxViewerReport noProfileReportConfigured = new MonitoringMessageBoxViewerReport();
                        noProfileReportConfigured.currentMaxCriticalErrors = 0;
                        noProfileReportConfigured.currentMaxNonCriticalErrors = 0;
                        noProfileReportConfigured.isAnyMBVReportsPresent = false;
                        noProfileReportConfigured.profileId = profileId;
                        noProfileReportConfigured.profileName = profileName;
                        noProfileReportConfigured.isOrphaned = false;

                        return noProfileReportConfigured;
                    }

                    // XmlContent is cast to string and turned into an MBVReport; a non-string
                    // column value would make the cast throw.
                    var messageBoxViewerModel = SELVETRO.Plugin.Common.XmlSerializerHelper.DeserializeUTF32<MBVReport>((string)returnData);
                    MonitoringMessageBoxViewerReport monitoringMessageBoxViewerReport = new MonitoringMessageBoxViewerReport();
                    // errors maps to the critical count and warnings to the non-critical count; a
                    // report with 3 errors and 7 warnings gives 3 and 7. lastRunTime comes from
                    // the report's own createdDateTime, not from the row's CreatedDateTime.
                    monitoringMessageBoxViewerReport.currentMaxCriticalErrors = messageBoxViewerModel.errors.Count;
                    monitoringMessageBoxViewerReport.currentMaxNonCriticalErrors = messageBoxViewerModel.warnings.Count;
                    monitoringMessageBoxViewerReport.isAnyMBVReportsPresent = true;
                    monitoringMessageBoxViewerReport.profileId = profileId;
                    monitoringMessageBoxViewerReport.profileName = profileName;
                    monitoringMessageBoxViewerReport.lastRunTime = messageBoxViewerModel.createdDateTime;
                    monitoringMessageBoxViewerReport.isOrphaned = false;
                    sqlConnection.Close();
                    return monitoringMessageBoxViewerReport;
                }
            }
        }

        private static Guid GetEnvironmentId(string name, string mgmtDbSqlInstance)
        {
            string returnData = null;
            // Only the table name is formatted into the text; the values are bound as parameters.
            // A null name is sent as DBNull, and "= NULL" matches no row in SQL.
            var query = string.Format("SELECT EnvironmentId FROM {0} WHERE Name = @name AND BizTalkMgmtSqlInstance=@mgmtDbSqlInstance", "selvetro_admin_BizTalkEnvironment");
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.AddWithValue("@name", (object)name ?? DBNull.Value);
                    cmd.Parameters.AddWithValue("@mgmtDbSqlInstance", (object)mgmtDbSqlInstance ?? DBNull.Value);
                    // When no row is found, ExecuteScalar returns null and Convert.ToString gives
                    // an empty string, which makes new Guid throw FormatException.
                    returnData = Convert.ToString(cmd.ExecuteScalar());
                }
            }
            return new Guid(returnData);
        }

        /// <summary>
        /// Updates monitorStatus in place on each profile. An orphaned profile becomes Warning
        /// without its counts being compared. Otherwise the profile becomes Critical when either
        /// count is strictly above its limit: 6 errors against a limit of 5 gives Critical, while 5
        /// against 5 stays Healthy.
        /// </summary>
        public static void ThresholdChecks(MonitoringBHMProfileCollection configuredMonitoringBHMProfiles)
        {
            foreach (MonitoringMessageBoxViewerReport monitoringBHMProfile in configuredMonitoringBHMProfiles)
            {
                monitoringBHMProfile.monitorStatus = MonitorStatus.Healthy;
                if (monitoringBHMProfile.isOrphaned)
                    monitoringBHMProfile.monitorStatus = MonitorStatus.Warning;
                else if ((monitoringBHMProfile.currentMaxCriticalErrors > monitoringBHMProfile.maxCriticalErrors) || (monitoringBHMProfile.currentMaxNonCriticalErrors > monitoringBHMProfile.maxNonCriticalErrors))
                {
                    monitoringBHMProfile.monitorStatus = MonitorStatus.Critical;
                }
            }
        }

        /// <summary>
        /// Returns empty when the BHM_TOOL_DIRECTORY setting is missing, empty or whitespace-only.
        /// The caller only checks that the value is non-empty, not that the directory exists.
        /// </summary>
        private static string GetBHMToolDirecotry()
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmd = new SqlCommand(string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, "BHM_TOOL_DIRECTORY"), sqlConnection))
                {
                    object returnData = cmd.ExecuteScalar();

                    if (returnData == null || string.IsNullOrWhiteSpace((string)returnData))
                    {
                        return string.Empty;
                    }
                    return (string)returnData;
                }
            }
        }
    }
}
