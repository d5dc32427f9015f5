using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Every member is static, and the only shared state is the connection string below, so there
    /// is no instance to create or configure before calling any method.
    /// </summary>
    public class SchedulerDb
    {
        /// <summary>
        /// Read once when the type is first used; if the named entry is missing from the
        /// configuration file, ConnectionStrings returns null and the property access throws inside
        /// the static initializer, which surfaces as a TypeInitializationException on the first
        /// call to any member.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Looks up the GUID of the alarm with the given name inside one environment and returns it
        /// as text; the name alone is not enough because the query also filters on EnvironmentId.
        /// </summary>
        internal static string GetAlarmId(string alarmName, string environmentId)
        {
            // Only the table name from SqlTableNames is formatted into the SQL text; both values
            // travel as parameters, so the alarm name needs no quoting or escaping.
            SqlCommand command = new SqlCommand(string.Format("SELECT [Id] FROM {0} WHERE Name = @name and EnvironmentId = @environmentId", SqlTableNames.selvetro_alert_Alarm));
            command.Parameters.Add("@name", SqlDbType.NVarChar);
            command.Parameters["@name"].Value = alarmName;
			// new Guid throws FormatException for a string that is not a GUID, so a bad
			// environmentId fails here before any database round trip.
			command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
            DatabaseManager dbmanager = new DatabaseManager();
            // ExecuteScalar returns the first column of the first row, so if two alarms shared the
            // same name and environment only one Id would come back.
            object alarmId = dbmanager.ExecuteScalar(RenreTroConnectionString, command);

            // null covers the case where no row matched and DBNull covers a row whose Id column is
            // NULL; both end in the same exception so callers never receive an empty id.
            if (alarmId is DBNull || alarmId == null)
            {
                throw new Exception(string.Format("Alert with name {0} cannot be found in the database", alarmName));
            }

            // The "D" format gives 32 hex digits in hyphenated groups without braces, the same
            // text the other readers in this class produce with ToString("D").
            return ((Guid)alarmId).ToString("D");
        }

        /// <summary>
        /// Reverse of GetAlarmId: resolves an alarm GUID string to its name, with no environment
        /// filter because the Id alone identifies the row.
        /// </summary>
        internal static string GetAlarmName(string alarmId)
        {
            SqlCommand command = new SqlCommand(string.Format("SELECT [Name] FROM {0} WHERE Id = @alarmId", SqlTableNames.selvetro_alert_Alarm));
            // A non-GUID alarmId throws FormatException before the query is sent.
            command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
            DatabaseManager dbmanager = new DatabaseManager();
            object alarmName = dbmanager.ExecuteScalar(RenreTroConnectionString, command);

            // Same rule as GetAlarmId: a missing row or a NULL name raises an exception instead of
            // returning null or an empty string.
            if (alarmName is DBNull || alarmName == null)
            {
                throw new Exception(string.Format("Alert with id {0} cannot be found in the database", alarmId));
            }

            // The direct cast requires the Name column to come back as a string; any other type
            // would throw InvalidCastException.
            return (string)alarmName;
        }

        /// <summary>
        /// Removes one schedule together with every row that depends on it, sending all five DELETE
        /// statements as one batch over one connection.
        /// </summary>
        internal static void DeleteAllDataAssociatedWithSchedule(int scheduleId)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The order matters: results are found through activity ids and ports through task
                // ids, so the results and ports must be deleted while the activity and task rows
                // still exist; deleting those parents first would leave the subqueries empty and
                // the child rows orphaned. The schedule row goes last.
                using (SqlCommand cmd = new SqlCommand(@"DELETE FROM [dbo].[selvetro_st_ProcessMonitorResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] = @ScheduleId);
                                        DELETE FROM [dbo].[selvetro_st_ScheduleActivity] WHERE
                                        [ScheduleId]  = @ScheduleId;
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorPorts] WHERE
                                        [ProcessMonitorTaskId] in (SELECT  Id from selvetro_st_ProcessMonitorTasks
                                        where [ScheduleId] = @ScheduleId);
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorTasks] WHERE
                                        [ScheduleId] = @ScheduleId ;
                                        DELETE FROM [dbo].[selvetro_st_Schedules] WHERE
                                        [Id] = @ScheduleId", sqlConnection))
                {
                    // The single @ScheduleId parameter is reused by every statement in the batch.
                    cmd.Parameters.Add("@ScheduleId", SqlDbType.Int).Value = scheduleId;
                    cmd.ExecuteNonQuery();
                    return;
                }
            }
        }

        /// <summary>
        /// Loads one schedule row by id into a new ScheduleData; if no row matches, the returned
        /// object keeps all its default field values instead of being null, so callers cannot tell
        /// a missing schedule from an empty one by the return value alone.
        /// </summary>
        internal static ScheduleData GetScheduleData(int scheduleId)
        {
            ScheduleData scheduleData = new ScheduleData();
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand("SELECT * from dbo.selvetro_st_Schedules WHERE Id = @ScheduleId", sqlConnection))
                {
                    command.Parameters.AddWithValue("@ScheduleId", scheduleId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // The loop overwrites the same object on each row, so with more than one
                        // match the last row read would win.
                        while (reader.Read())
                        {
                            scheduleData.id = (int)reader["Id"];
                            scheduleData.name = (string)reader["Name"];
                            scheduleData.frequencyType = (int)reader["FreqType"];
                            scheduleData.frequencyInterval = (int)reader["FreqInterval"];
                            scheduleData.frequencySubDayType = (int)reader["FreqSubdayType"];
                            scheduleData.frequencySubDayInterval = (int)reader["FreqSubdayInterval"];
                            scheduleData.frequencyRelativeInterval = (int)reader["FreqRelativeInterval"];
                            scheduleData.frequencyRecurrenceFactor = (int)reader["FreqRecurrenceFactor"];
                            scheduleData.activeStartDate = (int)reader["ActiveStartDate"];
                            scheduleData.activeEndDate = (int)reader["ActiveEndDate"];
                            scheduleData.activeStartTime = (int)reader["ActiveStartTime"];
                            scheduleData.activeEndTime = (int)reader["ActiveEndTime"];
                            scheduleData.summary = (string)reader["Summary"];
                            // The environment GUID is stored back as "D"-format text so it matches
                            // what GetAlarmId and the insert path pass to new Guid.
                            scheduleData.environmentId = ((Guid)reader["EnvironmentId"]).ToString("D");
                            scheduleData.nextRunDate = (int)reader["NextRunDate"];
                            scheduleData.nextRunTime = (int)reader["NextRunTime"];
                            // The as-cast turns DBNull into a null bool?, which the ?? maps to
                            // false; this is the one column here that tolerates NULL, every other
                            // direct cast throws InvalidCastException on a NULL value.
                            scheduleData.activeIsAllDay = (reader["ActiveIsAllDay"] as bool?) ?? false;
                        }
                    }
                }
            }
            return scheduleData;
        }

        /// <summary>
        /// Creates a process-monitor schedule in three steps: the schedule row, the task row that
        /// points at it, and one row per monitored port, all inside one transaction scope, and
        /// returns the new schedule id.
        /// </summary>
        internal static int InsertData(string createdUser, ScheduleData schedule,
            ProcessMonitorTaskData processMonitorTaskData)
        {
            int scheduleId;

            // Connections opened inside the scope enlist in its ambient transaction by default, so
            // if any step throws, disposing the scope without Complete rolls back the schedule and
            // task rows already written.
            using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
            {
                // The new schedule id comes back from InsertScheduleData and becomes the foreign
                // key for the task row below.
                scheduleId = InsertScheduleData(schedule, createdUser);

                int processMonitorTaskId;

                // A separate connection from the one InsertScheduleData used; it joins the same
                // ambient transaction rather than sharing a connection object.
                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"INSERT INTO dbo.selvetro_st_ProcessMonitorTasks (Name,  ScheduleId, AlarmId, MessageCount, MessageOperator,DateCreated, DateModified) OUTPUT INSERTED.Id VALUES (@Name, @ScheduleId, @AlarmId,@MsgCount, @MsgOperator,  @DateCreated,@DateModified) ",
                                sqlConnection))
                    {
                        command.Parameters.Add("@Name", SqlDbType.NVarChar, 256).Value =
                            processMonitorTaskData.name;
                        command.Parameters.Add("@ScheduleId", SqlDbType.Int).Value = scheduleId;
                        // alarmId must be a GUID string; a FormatException here aborts the scope
                        // before Complete, so the schedule insert above is rolled back too.
                        command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value =
                            new Guid(processMonitorTaskData.alarmId);
                        command.Parameters.Add("@MsgCount", SqlDbType.Int).Value =
                            processMonitorTaskData.messageCount;
                        command.Parameters.Add("@MsgOperator", SqlDbType.Int).Value =
                            processMonitorTaskData.messageOperator;
                        // DateCreated and DateModified take two separate UtcNow readings, so they
                        // can differ by a few ticks.
                        command.Parameters.Add("@DateCreated", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        command.Parameters.Add("@DateModified", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        // OUTPUT INSERTED.Id returns the identity value of the new task row as the
                        // scalar result; the cast assumes the Id column is int.
                        processMonitorTaskId = (int)command.ExecuteScalar();
                    }
                }

                // Ports are written only after the task exists because each port row needs the
                // task id just returned.
                InsertProcessMonitorPorts(processMonitorTaskId, processMonitorTaskData.monitoringPorts);

                // Complete marks the scope for commit; the commit itself happens when the using
                // block disposes the scope.
                transaction.Complete();
            }

            // The schedule id, not the task id, is returned, because later reads such as
            // GetProcessMonitorTask are keyed by schedule.
            return scheduleId;
        }

        /// <summary>
        /// Edits an existing process-monitor schedule: updates the schedule row, updates the task
        /// row, then replaces its whole port list by deleting all port rows and inserting the new
        /// ones, all in one transaction.
        /// </summary>
        internal static void UpdateData(ScheduleData scheduleData,
            ProcessMonitorTaskData processMonitorTaskData)
        {
            using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
            {
                // UpdateScheduleData also resets NextRunDate and NextRunTime to 0, so every edit
                // clears the stored next run until it is computed again.
                UpdateScheduleData(scheduleData);

                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    // The task is matched by its own Id; ScheduleId is not in the SET list, so the
                    // task stays attached to the same schedule.
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"UPDATE [dbo].[selvetro_st_ProcessMonitorTasks]
                                            SET [Name] = @Name,
                                            [AlarmId] = @AlarmId,
                                            [MessageCount] = @MsgCount,
                                            [MessageOperator] = @MsgOperator,
                                            [DateModified] = @DateModified
                                            WHERE [Id] = @Id ",
                                sqlConnection))
                    {
                        command.Parameters.Add("@Name", SqlDbType.NVarChar, 256).Value =
                            processMonitorTaskData.name;
                        // processMonitorTaskData.id must be the existing task id; a wrong value
                        // updates no row and the command does not report that.
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = processMonitorTaskData.id;
                        command.Parameters.Add("@MsgCount", SqlDbType.Int).Value =
                            processMonitorTaskData.messageCount;
                        command.Parameters.Add("@MsgOperator", SqlDbType.Int).Value =
                            processMonitorTaskData.messageOperator;
                        command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value =
                            new Guid(processMonitorTaskData.alarmId);
                        command.Parameters.Add("@DateModified", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        command.ExecuteNonQuery();
                    }
                }

                // Deleting every port of the task and reinserting the submitted list makes the
                // stored ports equal the new list exactly, including removals, without comparing
                // old and new rows one by one.
                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"DELETE FROM  [dbo].[selvetro_st_ProcessMonitorPorts]
                                                               WHERE [ProcessMonitorTaskId] = @ProcessMonitorTaskId",
                                sqlConnection))
                    {
                        command.Parameters.Add("@ProcessMonitorTaskId", SqlDbType.Int).Value =
                            processMonitorTaskData.id;
                        command.ExecuteNonQuery();
                    }
                }

                // If monitoringPorts is empty, the task ends up with no port rows at all after the
                // delete above.
                InsertProcessMonitorPorts(processMonitorTaskData.id, processMonitorTaskData.monitoringPorts);

                // Without this call the schedule, task and port changes above are all rolled back
                // when the scope is disposed.
                transaction.Complete();
            }
        }

        /// <summary>
        /// Reports whether another process-monitor task already uses the same name for the same
        /// alarm; rows belonging to scheduleId are excluded, so a schedule being edited does not
        /// collide with its own task.
        /// </summary>
        public static bool IsProcessMonitorScheduleExists(string alarmId, string Name, int scheduleId)
        {
            // COUNT(Name) counts only rows whose Name is not NULL, which here are all rows
            // matching the name filter.
            SqlCommand command =
                new SqlCommand(string.Format(@"SELECT COUNT(Name) FROM {0}
                                          WHERE [Name] = @name
                                          AND [AlarmId] = @alarmId
                                          AND [ScheduleId] != @scheduleId",
                    SqlTableNames.selvetro_st_ProcessMonitorTasks));
            command.Parameters.Add("@name", SqlDbType.VarChar);
            command.Parameters["@name"].Value = Name;

            command.Parameters.Add("@alarmId", SqlDbType.VarChar);
            command.Parameters["@alarmId"].Value = alarmId;

            command.Parameters.Add("@scheduleId", SqlDbType.Int);
            command.Parameters["@scheduleId"].Value = Convert.ToInt32(scheduleId);

            DatabaseManager dbmanager = new DatabaseManager();
            // Convert.ToInt32 turns the boxed COUNT result into an int; any count above zero means
            // a clash.
            var result = Convert.ToInt32(dbmanager.ExecuteScalar(RenreTroConnectionString, command)) > 0;

            if (result)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Deletes several process-monitor schedules and all their dependent rows in one batch,
        /// using one SQL parameter per id.
        /// </summary>
        internal static void DeleteAllDataAssociatedWithMultipleSchedulesForProcessMonitoring(List<string> scheduleIds)
        {
            // Builds placeholder names from each item's position; for ids "7" and "12" this gives
            // "@param_0" and "@param_1".
            string[] paramArray = scheduleIds.Select((s, i) => "@param_" + i.ToString(CultureInfo.InvariantCulture)).ToArray();
            // int.Parse throws FormatException for any id that is not a whole number, before any
            // SQL runs, so no rows are deleted in that case.
            int[] intparamArray = scheduleIds.Select((s, i) => int.Parse(s)).ToArray();

            // For the example above the IN list becomes "@param_0,@param_1"; with an empty id list
            // the SQL would contain "in ()", which SQL Server rejects as a syntax error, so the
            // list needs at least one id.
            string inClause = string.Join(",", paramArray);
            using (var connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                // Same child-before-parent order as DeleteAllDataAssociatedWithSchedule: results
                // before activities and ports before tasks, because each child is found through
                // the parent's ids.
                using (var command = new SqlCommand(string.Format(@"DELETE FROM [dbo].[selvetro_st_ProcessMonitorResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] in  ({0}));
                                        DELETE FROM [dbo].[selvetro_st_ScheduleActivity] WHERE
                                        [ScheduleId]  in ({0});
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorPorts] WHERE
                                        [ProcessMonitorTaskId] in (SELECT  Id from selvetro_st_ProcessMonitorTasks
                                        where [ScheduleId] in  ({0}));
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorTasks] WHERE
                                        [ScheduleId] in  ({0});
                                        DELETE FROM [dbo].[selvetro_st_Schedules] WHERE
                                        [Id] in ({0})", inClause), connection))
                {
                    // Placeholder i receives the parsed value at the same position i, so in the
                    // example @param_0 binds 7 and @param_1 binds 12.
                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        command.Parameters.AddWithValue(paramArray[i], intparamArray[i]);
                    }

                    command.ExecuteNonQuery();
                    return;
                }
            }
        }

        /// <summary>
        /// Loads the process-monitor task of a schedule and then its ports, reusing one connection
        /// for both queries.
        /// </summary>
        internal static ProcessMonitorTaskData GetProcessMonitorTask(int scheduleId)
        {
            ProcessMonitorTaskData processMonitorTask = new ProcessMonitorTaskData();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand("SELECT * from dbo.selvetro_st_ProcessMonitorTasks WHERE ScheduleId = @scheduleId", sqlConnection))
                {
                    command.Parameters.AddWithValue("@scheduleId", scheduleId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // If the schedule has no task row, id keeps its default value and the port
                        // query below runs with that value.
                        while (reader.Read())
                        {
                            processMonitorTask.id = (int)reader["Id"];
                            processMonitorTask.scheduleId = (int)reader["scheduleId"];
                            processMonitorTask.name = (string)reader["Name"];
                            processMonitorTask.messageCount = (int)reader["MessageCount"];
                            // The boxed int from the column is unboxed straight into the enum; the
                            // stored number is kept even if the enum defines no member for it.
                            processMonitorTask.messageOperator = (MinMessagesOperator)reader["MessageOperator"];
                            processMonitorTask.alarmId = ((Guid)reader["AlarmId"]).ToString("D");
                        }
                    }
                }

                // The first reader is disposed before this command runs; a connection can have
                // only one open reader unless multiple active result sets are enabled, so reusing
                // the connection depends on that order.
                using (SqlCommand command = new SqlCommand("SELECT * from dbo.selvetro_st_ProcessMonitorPorts WHERE ProcessMonitorTaskId = @processMonitorTaskId", sqlConnection))
                {
                    command.Parameters.AddWithValue("@processMonitorTaskId", processMonitorTask.id);
                    // A new empty list is created even when no ports match, so monitoringPorts is
                    // never null on the returned task.
                    ProcessMonitorPorts monitoringPorts = new ProcessMonitorPorts();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var port = new ProcessMonitorPort
                            {
                                id = (int)reader["Id"],
                                portName = (string)reader["PortName"],
                                portUrl = (string)reader["PortUrl"],
                                portType = (ProcessMonitorPortType)reader["PortType"]
                            };
                            monitoringPorts.Add(port);
                        }
                    }
                    processMonitorTask.monitoringPorts = monitoringPorts;
                }
            }
            return processMonitorTask;
        }

        /// <summary>
        /// Lists every process-monitor schedule of an environment with its alarm name and a
        /// formatted next-run time, for display.
        /// </summary>
        internal static ScheduleBasicInfoList GetScheduleBasicInfoList(Guid environmentId)
        {
            ScheduleBasicInfoList scheduleBasicInfos = new ScheduleBasicInfoList();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The inner joins drop schedules that have no process-monitor task or whose alarm
                // row is missing; a schedule with two task rows would appear twice.
                using (SqlCommand command = new SqlCommand(@"SELECT st.Id, st.Name AS SCHEDULENAME, st.Summary, st.NextRunDate, st.NextRunTime, alarm.Name as ALARMNAME FROM dbo.selvetro_st_Schedules st
                                            INNER JOIN dbo.selvetro_st_ProcessMonitorTasks pmt
	                                            ON st.Id = pmt.ScheduleId 
                                            INNER JOIN dbo.selvetro_alert_Alarm alarm
	                                            ON pmt.AlarmId = alarm.Id
                                            WHERE st.EnvironmentId = @environmentId", sqlConnection))
                {
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier, 500).Value = environmentId;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string nextRunDateTime = string.Empty;

                            int nextRunDate = (int)reader["NextRunDate"];
                            int nextRunTime = (int)reader["NextRunTime"];

                            // NextRunDate of 0 is what the insert, update and reset paths write,
                            // so such schedules get an empty next-run string instead of a date
                            // built from zeros.
                            if (nextRunDate > 0)
                            {
                                nextRunDateTime = Utility.Helper.ConvertToUTCDateTimeString(SchedulerHelper.
                                    ConstructDateTimeFromInt(nextRunDate, nextRunTime));
                            }
                            // The SQL aliases SCHEDULENAME and ALARMNAME tell apart the two Name
                            // columns from the schedule and alarm tables.
                            var scheduleBasicInfo = new ScheduleBasicInfo
                            {
                                scheduleId = (int)reader["Id"],
                                scheduleName = (string)reader["SCHEDULENAME"],
                                alarmName = (string)reader["ALARMNAME"],
                                scheduleSummary = (string)reader["Summary"],
                                nextRunDateTime = nextRunDateTime
                            };
                            scheduleBasicInfos.Add(scheduleBasicInfo);
                        }
                    }
                }
            }
            return scheduleBasicInfos;
        }

        /// <summary>
        /// Returns one status per calendar day for all process-monitor results of an environment,
        /// covering the twelve months that end with the given month.
        /// </summary>
        internal static ProcessMonitorStatuses GetProcessMonitorStatus(string environmentId, string month, string year)
        {
            // int.Parse throws FormatException on non-numeric input, and a month outside 1 to 12
            // makes DaysInMonth throw ArgumentOutOfRangeException.
            int days = DateTime.DaysInMonth(int.Parse(year), int.Parse(month));
            // The start is the first day of the same month one year earlier; for month 3 of year Y
            // the range starts on 1 March of Y-1 and ends on 31 March of Y.
            DateTime start = new DateTime(int.Parse(year) - 1, int.Parse(month), 1);
            DateTime end = new DateTime(int.Parse(year), int.Parse(month), days);
            // 1439 minutes is 23 hours 59 minutes, so newEnd is 23:59:00 on the last day of the
            // month; BETWEEN in the query includes both ends.
            TimeSpan span = TimeSpan.FromMinutes(1439);
            DateTime newEnd = end.Add(span);
            ProcessMonitorStatuses processMonitorJobStatuses = new ProcessMonitorStatuses();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The inner query turns FromDate into a dd/mm/yyyy string with style 103, which
                // drops the time so all results of one day share a key; the outer query groups on
                // that key, keeps the lowest MonitorStatus number per day, and converts the key
                // back to a datetime with the same style.
                using (
                    SqlCommand command =
                        new SqlCommand(@"SELECT Convert(datetime,ActivityDate,103) AS ActivityDate, MIN(MonitorStatus) AS Result FROM 
                                        (SELECT  MonitorStatus, CONVERT(VARCHAR(10),[FromDate],103) AS ActivityDate, ToDate, FromDate
                                        FROM  selvetro_st_ProcessMonitorResults PR, selvetro_st_ScheduleActivity SA, selvetro_st_Schedules S
                                        WHERE PR.ActivityId = SA.Id
                                        AND SA.ScheduleId = S.Id
                                        And S.EnvironmentId = @environmentId) AS T
                                        WHERE FromDate BETWEEN @start AND @end
                                        GROUP BY ActivityDate", sqlConnection))
                {
                    // AddWithValue infers the SQL type from the DateTime value, so start and
                    // newEnd go as datetime parameters.
                    command.Parameters.AddWithValue("@start", start);
                    command.Parameters.AddWithValue("@end", newEnd);
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var processMonitorJobStatus = new ProcessMonitorStatus
                            {
                                activityDate = Utility.Helper.ConvertToUTCDateTimeString(reader["ActivityDate"]),
                                monitorStatus = (ProcessMonitoringStatus)reader["Result"]
                            };
                            processMonitorJobStatuses.Add(processMonitorJobStatus);
                        }
                    }
                }
            }
            return processMonitorJobStatuses;
        }

        /// <summary>
        /// Returns each process-monitor activity window of one day for an environment, with its
        /// schedule, alarm and lowest result status.
        /// </summary>
        internal static ProcessMonitorStatusesByDay GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            // start and end are built from the same values, so both are midnight of that day; only
            // newEnd differs.
            DateTime start = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            DateTime end = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            TimeSpan span = TimeSpan.FromMinutes(1439);
            // With 1439 minutes added, newEnd is 23:59:00 of the same day, and BETWEEN keeps rows
            // whose FromDate falls from midnight up to that moment inclusive.
            DateTime newEnd = end.Add(span);
            ProcessMonitorStatusesByDay processMonitorJobStatusesByDay = new ProcessMonitorStatusesByDay();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(@"SELECT S.Name, A.ScheduleId, ActivityId, FromDate, ToDate, Result,AlarmName
                                        FROM selvetro_st_Schedules S, selvetro_st_ScheduleActivity  A , 
                                        ( SELECT result.ActivityId, result.FromDate, result.ToDate , Min(result.MonitorStatus) as Result,alarm.Name as AlarmName
                                          FROM selvetro_st_ProcessMonitorResults result inner join [dbo].[selvetro_st_ScheduleActivity] activity on 
											result.ActivityId = activity.Id inner join [dbo].[selvetro_st_Schedules] schedule on
											schedule.Id = activity.ScheduleId inner join [dbo].[selvetro_st_ProcessMonitorTasks] task on
											task.ScheduleId=schedule.Id inner join [dbo].[selvetro_alert_Alarm] alarm on
												task.AlarmId=alarm.Id						
                                          GROUP BY result.ActivityId, result.FromDate, result.ToDate,alarm.Name ) AS B
                                          WHERE A.Id = B.ActivityId
                                          AND A.ScheduleId = S.Id
										   AND S.EnvironmentId = @environmentId
                                          AND FromDate BETWEEN @start AND @end", sqlConnection))
                {
                    // These names must match @start and @end in the SQL text above.
                    command.Parameters.AddWithValue("@start", start);
                    command.Parameters.AddWithValue("@end", newEnd);
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var processMonitorJobStatusByDay = new ProcessMonitorStatusByDay
                            {
                                scheduleId = (int)reader["ScheduleId"],
                                scheduleName = (string)reader["Name"],
                                activityId = (int)reader["ActivityId"],
                                fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                ToTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                monitorStatus = (ProcessMonitoringStatus)reader["Result"],
                                alarmName = (string)reader["AlarmName"]
                            };
                            processMonitorJobStatusesByDay.Add(processMonitorJobStatusByDay);
                        }
                    }
                }
            }
            return processMonitorJobStatusesByDay;
        }

        /// <summary>
        /// Reads every stored process-monitor result row of one activity; environmentId is copied
        /// onto each result and is not used in the query.
        /// </summary>
        internal static ProcessMonitorResults GetProcessMonitorExecutionResult(string environmentId, int activityId)
        {
            var processMonitoringResults = new ProcessMonitorResults();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(@"Select [Id],[ActivityId] ,[ProcessMonitorPortId] ,[FromDate]
                                              ,[ToDate],[ExpectedCount],[ActualCount], [MessageOperator]
                                              ,[PortName] ,[PortUrl],[PortType]
                                              ,[MonitorStatus],[MonitorResult],[Exception] 
                                               from selvetro_st_ProcessMonitorResults Where ActivityId = @ActivityId",
                            sqlConnection))
                {
                    // Only results of this activity are returned, in whatever order the server
                    // yields them.
                    command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = activityId;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Enum.Parse is given the column value as a numeric string, such as
                            // "2", and returns the enum value with that number even if no member
                            // defines it; a NULL Exception column becomes null on the result.
                            var result = new ProcessMonitorResult
                            {
                                id = (int)reader["Id"],
                                scheduleActivityId = activityId,
                                environmentId = environmentId,
                                expectedCount = (int)reader["ExpectedCount"],
                                actualCount = (int)reader["ActualCount"],
                                condition =
                                    (MinMessagesOperator)
                                        Enum.Parse(typeof(MinMessagesOperator),
                                            Convert.ToString(reader["MessageOperator"])),
                                fromDate =
                                    Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                toDate = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                exception =
                                    reader["Exception"] == DBNull.Value ? null : (string)reader["Exception"],
                                portName = (string)reader["PortName"],
                                portType =
                                    (ProcessMonitorPortType)
                                        Enum.Parse(typeof(ProcessMonitorPortType),
                                            Convert.ToString(reader["PortType"])),
                                portUrl = (string)reader["PortUrl"],
                                monitorResult = (string)reader["MonitorResult"],
                                monitorStatus = (ProcessMonitoringStatus)
                                        Enum.Parse(typeof(ProcessMonitoringStatus), Convert.ToString(reader["MonitorStatus"]))
                            };
                            // The list is returned empty when the activity has no results.
                            processMonitoringResults.Add(result);
                        }
                    }
                }
            }
            return processMonitoringResults;
        }

        /// <summary>
        /// Returns all schedules whose NextRunDate and NextRunTime are not negative, which includes
        /// schedules reset to 0 by ResetScheduleNextRunDate or just created.
        /// </summary>
        public static List<ScheduleData> GetValidScheduleData()
        {
            var schedules = new List<ScheduleData>();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                // Rows with a negative NextRunDate or NextRunTime are left out, while 0 passes the
                // >= 0 test.
                using (SqlCommand command = new SqlCommand("SELECT * from selvetro_st_Schedules where NextRunDate >= 0  and NextRunTime >= 0", sqlConnection))
                {
                    // The connection is opened after the command is created but before
                    // ExecuteReader, which is the only order the reader needs.
                    sqlConnection.Open();
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ActiveIsAllDay is not read here, so activeIsAllDay keeps its default
                            // on these objects even when the column is true.
                            var scheduleData = new ScheduleData
                            {
                                id = (int)reader["Id"],
                                name = (string)reader["Name"],
                                frequencyType = (int)reader["FreqType"],
                                frequencyInterval = (int)reader["FreqInterval"],
                                frequencySubDayType = (int)reader["FreqSubdayType"],
                                frequencySubDayInterval = (int)reader["FreqSubdayInterval"],
                                frequencyRelativeInterval = (int)reader["FreqRelativeInterval"],
                                frequencyRecurrenceFactor = (int)reader["FreqRecurrenceFactor"],
                                activeStartDate = (int)reader["ActiveStartDate"],
                                activeEndDate = (int)reader["ActiveEndDate"],
                                activeStartTime = (int)reader["ActiveStartTime"],
                                activeEndTime = (int)reader["ActiveEndTime"],
                                summary = (string)reader["Summary"],
                                environmentId = ((Guid)reader["EnvironmentId"]).ToString("D"),
                                nextRunDate = (int)reader["NextRunDate"],
                                nextRunTime = (int)reader["NextRunTime"],
                            };
                            schedules.Add(scheduleData);
                        }
                    }
                }
            }

            return schedules;
        }

        /// <summary>
        /// Gathers the pending process-monitor work for one environment and alarm: each activity
        /// row not yet started is returned as a tuple of its schedule, its task and the activity,
        /// and port lists are then loaded in one batch query.
        /// </summary>
        public static List<Tuple<ScheduleData, ProcessMonitorTaskData, ScheduleActivityData>> GetAllProcessMonitoringActivityData(string environmentId, string alarmId)
        {
            var scheduleBundleList = new List<Tuple<ScheduleData, ProcessMonitorTaskData, ScheduleActivityData>>();
            var monitorTaskIdList = new List<int>();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // ExecutionStart is null selects activity rows that have not started yet; once
                // UpdateScheduleActivityData stores a start time, the row drops out of this
                // result.
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"SELECT S.Id, S.Name, S.FreqType, S.FreqInterval, S.FreqSubdayType, S.FreqSubdayInterval, S.FreqRelativeInterval, S.FreqRecurrenceFactor, S.ActiveStartDate, S.ActiveEndDate, S.ActiveStartTime, S.ActiveEndTime, S.Summary,
								T.Id as TaskId, T.Name as TaskName, T.AlarmId, 
								T.MessageCount, T.MessageOperator,
								A.Id as ActivityId, A.NextRunDate, A.NextRunTime  
                                from selvetro_st_ScheduleActivity A, selvetro_st_ProcessMonitorTasks T, selvetro_st_Schedules S 
	                            where A.ScheduleId = S.Id
	                            and A.ScheduleId = T.ScheduleId
	                            and S.EnvironmentId = @environmentId
	                            and T.AlarmId = @alarmId
	                            and ExecutionStart is null",
                            sqlConnection))
                {
                    // Both arguments must be GUID strings; new Guid throws FormatException
                    // otherwise, before the query runs.
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value =
                        new Guid(environmentId);
                    command.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var scheduleData = new ScheduleData();
                            var processMonitorTaskData = new ProcessMonitorTaskData();
                            var scheduleActivityData = new ScheduleActivityData();

                            // Id and Name are the schedule's columns; the task's Id and Name come
                            // through the aliases TaskId and TaskName.
                            int scheduleId = (int)reader["Id"];
                            string scheduleName = (string)reader["Name"];

                            scheduleData.id = scheduleId;
                            scheduleData.name = scheduleName;
                            scheduleData.frequencyType = (int)reader["FreqType"];
                            scheduleData.frequencyInterval = (int)reader["FreqInterval"];
                            scheduleData.frequencySubDayType = (int)reader["FreqSubdayType"];
                            scheduleData.frequencySubDayInterval = (int)reader["FreqSubdayInterval"];
                            scheduleData.frequencyRelativeInterval = (int)reader["FreqRelativeInterval"];
                            scheduleData.frequencyRecurrenceFactor = (int)reader["FreqRecurrenceFactor"];
                            scheduleData.activeStartDate = (int)reader["ActiveStartDate"];
                            scheduleData.activeEndDate = (int)reader["ActiveEndDate"];
                            scheduleData.activeStartTime = (int)reader["ActiveStartTime"];
                            scheduleData.activeEndTime = (int)reader["ActiveEndTime"];
                            scheduleData.summary = (string)reader["Summary"];
                            // environmentId is taken from the argument rather than from the row,
                            // which the WHERE clause guarantees to match.
                            scheduleData.environmentId = environmentId;

                            processMonitorTaskData.id = (int)reader["TaskId"];
                            processMonitorTaskData.scheduleId = scheduleId;
                            // The task name is set from the schedule name; the TaskName column is
                            // selected but not read.
                            processMonitorTaskData.name = scheduleName;
                            processMonitorTaskData.messageCount = (int)reader["MessageCount"];
                            processMonitorTaskData.messageOperator =
                                (MinMessagesOperator)reader["MessageOperator"];
                            // The alarm id is the argument string, which the WHERE clause
                            // guarantees to match the row's AlarmId.
                            processMonitorTaskData.alarmId = alarmId;

                            scheduleActivityData.id = (int)reader["ActivityId"];
                            scheduleActivityData.scheduleId = scheduleId;
                            scheduleActivityData.nextRunDate = (int)reader["NextRunDate"];
                            scheduleActivityData.nextRunTime = (int)reader["NextRunTime"];

                            // Each activity row gets its own tuple and its own new ScheduleData
                            // and task object, even when several activities belong to the same
                            // schedule.
                            var scheduleProcessMonitorTaskScheduleActivityTuple = new Tuple<ScheduleData, ProcessMonitorTaskData, ScheduleActivityData>(
                                scheduleData,
                                processMonitorTaskData,
                                scheduleActivityData);
                            // Task ids can repeat here when one task has several pending
                            // activities; the IN list in GetProcessMonitorPorts tolerates
                            // duplicates.
                            monitorTaskIdList.Add(processMonitorTaskData.id);
                            scheduleBundleList.Add(scheduleProcessMonitorTaskScheduleActivityTuple);
                        }
                    }
                }
            }

            // The guard skips the port query when nothing is pending; GetProcessMonitorPorts would
            // otherwise build "in (  )", which SQL Server rejects.
            if (monitorTaskIdList.Count > 0)
            {
                // One query fetches the ports for all collected tasks at once instead of one query
                // per tuple.
                Dictionary<int, ProcessMonitorPorts> monitorPortDictionary = GetProcessMonitorPorts(monitorTaskIdList);

                foreach (var tuple in scheduleBundleList)
                {
                    ProcessMonitorTaskData processMonitorTaskData = tuple.Item2;
                    // A task with no port rows is absent from the dictionary and keeps whatever
                    // monitoringPorts its new object started with.
                    if (monitorPortDictionary.ContainsKey(processMonitorTaskData.id))
                    {
                        // Tuples that share a task id receive the same ProcessMonitorPorts
                        // instance from the dictionary, so a change made to one tuple's port list
                        // shows in the others.
                        processMonitorTaskData.monitoringPorts = monitorPortDictionary[processMonitorTaskData.id];
                    }
                }
            }

            return scheduleBundleList;
        }

        /// <summary>
        /// Same pattern as GetAllProcessMonitoringActivityData for data-monitor tasks: each pending
        /// activity becomes a tuple of schedule, data-monitor task and activity, with the task's
        /// stored filter deserialized by query type.
        /// </summary>
        public static List<Tuple<ScheduleData, DataMonitorTaskData, ScheduleActivityData>> GetAllDataMonitoringActivityData(string environmentId, string alarmId)
        {
            var scheduleBundleList = new List<Tuple<ScheduleData, DataMonitorTaskData, ScheduleActivityData>>();
            var monitorTaskIdList = new List<int>();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // ExecutionStart is null again limits the result to activities not yet started;
                // the task columns cover thresholds, query settings, the serialized filter and
                // action options.
                using (SqlCommand command = new SqlCommand(@"SELECT S.Id, S.Name, S.FreqType, S.FreqInterval, S.FreqSubdayType, S.FreqSubdayInterval, S.FreqRelativeInterval, S.FreqRecurrenceFactor, S.ActiveStartDate, S.ActiveEndDate, S.ActiveStartTime, S.ActiveEndTime, S.Summary,
								T.Id as TaskId, T.Name as TaskName, T.AlarmId, T.MessageWarningCount, T.MessageWarningOperator, T.MessageErrorCount, T.MessageErrorOperator, T.QueryType, T.QuerySubType,  T.SerializedCompositeFilter, T.DateRangeColumnName, T.SendDetailInNotification, T.IsActionRequired, T.ActionWhen, T.ActionCommand, T.ActionCommandArguments, T.SendPayloadInNotification, T.ArchiveBeforeTerminate, T.RestrictNumberOfRetries, T.CommaSeperatedContextProperties, T.Age,
								A.Id as ActivityId, A.NextRunDate, A.NextRunTime  
                                from selvetro_st_ScheduleActivity A, selvetro_st_DataMonitorTasks T, selvetro_st_Schedules S 
	                            where A.ScheduleId = S.Id
	                            and A.ScheduleId = T.ScheduleId
	                            and S.EnvironmentId = @EnvironmentId
	                            and T.AlarmId = @AlarmId
	                            and ExecutionStart is null", sqlConnection))
                {
                    command.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var scheduleData = new ScheduleData();
                            var dataMonitorTaskData = new DataMonitorTaskData();
                            var scheduleActivityData = new ScheduleActivityData();

                            int scheduleId = (int)reader["Id"];
                            string scheduleName = (string)reader["Name"];

                            scheduleData.id = scheduleId;
                            scheduleData.name = scheduleName;
                            scheduleData.frequencyType = (int)reader["FreqType"];
                            scheduleData.frequencyInterval = (int)reader["FreqInterval"];
                            scheduleData.frequencySubDayType = (int)reader["FreqSubdayType"];
                            scheduleData.frequencySubDayInterval = (int)reader["FreqSubdayInterval"];
                            scheduleData.frequencyRelativeInterval = (int)reader["FreqRelativeInterval"];
                            scheduleData.frequencyRecurrenceFactor = (int)reader["FreqRecurrenceFactor"];
                            scheduleData.activeStartDate = (int)reader["ActiveStartDate"];
                            scheduleData.activeEndDate = (int)reader["ActiveEndDate"];
                            scheduleData.activeStartTime = (int)reader["ActiveStartTime"];
                            scheduleData.activeEndTime = (int)reader["ActiveEndTime"];
                            scheduleData.summary = (string)reader["Summary"];
                            scheduleData.environmentId = environmentId;

                            // The task id comes from the TaskId alias, kept apart from the
                            // schedule's Id column.
                            dataMonitorTaskData.id = (int)reader["TaskId"];
                            dataMonitorTaskData.scheduleId = scheduleId;
                            dataMonitorTaskData.alarmId = alarmId;
                            // As in the process-monitor variant, the task name is filled from the
                            // schedule name and TaskName is not read.
                            dataMonitorTaskData.name = scheduleName;
                            dataMonitorTaskData.messageWarningCount = (int)reader["MessageWarningCount"];
                            dataMonitorTaskData.messageWarningOperator = (MinMessagesOperator)reader["MessageWarningOperator"];

                            dataMonitorTaskData.messageErrorCount = (int)reader["MessageErrorCount"];
                            dataMonitorTaskData.messageErrorOperator =
                                (MinMessagesOperator)reader["MessageErrorOperator"];

                            // The stored int is unboxed straight into the enum, which decides
                            // below how the filter text is read.
                            dataMonitorTaskData.queryType = (DataMonitorQueryType)reader["QueryType"];
                            dataMonitorTaskData.querySubType = (string)reader["QuerySubType"];
                            

                            // One column holds two kinds of XML: for EventLogQuery it is an
                            // AdvancedFilters document, for every other query type a
                            // CompositeFilter, matching what the insert and update paths
                            // serialize; only the matching filter property is set.
                            if (dataMonitorTaskData.queryType != DataMonitorQueryType.EventLogQuery)
                            {
                                var tempCompositeFilter =
                                    XmlSerializerHelper.DeserializeUTF32<CompositeFilter>(
                                        (string)reader["SerializedCompositeFilter"]);
                                dataMonitorTaskData.compositeFilter = tempCompositeFilter;
                            }
                            else
                            {
                                var tempAdvancedFilters =
                                    XmlSerializerHelper.DeserializeUTF32<AdvancedFilters>(
                                        (string)reader["SerializedCompositeFilter"]);
                                dataMonitorTaskData.advancedFilters = tempAdvancedFilters;
                            }

                            // A NULL DateRangeColumnName becomes an empty string rather than null.
                            dataMonitorTaskData.dateRangeColumnName = reader["DateRangeColumnName"] == DBNull.Value ? string.Empty : (string)reader["DateRangeColumnName"];
                            dataMonitorTaskData.sendDetailInNotification = (bool)reader["SendDetailInNotification"];
                            dataMonitorTaskData.isActionRequired = (bool)reader["IsActionRequired"];
                            // ActionWhen is stored as text; Enum.Parse accepts either a member
                            // name or a numeric string and throws ArgumentException for anything
                            // else, which ends the whole read.
                            dataMonitorTaskData.actionWhen =
                                (DataMonitorActionWhen)
                                    Enum.Parse(typeof(DataMonitorActionWhen), (string)reader["ActionWhen"]);
                            dataMonitorTaskData.actionCommand = reader["ActionCommand"] == DBNull.Value ? string.Empty : (string)reader["ActionCommand"];
                            dataMonitorTaskData.actionCommandArguments = reader["ActionCommandArguments"] == DBNull.Value ? string.Empty : (string)reader["ActionCommandArguments"];

                            // When Age is NULL the field is left unset, so it keeps the default of
                            // the new object.
                            if (reader["Age"] != DBNull.Value)
                            {
                                dataMonitorTaskData.age = (int)reader["Age"];
                            }

                            // This block and the three after it map NULL to fixed defaults: false
                            // for SendPayloadInNotification and ArchiveBeforeTerminate, 0 for
                            // RestrictNumberOfRetries, and an empty string for the context
                            // property list.
                            if (reader["SendPayloadInNotification"] != DBNull.Value)
                            {
                                dataMonitorTaskData.sendPayloadInNotification =
                                    (bool)reader["SendPayloadInNotification"];
                            }
                            else
                            {
                                dataMonitorTaskData.sendPayloadInNotification = false;
                            }

                            if (reader["ArchiveBeforeTerminate"] != DBNull.Value)
                            {
                                dataMonitorTaskData.archiveBeforeTerminate = (bool)reader["ArchiveBeforeTerminate"];
                            }
                            else
                            {
                                dataMonitorTaskData.archiveBeforeTerminate = false;
                            }

                            if (reader["RestrictNumberOfRetries"] != DBNull.Value)
                            {
                                dataMonitorTaskData.restrictNumberOfRetries = (int)reader["RestrictNumberOfRetries"];
                            }
                            else
                            {
                                dataMonitorTaskData.restrictNumberOfRetries = 0;
                            }

                            if (reader["CommaSeperatedContextProperties"] != DBNull.Value)
                            {
                                dataMonitorTaskData.commaSeperatedContextProperties = (string)reader["CommaSeperatedContextProperties"];
                            }
                            else
                            {
                                dataMonitorTaskData.commaSeperatedContextProperties = string.Empty;
                            }

                            // The activity id comes from the ActivityId alias, and its next-run
                            // values come from the activity row, not from the schedule row.
                            scheduleActivityData.id = (int)reader["ActivityId"];
                            scheduleActivityData.scheduleId = scheduleId;
                            scheduleActivityData.nextRunDate = (int)reader["NextRunDate"];
                            scheduleActivityData.nextRunTime = (int)reader["NextRunTime"];

                            // The tuple ties the schedule, the task and the one pending activity
                            // they came from.
                            var scheduleProcessMonitorTaskScheduleActivityTuple =
                                new Tuple<ScheduleData, DataMonitorTaskData, ScheduleActivityData>(
                                    scheduleData,
                                    dataMonitorTaskData,
                                    scheduleActivityData);
                            monitorTaskIdList.Add(dataMonitorTaskData.id);
                            scheduleBundleList.Add(scheduleProcessMonitorTaskScheduleActivityTuple);
                        }
                    }
                }
            }
            return scheduleBundleList;
        }

        /// <summary>
        /// Adds one activity row for a schedule with its planned next run and submit time; the
        /// insert does not set ExecutionStart, and while that column is NULL the row is returned by
        /// the two GetAll...ActivityData queries.
        /// </summary>
        public static void InsertScheduleActivityData(ScheduleActivityData scheduleActivityData)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(@"INSERT INTO [dbo].[selvetro_st_ScheduleActivity] ([ScheduleId],[NextRunDate],[NextRunTime],[SubmitDate]) VALUES ( @scheduleId, @nextRunDate, @nextRunTime, @submitDate)", sqlConnection))
                {
                    command.Parameters.Add("@scheduleId", SqlDbType.Int).Value = scheduleActivityData.scheduleId;
                    command.Parameters.Add("@nextRunDate", SqlDbType.Int).Value = scheduleActivityData.nextRunDate;
                    command.Parameters.Add("@nextRunTime", SqlDbType.Int).Value = scheduleActivityData.nextRunTime;
                    // submitDate is sent as a SQL datetime.
                    command.Parameters.Add("@submitDate", SqlDbType.DateTime).Value = scheduleActivityData.submitDate;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stores the execution start and completion times of one activity; once ExecutionStart is
        /// not NULL, the activity no longer counts as pending in the GetAll...ActivityData queries.
        /// </summary>
        public static void UpdateScheduleActivityData(ScheduleActivityData scheduleActivityData)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(@"UPDATE [dbo].[selvetro_st_ScheduleActivity]
                                            SET [ExecutionStart] = @executionStart,
                                            [ExecutionComplete] = @executionComplete
                                            WHERE [Id] = @id", sqlConnection))
                {
                    command.Parameters.Add("@executionStart", SqlDbType.DateTime).Value = scheduleActivityData.executionStart;
                    command.Parameters.Add("@executionComplete", SqlDbType.DateTime).Value = scheduleActivityData.executionComplete;
                    // The activity is matched by its own Id only; if the id does not exist, no row
                    // changes and no error is raised.
                    command.Parameters.Add("@id", SqlDbType.Int).Value = scheduleActivityData.id;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes one process-monitor result row for an activity and port, converting the result's
        /// text dates back to datetime values.
        /// </summary>
        public static void InsertProcessMonitorResultData(ProcessMonitorResult processMonitorResult)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"INSERT INTO [dbo].[selvetro_st_ProcessMonitorResults]
                               ([ActivityId],[ProcessMonitorPortId],[FromDate],[ToDate],[ExpectedCount],[ActualCount],[MessageOperator],[PortName],[PortUrl],[PortType],[MonitorResult],[MonitorStatus],[Exception],[DateCreated],[ExecutionId]) VALUES
                                    (@ActivityId, @PortId, @FromDate, @ToDate, @ExpectedCount, @ActualCount,@MessageOperator, @PortName, @PortUrl, @PortType, @MonitorResult, @MonitorStatus, @Exception, @DateCreated,@ExecutionId)",
                            sqlConnection))
                {
                    command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = processMonitorResult.scheduleActivityId;
                    command.Parameters.Add("@PortId", SqlDbType.Int).Value = processMonitorResult.portId;
                    // fromDate and toDate hold text produced by ConvertToUTCDateTimeString on
                    // read; ConvertUTCDateStringToDateTime turns them back into DateTime for the
                    // datetime column.
                    command.Parameters.Add("@FromDate", SqlDbType.DateTime).Value =
                        Utility.Helper.ConvertUTCDateStringToDateTime(processMonitorResult.fromDate);
                    command.Parameters.Add("@ToDate", SqlDbType.DateTime).Value =
                        Utility.Helper.ConvertUTCDateStringToDateTime(processMonitorResult.toDate);
                    command.Parameters.Add("@ExpectedCount", SqlDbType.Int).Value =
                        processMonitorResult.expectedCount;
                    command.Parameters.Add("@ActualCount", SqlDbType.Int).Value = processMonitorResult.actualCount;
                    // The enum value is sent as its number, which GetProcessMonitorExecutionResult
                    // later turns back into the enum with Enum.Parse.
                    command.Parameters.Add("@MessageOperator", SqlDbType.Int).Value =
                        processMonitorResult.condition;
                    command.Parameters.Add("@PortName", SqlDbType.NVarChar).Value = processMonitorResult.portName;
                    command.Parameters.Add("@PortUrl", SqlDbType.NVarChar).Value = processMonitorResult.portUrl;
                    command.Parameters.Add("@PortType", SqlDbType.Int).Value = processMonitorResult.portType;
                    command.Parameters.Add("@MonitorResult", SqlDbType.NVarChar).Value =
                        processMonitorResult.monitorResult;
                    command.Parameters.Add("@MonitorStatus", SqlDbType.Int).Value =
                        processMonitorResult.monitorStatus;
                    command.Parameters.Add("@Exception", SqlDbType.NVarChar).Value = processMonitorResult.exception;
                    // DateCreated is set from the server clock in UTC at insert time, not from the
                    // result object.
                    command.Parameters.Add("@DateCreated", SqlDbType.DateTime).Value = DateTime.UtcNow;
                    // executionId must be a GUID string; new Guid throws FormatException
                    // otherwise, and nothing is inserted.
                    command.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier).Value = new Guid(processMonitorResult.executionId);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Writes one data-monitor result row, including a snapshot of the filter used, so the
        /// result can be shown later even if the task's filter changes.
        /// </summary>
        public static void InsertDataMonitorResultData(DataMonitorResult dataMonitorResult)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"INSERT INTO [dbo].[selvetro_st_DataMonitorResults]
                               ([ActivityId],[DataMonitorTaskId],[FromDate],[ToDate],[ExpectedMessageWarningCount],[ExpectedMessageWarningOperator],[ExpectedMessageErrorCount],[ExpectedMessageErrorOperator],[ActualCount],[QueryType],[QuerySubType],[SerializedCompositeFilter],[MonitorStatus],[MonitorResult],[Exception],[DateCreated],[DateRangeColumnName], [IsTaskActionTaken],[ExecutionId]) VALUES
                                    (@ActivityId,@DataMonitorTaskId,@FromDate,@ToDate,@ExpectedMessageWarningCount,@ExpectedMessageWarningOperator,@ExpectedMessageErrorCount,@ExpectedMessageErrorOperator,@ActualCount,@QueryType,@QuerySubType,@SerializedCompositeFilter,@MonitorStatus,@MonitorResult,@Exception,@DateCreated, @DateRangeColumnName,@IsTaskActionTaken,@ExecutionId)",
                            sqlConnection))
                {

                    // The filter is serialized by query type the same way the task is saved:
                    // AdvancedFilters for EventLogQuery, CompositeFilter otherwise; OuterXml gives
                    // the full document text.
                    string serializedfilters = string.Empty;
                    if (dataMonitorResult.queryType != DataMonitorQueryType.EventLogQuery)
                    {
                        serializedfilters = XmlSerializerHelper.Serialize(dataMonitorResult.compositeFilter)
                            .OuterXml;
                    }
                    else
                    {
                        serializedfilters = XmlSerializerHelper.Serialize(dataMonitorResult.advancedFilters)
                                .OuterXml;
                    }
                    command.Parameters.Add("@ActivityId", SqlDbType.Int).Value =
                        dataMonitorResult.scheduleActivityId;
                    command.Parameters.Add("@DataMonitorTaskId", SqlDbType.Int).Value =
                        dataMonitorResult.dataMonitorTaskId;
                    command.Parameters.Add("@FromDate", SqlDbType.DateTime).Value =
                        Utility.Helper.ConvertUTCDateStringToDateTime(dataMonitorResult.fromDate);
                    command.Parameters.Add("@ToDate", SqlDbType.DateTime).Value =
                        Utility.Helper.ConvertUTCDateStringToDateTime(dataMonitorResult.toDate);
                    command.Parameters.Add("@ExpectedMessageWarningCount", SqlDbType.Int).Value =
                        dataMonitorResult.messageWarningCount;
                    command.Parameters.Add("@ExpectedMessageWarningOperator", SqlDbType.Int).Value =
                        dataMonitorResult.messageWarningOperator;
                    command.Parameters.Add("@ExpectedMessageErrorCount", SqlDbType.Int).Value =
                        dataMonitorResult.messageErrorCount;
                    command.Parameters.Add("@ExpectedMessageErrorOperator", SqlDbType.Int).Value =
                        dataMonitorResult.messageErrorOperator;
                    command.Parameters.Add("@ActualCount", SqlDbType.Int).Value = dataMonitorResult.actualCount;
                    command.Parameters.Add("@QueryType", SqlDbType.Int).Value = dataMonitorResult.queryType;
                    command.Parameters.Add("@QuerySubType", SqlDbType.NVarChar).Value =
                        dataMonitorResult.querySubType;
                    // NText holds the whole serialized filter without a length cap on the
                    // parameter.
                    command.Parameters.Add("@SerializedCompositeFilter", SqlDbType.NText).Value =
                        serializedfilters;
                    command.Parameters.Add("@MonitorStatus", SqlDbType.Int).Value =
                        dataMonitorResult.monitorStatus;
                    command.Parameters.Add("@MonitorResult", SqlDbType.NVarChar).Value =
                        dataMonitorResult.monitorResult;
                    command.Parameters.Add("@Exception", SqlDbType.NVarChar).Value = dataMonitorResult.exception;
                    command.Parameters.Add("@DateCreated", SqlDbType.DateTime).Value = DateTime.UtcNow;
                    // A null dateRangeColumnName is stored as the text "None" instead of NULL.
                    command.Parameters.Add("@DateRangeColumnName", SqlDbType.NVarChar).Value = dataMonitorResult.dateRangeColumnName ?? "None";
                    // The flag goes as a bit column.
                    command.Parameters.Add("@IsTaskActionTaken", SqlDbType.Bit).Value =dataMonitorResult.isTaskActionTaken;
                    // A non-GUID executionId throws FormatException before the insert runs.
                    command.Parameters.Add("@ExecutionId", SqlDbType.UniqueIdentifier).Value = new Guid(dataMonitorResult.executionId);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Stores the outcome of one action taken on a monitored instance, with an optional archive
        /// blob, and returns the new row's id as text.
        /// </summary>
        public static string InsertDataMonitoringResultAction(DataMonitorTaskResultAction taskResultAction,
            byte[] archiveFile)
        {
            // The id is generated in the application rather than by the database, so it is known
            // before the insert and can be returned without an OUTPUT clause.
            var reId = new SqlGuid(Guid.NewGuid());
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"INSERT INTO [dbo].[selvetro_st_DataMonitorTaskActionResults] ([Id],[ActivityId],[DataMonitorTaskId],[InstanceId],[InstanceName],[InstanceDetail],[ActionWhen],[ActionCommand],[ActionCommandArguments],[ActionOutcome],[Exception],[ArchiveFile],[DateCreated]) VALUES (@Id,@ActivityId,@DataMonitorTaskId,@InstanceId,@InstanceName,@InstanceDetail,@ActionWhen,@ActionCommand,@ActionCommandArguments,@ActionOutcome,@Exception,@ArchiveFile, @DateCreated)",
                            sqlConnection))
                {
                    command.Parameters.Add("@Id", SqlDbType.UniqueIdentifier).Value = reId;
                    command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = taskResultAction.activityId;
                    command.Parameters.Add("@DataMonitorTaskId", SqlDbType.Int).Value =
                        taskResultAction.dataMonitorTaskId;
                    command.Parameters.Add("@InstanceId", SqlDbType.NVarChar).Value = taskResultAction.instanceId;
                    command.Parameters.Add("@InstanceName", SqlDbType.NVarChar).Value =
                        taskResultAction.instanceName;
                    command.Parameters.Add("@InstanceDetail", SqlDbType.NVarChar).Value =
                        taskResultAction.instanceDetail;
                    // The enum goes to an NVarChar column; the read side in
                    // GetDataMonitorTaskResultActions turns the stored text back with Enum.Parse,
                    // which accepts a member name or a numeric string.
                    command.Parameters.Add("@ActionWhen", SqlDbType.NVarChar).Value = taskResultAction.actionWhen;

                    command.Parameters.Add("@ActionCommand", SqlDbType.NVarChar).Value =
                        taskResultAction.actionCommand;

                    command.Parameters.Add("@ActionCommandArguments", SqlDbType.NVarChar).Value =
                        taskResultAction.actionCommandArguments;

                    command.Parameters.Add("@ActionOutcome", SqlDbType.NVarChar).Value =
                        taskResultAction.actionOutcome;
                    // A null exception is stored as SQL NULL, which the readers map to an empty
                    // string.
                    command.Parameters.Add("@Exception", SqlDbType.NVarChar).Value = (object)taskResultAction.exception ?? DBNull.Value;
                    command.Parameters.Add("@DateCreated", SqlDbType.DateTime).Value = DateTime.UtcNow;

                    // A null archive is stored as NULL, which is how
                    // GetDataMonitorTaskResultActions decides whether an archive is present.
                    if(archiveFile == null)
                    {
                        command.Parameters.Add("@ArchiveFile", SqlDbType.Image).Value = DBNull.Value;
                    }
                    else
                    {
                        command.Parameters.Add("@ArchiveFile", SqlDbType.Image).Value = archiveFile;
                    }
                    
                    // ExecuteScalar is used for an INSERT that returns no rows, so its result is
                    // null and not used; the id comes from reId instead.
                    command.ExecuteScalar();
                }
            }
            // This string is what UpdateDataMonitoringResultAction and SaveArchiveFileToDisk later
            // pass to SqlGuid.Parse to find the row again.
            return reId.ToString();
        }

        /// <summary>
        /// Stores the next run computed for a schedule and leaves every other schedule column as it
        /// is.
        /// </summary>
        public static void UpdateScheduleNextRunDate(ScheduleData scheduleData)
        {
            string sql = @"UPDATE [dbo].[selvetro_st_Schedules]
                                            SET [NextRunDate] = @NextRunDate,
                                                [NextRunTime] = @NextRunTime
                                            WHERE   [Id] = @Id ";

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(sql, sqlConnection))
                {
                    command.Parameters.Add("@NextRunDate", SqlDbType.Int).Value = scheduleData.nextRunDate;
                    command.Parameters.Add("@NextRunTime", SqlDbType.Int).Value = scheduleData.nextRunTime;
                    // Only scheduleData.id, nextRunDate and nextRunTime are read from the object.
                    command.Parameters.Add("@Id", SqlDbType.Int).Value = scheduleData.id;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets NextRunDate and NextRunTime to 0 for each listed schedule; the basic-info lists
        /// then show an empty next-run time, while GetValidScheduleData still returns these
        /// schedules because 0 passes its &gt;= 0 test.
        /// </summary>
        public static void ResetScheduleNextRunDate(List<string> scheduleIds)
        {
            string sql = @"UPDATE selvetro_st_Schedules  SET [NextRunDate] = 0,[NextRunTime] = 0  WHERE   [Id] in ({0})";
            // Same placeholder scheme as the multi-schedule deletes: ids "3" and "9" become
            // @param_0 and @param_1 bound to 3 and 9; an empty list would produce "in ()" and
            // fail.
            string[] paramArray = scheduleIds.Select((s, i) => "@param_" + i.ToString(CultureInfo.InvariantCulture)).ToArray();
            int[] intparamArray = scheduleIds.Select((s, i) => int.Parse(s)).ToArray();
            string inClause = string.Join(",", paramArray);

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // Only the generated placeholder names are formatted into the SQL; the id values
                // are bound as parameters.
                using (SqlCommand command = new SqlCommand(string.Format(sql, inClause), sqlConnection))
                {
                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        command.Parameters.AddWithValue(paramArray[i], intparamArray[i]);
                    }

                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes every process-monitor schedule tied to one alarm, with its results, activities,
        /// ports and tasks; data-monitor tasks that use the same alarm are not touched by this
        /// batch.
        /// </summary>
        public static void DeleteScheduleDataByAlarmId(string alarmId)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // Each statement finds its rows through the ProcessMonitorTasks rows of the alarm,
                // so that table is cleared last; deleting the tasks earlier would leave the later
                // subqueries empty and the dependent rows in place.
                using (SqlCommand command = new SqlCommand(@"DELETE FROM [dbo].[selvetro_st_ProcessMonitorResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] in (SELECT  ScheduleId from selvetro_st_ProcessMonitorTasks
                                        where AlarmId = @AlarmId));
                                        DELETE FROM [dbo].[selvetro_st_ScheduleActivity] WHERE
                                        [ScheduleId]  in (SELECT  ScheduleId from selvetro_st_ProcessMonitorTasks
                                        where AlarmId = @AlarmId);
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorPorts] WHERE
                                        [ProcessMonitorTaskId] in (SELECT  Id from selvetro_st_ProcessMonitorTasks
                                        where AlarmId = @AlarmId);
                                        DELETE FROM [dbo].[selvetro_st_Schedules] WHERE
                                        [Id] in (SELECT  ScheduleId from selvetro_st_ProcessMonitorTasks
                                        where AlarmId = @AlarmId);
                                        DELETE FROM [dbo].[selvetro_st_ProcessMonitorTasks] WHERE
                                        AlarmId = @AlarmId;", sqlConnection))
                {
                    // alarmId must be a GUID string; new Guid throws FormatException before the
                    // batch runs.
                    command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
                    command.ExecuteNonQuery();
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces the archive blob and exception text of one action result row found by its GUID
        /// id.
        /// </summary>
        public static void UpdateDataMonitoringResultAction(string id, byte[] archiveFile, string exception)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"UPDATE [dbo].[selvetro_st_DataMonitorTaskActionResults]
                                            SET [ArchiveFile] = @ArchiveFile,
                                                [Exception] = @Exception
                                            WHERE [Id] = @Id ", sqlConnection))
                {
                    // null and empty both become an empty string, so this update never leaves
                    // Exception NULL.
                    command.Parameters.Add("@Exception", SqlDbType.NVarChar).Value = !string.IsNullOrEmpty(exception) ? exception : string.Empty;
                    command.Parameters.Add("@ArchiveFile", SqlDbType.Image).Value = archiveFile;
                    // SqlGuid.Parse throws FormatException for text that is not a GUID, before the
                    // update is sent.
                    command.Parameters.Add("@Id", SqlDbType.UniqueIdentifier).Value = SqlGuid.Parse(id);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Creates a data-monitor schedule: inserts the schedule row and the task row in one
        /// transaction and returns the new schedule id.
        /// </summary>
        internal static int InsertData(string createdUser, ScheduleData schedule, DataMonitorTaskData dataMonitorTask)
        {
            int scheduleId;

            using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
            {
                // The schedule row comes first because the task row stores its id.
                scheduleId = InsertScheduleData(schedule, createdUser);

                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"INSERT INTO dbo.selvetro_st_DataMonitorTasks (Name,  ScheduleId, AlarmId, MessageWarningCount, MessageWarningOperator, MessageErrorCount, MessageErrorOperator, DateRangeColumnName, SendDetailInNotification, IsActionRequired, ActionWhen, ActionCommand, ActionCommandArguments, SendPayloadInNotification, ArchiveBeforeTerminate, RestrictNumberOfRetries, CommaSeperatedContextProperties, QueryType, QuerySubType, SerializedCompositeFilter, DateCreated, DateModified, Age) OUTPUT INSERTED.Id VALUES (@Name, @ScheduleId, @AlarmId, @MessageWarningCount, @MessageWarningOperator, @MessageErrorCount, @MessageErrorOperator, @DateRangeColumnName, @SendDetailInNotification, @IsActionRequired, @ActionWhen, @ActionCommand, @ActionCommandArguments, @SendPayloadInNotification, @ArchiveBeforeTerminate, @RestrictNumberOfRetries, @CommaSeperatedContextProperties, @QueryType, @QuerySubType, @SerializedCompositeFilter, @DateCreated,@DateModified,@Age) ",
                                sqlConnection))
                    {

                        // The filter chosen by query type is serialized once here and stored in
                        // SerializedCompositeFilter, the column that the readers deserialize by
                        // the same rule.
                        string serializedfilters = string.Empty;
                        if (dataMonitorTask.queryType != DataMonitorQueryType.EventLogQuery)
                        {
                            serializedfilters = XmlSerializerHelper.Serialize(dataMonitorTask.compositeFilter)
                                .OuterXml;
                        }
                        else
                        {
                            serializedfilters = XmlSerializerHelper.Serialize(dataMonitorTask.advancedFilters)
                                    .OuterXml;
                        }

                        command.Parameters.Add("@Name", SqlDbType.NVarChar).Value = dataMonitorTask.name;
                        command.Parameters.Add("@ScheduleId", SqlDbType.Int).Value = scheduleId;
                        command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value =
                            new Guid(dataMonitorTask.alarmId);
                        command.Parameters.Add("@MessageWarningCount", SqlDbType.Int).Value =
                            dataMonitorTask.messageWarningCount;
                        command.Parameters.Add("@MessageWarningOperator", SqlDbType.Int).Value =
                            dataMonitorTask.messageWarningOperator;
                        command.Parameters.Add("@MessageErrorCount", SqlDbType.Int).Value =
                            dataMonitorTask.messageErrorCount;
                        command.Parameters.Add("@MessageErrorOperator", SqlDbType.Int).Value =
                            dataMonitorTask.messageErrorOperator;
                        command.Parameters.Add("@QueryType", SqlDbType.Int).Value = dataMonitorTask.queryType;
                        command.Parameters.Add("@QuerySubType", SqlDbType.NVarChar).Value =
                            dataMonitorTask.querySubType;
                        command.Parameters.Add("@SerializedCompositeFilter", SqlDbType.NText).Value =
                            serializedfilters;
                        command.Parameters.Add("@DateCreated", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        command.Parameters.Add("@DateModified", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        // Trim removes surrounding spaces before storing; a null
                        // dateRangeColumnName throws NullReferenceException here, which rolls back
                        // the schedule insert as well.
                        command.Parameters.Add("@DateRangeColumnName", SqlDbType.NVarChar).Value = dataMonitorTask.dateRangeColumnName.Trim();
                        command.Parameters.Add("@SendDetailInNotification", SqlDbType.Bit).Value =
                            dataMonitorTask.sendDetailInNotification;
                        command.Parameters.Add("@IsActionRequired", SqlDbType.Bit).Value =
                            dataMonitorTask.isActionRequired;
                        command.Parameters.Add("@ActionWhen", SqlDbType.NVarChar).Value =
                            dataMonitorTask.actionWhen;
                        // Null action command text is stored as SQL NULL; the readers map NULL
                        // back to an empty string.
                        command.Parameters.Add("@ActionCommand", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.actionCommand ?? DBNull.Value;
                        command.Parameters.Add("@ActionCommandArguments", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.actionCommandArguments ?? DBNull.Value;
                        command.Parameters.Add("@SendPayloadInNotification", SqlDbType.Bit).Value =
                            dataMonitorTask.sendPayloadInNotification;
                        command.Parameters.Add("@ArchiveBeforeTerminate", SqlDbType.Bit).Value =
                            dataMonitorTask.archiveBeforeTerminate;
                        command.Parameters.Add("@RestrictNumberOfRetries", SqlDbType.Int).Value =
                            dataMonitorTask.restrictNumberOfRetries;
                        command.Parameters.Add("@CommaSeperatedContextProperties", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.commaSeperatedContextProperties ?? DBNull.Value;
                        // age is sent as an int; the readers map a NULL Age to the object's
                        // default or 0.
                        command.Parameters.Add("@Age", SqlDbType.Int).Value = dataMonitorTask.age;
                        // OUTPUT INSERTED.Id makes the new task id the scalar result, but it is
                        // not kept; only the schedule id is returned.
                        command.ExecuteScalar();
                    }
                }
                // The schedule and task inserts commit only if this line is reached.
                transaction.Complete();
            }

            return scheduleId;
        }

        /// <summary>
        /// Edits a data-monitor schedule and its task in one transaction; like the process-monitor
        /// variant, the schedule update resets the stored next run to 0.
        /// </summary>
        internal static void UpdateData(ScheduleData scheduleData,
            DataMonitorTaskData dataMonitorTask)
        {
            using (TransactionScope transaction = DatabaseManager.CreateTransactionScope())
            {
                // The schedule row is updated first; a failure in the task update below rolls it
                // back with the rest of the scope.
                UpdateScheduleData(scheduleData);

                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"UPDATE [dbo].[selvetro_st_DataMonitorTasks]
                                            SET [Name] = @Name,
                                            [AlarmId] = @AlarmId,
                                            [MessageWarningCount] = @MessageWarningCount,
                                            [MessageWarningOperator] = @MessageWarningOperator,
                                            [MessageErrorCount] = @MessageErrorCount,
                                            [MessageErrorOperator] = @MessageErrorOperator,
                                            [QueryType] = @QueryType,
                                            [QuerySubType] = @QuerySubType,
                                            [DateRangeColumnName] = @DateRangeColumnName,
                                            [SerializedCompositeFilter] = @SerializedCompositeFilter,
                                            [SendDetailInNotification] = @SendDetailInNotification,
                                            [IsActionRequired] = @IsActionRequired,
                                            [ActionWhen] = @ActionWhen,
                                            [ActionCommand] = @ActionCommand,
                                            [ActionCommandArguments] = @ActionCommandArguments,
                                            [SendPayloadInNotification]=@SendPayloadInNotification,
                                            [ArchiveBeforeTerminate]=@ArchiveBeforeTerminate,
                                            [RestrictNumberOfRetries]=@RestrictNumberOfRetries,
                                            [CommaSeperatedContextProperties] = @CommaSeperatedContextProperties,
                                            [DateModified] = @DateModified,
											[Age] = @Age
                                            WHERE [Id] = @Id ",
                                sqlConnection))
                    {
                        // The filter is serialized by the same query-type rule as on insert, so a
                        // task whose query type changes to or from EventLogQuery stores the other
                        // filter kind.
                        string serializedfilters;
                        if (dataMonitorTask.queryType != DataMonitorQueryType.EventLogQuery)
                        {
                            serializedfilters = XmlSerializerHelper.Serialize(dataMonitorTask.compositeFilter)
                                .OuterXml;
                        }
                        else
                        {
                            serializedfilters = XmlSerializerHelper.Serialize(dataMonitorTask.advancedFilters)
                                    .OuterXml;
                        }

                        // The task is matched by its own id, and ScheduleId is not in the SET
                        // list.
                        command.Parameters.Add("@Id", SqlDbType.Int).Value = dataMonitorTask.id;
                        command.Parameters.Add("@Name", SqlDbType.NVarChar).Value = dataMonitorTask.name;
                        command.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value =
                            new Guid(dataMonitorTask.alarmId);
                        command.Parameters.Add("@MessageWarningCount", SqlDbType.Int).Value =
                            dataMonitorTask.messageWarningCount;
                        command.Parameters.Add("@MessageWarningOperator", SqlDbType.Int).Value =
                            dataMonitorTask.messageWarningOperator;
                        command.Parameters.Add("@MessageErrorCount", SqlDbType.Int).Value =
                            dataMonitorTask.messageErrorCount;
                        command.Parameters.Add("@MessageErrorOperator", SqlDbType.Int).Value =
                            dataMonitorTask.messageErrorOperator;
                        command.Parameters.Add("@QueryType", SqlDbType.Int).Value = dataMonitorTask.queryType;
                        command.Parameters.Add("@QuerySubType", SqlDbType.NVarChar).Value =
                            dataMonitorTask.querySubType;
                        command.Parameters.Add("@SerializedCompositeFilter", SqlDbType.NText).Value =
                            serializedfilters;
                        command.Parameters.Add("@DateModified", SqlDbType.DateTime, 256).Value = DateTime.UtcNow;
                        // As on insert, a null dateRangeColumnName throws here and the scope rolls
                        // back.
                        command.Parameters.Add("@DateRangeColumnName", SqlDbType.NVarChar).Value = dataMonitorTask.dateRangeColumnName.Trim();
                        command.Parameters.Add("@SendDetailInNotification", SqlDbType.Bit).Value =
                            dataMonitorTask.sendDetailInNotification;
                        command.Parameters.Add("@IsActionRequired", SqlDbType.Bit).Value =
                            dataMonitorTask.isActionRequired;
                        command.Parameters.Add("@ActionWhen", SqlDbType.NVarChar).Value =
                            dataMonitorTask.actionWhen;
                        command.Parameters.Add("@ActionCommand", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.actionCommand ?? DBNull.Value;
                        command.Parameters.Add("@ActionCommandArguments", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.actionCommandArguments ?? DBNull.Value;
                        command.Parameters.Add("@SendPayloadInNotification", SqlDbType.Bit).Value =
                            dataMonitorTask.sendPayloadInNotification;
                        command.Parameters.Add("@ArchiveBeforeTerminate", SqlDbType.Bit).Value =
                            dataMonitorTask.archiveBeforeTerminate;
                        command.Parameters.Add("@RestrictNumberOfRetries", SqlDbType.Int).Value =
                            dataMonitorTask.restrictNumberOfRetries;
                        command.Parameters.Add("@CommaSeperatedContextProperties", SqlDbType.NVarChar).Value =
                            (object)dataMonitorTask.commaSeperatedContextProperties ?? DBNull.Value;
                        command.Parameters.Add("@Age", SqlDbType.Int).Value = dataMonitorTask.age;
                        command.ExecuteNonQuery();
                    }
                }
                // Both updates commit together when the scope is disposed after this call.
                transaction.Complete();
            }
        }

        internal static void DeleteAllDataAssociatedWithMultipleSchedulesForDataMonitoring(List<string> scheduleIds)
        {
            // Ids "4" and "8" become @param_0 and @param_1 bound to 4 and 8; a non-numeric id
            // throws before any SQL runs, and an empty list would produce "in ()" and fail.
            string[] paramArray = scheduleIds.Select((s, i) => "@param_" + i.ToString(CultureInfo.InvariantCulture)).ToArray();
            int[] intparamArray = scheduleIds.Select((s, i) => int.Parse(s)).ToArray();

            string inClause = string.Join(",", paramArray);
            using (var connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                // Action results and monitor results are deleted first, found through activity
                // rows of listed schedules that also have a data-monitor task; activities, tasks
                // and schedules follow, so each subquery still sees the rows it depends on.
                using (var command = new SqlCommand(string.Format(@"DELETE FROM [dbo].[selvetro_st_DataMonitorTaskActionResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        WHERE [ScheduleId] in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks WHERE [ScheduleId] in  ({0})));
                                        DELETE FROM [dbo].[selvetro_st_DataMonitorResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks WHERE [ScheduleId] in  ({0})));
                                        DELETE FROM [dbo].[selvetro_st_ScheduleActivity] WHERE [ScheduleId]  in ({0});
                                        DELETE FROM [dbo].[selvetro_st_DataMonitorTasks] WHERE [ScheduleId] in  ({0});
                                        DELETE FROM [dbo].[selvetro_st_Schedules] WHERE [Id] in ({0})", inClause), connection))
                {
                    for (int i = 0; i < paramArray.Length; i++)
                    {
                        command.Parameters.AddWithValue(paramArray[i], intparamArray[i]);
                    }
                    command.ExecuteNonQuery();
                    return;
                }
            }
        }

        /// <summary>
        /// Reports whether another data-monitor task of the same query type already uses this name
        /// for this alarm, ignoring the task of scheduleId so an edit does not clash with itself.
        /// </summary>
        public static bool IsDataMonitorScheduleExists(string alarmId, string Name, DataMonitorQueryType queryType, int scheduleId)
        {
            SqlCommand command =
                new SqlCommand(string.Format(@"SELECT COUNT(Name) FROM [dbo].[selvetro_st_DataMonitorTasks]
                                          WHERE [Name] = @name
                                          AND [AlarmId] = @alarmId
                                          AND [QueryType] = @queryType
                                          AND [ScheduleId] != @scheduleId"));
            command.Parameters.Add("@name", SqlDbType.VarChar);
            command.Parameters["@name"].Value = Name;

            command.Parameters.Add("@alarmId", SqlDbType.VarChar);
            command.Parameters["@alarmId"].Value = alarmId;

            command.Parameters.Add("@queryType", SqlDbType.Int);
            // The enum is compared by its number, which is how QueryType is stored.
            command.Parameters["@queryType"].Value = Convert.ToInt32(queryType);

            command.Parameters.Add("@scheduleId", SqlDbType.Int);
            command.Parameters["@scheduleId"].Value = Convert.ToInt32(scheduleId);

            DatabaseManager dbmanager = new DatabaseManager();
            // Any count above zero means a clash with another schedule's task.
            var result = Convert.ToInt32(dbmanager.ExecuteScalar(RenreTroConnectionString, command)) > 0;

            if (result)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Loads the data-monitor task of a schedule; if no row exists, the returned object keeps
        /// its defaults.
        /// </summary>
        internal static DataMonitorTaskData GetDataMonitorTask(int scheduleId)
        {

            DataMonitorTaskData dataMonitorTask = new DataMonitorTaskData();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(@"SELECT [Id],[Name],[ScheduleId],[AlarmId],[MessageWarningCount],[MessageWarningOperator],[MessageErrorCount],[MessageErrorOperator],[QueryType],[QuerySubType],[DateRangeColumnName], [SendDetailInNotification], [IsActionRequired], [ActionWhen], [ActionCommand], [ActionCommandArguments], [SendPayloadInNotification], [ArchiveBeforeTerminate],[CommaSeperatedContextProperties], [RestrictNumberOfRetries], [SerializedCompositeFilter], [Age] from dbo.selvetro_st_DataMonitorTasks WHERE ScheduleId = @ScheduleId", sqlConnection))
                {
                    command.Parameters.AddWithValue("@ScheduleId", scheduleId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The filter column is read as text first and deserialized once the
                            // query type is known.
                            string compositeFilterString = (string)reader["SerializedCompositeFilter"];

                            CompositeFilter compositeFilter = new CompositeFilter();
                            AdvancedFilters advancedFilters = new AdvancedFilters();
                            // The query type decides the filter kind, as on save; the filter not
                            // used keeps the new empty instance created just above, so neither
                            // property ends up null.
                            if ((DataMonitorQueryType)Enum.Parse(typeof(DataMonitorQueryType), Convert.ToString(reader["QueryType"])) == DataMonitorQueryType.EventLogQuery)
                            {
                                advancedFilters = XmlSerializerHelper.DeserializeUTF32<AdvancedFilters>(compositeFilterString);
                            }
                            else
                            {
                                compositeFilter = XmlSerializerHelper.DeserializeUTF32<CompositeFilter>(compositeFilterString);
                            }

                            dataMonitorTask.id = (int)reader["Id"];
                            dataMonitorTask.scheduleId = (int)reader["ScheduleId"];
                            dataMonitorTask.alarmId = ((Guid)reader["AlarmId"]).ToString("D");
                            dataMonitorTask.name = (string)reader["Name"];
                            dataMonitorTask.messageWarningCount = (int)reader["MessageWarningCount"];
                            dataMonitorTask.messageWarningOperator = (MinMessagesOperator)reader["MessageWarningOperator"];
                            dataMonitorTask.messageErrorCount = (int)reader["MessageErrorCount"];
                            dataMonitorTask.messageErrorOperator = (MinMessagesOperator)reader["MessageErrorOperator"];
                            // Here the same column is unboxed directly, while the check above
                            // parsed its text; both give the same enum value.
                            dataMonitorTask.queryType = (DataMonitorQueryType)reader["QueryType"];
                            dataMonitorTask.querySubType = (string)reader["QuerySubType"];
                            // NULL text columns become empty strings, and NULL flags and counts
                            // below get false or 0.
                            dataMonitorTask.dateRangeColumnName = reader["DateRangeColumnName"] == DBNull.Value ? string.Empty : (string)reader["DateRangeColumnName"];
                            dataMonitorTask.sendDetailInNotification = (bool)reader["SendDetailInNotification"];
                            dataMonitorTask.isActionRequired = (bool)reader["IsActionRequired"];
                            dataMonitorTask.actionWhen = (DataMonitorActionWhen)Enum.Parse(typeof(DataMonitorActionWhen), (string)reader["ActionWhen"]);
                            dataMonitorTask.actionCommand = reader["ActionCommand"] == DBNull.Value ? string.Empty : (string)reader["ActionCommand"];
                            dataMonitorTask.actionCommandArguments = reader["ActionCommandArguments"] == DBNull.Value ? string.Empty : (string)reader["ActionCommandArguments"];
                            // When Age is NULL the field keeps the default of the new object.
                            if (reader["Age"] != DBNull.Value)
                            {
                                dataMonitorTask.age = (int)reader["Age"];
                            }

                            if (reader["SendPayloadInNotification"] != DBNull.Value)
                            {
                                dataMonitorTask.sendPayloadInNotification = (bool)reader["SendPayloadInNotification"];
                            }
                            else
                            {
                                dataMonitorTask.sendPayloadInNotification = false;
                            }

                            if (reader["ArchiveBeforeTerminate"] != DBNull.Value)
                            {
                                dataMonitorTask.archiveBeforeTerminate = (bool)reader["ArchiveBeforeTerminate"];
                            }
                            else
                            {
                                dataMonitorTask.archiveBeforeTerminate = false;
                            }

                            if (reader["RestrictNumberOfRetries"] != DBNull.Value)
                            {
                                dataMonitorTask.restrictNumberOfRetries = (int)reader["RestrictNumberOfRetries"];
                            }
                            else
                            {
                                dataMonitorTask.restrictNumberOfRetries = 0;
                            }

                            if (reader["CommaSeperatedContextProperties"] != DBNull.Value)
                            {
                                dataMonitorTask.commaSeperatedContextProperties = (string)reader["CommaSeperatedContextProperties"];
                            }
                            else
                            {
                                dataMonitorTask.commaSeperatedContextProperties = string.Empty;
                            }

                            // Both filter properties are assigned, one holding the deserialized
                            // filter and the other an empty instance.
                            dataMonitorTask.compositeFilter = compositeFilter;
                            dataMonitorTask.advancedFilters = advancedFilters;
                        }
                    }
                }
            }
            return dataMonitorTask;
        }

        /// <summary>
        /// Lists the data-monitor schedules of one query type in an environment with their alarm
        /// names and formatted next-run times.
        /// </summary>
        internal static ScheduleBasicInfoList GetScheduleBasicInfoList(Guid environmentId,
            DataMonitorQueryType queryType)
        {
            ScheduleBasicInfoList scheduleBasicInfos = new ScheduleBasicInfoList();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The inner joins drop schedules without a data-monitor task of that type or whose
                // alarm row is missing.
                using (SqlCommand command = new SqlCommand(@"SELECT st.Id, st.Name AS ScheduleName, st.Summary, st.NextRunDate, st.NextRunTime, alarm.Name as AlarmName FROM dbo.selvetro_st_Schedules st
                                            INNER JOIN dbo.selvetro_st_DataMonitorTasks dmt
	                                            ON st.Id = dmt.ScheduleId 
                                            INNER JOIN dbo.selvetro_alert_Alarm alarm
	                                            ON dmt.AlarmId = alarm.Id
                                            WHERE st.EnvironmentId = @environmentId AND dmt.QueryType = @queryType", sqlConnection))
                {
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier, 500).Value = environmentId;
                    // The enum is sent as its number to match the stored QueryType.
                    command.Parameters.Add("@queryType", SqlDbType.Int).Value = queryType;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string nextRunDateTime = string.Empty;

                            int nextRunDate = (int)reader["NextRunDate"];
                            int nextRunTime = (int)reader["NextRunTime"];

                            // 0 marks a next run not computed yet, which is shown as an empty
                            // string.
                            if (nextRunDate > 0)
                            {
                                nextRunDateTime = Utility.Helper.ConvertToUTCDateTimeString(SchedulerHelper.
                                    ConstructDateTimeFromInt(nextRunDate, nextRunTime));
                            }
                            var scheduleBasicInfo = new ScheduleBasicInfo
                            {
                                scheduleId = (int)reader["Id"],
                                scheduleName = (string)reader["ScheduleName"],
                                alarmName = (string)reader["AlarmName"],
                                scheduleSummary = (string)reader["Summary"],
                                nextRunDateTime = nextRunDateTime
                            };
                            scheduleBasicInfos.Add(scheduleBasicInfo);
                        }
                    }
                }
            }
            return scheduleBasicInfos;
        }

        /// <summary>
        /// Returns one status per calendar day for data-monitor results of an environment over the
        /// twelve months ending with the given month, built the same way as
        /// GetProcessMonitorStatus.
        /// </summary>
        internal static DataMonitorStatuses GetDataMonitorStatus(string environmentId, string month, string year)
        {
            int days = DateTime.DaysInMonth(int.Parse(year), int.Parse(month));
            DateTime start = new DateTime(int.Parse(year) - 1, int.Parse(month), 1);
            DateTime end = new DateTime(int.Parse(year), int.Parse(month), days);
            // 1440 minutes is a whole day, so newEnd is midnight at the start of the day after the
            // month ends; for month 4 the range runs from 1 April of the year before to 1 May
            // 00:00, both ends included by BETWEEN.
            TimeSpan span = TimeSpan.FromMinutes(1440);
            DateTime newEnd = end.Add(span);
            DataMonitorStatuses dataMonitorJobStatuses = new DataMonitorStatuses();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // As in the process-monitor variant, style 103 turns FromDate into a date-only
                // dd/mm/yyyy key, MIN keeps the lowest status number per day, and the key is
                // converted back to a datetime.
                using (
                    SqlCommand command =
                        new SqlCommand(@"SELECT Convert(datetime,ActivityDate,103) AS ActivityDate, MIN(MonitorStatus) AS Result FROM 
                                        (SELECT  MonitorStatus, CONVERT(VARCHAR(10),[FromDate],103) AS ActivityDate, ToDate, FromDate
                                        FROM selvetro_st_DataMonitorResults PR, selvetro_st_ScheduleActivity SA, selvetro_st_Schedules S
                                        WHERE PR.ActivityId = SA.Id
                                        AND SA.ScheduleId = S.Id
                                        AND S.EnvironmentId = @environmentId                                            
                                        ) AS T
                                        WHERE FromDate BETWEEN @start AND @end
                                        GROUP BY ActivityDate", sqlConnection))
                {
                    command.Parameters.AddWithValue("start", start);
                    command.Parameters.AddWithValue("@end", newEnd);
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataMonitorJobStatus = new DataMonitorStatus
                            {
                                activityDate = Utility.Helper.ConvertToUTCDateTimeString(reader["ActivityDate"]),
                                monitorStatus = (DataMonitoringStatus)reader["Result"]
                            };
                            dataMonitorJobStatuses.Add(dataMonitorJobStatus);
                        }
                    }
                }
            }
            return dataMonitorJobStatuses;
        }

        /// <summary>
        /// Returns each data-monitor activity window of one day for an environment, with schedule,
        /// query type, alarm, action flag and lowest result status.
        /// </summary>
        internal static DataMonitorStatusesByDay GetDataMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            DateTime start = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            DateTime end = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
            // Adding 1440 minutes makes newEnd midnight of the next day, so BETWEEN also includes
            // a result that starts exactly at that midnight.
            TimeSpan span = TimeSpan.FromMinutes(1440);
            DateTime newEnd = end.Add(span);
            DataMonitorStatusesByDay dataMonitorJobStatusesByDay = new DataMonitorStatusesByDay();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(@"SELECT  S.Name, A.ScheduleId, ActivityId, FromDate, ToDate, Result, QueryType,AlarmName,IsTaskActionTaken
                                        FROM selvetro_st_Schedules S, selvetro_st_ScheduleActivity  A , 
                                        ( SELECT result.ActivityId, result.FromDate, result.ToDate , Min(result.MonitorStatus) as Result, result.QueryType, alarm.Name as AlarmName,result.IsTaskActionTaken as IsTaskActionTaken
                                          FROM selvetro_st_DataMonitorResults  result  inner join        
										        [dbo].[selvetro_st_DataMonitorTasks]  task on
												result.DataMonitorTaskId = task.Id inner join [dbo].[selvetro_alert_Alarm] alarm on
												task.AlarmId=alarm.Id						                     
                                          GROUP BY result.ActivityId, result.FromDate, result.ToDate, result.QueryType,alarm.Name,result.IsTaskActionTaken) AS B
                                          WHERE A.Id = B.ActivityId
                                           AND A.ScheduleId = S.Id
										   AND S.EnvironmentId = @environmentId
                                          AND FromDate BETWEEN @start AND @end", sqlConnection))
                {
                    // These names match @start and @end in the SQL above.
                    command.Parameters.AddWithValue("@start", start);
                    command.Parameters.AddWithValue("@end", newEnd);
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataMonitorJobStatusByDay = new DataMonitorStatusByDay
                            {
                                scheduleId = (int)reader["ScheduleId"],
                                scheduleName = (string)reader["Name"],
                                activityId = (int)reader["ActivityId"],
                                fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                ToTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                monitorStatus = (DataMonitoringStatus)reader["Result"],
                                queryType = (DataMonitorQueryType)reader["QueryType"],
                                alarmName = (string)reader["AlarmName"],
                                isTaskActionTaken = (bool)reader["IsTaskActionTaken"]
                            };
                            dataMonitorJobStatusesByDay.Add(dataMonitorJobStatusByDay);
                        }
                    }
                }
            }
            return dataMonitorJobStatusesByDay;
        }

        /// <summary>
        /// Builds the dashboard list for a date range by combining process-monitor rows from an
        /// inline query with data-monitor rows from a stored procedure; the filter's type list
        /// decides which of the two sources run, and the alarm, status and maxMatch settings shape
        /// both.
        /// </summary>
        internal static ConsoliatedDataMonitorStatusesByDateRange GetConsoliatedDataMonitorStatusesByDateRange(string environmentId, DataMonitoringDashboardFilter dataMonitoringDashboardFilter, DateTime fromDateTime, DateTime toDateTime)
        {
            ConsoliatedDataMonitorStatusesByDateRange consolidatedDataMonitorResults = new ConsoliatedDataMonitorStatusesByDateRange();
            // maxMatch is formatted into the SQL text as the TOP count; for maxMatch 50 the prefix
            // is "SELECT TOP 50".
            string filterString = string.Format("SELECT TOP {0}", dataMonitoringDashboardFilter.maxMatch);
            string alarmandMonitoringStatusFilter = string.Empty;

            // Alarm names go into a quoted IN list with each single quote doubled by
            // EscapeSqlLiteral; for names a'b and c the clause ends with in ('a''b','c').
            if(dataMonitoringDashboardFilter.alarms.Count > 0)
            {
                alarmandMonitoringStatusFilter = " AND MonitorResults.AlarmName in ('" + string.Join("','", dataMonitoringDashboardFilter.alarms.Select(alarm => EscapeSqlLiteral(alarm)).ToList()) + "')";
            }
            // Statuses are appended in the same quoted form, so both conditions apply together
            // when both lists are non-empty.
            if (dataMonitoringDashboardFilter.monitoringStatus.Count > 0)
            {
                alarmandMonitoringStatusFilter = alarmandMonitoringStatusFilter + " AND MonitorResults.MonitorStatus in ('" + string.Join("','", dataMonitoringDashboardFilter.monitoringStatus.Select(status => EscapeSqlLiteral(status)).ToList()) + "')";
            }

            // The process-monitor source runs when the type list contains "-1" or is empty.
            if (Array.IndexOf(dataMonitoringDashboardFilter.dataMonitoringTypes.ToArray(), "-1") >= 0 || dataMonitoringDashboardFilter.dataMonitoringTypes.Count <= 0)
            {
                // The inner query takes the TOP rows, newest ToDate first, of process-monitor
                // results grouped per activity, execution, window, alarm, operator and expected
                // count, keeping the lowest status and actual count; the outer query adds schedule
                // data and applies the environment and date range. QueryType is the constant -1
                // and IsTaskActionTaken the constant 0 so the rows fit the same record shape as
                // data-monitor rows.
                string processMonitorStatusQuery = " SELECT Schedules.Name,ScheduleActivity.ScheduleId,ActivityId,ExecutionId,FromDate,ToDate, MonitorStatus,-1 as QueryType, MessageOperator, ExpectedCount, ActualCount,AlarmName, 0 as IsTaskActionTaken FROM selvetro_st_Schedules Schedules,selvetro_st_ScheduleActivity ScheduleActivity,\r\n                (" + filterString + " ProcessMonitorResults.ActivityId,ProcessMonitorResults.ExecutionId, ProcessMonitorResults.FromDate,\r\n                ProcessMonitorResults.ToDate, Min(ProcessMonitorResults.MonitorStatus) as MonitorStatus,Alarm.Name as AlarmName,\r\n                ProcessMonitorResults.MessageOperator, ExpectedCount, Min(ActualCount) as ActualCount\r\n                FROM selvetro_st_ProcessMonitorResults ProcessMonitorResults INNER JOIN [dbo].[selvetro_st_ScheduleActivity] Activity ON ProcessMonitorResults.ActivityId = Activity.Id INNER JOIN [dbo].[selvetro_st_Schedules] Schedule ON Schedule.Id = Activity.ScheduleId\r\n                INNER JOIN[dbo].[selvetro_st_ProcessMonitorTasks] Task ON Task.ScheduleId=Schedule.Id\r\n                INNER JOIN [dbo].[selvetro_alert_Alarm] Alarm ON Task.AlarmId=Alarm.Id\r\n                GROUP BY ProcessMonitorResults.ActivityId,ProcessMonitorResults.ExecutionId, ProcessMonitorResults.FromDate,\r\n                ProcessMonitorResults.ToDate,Alarm.Name, ProcessMonitorResults.MessageOperator,ExpectedCount ORDER BY ProcessMonitorResults.ToDate desc) AS MonitorResults\r\n\t\t\t    WHERE ScheduleActivity.Id = MonitorResults.ActivityId AND ScheduleActivity.ScheduleId = Schedules.Id AND Schedules.EnvironmentId = @environmentId AND FromDate BETWEEN @fromDateTime AND @toDateTime";
                // ORDER BY Schedules.Name is appended only together with the alarm or status
                // filter; without a filter, no outer order is requested.
                if (!string.IsNullOrWhiteSpace(alarmandMonitoringStatusFilter))
                {
                    processMonitorStatusQuery = processMonitorStatusQuery + alarmandMonitoringStatusFilter + " ORDER BY Schedules.Name";
                }

                // The filter values are already in the SQL text, and the date range and
                // environment are bound as parameters by the helper.
                ConsoliatedDataMonitorStatusesByDateRange processMonitorResults = GetConsolidatedProcessMonitorResults(processMonitorStatusQuery, fromDateTime, toDateTime, environmentId);
                consolidatedDataMonitorResults.AddRange(processMonitorResults);
            }

            // The data-monitor source runs when any type other than "-1" is listed or the list is
            // empty, so an empty list runs both sources and a list of "-1" plus other types also
            // runs both.
            if (dataMonitoringDashboardFilter.dataMonitoringTypes.Exists(type => type != "-1") || dataMonitoringDashboardFilter.dataMonitoringTypes.Count <= 0)
            {
                using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
                {
                    connection.Open();
                    // One command object is reused for every query type; only the @queryType
                    // parameter changes between runs.
                    using (SqlCommand cmd = new SqlCommand("sp_selvetro_datamonitor_results", connection))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The environment id is passed as the string argument, so AddWithValue
                        // sends it as text rather than a uniqueidentifier.
                        cmd.Parameters.AddWithValue("@environmentId", environmentId);
                        cmd.Parameters.AddWithValue("@maxRecords", dataMonitoringDashboardFilter.maxMatch);
                        cmd.Parameters.AddWithValue("@fromDateTime", fromDateTime);
                        cmd.Parameters.AddWithValue("@toDateTime", toDateTime);
                        // The alarm names are sent as one parameter holding an already quoted
                        // list, for example 'a''b','c'; the optional parameters are added only
                        // when their list is non-empty.
                        if (dataMonitoringDashboardFilter.alarms.Count > 0)
                        {
                            string alarmNames = string.Format("'{0}'", string.Join("','", dataMonitoringDashboardFilter.alarms.Select(alarm => EscapeSqlLiteral(alarm)).ToList()));
                            cmd.Parameters.AddWithValue("@alarmNames", alarmNames);
                        }
                        if (dataMonitoringDashboardFilter.monitoringStatus.Count > 0)
                        {
                            string monitorStatus = string.Format("'{0}'", string.Join("','", dataMonitoringDashboardFilter.monitoringStatus.Select(status => EscapeSqlLiteral(status)).ToList()));
                            cmd.Parameters.AddWithValue("@monitorStatus", monitorStatus);
                        }

                        // A non-empty type list sends each listed value as given; an empty list
                        // falls through to sending every value of DataMonitorQueryType.
                        if (dataMonitoringDashboardFilter.dataMonitoringTypes.Count > 0)
                        {
                            dataMonitoringDashboardFilter.dataMonitoringTypes.ForEach(delegate (String queryType)
                            {
                                // The old @queryType is removed first because AddWithValue with an
                                // existing name would add a second parameter of the same name
                                // instead of replacing it.
                                if (cmd.Parameters.Contains("@queryType"))
                                {
                                    cmd.Parameters.RemoveAt("@queryType");
                                }
                                cmd.Parameters.AddWithValue("@queryType", queryType);
                                cmd.ExecuteNonQuery();
                                // The rows collected come from this reader call; results of every
                                // query type are appended to the one list.
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // ExecutionId must be a non-NULL uniqueidentifier and
                                        // ActualCount an int, or the casts throw and stop the
                                        // whole call; IsTaskActionTaken goes through
                                        // Convert.ToBoolean, so 0 or 1 values also work.
                                        var dataMonitorJobStatusByDateRange = new DataMonitorStatusByDateRange
                                        {
                                            scheduleId = (int)reader["ScheduleId"],
                                            scheduleName = (string)reader["Name"],
                                            scheduleActivityId = (int)reader["ActivityId"],
                                            executionId = ((Guid)reader["ExecutionId"]).ToString("D"),
                                            fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                            toTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                            actualCount = (int)reader["ActualCount"],
                                            monitorStatus = (DataMonitoringStatus)reader["MonitorStatus"],
                                            queryType = reader["QueryType"].ToString(),
                                            alarmName = (string)reader["AlarmName"],
                                            isTaskActionTaken = Convert.ToBoolean(reader["IsTaskActionTaken"])
                                        };
                                        consolidatedDataMonitorResults.Add(dataMonitorJobStatusByDateRange);
                                    }
                                }
                            });
                        }
                        else
                        {
                            ((DataMonitorQueryType[])Enum.GetValues(typeof(DataMonitorQueryType))).Select(c => (int)c).ToList().ForEach(delegate (int queryType)
                            {
                                if (cmd.Parameters.Contains("@queryType"))
                                {
                                    cmd.Parameters.RemoveAt("@queryType");
                                }
                                // The enum number is sent as text, the same form as the strings in
                                // the non-empty type list.
                                cmd.Parameters.AddWithValue("@queryType", queryType.ToString());
                                cmd.ExecuteNonQuery();
                                using (SqlDataReader reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        var dataMonitorJobStatusByDateRange = new DataMonitorStatusByDateRange
                                        {
                                            scheduleId = (int)reader["ScheduleId"],
                                            scheduleName = (string)reader["Name"],
                                            scheduleActivityId = (int)reader["ActivityId"],
                                            executionId = ((Guid)reader["ExecutionId"]).ToString("D"),
                                            fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                            toTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                            actualCount = (int)reader["ActualCount"],
                                            monitorStatus = (DataMonitoringStatus)reader["MonitorStatus"],
                                            queryType = reader["QueryType"].ToString(),
                                            alarmName = (string)reader["AlarmName"],
                                            isTaskActionTaken = Convert.ToBoolean(reader["IsTaskActionTaken"])
                                        };
                                        consolidatedDataMonitorResults.Add(dataMonitorJobStatusByDateRange);
                                    }
                                }
                            });
                        }
                    }
                }
            }
            // Process-monitor rows, when that source ran, come first, followed by data-monitor
            // rows in query-type order.
            return consolidatedDataMonitorResults;
        }

        internal static ConsoliatedDataMonitorStatusesByDateRange GetConsolidatedProcessMonitorResults(string query, DateTime fromDateTime, DateTime toDateTime, string environmentId)
        {
            ConsoliatedDataMonitorStatusesByDateRange records = new ConsoliatedDataMonitorStatusesByDateRange();

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(query, connection))
                {
                    cmd.Parameters.Add("@fromDateTime", SqlDbType.DateTime).Value = fromDateTime;
                    cmd.Parameters.Add("@toDateTime", SqlDbType.DateTime).Value = toDateTime;
                    // environmentId must be a GUID string here, while the stored-procedure path
                    // passes the same value as plain text.
                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // QueryType from the query is the integer -1, so ToString gives "-1";
                            // the constant 0 for IsTaskActionTaken converts to false.
                            var dataMonitorStatistics = new DataMonitorStatusByDateRange
                            {
                                scheduleId = (int)reader["ScheduleId"],
                                scheduleName = (string)reader["Name"],
                                scheduleActivityId = (int)reader["ActivityId"],
                                executionId = ((Guid)reader["ExecutionId"]).ToString("D"),
                                fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                toTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                actualCount = (int)reader["ActualCount"],
                                monitorStatus = (DataMonitoringStatus)reader["MonitorStatus"],
                                queryType = reader["QueryType"].ToString(),
                                alarmName = (string)reader["AlarmName"],
                                isTaskActionTaken = Convert.ToBoolean(reader["IsTaskActionTaken"])
                            };
                            records.Add(dataMonitorStatistics);
                        }
                    }
                }
            }
            return records;
        }

        /// <summary>
        /// Runs a caller-built data-monitor dashboard query with the same three parameters and maps
        /// each row, including the error and warning thresholds.
        /// </summary>
        internal static ConsoliatedDataMonitorStatusesByDateRange GetConsolidatedDataMonitorResults(string query, DateTime fromDateTime, DateTime toDateTime, string environmentId)
        {
            ConsoliatedDataMonitorStatusesByDateRange records = new ConsoliatedDataMonitorStatusesByDateRange();

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(query, connection))
                {
                    cmd.Parameters.Add("@fromDateTime", SqlDbType.DateTime).Value = fromDateTime;
                    cmd.Parameters.Add("@toDateTime", SqlDbType.DateTime).Value = toDateTime;
                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new Guid(environmentId);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The error operator is parsed from the column's text, so a numeric
                            // value such as "1" maps to the enum with that number.
                            var dataMonitorStatistics = new DataMonitorStatusByDateRange
                            {
                                scheduleId = (int)reader["ScheduleId"],
                                scheduleName = (string)reader["Name"],
                                scheduleActivityId = (int)reader["ActivityId"],
                                executionId = ((Guid)reader["ExecutionId"]).ToString("D"),
                                fromTime = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                toTime = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                messageErrorOperator =
                                        (MinMessagesOperator)
                                            Enum.Parse(typeof(MinMessagesOperator),
                                                Convert.ToString(reader["ExpectedMessageErrorOperator"])),
                                messageErrorCount = (int)reader["ExpectedMessageErrorCount"],
                                actualCount = (int)reader["ActualCount"],
                                monitorStatus = (DataMonitoringStatus)reader["MonitorStatus"],
                                queryType = reader["QueryType"].ToString(),
                                alarmName = (string)reader["AlarmName"],
                                isTaskActionTaken = Convert.ToBoolean(reader["IsTaskActionTaken"])
                            };

                            //Null checking
                            if(reader["ExpectedMessageWarningCount"] != null && reader["ExpectedMessageWarningOperator"] !=null)
                            {
                                // If parsing fails, TryParse leaves the operator at the enum's
                                // default value and the count at 0, instead of throwing as the
                                // error-threshold parsing above does.
                                MinMessagesOperator tempMessageWarningOperator;
                                int tempMessageWarningCount = 0;
                                Enum.TryParse(reader["ExpectedMessageWarningOperator"]?.ToString(), out tempMessageWarningOperator);
                                int.TryParse(reader["ExpectedMessageWarningCount"]?.ToString(), out tempMessageWarningCount);
                                dataMonitorStatistics.messageWarningOperator = tempMessageWarningOperator;
                                dataMonitorStatistics.messageWarningCount = tempMessageWarningCount;
                            }

                            records.Add(dataMonitorStatistics);
                        }
                    }
                }
            }
            return records;
        }

        /// <summary>
        /// Loads every data-monitor result of one activity together with the action results
        /// recorded for that activity, and attaches the action list to each result.
        /// </summary>
        internal static DataMonitorResults GetDataMonitorExecutionResult(string environmentId, int activityId)
        {
            // The action list is fetched once, on its own connection, before the results; every
            // result row below receives this same list instance.
            var dataMonitorTaskResultActions = GetDataMonitorTaskResultActions(activityId);
            var dataMonitoringResults = new DataMonitorResults();
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // The join to the task table supplies Age; results whose task row no longer exists
                // are not returned.
                using (
                    SqlCommand command =
                        new SqlCommand(@"SELECT dmr.[Id],[ActivityId],[DataMonitorTaskId],[FromDate],[ToDate],[ExpectedMessageWarningCount],[ExpectedMessageWarningOperator],[ExpectedMessageErrorCount],
                                                [ExpectedMessageErrorOperator],[ActualCount],dmr.[QueryType],dmr.[QuerySubType],dmr.[DateRangeColumnName],dmr.[SerializedCompositeFilter],
                                                [MonitorStatus],[MonitorResult],[Exception], [IsTaskActionTaken], dmr.[DateCreated], dmt.[Age]
                                                FROM selvetro_st_DataMonitorResults dmr INNER JOIN selvetro_st_DataMonitorTasks dmt ON dmr.DataMonitorTaskId = dmt.Id
												WHERE ActivityId = @activityID",
                            sqlConnection))
                {
                    command.Parameters.Add("@activityID", SqlDbType.Int).Value = activityId;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            CompositeFilter compositeFilter = new CompositeFilter();
                            AdvancedFilters advancedFilters = new AdvancedFilters();
                            // The stored query type decides which filter kind the snapshot column
                            // holds, as when it was written by InsertDataMonitorResultData; the
                            // other filter stays an empty instance.
                            if ((DataMonitorQueryType)Enum.Parse(typeof(DataMonitorQueryType), Convert.ToString(reader["QueryType"])) == DataMonitorQueryType.EventLogQuery)
                            {
                                advancedFilters = XmlSerializerHelper.DeserializeUTF32<AdvancedFilters>((string)reader["SerializedCompositeFilter"]);
                            }
                            else
                            {
                                compositeFilter = XmlSerializerHelper.DeserializeUTF32<CompositeFilter>((string)reader["SerializedCompositeFilter"]);
                            }

                            // NULL DateRangeColumnName and Exception become empty strings and a
                            // NULL Age becomes 0; the threshold operators and status are parsed
                            // from their numeric text.
                            var result = new DataMonitorResult
                            {
                                id = (int)reader["Id"],
                                scheduleActivityId = activityId,
                                environmentId = environmentId,
                                dataMonitorTaskId = (int)reader["DataMonitorTaskId"],
                                fromDate = Utility.Helper.ConvertToUTCDateTimeString(reader["FromDate"]),
                                toDate = Utility.Helper.ConvertToUTCDateTimeString(reader["ToDate"]),
                                messageWarningCount = (int)reader["ExpectedMessageWarningCount"],
                                messageWarningOperator =
                                    (MinMessagesOperator)
                                        Enum.Parse(typeof(MinMessagesOperator),
                                            Convert.ToString(reader["ExpectedMessageWarningOperator"])),
                                messageErrorCount = (int)reader["ExpectedMessageErrorCount"],
                                messageErrorOperator =
                                    (MinMessagesOperator)
                                        Enum.Parse(typeof(MinMessagesOperator),
                                            Convert.ToString(reader["ExpectedMessageErrorOperator"])),
                                actualCount = (int)reader["ActualCount"],
                                queryType =
                                    (DataMonitorQueryType)
                                        Enum.Parse(typeof(DataMonitorQueryType),
                                            Convert.ToString(reader["QueryType"])),
                                querySubType = (string)reader["QuerySubType"],
                                dateRangeColumnName = reader["DateRangeColumnName"] == DBNull.Value ? string.Empty : (string)reader["DateRangeColumnName"],
                                compositeFilter = compositeFilter,
                                advancedFilters = advancedFilters,
                                monitorStatus = (DataMonitoringStatus)
                                        Enum.Parse(typeof(DataMonitoringStatus), Convert.ToString(reader["MonitorStatus"])),
                                monitorResult = (string)reader["MonitorResult"],
                                exception = reader["Exception"] == DBNull.Value ? string.Empty : (string)reader["Exception"],
                                isTaskActionTaken = (bool)reader["IsTaskActionTaken"],
                                taskResultActions = dataMonitorTaskResultActions,
                                age = reader["Age"] == DBNull.Value ? 0 : (int)reader["Age"]
                            };
                            dataMonitoringResults.Add(result);
                        }
                    }
                }
            }
            return dataMonitoringResults;
        }

        /// <summary>
        /// Reads the action results recorded for one activity, returning at most 200 of them and
        /// only a flag telling whether each one carries an archive.
        /// </summary>
        internal static DataMonitorTaskResultActions GetDataMonitorTaskResultActions(int activityId)
        {
            var dataMonitoringTaskResultActions = new DataMonitorTaskResultActions();
                using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    // TOP(200) caps the row count; without ORDER BY, which 200 rows are returned
                    // is up to the server.
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"SELECT TOP(200) [Id],[ActivityId],[DataMonitorTaskId],[InstanceId],[InstanceName],[InstanceDetail],[ActionWhen],[ActionCommand],[ActionCommandArguments],[ActionOutcome],[Exception],[ArchiveFile],[DateCreated] 
                                            FROM [dbo].[selvetro_st_DataMonitorTaskActionResults] 
                                            WHERE ActivityId = @ActivityId",
                                sqlConnection))
                    {
                        command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = activityId;
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // ActionWhen and ActionOutcome are parsed from their stored text,
                                // and ActionCommand and its arguments are cast directly, so a NULL
                                // there throws InvalidCastException; isArchivePresent is true
                                // exactly when ArchiveFile is not NULL.
                                var taskResult = new DataMonitorTaskResultAction
                                {
                                    taskActionId = ((Guid)reader["Id"]).ToString(),
                                    activityId = activityId,
                                    dataMonitorTaskId = (int)reader["DataMonitorTaskId"],
                                    instanceId = (string)reader["InstanceId"],
                                    instanceName = (string)reader["InstanceName"],
                                    instanceDetail = (string)reader["InstanceDetail"],
                                    actionWhen =
                                        (DataMonitorActionWhen)
                                            Enum.Parse(typeof(DataMonitorActionWhen), (string)reader["ActionWhen"]),
                                    actionCommand = (string)reader["ActionCommand"],
                                    actionCommandArguments = (string)reader["ActionCommandArguments"],
                                    actionOutcome =
                                        (DataMonitorActionOutcome)
                                            Enum.Parse(typeof(DataMonitorActionOutcome),
                                                (string)reader["ActionOutcome"]),
                                    dateCreated = Utility.Helper.ConvertToUTCDateTimeString(reader["DateCreated"]),
                                    exception = reader["Exception"] == DBNull.Value ? string.Empty : (string)reader["Exception"],
                                    isArchivePresent = !(reader["ArchiveFile"] == DBNull.Value)
                                };
                                dataMonitoringTaskResultActions.Add(taskResult);
                            }
                        }
                    }
                }
            return dataMonitoringTaskResultActions;
        }

        /// <summary>
        /// Reads the task and alarm names for an activity through its action results; each matching
        /// row overwrites the two fields, so the last row wins, and with no action results the
        /// object keeps its defaults.
        /// </summary>
        internal static DataMonitorTaskData GetDataMonitorTaskBasicInfo(int activityId)
        {
            var dataMonTaskBaseInfo = new DataMonitorTaskData();
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command = new SqlCommand(@"SELECT DT.Name as TaskName, AA.Name as AlarmName
                                        FROM [dbo].[selvetro_st_DataMonitorTaskActionResults] DTAR
                                        INNER JOIN selvetro_st_DataMonitorTasks DT ON DTAR.DataMonitorTaskId = DT.Id
                                        INNER JOIN selvetro_alert_Alarm AA ON DT.AlarmId = AA.Id
                                        WHERE ActivityId = @ActivityId", sqlConnection)
                    )
                {
                    command.Parameters.Add("@ActivityId", SqlDbType.Int).Value = activityId;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            dataMonTaskBaseInfo.alarmId = (string)reader["AlarmName"];
                            dataMonTaskBaseInfo.name = (string)reader["TaskName"];
                        }
                    }
                }
            }
            return dataMonTaskBaseInfo;
        }

        /// <summary>
        /// Streams the archive blob of one action result to a file in 100-byte chunks, so the whole
        /// blob is never held in memory at once.
        /// </summary>
        internal static void SaveArchiveFileToDisk(string taskActionId, string filePath)
        {
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                string commandString =
                    string.Format("SELECT ArchiveFile FROM selvetro_st_DataMonitorTaskActionResults WHERE Id=@taskActionId");

                using (SqlCommand command = new SqlCommand(commandString, sqlConnection))
                {
                    // SqlGuid.Parse throws FormatException for text that is not a GUID.
                    command.Parameters.Add("@taskActionId", SqlDbType.UniqueIdentifier).Value = SqlGuid.Parse(taskActionId);
                    // One 100-byte buffer is reused for every chunk.
                    var buffer = new byte[100];

                    // SequentialAccess lets the blob be read piece by piece with GetBytes instead
                    // of being loaded whole when the row is read.
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SequentialAccess))
                    {
                        while (reader.Read())
                        {
                            // A file is opened only when a row is found, so an unknown id leaves
                            // no file behind; OpenOrCreate writes from the start of an existing
                            // file without truncating it first.
                            using (var fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                using (BinaryWriter writer = new BinaryWriter(fs))
                                {

                                    long startIndex = 0;
                                    // GetBytes copies up to 100 bytes starting at startIndex into
                                    // the buffer and returns how many it copied.
                                    long retval = reader.GetBytes(0, startIndex, buffer, 0, 100);

                                    // A full chunk means more data may follow; for a 250-byte blob
                                    // the reads return 100, 100 and then 50, so two full chunks
                                    // are written in this loop.
                                    while (retval == 100)
                                    {
                                        writer.Write(buffer);
                                        writer.Flush();
                                        startIndex += 100;
                                        retval = reader.GetBytes(0, startIndex, buffer, 0, 100);
                                    }
                                    // The last partial chunk is written with its exact length; in
                                    // the 250-byte example this writes 50 bytes, and for a blob
                                    // whose length is a multiple of 100 it writes 0 bytes.
                                    writer.Write(buffer, 0, (int)retval);
                                    writer.Flush();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes every archive of one activity's action results into a folder named after the
        /// activity, one .zip file per action result named by its id.
        /// </summary>
        internal static void SaveActivityInstancesFileToDisk(string activityId, string filePath)
        {
            // The target folder is created under filePath with the activity id as its name;
            // CreateDirectory also creates any missing parent folders.
            filePath = Path.Combine(filePath, activityId);

            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                string commandString =
                    string.Format("SELECT Id,ArchiveFile FROM selvetro_st_DataMonitorTaskActionResults WHERE ActivityId=@activityId");

                using (SqlCommand command = new SqlCommand(commandString, sqlConnection))
                {
                    // The activity id string goes to an Int parameter and is converted when the
                    // command runs, so non-numeric text fails at execution.
                    command.Parameters.Add("@activityId", SqlDbType.Int).Value = activityId;
                    var buffer = new byte[100];

                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SequentialAccess))
                    {
                        while (reader.Read())
                        {
                            // With SequentialAccess, columns must be read in select order, so Id
                            // (column 0) is read before the blob in column 1 is streamed.
                            var taskActionId = reader["Id"].ToString();

                            // Each action result gets its own file named "<id>.zip" inside the
                            // activity folder.
                            using (var fs = new FileStream(Path.Combine(filePath, taskActionId + ".zip"), FileMode.OpenOrCreate, FileAccess.Write))
                            {
                                using (BinaryWriter writer = new BinaryWriter(fs))
                                {
                                    long startIndex = 0;
                                    // The blob is column 1 here, while SaveArchiveFileToDisk reads
                                    // column 0 because its query selects only the blob.
                                    long retval = reader.GetBytes(1, startIndex, buffer, 0, 100);

                                    while (retval == 100)
                                    {
                                        writer.Write(buffer);
                                        writer.Flush();
                                        startIndex += 100;
                                        retval = reader.GetBytes(1, startIndex, buffer, 0, 100);
                                    }
                                    // The guard skips the final write when the blob ended exactly
                                    // on a 100-byte boundary, such as 200 bytes read as 100 and
                                    // 100 followed by a read of 0.
                                    if (retval > 0)
                                    {
                                        writer.Write(buffer, 0, (int)retval);
                                        writer.Flush();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts configured monitors of an environment by kind: process-monitor schedules plus
        /// five data-monitor query types, each found by loading the full basic-info list and taking
        /// its Count.
        /// </summary>
        internal static DataMonitoringStatistics GetDataMonitoringStatistics(Guid environmentId)
        {
            // The overload without a query type lists process-monitor schedules; the five calls
            // below use the data-monitor overload.
            int processCount = GetScheduleBasicInfoList(environmentId).Count;
            int messageBoxDataQueryCount = GetScheduleBasicInfoList(environmentId, DataMonitorQueryType.MessageBoxQuery).Count;
            int trackedMessageQueryCount = GetScheduleBasicInfoList(environmentId, DataMonitorQueryType.TrackingDataQuery).Count;
            int bamCount = GetScheduleBasicInfoList(environmentId, DataMonitorQueryType.BAMQuery).Count;
            int ediCount = GetScheduleBasicInfoList(environmentId, DataMonitorQueryType.EDIQuery).Count;
            int esbCount = GetScheduleBasicInfoList(environmentId, DataMonitorQueryType.ESBQuery).Count;
            // The total is the sum of these six counts only; data-monitor tasks of any other query
            // type are not included.
            int total = processCount + messageBoxDataQueryCount + trackedMessageQueryCount + bamCount + ediCount + esbCount;

            return new DataMonitoringStatistics
            {
                processCount = processCount,
                messageBoxDataCount = messageBoxDataQueryCount,
                trackingDataCount = trackedMessageQueryCount,
                bamCount = bamCount,
                ediCount = ediCount,
                esbCount = esbCount,
                total = total
            };
        }

        #region Private methods
        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal: a'b becomes
        /// a''b; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts one schedule row and returns its new identity, with the next run fixed at 0;
        /// called by both InsertData overloads inside their transaction scopes.
        /// </summary>
        private static int InsertScheduleData(ScheduleData schedule, string createdUser)
        {
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                using (
                    var command =
                        new SqlCommand(
                            @"INSERT INTO dbo.selvetro_st_Schedules (Name, FreqType, FreqInterval, FreqSubdayType,FreqSubdayInterval, FreqRelativeInterval, FreqRecurrenceFactor,ActiveStartDate, ActiveEndDate , ActiveStartTime , ActiveEndTime , ActiveIsAllDay, Summary, EnvironmentId, NextRunDate, NextRunTime, DateCreated, DateModified, CreatedByUserName) OUTPUT INSERTED.Id VALUES (@Name, @FreqType, @FreqInterval, @FreqSubdayType,@FreqSubdayInterval, @FreqRelativeInterval,@FreqRecurrenceFactor,@ActiveStartDate, @ActiveEndDate ,@ActiveStartTime , @ActiveEndTime, @ActiveIsAllDay, @Summary, @EnvironmentId, @NextRunDate, @NextRunTime, @DateCreated, @DateModified, @CreatedByUserName); ",
                            sqlConnection))
                {
                    command.Parameters.Add("@Name", SqlDbType.NVarChar).Value = schedule.name;
                    command.Parameters.Add("@FreqType", SqlDbType.Int).Value = schedule.frequencyType;
                    command.Parameters.Add("@FreqInterval", SqlDbType.Int).Value = schedule.frequencyInterval;
                    command.Parameters.Add("@FreqSubdayType", SqlDbType.Int).Value = schedule.frequencySubDayType;
                    command.Parameters.Add("@FreqSubdayInterval", SqlDbType.Int).Value =
                        schedule.frequencySubDayInterval;
                    command.Parameters.Add("@FreqRelativeInterval", SqlDbType.Int).Value =
                        schedule.frequencyRelativeInterval;
                    command.Parameters.Add("@FreqRecurrenceFactor", SqlDbType.Int).Value =
                        schedule.frequencyRecurrenceFactor;
                    command.Parameters.Add("@ActiveStartDate", SqlDbType.Int).Value = schedule.activeStartDate;
                    command.Parameters.Add("@ActiveEndDate", SqlDbType.Int).Value = schedule.activeEndDate;
                   
                    command.Parameters.Add("@ActiveStartTime", SqlDbType.Int).Value = schedule.activeStartTime;
                    command.Parameters.Add("@ActiveEndTime", SqlDbType.Int).Value = schedule.activeEndTime;
                    command.Parameters.Add("@ActiveIsAllDay", SqlDbType.Bit).Value = schedule.activeIsAllDay;
                    command.Parameters.Add("@Summary", SqlDbType.NVarChar).Value = schedule.summary;
                    command.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier).Value =
                        new Guid(schedule.environmentId);
                    // A new schedule starts with NextRunDate and NextRunTime 0, which the
                    // basic-info lists show as no next run until UpdateScheduleNextRunDate stores
                    // one.
                    command.Parameters.Add("@NextRunDate", SqlDbType.Int).Value = 0;
                    command.Parameters.Add("@NextRunTime", SqlDbType.Int).Value = 0;
                    command.Parameters.Add("@DateCreated", SqlDbType.DateTime).Value = DateTime.UtcNow;
                    command.Parameters.Add("@DateModified", SqlDbType.DateTime).Value = DateTime.UtcNow;
                    command.Parameters.Add("@CreatedByUserName", SqlDbType.NVarChar).Value = createdUser;
                    // Opening this late is enough: the connection only has to be open for
                    // ExecuteScalar, and opening it inside a scope enlists it in that transaction
                    // by default.
                    sqlConnection.Open();
                    // OUTPUT INSERTED.Id makes the new identity the scalar result; the cast
                    // assumes the Id column is int.
                    return (int)command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Rewrites every editable column of a schedule by id and resets NextRunDate and
        /// NextRunTime to 0, so each edit clears the stored next run; called by both UpdateData
        /// overloads.
        /// </summary>
        private static void UpdateScheduleData(ScheduleData scheduleData)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (
                    SqlCommand command =
                        new SqlCommand(
                            @"UPDATE [dbo].[selvetro_st_Schedules]
                                            SET [Name] = @Name,
                                            [FreqType] = @FreqType,
                                            [FreqInterval] = @FreqInterval,
                                            [FreqSubdayType] = @FreqSubdayType,
                                            [FreqSubdayInterval] = @FreqSubdayInterval,
                                            [FreqRelativeInterval] = @FreqRelativeInterval,
                                            [FreqRecurrenceFactor] = @FreqRecurrenceFactor,
                                            [ActiveStartDate] = @ActiveStartDate,
                                            [ActiveEndDate] = @ActiveEndDate,
                                            [ActiveStartTime] = @ActiveStartTime,
                                            [ActiveEndTime] = @ActiveEndTime,
                                            [ActiveIsAllDay] = @ActiveIsAllDay,
                                            [Summary] = @Summary,
                                            [EnvironmentId] = @EnvironmentId,
                                            [NextRunDate] = @NextRunDate,
                                            [NextRunTime]  = @NextRunTime,
                                            [DateModified] = @DateModified
                                            WHERE [Id] = @ScheduleId",
                            sqlConnection))
                {
                    command.Parameters.Add("@Name", SqlDbType.NVarChar, 256).Value = scheduleData.name;
                    command.Parameters.Add("@FreqType", SqlDbType.Int).Value = scheduleData.frequencyType;
                    command.Parameters.Add("@FreqInterval", SqlDbType.Int).Value = scheduleData.frequencyInterval;
                    command.Parameters.Add("@FreqSubdayType", SqlDbType.Int).Value =
                        scheduleData.frequencySubDayType;
                    command.Parameters.Add("@FreqSubdayInterval", SqlDbType.Int).Value =
                        scheduleData.frequencySubDayInterval;
                    command.Parameters.Add("@FreqRelativeInterval", SqlDbType.Int).Value =
                        scheduleData.frequencyRelativeInterval;
                    command.Parameters.Add("@FreqRecurrenceFactor", SqlDbType.Int).Value =
                        scheduleData.frequencyRecurrenceFactor;
                    command.Parameters.Add("@ActiveStartDate", SqlDbType.Int).Value = scheduleData.activeStartDate;
                    command.Parameters.Add("@ActiveEndDate", SqlDbType.Int).Value = scheduleData.activeEndDate;
                    command.Parameters.Add("@ActiveStartTime", SqlDbType.Int).Value = scheduleData.activeStartTime;
                    command.Parameters.Add("@ActiveEndTime", SqlDbType.Int).Value = scheduleData.activeEndTime;
                    command.Parameters.Add("@ActiveIsAllDay", SqlDbType.Int).Value = scheduleData.activeIsAllDay;
                    command.Parameters.Add("@Summary", SqlDbType.NVarChar, 500).Value = scheduleData.summary;
                    command.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier).Value =
                        new Guid(scheduleData.environmentId);
                    command.Parameters.Add("@DateModified", SqlDbType.DateTime).Value = DateTime.UtcNow;
                    command.Parameters.Add("@ScheduleId", SqlDbType.Int).Value = scheduleData.id;
                    // These two fixed zeros are the reset described above; the values on
                    // scheduleData are ignored.
                    command.Parameters.Add("@NextRunDate", SqlDbType.Int).Value = 0;
                    command.Parameters.Add("@NextRunTime", SqlDbType.Int).Value = 0;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Loads the ports of many process-monitor tasks in one query and groups them by task id.
        /// </summary>
        private static Dictionary<int, ProcessMonitorPorts> GetProcessMonitorPorts(IEnumerable<int> processMonitorTaskIds)
        {
            // The ids are ints, so joining them gives plain digits such as "3,5,5"; an empty
            // sequence would give "in (  )", which SQL Server rejects, and the caller only calls
            // with a non-empty list.
            string processMonitorTaskIdList = string.Join(",", processMonitorTaskIds);
            string query =
                string.Format("SELECT [Id],[ProcessMonitorTaskId],[PortName],[PortUrl],[PortType],[IsSendPortDynamic] from dbo.selvetro_st_ProcessMonitorPorts WHERE ProcessMonitorTaskId in ( {0} )", processMonitorTaskIdList);
            var monitorPortDictionary = new Dictionary<int, ProcessMonitorPorts>();

            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(query, sqlConnection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var monitorPort = new ProcessMonitorPort
                            {
                                id = (int)reader["Id"],
                                taskId = (int)reader["ProcessMonitorTaskId"],
                                portName = (string)reader["PortName"],
                                portUrl = (string)reader["PortUrl"],
                                portType = (ProcessMonitorPortType)reader["PortType"],
                                isSendPortDynamic = (bool)reader["IsSendPortDynamic"]
                            };
                            // The first port of a task creates its list and later ports are
                            // appended, so every dictionary entry holds at least one port.
                            if (monitorPortDictionary.ContainsKey(monitorPort.taskId))
                            {
                                monitorPortDictionary[monitorPort.taskId].Add(monitorPort);
                            }
                            else
                            {
                                ProcessMonitorPorts monitorPorts = new ProcessMonitorPorts { monitorPort };
                                monitorPortDictionary.Add(monitorPort.taskId, monitorPorts);
                            }
                        }
                    }
                }
            }
            return monitorPortDictionary;
        }

        /// <summary>
        /// Inserts one row per port for a task, each with its own command on one shared connection;
        /// when called inside a scope, the connection joins that transaction by default.
        /// </summary>
        private static void InsertProcessMonitorPorts(int processMonitorTaskId, IEnumerable<ProcessMonitorPort> ports)
        {
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                // An empty sequence inserts nothing, and a null sequence throws
                // NullReferenceException before any insert.
                foreach (ProcessMonitorPort port in ports)
                {
                    using (
                        SqlCommand command =
                            new SqlCommand(
                                @"INSERT INTO dbo.selvetro_st_ProcessMonitorPorts (ProcessMonitorTaskId,  PortName, PortUrl, PortType, IsSendPortDynamic)  VALUES (@ProcessMonitorTaskId, @PortName, @PortUrl, @PortType, @IsSendPortDynamic) ",
                                sqlConnection))
                    {
                        command.Parameters.Add("@ProcessMonitorTaskId", SqlDbType.Int).Value =
                            processMonitorTaskId;
                        command.Parameters.Add("@PortName", SqlDbType.NVarChar, 256).Value = port.portName;
                        command.Parameters.Add("@PortUrl", SqlDbType.NVarChar, 256).Value = port.portUrl;
                        command.Parameters.Add("@PortType", SqlDbType.Int).Value = port.portType;
                        command.Parameters.Add("@IsSendPortDynamic", SqlDbType.Bit).Value = port.isSendPortDynamic;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
        #endregion Private methods
    }
}
