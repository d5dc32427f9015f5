/*
 * Reads and writes the reporting tables of the RenreTro store (dashboards, schedules, archived
 * reports, report history and performance samples), and also pulls storage figures straight from
 * monitored SQL Server databases. Every method builds one SqlCommand or SQL string and hands it to
 * a new DatabaseManager. It uses either the shared RenreTroConnectionString or an
 * integrated-security connection string built for a named server and database, then maps the
 * returned DataTable or DataSet rows into entity objects or XML. Nothing is kept between calls
 * except the connection string, which is read once from configuration. Dashboards point at
 * schedules through ScheduleId, and archived reports point at dashboards through ReportID. The
 * delete methods therefore tidy those links: deleting a schedule resets its dashboards to -1, and
 * deleting a dashboard removes its archived reports first.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Globalization;
using Zalvofen.RenreTro.BusinessService.V2.Analytics;

namespace Zalvofen.RenreTro.BusinessService.V2.Reporting
{
    /// <summary>
    /// Holds no instance fields, so a new ReportingDB can be created per call. Only
    /// DisableEnvironment and GetSQLQueryMaxCount are static.
    /// </summary>
    public class ReportingDB
    {
        /// <summary>
        /// Read once when the type is first used. If the configuration lacks this entry, reading
        /// ConnectionString off the null lookup result throws, and every member of the class fails
        /// from then on. All methods that touch the RenreTro store share this value; the
        /// storage-report methods build their own connection strings instead.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region Disable Environment
        /// <summary>
        /// Disables an environment by setting IsActive to 0, so its row stays in the table. envId
        /// is parsed as a Guid before any database work, so malformed text throws FormatException
        /// and nothing is sent. The return value is passed through unchanged from
        /// DatabaseManager.ExecuteNonQuery.
        /// </summary>
        public static int DisableEnvironment(string envId)
        {
            string commandText = string.Format(@"UPDATE {0} SET [IsActive] = 0 WHERE [EnvironmentId] = @envId", SqlTableNames.selvetro_admin_BizTalkEnvironment);
            
            SqlCommand cmd = new SqlCommand(commandText);
            cmd.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(envId);
            
            DatabaseManager dbManager = new DatabaseManager();
            return dbManager.ExecuteNonQuery(RenreTroConnectionString,cmd);
        }
        #endregion        

        #region Dashboards

        /// <summary>
        /// Lists the dashboards of one environment, reading only EnvironmentId, Name and
        /// ScheduleId, so WidgetConfigs and Id are left at their defaults in each entry. A NULL
        /// ScheduleId would make Convert.ToInt32 throw InvalidCastException, so that column must
        /// hold a number for every row.
        /// </summary>
        public ReportingDashboards GetRPDashboards(string environmentId)
        {
            ReportingDashboards rdbs = new ReportingDashboards();
            string query = @"SELECT [EnvironmentId]
                                    ,[Name]
                                    ,[ScheduleId]
                              FROM [dbo].[selvetro_report_Dashboards]
                              WHERE [EnvironmentId] = @environmentId";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPDashboards = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dtRPDashboards != null && dtRPDashboards.Rows != null || dtRPDashboards.Rows.Count > 0)
            {
                foreach (DataRow row in dtRPDashboards.AsEnumerable())
                {
                    rdbs.Add(new ReportingDashboard
                    {
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"])
                    });
                }
            }
            return rdbs;
        }

        /// <summary>
        /// Loads one dashboard by environment and name, including its widget configuration and the
        /// type of its schedule. The LEFT JOIN keeps dashboards whose schedule row is missing, and
        /// ISNULL then turns the absent ScheduleType into -1. For example, after DeleteRPSchedule
        /// has set a dashboard's ScheduleId to -1, no schedule matches and scheduleType comes back
        /// as -1. The SQL and mapping are the same as in GetRPDashboard.
        /// </summary>
        public ReportingDashboard GetRPDashboardData(string environmentId, string dbName)
        {
            string query = @"SELECT rd.[Id]
                             ,rd.[EnvironmentId]
                             ,rd.[Name]
                             ,[ScheduleId]
                             ,ISNULL(rs.ScheduleType ,-1) as 'ScheduleType'
                             ,[WidgetConfigs]
                         FROM [dbo].[selvetro_report_Dashboards] AS rd
                         LEFT JOIN [dbo].[selvetro_report_Schedules] AS rs ON rd.ScheduleId = rs.Id
                         WHERE rd.[EnvironmentId] = @environmentId 
                         AND rd.[Name] = @dbName";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
            cmd.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName;

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPDashboards = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // No matching row yields null rather than an empty dashboard, so callers must check
            // for null before using the result.
            if (dtRPDashboards == null || dtRPDashboards.Rows == null || dtRPDashboards.Rows.Count == 0)
            {
                return null;
            }
            // Only the first returned row is mapped. The query has no ORDER BY, so if several rows
            // shared an environment and name, the one returned is whichever the server produced
            // first.
            DataRow row = dtRPDashboards.Rows[0];
            var DBDetail = new ReportingDashboard
            {
                environmentId = Convert.ToString(row["EnvironmentId"]),
                name = Convert.ToString(row["Name"]),
                scheduleId = Convert.ToInt32(row["ScheduleId"]),
                scheduleType = Convert.ToInt32(row["ScheduleType"]),
                widgetConfigs = Convert.ToString(row["WidgetConfigs"])
            };
            return DBDetail;
        }
        /// <summary>
        /// Gets a particular reporting dashboard from the database based on dashboard name and 
        /// environment id
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public ReportingDashboard GetRPDashboard(string environmentId, string dbName)
        {
          // Same query, parameters and mapping as GetRPDashboardData: scheduleType is -1 when the
          // referenced schedule does not exist, and null is returned when no dashboard matches.
          string query = @"SELECT rd.[Id]
                             ,rd.[EnvironmentId]
                             ,rd.[Name]
                             ,[ScheduleId]                             
                             ,ISNULL(rs.ScheduleType ,-1) as 'ScheduleType'
                             ,[WidgetConfigs]
                         FROM [dbo].[selvetro_report_Dashboards] AS rd
                         LEFT JOIN [dbo].[selvetro_report_Schedules] AS rs ON rd.ScheduleId = rs.Id
                         WHERE rd.[EnvironmentId] = @environmentId 
                         AND rd.[Name] = @dbName";
          SqlCommand cmd = new SqlCommand(query);
          cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
          cmd.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName;

          DatabaseManager db = new DatabaseManager();
          DataTable dtRPDashboards = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

          if (dtRPDashboards == null || dtRPDashboards.Rows == null || dtRPDashboards.Rows.Count == 0)
          {
              return null;
          }
          DataRow row = dtRPDashboards.Rows[0];
          var DBDetail = new ReportingDashboard
          {
              environmentId = Convert.ToString(row["EnvironmentId"]),
              name = Convert.ToString(row["Name"]),
              scheduleId = Convert.ToInt32(row["ScheduleId"]),
              scheduleType = Convert.ToInt32(row["ScheduleType"]),
              widgetConfigs = Convert.ToString(row["WidgetConfigs"])
          };
          return DBDetail;
        }

        /// <summary>
        /// Inserts one dashboard row; the Id column is not written here. Nothing checks whether a
        /// dashboard with the same environment and name already exists, so any uniqueness rests
        /// with the table itself. environmentId must be Guid text or the Guid constructor throws
        /// before the insert is sent.
        /// </summary>
        public int CreateRPDashboard(ReportingDashboard rpDashboard)
        {
            string query = @"INSERT INTO [dbo].[selvetro_report_Dashboards] (
                                      [EnvironmentId], 
                                      [Name], 
                                      [ScheduleId], 
                                      [WidgetConfigs])
                              VALUES (
                                      @envId, 
                                      @dbName, 
                                      @scheduleId, 
                                      @widgetConfigs)";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            cmd.Parameters.Add("@dbName", SqlDbType.VarChar).Value = rpDashboard.name;
            cmd.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            cmd.Parameters.Add("@widgetConfigs", SqlDbType.NVarChar).Value = rpDashboard.widgetConfigs;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Rewrites the schedule link and widget configuration of the dashboard matched by
        /// environment and name. Because the name is the key, this method cannot rename a
        /// dashboard. When nothing matches, no row changes.
        /// </summary>
        public int UpdateRPDashboard(ReportingDashboard rpDashboard)
        {
            string query = @"UPDATE [dbo].[selvetro_report_Dashboards]
                                     SET 
                                         [ScheduleId] = @scheduleId,
                                         [WidgetConfigs] = @widgetConfig
                                     WHERE [EnvironmentId] = @environmentId
                                     AND [Name] = @name";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            cmd.Parameters.Add("@widgetConfig", SqlDbType.VarChar).Value = rpDashboard.widgetConfigs;
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpDashboard.name;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Changes only the ScheduleId of the matched dashboard and leaves WidgetConfigs as stored.
        /// This lets a schedule be attached or swapped without sending the widget configuration
        /// again.
        /// </summary>
        public int UpdateRPDashboardSchedule(ReportingDashboard rpDashboard)
        {
            string query = @"UPDATE [dbo].[selvetro_report_Dashboards]
                                     SET 
                                         [ScheduleId] = @scheduleId
                                     WHERE [EnvironmentId] = @environmentId AND [Name] = @name";

            SqlCommand cmd = new SqlCommand(query);
            
            cmd.Parameters.Add("@scheduleId", SqlDbType.Int).Value = rpDashboard.scheduleId;
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(rpDashboard.environmentId);
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpDashboard.name;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Removes a dashboard together with its archived reports. The archive rows are found by
        /// joining on the dashboard's Id, which is stored in archive.ReportID, so this DELETE must
        /// run while the dashboard row still exists. If the order were reversed, the join would
        /// match nothing and the archived reports would remain.
        /// </summary>
        public int DeleteRPDashboard(string environmentId, string dashboardName)
        {
            string query = @"DELETE archive
                                    FROM selvetro_report_Dashboards dashboard
                                    JOIN dbo.selvetro_report_ReportArchive archive 
                                    ON dashboard.EnvironmentId = archive.EnvironmentId AND dashboard.Id = archive.ReportID
                                    WHERE dashboard.[EnvironmentId] =  @envId AND dashboard.[Name] = @dbName ;";


            // Appended after the semicolon so both statements go out as one batch on one command
            // and share the @envId and @dbName parameters.
            query += @"DELETE FROM selvetro_report_Dashboards
                              WHERE [EnvironmentId] = @envId
                              AND [Name] = @dbName";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
            cmd.Parameters.Add("@dbName", SqlDbType.VarChar).Value = dashboardName;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Finds every dashboard tied to a schedule. The int is written into the SQL as a quoted
        /// literal, so scheduleId 5 gives WHERE [ScheduleId] = '5', which SQL Server compares after
        /// converting the text. Passing -1 lists the dashboards that DeleteRPSchedule detached. The
        /// string overload of ExecuteSQLQuery is used because the command has no parameters.
        /// </summary>
        public List<ReportingDashboard> GetAllMappedReports(int scheduleId)
        {
            List<ReportingDashboard> rdbs = new List<ReportingDashboard>();

            string query = string.Format(@"SELECT [Id]
                                    ,[EnvironmentId]
                                    ,[Name]
                                    ,[ScheduleId]
                                    ,[WidgetConfigs]
                              FROM [dbo].[selvetro_report_Dashboards]
                              WHERE [ScheduleId] = '{0}'", scheduleId);

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPDashboards = db.ExecuteSQLQuery(RenreTroConnectionString, query);

            if (dtRPDashboards != null && dtRPDashboards.Rows != null || dtRPDashboards.Rows.Count > 0)
            {
                foreach (DataRow row in dtRPDashboards.AsEnumerable())
                {
                    rdbs.Add(new ReportingDashboard
                    {
                        id = Convert.ToInt32(row["Id"]),
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"]),
                        widgetConfigs = Convert.ToString(row["WidgetConfigs"])
                    });
                }
            }
            return rdbs;
        }
        #endregion

        #region Schedules

        /// <summary>
        /// Returns the schedules of one environment ordered by Id. When environmentId is null,
        /// neither the WHERE nor the ORDER BY is appended, so every schedule of every environment
        /// comes back in server order.
        /// </summary>
        public ReportingSchedules GetRPSchedules(string environmentId)
        {
            ReportingSchedules rss = new ReportingSchedules();
            string query = @"SELECT [Id]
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

            SqlCommand cmd = new SqlCommand();
            if (environmentId != null)
            {
                query += @"WHERE [EnvironmentId] = @environmentId ORDER BY[Id] ASC";
                cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
            }
            cmd.CommandText = query;

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPSchedules = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dtRPSchedules != null && dtRPSchedules.Rows != null || dtRPSchedules.Rows.Count > 0)
            {
                foreach (DataRow row in dtRPSchedules.AsEnumerable())
                {
                    // Text columns become an empty string when NULL, but Id, IsScheduleDisabled,
                    // ScheduleType, MonthlyScheduleDate, NextRunTime and HasExecuted must be
                    // non-NULL. Convert on DBNull throws InvalidCastException for those numeric
                    // and boolean targets.
                    rss.Add(new ReportingSchedule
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
            return rss;
        }

        /// <summary>
        /// Looks up a schedule by environment and name, adding each filter only when its argument
        /// is non-null. The name filter starts with AND, so it relies on the environment filter
        /// already being present; callers pass an environmentId whenever they pass a scheduleName.
        /// Results are ordered by Id, so among several matches the lowest Id is returned.
        /// </summary>
        public ReportingSchedule GetRPSchedule(string environmentId, string scheduleName)
        {
            string query = @"SELECT [Id]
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
            SqlCommand cmd = new SqlCommand();
            if (environmentId != null)
            {
                query += @" WHERE [EnvironmentId] = @environmentId";
                cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
            }
            if (scheduleName != null)
            {
                query += @" AND [Name]=@scheduleName";
                cmd.Parameters.Add("@scheduleName", SqlDbType.NVarChar).Value = scheduleName;
            }
            query += " ORDER BY[Id] ASC";
            cmd.CommandText = query;

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPSchedule = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // Returns null, not an empty schedule, when no row matches.
            if (dtRPSchedule == null || dtRPSchedule.Rows == null || dtRPSchedule.Rows.Count == 0)
            {
                return null;
            }
            var row = dtRPSchedule.Rows[0];
            var RPSchedule = new ReportingSchedule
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
            };
            return RPSchedule;
        }

        /// <summary>
        /// Inserts a new schedule. NextRunTime is always stored as 0 whatever the object carries,
        /// while HasExecuted and Id are not written at all. The next run time is later set through
        /// UpdateScheduleNextRunTime.
        /// </summary>
        public int CreateRPSchedule(ReportingSchedule rpSchedule)
        {
            string query = @"INSERT INTO [dbo].[selvetro_report_Schedules]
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
                               ,@nextRunTime)";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@envId", SqlDbType.UniqueIdentifier).Value = new Guid(rpSchedule.environmentId);
            cmd.Parameters.Add("@scheduleName", SqlDbType.VarChar).Value = rpSchedule.name;
            cmd.Parameters.Add("@description", SqlDbType.VarChar).Value = rpSchedule.description;
            cmd.Parameters.Add("@isScheduleDisabled", SqlDbType.Bit).Value = rpSchedule.isScheduleDisabled;
            cmd.Parameters.Add("@scheduleType", SqlDbType.Int).Value = rpSchedule.scheduleType;
            cmd.Parameters.Add("@scheduleTime", SqlDbType.NVarChar).Value = rpSchedule.scheduleTime;
            cmd.Parameters.Add("@weeklyscheduleDay", SqlDbType.VarChar).Value = rpSchedule.weeklyScheduleDay;
            cmd.Parameters.Add("@monthlyscheduleDate", SqlDbType.Int).Value = rpSchedule.monthlyScheduleDate;
            cmd.Parameters.Add("@commaSeparatedEmails", SqlDbType.VarChar).Value = rpSchedule.commaSeparatedEmails;
            // Fixed at 0, so a schedule starts without a computed run time.
            cmd.Parameters.Add("@nextRunTime", SqlDbType.Int).Value = 0;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Deletes a schedule by Id, where the Id arrives as text and is compared after SQL Server
        /// converts it. The return value is the count from this first delete, not from the
        /// follow-up update.
        /// </summary>
        public int DeleteRPSchedule(string rpScheduleId)
        {
            string query = @"DELETE FROM [dbo].[selvetro_report_Schedules] WHERE [Id] = @scheduleId";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@scheduleId", SqlDbType.NVarChar).Value = rpScheduleId;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            // Dashboards are detached only when a schedule row was actually deleted. They are set
            // to ScheduleId -1, which the dashboard readers then report with scheduleType -1. The
            // two statements run as separate commands, and the result of the second one is
            // ignored.
            if (result > 0)
            {
                string query2 = @"UPDATE [dbo].[selvetro_report_Dashboards] 
                                          SET [ScheduleId] = -1
                                          WHERE [ScheduleId] = @scheduleId";
                SqlCommand cmd2 = new SqlCommand(query2);
                cmd2.Parameters.Add("@scheduleId", SqlDbType.NVarChar).Value = rpScheduleId;
                db.ExecuteNonQuery(RenreTroConnectionString, cmd2);
            }
            return result;
        }

        /// <summary>
        /// Overwrites every editable column of the schedule with the given Id, including
        /// HasExecuted. Callers must send a fully populated object, for example one loaded with
        /// GetRPSchedule, because any field left unset is written as is. NextRunTime and
        /// EnvironmentId are untouched here.
        /// </summary>
        public int UpdateRPSchedule(ReportingSchedule rpSchedule)
        {
            string query = @"UPDATE [dbo].[selvetro_report_Schedules]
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
                           WHERE [Id] = @id";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = rpSchedule.id;
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = rpSchedule.name;
            cmd.Parameters.Add("@description", SqlDbType.NVarChar).Value = rpSchedule.description;
            cmd.Parameters.Add("@isScheduleDisabled", SqlDbType.Bit).Value = rpSchedule.isScheduleDisabled;
            cmd.Parameters.Add("@scheduleType", SqlDbType.Int).Value = rpSchedule.scheduleType;
            cmd.Parameters.Add("@scheduleTime", SqlDbType.NVarChar).Value = rpSchedule.scheduleTime;
            cmd.Parameters.Add("@weeklyscheduleDay", SqlDbType.NVarChar).Value = rpSchedule.weeklyScheduleDay;
            cmd.Parameters.Add("@monthlyscheduleDate", SqlDbType.Int).Value = rpSchedule.monthlyScheduleDate;
            cmd.Parameters.Add("@commaSeparatedEmails", SqlDbType.NVarChar).Value = rpSchedule.commaSeparatedEmails;
            cmd.Parameters.Add("@hasExecuted", SqlDbType.Bit).Value = rpSchedule.hasExecuted;
            
            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Stores the computed next run time and the executed flag of one schedule. BigInt matches
        /// the long that GetRPSchedules reads back with Convert.ToInt64.
        /// </summary>
        public int UpdateScheduleNextRunTime(ReportingSchedule rpSchedule)
        {
            string query = @"UPDATE [dbo].[selvetro_report_Schedules]
                             SET 
                                 [NextRunTime] = @nextRunTime,
                                 [HasExecuted]=@hasExecuted
                           WHERE [Id] = @id";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@id", SqlDbType.Int).Value = rpSchedule.id;
            cmd.Parameters.Add("@nextRunTime", SqlDbType.BigInt).Value = rpSchedule.nextRunTime;
            cmd.Parameters.Add("@hasExecuted", SqlDbType.Bit).Value = rpSchedule.hasExecuted;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Returns the Id of a schedule with this name in this environment, or 0 when there is
        /// none, because Convert.ToInt32 turns a null scalar into 0. For example, an existing
        /// schedule with Id 12 returns 12, so any non-zero result means the name is taken.
        /// </summary>
        public int isScheduleDuplicate(string environmentId, string scheduleName)
        {
            string query = @"SELECT [Id] FROM [dbo].[selvetro_report_Schedules] WHERE [EnvironmentId] = @environmentId AND [Name] = @scheduleName";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
            cmd.Parameters.Add("@scheduleName", SqlDbType.NVarChar).Value = scheduleName;

            DatabaseManager db = new DatabaseManager();
            return Convert.ToInt32(db.ExecuteScalar(RenreTroConnectionString, cmd));
        }
        #endregion

        #region Reports

        /// <summary>
        /// Returns the history entries of one dashboard, newest first. GeneratedDate and Id are
        /// handed to the entity as text produced by Convert.ToString, while ScheduleId and ReportID
        /// must be non-NULL numbers.
        /// </summary>
        public ReportingHistories GetReportHistory(string environmentId, string dbName)
        {
            ReportingHistories rhs = new ReportingHistories();
            string query = @"SELECT [Name]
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
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;
            cmd.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName;

            DatabaseManager db = new DatabaseManager();
            DataTable dtRPHistories = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dtRPHistories != null && dtRPHistories.Rows != null || dtRPHistories.Rows.Count > 0)
            {
                foreach (DataRow row in dtRPHistories.AsEnumerable())
                {
                    rhs.Add(new ReportingHistory
                    {
                        environmentId = Convert.ToString(row["EnvironmentId"]),
                        name = Convert.ToString(row["Name"]),
                        scheduleId = Convert.ToInt32(row["ScheduleId"]),
                        generatedDate = Convert.ToString(row["GeneratedDate"]),
                        id = Convert.ToString(row["Id"]),
                        report = Convert.ToString(row["Report"]),
                        reportID = Convert.ToInt32(row["ReportID"])
                    });
                }
            }
            return rhs;
        }


        /// <summary>
        /// Returns up to topCount rows of InstanceName and ServerName for the processes whose
        /// chosen counter had the highest average value in the date window.
        /// </summary>
        public DataTable GetTopPerformingHosts(DateTimeRange dtObject, int topCount, int sortType)
        {
            string counterName = string.Empty;

            // sortType 0 ranks by processor time and 1 by private working set. Any other value
            // leaves counterName empty, so the filter compares CounterName with an empty string.
            switch (sortType)
            {
                case 0: counterName = "% Processor Time"; break;
                case 1: counterName = "Working Set - Private"; break;
            }
            string serverInstances = "BTSNTSvc%";

            // The three placeholders are filled by string.Format: {0} with the row limit, {1} with
            // the counter name and {2} with the LIKE pattern, which matches instance names
            // starting with BTSNTSvc. Rows are grouped per server and instance and ordered by
            // their mean Value, highest first.
            string query = @"select top {0} [InstanceName], [ServerName] from [dbo].[selvetro_perf_PerformanceData] where 
                                     [CategoryName] = 'Process' 
                                     and [CounterName] = '{1}' 
                                     and [InstanceName] like '{2}'
                                     and [CollectedDateTime] between @fromDate and @toDate
                                     group by [ServerName] 
                                     , [InstanceName] 
                                     order by AVG([Value]) desc";
            query = string.Format(query, topCount, counterName, serverInstances);

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@fromDate", SqlDbType.NVarChar).Value = dtObject.from;
            cmd.Parameters.Add("@toDate", SqlDbType.NVarChar).Value = dtObject.to;

            DatabaseManager dbManager = new DatabaseManager();
            DataTable result = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            return result;
        }

        /// <summary>
        /// Loads time-series points for a metric from the DTA query built by AnalyticsQueryBuilder.
        /// When compareWithPrevious is set, it loads the equally long window just before the
        /// requested one.
        /// </summary>
        public MetricDataPoints GetDtaMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            int compareWithDays = 0;
            if (metric.compareWithPrevious)
            {
                // Only "day", "week" and "month" shift the window, by 1, 7 and 30 days. Any other
                // range, "custom" included, leaves compareWithDays at 0, so the same window is
                // read.
                switch (dateTimeRange.range)
                {
                    case "day": compareWithDays = 1; break;
                    case "week": compareWithDays = 7; break;
                    case "month": compareWithDays = 30; break;
                }

                // Both bounds move back by the same number of days and are written back in the
                // sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) before the query is built. For
                // example, with range "week", 2020-03-09T00:00:00 becomes 2020-03-02T00:00:00.
                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1 * compareWithDays).ToString("s");
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * compareWithDays).ToString("s");
            }

            DatabaseManager dbManager = new DatabaseManager();
            string query = AnalyticsQueryBuilder.GetDTADataPointsQuery(environmentId, dateTimeRange, metric);
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);

            MetricDataPoints mdp = new MetricDataPoints
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };

            // Each timestamp is moved forward again by compareWithDays, so a point read from the
            // earlier week plots at the same position as the current week's point. Values are
            // rounded to two decimals.
            foreach (DataRow row in dt.AsEnumerable())
            {
                mdp.dataPoints.Add(new AverageDataPoint
                {
                    x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(compareWithDays)),
                    y = Math.Round(Convert.ToDouble(row["Value"]), 2)
                });
            }
            return mdp;
        }

        /// <summary>
        /// Looks up the display unit of a counter by its friendly name. When no row matches, or the
        /// unit is NULL, Convert.ToString yields an empty string rather than null.
        /// </summary>
        public string GetPerformanceMetricUnit(string CounterName)
        {
            string query = string.Format(@"SELECT [Unit] FROM {0} WHERE [CounterFriendlyName] = @counterFriendlyName", "[dbo].[selvetro_perf_CounterFriendlyNames]");
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@counterFriendlyName", SqlDbType.VarChar);
            cmd.Parameters["@counterFriendlyName"].Value = CounterName;

            DatabaseManager dbManager = new DatabaseManager();
            return Convert.ToString(dbManager.ExecuteScalar(RenreTroConnectionString, cmd));
        }
        /// <summary>
        /// Same flow as GetDtaMetricData, but it uses the performance-data query, takes the unit
        /// from that query's first result set, and can also shift a custom range.
        /// </summary>
        public MetricDataPoints GetPerformanceMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            int compareWithDays = 0;

            if (metric.compareWithPrevious)
            {
                switch (dateTimeRange.range)
                {
                    case "day": compareWithDays = 1; break;
                    case "week": compareWithDays = 7; break;
                    case "month": compareWithDays = 30; break;
                    // For a custom range, the shift equals the range's own length in days, rounded
                    // by Convert.ToInt32, which rounds halves to the even number. For example, a
                    // 2.5-day span shifts by 2 days and a 3.5-day span shifts by 4.
                    case "custom":
                        Double d = ((Convert.ToDateTime(dateTimeRange.to)) - (Convert.ToDateTime(dateTimeRange.from))).TotalDays;
                        compareWithDays = Convert.ToInt32(d);
                        break;
                }

                dateTimeRange.from = Convert.ToDateTime(dateTimeRange.from).AddDays(-1*compareWithDays).ToString("s");
                dateTimeRange.to = Convert.ToDateTime(dateTimeRange.to).AddDays(-1 * compareWithDays).ToString("s");
            }

            DatabaseManager dbManager = new DatabaseManager();
            string query = AnalyticsQueryBuilder.GetDataPointsQuery(environmentId, dateTimeRange, metric);
            // The query returns two result sets: table 0 must contain at least one row with a Unit
            // column, otherwise Rows[0] throws, and table 1 holds the DateTime and Value points.
            DataSet dtset = dbManager.ExecuteSQLQueryMultResultSet(RenreTroConnectionString, query);

            MetricDataPoints mdp = new MetricDataPoints
            {
                serverName = metric.serverName,
                type = metric.type,
                customText = metric.customText,
                category = metric.category,
                counter = metric.counter,
                unit = Convert.ToString(dtset.Tables[0].Rows[0]["Unit"]).Trim(),
                instance = metric.instance,
                dataPoints = new AverageDataPoints()
            };

            foreach (DataRow row in dtset.Tables[1].AsEnumerable())
            {
                // Memory values are divided by 1,048,576, so 524,288,000 becomes 500. Every other
                // counter keeps its raw value; both branches round to two decimals.
                if (metric.counter == "Memory")
                {
                    mdp.dataPoints.Add(new AverageDataPoint
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(compareWithDays)),
                        y = Math.Round(Convert.ToDouble(row["Value"]) / (1024 * 1024), 2)
                    });
                }
                else
                {
                    mdp.dataPoints.Add(new AverageDataPoint
                    {
                        x = Helper.GetMilliSeconds(Convert.ToDateTime(row["DateTime"]).AddDays(compareWithDays)),
                        y = Math.Round(Convert.ToDouble(row["Value"]), 2)
                    });
                }
            }
            return mdp;
        }

        /// <summary>
        /// Returns the distinct instance and server pairs of one server type in an environment,
        /// keeping only counters that are enabled and not locked.
        /// </summary>
        public System.Data.DataTable GetServerInstances(string environmentId, string serverType)
        {
            string query = @"SELECT 
                                   DISTINCT [InstanceName]
                                   ,[ServerName]
                              FROM [dbo].[selvetro_perf_PerfCounter_Expanded]
                              where Type = @serverType
                              AND [EnvironmentId] = @environmentId
                              AND [IsLocked] = 0
                              AND [IsEnabled] = 1";
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@serverType", SqlDbType.NVarChar).Value = serverType;
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar).Value = environmentId;


            DatabaseManager db = new DatabaseManager();
            DataTable instance = db.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            return instance;
        }
        /// <summary>
        /// Archives one generated report. ReportID holds the dashboard Id, which is the link
        /// DeleteRPDashboard uses to remove a dashboard's archive. generatedDate is text that must
        /// convert to a date when the command runs, and schedulerType must fit TinyInt, 0 to 255.
        /// </summary>
        public int CreateReport(ReportingHistory report)
        {
            string query = @"INSERT INTO [dbo].[selvetro_report_ReportArchive]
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
                                          ,@schedulerType)";

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(report.environmentId);
            cmd.Parameters.Add("@reportID", SqlDbType.Int).Value = report.reportID;
            cmd.Parameters.Add("@report", SqlDbType.NVarChar).Value = report.report;
            cmd.Parameters.Add("@generatedDate", SqlDbType.DateTime).Value = report.generatedDate;
            cmd.Parameters.Add("@schedulerType", SqlDbType.TinyInt).Value = report.schedulerType;

            DatabaseManager db = new DatabaseManager();
            int result = db.ExecuteNonQuery(RenreTroConnectionString, cmd);
            return result;
        }

        #endregion


        #region Database Storage Report

        //Get message box databases
        public DataTable GetAllMsgBoxDatabases(BizTalkEnvironmentSetting setting)
        {
            // Connects to the management database named in the setting using integrated security,
            // so access depends on the identity the process runs under.
            string connString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False",
                setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            // NOLOCK reads without waiting on locks, so rows being changed may appear uncommitted.
            // Ordering by IsMasterMsgBox ascending lists rows with the lower flag value first, and
            // every row is labelled 'MessageBox'.
            string strQuery = @"SELECT [DBServerName] AS ServerName,
                                    [DBName] AS DBName,
                                    'MessageBox' AS DBType
                                    FROM [dbo].[adm_MessageBox] WITH (NOLOCK)
                                    ORDER BY dbo.adm_MessageBox.IsMasterMsgBox";
            DatabaseManager objDatabaseManager = new DatabaseManager();
            DataTable dataTable = objDatabaseManager.ExecuteSQLQuery(connString, strQuery);
            return dataTable;
        }

        //Get tracking databases
        public DataTable GetTrackingDatabases(BizTalkEnvironmentSetting setting)
        {
            string connString = string.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False",
                    setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            // Uses the same ServerName, DBName and DBType column names as GetAllMsgBoxDatabases,
            // so callers can treat both results the same way; these rows are labelled
            // 'TrackingData'.
            string strQuery = @"SELECT TrackingDBServerName as ServerName,TrackingDBName as DBName,'TrackingData' as DBType
                                   FROM adm_Group WITH (NOLOCK)";
            DatabaseManager objDatabaseManager = new DatabaseManager();
            DataTable dataTable = objDatabaseManager.ExecuteSQLQuery(connString, strQuery);
            return dataTable;
        }



        /// <summary>
        /// Fetch Database Disk Usages on Specific Dates
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="range"></param>
        /// <returns></returns>
        public BizTalkDatabaseServerUsages GetDataBaseDiskUsages(string serverName, string dbName, DateTimeRange range)
        {
            // The returned object always carries the server and database names. Its collection
            // stays empty when the range string matches no case or the query finds no rows.
            BizTalkDatabaseServerUsages dbUsages = new BizTalkDatabaseServerUsages
            {
                serverName = serverName,
                dbName = dbName,
                bizTalkDatabaseDiskUsagesCollection = new BizTalkDatabaseDiskUsagesCollection()
            };
            string fromDate;
            string toDate;
            try
            {
                // The case labels are compared exactly, so "daily" or the "day"/"week" values used
                // by the metric methods fall through and return no usages. "Daily" measures the
                // live database, while "Weekly" and "Monthly" read stored snapshots.
                switch (range.range)
                {
                    case "Daily":
                        GetDataBaseDiskUsagesDaily(serverName, dbName, dbUsages);
                        break;
                    case "Weekly":
                    case "Monthly":
                        // Each bound is parsed as a date and reduced to yyyy-MM-dd, so any time of
                        // day is dropped before it is written into the BETWEEN clause.
                        fromDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.from));
                        toDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.to));
                        string commandText = string.Format(@"SELECT DataUsedSpaceInGB,
                                                    DataUnusedSpaceInGB,
                                                    LogUsedSpaceInGB,
                                                    LogUnusedSpaceInGB,
                                                    EntryDate
                                            FROM dbo.selvetro_BizTalkDB_DiskUsages
                                            WHERE DBName = @dbName
                                                  AND ServerName = @serverName
                                                  AND EntryDate BETWEEN '{0}' AND '{1}'
                                            Order By EntryDate", fromDate,
                                               toDate);
                        SqlCommand cmd = new SqlCommand(commandText);
                        cmd.Parameters.Add("@dbName", SqlDbType.NVarChar).Value = dbName;
                        cmd.Parameters.Add("@serverName", SqlDbType.NVarChar).Value = serverName;
                        DatabaseManager dbManager = new DatabaseManager();
                        var result = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

                        // One entry per stored snapshot, in date order. EntryDate is reformatted
                        // as yyyy-MM-dd, and the index and unallocated fields stay unset on this
                        // path.
                        if (result != null && result.Rows.Count > 0)
                        {
                            dbUsages.bizTalkDatabaseDiskUsagesCollection.AddRange(result.Select().Select(row => new BizTalkDatabaseDiskUsage
                            {
                                data = Convert.ToString(row["DataUsedSpaceInGB"]),
                                unused = Convert.ToString(row["DataUnusedSpaceInGB"]),
                                logUsed = Convert.ToString(row["LogUsedSpaceInGB"]),
                                logUnused = Convert.ToString(row["LogUnusedSpaceInGB"]),
                                entryDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(row["EntryDate"]))
                            }));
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

        /// <summary>
        /// Measures the target database directly, connecting with integrated security, and appends
        /// exactly one usage entry built from a custom query followed by sp_spaceused.
        /// </summary>
        private void GetDataBaseDiskUsagesDaily(string serverName, string dbName,
            BizTalkDatabaseServerUsages dbUsages)
        {
            string connectionString = string.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", serverName, dbName);

            DatabaseManager dbManager = new DatabaseManager();
            // SIZE and SPACEUSED count 8 KB pages, so dividing by 128 gives MB, and the first two
            // columns reduce to used/size and free/size as percentages of the first log file. For
            // example, a 1000-page log with 250 pages used gives 25.0 and 75.0. PRIMARY_DATASIZE
            // is the size in MB of the first non-log file.
            string commandText = @"SELECT [USEDSPACE_%] = CONVERT(DECIMAL(10, 1), (A.SIZE / 128.0 - ((SIZE / 128.0) - (FILEPROPERTY(A.NAME, 'SPACEUSED')) / 128.0))/ (A.SIZE / 128.0) * 100),     
                                [FREESPACE_%] = CONVERT(DECIMAL(10, 1), ((A.SIZE / 128.0 - CAST(FILEPROPERTY(A.NAME, 'SPACEUSED') AS INT) / 128.0) / (A.SIZE / 128.0)) * 100),
                                [PRIMARY_DATASIZE]=(SELECT TOP 1  CONVERT(DECIMAL(10, 2), SIZE / 128.0)  FROM sys.database_files Primarydb WHERE  TYPE_DESC <>'LOG')
                                FROM  sys.database_files A
                                LEFT JOIN sys.filegroups fg ON A.data_space_id = fg.data_space_id
                                WHERE A.TYPE_DESC='LOG'
                                ;EXEC sp_spaceused";
            // The batch yields three tables: 0 from the custom query, then the two result sets of
            // sp_spaceused. Table 1 holds "unallocated space" in MB; table 2 holds data,
            // index_size and unused in KB.
            DataSet resultDataSet = dbManager.ExecuteSQLQueryMultResultSet(connectionString, commandText);

            if (resultDataSet != null)
            {
                // Unit suffixes and spaces are stripped, so "51200 KB" becomes "51200"; megabyte
                // values keep their decimal part, for example "12.50 MB" becomes "12.50".
                string data = Convert.ToString(resultDataSet.Tables[2].Rows[0]["data"]).Replace("KB", string.Empty).Replace(" ", string.Empty);
                string index = Convert.ToString(resultDataSet.Tables[2].Rows[0]["index_size"]).Replace("KB", string.Empty).Replace(" ", string.Empty);
                string unused = Convert.ToString(resultDataSet.Tables[2].Rows[0]["unused"]).Replace("KB", string.Empty).Replace(" ", string.Empty);

                string primaryData = Convert.ToString(resultDataSet.Tables[0].Rows[0]["PRIMARY_DATASIZE"]).Replace("MB", string.Empty).Replace(" ", string.Empty);
                string unallocated = Convert.ToString(resultDataSet.Tables[1].Rows[0]["unallocated space"]).Replace("MB", string.Empty).Replace(" ", string.Empty);

                // AllowDecimalPoint with InvariantCulture accepts only digits and a '.' separator,
                // so a thousands separator or sign in these strings makes double.Parse throw.
                var style = NumberStyles.AllowDecimalPoint;

                // Each figure becomes a percentage of the primary data file size: KB values are
                // divided by 1024 to get MB, then multiplied by 100 and divided by
                // PRIMARY_DATASIZE. For example, index 51200 KB with a 200 MB file gives 50 × 100
                // / 200 = 25. Unallocated space is already in MB, so 12.5 MB gives 6.25.
                double indexInGB = Math.Round(((double.Parse(index, style, CultureInfo.InvariantCulture) / 1024.0) * 100) / double.Parse(primaryData), 2);
                double unusedInGB = Math.Round(((double.Parse(unused, style, CultureInfo.InvariantCulture) / 1024.0) * 100) / double.Parse(primaryData), 2);
                double unallocatedInGB = Math.Round((double.Parse(unallocated, style, CultureInfo.InvariantCulture) * 100) / Convert.ToDouble(primaryData), 2);
                double dataInGB = Math.Round(((double.Parse(data, style, CultureInfo.InvariantCulture) / 1024.0) * 100) / double.Parse(primaryData), 2);


                // The log percentages come straight from the custom query and are stored as text
                // without further scaling.
                object logUsed = resultDataSet.Tables[0].Rows[0]["USEDSPACE_%"];
                object logUnused = resultDataSet.Tables[0].Rows[0]["FREESPACE_%"];

                var diskUsage = new BizTalkDatabaseDiskUsage
                {
                    data = Convert.ToString(dataInGB),
                    unused = Convert.ToString(unusedInGB),
                    index = Convert.ToString(indexInGB),
                    unallocated = Convert.ToString(unallocatedInGB),
                    logUsed = Convert.ToString(logUsed),
                    logUnused = Convert.ToString(logUnused)
                };
                dbUsages.bizTalkDatabaseDiskUsagesCollection.Add(diskUsage);
            }
        }



        /// <summary>
        /// Collects the largest tables of a database. "Daily" reads the live database without
        /// growth figures, "Weekly" and "Monthly" call a stored procedure that also returns growth,
        /// and any other range string leaves the collection empty.
        /// </summary>
        public BizTalkDatabaseTopTables GetDatabaseTopTables(string serverName, string dbName, DateTimeRange range)
        {
            BizTalkDatabaseTopTables bizTalkDBTopTableUsages = new BizTalkDatabaseTopTables
            {
                serverName = serverName,
                dbName = dbName,
                bizTalkDatabaseTableInfoCollection = new BizTalkDatabaseTableInfoCollection()
            };

            try
            {
                switch (range.range)
                {
                    case "Daily":

                        GetDatabaseTopTablesDaily(serverName, dbName, bizTalkDBTopTableUsages);

                        break;
                    case "Weekly":
                    case "Monthly":
                        string fromDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.from));
                        string toDate = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(range.to));

                        // The procedure runs against the RenreTro store, not the target database.
                        // The yyyy-MM-dd strings are passed into Date parameters.
                        SqlCommand cmd = new SqlCommand();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.CommandText = "sp_selvetro_GetTop5TablesWithGrowth";

                        cmd.Parameters.Add("@serverName", SqlDbType.VarChar);
                        cmd.Parameters["@serverName"].Value = serverName;
                        cmd.Parameters.Add("@dbName", SqlDbType.VarChar);
                        cmd.Parameters["@dbName"].Value = dbName;
                        cmd.Parameters.Add("@fromDate", SqlDbType.Date);
                        cmd.Parameters["@fromDate"].Value = fromDate;
                        cmd.Parameters.Add("@toDate", SqlDbType.Date);
                        cmd.Parameters["@toDate"].Value = toDate;

                        DatabaseManager dbManager = new DatabaseManager();
                        var result = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

                        if (result != null && result.Rows.Count > 0)
                        {
                            // Sizes and counts are formatted with N0, which rounds to whole
                            // numbers and adds the current culture's group separators, so 1234567
                            // becomes "1,234,567" on an en-US thread. GrowthPercentage must be
                            // non-NULL for Convert.ToInt32.
                            foreach (DataRow row in result.Rows)
                            {
                                var bizTalkDBTopTableUsage = new BizTalkDatabaseTableInfo
                                {
                                    tableName = Convert.ToString(row["Table_Name"]),
                                    rowCount = string.Format("{0:N0}", row["Row_Count"]),
                                    reserved = string.Format("{0:N0}", row["Reserved_KB"]),
                                    dataUsed = string.Format("{0:N0}", row["Data_KB"]),
                                    indexes = string.Format("{0:N0}", row["Indexes_KB"]),
                                    unUsed = string.Format("{0:N0}", row["Unused_KB"]),
                                    growth = string.Format("{0:N0}", row["Growth"]),
                                    growthPercentage = Convert.ToInt32(row["GrowthPercentage"])
                                };
                                bizTalkDBTopTableUsages.bizTalkDatabaseTableInfoCollection.Add(bizTalkDBTopTableUsage);
                            }
                        }
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return bizTalkDBTopTableUsages;
        }


        /// <summary>
        /// Get Secure SQL Query Result
        /// </summary>
        /// <returns></returns>
        public XElement GetSecureSQLQueryResult(CustomSQLQuery query)
        {
            // Rejects a missing query object before any connection string is built.
            if (query == null)
                throw new Exception("Query object passed is null.");

            DatabaseManager dbManager = new DatabaseManager();
            // The connection targets the instance and database named in the query object, not the
            // RenreTro store.
            string connectionString = dbManager.ConstructConnectionString(query.sqlInstance, query.database);

            XElement columns = new XElement("columns");
            XElement records = new XElement("records");
            XElement root = new XElement("root", columns, records);

            // The sqlQuery text is executed as given, and every column of the result is described
            // in the columns element even when no rows come back.
            DataTable dt = dbManager.ExecuteSQLQuery(connectionString, query.sqlQuery);

            List<string> columnNames = new List<string>();

            foreach (DataColumn dc in dt.Columns)
            {
                string colName = dc.ColumnName;
                columnNames.Add(colName);
                // Spaces are removed because XML attribute names cannot contain them; "Row Count"
                // becomes "RowCount". A name that is still not a valid XML name makes XAttribute
                // throw. Two columns that become equal after removal, such as "A B" and "AB", make
                // the second attribute collide on each record, which XElement.Add rejects.
                columns.Add(new XElement("column", new XAttribute("name", colName.Replace(" ", ""))));
            }

            // At most GetSQLQueryMaxCount rows are kept. CopyToDataTable throws on an empty
            // sequence, so the zero-row case is turned into null beforehand and the records
            // element stays empty.
            DataTable results = dt.Rows.Count > 0 ? dt.Rows.Cast<DataRow>().Take(GetSQLQueryMaxCount()).CopyToDataTable() : null;
            if (results != null)
            {
                foreach (DataRow row in results.Rows)
                {
                    XElement rec = new XElement("record");
                    foreach (string col in columnNames)
                    {
                        string correctNamedCol = col.Replace(" ", "");

                        string data;
                        // NULL values are written as empty attributes, so an empty string and a
                        // NULL look the same in the output.
                        if (row[col] is DBNull)
                        {
                            data = string.Empty;
                        }
                        else
                        {
                            data = row[col].ToString();

                            try
                            {
                                System.Xml.XmlConvert.VerifyXmlChars(data);
                            }
                            catch
                            {
                                // When the value contains characters that XML cannot carry, each
                                // such character is replaced by its code in brackets; U+0001
                                // becomes "[0x01]". IsXmlChar checks single chars, so on this path
                                // each half of a surrogate pair is escaped as well, for example
                                // "[0xD83D]".
                                StringBuilder sb = new StringBuilder();
                                foreach (char ch in data)
                                {
                                    if (XmlConvert.IsXmlChar(ch))
                                    {
                                        sb.Append(ch);
                                    }
                                    else
                                    {
                                        sb.Append(string.Format("[0x{0:X2}]", (short)ch));
                                    }
                                }
                                data = sb.ToString();
                            }
                        }
                        rec.Add(new XAttribute(correctNamedCol, data));
                    }
                    records.Add(rec);
                }
            }

            return root;
        }

        /// <summary>
        /// Reads the row limit from the global properties table and falls back to the default
        /// constant when no row exists. A NULL setting value would make Convert.ToInt32 throw.
        /// </summary>
        private static int GetSQLQueryMaxCount()
        {
            string query = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                    SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.QUERY_MAX_COUNT);
            DatabaseManager dbManager = new DatabaseManager();
            object result = dbManager.ExecuteScalar(RenreTroConnectionString, query);

            if (result == null)
                return GlobalPropertiesDefault.QUERY_MAX_COUNT;

            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Lists the five objects that reserve the most space in the target database. It reads the
        /// partition statistics live, connecting with integrated security.
        /// </summary>
        public void GetDatabaseTopTablesDaily(string serverName, string dbName, BizTalkDatabaseTopTables bizTalkDBTopTableUsages)
        {
            string connectionString = string.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", serverName, dbName);
            // Page counts are multiplied by 8.0 to get KB, and "/ 1024 * 1024" runs left to right,
            // so the value stays in KB; 100 reserved pages give 800 KB. index_id below 2 means a
            // heap or clustered index, whose rows and in-row pages count as data. Indexes are used
            // minus data, and unused is reserved minus used, both floored at 0. System (S) and
            // internal (IT) objects are excluded.
            string commandText = @"SELECT TOP 5 schemas.name+'.'+allobjects.name AS Table_Name,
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

            DatabaseManager dbManager = new DatabaseManager();
            DataTable result = dbManager.ExecuteSQLQuery(connectionString, commandText);

            if (result != null && result.Rows.Count > 0)
            {
                foreach (DataRow row in result.Rows)
                {
                    // Growth fields are not set on this path, because only the stored snapshots
                    // carry history.
                    var bizTalkDBTopTableUsage = new BizTalkDatabaseTableInfo
                    {
                        tableName = Convert.ToString(row["Table_Name"]),
                        rowCount = string.Format("{0:N0}", row["Row_Count"]),
                        reserved = string.Format("{0:N0}", row["Reserved_KB"]),
                        dataUsed = string.Format("{0:N0}", row["Data_KB"]),
                        indexes = string.Format("{0:N0}", row["Indexes_KB"]),
                        unUsed = string.Format("{0:N0}", row["Unused_KB"]),
                    };
                    bizTalkDBTopTableUsages.bizTalkDatabaseTableInfoCollection.Add(bizTalkDBTopTableUsage);
                }
            }
        }

        /// <summary>
        /// Returns one row per user table with its size figures, tagged with the server and
        /// database it came from.
        /// </summary>
        public DataTable FetchBizTalkTablesSizes(string serverName,string dbName)
        {
            string connectionString = string.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", serverName, dbName);
            // The table variable's defaults fill serverName from @@SERVERNAME and DBName from
            // DB_NAME(), so the INSERT only lists the six columns sp_spaceused returns for each
            // table. The final SELECT removes the "KB" text from the size columns.
            string commandText = @"DECLARE @tableSizes TABLE
                                    (name       NVARCHAR(250),
                                     rows       INT,
                                     reserved   VARCHAR(50),
                                     data       VARCHAR(50),
                                     index_size VARCHAR(50),
                                     unused     VARCHAR(50),
                                     serverName NVARCHAR(256) DEFAULT(@@serverName),
                                     DBName     NVARCHAR(256) DEFAULT(DB_NAME())
                                    );
                                    INSERT INTO @tableSizes
                                    (name,
                                     rows,
                                     reserved,
                                     data,
                                     index_size,
                                     unused
                                    )
                                    EXECUTE sp_MSforeachtable
                                            'EXECUTE sp_spaceused [?]';
                                    SELECT name,
                                           rows,
                                           REPLACE(reserved, 'KB', '') reserved,
                                           REPLACE(data, 'KB', '') data,
                                           REPLACE(index_size, 'KB', '') index_size,
                                           REPLACE(unused, 'KB', '') unused,
                                           serverName,
                                           DBName
                                    FROM @tableSizes ts;";
            DatabaseManager dbManager = new DatabaseManager();
            DataTable result = dbManager.ExecuteSQLQuery(connectionString, commandText);
            return result;
        }

        /// <summary>
        /// Returns disk usage in GB: one row per data file typed 'Rows', plus a single 'LOG' row
        /// summing all log files.
        /// </summary>
        public DataTable FetchBizTalkDBDiskUsagesInGB(string serverName, string dbName)
        {
            string connectionString = string.Format(@"Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", serverName, dbName);
            // Pages are divided by 128 × 1024 to get GB, so 262144 pages give 2 GB. UNION drops
            // identical rows, so two data files with the same figures appear once. Ordering by
            // TYPE_DESC descending puts 'Rows' before 'LOG'.
            string commandText = @"SELECT *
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
            DatabaseManager dbManager = new DatabaseManager();
            DataTable result = dbManager.ExecuteSQLQuery(connectionString, commandText);
            return result;
        }

        /// <summary>
        /// Runs the stored procedure that deletes stored table sizes for one server and database.
        /// It returns true once the call completes and false when any exception is raised, so
        /// callers see only success or failure.
        /// </summary>
        public bool RemoveTopTableUsagesData(string serverName, string dbName)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand(RenreTroConnectionString))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "sp_selvetro_BizTalkDB_Table_Sizes_Delete";

                    cmd.Parameters.Add("@serverName", SqlDbType.NVarChar);
                    cmd.Parameters["@serverName"].Value = serverName;
                    cmd.Parameters.Add("@dbName", SqlDbType.NVarChar);
                    cmd.Parameters["@dbName"].Value = dbName;
                    var dbManager = new DatabaseManager();
                    dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Builds one count widget per log category for a server and date range from the stored
        /// procedure's rows, which carry SourceCategory, Type and Count.
        /// </summary>
        public EventLogDataWidgets GetEventLogsDataCount(DateTimeRange dt, string server)
        {
            EventLogDataWidgets eventLogWidgets = new EventLogDataWidgets();

            DataTable eventLogs = new DataTable();
            using (SqlCommand cmd = new SqlCommand(RenreTroConnectionString))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "sp_selvetro_GetEventLogDetailsForReporting";

                cmd.Parameters.Add("@fromDate", SqlDbType.Date);
                cmd.Parameters.Add("@toDate", SqlDbType.Date);
                cmd.Parameters.Add("@server", SqlDbType.NVarChar,256);
                cmd.Parameters["@fromDate"].Value = dt.@from;
                cmd.Parameters["@toDate"].Value = dt.to;
                cmd.Parameters["@server"].Value = server;

                DatabaseManager dbManager = new DatabaseManager();
                eventLogs = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            }
            
            if (eventLogs != null && eventLogs.Rows.Count > 0)
            {
                // The widgets always follow this fixed order of six categories, and a category
                // with no rows still gets a widget with default counts. When the procedure returns
                // no rows at all, the collection is empty instead.
                string[] logIndex = { "BizTalk", "SSO", "SQL", "IIS", "RenreTro Monitor", "RenreTro Analytics" };
                foreach (var log in logIndex)
                {
                    EventLogDataWidget eventLog = new EventLogDataWidget
                    {
                        source = log
                    };
                    // Rows are picked with a DataTable filter expression on the category text. Of
                    // the Type values, only Warning, Error and Critical are counted, and a
                    // repeated type overwrites the earlier count.
                    var rows = eventLogs.Select(string.Format("SourceCategory='{0}'", log));
                    if (rows != null && rows.Any())
                    {
                        foreach (var row in rows)
                        {
                            switch (Convert.ToString(row["Type"]))
                            {
                                case "Warning":
                                    eventLog.warningsCount = Convert.ToInt64(row["Count"]);
                                    break;
                                case "Error":
                                    eventLog.errorsCount = Convert.ToInt64(row["Count"]);
                                    break;
                                case "Critical":
                                    eventLog.criticalsCount = Convert.ToInt64(row["Count"]);
                                    break;
                            }
                        }
                    }
                    eventLogWidgets.Add(eventLog);
                }
            }



            return eventLogWidgets;
        }


        /// <summary>
        /// Returns the most recent email notifications of an environment, newest first. envId must
        /// be Guid text, or Guid.Parse throws FormatException before the query runs.
        /// </summary>
        public ReportNotificationHistoryCollection GetReportNotificationHistory(string envId,int maxMatches)
        {
            ReportNotificationHistoryCollection reports = new ReportNotificationHistoryCollection();

            // maxMatches is formatted directly into TOP(n), so 50 returns at most the 50 newest
            // rows.
            SqlCommand cmd = new SqlCommand(string.Format("SELECT TOP({1}) [SchedulerName],[DashboardName],[SchedulerType],[EmailAddress],[CreatedDateTime],[SentDateTime],[IsTransmitted] FROM {0} WHERE EnvironmentId=@environmentId ORDER BY [CreatedDateTime] DESC ", "selvetro_Report_History_Email", maxMatches));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = Guid.Parse(envId);

            DataTable dt = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    ReportNotificationHistory rn = new ReportNotificationHistory();
                    rn.schedulerName = Convert.ToString(row["SchedulerName"]);
                    rn.dashBoardName = Convert.ToString(row["DashboardName"]);
                    rn.email = Convert.ToString(row["EmailAddress"]);
                    rn.schedulerType = Convert.ToString(row["SchedulerType"]);
                    rn.createdTime = Helper.ConvertToUTCDateTimeString(row["CreatedDateTime"]);
                    // A NULL SentDateTime becomes an empty string, and a NULL IsTransmitted counts
                    // as false.
                    rn.sentTime = Convert.IsDBNull(row["SentDateTime"]) ? string.Empty : Helper.ConvertToUTCDateTimeString(row["SentDateTime"]);
                    rn.isTransmitted = !Convert.IsDBNull(row["IsTransmitted"]) && Convert.ToBoolean(row["IsTransmitted"]);
                    reports.Add(rn);
                }
            }
            return reports;
        }
    }
}
