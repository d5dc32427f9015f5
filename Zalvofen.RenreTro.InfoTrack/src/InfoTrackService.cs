/*
 * Creates ten background activities, starts them one after another once the SQL Server database
 * answers, and stops them all on request. The constructor must run first, since Start and Stop
 * only call StartActivity and StopActivity on the instances it built. Start checks the folders and
 * the database before any activity begins; if the database cannot be reached, no activity is
 * started. Both Start and Stop time their work and log the elapsed milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using Zalvofen.RenreTro.InfoTrack.ActivitiesMain;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

namespace Zalvofen.RenreTro.InfoTrack
{
    public class InfoTrackService
    {
        private const string className = "InfoTrackService";

        /// <summary>
        /// Each activity is set once in the constructor and shared by Start and Stop; being
        /// readonly, none can be swapped after construction.
        /// </summary>
        private readonly IActivity _eventLogActivity;
        private readonly IActivity _purgeActivity;
        private readonly IActivity _sendMailActivity;
        private readonly IActivity _createMailActivity;
        private readonly IActivity _bhmActivity;
        private readonly IActivity _sendExternalActivity;
        private readonly IActivity _heartBeatActivity;
        private readonly IActivity _serviceBusActivity;
        private readonly IActivity _scheduledTaskActivity;
        private readonly IActivity _systemAlertActivity;
        /// <summary>
        /// Any exception from an activity's constructor or the logger is rethrown as is, so no
        /// half-built service object reaches the caller.
        /// </summary>
        public InfoTrackService()
        {
            try
            {
                _eventLogActivity = new EventLogActivity();
                _purgeActivity = new PurgeActivity();
                _sendMailActivity = new SendMailActivity();
                _createMailActivity = new CreateMailActivity();
                _bhmActivity = new BHMActivity();
                _sendExternalActivity = new SendExternalActivity();
                _heartBeatActivity = new HeartBeatActivity();
                _serviceBusActivity = new ServiceBusActivity();
                _scheduledTaskActivity = new ScheduledTaskActivity();
                _systemAlertActivity = new SystemAlertActivity();

                Logger.Info(InfotrackServiceType.General, "Initialized Infotrack Service");
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        public void Start()
        {
            int defaultDueTime = Constants.ACTIVITY_DEFAULT_DUE_TIME;// call activity methods passing default due time
            int defaultPollingTime = Constants.ACTIVITY_DEFAULT_POLLING_TIME; // call activity methods passing default polling
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                // The folders are checked and created before the database test, so they exist even
                // if start then fails.
                FolderStructure.CheckAndCreateDirectoryStructure();
                string errormessage;
                // errormessage is only read in the failure branch, where it is appended to the
                // logged text.
                if (DatabaseHelper.IsSqlServerAvailable(out errormessage))
                {
                    // Each activity gets a larger due time than the one before it, from the plain
                    // default for the heartbeat up to default plus 50000 for the system alert
                    // activity; all of them share the same polling time.
                    _heartBeatActivity.StartActivity(defaultDueTime, defaultPollingTime);
                     _serviceBusActivity.StartActivity(defaultDueTime + 2000, defaultPollingTime);
                     _createMailActivity.StartActivity(defaultDueTime + 5000, defaultPollingTime);
                     _eventLogActivity.StartActivity(defaultDueTime + 10000, defaultPollingTime);
                     _purgeActivity.StartActivity(defaultDueTime + 15000, defaultPollingTime);
                     _bhmActivity.StartActivity(defaultDueTime + 20000, defaultPollingTime);
                     _sendMailActivity.StartActivity(defaultDueTime + 25000, defaultPollingTime);
                     _sendExternalActivity.StartActivity(defaultDueTime + 30000, defaultPollingTime);
                     _scheduledTaskActivity.StartActivity(defaultDueTime + 40000, defaultPollingTime);
                     _systemAlertActivity.StartActivity(defaultDueTime + 50000, defaultPollingTime);
                }
                else
                {
                    // Failure path: the text is written to the log and to the event viewer under
                    // id 30017, then the exception makes Start fail before any activity has been
                    // started.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("Underlying BizTalk 360 SQL Server database is not available. So no further processing done. When the SQL Server is online, the service will resume it's normal operation");
                    sb.Append(errormessage);
                    Logger.Error(InfotrackServiceType.General, sb.ToString());
                    Logger.LogToEventViewer(30017, sb.ToString());
                    throw new Exception("Service Cannot be started, since the underlying RenreTro database is not available.");
                }
                // The elapsed time covers the folder check, the database test and all ten
                // StartActivity calls.
                stopwatch.Stop();
                string message = "InfoTrackService Started all sub services (eventlog, purge, email etc) Successfully (Duration:{0}ms).";

                message = string.Format(message, stopwatch.Elapsed.TotalMilliseconds);
                Logger.Info(InfotrackServiceType.General, message);
            }
            catch (Exception e)
            {
                throw;
            }
        }
        public void Stop()
        {
            var sw = new Stopwatch();
            sw.Start();
            try
            {
                // Activities are stopped in a different order from the one they were started in;
                // if one StopActivity throws, the calls after it are skipped, the success message
                // is not logged and the exception goes to the caller.
                _eventLogActivity.StopActivity();
                _purgeActivity.StopActivity();
                _bhmActivity.StopActivity();
                _sendMailActivity.StopActivity();
                _createMailActivity.StopActivity();
                _sendExternalActivity.StopActivity();
                _heartBeatActivity.StopActivity();
                _serviceBusActivity.StopActivity();
                _scheduledTaskActivity.StopActivity();
                _systemAlertActivity.StopActivity();
                sw.Stop();

                string message = "InfoTrackService Stopped all sub services (eventlog, purge, email etc) Successfully (Duration:{0}ms).";

                message = string.Format(message, sw.Elapsed.TotalMilliseconds);
                Logger.Info(InfotrackServiceType.General, message);
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Scans the dictionary and compares each key with the enum value's name, so for
        /// InfotrackServiceType.General the key must be exactly "General". The first match is
        /// logged and returned; if no key matches, an exception is thrown rather than returning a
        /// default.
        /// </summary>
        private int GetPollingInterval(Dictionary<string, int> pollingIntervals, InfotrackServiceType service)
        {
            foreach (KeyValuePair<string, int> kvp in pollingIntervals)
            {
                if (kvp.Key == service.ToString())
                {
                    var value = kvp.Value;
                    Logger.Info(InfotrackServiceType.General, string.Format("Polling interval for {0} service is {1}", service, value));
                    return value;
                }
            }

            throw new Exception(string.Format("Polling interval for the service {0} cannot be resolved", service));
        }
    }
}
