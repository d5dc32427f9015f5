/*
 * Inspects the SQL Server Agent jobs that back up the BizTalk management database and the log
 * shipping jobs on a standby server, and turns their state into health and configuration objects.
 * The two health methods start their flags at UNKNOWN and set YES or NO only when a job list or
 * history comes back, adding a warning in most other cases; the SQL Agent state is read last
 * either way. GetBackupJobConfig reads the backup job's step commands and parses each stored
 * procedure call into an entity through small string helpers that strip the exec prefix, block
 * comments and quotes, handling both positional and named arguments. The ConvertToCommand
 * overloads build the reverse text, in named form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class BackupJobHelper
    {
        /// <summary>
        /// Matched against agent job names case-insensitively, and passed unchanged to the history,
        /// step and schedule lookups on the management database's instance.
        /// </summary>
        private const string const_backup_biztalk_server_job = "Backup BizTalk Server (BizTalkMgmtDb)";
        /// <summary>
        /// The {0} and {1} slots take the management database's SQL instance and database name, so
        /// with instance SQL01 and database BizTalkMgmtDb the standby job to look for is BTS Log
        /// Shipping - Get Backup History (DBServer: "SQL01", DBName: "BizTalkMgmtDb").
        /// </summary>
        private const string const_log_shipping_backup_history_job = "BTS Log Shipping - Get Backup History (DBServer: \"{0}\", DBName: \"{1}\")";
        private const string const_log_shipping_restore_databases_job = "BTS Log Shipping - Restore Databases (DBServer: \"{0}\", DBName: \"{1}\")";
        private const string const_log_shipping_restore_to_mark_job = "BTS Log Shipping - Restore To Mark (DBServer: \"{0}\", DBName: \"{1}\")";

        /// <summary>
        /// Step names of the backup job; GetSQLJobStepCommand and IsJobStepExists compare them
        /// case-insensitively.
        /// </summary>
        private const string const_step_backup_compression = "Set Compression Option";
        private const string const_step_backup_full = "BackupFull";
        private const string const_step_mark_and_backuplog = "MarkAndBackupLog";
        private const string const_step_clear_backup_history = "Clear Backup History";

        /// <summary>
        /// Procedure names in bracketed form; the parsers strip them with an exact, case-sensitive
        /// Replace, together with the lowercase prefix exec followed by a space, and the
        /// ConvertToCommand overloads write them back the same way.
        /// </summary>
        private const string const_sp_SetBackupCompression = "[dbo].[sp_SetBackupCompression]";
        private const string const_sp_BackupAllFull_Schedule = "[dbo].[sp_BackupAllFull_Schedule]";
        private const string const_sp_MarkAll = "[dbo].[sp_MarkAll]";
        private const string const_sp_DeleteBackupHistory = "[dbo].[sp_DeleteBackupHistory]";

        /// <summary>
        /// Builds the health view of the live backup job on the management database's instance; a
        /// check that cannot be completed leaves its flag UNKNOWN and, in most cases, adds to the
        /// warnings returned through the out parameter.
        /// </summary>
        internal static BackupLiveHealthDetail GetLiveBackupHealthDetail(BizTalkEnvironmentSetting environment, out BaseWarnings warnings)
        {
            warnings = new BaseWarnings();
            var backupHealth = new BackupLiveHealthDetail
            {
                isBackupJobEnabled = ChoiceYesNoUnknown.UNKNOWN,
                isSQLAgentStarted = ChoiceYesNoUnknown.UNKNOWN,
                isJobHistoryHealthy = ChoiceYesNoUnknown.UNKNOWN
            };

            var mgmtDb = new BizTalkMgmtDb(environment);
            // Full and log backup history come straight from the management database, before and
            // independent of the job checks below.
            backupHealth.lastFullBackupRecords = mgmtDb.GetLastFullBackupHistoryRecords();
            backupHealth.lastLogBackupRecords = mgmtDb.GetLastLogBackupHistoryRecords();

            var jobs = Managers.Database.Environment.GetSqlJobs(environment.mgmtDbSqlInstanceName);
            if (jobs != null)
            {
                // If the list has no job with this name, isBackupJobEnabled stays UNKNOWN and no
                // warning is added.
                var backupBizTalkServerJobs = jobs.Where(c => c.name.ToUpper() == const_backup_biztalk_server_job.ToUpper()).ToList();
                if (backupBizTalkServerJobs.Any())
                {
                    // One enabled match is enough for YES; NO only when every matching job is
                    // disabled.
                    var isJobEnabled = backupBizTalkServerJobs.Where(c => c.enabled).Any();
                    backupHealth.isBackupJobEnabled = (isJobEnabled ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO);
                }
            }
            else
            {
                // Only a null job list produces this warning; an empty list skips both branches
                // and leaves the flag UNKNOWN.
                warnings.Add(ErrorsWarningsHelper.CreateWarning("There are no SQL Jobs in the environment."));
            }
            
            //Job History, check for all 5 successful
            var backupJobHistoryRecords = Managers.Database.Environment.GetSQLJobHistoryRecords(environment.mgmtDbSqlInstanceName, const_backup_biztalk_server_job, 5);
            // The history call is asked for 5 records; a null result keeps isJobHistoryHealthy
            // UNKNOWN.
            if (backupJobHistoryRecords != null)
            {
                backupHealth.lastFiveHistoryRecords = backupJobHistoryRecords;
    
                // All() is true for an empty list, so zero records give YES; with five records
                // where one has a status other than Succeeded, the result is NO.
                var isBackupJobHistoryHealthy = backupJobHistoryRecords.All(s => s.status == SQLJobStatus.Succeeded);
                backupHealth.isJobHistoryHealthy = (isBackupJobHistoryHealthy ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO);
            }
            else
            {
                warnings.Add(ErrorsWarningsHelper.CreateWarning("There are no history records found for the job." + const_backup_biztalk_server_job));
            }
            
            // The agent check runs whatever happened above, and its result replaces the initial
            // UNKNOWN.
            backupHealth.isSQLAgentStarted = Managers.Database.Environment.IsSQLAgentServiceRunning(environment.mgmtDbSqlInstanceName); 
            
            return backupHealth;
        }

        /// <summary>
        /// Same pattern as the live check, but against the standby instance: restore history from
        /// master, the two log shipping jobs, their history and the agent state.
        /// </summary>
        internal static BackupStandbyHealthDetail GetStandByBackupHealthDetail(BizTalkEnvironmentSetting environment, string standbySqlInstanceName, out BaseWarnings warnings)
        {
            warnings = new BaseWarnings();

            // Job names are built from the management database's instance and name, yet searched
            // for on standbySqlInstanceName.
            var log_shipping_backup_history = string.Format(const_log_shipping_backup_history_job, environment.mgmtDbSqlInstanceName, environment.mgmtDbName);
            var log_shipping_restore_databases = string.Format(const_log_shipping_restore_databases_job, environment.mgmtDbSqlInstanceName, environment.mgmtDbName);

            var backupHealth = new BackupStandbyHealthDetail();
            backupHealth.isRestoreJobsEnabled = ChoiceYesNoUnknown.UNKNOWN;
            backupHealth.isSQLAgentStarted = ChoiceYesNoUnknown.UNKNOWN;
            backupHealth.isJobHistoryHealthy = ChoiceYesNoUnknown.UNKNOWN;

            const string logShippingHistory = "bts_LogShippingHistory";

            // Restore history is read only when the bts_LogShippingHistory table exists in master
            // on the standby instance; otherwise both restore lists stay unset and a warning is
            // added.
            if (Managers.Database.Environment.IsTableExists(standbySqlInstanceName, "master", logShippingHistory))
            {
                var masterDb = new MasterDb();
                backupHealth.lastFullRestoreRecords = masterDb.GetLastFullRestoreHistoryRecords(standbySqlInstanceName);
                backupHealth.lastLogRestoreRecords = masterDb.GetLastLogRestoreHistoryRecords(standbySqlInstanceName);
            }
            else
            {
                warnings.Add(ErrorsWarningsHelper.CreateWarning("Make sure the standby DR server is configured correctly, we cannot find 'Log Shipping History' table in the Master database."));
            }

            var jobs = Managers.Database.Environment.GetSqlJobs(standbySqlInstanceName);
            if (jobs != null)
            {
                // Both jobs must exist; if either is missing, only a warning is added and the
                // enabled and history flags stay UNKNOWN.
                if (IsJobExists(jobs, log_shipping_backup_history) && IsJobExists(jobs, log_shipping_restore_databases))
                {
                    var allLogShippingJobs = jobs.Where(c =>
                        c.name.ToUpper() == log_shipping_backup_history.ToUpper()
                        || c.name.ToUpper() == log_shipping_restore_databases.ToUpper()
                    ).ToList();
    
                    if (allLogShippingJobs.Any())
                    {
                        // Stricter than the live check: YES needs every matching job enabled, so
                        // one disabled restore job gives NO.
                        var allJobsEnabled = allLogShippingJobs.All(s => s.enabled);
                        backupHealth.isRestoreJobsEnabled = (allJobsEnabled ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO);
                    }
    
                    //Job History, check for all 2 jobs successful
                    var logShipBackupJobHistoryRecords = Managers.Database.Environment.GetSQLJobHistoryRecords(standbySqlInstanceName, log_shipping_backup_history, 3);
                    // Each job's history is requested with a count of 3, so the combined list held
                    // in lastFiveHistoryRecords has six entries when each call returns three.
                    var logShipRestoreJobHistoryRecords = Managers.Database.Environment.GetSQLJobHistoryRecords(standbySqlInstanceName, log_shipping_restore_databases, 3);
                    var lastFiveHistoryRecords = new SQLJobHistoryRecords();
                    // A history call returns null when its job has no runs yet. As in the live
                    // check, the history check then stays UNKNOWN with a warning.
                    if (logShipBackupJobHistoryRecords != null && logShipRestoreJobHistoryRecords != null)
                    {
                        lastFiveHistoryRecords.AddRange(logShipBackupJobHistoryRecords);
                        lastFiveHistoryRecords.AddRange(logShipRestoreJobHistoryRecords);
                        backupHealth.lastFiveHistoryRecords = lastFiveHistoryRecords;

                        // As in the live check, an empty combined list counts as healthy.
                        var isJobHistoryHealthy = lastFiveHistoryRecords.All(s => s.status == SQLJobStatus.Succeeded);
                        backupHealth.isJobHistoryHealthy = (isJobHistoryHealthy ? ChoiceYesNoUnknown.YES : ChoiceYesNoUnknown.NO);
                    }
                    else
                    {
                        // When both calls return null the message names the backup history job; it
                        // names the restore job only when the backup history call returned
                        // records.
                        warnings.Add(ErrorsWarningsHelper.CreateWarning("There are no history records found for the job." + (logShipBackupJobHistoryRecords == null ? log_shipping_backup_history : log_shipping_restore_databases)));
                    }
                }
                else
                {
                    warnings.Add(ErrorsWarningsHelper.CreateWarning("Make sure the standby DR server is configured correctly, we cannot find the required SQL Jobs in the SQL Instance " + standbySqlInstanceName + "."));
                }
            }
            else
            {
                warnings.Add(ErrorsWarningsHelper.CreateWarning("There are no SQL Jobs in the environment."));
            }

            // Read from the standby instance whatever the earlier checks found.
            backupHealth.isSQLAgentStarted = Managers.Database.Environment.IsSQLAgentServiceRunning(standbySqlInstanceName);
            return backupHealth;
        }

        /// <summary>
        /// Reads the backup job's steps once and parses three required step commands; a missing
        /// step makes GetSQLJobStepCommand throw, so no partial configuration is returned. The
        /// compression step is optional and leaves compression unset when absent.
        /// </summary>
        internal static BackupJobConfiguration GetBackupJobConfig(BizTalkEnvironmentSetting environment)
        {
            var jobSteps = Managers.Database.Environment.GetSqlJobSteps(environment.mgmtDbSqlInstanceName, const_backup_biztalk_server_job);

            var cmdStep1 = GetSQLJobStepCommand(jobSteps, const_step_backup_full);
            var cmdStep2 = GetSQLJobStepCommand(jobSteps, const_step_mark_and_backuplog);
            var cmdStep3 = GetSQLJobStepCommand(jobSteps, const_step_clear_backup_history);

            var fullScheduleConfig = ParseBackupAllFull(cmdStep1);
            var markAllConfig = ParseMarkAll(cmdStep2);
            var deleteHistoryConfig = ParseDeleteBackupHistory(cmdStep3);
            // The schedule comes from a separate lookup, not from parsing a step.
            var jobScheduleConfig = Managers.Database.Environment.GetBackupDRJobSchedule(environment.mgmtDbSqlInstanceName, const_backup_biztalk_server_job);

            var configuration = new BackupJobConfiguration
            {
                fullSchedule = fullScheduleConfig,
                markAll = markAllConfig,
                deleteHistory = deleteHistoryConfig,
                jobSchedule = jobScheduleConfig
            };

            if (IsJobStepExists(jobSteps, const_step_backup_compression))
            {
                var cmdStepCompression = GetSQLJobStepCommand(jobSteps, const_step_backup_compression);
                var compressionConfig = ParseBackupCompression(cmdStepCompression);
                configuration.compression = compressionConfig;
            }

            return configuration;
        }

        /// <summary>
        /// Returns the given configuration as it is; no job step or schedule is changed here.
        /// </summary>
        internal static BackupJobConfiguration UpdateBackupConfig(BackupJobConfiguration backupConfig)
        {
            return backupConfig;
        }

        #region // Command To Entity Convert

        private static BackupCompression ParseBackupCompression(string command)
        {
            var entity = new BackupCompression();

            command = command.Replace("exec ", "");
            command = command.Replace(const_sp_SetBackupCompression, "");
            var cmds = command.Split(',');

            var bComp = RemoveComment(cmds[0]);
            if (IsNamedParameter(bComp))
            {
                bComp = GetValueFromNamedParam(bComp, "@bCompression");
            }
            // Convert.ToInt32 accepts surrounding spaces but throws on empty or non-numeric text.
            entity.compression = Convert.ToInt32(bComp);
            return entity;
        }

        /// <summary>
        /// The first argument decides the form: positional when it lacks @ or =, named otherwise.
        /// Arguments are split on every comma, so this relies on no value or comment containing a
        /// comma.
        /// </summary>
        private static BackupAllFullSchedule ParseBackupAllFull(string command)
        {
            var entity = new BackupAllFullSchedule();

            command = command.Replace("exec ", "");
            command = command.Replace(const_sp_BackupAllFull_Schedule, "");
            var cmds = command.Split(',');

            if (!IsNamedParameter(RemoveComment(cmds[0])))
            {
                //exec [dbo].[sp_BackupAllFull_Schedule] 'Weeks', 'Backup BizTalk Server (BizTalkMgmtDb)','C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\Backup\', 0, 23, 1
                
                //sp_BackupAllFull_Schedule 'Weeks', /* Backup frequency (Minutes, Hours, Days, Weeks, Months)*/
                //'Backup BizTalk Server (BizTalkMgmtDb)', /* Name of Mark/Job */
                //'C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\Backup\', /* backup path */
                //0, /* yes or no */
                //23, /* backup hour */
                //1 /* use local time */
                var frequency = RemoveSingleQuote(RemoveComment(cmds[0]));
                // Parsed ignoring case, so 'weeks' and 'Weeks' map to the same member; text naming
                // no member throws.
                entity.frequency = (BackupFrequency)Enum.Parse(typeof(BackupFrequency), frequency, true);

                // Positional order is fixed: frequency, mark name, backup path; fewer than three
                // pieces throws an index error.
                var markName = RemoveComment(cmds[1]);
                entity.name = RemoveSingleQuote(markName);

                var backupPath = RemoveComment(cmds[2]);
                entity.backupPath = RemoveSingleQuote(backupPath);

                // The last three arguments are optional; when absent their fields keep their
                // default values.
                if (cmds.Length > 3)
                {
                    var param4 = RemoveComment(cmds[3]);
                    entity.forceFullBackup = Convert.ToInt32(param4);
                }

                if (cmds.Length > 4)
                {
                    var param5 = RemoveComment(cmds[4]);
                    entity.backupHour = Convert.ToInt32(param5);
                }

                if (cmds.Length > 5)
                {
                    var param6 = RemoveComment(cmds[5]);
                    entity.useLocalTime = Convert.ToInt32(param6);
                }
            }
            else  //some times sp_BackupAllFull_Schedule will have named parameter
            {
                //exec [dbo].[sp_BackupAllFull_Schedule] @Frequency='Weeks', @MarkName='Backup BizTalk Server (BizTalkMgmtDb)', @BackupPath='C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\Backup\', @ForceFullBackupAfterPartialSetFailure=0, @BackupHour=23, @UseLocalTime=1

                //exec [dbo].[sp_BackupAllFull_Schedule] /* Backup frequency (Minutes, Hours, Days, Weeks, Months)*/
                //@Frequency='Weeks', /* Name of Mark/Job */
                //@MarkName='Backup BizTalk Server (BizTalkMgmtDb)',/* backup path */
                //@BackupPath='C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\Backup\', /* yes or no */
                //@ForceFullBackupAfterPartialSetFailure=0, /* backup hour */
                //@BackupHour=23, /* use local time */
                //@UseLocalTime=1

                for (int i = 0; i < cmds.Length; i++)
                {
                    // Each piece splits on =, so key and value must both be present; a piece
                    // without = throws when cmdSplits[1] is read, and a value containing = keeps
                    // only the text between the first and second =.
                    var cmdSplits = RemoveComment(cmds[i]).Split('=');
                    var key = cmdSplits[0].ToUpper().Trim();
                    // Quotes are removed everywhere in the value, not only at its ends.
                    var value = RemoveSingleQuote(cmdSplits[1]).Trim();

                    // Keys are upper-cased and trimmed, so @frequency and @FREQUENCY match the
                    // same case; the order of named arguments does not matter.
                    switch (key)
                    {
                        case "@FREQUENCY":
                            entity.frequency = (BackupFrequency)Enum.Parse(typeof(BackupFrequency), value, true);
                            break;

                        case "@MARKNAME":
                            entity.name = value;
                            break;

                        case "@BACKUPPATH":
                            entity.backupPath = value;
                            break;

                        case "@FORCEFULLBACKUPAFTERPARTIALSETFAILURE":
                            entity.forceFullBackup = Convert.ToInt32(value);
                            break;

                        case "@BACKUPHOUR":
                            entity.backupHour = Convert.ToInt32(value);
                            break;

                        case "@USELOCALTIME":
                            entity.useLocalTime = Convert.ToInt32(value);
                            break;

                        default:
                            // Any key not listed stops parsing with an exception.
                            throw new Exception("Unknown argument appeared on sp_MarkAll stored procedure");
                    }
                }
            }

            return entity;
        }

        /// <summary>
        /// Same two forms as ParseBackupAllFull, with mark name and backup path required in the
        /// positional form and the local time flag optional.
        /// </summary>
        private static BackupMarkAll ParseMarkAll(string command)
        {
            var entity = new BackupMarkAll();

            command = command.Replace("exec ", "");
            command = command.Replace(const_sp_MarkAll, "");
            var cmds = command.Split(',');

            if (!IsNamedParameter(RemoveComment(cmds[0]))) //with out named parameter, we assume the order...
            {
                //EXEC sp_MarkAll 'Backup BizTalk Server (BizTalkMgmtDb)', 'C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\\Backup\\', 1
                var param1 = RemoveComment(cmds[0]);
                entity.name = RemoveSingleQuote(param1);

                var param2 = RemoveComment(cmds[1]);
                entity.backupPath = RemoveSingleQuote(param2);

                if (cmds.Length > 2)
                {
                    var param3 = RemoveComment(cmds[2]);
                    // Quotes are stripped before conversion, so '1' and 1 both give 1.
                    entity.useLocalTime = Convert.ToInt32(RemoveSingleQuote(param3));
                }

            }
            else //some times sp_MarkAll will have named parameter
            {
                //exec [dbo].[sp_MarkAll] @MarkName='Backup BizTalk Server (BizTalkMgmtDb)', @BackupPath='C:\Program Files (x86)\Microsoft BizTalk Server 2013 R2\\Backup\\', @UseLocalTime=1
                for (int i = 0; i < cmds.Length; i++)
                {
                    var cmdSplits = RemoveComment(cmds[i]).Split('=');
                    var key = cmdSplits[0].ToUpper().Trim();
                    var value = RemoveSingleQuote(cmdSplits[1]).Trim();

                    switch (key)
                    {
                        case "@MARKNAME":
                            entity.name = value;
                            break;

                        case "@BACKUPPATH":
                            entity.backupPath = value;
                            break;

                        case "@USELOCALTIME":
                            entity.useLocalTime = Convert.ToInt32(RemoveSingleQuote(value));
                            break;

                        default:
                            throw new Exception("Unknown argument appeared on sp_MarkAll stored procedure");
                    }
                }
            }

            return entity;
        }

        private static BackupDeleteHistory ParseDeleteBackupHistory(string command)
        {
            var entity = new BackupDeleteHistory();

            command = command.Replace("exec ", "");
            command = command.Replace(const_sp_DeleteBackupHistory, "");
            var cmds = command.Split(',');

            var param1 = RemoveComment(cmds[0]);
            param1 = GetValueFromNamedParam(param1, "@DaysToKeep");
            entity.daysToKeep = Convert.ToInt32(param1);

            return entity;
        }

        #endregion

        #region // Remove Dirty Stuffs in a cleaner way!

        private static string RemoveComment(string param)
        {
            if (!param.Contains("/*"))
                return param;

            var startIndex = param.IndexOf("/*", StringComparison.Ordinal);
            var paramComment = param.Substring(startIndex);
            return param.Replace(paramComment, "").Trim();
        }

        private static string RemoveSingleQuote(string param)
        {
            return param.Replace("'", "").Trim();
        }

        private static string GetValueFromNamedParam(string param, string paramKey)
        {
            //<param>@DaysToKeep=30 or @DaysToKeep=30 /* Number of days */ to an input value of <DaysToKeep>30</DaysToKeep>
            if (!param.Contains("@"))
                return param;

            var splits = param.Split('=');
            if (splits[0].ToUpper().Contains(paramKey.ToUpper()))
            {
                return splits[1];
            }

            throw new Exception(string.Format("Supplied named parameter {0} cannot be parsed.", paramKey));
        }

        /// <summary>
        /// Both @ and = must appear; a quoted value containing @ alone does not count as named.
        /// </summary>
        private static bool IsNamedParameter(string param)
        {
            //@UseLocalTime=0 /* use local time */
            return param.Contains("@") && param.Contains("=");
        }

        #endregion

        #region // Unexpected Errors

        /// <summary>
        /// Matches the step name case-insensitively and returns the first match's command; with
        /// duplicate names the others are ignored.
        /// </summary>
        private static string GetSQLJobStepCommand(SQLJobSteps jobSteps, string jobStepName)
        {
            var backupJobSteps = jobSteps.Where(c => c.stepName.ToUpper() == jobStepName.ToUpper());
            if (!backupJobSteps.Any())
                throw new Exception(string.Format("Job Step {0} cannot be resolved", jobStepName));

            var step = backupJobSteps.FirstOrDefault();
            if (step == null)
                throw new Exception(string.Format("Job Step {0} cannot be resolved", jobStepName));

            return step.command;
        }

        private static bool IsJobStepExists(SQLJobSteps jobSteps, string jobStepName)
        {
            return jobSteps.Where(c => c.stepName.ToUpper() == jobStepName.ToUpper()).Any();
        }

        private static bool IsJobExists(SqlJobs jobs, string jobName)
        {
            return jobs.Where(c => c.name.ToUpper() == jobName.ToUpper()).Any();
        }
        #endregion

        #region // Entity To Command Convert

        private static string ConvertToCommand(BackupCompression compression)
        {
            return string.Format("exec {0} @bCompression={1} /**/", const_sp_SetBackupCompression, compression.compression);
        }

        /// <summary>
        /// Named form in a fixed order; the enum is written by its member name, such as Weeks,
        /// which ParseBackupAllFull parses back. Values are inserted between single quotes as they
        /// are.
        /// </summary>
        private static string ConvertToCommand(BackupAllFullSchedule backupFullSchedule)
        {
            return string.Format("exec {0} @Frequency='{1}', @MarkName='{2}', @BackupPath='{3}', @ForceFullBackupAfterPartialSetFailure={4}, @BackupHour={5}, @UseLocalTime={6}"
                , const_sp_BackupAllFull_Schedule
                , backupFullSchedule.frequency
                , backupFullSchedule.name
                , backupFullSchedule.backupPath
                , backupFullSchedule.forceFullBackup
                , backupFullSchedule.backupHour
                , backupFullSchedule.useLocalTime);
        }

        private static string ConvertToCommand(BackupMarkAll markAll)
        {
            return string.Format("exec {0} @MarkName='{1}', @BackupPath='{2}', @UseLocalTime={3}", const_sp_MarkAll, markAll.name, markAll.backupPath, markAll.useLocalTime);
        }

        private static string ConvertToCommand(BackupDeleteHistory deleteHistory)
        {
            return string.Format("exec {0} @DaysToKeep={1}", const_sp_DeleteBackupHistory, deleteHistory.daysToKeep);
        }
        #endregion
    }
}
