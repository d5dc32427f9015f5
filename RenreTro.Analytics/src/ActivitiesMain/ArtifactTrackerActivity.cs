/*
 * Runs the artifact tracker on a timer. BaseActivity starts the timer and marks the service row
 * running. Each tick that passes CanExecute stamps LastExecutionTime and calls Execute on an
 * ArtifactTrackerActivityImpl. Stopping disposes the timer, marks the row stopped and disposes the
 * impl.
 */
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.ArtifactTrackerActivity;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    internal class ArtifactTrackerActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public ArtifactTrackerActivity() : base(AnalyticsServiceType.ArtifactTrackerActivity)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new ArtifactTrackerActivityImpl();
        }

        /// <summary>
        /// The first tick comes after dueTime. From then on, CanExecute copies the row's
        /// PollingInterval into Timer.Interval, so dueTime 5000 with PollingInterval 60000 first
        /// runs at 5 s and then about 60 s after each run ends.
        /// </summary>
        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // Initialize runs only after the timer is started and the row is marked running.
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.ArtifactTrackerActivity)]
        public override void StopActivity()
        {
            base.StopActivity();
            activityImpl.Dispose();
        }

        [PerformanceLog(AnalyticsServiceType.ArtifactTrackerActivity)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // When CanExecute returns false, LastExecutionTime is left unchanged and nothing runs.
            if (CanExecute())
            {
                
                base.TimerElapsed(sender, e);
                // Stopping the timer keeps ticks from overlapping while Execute runs; Start runs
                // even if Execute throws.
                Timer.Stop();
                try
                {
                    activityImpl.Execute();
                }
                finally
                {
                    Timer.Start();
                }
            }
        }
    }
}
