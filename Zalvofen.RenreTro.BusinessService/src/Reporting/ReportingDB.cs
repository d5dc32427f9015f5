/*
 * Reads and writes the reporting store that holds dashboards, email schedules, archived reports
 * and report history. It also gathers performance, disk-usage, table-size and event-log figures
 * for charts and reports. Each public method builds its own SQL text or stored-procedure command,
 * passes it with a connection string to a newly created Managers.Database.DatabaseManager, and
 * maps the returned DataTable, DataSet or scalar onto entity objects. Most calls go to the one
 * application database named by the static connection string. The disk, table-size and ad-hoc
 * query methods instead connect directly to other SQL Server databases, using Windows integrated
 * security or supplied credentials. Dashboards point to schedules through ScheduleId and archived
 * reports point to dashboards through ReportID, so deleting a schedule or a dashboard also changes
 * or removes those dependent rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Linq;
using System.Configuration;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Analytics;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Linq;
using System.Text;
using AuthenticationMode = SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.AuthenticationMode;

namespace Zalvofen.RenreTro.BusinessService.Reporting
{
    /// <summary>
    /// No instance fields exist and nothing is cached between calls, so an instance can be shared
    /// or created per call and its methods can run in any order; the connection string below is the
    /// only shared state.
    /// </summary>
    public class ReportingDB
    {
        /// <summary>
        /// Read once, when the type is first used. If the named entry is missing from
        /// configuration, the indexer yields null and reading ConnectionString throws. From then on
        /// every use of the class fails with a TypeInitializationException instead of reaching the
        /// database.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region Environment

        /// <summary>
        /// Disable an existing environment.
        /// </summary>
        /// <param name="envId"></param>
        /// <returns></returns>
        public static int DisableEnvironment(string envId)
        {
            // Sets IsActive to 0 instead of deleting the row, so dashboards, schedules and history
            // keyed by this environment stay in place; the table name comes from SqlTableNames and
            // is formatted into the statement text.
            var sqlCommand = new SqlCommand(string.Format("UPDATE {0} SET [IsActive] = 0 WHERE [EnvironmentId] = @envId", SqlTableNames.selvetro_admin_BizTalkEnvironment));
            // new Guid runs before any database work. A value that is not in GUID form throws
            // FormatException and null throws ArgumentNullException, so a bad id never reaches the
            // UPDATE.
            sqlCommand.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(envId);
            var databaseManager = new Managers.Database.DatabaseManager();
            // Returns whatever DatabaseManager.ExecuteNonQuery reports for the UPDATE; elsewhere
            // in this class that value is treated as the number of affected rows.
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        #endregion

        #region Dashboard

        /// <summary>
        /// To get all Dashboards handled by the selected Environment Id.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns>List of Dashboards</returns>
        public Reports GetRPDashboards(string environmentId)
        {
            Reports reports = new Reports();
            // The LEFT JOIN keeps dashboards whose ScheduleId matches no schedule, such as the -1
            // that DeleteRPSchedule writes into orphaned dashboards; for those rows ScheduleName
            // comes back NULL and Convert.ToString turns it into an empty string.
            string sqlQuery = @"SELECT rd.[Id]
                             ,rd.[EnvironmentId]
                             ,rd.[Name]
                             ,[ScheduleId]
                             ,[WidgetConfigs]
                             ,rs.[Name] as [ScheduleName]
                         FROM [dbo].[selvetro_report_Dashboards] AS rd
                         LEFT JOIN [dbo].[selvetro_report_Schedules] AS rs ON rd.ScheduleId = rs.Id
                         WHERE rd.[EnvironmentId] = @environmentId";
            var sqlCommand = new SqlCommand(sqlQuery);
            // A null environment id is sent as an empty string rather than as DBNull; the id
            // travels as NVarChar text and SQL Server converts it when comparing with the column.
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            if (dt != null || dt.Rows != null || dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.AsEnumerable())
                {
                    // Text columns that are NULL become empty strings through Convert.ToString,
                    // but a NULL Id or ScheduleId makes Convert.ToInt32 throw InvalidCastException
                    // on DBNull, which aborts the whole list.
                    reports.Add(new ReportData()
                    {
                        id = Convert.ToInt32(row["Id"]),
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"]),
                        scheduleName = Convert.ToString(row["ScheduleName"]),
                        widgetConfigs = Convert.ToString(row["WidgetConfigs"])
                    });
                }
            }
            return reports;
        }
        /// <summary>
        /// Create a new Dashboard
        /// </summary>
        /// <param name="rpDashboard"></param>
        /// <returns></returns>
        public int CreateRPDashboard(ReportingDashboard rpDashboard)
        {
            // Id is not supplied, so the database assigns it. Nothing here checks that the name is
            // unique within the environment. UpdateRPDashboard, DeleteRPDashboard and both lookups
            // select by EnvironmentId plus Name, so a second dashboard with the same name would be
            // updated or deleted together with the first, and only one of them would be read back.
            SqlCommand sqlCommand = new SqlCommand(@"INSERT INTO [dbo].[selvetro_report_Dashboards] (
                                      [EnvironmentId], 
                                      [Name], 
                                      [ScheduleId], 
                                      [WidgetConfigs])
                              VALUES (
                                      @envId, 
                                      @dbName, 
                                      @scheduleId, 
                                      @widgetConfigs)");
            // The environment id must be GUID text: new Guid throws before the insert for null or
            // malformed values. ScheduleId may be -1 for a dashboard without a schedule, matching
            // what DeleteRPSchedule writes.
            sqlCommand.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            sqlCommand.Parameters.Add("@dbName", SqlDbType.VarChar).Value = rpDashboard.name;
            sqlCommand.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            sqlCommand.Parameters.Add("@widgetConfigs", SqlDbType.NVarChar).Value = rpDashboard.widgetConfigs;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Update an existing Dashboard
        /// </summary>
        /// <param name="rpDashboard"></param>
        /// <returns></returns>
        public int UpdateRPDashboard(ReportingDashboard rpDashboard)
        {
            // Rows are matched on environment plus name, so this update can change the schedule
            // and widget configuration but never the name. Every dashboard sharing that name in
            // the environment receives the same values. UpdateRPDashboardSchedule is the Id-keyed
            // variant that can rename.
            SqlCommand sqlCommand = new SqlCommand(@"UPDATE [dbo].[selvetro_report_Dashboards]
                                     SET 
                                         [ScheduleId] = @scheduleId,
                                         [WidgetConfigs] = @widgetConfig
                                     WHERE [EnvironmentId] = @environmentId
                                     AND [Name] = @name");
            sqlCommand.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            sqlCommand.Parameters.Add("@widgetConfig", SqlDbType.VarChar).Value = rpDashboard.widgetConfigs;
            // Only the environment id is converted to a Guid, so a malformed id throws here, after
            // the other parameters are set and before anything is executed.
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpDashboard.name;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Update an existing Dashboard Schedule
        /// </summary>
        /// <param name="rpDashboard"></param>
        /// <returns></returns>
        public int UpdateRPDashboardSchedule(ReportingDashboard rpDashboard)
        {
            // Keyed by Id and environment together, this variant can rename a dashboard and move
            // it to another schedule, while WidgetConfigs stays as stored. Because the environment
            // must match too, an Id from another environment updates nothing.
            SqlCommand sqlCommand = new SqlCommand(@"UPDATE [dbo].[selvetro_report_Dashboards]
                                     SET 
                                         [ScheduleId] = @scheduleId,
                                         [Name]=@name
                                     WHERE [EnvironmentId] = @environmentId AND [Id] = @id");
            sqlCommand.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpDashboard.name;
            // rpDashboard.id must hold the database Id, which GetRPDashboardData and
            // GetRPDashboards fill in but GetRPDashboard does not.
            sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = rpDashboard.id;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Delete an existing Dashboard.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dashboardName"></param>
        /// <returns></returns>
        public int DeleteRPDashboard(string environmentId, string dashboardName)
        {
            // Both DELETE statements go to the server as one batch, and the archive rows go first.
            // They are found by joining archive.ReportID to the dashboard's Id, so if the
            // dashboard row were deleted first the join would match nothing and its archived
            // reports would be left behind.
            SqlCommand sqlCommand = new SqlCommand(
                                     @"DELETE archive
                                    FROM selvetro_report_Dashboards dashboard
                                    JOIN dbo.selvetro_report_ReportArchive archive 
                                    ON dashboard.EnvironmentId = archive.EnvironmentId AND dashboard.Id = archive.ReportID
                                    WHERE dashboard.[EnvironmentId] =  @envId AND dashboard.[Name] = @dbName ;" +

                                     @"DELETE FROM selvetro_report_Dashboards
                              WHERE [EnvironmentId] = @envId
                              AND [Name] = @dbName");
            sqlCommand.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
            // Dashboard name is matched exactly as passed; every dashboard with that name in the
            // environment, and all of their archived reports, are removed.
            sqlCommand.Parameters.Add("@dbName", SqlDbType.VarChar).Value = dashboardName;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Get all mapped reports for this schdeuleId
        /// </summary>
        /// <param name="scheduleId"></param>
        /// <returns>Reports</returns>
        public List<ReportingDashboard> GetAllMappedReports(int scheduleId)
        {
            List<ReportingDashboard> reports = new List<ReportingDashboard>();
            // The integer is formatted into a quoted literal that SQL Server converts back for
            // comparison; for example scheduleId 5 yields WHERE [ScheduleId] = '5'. Passing -1
            // lists the dashboards that DeleteRPSchedule detached from a deleted schedule.
            string sqlQuery = string.Format(@"SELECT [Id]
                                    ,[EnvironmentId]
                                    ,[Name]
                                    ,[ScheduleId]
                                    ,[WidgetConfigs]
                              FROM [dbo].[selvetro_report_Dashboards]
                              WHERE [ScheduleId] = '{0}'", scheduleId);
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlQuery);
            if (dt != null || dt.Rows != null || dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.AsEnumerable())
                {
                    // ScheduleName and ScheduleType are not selected here, so those members of
                    // each returned ReportingDashboard stay unset; a NULL Id or ScheduleId throws
                    // InvalidCastException during conversion.
                    reports.Add(new ReportingDashboard()
                    {
                        id = Convert.ToInt32(row["Id"]),
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"]),
                        widgetConfigs = Convert.ToString(row["WidgetConfigs"])
                    });
                }
            }
            return reports;
        }
        /// <summary>
        /// Fetch the Dashboard details based on the given Dashboard Name
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns></returns>
        public ReportingDashboard GetRPDashboardData(string environmentId, string dbName)
        {
            // ISNULL maps a missing schedule to -1, so a dashboard whose ScheduleId matches no
            // schedule row comes back with scheduleType -1 instead of failing the Int32
            // conversion.
            string sqlQuery = @"SELECT rd.[Id]
                             ,rd.[EnvironmentId]
                             ,rd.[Name]
                             ,[ScheduleId]
                             ,ISNULL(rs.ScheduleType ,-1) as 'ScheduleType'
                             ,[WidgetConfigs]
                         FROM [dbo].[selvetro_report_Dashboards] AS rd
                         LEFT JOIN [dbo].[selvetro_report_Schedules] AS rs ON rd.ScheduleId = rs.Id
                         WHERE rd.[EnvironmentId] = @environmentId 
                         AND rd.[Name] = @dbName";
            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            // Returns null when nothing matches, so callers must check before use. Otherwise only
            // the first row is read; with no ORDER BY, which of several same-named dashboards that
            // is depends on the server.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return new ReportingDashboard()
                {
                    id = Convert.ToInt32(dt.Rows[0]["Id"]),
                    environmentId = Convert.ToString(dt.Rows[0]["EnvironmentId"]),
                    name = Convert.ToString(dt.Rows[0]["Name"]),
                    scheduleId = Convert.ToInt32(dt.Rows[0]["ScheduleId"]),
                    scheduleType = Convert.ToInt32(dt.Rows[0]["ScheduleType"]),
                    widgetConfigs = Convert.ToString(dt.Rows[0]["WidgetConfigs"])
                };
            }
        }
        /// <summary>
        /// Get the Dashboard details based on the given environment id and dashboard name.
        /// Return object  will contain scheduleType(which is based on Monthly, Weekly, Daily)
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public ReportingDashboard GetRPDashboard(string environmentId, string dbName)
        {
            // Same query as GetRPDashboardData, but the mapping below never sets id, so the result
            // cannot drive the Id-keyed UpdateRPDashboardSchedule. ScheduleType is again -1 when
            // the schedule row is missing.
            string sqlQuery = @"SELECT rd.[Id]
                             ,rd.[EnvironmentId]
                             ,rd.[Name]
                             ,[ScheduleId]                             
                             ,ISNULL(rs.[ScheduleType] ,-1) as 'ScheduleType'
                             ,[WidgetConfigs]
                         FROM [dbo].[selvetro_report_Dashboards] AS rd
                         LEFT JOIN [dbo].[selvetro_report_Schedules] AS rs ON rd.ScheduleId = rs.Id
                         WHERE rd.[EnvironmentId] = @environmentId 
                         AND rd.[Name] = @dbName";
            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                // Only the first matching row is used; scheduleType follows the ScheduleType
                // column of the joined schedule.
                return new ReportingDashboard()
                {
                    environmentId = Convert.ToString(dt.Rows[0]["EnvironmentId"]),
                    name = Convert.ToString(dt.Rows[0]["Name"]),
                    scheduleId = Convert.ToInt32(dt.Rows[0]["ScheduleId"]),
                    scheduleType = Convert.ToInt32(dt.Rows[0]["ScheduleType"]),
                    widgetConfigs = Convert.ToString(dt.Rows[0]["WidgetConfigs"])
                };
            }
        }
        #endregion

        #region Schedule
        /// <summary>
        /// Get all available schedules for a given environment id. If environment ID is null, get all schedules
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns></returns>
        public ReportingSchedules GetRPSchedules(string environmentId)
        {
            ReportingSchedules reports = new ReportingSchedules();
            // Reads every column of the schedule row, including the run bookkeeping columns
            // NextRunTime and HasExecuted that UpdateScheduleNextRunTime maintains.
            string sqlQuery = @"SELECT [Id]
                                    ,[EnvironmentId]
                                    ,[Name]
                                    ,[Description]
                                    ,[IsScheduleDisabled]
                                    ,[ScheduleType]
                                    ,[ScheduleTime]
                                    ,[WeeklyScheduleDay]
                                    ,[MonthlyScheduleDate]
                                    ,[CommaSeparatedEmails]
                                    ,[NextRunTime]
                                    ,[HasExecuted]
                              FROM [dbo].[selvetro_report_Schedules]";
            // A null environment id leaves the query without a filter, so schedules of every
            // environment come back in server order. Otherwise the result is filtered to one
            // environment and sorted by Id. The closing bracket of the table name lets WHERE
            // follow without a space.
            if (environmentId != null)
            {
                sqlQuery += "WHERE [EnvironmentId] = @environmentId ORDER BY[Id] ASC";
            }
            var sqlCommand = new SqlCommand(sqlQuery);
            // The parameter is added even when the query does not use it; SqlClient sends unused
            // parameters without error.
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            if (dt != null || dt.Rows != null || dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.AsEnumerable())
                {
                    // ScheduleType is read as Int16 and NextRunTime as Int64. A NULL in any
                    // numeric or bit column makes the matching Convert call throw
                    // InvalidCastException and ends the whole read.
                    reports.Add(new ReportingSchedule()
                    {
                        id = Convert.ToInt32(row["Id"]),
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        description = Convert.ToString(row["Description"]),
                        isScheduleDisabled = Convert.ToBoolean(row["IsScheduleDisabled"]),
                        scheduleType = Convert.ToInt16(row["ScheduleType"]),
                        scheduleTime = Convert.ToString(row["ScheduleTime"]),
                        weeklyScheduleDay = Convert.ToString(row["WeeklyScheduleDay"]),
                        monthlyScheduleDate = Convert.ToInt32(row["MonthlyScheduleDate"]),
                        commaSeparatedEmails = Convert.ToString(row["CommaSeparatedEmails"]),
                        nextRunTime = Convert.ToInt64(row["NextRunTime"]),
                        hasExecuted = Convert.ToBoolean(row["HasExecuted"])
                    });
                }
            }
            return reports;
        }
        /// <summary>
        /// Get a schedule with a given name.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="scheduleName"></param>
        /// <returns></returns>
        public ReportingSchedule GetRPSchedule(string environmentId, string scheduleName)
        {
            string sqlQuery = @"SELECT [Id]
                                    ,[EnvironmentId]
                                    ,[Name]
                                    ,[Description]
                                    ,[IsScheduleDisabled]
                                    ,[ScheduleType]
                                    ,[ScheduleTime]
                                    ,[WeeklyScheduleDay]
                                    ,[MonthlyScheduleDate]
                                    ,[CommaSeparatedEmails]
                                    ,[NextRunTime]
                                    ,[HasExecuted]
                              FROM [dbo].[selvetro_report_Schedules]";
            if (environmentId != null)
            {
                sqlQuery = sqlQuery + " WHERE [EnvironmentId] = @environmentId";
            }
            if (scheduleName != null)
            {
                sqlQuery = sqlQuery + " AND [Name]=@scheduleName";
            }
            // Sorting by Id means that when several schedules share a name, the one with the
            // lowest Id is the row returned below.
            sqlQuery += " ORDER BY[Id] ASC";
            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            sqlCommand.Parameters.Add("@scheduleName", SqlDbType.NVarChar).Value = scheduleName ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            // Returns null when no schedule matches; otherwise only the first row is mapped, with
            // the same conversions and NULL rules as GetRPSchedules.
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            else
            {
                return new ReportingSchedule()
                {
                    id = Convert.ToInt32(dt.Rows[0]["Id"]),
                    environmentId = Convert.ToString(dt.Rows[0]["EnvironmentId"]),
                    name = Convert.ToString(dt.Rows[0]["Name"]),
                    description = Convert.ToString(dt.Rows[0]["Description"]),
                    isScheduleDisabled = Convert.ToBoolean(dt.Rows[0]["IsScheduleDisabled"]),
                    scheduleType = Convert.ToInt16(dt.Rows[0]["ScheduleType"]),
                    scheduleTime = Convert.ToString(dt.Rows[0]["ScheduleTime"]),
                    weeklyScheduleDay = Convert.ToString(dt.Rows[0]["WeeklyScheduleDay"]),
                    monthlyScheduleDate = Convert.ToInt32(dt.Rows[0]["MonthlyScheduleDate"]),
                    commaSeparatedEmails = Convert.ToString(dt.Rows[0]["CommaSeparatedEmails"]),
                    nextRunTime = Convert.ToInt64(dt.Rows[0]["NextRunTime"]),
                    hasExecuted = Convert.ToBoolean(dt.Rows[0]["HasExecuted"])
                };
            }
        }
        /// <summary>
        /// Create a new reporting schedule.
        /// </summary>
        /// <param name="rpSchedule"></param>
        /// <returns></returns>
        public int CreateRPSchedule(ReportingSchedule rpSchedule)
        {
            // HasExecuted is not in the column list, so a new row gets that column's default or
            // NULL. Id is assigned by the database.
            var sqlCommand = new SqlCommand(
                @"INSERT INTO [dbo].[selvetro_report_Schedules]
                               ([EnvironmentId]
                               ,[Name]
                               ,[Description]
                               ,[IsScheduleDisabled]
                               ,[ScheduleType]
                               ,[ScheduleTime]
                               ,[WeeklyScheduleDay]
                               ,[MonthlyScheduleDate]
                               ,[CommaSeparatedEmails]
                               ,[NextRunTime])
                         VALUES
                               (@envId
                               ,@scheduleName
                               ,@description
                               ,@isScheduleDisabled
                               ,@scheduleType
                               ,@scheduleTime
                               ,@weeklyscheduleDay
                               ,@monthlyscheduleDate
                               ,@commaSeparatedEmails
                               ,@nextRunTime)");
            // All string fields are sent as given; only the environment id is validated, by the
            // Guid conversion that throws on null or malformed text.
            sqlCommand.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(rpSchedule.environmentId);
            sqlCommand.Parameters.Add("@scheduleName", SqlDbType.VarChar).Value = rpSchedule.name;
            sqlCommand.Parameters.Add("@description", SqlDbType.VarChar).Value = rpSchedule.description;
            sqlCommand.Parameters.Add("@isScheduleDisabled", SqlDbType.Bit).Value = rpSchedule.isScheduleDisabled;
            sqlCommand.Parameters.Add("@scheduleType", SqlDbType.Int).Value = rpSchedule.scheduleType;
            sqlCommand.Parameters.Add("@scheduleTime", SqlDbType.NVarChar).Value = rpSchedule.scheduleTime;
            sqlCommand.Parameters.Add("@weeklyscheduleDay", SqlDbType.VarChar).Value = rpSchedule.weeklyScheduleDay;
            sqlCommand.Parameters.Add("@monthlyscheduleDate", SqlDbType.Int).Value = rpSchedule.monthlyScheduleDate;
            sqlCommand.Parameters.Add("@commaSeparatedEmails", SqlDbType.VarChar).Value = rpSchedule.commaSeparatedEmails;
            // NextRunTime is always stored as 0 on creation, whatever rpSchedule.nextRunTime
            // holds. A real next run time only appears once UpdateScheduleNextRunTime writes one.
            sqlCommand.Parameters.Add("@nextRunTime", SqlDbType.Int).Value = 0;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Delete an existing schedule.
        /// </summary>
        /// <param name="rpScheduleId"></param>
        /// <returns></returns>
        public int DeleteRPSchedule(string rpScheduleId)
        {
            // The schedule id arrives as text and is sent as NVarChar; SQL Server converts it to
            // compare with the Id column, and null becomes an empty string.
            var sqlCommand = new SqlCommand("DELETE FROM [dbo].[selvetro_report_Schedules] WHERE [Id] = @scheduleId");
            sqlCommand.Parameters.Add("@scheduleId", SqlDbType.NVarChar).Value = rpScheduleId ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            int affectedRecordCount = databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
            // Dashboards are detached only when a schedule row was actually deleted. Their
            // ScheduleId becomes -1, which the LEFT JOIN lookups report as no schedule and
            // GetRPDashboardData reports as scheduleType -1.
            if (affectedRecordCount > 0)
            {
                var sqlUpdateCommand = new SqlCommand(@"UPDATE [dbo].[selvetro_report_Dashboards] 
                                          SET [ScheduleId] = -1
                                          WHERE [ScheduleId] = @scheduleId");
                sqlUpdateCommand.Parameters.Add("@scheduleId", SqlDbType.NVarChar).Value = rpScheduleId ?? string.Empty;
                // The delete and this update run as two separate calls. If the update fails, the
                // schedule is already gone, the exception propagates, and the dashboards keep the
                // old ScheduleId.
                databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlUpdateCommand);
            }
            // The count reflects only the schedule delete, not how many dashboards were detached.
            return affectedRecordCount;
        }
        /// <summary>
        /// Update an existing schedule.
        /// </summary>
        /// <param name="rpSchedule"></param>
        /// <returns></returns>
        public int UpdateRPSchedule(ReportingSchedule rpSchedule)
        {
            // Rewrites every user-editable column by Id, including HasExecuted, but never
            // NextRunTime or EnvironmentId. So a schedule cannot move between environments here,
            // and its next run time survives an edit.
            SqlCommand sqlCommand = new SqlCommand(
                @"UPDATE [dbo].[selvetro_report_Schedules]
                             SET 
                                 [Name] = @name
                                ,[Description] = @description
                                ,[IsScheduleDisabled] = @isScheduleDisabled
                                ,[ScheduleType] = @scheduleType
                                ,[ScheduleTime] = @scheduleTime
                                ,[WeeklyScheduleDay] = @weeklyscheduleDay
                                ,[MonthlyScheduleDate] = @monthlyscheduleDate
                                ,[CommaSeparatedEmails] = @commaSeparatedEmails
                                ,[HasExecuted]=@hasExecuted
                           WHERE [Id] = @id");
            sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = rpSchedule.id;
            sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpSchedule.name;
            sqlCommand.Parameters.Add("@description", SqlDbType.NVarChar).Value = rpSchedule.description;
            sqlCommand.Parameters.Add("@isScheduleDisabled", SqlDbType.Bit).Value = rpSchedule.isScheduleDisabled;
            sqlCommand.Parameters.Add("@scheduleType", SqlDbType.Int).Value = rpSchedule.scheduleType;
            sqlCommand.Parameters.Add("@scheduleTime", SqlDbType.NVarChar).Value = rpSchedule.scheduleTime;
            sqlCommand.Parameters.Add("@weeklyscheduleDay", SqlDbType.NVarChar).Value = rpSchedule.weeklyScheduleDay;
            sqlCommand.Parameters.Add("@monthlyscheduleDate", SqlDbType.Int).Value = rpSchedule.monthlyScheduleDate;
            sqlCommand.Parameters.Add("@commaSeparatedEmails", SqlDbType.NVarChar).Value = rpSchedule.commaSeparatedEmails;
            sqlCommand.Parameters.Add("@hasExecuted", SqlDbType.Bit).Value = rpSchedule.hasExecuted;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Update the next run time of a schedule.
        /// </summary>
        /// <param name="rpSchedule"></param>
        /// <returns></returns>
        public int UpdateScheduleNextRunTime(ReportingSchedule rpSchedule)
        {
            // Touches only the run bookkeeping columns and leaves the user-edited settings alone.
            // Of the passed object, only id, nextRunTime and hasExecuted are read.
            SqlCommand sqlCommand = new SqlCommand(
                @"UPDATE [dbo].[selvetro_report_Schedules]
                             SET 
                                 [NextRunTime] = @nextRunTime,
                                 [HasExecuted]=@hasExecuted
                           WHERE [Id] = @id");

            sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = rpSchedule.id;
            // Sent as BigInt to match the Int64 read in GetRPSchedules, so values above the Int32
            // range survive.
            sqlCommand.Parameters.Add("@nextRunTime", SqlDbType.BigInt).Value = rpSchedule.nextRunTime;
            sqlCommand.Parameters.Add("@hasExecuted", SqlDbType.Bit).Value = rpSchedule.hasExecuted;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// IsScheduleNameDuplicate
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="scheduleName"></param>
        /// <returns></returns>
        public int isScheduleDuplicate(string environmentId, string scheduleName)
        {
            var sqlCommand = new SqlCommand("SELECT [Id] FROM [dbo].[selvetro_report_Schedules] WHERE [EnvironmentId] = @environmentId AND [Name] = @scheduleName");
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            sqlCommand.Parameters.Add("@scheduleName", SqlDbType.NVarChar).Value = scheduleName ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            // ExecuteScalar yields the Id of a matching schedule, and Convert.ToInt32 turns a null
            // result into 0. The return value is therefore 0 when the name is free in that
            // environment, and a positive Id otherwise.
            return Convert.ToInt32(databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand));
        }
        #endregion

        #region report history
        /// <summary>
        /// Get the report history of a given environment.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public ReportingHistories GetReportHistory(string environmentId, string dbName)
        {
            ReportingHistories reports = new ReportingHistories();
            // Rows come from selvetro_report_History, not from the ReportArchive table written by
            // CreateReport. They are ordered newest first, so the first item is the most recent
            // run for this dashboard name.
            string sqlQuery = @"SELECT [Name]
                              ,[ScheduleId]
                              ,[Report]
                              ,[Id]
                              ,[GeneratedDate]
                              ,[ReportID]
                              ,[EnvironmentId]
                          FROM [dbo].[selvetro_report_History] 
                          WHERE [EnvironmentId] = @environmentId
                          AND [Name] = @dbName
                          ORDER BY [GeneratedDate] DESC";
            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            if (dt != null || dt.Rows != null || dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.AsEnumerable())
                {
                    // GeneratedDate is turned into text first and then rewritten by
                    // Helper.ConvertToUTCDateTimeString. Id is kept as a string, which is why
                    // UpdateReport converts it back with Convert.ToInt32.
                    reports.Add(new ReportingHistory()
                    {
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"]),
                        generatedDate = Helper.ConvertToUTCDateTimeString(Convert.ToString(row["GeneratedDate"])),
                        id = Convert.ToString(row["Id"]),
                        report = Convert.ToString(row["Report"]),
                        reportID = Convert.ToInt32(row["ReportID"])
                    });
                }
            }
            return reports;
        }
        #endregion


        #region Performance Monitoring

        public DataTable GetTopPerformingHosts(DateTimeRange dtObject, int topCount, int sortType)
        {
            // sortType picks the process counter whose average ranks the hosts: 0 ranks by
            // processor time and 1 by private working set. Any other value leaves counterName
            // empty, and that empty text is what the query filters on.
            string counterName = String.Empty;
            switch (sortType)
            {
                case 0:
                    counterName = "% Processor Time";
                    break;
                case 1:
                    counterName = "Working Set - Private";
                    break;
            }
            // Used as a LIKE pattern with a trailing %, so every instance name that starts with
            // this prefix matches.
            string instanceNameMatch = "BTSNTSvc%";
            // Rows are grouped per server and instance and ordered by the average counter value
            // over the date window, highest first. For example, topCount 5 with sortType 0 becomes
            // "select top 5 ... [CounterName] = '% Processor Time' ... order by AVG([Value])
            // desc", the five busiest instances.
            string sqlQuery = "select top {0} [InstanceName], [ServerName] from [dbo].[selvetro_perf_PerformanceData] where \r\n" +
                                     "[CategoryName] = 'Process' \r\n" +
                                     "and [CounterName] = '{1}' \r\n" +
                                     "and [InstanceName] like '{2}'\r\n" +
                                     "and [CollectedDateTime] between @fromDate and @toDate\r\n" +
                                     "group by [ServerName] \r\n" +
                                     ", [InstanceName] \r\n" +
                                     "order by AVG([Value]) desc";
            // topCount and the counter name are written into the text; only the two dates travel
            // as parameters.
            sqlQuery = String.Format(sqlQuery, topCount, counterName, instanceNameMatch);
            var sqlCommand = new SqlCommand(sqlQuery);
            // The dates are sent as NVarChar text, and SQL Server converts them when comparing
            // with CollectedDateTime; null becomes an empty string.
            sqlCommand.Parameters.Add("@fromDate", SqlDbType.NVarChar).Value = dtObject.from ?? string.Empty;
            sqlCommand.Parameters.Add("@toDate", SqlDbType.NVarChar).Value = dtObject.to ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
        }
        /// <summary>
        /// Get the data points of a tracking data metric.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dateTimeRange"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public MetricDataPoints GetDtaMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            int days = 0;
            // Comparison with the previous period works by shifting the query window back by the
            // period length. Each returned point is then moved forward by the same amount, so
            // earlier values plot on the same x-axis positions as the current ones.
            if (metric.compareWithPrevious)
            {
                // Only "day", "week" and "month" are recognised here; any other range, including
                // "custom", leaves days at 0, so the window is not moved.
                switch (dateTimeRange.range)
                {
                    case "day":
                        days = 1;
                        break;
                    case "week":
                        days = 7;
                        break;
                    case "month":
                        days = 30;
                        break;
                }
                //go back days for getting previous data
                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1 * days).ToString("s");
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * days).ToString("s");
            }

            var databaseManager = new Managers.Database.DatabaseManager();
            // The query is built from the possibly shifted window, so with compareWithPrevious it
            // fetches the earlier period's data.
            var query = AnalyticsQueryBuilder.GetDTADataPointsQuery(environmentId, dateTimeRange, metric);
            var dT = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, query);

            // Descriptive fields are copied from the request so the chart series can be labelled;
            // unlike GetPerformanceMetricData, no unit is set here.
            MetricDataPoints metricData = new MetricDataPoints()
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };

            // Each timestamp is moved forward by the same number of days the window was moved
            // back, then turned into milliseconds by Helper.GetMilliSeconds. Values are rounded to
            // two decimals. With a "day" range, a point read at some time yesterday is plotted at
            // the same time today.
            foreach (DataRow row in dT.AsEnumerable())
            {
                metricData.dataPoints.Add(new AverageDataPoint()
                {
                    x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(days)),
                    y = Math.Round(Convert.ToDouble(row["Value"]), 2)
                });
            }
            return metricData;
        }

        /// <summary>
        /// Get the unit of a performance counter metric
        /// </summary>
        /// <param name="CounterName"></param>
        /// <returns></returns>
        public string GetPerformanceMetricUnit(string CounterName)
        {
            // The table name is formatted into the text, while the counter name goes as a VarChar
            // parameter. When no row matches and ExecuteScalar gives null, Convert.ToString
            // returns an empty string.
            var sqlCommand = new SqlCommand(string.Format("SELECT [Unit] FROM {0} WHERE [CounterFriendlyName] = @counterFriendlyName", "[dbo].[selvetro_perf_CounterFriendlyNames]"));
            sqlCommand.Parameters.Add("@counterFriendlyName", SqlDbType.VarChar);
            sqlCommand.Parameters["@counterFriendlyName"].Value = CounterName;
            var databaseManager = new Managers.Database.DatabaseManager();
            return Convert.ToString(databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand));
        }
        /// <summary>
        /// Get a performance counter metric
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dateTimeRange"></param>
        /// <param name="metric"></param>
        /// <returns></returns>
        public MetricDataPoints GetPerformanceMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            int days = 0;
            // Same period shift as GetDtaMetricData, but this version also handles "custom" by
            // using the window's own length as the shift.
            if (metric.compareWithPrevious)
            {
                switch (dateTimeRange.range)
                {
                    case "day":
                        days = 1;
                        break;
                    case "week":
                        days = 7;
                        break;
                    case "month":
                        days = 30;
                        break;
                    case "custom":
                        // TotalDays is rounded to a whole number by Convert.ToInt32, which rounds
                        // halves to even. A 36-hour window gives 1.5 and shifts by 2 days, while a
                        // 60-hour window gives 2.5 and also shifts by 2 days.
                        days = Convert.ToInt32((Convert.ToDateTime(dateTimeRange.to) - Convert.ToDateTime(dateTimeRange.from)).TotalDays);
                        break;
                }
                //go back days for getting previous data
                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1 * days).ToString("s");
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * days).ToString("s");
            }

            var databaseManager = new Managers.Database.DatabaseManager();
            var query = AnalyticsQueryBuilder.GetDataPointsQuery(environmentId, dateTimeRange, metric);
            // The builder's query must return two result sets: the first with a Unit column and
            // the second with DateTime and Value rows for the data points.
            DataSet dataSet = databaseManager.ExecuteSQLQueryMultResultSet(RenreTroConnectionString, query);

            // The unit is trimmed from the first row of the first result set. If that set has no
            // rows, Rows[0] throws before any points are read.
            MetricDataPoints metricData = new MetricDataPoints()
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                unit = Convert.ToString(dataSet.Tables[0].Rows[0]["Unit"]).Trim(),
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };

            foreach (DataRow row in dataSet.Tables[1].AsEnumerable())
            {
                // Values of the "Memory" counter are divided by 1048576 (1024 × 1024) before
                // rounding, so a raw 3145728 becomes 3. Every other counter keeps its raw value
                // rounded to two decimals.
                if (metric.counter == "Memory")
                {
                    metricData.dataPoints.Add(new AverageDataPoint()
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(days)),
                        y = Math.Round(Convert.ToDouble(row["Value"]) / (1048576), 2)
                    });
                }
                else
                {
                    metricData.dataPoints.Add(new AverageDataPoint()
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(days)),
                        y = Math.Round(Convert.ToDouble(row["Value"]), 2)
                    });
                }
            }
            return metricData;
        }
        /// <summary>
        /// Get all listener or host instance servers
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="serverType"></param>
        /// <returns></returns>
        public DataTable GetServerInstances(string environmentId, string serverType)
        {
            // Returns each instance and server pair once for counters of the given type in the
            // environment, and only for counters that are enabled and not locked.
            string sqlQuery = @"SELECT 
                                   DISTINCT [InstanceName]
                                   ,[ServerName]
                              FROM [dbo].[selvetro_perf_PerfCounter_Expanded]
                              where Type = @serverType
                              AND [EnvironmentId] = @environmentId
                              AND [IsLocked] = 0
                              AND [IsEnabled] = 1";
            var sqlCommand = new SqlCommand(sqlQuery);
            sqlCommand.Parameters.Add("@serverType", SqlDbType.NVarChar).Value = serverType ?? string.Empty;
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId ?? string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
        }
        #endregion
        #region Report

        /// <summary>
        /// Create a new report log
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>

        public int CreateReport(ReportingHistory report)
        {
            // Archive rows point to a dashboard through ReportID, which is the dashboard's Id.
            // This is the link DeleteRPDashboard follows when it removes a dashboard's archived
            // reports.
            SqlCommand sqlCommand = new SqlCommand(@"INSERT INTO [dbo].[selvetro_report_ReportArchive]
                                          ([EnvironmentId]
                                          ,[ReportID]
                                          ,[Report]
                                          ,[GeneratedDate]
                                          ,[SchedulerType]
                                           )
                                    VALUES
                                          (@environmentId
                                          ,@reportID
                                          ,@report
                                          ,@generatedDate
                                          ,@schedulerType)");
            // A malformed or null environment id throws in new Guid before the insert;
            // generatedDate and schedulerType are handed to SqlClient as they are and converted to
            // DateTime and TinyInt when the command runs.
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(report.environmentId);
            sqlCommand.Parameters.Add("@reportID", SqlDbType.Int).Value = report.reportID;
            sqlCommand.Parameters.Add("@report", SqlDbType.NVarChar).Value = report.report;
            sqlCommand.Parameters.Add("@generatedDate", SqlDbType.DateTime).Value = report.generatedDate;
            sqlCommand.Parameters.Add("@schedulerType", SqlDbType.TinyInt).Value = report.schedulerType;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }

        /// <summary>
        /// Update an existing report log.
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>
        public int UpdateReport(ReportingHistory report)
        {
            // Overwrites every column of the archive row chosen by Id, so the passed object must
            // carry all values, not just the changed ones.
            SqlCommand sqlCommand = new SqlCommand(@"UPDATE [dbo].[selvetro_report_ReportArchive]
                                     SET 
                                         [EnvironmentId] = @environmentId,
                                         [ReportID] = @reportID,
                                         [Report] = @report,
                                         [GeneratedDate] = @generatedDate,
                                         [SchedulerType]=@schedulerType
                                     WHERE [Id] = @id");
            // report.id is text. Convert.ToInt32 turns null into 0, which matches no row, and
            // non-numeric text throws FormatException before the update runs.
            sqlCommand.Parameters.Add("@id", SqlDbType.Int).Value = Convert.ToInt32(report.id);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(report.environmentId);
            sqlCommand.Parameters.Add("@reportID", SqlDbType.Int).Value = report.reportID;
            sqlCommand.Parameters.Add("@report", SqlDbType.NVarChar).Value = report.report;
            sqlCommand.Parameters.Add("@generatedDate", SqlDbType.DateTime).Value = report.generatedDate;
            sqlCommand.Parameters.Add("@schedulerType", SqlDbType.TinyInt).Value = report.schedulerType;
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, sqlCommand);
        }

        #endregion



        #region Performance Reports


        /// <summary>
        /// Builds a connection that logs in as the identity of the running process rather than with
        /// a user name and password. Null server or database names become empty strings, and
        /// PersistSecurityInfo false keeps security details out of the connection's
        /// ConnectionString once it is open.
        /// </summary>
        private static string BuildIntegratedConnectionString(string dataSource, string initialCatalog)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = dataSource ?? string.Empty,
                InitialCatalog = initialCatalog ?? string.Empty,
                IntegratedSecurity = true,
                PersistSecurityInfo = false
            };
            return builder.ConnectionString;
        }

        public DataTable GetAllMsgBoxDatabases(BizTalkEnvironmentSetting setting)
        {
            // The connection goes to the management database named in the environment setting, not
            // to the reporting store. It uses integrated security, so the process identity needs
            // read access there.
            string sqlConnectionString = BuildIntegratedConnectionString(setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            // NOLOCK reads without waiting for locks. Ordering by the IsMasterMsgBox bit in
            // ascending order lists the other message boxes before the master one.
            string sqlQuery = @"SELECT [DBServerName] AS ServerName,
                                    [DBName] AS DBName,
                                    'MessageBox' AS DBType
                                    FROM [dbo].[adm_MessageBox] WITH (NOLOCK)
                                    ORDER BY dbo.adm_MessageBox.IsMasterMsgBox";
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(sqlConnectionString, sqlQuery);
        }

        public DataTable GetTrackingDatabases(BizTalkEnvironmentSetting setting)
        {
            string sqlConnectionString = BuildIntegratedConnectionString(setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            // Returns one row per adm_Group row, each naming the server and database of the
            // tracking store, with a constant DBType column so these rows can be combined with the
            // message box list.
            string sqlQuery = @"SELECT TrackingDBServerName as ServerName,TrackingDBName as DBName,'TrackingData' as DBType
                                   FROM adm_Group WITH (NOLOCK)";
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(sqlConnectionString, sqlQuery);
        }
        public BizTalkDatabaseServerUsages GetDataBaseDiskUsages(string serverName, string dbName, DateTimeRange range)
        {
            // The result always carries the server and database names. Its collection stays empty
            // when the range is not one of "Daily", "Weekly" or "Monthly", or when no stored rows
            // match.
            BizTalkDatabaseServerUsages dbUsages = new BizTalkDatabaseServerUsages()
            {
                serverName = serverName,
                dbName = dbName,
                bizTalkDatabaseDiskUsagesCollection = new BizTalkDatabaseDiskUsagesCollection()
            };
            try
            {
                // "Daily" measures the target database live through its own connection, while
                // "Weekly" and "Monthly" read stored snapshots from the reporting store. The two
                // stored branches run the same query and differ only in the window the caller
                // supplies.
                switch (range.range)
                {
                    case "Daily":
                        GetDataBaseDiskUsagesDaily(serverName, dbName, dbUsages);
                        break;
                    case "Weekly":
                        {
                            // Both ends are cut to yyyy-MM-dd, so any time of day is dropped. The
                            // dates are then written as literals into an inclusive BETWEEN, while
                            // the database and server names travel as parameters.
                            string fromDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.from));
                            string toDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.to));
                            var sqlQuery = "SELECT DataUsedSpaceInGB,\r\n" +
                                                    "DataUnusedSpaceInGB,\r\n" +
                                                    "LogUsedSpaceInGB,\r\n" +
                                                    "LogUnusedSpaceInGB,\r\n" +
                                                    "EntryDate\r\n" +
                                            "FROM dbo.selvetro_BizTalkDB_DiskUsages\r\n" +
                                            @"WHERE DBName = @dbName
                                                  AND ServerName = @serverName
                                                  AND EntryDate BETWEEN '" + fromDate + "' AND '" + toDate + "'\r\n" +
                                            "Order By EntryDate";
                            var sqlCommand = new SqlCommand(sqlQuery);
                            sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
                            sqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar).Value = serverName ?? string.Empty;
                            var databaseManager = new Managers.Database.DatabaseManager();
                            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
                            // Values are kept as the text SQL Server returns and EntryDate is cut
                            // to a date. Index and unallocated figures exist only for the "Daily"
                            // path, so they stay unset here.
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                dbUsages.bizTalkDatabaseDiskUsagesCollection.AddRange(dataTable.Select().Select(row => new BizTalkDatabaseDiskUsage
                                {
                                    data = Convert.ToString(row["DataUsedSpaceInGB"]),
                                    unused = Convert.ToString(row["DataUnusedSpaceInGB"]),
                                    logUsed = Convert.ToString(row["LogUsedSpaceInGB"]),
                                    logUnused = Convert.ToString(row["LogUnusedSpaceInGB"]),
                                    entryDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(row["EntryDate"]))
                                }));
                            }
                        }
                        break;
                    case "Monthly":
                        {
                            string fromDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.from));
                            string toDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.to));
                            var sqlQuery = "SELECT DataUsedSpaceInGB,\r\n" +
                                                    "DataUnusedSpaceInGB,\r\n" +
                                                    "LogUsedSpaceInGB,\r\n" +
                                                    "LogUnusedSpaceInGB,\r\n" +
                                                    "EntryDate\r\n" +
                                            "FROM dbo.selvetro_BizTalkDB_DiskUsages\r\n" +
                                            @"WHERE DBName = @dbName
                                                  AND ServerName = @serverName
                                                  AND EntryDate BETWEEN '" + fromDate + "' AND '" + toDate + "'\r\n" +
                                            "Order By EntryDate";
                            var sqlCommand = new SqlCommand(sqlQuery);
                            sqlCommand.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName ?? string.Empty;
                            sqlCommand.Parameters.Add("@serverName", SqlDbType.NVarChar).Value = serverName ?? string.Empty;
                            var databaseManager = new Managers.Database.DatabaseManager();
                            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                dbUsages.bizTalkDatabaseDiskUsagesCollection.AddRange(dataTable.Select().Select(row => new BizTalkDatabaseDiskUsage
                                {
                                    data = Convert.ToString(row["DataUsedSpaceInGB"]),
                                    unused = Convert.ToString(row["DataUnusedSpaceInGB"]),
                                    logUsed = Convert.ToString(row["LogUsedSpaceInGB"]),
                                    logUnused = Convert.ToString(row["LogUnusedSpaceInGB"]),
                                    entryDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(row["EntryDate"]))
                                }));
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dbUsages;
        }

        private void GetDataBaseDiskUsagesDaily(string serverName, string dbName, BizTalkDatabaseServerUsages dbUsages)
        {
            string sqlConnectionString = BuildIntegratedConnectionString(serverName, dbName);
            Managers.Database.DatabaseManager databaseManager = new Managers.Database.DatabaseManager();
            // The first query returns one row per log file. Because sys.database_files reports
            // size in 8-KB pages, dividing by 128 gives MB. USEDSPACE_% simplifies to used pages /
            // size * 100, so a 1280-page log with 320 used pages gives 25.0 used and 75.0 free.
            // PRIMARY_DATASIZE is the MB size of one non-log file. sp_spaceused then adds two more
            // result sets.
            string sqlQuery = "SELECT [USEDSPACE_%] = CONVERT(DECIMAL(10, 1), (A.SIZE / 128.0 - ((SIZE / 128.0) - (FILEPROPERTY(A.NAME, 'SPACEUSED')) / 128.0))" +
                              "/ (A.SIZE / 128.0) * 100), \r\n" +
                              "[FREESPACE_%] = CONVERT(DECIMAL(10, 1), ((A.SIZE / 128.0 - CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT) / 128.0) / (A.SIZE / 128.0)) * 100),\r\n" +
                              "[PRIMARY_DATASIZE]=(SELECT TOP 1  CONVERT(DECIMAL(10, 2), SIZE / 128.0) " +
                              " FROM sys.database_files Primarydb WHERE  TYPE_DESC <>'LOG')\r\n" +
                              "FROM  sys.database_files A\r\n" +
                              "LEFT JOIN sys.filegroups fg ON A.data_space_id = fg.data_space_id\r\n" +
                              "WHERE A.TYPE_DESC='LOG'\r\n" +
                              ";EXEC sp_spaceused";
            // ds.Tables[0] is the log query, Tables[1] is sp_spaceused's first set (with
            // unallocated space in MB), and Tables[2] its second set (data, index_size and unused
            // in KB). Every Rows[0] below throws if its set is empty, and only the first log
            // file's row is read.
            DataSet ds = databaseManager.ExecuteSQLQueryMultResultSet(sqlConnectionString, sqlQuery);
            if (ds != null)
            {
                // Unit suffixes and spaces are removed before parsing, so "1536 KB" becomes
                // "1536".
                var dataUsed = Convert.ToString(ds.Tables[2].Rows[0]["data"]).Replace("KB", string.Empty).Replace(" ", string.Empty);
                var indexUsed = Convert.ToString(ds.Tables[2].Rows[0]["index_size"]).Replace("KB", string.Empty).Replace(" ", string.Empty);
                var unused = Convert.ToString(ds.Tables[2].Rows[0]["unused"]).Replace("KB", string.Empty).Replace(" ", string.Empty);
                var totalData = Convert.ToString(ds.Tables[0].Rows[0]["PRIMARY_DATASIZE"]).Replace("MB", string.Empty).Replace(" ", string.Empty);
                var allocated = Convert.ToString(ds.Tables[1].Rows[0]["unallocated space"]).Replace("MB", string.Empty).Replace(" ", string.Empty);
                // AllowDecimalPoint with the invariant culture accepts only digits and a dot; a
                // sign or a thousands separator in the text makes Double.Parse throw
                // FormatException.
                System.Globalization.NumberStyles style = System.Globalization.NumberStyles.AllowDecimalPoint;
                System.Globalization.CultureInfo invariantCulture = System.Globalization.CultureInfo.InvariantCulture;
                // Each KB figure becomes MB through division by 1024 and is then expressed as a
                // percentage of PRIMARY_DATASIZE. For example, index_size 512 KB against a 10 MB
                // primary file gives 0.5 * 100 / 10 = 5. Unallocated space is already in MB, so
                // 2.5 MB gives 25.
                var indexesUsed = Math.Round((Double.Parse(indexUsed, style, invariantCulture) / 1024 * 100) / Double.Parse(totalData), 2);
                var unUsed = Math.Round((Double.Parse(unused, style, invariantCulture) / 1024 * 100) / Double.Parse(totalData), 2);
                var unAllocated = Math.Round((Double.Parse(allocated, style, invariantCulture) * 100 / Double.Parse(totalData)), 2);
                var dataUsedSpace = Math.Round((Double.Parse(dataUsed, style, invariantCulture) / 1024 * 100) / Double.Parse(totalData), 2);
                // The log percentages come as already computed by SQL, taken unchanged from the
                // first row of the log query.
                var logUsedValue = ds.Tables[0].Rows[0]["USEDSPACE_%"];
                var logUnUsedValue = ds.Tables[0].Rows[0]["FREESPACE_%"];
                var dataUsage = new BizTalkDatabaseDiskUsage()
                {
                    data = Convert.ToString(dataUsedSpace),
                    unused = Convert.ToString(unUsed),
                    index = Convert.ToString(indexesUsed),
                    unallocated = Convert.ToString(unAllocated),
                    logUsed = Convert.ToString(logUsedValue),
                    logUnused = Convert.ToString(logUnUsedValue)
                };
                // Exactly one entry is added for a daily read, and none when the DataSet is null.
                dbUsages.bizTalkDatabaseDiskUsagesCollection.Add(dataUsage);
            }
        }

        public BizTalkDatabaseTopTables GetDatabaseTopTables(string serverName, string dbName, DateTimeRange range)
        {
            BizTalkDatabaseTopTables dbUsages = new BizTalkDatabaseTopTables()
            {
                serverName = serverName,
                dbName = dbName,
                bizTalkDatabaseTableInfoCollection = new BizTalkDatabaseTableInfoCollection()
            };
            try
            {
                // "Daily" lists the current five largest tables straight from the target database.
                // "Weekly" and "Monthly" share one case and ask a stored procedure in the
                // reporting store for the top tables with growth over the window. Any other range
                // returns an empty collection.
                switch (range.range)
                {
                    case "Daily":
                        GetDatabaseTopTablesDaily(serverName, dbName, dbUsages);
                        break;
                    case "Weekly":
                    case "Monthly":
                        {
                            // The window is cut to whole days and then assigned as text to Date
                            // parameters, which SqlClient converts when the command runs.
                            string fromDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.from));
                            string toDate = String.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.to));
                            var cmd = new SqlCommand();
                            cmd.CommandType = CommandType.StoredProcedure;
                            // The stored procedure must return Table_Name, Row_Count, Reserved_KB,
                            // Data_KB, Indexes_KB, Unused_KB, Growth and GrowthPercentage; a
                            // missing column makes the row indexer throw.
                            cmd.CommandText = "sp_selvetro_GetTop5TablesWithGrowth";
                            cmd.Parameters.Add("@serverName", SqlDbType.VarChar);
                            cmd.Parameters["@serverName"].Value = serverName;
                            cmd.Parameters.Add("@dbName", SqlDbType.VarChar);
                            cmd.Parameters["@dbName"].Value = dbName;
                            cmd.Parameters.Add("@fromDate", SqlDbType.Date);
                            cmd.Parameters["@fromDate"].Value = fromDate;
                            cmd.Parameters.Add("@toDate", SqlDbType.Date);
                            cmd.Parameters["@toDate"].Value = toDate;
                            var databaseManager = new Managers.Database.DatabaseManager();
                            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
                            if (dataTable != null && dataTable.Rows.Count > 0)
                            {
                                foreach (DataRow row in dataTable.Rows)
                                {
                                    // {0:N0} formats with the current culture's group separator
                                    // and no decimals, so 1234567 appears as "1,234,567" under an
                                    // English culture. Only this path fills growth and
                                    // growthPercentage, and a NULL GrowthPercentage throws
                                    // InvalidCastException.
                                    dbUsages.bizTalkDatabaseTableInfoCollection.Add(new BizTalkDatabaseTableInfo()
                                    {
                                        tableName = Convert.ToString(row["Table_Name"]),
                                        rowCount = String.Format("{0:N0}", row["Row_Count"]),
                                        reserved = String.Format("{0:N0}", row["Reserved_KB"]),
                                        dataUsed = String.Format("{0:N0}", row["Data_KB"]),
                                        indexes = String.Format("{0:N0}", row["Indexes_KB"]),
                                        unUsed = String.Format("{0:N0}", row["Unused_KB"]),
                                        growth = String.Format("{0:N0}", row["Growth"]),
                                        growthPercentage = Convert.ToInt32(row["GrowthPercentage"])
                                    });
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dbUsages;
        }


        public XElement GetSecureSQLQueryResult(CustomSQLQuery query)
        {
            if (query == null)
            {
                throw new Exception("Query object passed is null.");
            }
            string connectionString = string.Empty;
            string password = string.Empty;
            var databaseManager = new Managers.Database.DatabaseManager();

            // A null mode, or a mode equal to the name of the Windows authentication value, uses
            // the process identity. Any other mode builds a SQL login connection from userName and
            // the password below.
            if (query.authenticationMode == null || query.authenticationMode == AuthenticationMode.WindowsAuthentication.ToString())
            {
                connectionString = databaseManager.ConstructConnectionString(query.sqlInstance, query.database);
            }
            else
            {
                // A non-empty password is passed through
                // RenreTroCryptoGraphyHandler.EncryptToClient, and that result is stored back on
                // query.password, so the caller's object changes. It is then passed through
                // RenreTroAESClient.Decrypt to get the text used for login. An empty password is
                // used as it is.
                if (!string.IsNullOrEmpty(query.password))
                {
                    query.password = RenreTroCryptoGraphyHandler.EncryptToClient(query.password);
                    password = SELVETRO.Plugin.Common.RenreTroAESClient.Decrypt(query.password);
                }
                connectionString = databaseManager.ConstructConnectionString(query.sqlInstance, query.database, query.userName, password);
            }
            //Create the content and store it in xml format.
            XElement columnElement = new XElement("columns");
            XElement recordElement = new XElement("records");
            XElement rootElement = new XElement("root", columnElement, recordElement);
            //Execute the sql query to get the result
            DataTable dataTable = databaseManager.ExecuteSQLQuery(connectionString, query.sqlQuery);
            List<string> columns = new List<string>();
            foreach (DataColumn column in dataTable.Columns)
            {
                string columnName = column.ColumnName;
                columns.Add(columnName);
                // Spaces are removed from column names so they can serve as XML names; "Unit
                // Price" becomes UnitPrice. A name that is still not a valid XML name makes
                // XAttribute throw, and two columns that collapse to the same name make the
                // duplicate attribute add throw.
                columnElement.Add(new XElement("column", new XAttribute("name", columnName.Replace(" ", ""))));
            }

            // CopyToDataTable throws on an empty sequence, which is why an empty result is mapped
            // to null first. A configured maximum of 0 or less makes Take yield nothing, so
            // CopyToDataTable throws even when the query returned rows.
            DataTable dataTableResult = dataTable.Rows.Count > 0 ? dataTable.Rows.Cast<DataRow>().Take(GetSQLQueryMaxCount()).CopyToDataTable() : null;
            if (dataTableResult != null)
            {
                foreach (DataRow row in dataTableResult.Rows)
                {
                    var record = new XElement("record");
                    foreach (string column in columns)
                    {
                        string attributeName = column.Replace(" ", "");
                        // DBNull becomes an empty attribute and every other value uses its
                        // ToString form, so numbers and dates follow the current culture.
                        var attributeValue = row[column] is DBNull ? string.Empty : row[column].ToString();
                        try
                        {
                            // VerifyXmlChars throws on the first character that XML cannot hold.
                            // Only then does the loop below rebuild the value, so most values pass
                            // through unchanged.
                            XmlConvert.VerifyXmlChars(attributeValue);
                        }
                        catch
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var c in attributeValue)
                            {
                                // Characters are checked one at a time, so in a value that is
                                // rebuilt, each half of a surrogate pair also fails IsXmlChar and
                                // is escaped, even when the pair itself would have been accepted.
                                if (XmlConvert.IsXmlChar(c))
                                {
                                    sb.Append(c);
                                }
                                else
                                {
                                    // Each rejected character becomes its code in hexadecimal with
                                    // at least two digits, so a U+0001 control character is
                                    // written as "[0x01]".
                                    sb.Append(string.Format("[0x{0:X2}]", (short)c));
                                }
                            }
                            attributeValue = sb.ToString();
                        }
                        record.Add(new XAttribute(attributeName, attributeValue));
                    }
                    recordElement.Add(record);
                }
            }
            return rootElement;
        }

        private static int GetSQLQueryMaxCount()
        {

            // Reads the row cap for ad-hoc query results from the global properties table; the
            // table name and setting key are formatted into the text.
            string sqlQuery = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.QUERY_MAX_COUNT);
            var databaseManager = new Managers.Database.DatabaseManager();
            var result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlQuery);
            // Falls back to GlobalPropertiesDefault.QUERY_MAX_COUNT only when no row is returned.
            // A stored value that is not numeric makes Convert.ToInt32 throw.
            if (result == null)
            {
                return GlobalPropertiesDefault.QUERY_MAX_COUNT;
            }
            return Convert.ToInt32(result);
        }

        public void GetDatabaseTopTablesDaily(string serverName, string dbName, BizTalkDatabaseTopTables bizTalkDBTopTableUsages)
        {
            string sqlConnectionString = BuildIntegratedConnectionString(serverName, dbName);
            // Page counts are turned into KB: "* 8.0 / 1024 * 1024" cancels to pages * 8, so 256
            // reserved pages give 2048 KB. Rows and in-row data pages are summed only for index_id
            // 0 and 1, the heap or clustered index, so secondary indexes do not count rows twice.
            // Indexes is used minus data and Unused is reserved minus used, both floored at 0.
            // System (S) and internal (IT) tables are excluded, and the five tables with the most
            // reserved space are kept.
            var sqlQuery = @"SELECT TOP 5 schemas.name+'.'+allobjects.name AS Table_Name,
             partitionstats.rows AS Row_Count,
             CONVERT( DECIMAL(12, 0), partitionstats.reserved * 8.0 / 1024 * 1024) AS Reserved_KB,
             CONVERT( DECIMAL(12, 0), partitionstats.data * 8.0 / 1024 * 1024) AS Data_KB,
             CONVERT( DECIMAL(12, 0),
                                   CASE
                                       WHEN partitionstats.used > partitionstats.data
                                       THEN partitionstats.used - partitionstats.data
                                       ELSE 0
                                   END * 8.0 / 1024 * 1024) AS Indexes_KB,
             CONVERT( DECIMAL(12, 0),
                                   CASE
                                       WHEN partitionstats.reserved > partitionstats.used
                                       THEN partitionstats.reserved - partitionstats.used
                                       ELSE 0
                                   END * 8.0 / 1024 * 1024) AS Unused_KB
            FROM
            (
                SELECT ps.object_id,
                        SUM(CASE
                                WHEN ps.index_id < 2
                                THEN row_count
                                ELSE 0
                            END) AS rows,
                        SUM(ps.reserved_page_count) AS reserved,
                        SUM(CASE
                                WHEN ps.index_id < 2
                                THEN ps.in_row_data_page_count + ps.lob_used_page_count + ps.row_overflow_used_page_count
                                ELSE ps.lob_used_page_count + ps.row_overflow_used_page_count
                            END) AS data,
                        SUM(ps.used_page_count) AS used
                FROM sys.dm_db_partition_stats AS ps
                GROUP BY ps.object_id
            ) AS partitionstats
            INNER JOIN sys.all_objects AS allobjects ON partitionstats.object_id = allobjects.object_id
            INNER JOIN sys.schemas AS schemas ON allobjects.schema_id = schemas.schema_id
            WHERE allobjects.type <> N'S'
                    AND allobjects.type <> N'IT'
            ORDER BY CONVERT( DECIMAL(12, 0), partitionstats.reserved * 8.0 / 1024 * 1024) DESC;";
            Managers.Database.DatabaseManager databaseManager = new Managers.Database.DatabaseManager();
            DataTable resultTable = databaseManager.ExecuteSQLQuery(sqlConnectionString, sqlQuery);
            // Rows are formatted with {0:N0} like the stored-procedure path, but growth fields
            // stay unset because a live read has no earlier point to compare with.
            if (resultTable != null && resultTable.Rows.Count > 0)
            {
                foreach (DataRow row in resultTable.Rows)
                {
                    var tableInfo = new BizTalkDatabaseTableInfo()
                    {
                        tableName = Convert.ToString(row["Table_Name"]),
                        rowCount = String.Format("{0:N0}", row["Row_Count"]),
                        reserved = String.Format("{0:N0}", row["Reserved_KB"]),
                        dataUsed = String.Format("{0:N0}", row["Data_KB"]),
                        indexes = String.Format("{0:N0}", row["Indexes_KB"]),
                        unUsed = String.Format("{0:N0}", row["Unused_KB"])
                    };
                    bizTalkDBTopTableUsages.bizTalkDatabaseTableInfoCollection.Add(tableInfo);
                }
            }
        }
        public DataTable FetchBizTalkTablesSizes(string serverName, string dbName)
        {
            string sqlConnectionString = BuildIntegratedConnectionString(serverName, dbName);
            // sp_MSforeachtable runs sp_spaceused for every user table and captures each result
            // row in the table variable. Delta_Date, ServerName and DBName are not inserted, so
            // they take their column defaults: the UTC time and the server and database of this
            // connection. The KB suffix is stripped in the final SELECT.
            string sqlQuery = @"DECLARE @tableSizes TABLE
                                    (Name       NVARCHAR(250),
                                     Rows       INT,
                                     Reserved   VARCHAR(50),
                                     Data       VARCHAR(50),
                                     Index_Size VARCHAR(50),
                                     Unused     VARCHAR(50),
                                     Delta_Date datetime DEFAULT GETUTCDATE(),
                                     ServerName NVARCHAR(256) DEFAULT(@@serverName),
                                     DBName     NVARCHAR(256) DEFAULT(DB_NAME())
                                     
                                    );
                                    INSERT INTO @tableSizes
                                    (Name,
                                     Rows,
                                     Reserved,
                                     Data,
                                     Index_Size,
                                     Unused
                                     )
                                    EXECUTE sp_MSforeachtable
                                            'EXECUTE sp_spaceused [?]';
                                    SELECT Name,
                                           Rows,
                                           REPLACE(Reserved, 'KB', '') Reserved,
                                           REPLACE(Data, 'KB', '') Data,
                                           REPLACE(Index_Size, 'KB', '') Index_Size,
                                           REPLACE(Unused, 'KB', '') Unused,
                                           Delta_Date,
                                           ServerName,
                                           DBName                                
                                    FROM @tableSizes ts;";
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(sqlConnectionString, sqlQuery);
        }

        public DataTable FetchBizTalkDBDiskUsagesInGB(string serverName, string dbName)
        {
            string sqlConnectionString = BuildIntegratedConnectionString(serverName, dbName);
            // Sizes are pages / (128 * 1024), that is GB, so 262144 pages give 2.00. Data files
            // produce a row each, tagged 'Rows'. All log files are summed into a single 'LOG' row.
            // Ordering TYPE_DESC descending lists the data rows before the log row.
            string sqlQuery = @"SELECT *
                                     FROM
                                     (
                                         SELECT USEDSPACE = CONVERT(   DECIMAL(10, 2), FILEPROPERTY(A.NAME, 'SPACEUSED')/(128.0 * 1024)),
                                                UNUSEDSPACE = CONVERT( DECIMAL(10, 1), A.SIZE / (128.0 * 1024)-CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT)/(128.0 * 1024.0)),
                                                'Rows' AS TYPE_DESC
                                         FROM sys.database_files AS A
                                              LEFT JOIN sys.filegroups AS fg ON A.data_space_id = fg.data_space_id
                                         WHERE A.TYPE_DESC = 'Rows'
                                         UNION
                                         SELECT USEDSPACE = SUM(LogFiles.USEDSPACE),
                                                UNUSEDSPACE = SUM(LogFiles.FREESPACE),
                                                'LOG'
                                        FROM
                                         (
                                             SELECT CONVERT( DECIMAL(10, 2), FILEPROPERTY(A.NAME, 'SPACEUSED')/(128.0 * 1024)) AS USEDSPACE,
                                                    CONVERT( DECIMAL(10, 1), A.SIZE / (128.0 * 1024)-CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT)/(128.0 * 1024.0)) AS FREESPACE
                                             FROM sys.database_files AS A
                                                  LEFT JOIN sys.filegroups AS fg ON A.data_space_id = fg.data_space_id
                                             WHERE A.TYPE_DESC = 'LOG'
                                         ) AS LogFiles
                                     ) DISKUSAGE
                                     ORDER BY TYPE_DESC DESC";
            var databaseManager = new Managers.Database.DatabaseManager();
            return databaseManager.ExecuteSQLQuery(sqlConnectionString, sqlQuery);
        }

        public bool RemoveTopTableUsagesData(string serverName, string dbName)
        {
            // Returns true once the stored procedure call finishes and false when anything throws,
            // so the caller learns of failure but not its cause.
            try
            {
                using (var cmd = new SqlCommand(RenreTroConnectionString))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_selvetro_BizTalkDB_Table_Sizes_Delete";
                    cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
                    cmd.Parameters["@serverName"].Value = serverName;
                    cmd.Parameters.Add("@dbName", SqlDbType.NVarChar);
                    cmd.Parameters["@dbName"].Value = dbName;
                    var databaseManager = new Managers.Database.DatabaseManager();
                    databaseManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                    return true;
                };
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region EventAnalytics

        public EventLogDataWidgets GetEventLogsDataCount(DateTimeRange dt, string server)
        {

            EventLogDataWidgets dataItems = new EventLogDataWidgets();
            DataTable dT = new DataTable();
            // The stored procedure must return SourceCategory, Type and Count columns for the
            // server and date window; the dates are assigned as they are to Date parameters and
            // converted when the command runs.
            using (var cmd = new SqlCommand(RenreTroConnectionString))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_selvetro_GetEventLogDetailsForReporting";
                cmd.Parameters.Add("@fromDate", SqlDbType.Date);
                cmd.Parameters.Add("@toDate", SqlDbType.Date);
                cmd.Parameters.Add("@server", SqlDbType.NVarChar, 256);
                cmd.Parameters["@fromDate"].Value = dt.from;
                cmd.Parameters["@toDate"].Value = dt.to;
                cmd.Parameters["@server"].Value = server;
                var databaseManager = new Managers.Database.DatabaseManager();
                dT = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            };
            // When the procedure returns no rows at all, the result is an empty list rather than
            // six zero entries.
            if (dT != null && dT.Rows.Count > 0)
            {
                // This fixed list decides which sources appear and in what order. A category
                // returned under any other name is ignored, and a listed source with no rows still
                // gets an entry whose counts are left unset.
                List<string> sources = new List<string> { "BizTalk", "SSO", "SQL", "IIS", "RenreTro Monitor", "RenreTro Analytics" };
                foreach (var srcItem in sources)
                {
                    EventLogDataWidget dataItem = new EventLogDataWidget()
                    {
                        source = srcItem,
                    };
                    // The names are placed inside quotes in a DataTable filter expression; none of
                    // the listed names contains a quote, so the filter text stays valid.
                    DataRow[] items = dT.Select("SourceCategory='" + srcItem + "'");
                    if (items != null && items.Any())
                    {
                        foreach (DataRow row in items)
                        {
                            // Only Warning, Error and Critical are counted, and other types are
                            // skipped. If two rows share a source and type, the later row's count
                            // replaces the earlier one rather than adding to it.
                            switch (Convert.ToString(row["Type"]))
                            {
                                case "Warning":
                                    dataItem.warningsCount = Convert.ToInt64(row["Count"]);
                                    break;
                                case "Error":
                                    dataItem.errorsCount = Convert.ToInt64(row["Count"]);
                                    break;
                                case "Critical":
                                    dataItem.criticalsCount = Convert.ToInt64(row["Count"]);
                                    break;
                            }
                        }
                    }
                    dataItems.Add(dataItem);
                }
            }
            return dataItems;
        }
        #endregion




        #region Report Notification
        public ReportNotificationHistoryCollection GetReportNotificationHistory(string envId, int maxMatches)
        {
            ReportNotificationHistoryCollection referenceList = new ReportNotificationHistoryCollection();

            // maxMatches is written into TOP, so the newest that many notifications come back,
            // ordered by creation time descending.
            var sqlQuery = new SqlCommand(string.Format("SELECT TOP({0}) [SchedulerName],[DashboardName],[SchedulerType],[EmailAddress],[CreatedDateTime],[SentDateTime],[IsTransmitted] FROM {1} WHERE EnvironmentId=@environmentId ORDER BY [CreatedDateTime] DESC ", maxMatches, "selvetro_Report_History_Email"));
            sqlQuery.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);

            // Guid.Parse throws on a null or malformed environment id before any query runs.
            sqlQuery.Parameters["@environmentId"].Value = Guid.Parse(envId);
            Managers.Database.DatabaseManager _dbManager = new Managers.Database.DatabaseManager();
            DataTable dt = _dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlQuery);

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    ReportNotificationHistory record = new ReportNotificationHistory();
                    record.schedulerName = Convert.ToString(row["SchedulerName"]);
                    record.dashBoardName = Convert.ToString(row["DashboardName"]);
                    record.email = Convert.ToString(row["EmailAddress"]);
                    record.schedulerType = Convert.ToString(row["SchedulerType"]);
                    // The created time always goes through Helper.ConvertToUTCDateTimeString.
                    record.createdTime = Helper.ConvertToUTCDateTimeString(row["CreatedDateTime"]);
                    // A notification not yet sent has a NULL SentDateTime and is shown with an
                    // empty sent time; a NULL IsTransmitted counts as not transmitted.
                    record.sentTime = Convert.IsDBNull(row["SentDateTime"]) ? string.Empty : Helper.ConvertToUTCDateTimeString(row["SentDateTime"]);
                    record.isTransmitted = !Convert.IsDBNull(row["IsTransmitted"]) && Convert.ToBoolean(row["IsTransmitted"]);

                    referenceList.Add(record);
                }
            }
            return referenceList;
        }
        #endregion
    }
}
