/*
 * Runs one monitor-service job on a System.Timers.Timer and records its lifecycle through
 * DatabaseHelper: a start time when started, a last-run time on each tick that does work, and a
 * stop time when stopped. Subclasses call CanExecute at the top of each tick to decide whether to
 * work, and that check may also retune the timer.
 */
using System;
using System.Text;
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    /// <summary>
    /// Base class of the monitor service's activities: a timer plus the job's row in selvetro_mon_Service
    /// (written after 031's BaseActivity, through DatabaseHelper).
    /// </summary>
    internal class BaseActivity : IActivity
    {
        /// <summary>
        /// Names this job in every DatabaseHelper call and log entry.
        /// </summary>
        private readonly InfotrackServiceType service;

        public BaseActivity(InfotrackServiceType service)
        {
            this.service = service;
        }

        public Timer Timer { get; set; }

        public virtual void StartActivity(int dueTime, int period)
        {
            // The first tick comes after dueTime milliseconds, and later ticks keep that interval
            // until CanExecute applies a stored polling interval.
            Timer = new Timer { Interval = dueTime };
            Timer.Elapsed += new ElapsedEventHandler(this.TimerElapsed);
            Timer.Start();
            DatabaseHelper.UpdateServiceStartedTime(service);
        }

        public virtual void StopActivity()
        {
            // Timer is null if the activity was never started, but the stop time is recorded
            // either way.
            if (this.Timer != null)
            {
                this.Timer.Dispose();
            }
            DatabaseHelper.UpdateServiceStoppedTime(service);
        }

        public virtual void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            DatabaseHelper.UpdateServiceLastRunTime(service);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns false, so the caller skips
        /// this tick while the timer keeps running and tries again on the next one.
        /// </summary>
        internal bool CanExecute()
        {
            string errorMessage;
            if (!DatabaseHelper.IsSqlServerAvailable(out errorMessage))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Underlying RenreTro SQL Server database is not available. So no further processing done. When the SQL Server is online, the service will resume it's normal operation");
                stringBuilder.Append(errorMessage);
                Logger.Error(InfotrackServiceType.General, stringBuilder.ToString());
                Logger.LogToEventViewer(30017, stringBuilder.ToString());
                return false;
            }
            // The heartbeat job runs on every machine, while every other job needs this machine to
            // be the active server.
            if (this.service != InfotrackServiceType.HeartBeatActivity && !DatabaseHelper.IsActiveServer(Environment.MachineName))
            {
                Logger.Warn(this.service, String.Format("{0}. {1}. This is currently not the active monitoring service (HA configuration).", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), this.service));
                return false;
            }
            int pollingInterval = DatabaseHelper.GetPollingInterval(this.service);
            // A positive stored value replaces the interval, so a first interval of 1000 and a
            // stored 60000 gives later ticks 60 seconds apart. Zero or less keeps the current
            // interval, and this step comes before the pause check so paused jobs still pick up
            // changes.
            if (pollingInterval > 0 && Timer.Interval != pollingInterval)
            {
                Timer.Interval = pollingInterval;
            }
            if (DatabaseHelper.IsServicePaused(this.service))
            {
                Logger.Warn(this.service, String.Format("{0}. Polling({1})ms. {2} is in paused state.", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), Timer.Interval, this.service));
                return false;
            }
            return true;
        }
    }
}
