/*
 * Collects Windows event log entries from monitored servers and writes them to the database.
 * Execute goes through the configured environments and, for each licensed one, CollectEventLog
 * starts one asynchronous WMI collection per monitored server plus one asynchronous drain call.
 * Collectors build a WQL filter from the environment's settings and push each entry into the
 * shared in-memory queue, and the drain call empties that queue into the database in batches. The
 * queue and the empty-at-start flag are shared between the Execute thread and these background
 * calls, and Execute sets the flag before any collector starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Threading;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.DataStructure;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Queue;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Zalvofen.RenreTro.InfoTrack.WMI.Management;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
using System.Linq;
using static Zalvofen.RenreTro.InfoTrack.Utility.Common.PrerequisiteChecks;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using EventLogData = Zalvofen.RenreTro.InfoTrack.DataStructure.EventLogData;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.EventLogSvc
{
    /// <summary>
    /// Monitors all the Event Viewer logs in all the BizTalk and SQL servers associated with the environment.
    /// Since collecting eventlog from the Remote will hold the thread, a seperate thread is created for querying it from the remote server. 
    /// WMI calls are made to collect Eventlog from the remote server. Currently WMI class Win32_NTLogEvent is used. 
    /// In this class er have the filtering configuration for the eventlogs.
    /// The collected data are queued in-memory in a Queue thread safe queue.
    /// Another thread deques data from Queue and log to DB.
    /// </summary>
    internal class EventLogActivityImpl : IActivityImpl
    {
        #region Private Members

        private const string className = "EventLogActivityImpl";
        /// <summary>
        /// Created once per instance, so entries not yet drained stay here across Execute cycles.
        /// Every collector enqueues into it and every drain call dequeues from it.
        /// </summary>
        private readonly ThreadSafeQueue _eventLogDataQueue;
        /// <summary>
        /// Written once per cycle by Execute and read by the background collector calls. It is
        /// volatile so those threads read the latest value.
        /// </summary>
        private volatile bool _queueEmptyAtCycleStart;

        #endregion

        #region Constructors

        public EventLogActivityImpl()
        {
            _eventLogDataQueue = new ThreadSafeQueue(100, 10f);
        }

        #endregion

        public void Initialize()
        {
            //Not Implemented
        }

        /// <summary>
        /// Core method responsible for collecting monitoring data into Database.
        /// </summary>
        public void Execute()
        {
            ///Process each configured environment.
            var environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            // Taken once, before any environment is processed, so all servers in every environment
            // share the same decision for this cycle.
            _queueEmptyAtCycleStart = _eventLogDataQueue.Count == 0;
            foreach (var environment in environments)
            {
                // Environments without an active license are logged as a warning and skipped, and
                // nothing is collected for them.
                if (!environment.isLicenseActive)
                {
                    LogWarning("GetEventLogMonitoringFilters", $"Environment({environment.name}) do not have a valid license. Hence no monitoring check performed");
                    continue;
                }

                Zalvofen.RenreTro.InfoTrack.Utility.Common.PrerequisiteChecks.LicenseCheck(environment, Zalvofen.RenreTro.InfoTrack.Utility.Common.InfotrackServiceType.EventLogActivity);

                // Returns as soon as the background calls are started, so Execute does not wait
                // for collection or database writes to finish.
                CollectEventLog(environment);
            }
        }

        public void Dispose()
        {
            //Not Implemented
        }

        #region Private Methods

        /// <summary>
        /// Starts collection for each monitored server of the environment and then starts one drain
        /// call. Each environment therefore gets its own drain call, and several can run against
        /// the same queue at once.
        /// </summary>
        private void CollectEventLog(BizTalkEnvironmentSetting environment)
        {
            LogInfo("CollectEventLog", "Started collecting eventlog data");

            ///Process each server
            foreach (Server server in DatabaseHelper.GetEventLogMonitoredServers(environment.id))
            {
                GetEventLogDataOp getEventLogdataInvoker = GetEventLogData;
                // Fire-and-forget call with no callback and no EndInvoke. Any failure must be
                // caught inside GetEventLogData, which logs it.
                getEventLogdataInvoker.BeginInvoke(server, environment, null, null);

                string log = $"{className} Started Collecting EventLog data for the Server {server.ServerName} ({server.ServerType}) .";
                Logger.Debug(InfotrackServiceType.EventLogActivity, log);
            }

            DequeAndLogToDatabaseEventLogDataOp dequeInvoker = DequeAndLogToDatabaseEventLogDataOp;
            // Started after the collectors, and it waits before reading the queue, so it can pick
            // up what they have already enqueued.
            dequeInvoker.BeginInvoke(null, null);

            string infologString = $"{className} Started Processing In-Memory EventLog Queue.";
            Logger.Debug(InfotrackServiceType.EventLogActivity, infologString);
        }

        /// <summary>
        /// Runs on a background thread for one server. For each configured log name it builds a WQL
        /// filter, queries Win32_NTLogEvent through NTLogEvent, maps each entry to EventLogData and
        /// enqueues it. One try block covers every log, so an exception on one log also skips the
        /// remaining logs of that server. Entries already enqueued stay in the queue.
        /// </summary>
        private void GetEventLogData(Server server, BizTalkEnvironmentSetting environment)
        {
            try
            {
                // Collection for this server is skipped entirely when the shared queue still
                // held items as the cycle started. A cycle that starts before the previous batch
                // is flushed therefore collects nothing for this server.
                if (_queueEmptyAtCycleStart)
                {
                    DateTime timeToCompare = DateTime.UtcNow;
                    // The lower bound is now in UTC shifted by the configured number of days,
                    // written in the DMTF text form that WQL compares TimeWritten against.
                    string startTime = ToDmtfDateTime(timeToCompare.AddDays(Constants.EVENTLOG_TIMEWRITTEN_START_DAYS));

                    List<string> eventLogNames = new List<string>();
                    string[] eventLogsToMonitor = new string[] { };
                    EventLogMonitoringFilter eventLogFilter = SettingsHelper.EventLogMonitoringFilter(environment.id);
                    string configuredEventLogFilters = GetConfiguredEventLogFilters(eventLogFilter, server.ServerType.Trim());

                    // The comma-separated log list is trimmed and de-duplicated ignoring case, so
                    // "Application, application" queries the log once. An empty setting yields no
                    // names, and nothing is queried for this server.
                    eventLogsToMonitor = string.IsNullOrEmpty(eventLogFilter.Logs) ? new string[] { } : eventLogFilter.Logs.Split(',');
                    foreach (string item in eventLogsToMonitor)
                    {
                        string eventLog = item.Trim();
                        if (!eventLogNames.Contains(eventLog, StringComparer.OrdinalIgnoreCase))
                        {
                            eventLogNames.Add(eventLog);
                        }
                    }
                    if (eventLogNames.Count > 0)
                    {
                        foreach (var eventLogName in eventLogNames)
                        {
                            // A non-zero value is the highest record number already stored for
                            // this server and log. Only newer records are requested, so entries
                            // are not inserted twice. Zero means nothing is stored yet, and only
                            // the time bound applies.
                            uint maxRecordNumber = DatabaseHelper.GetMaxRecordNumber(server.ServerName, eventLogName);
                            string escapedEventLogName = EscapeWqlValue(eventLogName);
                            // For example, with log Application, stored maximum 1200 and one level
                            // filter, the final clause is: Logfile='Application' and TimeWritten
                            // >= '<start>' and RecordNumber > 1200 and (Type = 'Error' ).
                            string whereClause = maxRecordNumber != 0 ?
                                $"Logfile='{escapedEventLogName}' and TimeWritten >= '{startTime}' and RecordNumber > {maxRecordNumber}" :
                                $"Logfile='{escapedEventLogName}' and TimeWritten >= '{startTime}'";

                            // The filter string already starts with " and ", or is empty, so it is
                            // appended directly.
                            whereClause = whereClause + configuredEventLogFilters;

                            // Connects to the remote server's root\cimv2 namespace with
                            // impersonation and privileges enabled on the connection.
                            var scope = string.Format(@"\\{0}\root\cimv2", server.ServerName);
                            var options = new ConnectionOptions
                            {
                                EnablePrivileges = true,
                                Impersonation = ImpersonationLevel.Impersonate
                            };

                            var collection = NTLogEvent.GetInstances(new ManagementScope(scope, options), whereClause);
                            List<EventLogData> eventLogDataItems = new List<EventLogData>(collection.Count);

                            string processingLog = $"Processing: Server:{server.ServerName}. LogName:{eventLogName}. RecordNumberStart:{maxRecordNumber}. TimeWrittenStart:{startTime}. RetreivedCount:{collection.Count}";
                            Logger.Debug(InfotrackServiceType.EventLogActivity, processingLog);

                            var watch = new Stopwatch();
                            watch.Start();
                            LogInfo("GetEventLogData", $"Enqueue Started. Total:{collection.Count}.");
                            int enqueueCount = 0;
                            foreach (NTLogEvent item in collection)
                            {
                                // TimeWritten is converted to UTC before it is stored.
                                DateTime timeWritten = Helper.ConvertToUTCTime(item.TimeWritten);

                                // Empty message or category is stored as "None", and an empty user
                                // as "N/A". Guid.Parse throws if the environment id is not a GUID,
                                // which ends this server's collection through the outer catch.
                                EventLogData eventLogItem = new EventLogData()
                                {
                                    ServerId = server.ServerId,
                                    EnvironmentId = Guid.Parse(environment.id),
                                    EventLog = eventLogName,
                                    Type = item.EventType.ToString(),
                                    TimeStamp = timeWritten,
                                    Source = item.SourceName,
                                    EventId = Convert.ToString(item.EventCode),
                                    Computer = server.ServerName,
                                    PhysicalServer = server.ServerName,
                                    RecordNumber = item.RecordNumber,
                                    Message = string.IsNullOrEmpty(item.Message) ? "None" : item.Message,
                                    Category = string.IsNullOrEmpty(item.CategoryString) ? "None" : item.CategoryString,
                                    User = string.IsNullOrEmpty(item.User) ? "N/A" : item.User
                                };

                                eventLogDataItems.Add(eventLogItem);
                                // The entry becomes visible to any running drain call at once, so
                                // draining can begin before this loop finishes.
                                _eventLogDataQueue.Enqueue(eventLogItem);
                                enqueueCount++;
                            }
                            watch.Stop();
                            LogInfo("GetEventLogData", $"Enqueue Completed. Total:{collection.Count}. Timetaken : {watch.Elapsed.TotalMilliseconds}");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Logs the failure without rethrowing, because nothing observes the asynchronous
                // call's result.
                var exceptionString = $"Error collecting data from {server.ServerName}. Exception:{exception.Message} Stack:{exception.StackTrace}";
                Logger.Fatal(InfotrackServiceType.EventLogActivity, exceptionString);
            }
        }

        /// <summary>
        /// Builds the extra WQL conditions from the environment's filter settings. A null filter,
        /// or empty settings, give an empty string. Otherwise the result starts with " and "
        /// followed by one group of OR'ed terms for levels and one for sources.
        /// </summary>
        private string GetConfiguredEventLogFilters(EventLogMonitoringFilter eventLogFilter, string serverType)
        {
            string configuredEventLogFilters = string.Empty;
            List<string> eventLevels = new List<string>();
            List<string> bizTalkSources = new List<string>();
            List<string> sqlSources = new List<string>();
            string[] eventLevelsToMonitor = new string[] { };
            string[] biztalkSourcesToMonitor = new string[] { };
            string[] sqlSourcesToMonitor = new string[] { };

            if (eventLogFilter != null)
            {
                // Each list is split on commas. Entries are then trimmed and de-duplicated
                // ignoring case, like the log names.
                eventLevelsToMonitor = string.IsNullOrEmpty(eventLogFilter.EventLevels) ? new string[] { } : eventLogFilter.EventLevels.Split(',');
                biztalkSourcesToMonitor = string.IsNullOrEmpty(eventLogFilter.BizTalkSources) ? new string[] { } : eventLogFilter.BizTalkSources.Split(',');
                sqlSourcesToMonitor = string.IsNullOrEmpty(eventLogFilter.SQLSources) ? new string[] { } : eventLogFilter.SQLSources.Split(',');
            }

            foreach (string item in eventLevelsToMonitor)
            {
                string eventLevel = item.Trim();
                if (!eventLevels.Contains(eventLevel, StringComparer.OrdinalIgnoreCase))
                {
                    eventLevels.Add(eventLevel);
                }
            }
            foreach (string item in biztalkSourcesToMonitor)
            {
                string bizTalkSource = item.Trim();
                if (!bizTalkSources.Contains(bizTalkSource, StringComparer.OrdinalIgnoreCase))
                {
                    bizTalkSources.Add(bizTalkSource);
                }
            }
            foreach (string item in sqlSourcesToMonitor)
            {
                string sqlSource = item.Trim();
                if (!sqlSources.Contains(sqlSource, StringComparer.OrdinalIgnoreCase))
                {
                    sqlSources.Add(sqlSource);
                }
            }

            List<string> eventLogSources = new List<string>();
            // Source filtering depends on server type. A type equal to the BizTalk enum name uses
            // the BizTalk sources, one equal to the SQL name uses the SQL sources, and any other
            // type gets no source condition. The comparison is case-sensitive.
            eventLogSources = serverType == AdvancedEventViewerMonitoringServerType.BizTalk.ToString() ? bizTalkSources : eventLogSources;
            eventLogSources = serverType == AdvancedEventViewerMonitoringServerType.SQL.ToString() ? sqlSources : eventLogSources;

            if (eventLevels != null && eventLevels.Any())
            {
                string withEventLevels = string.Empty;
                foreach (string eventLevel in eventLevels)
                {
                    withEventLevels = withEventLevels + string.Format("Type = '{0}' or ", EscapeWqlValue(eventLevel));
                }
                if (!string.IsNullOrEmpty(withEventLevels))
                {
                    // Removes the final "or " and keeps the space. For example, levels Error and
                    // Warning give "Type = 'Error' or Type = 'Warning' ", which becomes " and
                    // (Type = 'Error' or Type = 'Warning' )".
                    withEventLevels = withEventLevels.Substring(0, withEventLevels.Length - 3);
                }

                if (!string.IsNullOrEmpty(withEventLevels))
                {
                    configuredEventLogFilters = configuredEventLogFilters + " and (" + withEventLevels + ")";
                }
            }

            if (eventLogSources != null && eventLogSources.Any())
            {
                string withSources = string.Empty;
                foreach (string eventLogSource in eventLogSources)
                {
                    withSources = withSources + string.Format("SourceName = '{0}' or ", EscapeWqlValue(eventLogSource));
                }
                if (!string.IsNullOrEmpty(withSources))
                {
                    // Removes the trailing "or " as for the levels. The source group is ANDed with
                    // the level group, so an entry must match one level and one source.
                    withSources = withSources.Substring(0, withSources.Length - 3);
                }

                if (!string.IsNullOrEmpty(withSources))
                {
                    configuredEventLogFilters = configuredEventLogFilters + " and (" + withSources + ")";
                }
            }

            return configuredEventLogFilters;
        }

        /// <summary>
        /// Backslashes are doubled first, then quotes are prefixed with a backslash. In the other
        /// order, the backslashes added for quotes would be doubled again. For example, a'b\c
        /// becomes a\'b\\c. Null is returned unchanged.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Drains the shared queue into the database in batches. It returns once the queue is
        /// empty, so entries enqueued after that wait for a later drain call. They also make the
        /// next cycle's empty-at-start check false.
        /// </summary>
        private void DequeAndLogToDatabaseEventLogDataOp()
        {
            try
            {
                // Waits half of the configured polling interval before draining. If the queue is
                // empty after the wait, nothing is written.
                Thread.Sleep(DatabaseHelper.GetPollingInterval(InfotrackServiceType.EventLogActivity) / 2);

                List<EventLogData> eventLogDataItems = new List<EventLogData>();
                while (_eventLogDataQueue.Count != 0)
                {
                    EventLogData eventLogData = (EventLogData)_eventLogDataQueue.Dequeue();
                    eventLogDataItems.Add(eventLogData);

                    // A batch is written when it reaches the bulk size or when it is at least as
                    // large as what remains. With 10 queued and a larger bulk size, the first
                    // write holds 5 (5 remain). Then 3 are written (2 remain), then 1 (1 remains),
                    // then the last 1. Once the queue reaches 0, any pending batch is always
                    // written.
                    if (eventLogDataItems.Count >= Constants.SQL_BULK_INSERT_COUNT || eventLogDataItems.Count >= _eventLogDataQueue.Count)
                    {
                        try
                        {
                            var inserttime = $"{className} Inserting {eventLogDataItems.Count} items into DB. Queue Length: {_eventLogDataQueue.Count}";
                            Logger.Debug(InfotrackServiceType.EventLogActivity, inserttime);

                            DatabaseHelper.LogToDb(eventLogDataItems);
                            eventLogDataItems.Clear();
                        }
                        catch (Exception exception)
                        {
                            Logger.Fatal(InfotrackServiceType.EventLogActivity, exception.ToString());
                            // On a database failure the current batch is dropped from memory, and
                            // draining stops. Items still queued are left for a later drain call.
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                var exceptionMessage = $"Error in DequeAndLogToDatabaseEventLogDataOp method. Exception:{exception.Message}";
                Logger.Fatal(InfotrackServiceType.EventLogActivity, exceptionMessage);
            }
        }

        private static Dictionary<string, string> GetDistinctEventLogNames(string serverName)
        {
            // Maps each log's name to its display name on the given server. ToDictionary throws if
            // two logs share a name.
            return EventLog.GetEventLogs(serverName).ToDictionary(eventLog => eventLog.Log, eventLog => eventLog.LogDisplayName);
        }

        /// <summary>
        /// Formats a DateTime as DMTF text: yyyyMMddHHmmss, a dot, six digits of microseconds, then
        /// a sign and a three-digit minute offset from the local time zone for that date.
        /// </summary>
        private static string ToDmtfDateTime(DateTime date)
        {
            string utcOffsetString = string.Empty;
            TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(date);
            // 600,000,000 ticks are one minute, so this is the offset in whole minutes. For
            // example, +5:30 gives 330.
            long num = utcOffset.Ticks / 600000000L;
            // An offset over 999 minutes cannot fit three digits, so the date is converted to UTC
            // and written with "+000".
            if (Math.Abs(num) > 999L)
            {
                date = date.ToUniversalTime();
                utcOffsetString = "+000";
            }
            else if (utcOffset.Ticks >= 0L)
            {
                utcOffsetString = "+" + ((utcOffset.Ticks / 600000000L)).ToString().PadLeft(3, '0');
            }
            else
            {
                string text = num.ToString();
                // Drops the minus sign from the number and pads it, so -60 minutes becomes "-060".
                utcOffsetString = "-" + text.Substring(1, text.Length - 1).PadLeft(3, '0');
            }
            string str2 = (((((date.Year.ToString().PadLeft(4, '0') + date.Month.ToString().PadLeft(2, '0')) + date.Day.ToString().PadLeft(2, '0')) + date.Hour.ToString().PadLeft(2, '0')) + date.Minute.ToString().PadLeft(2, '0')) + date.Second.ToString().PadLeft(2, '0')) + ".";
            DateTime time = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second, 0);
            // Ticks past the whole second, divided by 10, give microseconds in the range 0 to
            // 999,999. For example, half a second (5,000,000 ticks) becomes "500000".
            string str3 = (((date.Ticks - time.Ticks) * 1000L) / 10000L).ToString();
            if (str3.Length > 6)
            {
                str3 = str3.Substring(0, 6);
            }
            return (str2 + str3.PadLeft(6, '0') + utcOffsetString);
        }

        private static void LogInfo(string methodName, string message)
        {
            // Prefixes each message with the class and method name.
            Logger.Info(InfotrackServiceType.EventLogActivity, $"{className}:{methodName}. {message}");
        }

        private static void LogWarning(string methodName, string message)
        {
            // Also prefixes the current UTC time in 12-hour format with milliseconds and AM/PM.
            Logger.Warn(InfotrackServiceType.EventLogActivity, ($"{DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt")}" + " - " + $"{className}:{methodName}. {message}"));
        }
        #endregion
    }
}
