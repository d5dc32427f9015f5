/*
 * Builds ten activity objects and holds them for the life of the service. Start first checks that
 * the RenreTro database accepts a connection and aborts if it does not. It then starts each
 * activity with a shared polling time and a staggered due time, and logs how long this took. The
 * NewRelic, AppDynamics and Dynatrace activities are built from the perf data activity's
 * activityImpl, so that activity must exist before them. Stop calls StopActivity on the activities
 * it lists and logs the elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.ActivitiesMain;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;

namespace Zalvofen.RenreTro.Analytics
{
    /// <summary>
    /// Each activity field is assigned once in the constructor and then reused by Start and Stop.
    /// </summary>
    public class AnalyticsService
    {
        private const string className = "AnalyticsService";

        #region All the Activity classes instance

        private readonly IActivity _heartBeatActivity;
        private readonly IActivity _perfDataActivity;
        private readonly IActivity _mappingActivity;
        private readonly IActivity _artifactTrackerActivity;
        private readonly IActivity _throttlingActivity;
        private readonly IActivity _newRelicActivity;
        private readonly IActivity _trackingDataActivity;
        private readonly IActivity _reportingActivity;
        private readonly IActivity _appDynamicsActivity;
        private readonly IActivity _dynatraceActivity;

        #endregion All the Activity classes instance

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalyticsService" /> class.
        /// </summary>
        public AnalyticsService()
        {

            #region Create the Activity class instance

            // Must be created before the three monitoring-tool activities below, which cast this
            // instance to PerfDataActivityV2 and read its activityImpl.
            _perfDataActivity = new PerfDataActivityV2();
            _heartBeatActivity = new HeartBeatActivity(); 
            _mappingActivity = new MappingActivity();
            _artifactTrackerActivity = new ArtifactTrackerActivity();
            _throttlingActivity = new ThrottlingActivity();
            // The cast requires activityImpl to be a PerfDataActivityImplV2, otherwise an
            // InvalidCastException aborts construction; the AppDynamics and Dynatrace activities
            // take the same perf data activityImpl.
            _newRelicActivity = new NewRelicActivity((PerfDataActivityImplV2)(_perfDataActivity as PerfDataActivityV2).activityImpl);
            _appDynamicsActivity = new AppDynamicsActivity((PerfDataActivityImplV2)(_perfDataActivity as PerfDataActivityV2).activityImpl);
            _dynatraceActivity = new DynatraceActivity((PerfDataActivityImplV2)(_perfDataActivity as PerfDataActivityV2).activityImpl);
            _trackingDataActivity = new TrackingDataActivity();
            _reportingActivity = new ReportingActivity(); 

            #endregion Create the Activity class instance


            Logger.Info(AnalyticsServiceType.General, "Initialized Analytics Service");
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        public void Start()
        {
            // Times the database check plus all StartActivity calls, and the result is reported in
            // the success message.
            var stopWatch = new Stopwatch();
            try
            {
                //Adding stop watch to calculate the start time.
                stopWatch.Start();

                #region SQL Connection check
                //For Check whether the Analytics DB is Accessible or not
                using (var context = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                {
                    // Opening and at once closing the connection only proves that the database can
                    // be reached; on failure the error is logged and Start stops before any
                    // activity is started.
                    try
                    {
                        context.Connection.Open();
                        context.Connection.Close();
                    }
                    catch (Exception ex)
                    {
                        var message = new StringBuilder();
                        message.AppendLine("Underlying RenreTro SQL Server database is not available. So no further processing done. When the SQL Server is online, the service will resume it's normal operation");
                        message.Append(ex.Message);
                        Logger.Error(AnalyticsServiceType.General, message.ToString());
                        // Goes through LogToEventViewer, which writes event 30015 at most once per
                        // 15 minutes, so repeated failed starts do not add an entry each time.
                        Logger.LogToEventViewer(30015, message.ToString());
                        // The thrown exception carries a fixed message and no inner exception, so
                        // the driver's error text appears only in the logs written just above.
                        throw new Exception("Service cannot be started, since the underlying RenreTro database is not available."); //If the connection is not available we need to throw a expetion here.
                    }
                }
                #endregion

                // Every activity gets this polling time, but due times are offset so first runs
                // are spread out: heartbeat and reporting use the default, perf data and NewRelic
                // add 10000, AppDynamics 11000, Dynatrace 12000, mapping 20000, artifact tracker
                // 30000, throttling 40000 and tracking data 50000.
                var defaultDueTime = Constants.ACTIVITY_DEFAULT_DUE_TIME;
                var defaultPollingTime = Constants.ACTIVITY_DEFAULT_POLLING_TIME;

                //Start the HeartBeat Activity
                _heartBeatActivity.StartActivity(defaultDueTime, defaultPollingTime);

                _perfDataActivity.StartActivity(defaultDueTime + 10000, defaultPollingTime);

                _mappingActivity.StartActivity(defaultDueTime + 20000, defaultPollingTime);

                _artifactTrackerActivity.StartActivity(defaultDueTime + 30000, defaultPollingTime);

                _throttlingActivity.StartActivity(defaultDueTime + 40000, defaultPollingTime);

                _newRelicActivity.StartActivity(defaultDueTime + 10000, defaultPollingTime);

                _trackingDataActivity.StartActivity(defaultDueTime + 50000, defaultPollingTime);

                _reportingActivity.StartActivity(defaultDueTime, defaultPollingTime);

                _appDynamicsActivity.StartActivity(defaultDueTime + 11000, defaultPollingTime);

                _dynatraceActivity.StartActivity(defaultDueTime + 12000, defaultPollingTime);

                //Completed the stop watch t oget end time.
                stopWatch.Stop();
                string message3 = string.Format("AnalyticsService Started all sub services (eventlog, purge, email etc) Successfully (Duration:{0}ms).", stopWatch.Elapsed.TotalMilliseconds);
                Logger.Info(AnalyticsServiceType.General, message3);

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; activities already started before a
                // failing StartActivity are not stopped here.
                throw;
            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Stop()
        {
            var stopWatch = new Stopwatch();

            try
            {
                stopWatch.Start();

                // Activities stop in this order, which differs from the start order; each
                // StopActivity runs only if the calls before it returned without throwing.
                _perfDataActivity.StopActivity();

                _heartBeatActivity.StopActivity();

                _mappingActivity.StopActivity();

                _artifactTrackerActivity.StopActivity();

                _throttlingActivity.StopActivity();

                _newRelicActivity.StopActivity();

                _trackingDataActivity.StopActivity();

                _reportingActivity.StopActivity();

                _appDynamicsActivity.StopActivity();

                stopWatch.Stop();
                string message3 = string.Format("AnalyticsService Stopped all sub services (eventlog, purge, email etc) Successfully (Duration:{0}ms).", stopWatch.Elapsed.TotalMilliseconds);
                Logger.Info(AnalyticsServiceType.General, message3);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For the given Service Type, returns the service polling time from database
        /// </summary>
        private int GetPollingInterval(Dictionary<string, int> pollingIntervals, AnalyticsServiceType service)
        {
            // A linear scan compares each key with the enum name from ToString, case-sensitively.
            // For example, key "HeartBeatActivity" matches AnalyticsServiceType.HeartBeatActivity.
            // When no key matches, including for an empty dictionary, an exception is thrown
            // instead of returning a default.
            foreach (var pollingInterval in pollingIntervals)
            {
                if (pollingInterval.Key == service.ToString())
                {
                    var result = pollingInterval.Value;
                    Logger.Info(AnalyticsServiceType.General, string.Format("Polling interval for {0} service is {1}", service, result));
                    return result;
                }
            }
            throw new Exception(string.Format("Polling interval for the service {0} cannot be resolved", service));
        }
    }
}
