/*
 * Runs one data purge pass: Execute starts fourteen purge stored procedures as asynchronous SQL
 * commands, plus a background job that deletes attachment files, and then blocks until every one
 * of them has reported completion. Progress is shared through the static completedCallsHistory
 * dictionary. Execute fills it with one false entry per job before starting anything. Each
 * completion callback flips its own entry to true, keyed by stored procedure name, or by
 * UNUSED_ATTACHMENTS for the file job. Execute polls the dictionary every five seconds and returns
 * once the number of true entries equals totalCalls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;

using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;


namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PurgeDataSvc
{
    /// <summary>
    /// Progress is kept in static fields rather than instance fields, because the static completion
    /// callbacks run on other threads and must reach the same dictionary that Execute is polling.
    /// </summary>
    internal class PurgeDataActivityImpl : IActivityImpl
    {
        #region fields
        /// <summary>
        /// The class name
        /// </summary>
        private const string className = "PurgeDataActivityImpl";
        /// <summary>
        /// History of completed calls, whether they succeeded or failed
        /// </summary>
        private static ConcurrentDictionary<string, bool> completedCallsHistory;

        /// <summary>
        /// The unused attachments
        /// </summary>
        private const string UNUSED_ATTACHMENTS = "UNUSED_ATTACHMENTS";
        #endregion

        /// <summary>
        /// Method which gets called only once during AppDomain Bootup. Any activity initialization which should happen only once should go in this method.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Expected number of completions per run: the fourteen purge procedures plus the
        /// attachment job. It must equal the number of keys added in Execute, or the wait loop can
        /// never see the two counts match.
        /// </summary>
        private static int totalCalls;

        /// <summary>
        /// Actual Activity Implementation. This method will be called based on the frequency at which the activity is registered
        /// Eg., If Execute and Dispose has same frequency, Execute will always be called followed by Dispose
        /// </summary>
        public void Execute()
        {
            // Both fields are reset at the start of each run, so entries left from an earlier run
            // cannot count toward this one.
            totalCalls = 15;
            completedCallsHistory = new ConcurrentDictionary<string, bool>();
            // Every key must be registered before any job starts. UpdateCollectionDictionary only
            // changes an existing false entry, so a callback that fired before its key existed
            // would be lost.
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_BHMReports, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_GovernanceAudit, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_AlertNotification, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_EventLog, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_Throttling, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringDashboard, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringLogState, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringLogThreshold, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_ProcessMonitoring, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_PerformanceAnalyzer, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_LiveFeed, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_TrackingData, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_DBCache, false);
            completedCallsHistory.TryAdd(SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_BizTalkReporting, false);
            // The attachment job has no stored procedure, so it is tracked under this separate
            // constant key.
            completedCallsHistory.TryAdd(UNUSED_ATTACHMENTS, false);
            LogInfo("Execute", @"Total Async database calls : " + totalCalls);

            LogInfo("Execute", @"Executing Data Purge routines (MessageBoxViewer)");
            AsyncExecute(PurgePolicyEnum.BizTalkHealthMonitor);

            LogInfo("Execute", @"Executing Data Purge routines (GovernanceAudit)");
            AsyncExecute(PurgePolicyEnum.GovernanceAudit);

            LogInfo("Execute", @"Executing Data Purge routines (AlertNotification)");
            AsyncExecute(PurgePolicyEnum.AlertNotification);

            LogInfo("Execute", @"Executing Data Purge routines (EventLog)");
            AsyncExecute(PurgePolicyEnum.EventLog);

            LogInfo("Execute", @"Executing Data Purge routines (Throttling)");
            AsyncExecute(PurgePolicyEnum.Throttling);

            LogInfo("Execute", @"Executing Data Purge routines (MonitoringDashboard)");
            AsyncExecute(PurgePolicyEnum.MonitoringDashboard);

            LogInfo("Execute", @"Executing Data Purge routines (MonitoringLogState)");
            AsyncExecute(PurgePolicyEnum.MonitoringLogState);

            LogInfo("Execute", @"Executing Data Purge routines (MonitoringLogThreshold)");
            AsyncExecute(PurgePolicyEnum.MonitoringLogThreshold);

            LogInfo("Execute", @"Executing Data Purge routines (ProcessMonitoring)");
            AsyncExecute(PurgePolicyEnum.ProcessMonitoring);

            LogInfo("Execute", @"Executing Data Purge routines (PerformanceAnalyzer)");
            AsyncExecute(PurgePolicyEnum.PerformanceAnalyzer);

            LogInfo("Execute", @"Executing Data Purge routines (LiveFeed)");
            AsyncExecute(PurgePolicyEnum.LiveFeed);

            LogInfo("Execute", @"Executing Data Purge routines (TrackingData)");
            AsyncExecute(PurgePolicyEnum.TrackingData);

            LogInfo("Execute", @"Executing Data Purge routines (DBCache)");
            AsyncExecute(PurgePolicyEnum.DBCache);

            LogInfo("Execute", @"Executing Data Purge routines (BizTalk Reporting)");
            AsyncExecute(PurgePolicyEnum.BizTalkReporting);

            
            LogInfo("Execute", @"Clearing any unused attachment files");
            // Invoking the delegate through BeginInvoke runs ClearUnusedAttachmentsAsync on a
            // thread-pool thread. ClearUnusedAttachmentsAsyncCompleted is called when it returns.
            ClearUnusedAttachmentsOp operation = new ClearUnusedAttachmentsOp(ClearUnusedAttachmentsAsync);
            operation.BeginInvoke(ClearUnusedAttachmentsAsyncCompleted, null);

            // Counts only the true entries. For example, with 12 of 15 jobs done the loop logs,
            // sleeps 5 seconds and checks again, and it exits only when all 15 are true.
            while (completedCallsHistory.Values.Count(v => v) != totalCalls)
            {
                LogInfo("Execute", string.Format("Totalcalls :{0}, Completed Calls: {1}  ", totalCalls, completedCallsHistory.Values.Count(v => v)));
                LogInfo("Execute", "Will check after 5 seconds");
                System.Threading.Thread.Sleep(5000);
                LogCollectionDictionary();
            }

            // The "Completed Calls" figure here is the dictionary's entry count. After the loop
            // exits it equals totalCalls, because the dictionary holds exactly the registered
            // keys.
            LogInfo("Execute", string.Format("Initalize total calls, matches completed calls, " +
                "so execute method is going to terminate. Totalcalls :{0}, Completed Calls: {1}  ", totalCalls, 
                completedCallsHistory.Count));
        }

        /// <summary>
        /// Method which will be called just before the Dispose of the implementation.
        /// Cleanup all open resources here
        /// </summary>
        public void Dispose()
        {
        }

        #region private static

        /// <summary>
        /// Asyncs the execute.
        /// </summary>
        /// <param name="policy">The policy.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">policy</exception>
        private static void AsyncExecute(PurgePolicyEnum policy)
        {
            // Since .NET Framework 4.5 BeginExecuteNonQuery needs no "Asynchronous Processing" keyword
            // (it is ignored there, and Mono's SqlClient refuses it), so none is appended.
            var connectionString = Constants.DB_CONNECTION_STRING.TrimEnd();
            // Normalises the connection string to end with one semicolon. For example,
            // "Server=a;Database=b" becomes "Server=a;Database=b;", and a string that already ends
            // in ";" is left unchanged.
            if (!connectionString.EndsWith(";"))
                connectionString += ";";

            string storedProcedureName;

            // Maps each policy to its purge procedure. The chosen name is also the key that the
            // completion callback marks, so each name here must match a key registered in Execute.
            // An unmapped policy throws before any connection is opened.
            switch (policy)
            {
                case PurgePolicyEnum.EventLog:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_EventLog;
                    break;
                case PurgePolicyEnum.GovernanceAudit:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_GovernanceAudit;
                    break;
                case PurgePolicyEnum.BizTalkHealthMonitor:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_BHMReports;
                    break;
                case PurgePolicyEnum.AlertNotification:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_AlertNotification;
                    break;
                case PurgePolicyEnum.Throttling:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_Throttling;
                    break;
                case PurgePolicyEnum.MonitoringDashboard:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringDashboard;
                    break;
                case PurgePolicyEnum.MonitoringLogState:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringLogState;
                    break;
                case PurgePolicyEnum.MonitoringLogThreshold:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_MonitoringLogThreshold;
                    break;
                case PurgePolicyEnum.ProcessMonitoring:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_ProcessMonitoring;
                    break;
                case PurgePolicyEnum.PerformanceAnalyzer:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_PerformanceAnalyzer;
                    break;
                case PurgePolicyEnum.LiveFeed:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_LiveFeed;
                    break;
                case PurgePolicyEnum.TrackingData:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_TrackingData;
                    break;
                case PurgePolicyEnum.DBCache:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_DBCache;
                    break;
                case PurgePolicyEnum.BizTalkReporting:
                    storedProcedureName = SqlStoredProcedureNames.sp_selvetro_admin_PurgePolicies_BizTalkReporting;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("policy");
            }

            // The connection and command are not disposed here, because the command outlives this
            // method. AsyncCommandCompletionCallback closes the connection and disposes the
            // command when the call finishes.
            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand cmd = conn.CreateCommand();
            // The command text is just the procedure name, with no parameters, and it is also read
            // back later as the dictionary key.
            cmd.CommandText = storedProcedureName; //using a string which has the name of the procedure

            conn.Open();

            // The command itself is passed as the async state, so the callback can end the call,
            // find its dictionary key and release the connection. This method returns at once, and
            // the procedures run concurrently, each on its own connection.
            cmd.BeginExecuteNonQuery(AsyncCommandCompletionCallback, cmd);
        }
        /// <summary>
        /// Asyncs the command completion callback.
        /// </summary>
        /// <param name="result">The result.</param>
        private static void AsyncCommandCompletionCallback(IAsyncResult result)
        {
            // Count here is the number of tracked keys, which is 15 whatever their state, not the
            // number of completed calls.
            LogInfo("AsyncCommandCompletionCallback", @"Completed Calls Count : " + completedCallsHistory.Count);
            SqlCommand command = null;
            try
            {
                // The cast happens inside the try block, so a bad state object is logged rather
                // than thrown from the callback. In that case command stays null, and the message
                // omits the procedure name.
                command = (SqlCommand)result.AsyncState;
                // EndExecuteNonQuery is where a failure of the stored procedure surfaces as an
                // exception. The affected row count it returns is not used.
                command.EndExecuteNonQuery(result);

            }
            catch (Exception ex)
            {
                LogError("AsyncCommandCompletionCallback", command == null ? "Error Executing Purging Stored Procedure. Exception : " + ex : string.Format("Error Executing Purging Stored Procedure : {0}. Exception : {1}", command.CommandText, ex));
            }
            finally
            {
                // The cleanup runs on both success and failure, so each purge call releases its
                // own connection and counts as completed, and Execute stops waiting for it.
                if (command != null)
                {
                    // The call is marked complete before the connection is closed. If Close
                    // throws, Execute has still stopped waiting for this procedure.
                    UpdateCollectionDictionary(command.CommandText);
                    command.Connection.Close();
                    command.Dispose();
                }
            }
        }
        /// <summary>
        /// Clears the unused attachments asynchronous.
        /// </summary>
        /// <returns>
        /// The unused attachments
        /// </returns>
        private static List<string> ClearUnusedAttachmentsAsync()
        {
            // Holds the names from the current batch only. After each batch is handed to
            // DeleteClearedAttachment it is cleared, so on a normal exit the returned list is
            // empty.
            var unusedAttachments = new List<string>();

            try
            {
                var attachmentPath = FolderStructure.GetAttachmentsFolder();

                bool continueLooping = true;

                // Keeps fetching and deleting batches until GetAttachmentsToClear returns an empty
                // list.
                while (continueLooping)
                {
                    // Collect Attachments into lists.
                    var attachmentsToClear = DatabaseHelper.GetAttachmentsToClear();

                    // With continueLooping set to false, the continue statement jumps straight to
                    // the loop test, which then ends the loop without processing an empty batch.
                    if (attachmentsToClear.Count <= 0)
                    {
                        continueLooping = false;
                        continue;
                    }

                    //Iterate over the attachments and delete the files from the file system 
                    foreach (string attachment in attachmentsToClear)
                    {
                        // File names from the database are resolved against the attachments
                        // folder. A name whose file is already gone is still added to the list, so
                        // its database record is removed as well.
                        var attachmentFilePath = Path.Combine(attachmentPath, attachment);
                        if (File.Exists(attachmentFilePath))
                        {
                            File.Delete(attachmentFilePath);
                        }
                        unusedAttachments.Add(attachment);
                    }

                    // The batch is reported to the database as soon as its files are deleted,
                    // before the next fetch, so the records match what is left on disk.
                    DatabaseHelper.DeleteClearedAttachment(unusedAttachments);
                    unusedAttachments.Clear();
                }

                return unusedAttachments;
            }
            catch (Exception ex)
            {
                // The exception is logged at info level and is not rethrown, so EndInvoke returns
                // normally and the job is still marked complete. The list returned here holds the
                // names from the interrupted batch, whose files may already have been deleted.
                LogInfo("ClearUnusedAttachmentsAsync", string.Format("Exception clearing unused attachments. Exception: {0}  ", ex));
                return unusedAttachments;
            }
        }

        /// <summary>
        /// Clears the unused attachments asynchronous completed.
        /// </summary>
        /// <param name="result">The result.</param>
        private static void ClearUnusedAttachmentsAsyncCompleted(IAsyncResult result)
        {
            // The IAsyncResult from a delegate's BeginInvoke is a remoting AsyncResult. Its
            // AsyncDelegate gives back the delegate instance, which is needed to call EndInvoke.
            AsyncResult asyncResult = (AsyncResult)result;
            ClearUnusedAttachmentsOp operation = (ClearUnusedAttachmentsOp)asyncResult.AsyncDelegate;

            // EndInvoke collects the list returned by ClearUnusedAttachmentsAsync, and that list
            // is then passed to DeleteClearedAttachment.
            DatabaseHelper.DeleteClearedAttachment(operation.EndInvoke(result));

            LogInfo("ClearUnusedAttachmentsAsyncCompleted", "COMPLTED: Unused Attachments");
            // This marks the attachment job done, which is the last of the 15 completions that
            // Execute waits for.
            UpdateCollectionDictionary(UNUSED_ATTACHMENTS);

        }

        /// <summary>
        /// Logs the collection dictionary.
        /// </summary>
        private static void LogCollectionDictionary()
        {
            // Dumps every key with its true or false state on each poll, so a job that never
            // finishes shows up in the log as the entry that stays false.
            foreach (KeyValuePair<string, bool> keyValuePair in completedCallsHistory)
            {
                LogInfo("Execute", string.Format("{0}:{1}", keyValuePair.Key, keyValuePair.Value));
            }
        }
        /// <summary>
        /// Makes an entry in the collection dictionary about a task / call completion
        /// This entry along with the total count will be used to exit the application software thread
        /// by monitoring the count of completed calls
        /// </summary>
        /// <param name="key">The key.</param>
        private static void UpdateCollectionDictionary(string key)
        {
            // The update happens only if the current value is false. An unknown key, or a second
            // completion for a key that is already true, changes nothing, so no job is counted
            // twice.
            completedCallsHistory.TryUpdate(key, true, false);
        }
        #endregion

        #region logginginfotrack

        /// <summary>
        /// Log information in log file with method name.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="message">The message.</param>
        private static void LogInfo(string methodName, string message)
        {
            // Prefixes each message with the class and method name, for example
            // "PurgeDataActivityImpl:Execute. message".
            Logger.Info(InfotrackServiceType.PurgeActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        /// <summary>
        /// Log error details in log file with method name.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="message">The message.</param>
        private static void LogError(string methodName, string message)
        {
            Logger.Error(InfotrackServiceType.PurgeActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
        #endregion
    }
}
