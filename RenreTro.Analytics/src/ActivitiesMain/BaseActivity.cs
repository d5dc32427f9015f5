using System;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.Utility;
using PostSharp.Aspects;
using System.Linq;
using System.Text;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// This is the base class for all Analytics Activity.
    /// </summary>
    internal class BaseActivity : IActivity
    {
        /// <summary>
        /// Timer Interval in Miliseconds.
        /// </summary>
        private int pollingInterval;

        /// <summary>
        /// Type of the service currently running.
        /// <remarks>This property is set in the constructor only. No methods / property should modify the value.</remarks>
        /// </summary>
        private readonly AnalyticsServiceType service;

        /// <summary>
        /// Instantiate a base activity for a given Analytics Service Type.
        /// </summary>
        /// <param name="service">Type of the service.</param>
        public BaseActivity(AnalyticsServiceType service)
        {			
            this.service = service;
        }

        /// <summary>
        /// Timer Instance.
        /// </summary>
        public Timer Timer { get; set; }

        /// <summary>
        /// Instantiate the timer with the given Due time and period.
        /// </summary>
        /// <param name="dueTime">Initial delay before the first event.</param>
        /// <param name="period">Time interval before each event occurs.</param>
        public virtual void StartActivity(int dueTime, int period)
        {
            // The period is kept here but never given to the timer; the first tick fires after
            // dueTime and CanExecute later swaps in the database polling interval.
            pollingInterval = period;
            Timer = new Timer
            {
                Interval = dueTime
            };
            // Subscribing before the database write means a short dueTime can fire a tick while
            // the row below is still being updated.
            Timer.Elapsed += new ElapsedEventHandler(this.TimerElapsed);
            Timer.Start();

            using (AnalyticsDatabaseDataContext databaseEntities = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // First throws if no row matches this service type, so every activity needs its
                // row in selvetro_analytics_services before it can start.
                var service = databaseEntities.selvetro_analytics_services.First(ha => ha.ServiceType == this.service.ToString());
                service.StartedTime = Helper.GetTimeStamp();
                service.IsRunning = true;
                // Clearing the stop time and last execution fields makes a restart look like a
                // fresh run rather than carrying over the previous run's outcome.
                service.StoppedTime = null;
                service.LastExecutionTime = null;
                service.IsLastExecutionSuccess = null;
                service.LastException = null;
                databaseEntities.SubmitChanges();
            }
        }

        /// <summary>
        /// Stop the Analytics Activity.
        /// </summary>
        public virtual void StopActivity()
        {
            if (this.Timer != null)
            {
                // Disposing stops further ticks, but a tick already running can still finish and
                // write its execution time after the stopped state is saved.
                this.Timer.Dispose();
            }
            using (AnalyticsDatabaseDataContext databaseEntities = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                selvetro_analytics_service service = databaseEntities.selvetro_analytics_services.First(ha => ha.ServiceType == this.service.ToString());
                service.StoppedTime = Helper.GetTimeStamp();
                service.IsRunning = false;
                databaseEntities.SubmitChanges();
            }
        }

        /// <summary>
        /// To Fire the Activity depends on the poll Interval given.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            using (AnalyticsDatabaseDataContext databaseEntities = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // Only the execution time is stamped here; success and exception fields are left
                // for other code to set.
                var service = databaseEntities.selvetro_analytics_services.First(ha => ha.ServiceType == this.service.ToString());
                service.LastExecutionTime = Helper.GetTimeStamp();
                databaseEntities.SubmitChanges();
            }
        }

        /// <summary>
        /// Identifies if it is possible to call the next activity.
        /// </summary>
        /// <returns></returns>
        internal bool CanExecute()
        {
            using (AnalyticsDatabaseDataContext databaseEntities = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {

                // Opening and closing a connection is a cheap reachability probe, so a database
                // outage is logged and the tick skipped instead of a query failing later.
                try
                {
                    databaseEntities.Connection.Open();
                    databaseEntities.Connection.Close();
                }
                catch (Exception ex)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.AppendLine("Underlying RenreTro SQL Server database is not available. So no further processing done. When the SQL Server is online, the service will resume it's normal operation");
                    stringBuilder.Append(ex.Message);
                    Logger.Error(AnalyticsServiceType.General, stringBuilder.ToString());
                    Logger.LogToEventViewer(30015, stringBuilder.ToString());
                    return false;
                }
                Logger.Info(this.service, "IsSqlServerAvailable : true");
                // The heartbeat skips the active-node check so it keeps running on every node, not
                // just the one marked currently active.
                if (this.service != AnalyticsServiceType.HeartBeatActivity)
                {
                    bool isActiveServer = databaseEntities.selvetro_analytics_has.Any(ha => ha.CurrentlyActive && ha.RegisteredServer == Environment.MachineName);

                    Logger.Info(this.service, "IsActiveServer : " + isActiveServer);
                    if (!isActiveServer)
                    {
                        Logger.Warn(this.service, String.Format("{0}. {1}. This is currently not the active Analytics service (HA configuration).", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), this.service));
                        return false;
                    }
                }

                Logger.Info(this.service,"Is Active Server + Not Heartbeat Service");
                var ActivityService = databaseEntities.selvetro_analytics_services.First(ha => ha.ServiceType == this.service.ToString());
                 int pollingInterval = ActivityService.PollingInterval;
                 // Reading the interval on each allowed tick lets a changed PollingInterval take
                 // effect without a restart, for example 60000 in the row switches the timer to
                 // one minute.
                 if (Timer.Interval != pollingInterval)
                 {
                     Timer.Interval = pollingInterval;
                 }
                 // The interval is adopted before the pause check, so a paused service still
                 // follows the configured polling rate while it waits.
                 if (ActivityService.IsPaused)
                 {
                     Logger.Warn(this.service, String.Format("{0}. Polling({1})ms. {2} is in paused state.", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), Timer.Interval, this.service));
                     return false;
                 }
            }
           
             return true;
        }
    }
}
