/*
 * Reads and writes alert maintenance windows for an environment, keeps an audit trail of them in a
 * separate historical table, and decides whether alerting should be held back right now, either
 * because a window covers the current time or because today is a business holiday or an included
 * weekend day. Reads build an SqlCommand, hand it to DatabaseManager.ExecuteSQLQuery and map each
 * DataRow onto an entity, putting Helper's base UTC string in place of null date columns; writes
 * open their own SqlConnection. Expired windows are retired in a fixed order: they are copied into
 * the historical table first and only then deleted from the live table. The file also stores the
 * email format and reads the SQL Server count from the global properties table.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using DayOfWeek = System.DayOfWeek;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        #region Alert Maintenance

        /// <summary>
        /// Get list of Group Maintenance without ScheduleConfiguration
        /// </summary>
        internal static AlertMaintenancesBeforeMigration GetAlertMaintenances(BizTalkEnvironmentSetting setting, bool isActive)
        {
            // Returns rows in the older shape, which has no Name or schedule settings; the table
            // name is formatted into the text, while the environment id goes in as a typed
            // parameter.
            SqlCommand cmd = new SqlCommand(String.Format(
                    @"SELECT [Id], [DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime] FROM {0} WHERE EnvironmentId=@environmentId",
                    SqlTableNames.selvetro_alert_maintenance));

            // new SqlGuid(string) parses the environment id and throws FormatException before any
            // query runs if setting.id is not a GUID.
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);

            cmd.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
            cmd.Parameters["@currentDateTime"].Value = Helper.GetTimeStamp();

            DatabaseManager databaseMgmt = new DatabaseManager();
            AlertMaintenancesBeforeMigration groupMaintenanceList = new AlertMaintenancesBeforeMigration();

            // The DataTable that ExecuteSQLQuery hands back is the only source for the mapping
            // loop below.
            DataTable dt = databaseMgmt.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // An environment with no rows yields null rather than an empty list, so callers must
            // test for null before iterating.
            if (dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            foreach (DataRow dr in dt.Rows)
            {
                // Convert.ToString turns DBNull into an empty string, so null text columns arrive
                // as "", while null dates are replaced by the base UTC string from Helper rather
                // than left empty.
                var groupMaintenance = new AlertMaintenanceBeforeMigration
                {
                    maintenanceId = Convert.ToString(dr["Id"]),
                    comment = Convert.ToString(dr["Comment"]),
                    userName = Convert.ToString(dr["UserName"]),
                    domainName = Convert.ToString(dr["DomainName"]),
                    maintenanceStartTime = dr["StartDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["StartDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                    expiryDateTime = dr["ExpiryDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ExpiryDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                };
                // This query has no ORDER BY, so the list keeps whatever row order the server
                // returns.
                groupMaintenanceList.Add(groupMaintenance);
            }
            return groupMaintenanceList;
        }

        /// <summary>
        /// Get List of Group Maintenance
        /// </summary>
        internal static AlertMaintenances GetAlertMaintenances(BizTalkEnvironmentSetting setting)
        {
            // Same read as the older overload, but it also loads Name, the one-time flag, Summary
            // and the JSON schedule; the format arguments fill {0} with the table name and {2}
            // with "ASC", so rows are sorted by StartDateTime ascending.
            SqlCommand cmd = new SqlCommand(String.Format(
                    @"SELECT [Id],[Name], [DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration] FROM {0} WHERE EnvironmentId=@environmentId Order by StartDateTime {2} ",
                    SqlTableNames.selvetro_alert_maintenance, ">", "ASC"));

            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);

            cmd.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
            cmd.Parameters["@currentDateTime"].Value = Helper.GetTimeStamp();

            DatabaseManager databaseMgmt = new DatabaseManager();
            AlertMaintenances groupMaintenanceList = new AlertMaintenances();

            DataTable dt = databaseMgmt.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            // Because of the ascending sort, the earliest-starting window is added first.
            foreach (DataRow dr in dt.Rows)
            {
                // Convert.ToBoolean throws on a DBNull IsOneTimeSchedule, and Json.NET throws on
                // malformed ScheduleConfiguration text; either exception aborts the whole read,
                // not just the one row.
                var groupMaintenance = new AlertMaintenance
                {
                    maintenanceId = Convert.ToString(dr["Id"]),
                    name = Convert.ToString(dr["Name"]),
                    comment = Convert.ToString(dr["Comment"]),
                    userName = Convert.ToString(dr["UserName"]),
                    domainName = Convert.ToString(dr["DomainName"]),
                    maintenanceStartTime = dr["StartDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["StartDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                    expiryDateTime = dr["ExpiryDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ExpiryDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                    isOneTimeSchedule = Convert.ToBoolean(dr["IsOneTimeSchedule"]),
                    summary = Convert.ToString(dr["Summary"]),
                    scheduleConfiguration = JsonConvert.DeserializeObject<AlertMaintenanceScheduleConfiguration>(Convert.ToString(dr["ScheduleConfiguration"]))
                };
                groupMaintenanceList.Add(groupMaintenance);
            }
            return groupMaintenanceList;
        }


        /// <summary>
        /// Fetches one window by its Id; new SqlGuid(string) throws FormatException when
        /// maintenanceId is not a GUID, before the query is sent.
        /// </summary>
        internal static AlertMaintenance GetAlertMaintenance(string maintenanceId)
        {
            SqlCommand cmd = new SqlCommand(String.Format(
                    @"SELECT [Id],[Name], [DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration] FROM {0} WHERE [Id]=@maintenanceId",
                    SqlTableNames.selvetro_alert_maintenance));

            cmd.Parameters.Add("@maintenanceId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@maintenanceId"].Value = new SqlGuid(maintenanceId);

            DatabaseManager databaseMgmt = new DatabaseManager();
            AlertMaintenance groupMaintenance = new AlertMaintenance();

            DataTable dt = databaseMgmt.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // An unknown id returns null, not the empty AlertMaintenance created above.
            if (dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }

            // The loop replaces groupMaintenance on every row, so if several rows came back, only
            // the last one would be returned.
            foreach (DataRow dr in dt.Rows)
            {
                groupMaintenance = new AlertMaintenance
                {
                    maintenanceId = Convert.ToString(dr["Id"]),
                    name = Convert.ToString(dr["Name"]),
                    comment = Convert.ToString(dr["Comment"]),
                    userName = Convert.ToString(dr["UserName"]),
                    domainName = Convert.ToString(dr["DomainName"]),
                    isOneTimeSchedule = Convert.ToBoolean(dr["IsOneTimeSchedule"]),
                    summary = Convert.ToString(dr["Summary"]),
                    scheduleConfiguration = JsonConvert.DeserializeObject<AlertMaintenanceScheduleConfiguration>(Convert.ToString(dr["ScheduleConfiguration"]))
                };
                // Dates are assigned after the initializer but follow the same rule as the list
                // reads: the base UTC string when the column is null.
                groupMaintenance.maintenanceStartTime = dr["StartDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["StartDateTime"]) : Helper.GetBaseUTCDateTimeString();
                groupMaintenance.expiryDateTime = dr["ExpiryDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ExpiryDateTime"]) : Helper.GetBaseUTCDateTimeString();
            }
            return groupMaintenance;
        }

        /// <summary>
        /// Get list of Historical Group Maintenance
        /// </summary>
        internal static HistoricalAlertMaintenances GetHistoricalAlertMaintenances(BizTalkEnvironmentSetting setting)
        {
            // Reads the audit trail of past windows for one environment; there is no ORDER BY, so
            // callers get the server's row order.
            SqlCommand cmd = new SqlCommand(String.Format(
                    @"SELECT [Id],[Name], [DomainName],[UserName],[Comment],[ScheduleDescription],[ActionType],[StartDateTime],[ExpiryDateTime],[LastUpdatedTime] FROM {0} WHERE EnvironmentId=@environmentId",
                    SqlTableNames.selvetro_historical_Alert_Maintenance));

            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);

            DatabaseManager databaseMgmt = new DatabaseManager();
            HistoricalAlertMaintenances groupMaintenanceList = new HistoricalAlertMaintenances();

            DataTable dt = databaseMgmt.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            foreach (DataRow dr in dt.Rows)
            {

                // Each history entry carries the action type and schedule description written by
                // UpdateActionsInHistoricalMaintenance or by the automatic completion insert
                // further down.
                var groupMaintenance = new HistoricalAlertMaintenance();
                groupMaintenance.name = Convert.ToString(dr["Name"]);
                groupMaintenance.comment = Convert.ToString(dr["Comment"]);
                groupMaintenance.userName = Convert.ToString(dr["UserName"]);
                groupMaintenance.domainName = Convert.ToString(dr["DomainName"]);
                groupMaintenance.actionType = Convert.ToString(dr["ActionType"]);
                groupMaintenance.scheduleDescription = Convert.ToString(dr["ScheduleDescription"]);
                groupMaintenance.startDateTime = dr["StartDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["StartDateTime"]) : Helper.GetBaseUTCDateTimeString();
                groupMaintenance.expiryDateTime = dr["ExpiryDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ExpiryDateTime"]) : Helper.GetBaseUTCDateTimeString();
                // LastUpdatedTime holds the moment the history row was written, which is later
                // than or equal to the window's own times.
                groupMaintenance.lastUpdatedTime = dr["LastUpdatedTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["LastUpdatedTime"]) : Helper.GetBaseUTCDateTimeString();
                groupMaintenanceList.Add(groupMaintenance);
            }
            return groupMaintenanceList;
        }

        /// <summary>
        /// Appends one audit row describing an action on a window: the name, start and expiry come
        /// from alertMaintenance, while the acting domain and user, the free-text comment and the
        /// action type come from the other arguments.
        /// </summary>
        internal static string UpdateActionsInHistoricalMaintenance(string environmentId, AlertMaintenance alertMaintenance, string domainName,
                string userName, string comment, ActionType actionType)
        {
            bool result;

            var addCommand = String.Format(
                "INSERT INTO {0} ([Name],[EnvironmentId],[DomainName],[UserName],[Comment],[ActionType],[ScheduleDescription],[StartDateTime],[ExpiryDateTime],[LastUpdatedTime]) VALUES (@name,@environmentId,@domainName,@userName,@comment,@actionType,@scheduleDescription,@startDateTime,@expiryDateTime,@lastUpdatedTime)",
                SqlTableNames.selvetro_historical_Alert_Maintenance);

            // The connection is opened here and disposed by the using block, so this insert is not
            // part of any transaction with the caller's other writes.
            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(addCommand))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = connection;

                    command.Parameters.Add("@name", SqlDbType.VarChar);
                    command.Parameters["@name"].Value = alertMaintenance.name;

                    command.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    command.Parameters["@environmentId"].Value = environmentId;

                    command.Parameters.Add("@domainName", SqlDbType.VarChar);
                    command.Parameters["@domainName"].Value = domainName;

                    command.Parameters.Add("@userName", SqlDbType.VarChar);
                    command.Parameters["@userName"].Value = userName;

                    command.Parameters.Add("@comment", SqlDbType.VarChar);
                    command.Parameters["@comment"].Value = comment;

                    command.Parameters.Add("@actionType", SqlDbType.VarChar);
                    command.Parameters["@actionType"].Value = actionType;

                    command.Parameters.Add("scheduleDescription", SqlDbType.VarChar);
                    // The window's own comment is stored as ScheduleDescription, kept apart from
                    // the caller's comment, which goes into the Comment column.
                    command.Parameters["scheduleDescription"].Value = alertMaintenance.comment;

                    command.Parameters.Add("@expiryDateTime", SqlDbType.DateTime);
                    // Helper.ConvertToDateTime turns the entity's string times back into DateTime
                    // values for the DateTime parameters.
                    command.Parameters["@expiryDateTime"].Value = Helper.ConvertToDateTime(alertMaintenance.expiryDateTime);

                    command.Parameters.Add("@startDateTime", SqlDbType.DateTime);
                    command.Parameters["@startDateTime"].Value =
                        Helper.ConvertToDateTime(alertMaintenance.maintenanceStartTime);

                    command.Parameters.Add("@lastUpdatedTime", SqlDbType.DateTime);
                    // LastUpdatedTime takes DateTime.UtcNow directly, whereas the reads and
                    // automatic completion take the current time from Helper.GetTimeStamp.
                    command.Parameters["@lastUpdatedTime"].Value = DateTime.UtcNow;

                    // ExecuteNonQuery returns the number of rows affected, and a single-row INSERT
                    // gives 1 when it succeeds.
                    result = command.ExecuteNonQuery() > 0;
                }
            }
            // On success the method returns a freshly generated GUID string, not a value read back
            // from the inserted row; when nothing was inserted it returns an empty string.
            return result ==true ? Guid.NewGuid().ToString() : string.Empty;
        }

        /// <summary>
        /// Finds the window active at the current time: a row matches when StartDateTime &lt;= now
        /// &lt;= ExpiryDateTime, so both ends are inclusive and a window that expires exactly now
        /// still counts.
        /// </summary>
        public static AlertMaintenance CheckAlertMaintenanceIsOn(BizTalkEnvironmentSetting setting)
        {
            SqlCommand cmd = new SqlCommand(String.Format(
                    @"SELECT [Id],[Name],[DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration] FROM {0} WHERE EnvironmentId=@environmentId AND  StartDateTime <= @currentDateTime AND ExpiryDateTime >= @currentDateTime",
                    SqlTableNames.selvetro_alert_maintenance));

            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(setting.id);

            cmd.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
            cmd.Parameters["@currentDateTime"].Value = Helper.GetTimeStamp();

            DatabaseManager databaseMgmt = new DatabaseManager();

            DataTable dt = databaseMgmt.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // With no ORDER BY, the query does not fix which row comes first when several windows
            // overlap the current time, and only that one row is returned.
            DataRow dr = dt.Rows[0];

            // Columns map the same way as in the list reads, including the base UTC string for
            // null dates.
            return new AlertMaintenance
            {
                maintenanceId = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["Name"]),
                comment = Convert.ToString(dr["Comment"]),
                userName = Convert.ToString(dr["UserName"]),
                domainName = Convert.ToString(dr["DomainName"]),
                maintenanceStartTime = dr["StartDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["StartDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                expiryDateTime = dr["ExpiryDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(dr["ExpiryDateTime"]) : Helper.GetBaseUTCDateTimeString(),
                isOneTimeSchedule = Convert.ToBoolean(dr["IsOneTimeSchedule"]),
                summary = Convert.ToString(dr["Summary"]),
                scheduleConfiguration = JsonConvert.DeserializeObject<AlertMaintenanceScheduleConfiguration>(Convert.ToString(dr["ScheduleConfiguration"]))
            };
        }

        /// <summary>
        /// Decides whether today is a non-working day under the environment's business calendar;
        /// the result is false when no calendar is linked or nothing matches.
        /// </summary>
        internal static bool CheckIsBusinessHolidayOn(string environmentId)
        {
            bool isBusinessHoliday = false;
            int calendarId =0;
            // The calendar id gates the whole check: zero or a negative id skips the calendar
            // lookup and the method returns false.
            calendarId = GetCalendarId(environmentId);

            if (calendarId > 0)
            {
                var businessCalendar = GetBusinessHolidayCalendar(calendarId);
                // Helper.GetSystemDateTime supplies the date against which both the weekend test
                // and the month/day match are made.
                var currentDate = Helper.GetSystemDateTime();

                // Weekend days count as holidays only when the calendar opts in for that day; for
                // a missing calendar the null-conditional yields null, null == true is false, and
                // control falls through to the loop.
                if ((businessCalendar?.serializedBusinessHolidayCalendar.canIncludeSaturday == true && currentDate.DayOfWeek == DayOfWeek.Saturday)
                    || (businessCalendar?.serializedBusinessHolidayCalendar.canIncludeSunday == true && currentDate.DayOfWeek == DayOfWeek.Sunday))
                {
                    return true;
                }

                // The calendar's key/value list is walked until the first match, which ends the
                // search. A calendar that no longer exists has no list, so no holiday.
                foreach (var item in businessCalendar?.serializedBusinessHolidayCalendar.keyValuePairList ?? new KeyValuePairList())
                {
                    // Keys without a space give a single element, and missing keys none; both are
                    // skipped by the length check below.
                    var splittedDateItem = item.key?.Split(' ');
                    if (splittedDateItem?.Length > 1)
                    {
                        // The second word must be a whole number, or Convert.ToInt32 throws
                        // FormatException; any words after the second are ignored.
                        var date = Convert.ToInt32(splittedDateItem[1]);

                        // The first word is trimmed and compared, ignoring case, with the
                        // invariant culture's English name of the current month, and the number is
                        // compared with today's day of month, so a key made of the current month's
                        // name and today's day number matches, while the same month with any other
                        // number does not.
                        if ((CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(currentDate.Month).Trim().ToLower().Equals(splittedDateItem[0].Trim().ToLower()) && date == currentDate.Day) || (businessCalendar.serializedBusinessHolidayCalendar.canIncludeSaturday ? Convert.ToInt32(currentDate.DayOfWeek) == (int)DayOfWeek.Saturday : false)
                            || (businessCalendar.serializedBusinessHolidayCalendar.canIncludeSunday ? Convert.ToInt32(currentDate.DayOfWeek) == (int)DayOfWeek.Sunday : false))
                        {
                            isBusinessHoliday = true;
                            // The first matching key ends the search; later keys are never
                            // examined.
                            break;
                        }
                    }
                }
            }
            return isBusinessHoliday;
        }

        /// <summary>
        /// Inserts or updates one window and returns its Id as a string, or an empty string when no
        /// row was affected.
        /// </summary>
        internal static string SetAlertMaintenance(BizTalkEnvironmentSetting environment, AlertMaintenance alertMaintenance, string scheduleConfiguration, string domainName,
                string userName)
        {
            // Two tests pick one of four statements: an empty maintenanceId means INSERT and a
            // present one means UPDATE by Id, and an empty name leaves out the Name column, so an
            // update without a name keeps the stored Name; for example, an empty id with the name
            // "Patch" gives the INSERT that includes Name.
            var addCommand = string.Format(string.IsNullOrEmpty(alertMaintenance.maintenanceId) ?
                                 string.IsNullOrEmpty(alertMaintenance.name) ? "INSERT INTO {0} ([Id],[EnvironmentId],[DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration]) VALUES (@id,@environmentId,@domainName,@userName,@comment,@expiryDateTime,@startDateTime,@isOneTimeSchedule,@summary,@scheduleConfiguration)"
                                 : "INSERT INTO {0} ([Id],[Name],[EnvironmentId],[DomainName],[UserName],[Comment],[ExpiryDateTime],[StartDateTime],[IsOneTimeSchedule],[Summary],[ScheduleConfiguration]) VALUES (@id,@name,@environmentId,@domainName,@userName,@comment,@expiryDateTime,@startDateTime,@isOneTimeSchedule,@summary,@scheduleConfiguration)"
                                 : string.IsNullOrEmpty(alertMaintenance.name) ? "UPDATE {0} SET DomainName=@domainName,UserName=@userName,Comment=@comment,ExpiryDateTime=@expiryDateTime, StartDateTime=@startDateTime,IsOneTimeSchedule=@isOneTimeSchedule,Summary=@summary,ScheduleConfiguration=@scheduleConfiguration WHERE Id=@id"
                                 : "UPDATE {0} SET Name=@name,DomainName=@domainName,UserName=@userName,Comment=@comment,ExpiryDateTime=@expiryDateTime, StartDateTime=@startDateTime,IsOneTimeSchedule=@isOneTimeSchedule,Summary=@summary,ScheduleConfiguration=@scheduleConfiguration WHERE Id=@id",
                  SqlTableNames.selvetro_alert_maintenance);


            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand command = new SqlCommand(addCommand))
                {
                    command.CommandType = CommandType.Text;
                    command.Connection = connection;

                    command.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // An insert gets a newly generated GUID, while an update parses the caller's
                    // id, and SqlGuid.Parse throws when that id is not a GUID; the value stays on
                    // the parameter so it can be returned after execution.
                    command.Parameters["@id"].Value = string.IsNullOrEmpty(alertMaintenance.maintenanceId) ? SqlGuid.Parse(Guid.NewGuid().ToString()) : SqlGuid.Parse(alertMaintenance.maintenanceId);

                    command.Parameters.Add("@name", SqlDbType.VarChar);
                    // A null name becomes an empty string, and when the name is empty the chosen
                    // statement does not refer to @name at all.
                    command.Parameters["@name"].Value = alertMaintenance.name == null ? string.Empty : alertMaintenance.name;

                    command.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    command.Parameters["@environmentId"].Value = environment.id;

                    command.Parameters.Add("@domainName", SqlDbType.VarChar);
                    command.Parameters["@domainName"].Value = domainName;

                    command.Parameters.Add("@userName", SqlDbType.VarChar);
                    command.Parameters["@userName"].Value = userName;

                    command.Parameters.Add("@comment", SqlDbType.VarChar);
                    command.Parameters["@comment"].Value = alertMaintenance.comment;

                    command.Parameters.Add("@expiryDateTime", SqlDbType.DateTime);
                    command.Parameters["@expiryDateTime"].Value = alertMaintenance.expiryDateTime;

                    command.Parameters.Add("@startDateTime", SqlDbType.DateTime);
                    command.Parameters["@startDateTime"].Value =
                        Helper.ConvertToDateTime(alertMaintenance.maintenanceStartTime);

                    command.Parameters.Add("@isOneTimeSchedule", SqlDbType.Bit);
                    command.Parameters["@isOneTimeSchedule"].Value = alertMaintenance.isOneTimeSchedule;

                    command.Parameters.Add("@summary", SqlDbType.VarChar);
                    command.Parameters["@summary"].Value = alertMaintenance.summary;

                    command.Parameters.Add("scheduleConfiguration", SqlDbType.VarChar);
                    // scheduleConfiguration is JSON text already serialized by the caller and
                    // stored as given; the reads deserialize this column back into
                    // AlertMaintenanceScheduleConfiguration.
                    command.Parameters["scheduleConfiguration"].Value = scheduleConfiguration;

                    // After an insert the returned id is the GUID generated above; after an update
                    // it is the caller's id as parsed.
                    return command.ExecuteNonQuery() > 0 ? command.Parameters["@id"].Value.ToString() : string.Empty;
                }
            }
        }



        /// <summary>
        /// Delete Alert Maintenance
        /// </summary>
        internal static void RemoveAlertMaintenances(List<string> manitenanceIds)
        {
            // One parameter name is built per id, so the values are bound rather than spliced into
            // the SQL: three ids give "@id0,@id1,@id2" and "WHERE Id in (@id0,@id1,@id2)". The
            // list must not be empty, because no ids would leave an empty IN list, which is not
            // valid SQL.
            var parameterNames = manitenanceIds.Select((id, index) => "@id" + index).ToList();
            string ids = string.Join(",", parameterNames);
            string deleteCommand = String.Format("DELETE FROM {0} WHERE Id in ({1})", SqlTableNames.selvetro_alert_maintenance, ids);

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandText = deleteCommand;
                    for (int i = 0; i < manitenanceIds.Count; i++)
                    {
                        // AddWithValue infers the parameter type from each string, so the ids are
                        // sent as text and the server converts them when comparing with the Id
                        // column.
                        command.Parameters.AddWithValue(parameterNames[i], manitenanceIds[i]);
                    }
                    // The count of deleted rows is not checked, so ids that match no row are
                    // ignored without any error.
                    command.ExecuteNonQuery();
                }
            }
        }

        //--------------- Automatic Completion of Maintenance No User Input -----------------//
        internal static void DeleteCompletedRecordsFromAlertMaintenance(string environmentId)
        {
            // Removes every window of the environment that expires at or before now. It is called
            // after the history insert, which has to run first, or the expired rows would be gone
            // before they could be copied.
            var deleteCommand = String.Format("DELETE FROM {0} WHERE [EnvironmentId] = @environmentId AND [ExpiryDateTime]<=@currentDateTime",
                SqlTableNames.selvetro_alert_maintenance);
            var currentTime = Helper.GetTimeStamp();

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    // A null environmentId is bound as DBNull, and since a comparison with NULL is
                    // never true in SQL, nothing is deleted in that case.
                    command.Parameters["@environmentId"].Value = (object)environmentId ?? DBNull.Value;
                    command.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
                    command.Parameters["@currentDateTime"].Value = currentTime;
                    command.CommandText = deleteCommand;
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Retires expired windows by copying every row whose ExpiryDateTime is at or before now
        /// into the historical table and then deleting those rows from the live table.
        /// </summary>
        internal static void InsertCompletedRecordsInHistoricalMaintenanceTable(string environmentId)
        {
            // The copy writes "System" into both DomainName and UserName, moves Comment into
            // ScheduleDescription and stamps LastUpdatedTime with the current time; Name is not
            // among the copied columns.
            var insertCommand =
                 String.Format(
                         "INSERT INTO {0}(EnvironmentId,DomainName,UserName,ScheduleDescription,ActionType,StartDateTime,ExpiryDateTime,LastUpdatedTime) SELECT EnvironmentId,@userName,@userName,Comment,@actionType,StartDateTime,ExpiryDateTime,@currentDateTime FROM {1} WHERE EnvironmentId=@environmentId AND ExpiryDateTime<=@currentDateTime",
                         SqlTableNames.selvetro_historical_Alert_Maintenance, SqlTableNames.selvetro_alert_maintenance);

            var currentTime = Helper.GetTimeStamp();

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand command = connection.CreateCommand())
                {
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // Guid.Parse throws on a null or malformed environmentId before the insert
                    // runs, so nothing is copied or deleted.
                    command.Parameters["@environmentId"].Value = Guid.Parse(environmentId);

                    command.Parameters.Add("@actionType", SqlDbType.VarChar);
                    command.Parameters["@actionType"].Value = ActionType.Completed;

                    command.Parameters.Add("@userName", SqlDbType.VarChar);
                    command.Parameters["@userName"].Value = "System";

                    command.Parameters.Add("@currentDateTime", SqlDbType.DateTime);
                    command.Parameters["@currentDateTime"].Value = currentTime;

                    command.CommandText = insertCommand;
                    // The delete below runs only if this insert returns without throwing; when the
                    // insert fails, the exception leaves the expired rows in the live table.
                    command.ExecuteNonQuery();
                }
                connection.Close();
            }

            //Delete completed records from Alert Maintenance Table
            DeleteCompletedRecordsFromAlertMaintenance(environmentId);
        }

        //--------------- End Automatic Completion of Maintenance No User Input -----------------//



        #endregion

        internal static void UpdateEmailFormat(EmailFormat emailFormat)
        {
            // Builds a new object in which every color field passes through ConvertArgbToRgb and
            // every text field is copied unchanged, so the caller's object is not modified.
            var newEmailFormat = new EmailFormat
            {
                logoBackgroundColor = ConvertArgbToRgb(emailFormat.logoBackgroundColor),
                logoFontColor = ConvertArgbToRgb(emailFormat.logoFontColor),
                logoText = emailFormat.logoText,
                bodyBackgroundColor = ConvertArgbToRgb(emailFormat.bodyBackgroundColor),
                bodyFontColor = ConvertArgbToRgb(emailFormat.bodyFontColor),
                footerBackgroundColor = ConvertArgbToRgb(emailFormat.footerBackgroundColor),
                footerFontColor = ConvertArgbToRgb(emailFormat.footerFontColor),
                footerLine1 = emailFormat.footerLine1,
                footerLine2 = emailFormat.footerLine2,
                overallBodyBG = ConvertArgbToRgb(emailFormat.overallBodyBG),
                sectionHeaderFontColor = ConvertArgbToRgb(emailFormat.sectionHeaderFontColor),
                tableHeaderBG = ConvertArgbToRgb(emailFormat.tableHeaderBG),
                tableHeaderFontColor = ConvertArgbToRgb(emailFormat.tableHeaderFontColor),
                fromEmailAddress = emailFormat.fromEmailAddress,
                fromDisplayName = emailFormat.fromDisplayName,
                subjectPrefix = emailFormat.subjectPrefix
            };

            // The whole format is stored as a single XML document in one row of the global
            // properties table.
            string emailFormatString = XmlSerializerHelper.Serialize(newEmailFormat).OuterXml;

            // GetEmailFormat is read first to choose the statement: with no stored format a row is
            // inserted under the email-format key, otherwise that row's value is replaced. The key
            // is formatted into the SQL text, while the XML travels as a parameter.
            var command = string.Format(GetEmailFormat() == null ? "INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@emailFormat)"
                : "UPDATE {0} SET  SettingValue=@emailFormat WHERE [SettingKey] = '{1}'",
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.EMAIL_FORMAT);

            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();

                using (SqlCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = command;
                    cmd.Parameters.Add("@emailFormat", SqlDbType.VarChar);
                    cmd.Parameters["@emailFormat"].Value = emailFormatString;
                    cmd.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Gets the value of number of SQL Servers in a BizTalk group.
        /// </summary>
        public static int GetSQLServersCount()
        {
            // TOP(1) reads a single SettingValue for the SQL-server-count key; the value is stored
            // encrypted.
            string queryString = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.NO_OF_SQL_SERVERS);
            var manager = new DatabaseManager();
            var count = manager.ExecuteScalar(RenreTroConnectionString, queryString);
            // A missing setting gives 0 instead of an error.
            if (count == null)
            {
                return 0;
            }
            // The stored text is decrypted with RenreTroAES and then parsed as an integer, and
            // Convert.ToInt32 throws FormatException if the decrypted text is not a number.
            var aes = new RenreTroAES();
            var decryptedValue = aes.DecryptString(count.ToString());
            return Convert.ToInt32(decryptedValue);
        }
    }
}
