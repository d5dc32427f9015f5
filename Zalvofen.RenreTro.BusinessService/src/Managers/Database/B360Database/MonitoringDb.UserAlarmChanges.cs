/*
 * Stores and maintains user-defined alarms: it inserts, updates, deletes and resets rows in the
 * alarm table and in the tables that hang off an alarm id. Each public method runs its work inside
 * a scope from DatabaseManager.CreateTransactionScope and calls Complete only as its last step, so
 * a throw anywhere leaves the enlisted work to roll back. Create and update bind every column
 * through named parameters on their own SqlConnection, then write notification channels through
 * InsertAlarmNotificationChannel. Update, delete and the two private helpers also purge
 * process-monitoring and data-monitoring schedule data tied to the alarm. All statements use the
 * shared RenreTroConnectionString and table names from SqlTableNames.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.BizTalk.ExplorerOM;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Transactions;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class MonitoringDb
    {
        #region Alarm Database layer for CRUD operations

        /// <summary>
        /// Create alarm details in selvetro_alert_Alarm table
        /// </summary>
        /// <param name="alarm"></param>
        public static void CreateUserAlarm(BizTalkEnvironmentSetting environment, string domainName, string userName, UserAlarm alarm)
        {
            // The alarm insert and every channel insert run before scope.Complete(), so if any of
            // them throws, the scope is disposed without Complete and the work enlisted in its
            // transaction is rolled back together.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {


                // Parsed once and reused for the @id parameter and for every notification channel
                // row, so the channel rows carry exactly the id stored on the alarm. A null or
                // malformed alarmId throws here, before any connection is opened.
                Guid alarmId = Guid.Parse(alarm.alarmId);
                // Only the table name is formatted into the text; every value goes through a named
                // parameter. The column list and the VALUES list hold 31 entries each and must
                // stay paired by position, so a new column needs an entry in both lists at the
                // same place plus a matching parameter below.
                string createAlarmQuery = string.Format("INSERT INTO {0} ([Id], [EnvironmentId], [Name],[CreatedByUserName],[DomainName],[DaysOfWeek],[TimesOfDay],[CommaSeparatedEmails],[CommaSeparatedSMSNumbers],[IsTestMode],[IsAlertASAP],[AlertASAPWaitDurationInMinutes],[IsContinuousErrorRestricted],[ContinuousErrorMaxCount],[IsAlertOnCorrection],[IsAlertHPOMEnabled],[IsAlertRestEndpointEnabled],[IsAlertEventVwrEnabled],[EventId],[IsAlertDisabled],[Description],[IsThresholdRestricted],[ThresholdRestrictStartTime],[ThresholdRestrictEndTime],[ThresholdDaysOfWeek], [IsAlertProcessMonitoring],[IsAlertProcessMonitoringOnSuccess],[EmailTemplateId],[IsHighImportanceEmail],[AlertResetDurationInMinutes],[IsGlobalAlarm]) VALUES (@id, @environmentId, @name,@createdByUserName,@domainName,@daysOfWeek,@timesOfDay,@commaSeparatedEmails,@commaSeparatedSMSNumbers, @isTestMode,@isAlertASAP,@alertASAPWaitDurationInMinutes,@isContinuousErrorRestricted,@continuousErrorMaxCount,@isAlertOnCorrection,@isAlertHPOMEnabled,@isAlertRestEndpointEnabled,@isAlertEventVwrEnabled,@eventId,@isAlertDisabled,@description,@isThresholdRestricted,@thresholdRestrictStartTime,@thresholdRestrictEndTime,@thresholdDaysOfWeek, @isAlertProcessMonitoring, @isAlertProcessMonitoringOnSuccess,@emailTemplateId,@isHighImportanceEmail,@alertResetDurationInMinutes,@isGlobalAlarm)", SqlTableNames.selvetro_alert_Alarm);

                // Opened inside the scope, this connection enlists in the ambient transaction
                // unless the connection string turns enlistment off. It is disposed right after
                // the insert, while the transaction itself stays open until the scope ends.
                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (SqlCommand cmdCreateAlarm = new SqlCommand(createAlarmQuery))
                    {
                        cmdCreateAlarm.CommandType = CommandType.Text;
                        cmdCreateAlarm.Connection = sqlConnection;

                        cmdCreateAlarm.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        cmdCreateAlarm.Parameters["@id"].Value = alarmId;

                        cmdCreateAlarm.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        // environment.id is a string, and SqlGuid.Parse throws on a malformed
                        // value, so a bad environment id stops the create before the command
                        // executes.
                        cmdCreateAlarm.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);

                        cmdCreateAlarm.Parameters.Add("@name", SqlDbType.VarChar);
                        cmdCreateAlarm.Parameters["@name"].Value = alarm.name;

                        cmdCreateAlarm.Parameters.Add("@createdByUserName", SqlDbType.VarChar);
                        // CreatedByUserName and DomainName come from the caller's arguments, not
                        // from the alarm object.
                        cmdCreateAlarm.Parameters["@createdByUserName"].Value = userName;

                        cmdCreateAlarm.Parameters.Add("@domainName", SqlDbType.VarChar);
                        cmdCreateAlarm.Parameters["@domainName"].Value = domainName;

                        cmdCreateAlarm.Parameters.Add("@daysOfWeek", SqlDbType.VarChar);
                        // The day and time collections are each flattened into one VarChar column
                        // by DbMethodsHelper.ConvertToCSV. UpdateUserAlarm uses the same helper,
                        // so both paths write the same form for the same input.
                        cmdCreateAlarm.Parameters["@daysOfWeek"].Value = DbMethodsHelper.ConvertToCSV(alarm.daysOfWeek);

                        cmdCreateAlarm.Parameters.Add("@timesOfDay", SqlDbType.VarChar);
                        cmdCreateAlarm.Parameters["@timesOfDay"].Value = DbMethodsHelper.ConvertToCSV(alarm.timeOfDays);

                        cmdCreateAlarm.Parameters.Add("@commaSeparatedEmails", SqlDbType.VarChar);
                        // SqlClient does not send a parameter whose Value is a C# null rather than
                        // DBNull.Value, and the INSERT then fails for a missing parameter. Only
                        // the threshold columns below substitute DBNull explicitly.
                        cmdCreateAlarm.Parameters["@commaSeparatedEmails"].Value = alarm.commaSeparatedEmails;

                        cmdCreateAlarm.Parameters.Add("@commaSeparatedSMSNumbers", SqlDbType.VarChar);
                        cmdCreateAlarm.Parameters["@commaSeparatedSMSNumbers"].Value = alarm.commaSeparatedSMSNumbers;

                        cmdCreateAlarm.Parameters.Add("@isTestMode", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isTestMode"].Value = alarm.isTestMode;


                        cmdCreateAlarm.Parameters.Add("@isAlertASAP", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertASAP"].Value = alarm.isAlertASAP;

                        cmdCreateAlarm.Parameters.Add("@alertASAPWaitDurationInMinutes", SqlDbType.Int);
                        cmdCreateAlarm.Parameters["@alertASAPWaitDurationInMinutes"].Value = alarm.alertASAPWaitDurationInMinutes;

                        cmdCreateAlarm.Parameters.Add("@isContinuousErrorRestricted", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isContinuousErrorRestricted"].Value = alarm.isContinuousErrorRestricted;

                        cmdCreateAlarm.Parameters.Add("@continuousErrorMaxCount", SqlDbType.Int);
                        cmdCreateAlarm.Parameters["@continuousErrorMaxCount"].Value = alarm.continuousErrorMaxCount;

                        cmdCreateAlarm.Parameters.Add("@isAlertOnCorrection", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertOnCorrection"].Value = alarm.isAlertOnCorrection;

                        cmdCreateAlarm.Parameters.Add("@isAlertHPOMEnabled", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertHPOMEnabled"].Value = alarm.isAlertHPOMEnabled;

                        cmdCreateAlarm.Parameters.Add("@isAlertRestEndpointEnabled", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertRestEndpointEnabled"].Value = alarm.isAlertRestEndpointEnabled;

                        cmdCreateAlarm.Parameters.Add("@isAlertEventVwrEnabled", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertEventVwrEnabled"].Value = alarm.isAlertEventVwrEnabled;

                        cmdCreateAlarm.Parameters.Add("@eventId", SqlDbType.VarChar);
                        cmdCreateAlarm.Parameters["@eventId"].Value = alarm.eventId;

                        cmdCreateAlarm.Parameters.Add("@isAlertDisabled", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertDisabled"].Value = alarm.isAlertDisabled;

                        // Description defaults to an empty string, so a null or empty description
                        // is stored as '' rather than NULL. Only a non-empty value passes through
                        // WriteDBSafe before it is bound.
                        string description = string.Empty;
                        if (!string.IsNullOrEmpty(alarm.description))
                        {
                            description = WriteDBSafe(alarm.description);
                        }
                        // This is the only NVarChar parameter in the insert. The other text
                        // columns are bound as VarChar.
                        cmdCreateAlarm.Parameters.Add("@description", SqlDbType.NVarChar);
                        cmdCreateAlarm.Parameters["@description"].Value = description;

                        // When isThresholdRestricted is false, this flag and the three threshold
                        // columns after it all receive DBNull, so a false flag is stored as NULL
                        // rather than 0. Example: an alarm with isThresholdRestricted = false that
                        // still carries start and end times writes NULL to IsThresholdRestricted,
                        // ThresholdRestrictStartTime, ThresholdRestrictEndTime and
                        // ThresholdDaysOfWeek.
                        cmdCreateAlarm.Parameters.Add("@isThresholdRestricted", SqlDbType.Bit);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdCreateAlarm.Parameters["@isThresholdRestricted"].Value = alarm.isThresholdRestricted;
                        }
                        else
                        {
                            cmdCreateAlarm.Parameters["@isThresholdRestricted"].Value = DBNull.Value;
                        }

                        // The times are bound only while the restriction is on, so times set on an
                        // unrestricted alarm object are dropped and not stored.
                        cmdCreateAlarm.Parameters.Add("@thresholdRestrictStartTime", SqlDbType.DateTime);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdCreateAlarm.Parameters["@thresholdRestrictStartTime"].Value = alarm.thresholdRestrictStartTime;
                        }
                        else
                        {
                            cmdCreateAlarm.Parameters["@thresholdRestrictStartTime"].Value = DBNull.Value;
                        }

                        cmdCreateAlarm.Parameters.Add("@thresholdRestrictEndTime", SqlDbType.DateTime);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdCreateAlarm.Parameters["@thresholdRestrictEndTime"].Value = alarm.thresholdRestrictEndTime;
                        }
                        else
                        {
                            cmdCreateAlarm.Parameters["@thresholdRestrictEndTime"].Value = DBNull.Value;
                        }

                        // Threshold days go through the same CSV conversion as daysOfWeek, and
                        // they do so only when the alarm is restricted.
                        cmdCreateAlarm.Parameters.Add("@thresholdDaysOfWeek", SqlDbType.VarChar);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdCreateAlarm.Parameters["@thresholdDaysOfWeek"].Value = DbMethodsHelper.ConvertToCSV(alarm.thresholdDaysOfWeek);
                        }
                        else
                        {
                            cmdCreateAlarm.Parameters["@thresholdDaysOfWeek"].Value = DBNull.Value;
                        }

                        cmdCreateAlarm.Parameters.Add("@isAlertProcessMonitoring", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertProcessMonitoring"].Value = alarm.isAlertProcessMonitoring;

                        cmdCreateAlarm.Parameters.Add("@isAlertProcessMonitoringOnSuccess", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isAlertProcessMonitoringOnSuccess"].Value = alarm.isAlertProcessMonitoringOnSuccess;

                        cmdCreateAlarm.Parameters.Add("@emailTemplateId", SqlDbType.Int);
                        cmdCreateAlarm.Parameters["@emailTemplateId"].Value = alarm.emailTemplateId;

                        cmdCreateAlarm.Parameters.Add("@isHighImportanceEmail", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isHighImportanceEmail"].Value = alarm.isHighImportanceEmail;


                        cmdCreateAlarm.Parameters.Add("@alertResetDurationInMinutes", SqlDbType.Int);
                        cmdCreateAlarm.Parameters["@alertResetDurationInMinutes"].Value = alarm.alertResetDurationInMinutes;
                        cmdCreateAlarm.Parameters.Add("@isGlobalAlarm", SqlDbType.Bit);
                        cmdCreateAlarm.Parameters["@isGlobalAlarm"].Value = alarm.isGlobalAlarm;

                        // The row count is not read. A constraint violation or any other SQL error
                        // surfaces here as a SqlException, which skips the channel inserts and
                        // scope.Complete().
                        cmdCreateAlarm.ExecuteNonQuery();
                    }
                }

                // A null channel list is allowed and creates the alarm with no channels. Each
                // channel is inserted only after the alarm row exists, using the environment id
                // string and the Guid parsed above.
                if (alarm.notificationChannels != null)
                {
                    foreach (var notificationChannel in alarm.notificationChannels)
                    {
                        MonitoringDb.InsertAlarmNotificationChannel(environment.id, alarmId, notificationChannel);
                    }
                }

                // Complete is the final step, so the transaction commits only when the alarm row
                // and all of its channels were written.
                scope.Complete();
            }
        }

        /// <summary>
        /// update alarm details in selvetro_alert_Alarm table
        /// </summary>
        /// <param name="alarm"></param>
        public static void UpdateUserAlarm(BizTalkEnvironmentSetting environment, string domainName, string userName, UserAlarm alarm)
        {
            // The row update, the optional monitoring purge and the channel replacement all sit in
            // this one scope. A throw at any step leaves Complete uncalled, and the enlisted work
            // rolls back.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                string description = string.Empty;
                // The WHERE clause matches both Id and EnvironmentId, so an alarm id paired with a
                // different environment updates zero rows. Id and EnvironmentId themselves are
                // never changed by this statement.
                string updateAlarmQuery = string.Format("UPDATE {0} SET [Name] = @name, [CreatedByUserName] = @createdByUserName, [DomainName] = @domainName, [DaysOfWeek] = @daysOfWeek, [TimesOfDay] = @timesOfDay, [CommaSeparatedEmails] = @commaSeparatedEmails , [CommaSeparatedSMSNumbers] = @commaSeparatedSMSNumbers, [IsTestMode] = @isTestMode, [IsAlertASAP] = @isAlertASAP, [AlertASAPWaitDurationInMinutes]= @alertASAPWaitDurationInMinutes,[IsContinuousErrorRestricted]= @isContinuousErrorRestricted,[ContinuousErrorMaxCount]= @continuousErrorMaxCount,[IsAlertOnCorrection]= @isAlertOnCorrection,[IsAlertHPOMEnabled]= @isAlertHPOMEnabled,[IsAlertRestEndpointEnabled]= @isAlertRestEndpointEnabled,[IsAlertEventVwrEnabled]= @isAlertEventVwrEnabled,[EventId]= @eventId,[IsAlertDisabled] = @isAlertDisabled, [Description]= @description,[IsThresholdRestricted]= @isThresholdRestricted,[ThresholdRestrictStartTime]= @thresholdRestrictStartTime,[ThresholdRestrictEndTime]= @thresholdRestrictEndTime,[ThresholdDaysOfWeek] = @thresholdDaysOfWeek, [IsAlertProcessMonitoring] = @isAlertProcessMonitoring, [IsAlertProcessMonitoringOnSuccess] = @isAlertProcessMonitoringOnSuccess, [EmailTemplateId]=@emailTemplateId,[IsHighImportanceEmail]=@isHighImportanceEmail,[AlertResetDurationInMinutes]=@alertResetDurationInMinutes  WHERE [Id]=@id AND EnvironmentId=@environmentId", SqlTableNames.selvetro_alert_Alarm);
                using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConnection.Open();
                    using (SqlCommand cmdUpdateAlarm = new SqlCommand(updateAlarmQuery))
                    {
                        cmdUpdateAlarm.CommandType = CommandType.Text;
                        cmdUpdateAlarm.Connection = sqlConnection;

                        cmdUpdateAlarm.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        // Both ids are parsed from strings, and SqlGuid.Parse throws on a
                        // malformed value before the UPDATE runs.
                        cmdUpdateAlarm.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);

                        cmdUpdateAlarm.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        cmdUpdateAlarm.Parameters["@id"].Value = SqlGuid.Parse(alarm.alarmId);

                        cmdUpdateAlarm.Parameters.Add("@name", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@name"].Value = alarm.name;

                        cmdUpdateAlarm.Parameters.Add("@createdByUserName", SqlDbType.VarChar);
                        // Every update overwrites the stored CreatedByUserName and DomainName with
                        // the caller's values, and ResetUserAlarm does the same.
                        cmdUpdateAlarm.Parameters["@createdByUserName"].Value = userName;

                        cmdUpdateAlarm.Parameters.Add("@domainName", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@domainName"].Value = domainName;

                        cmdUpdateAlarm.Parameters.Add("@daysOfWeek", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@daysOfWeek"].Value = DbMethodsHelper.ConvertToCSV(alarm.daysOfWeek);

                        cmdUpdateAlarm.Parameters.Add("@timesOfDay", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@timesOfDay"].Value = DbMethodsHelper.ConvertToCSV(alarm.timeOfDays);

                        cmdUpdateAlarm.Parameters.Add("@commaSeparatedEmails", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@commaSeparatedEmails"].Value = alarm.commaSeparatedEmails;

                        cmdUpdateAlarm.Parameters.Add("@commaSeparatedSMSNumbers", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@commaSeparatedSMSNumbers"].Value = alarm.commaSeparatedSMSNumbers;

                        cmdUpdateAlarm.Parameters.Add("@isTestMode", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isTestMode"].Value = alarm.isTestMode;


                        cmdUpdateAlarm.Parameters.Add("@isAlertASAP", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertASAP"].Value = alarm.isAlertASAP;

                        cmdUpdateAlarm.Parameters.Add("@alertASAPWaitDurationInMinutes", SqlDbType.Int);
                        cmdUpdateAlarm.Parameters["@alertASAPWaitDurationInMinutes"].Value = alarm.alertASAPWaitDurationInMinutes;

                        cmdUpdateAlarm.Parameters.Add("@isContinuousErrorRestricted", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isContinuousErrorRestricted"].Value = alarm.isContinuousErrorRestricted;

                        cmdUpdateAlarm.Parameters.Add("@continuousErrorMaxCount", SqlDbType.Int);
                        cmdUpdateAlarm.Parameters["@continuousErrorMaxCount"].Value = alarm.continuousErrorMaxCount;

                        cmdUpdateAlarm.Parameters.Add("@isAlertOnCorrection", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertOnCorrection"].Value = alarm.isAlertOnCorrection;

                        cmdUpdateAlarm.Parameters.Add("@isAlertHPOMEnabled", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertHPOMEnabled"].Value = alarm.isAlertHPOMEnabled;

                        cmdUpdateAlarm.Parameters.Add("@isAlertRestEndpointEnabled", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertRestEndpointEnabled"].Value = alarm.isAlertRestEndpointEnabled;

                        cmdUpdateAlarm.Parameters.Add("@isAlertEventVwrEnabled", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertEventVwrEnabled"].Value = alarm.isAlertEventVwrEnabled;

                        cmdUpdateAlarm.Parameters.Add("@eventId", SqlDbType.VarChar);
                        cmdUpdateAlarm.Parameters["@eventId"].Value = alarm.eventId;

                        cmdUpdateAlarm.Parameters.Add("@isAlertDisabled", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertDisabled"].Value = alarm.isAlertDisabled;

                        // description was set to empty before the connection block. As in
                        // CreateUserAlarm, a null or empty description is stored as ''.
                        if (!string.IsNullOrEmpty(alarm.description))
                        {
                            description = WriteDBSafe(alarm.description);
                        }
                        cmdUpdateAlarm.Parameters.Add("@description", SqlDbType.NVarChar);
                        cmdUpdateAlarm.Parameters["@description"].Value = description;

                        // Same rule as on create: turning the restriction off clears all four
                        // threshold columns to NULL instead of keeping the earlier values.
                        // Example: an alarm saved as restricted from 09:00 to 17:00 and then
                        // updated with isThresholdRestricted = false ends with NULL in
                        // IsThresholdRestricted, both times and ThresholdDaysOfWeek.
                        cmdUpdateAlarm.Parameters.Add("@isThresholdRestricted", SqlDbType.Bit);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdUpdateAlarm.Parameters["@isThresholdRestricted"].Value = alarm.isThresholdRestricted;
                        }
                        else
                        {
                            cmdUpdateAlarm.Parameters["@isThresholdRestricted"].Value = DBNull.Value;
                        }

                        cmdUpdateAlarm.Parameters.Add("@thresholdRestrictStartTime", SqlDbType.DateTime);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdUpdateAlarm.Parameters["@thresholdRestrictStartTime"].Value = alarm.thresholdRestrictStartTime;
                        }
                        else
                        {
                            cmdUpdateAlarm.Parameters["@thresholdRestrictStartTime"].Value = DBNull.Value;
                        }

                        cmdUpdateAlarm.Parameters.Add("@thresholdRestrictEndTime", SqlDbType.DateTime);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdUpdateAlarm.Parameters["@thresholdRestrictEndTime"].Value = alarm.thresholdRestrictEndTime;
                        }
                        else
                        {
                            cmdUpdateAlarm.Parameters["@thresholdRestrictEndTime"].Value = DBNull.Value;
                        }

                        cmdUpdateAlarm.Parameters.Add("@thresholdDaysOfWeek", SqlDbType.VarChar);

                        if (alarm.isThresholdRestricted)
                        {
                            cmdUpdateAlarm.Parameters["@thresholdDaysOfWeek"].Value = DbMethodsHelper.ConvertToCSV(alarm.thresholdDaysOfWeek);
                        }
                        else
                        {
                            cmdUpdateAlarm.Parameters["@thresholdDaysOfWeek"].Value = DBNull.Value;
                        }

                        cmdUpdateAlarm.Parameters.Add("@isAlertProcessMonitoring", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertProcessMonitoring"].Value = alarm.isAlertProcessMonitoring;

                        cmdUpdateAlarm.Parameters.Add("@isAlertProcessMonitoringOnSuccess", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isAlertProcessMonitoringOnSuccess"].Value = alarm.isAlertProcessMonitoringOnSuccess;

                        cmdUpdateAlarm.Parameters.Add("@emailTemplateId", SqlDbType.Int);
                        cmdUpdateAlarm.Parameters["@emailTemplateId"].Value = alarm.emailTemplateId;

                        cmdUpdateAlarm.Parameters.Add("@isHighImportanceEmail", SqlDbType.Bit);
                        cmdUpdateAlarm.Parameters["@isHighImportanceEmail"].Value = alarm.isHighImportanceEmail;

                        cmdUpdateAlarm.Parameters.Add("@alertResetDurationInMinutes", SqlDbType.Int);
                        cmdUpdateAlarm.Parameters["@alertResetDurationInMinutes"].Value = alarm.alertResetDurationInMinutes;

                        // The affected-row count is not read, so the method continues even when
                        // the WHERE clause matched nothing.
                        cmdUpdateAlarm.ExecuteNonQuery();
                    }
                }

                // When process monitoring is switched off, both helpers remove the tasks,
                // schedules, activities and results tied to this alarm's id. Each helper opens its
                // own connection, and both run after the row update inside this scope. When
                // monitoring stays on, existing monitoring data is left untouched.
                if (!alarm.isAlertProcessMonitoring)
                {
                    DeleteProcessMonitoringData(alarm.alarmId);
                    DeleteDataMonitoringData(alarm.alarmId);
                }

                // The commands below are built without a connection and passed, together with the
                // connection string, to DatabaseManager.ExecuteNonQuery.
                DatabaseManager bal = new DatabaseManager();

                #region Removing all Notification channel for the alarm and inserting again based on user selection

                // The channel set is replaced as a whole: every existing channel row for the alarm
                // is deleted by AlarmId, then the submitted list is inserted. Example: an alarm
                // with channels A and B that is updated with only B ends with B alone, and a null
                // or empty list leaves it with no channels.
                SqlCommand sqlCMDRemoveAlarmNotificationChannel = new SqlCommand(string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel));
                sqlCMDRemoveAlarmNotificationChannel.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveAlarmNotificationChannel.Parameters["@alarmId"].Value = new SqlGuid(alarm.alarmId);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveAlarmNotificationChannel);

                if (alarm.notificationChannels != null && alarm.notificationChannels.Count > 0)
                {
                    foreach (var notificationChannel in alarm.notificationChannels)
                    {
                        // The Guid is rebuilt from the same alarmId string bound to @id above, so
                        // the new channel rows point at the alarm that was just updated.
                        MonitoringDb.InsertAlarmNotificationChannel(environment.id, new Guid(alarm.alarmId), notificationChannel);
                    }
                }

                #endregion

                // Reached only when the update, any monitoring purge, the channel delete and every
                // channel insert all returned without throwing.
                scope.Complete();
            }

        }

        /// <summary>
        /// delete alarm entries from selvetro_alert_Alarm
        /// </summary>
        /// <param name="alarmId"></param>
        public static void DeleteUserAlarm(BizTalkEnvironmentSetting environment, string alarmId)
        {
            // Only the alarm row itself is filtered by EnvironmentId. The four dependent deletes
            // below match on AlarmId alone.
            string deleteAlarmQuery = string.Format("DELETE FROM {0} WHERE [Id] = @id AND [EnvironmentId]=@environmentId", SqlTableNames.selvetro_alert_Alarm);

            string removeFromAlarmMonitorQuery = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_Monitor);

            string removeFromAlarmMonitorAutoCorrectionQuery = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_Monitor_AutoCorrection);

            string removeAlarmNotificationChannelQuery = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_notify_AlarmNotificationChannel);

            string removeAlarmScheduledMessageEmailQuery = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId", SqlTableNames.selvetro_alert_notify_ToBeNotified);

            // All five commands are built first and then executed in order inside this scope, so
            // any failure before Complete rolls back the enlisted deletes.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                SqlCommand sqlCMDDeleteAlarm = new SqlCommand(deleteAlarmQuery);
                sqlCMDDeleteAlarm.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                // new SqlGuid(string) throws on a malformed id while the commands are being built,
                // so a bad id stops the method before any delete runs.
                sqlCMDDeleteAlarm.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                sqlCMDDeleteAlarm.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                sqlCMDDeleteAlarm.Parameters["@id"].Value = new SqlGuid(alarmId);

                SqlCommand sqlCMDRemoveFromAlarmMonitor = new SqlCommand(removeFromAlarmMonitorQuery);
                sqlCMDRemoveFromAlarmMonitor.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveFromAlarmMonitor.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                SqlCommand sqlCMDRemoveFromAlarmMonitorAutoCorrection = new SqlCommand(removeFromAlarmMonitorAutoCorrectionQuery);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                SqlCommand sqlCMDRemoveAlarmNotificationChannel = new SqlCommand(removeAlarmNotificationChannelQuery);
                sqlCMDRemoveAlarmNotificationChannel.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveAlarmNotificationChannel.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                SqlCommand sqlCMDRemoveAlarmScheduledMessageEmail = new SqlCommand(removeAlarmScheduledMessageEmailQuery);
                sqlCMDRemoveAlarmScheduledMessageEmail.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveAlarmScheduledMessageEmail.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                DatabaseManager bal = new DatabaseManager();
                // Order: monitor rows, auto-correction rows, notification channels and pending
                // notifications go first, then the alarm row. Rows that carry the alarm id are
                // therefore gone before the row they refer to.
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveFromAlarmMonitor);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveFromAlarmMonitorAutoCorrection);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveAlarmNotificationChannel);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveAlarmScheduledMessageEmail);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDDeleteAlarm);
                // alarmId is already a string, so ToString returns it unchanged, and each helper
                // parses it into a Guid itself. Running them after the alarm row is deleted makes
                // no difference to them, because they find tasks by AlarmId and not through the
                // alarm table.
                DeleteProcessMonitoringData(alarmId.ToString());
                DeleteDataMonitoringData(alarmId.ToString());
                scope.Complete();
            }

        }

        /// <summary>
        /// Clears an alarm's run state while keeping its settings. LastRun,
        /// AlertASAPErrorDetectionCount and AlertASAPErrorDetectionTime become NULL, the user and
        /// domain are stamped as in an update, and the alarm's auto-correction rows for this
        /// environment are deleted. Both statements run in one transaction scope, with the update
        /// first.
        /// </summary>
        public static void ResetUserAlarm(BizTalkEnvironmentSetting environment, string domainName, string userName, string alarmId)
        {
            string updateAlarmLastRunQuery = string.Format(@"UPDATE {0} SET [LastRun] = NULL, [AlertASAPErrorDetectionCount] = NULL, [AlertASAPErrorDetectionTime] = NULL,[CreatedByUserName] = @createdByUserName, [DomainName] = @domainName WHERE [Id]=@id AND [EnvironmentId]=@environmentId", SqlTableNames.selvetro_alert_Alarm);
            // Unlike the delete in DeleteUserAlarm, this one also filters on EnvironmentId, so
            // auto-correction rows for the same alarm id under another environment are kept.
            string removeFromAlarmMonitorAutoCorrectionQuery = string.Format("DELETE FROM {0} WHERE [AlarmId] = @alarmId AND [EnvironmentId]=@environmentId", SqlTableNames.selvetro_alert_Monitor_AutoCorrection);

            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                SqlCommand sqlCMDUpdateAlarmLastRun = new SqlCommand(updateAlarmLastRunQuery);
                sqlCMDUpdateAlarmLastRun.Parameters.Add("@createdByUserName", SqlDbType.VarChar);
                sqlCMDUpdateAlarmLastRun.Parameters["@createdByUserName"].Value = userName;
                sqlCMDUpdateAlarmLastRun.Parameters.Add("@domainName", SqlDbType.VarChar);
                sqlCMDUpdateAlarmLastRun.Parameters["@domainName"].Value = domainName;

                sqlCMDUpdateAlarmLastRun.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                // SqlGuid.Parse throws on a malformed environment or alarm id while the commands
                // are being built, before either statement executes.
                sqlCMDUpdateAlarmLastRun.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);
                sqlCMDUpdateAlarmLastRun.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                sqlCMDUpdateAlarmLastRun.Parameters["@id"].Value = SqlGuid.Parse(alarmId);

                SqlCommand sqlCMDRemoveFromAlarmMonitorAutoCorrection = new SqlCommand(removeFromAlarmMonitorAutoCorrectionQuery);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
                sqlCMDRemoveFromAlarmMonitorAutoCorrection.Parameters["@alarmId"].Value = new SqlGuid(alarmId);

                DatabaseManager bal = new DatabaseManager();
                // If the update matches no row, for example because the environment id differs,
                // the delete still runs and nothing reports the zero-row update.
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDUpdateAlarmLastRun);
                bal.ExecuteNonQuery(RenreTroConnectionString, sqlCMDRemoveFromAlarmMonitorAutoCorrection);
                scope.Complete();
            }
        }

        #endregion

        /// <summary>
        /// Sends five DELETE statements as one batch over its own connection, in a single round
        /// trip. It is called from UpdateUserAlarm and DeleteUserAlarm inside their scopes. For an
        /// alarm with no process-monitoring tasks every statement matches nothing, and that is not
        /// an error.
        /// </summary>
        private static void DeleteProcessMonitoringData(string alarmId)
        {
            // Each statement finds its rows through selvetro_st_ProcessMonitorTasks, so the tasks
            // table must be deleted last. If it went first, the subqueries would match nothing and
            // results, activities, ports and schedules would be left behind.
            string deleteProcessMonitoringQuery = @"DELETE FROM [dbo].[selvetro_st_ProcessMonitorResults] WHERE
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
                                        AlarmId = @AlarmId;";

            // Results are also deleted before ScheduleActivity, because they are found through
            // activity ids. If those two statements were swapped, the result rows would no longer
            // be reachable and would stay behind.
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmdDeleteProcessMonitoring = new SqlCommand(deleteProcessMonitoringQuery, sqlConnection))
                {
                    // new Guid(string) throws FormatException on a malformed id before the batch
                    // is sent. The one @AlarmId value serves all five statements.
                    cmdDeleteProcessMonitoring.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
                    cmdDeleteProcessMonitoring.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same shape as DeleteProcessMonitoringData, but for data-monitoring tasks: one
        /// five-statement batch over its own connection. Both the action results and the results
        /// are located through activity ids, and no ports table is involved.
        /// </summary>
        private static void DeleteDataMonitoringData(string alarmId)
        {
            // This follows the same rule as the process monitoring delete: it removes action
            // results, then results, then activities, then schedules, and removes
            // selvetro_st_DataMonitorTasks last so the subqueries can still resolve schedule ids.
            string deleteDataMonitoringQuery = @"DELETE FROM [dbo].[selvetro_st_DataMonitorTaskActionResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks
                                        where AlarmId = @AlarmId));
                                        DELETE FROM [dbo].[selvetro_st_DataMonitorResults] WHERE
                                        [ActivityId] in (SELECT  Id from selvetro_st_ScheduleActivity
                                        where [ScheduleId] in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks
                                        where AlarmId = @AlarmId));
                                        DELETE FROM [dbo].[selvetro_st_ScheduleActivity] WHERE
                                        [ScheduleId]  in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks
                                        where AlarmId = @AlarmId);
                                        DELETE FROM [dbo].[selvetro_st_Schedules] WHERE
                                        [Id] in (SELECT  ScheduleId from selvetro_st_DataMonitorTasks
                                        where AlarmId = @AlarmId);
                                        DELETE FROM [dbo].[selvetro_st_DataMonitorTasks] WHERE
                                        AlarmId = @AlarmId;";

            // The connection is opened inside the caller's scope, so this batch becomes part of
            // that transaction unless enlistment is turned off in the connection string.
            using (SqlConnection sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand cmdDeleteDataMonitoring = new SqlCommand(deleteDataMonitoringQuery, sqlConnection))
                {
                    // A malformed alarmId throws here before anything executes. A well-formed id
                    // with no data-monitoring tasks deletes nothing.
                    cmdDeleteDataMonitoring.Parameters.Add("@AlarmId", SqlDbType.UniqueIdentifier).Value = new Guid(alarmId);
                    cmdDeleteDataMonitoring.ExecuteNonQuery();
                }
            }
        }
    }
}
