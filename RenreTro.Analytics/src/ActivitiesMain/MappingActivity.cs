using Zalvofen.RenreTro.Analytics.ActivitiesImpl.MappingActivity;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// This method is used to get the mapping details for the Orchestrations.
    /// </summary>
    internal class MappingActivity : BaseActivity
    {
        /// <summary>
        /// Runs MappingActivityImpl on each allowed tick.
        /// </summary>
        private readonly IActivityImpl activityImpl;
        public MappingActivity() : base(AnalyticsServiceType.MappingActivity)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new MappingActivityImpl();
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // Initialize runs after the timer is already started, so an early tick can reach
            // Execute before setup completes.
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.MappingActivity)]
        public override void StopActivity()
        {
            base.StopActivity();
            // The job is disposed after the timer, so no new tick starts while it is being
            // released.
            activityImpl.Dispose();
        }

        [PerformanceLog(AnalyticsServiceType.MappingActivity)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                // The execution time is written before the timer is paused, so it marks when this
                // run began.
                base.TimerElapsed(sender, e);

                // Stop here to stop all the elapsed event / timmer. No more execution untill this timer runs
                Timer.Stop();
                // Do Execution
                try
                {
                    activityImpl.Execute();
                }
                finally
                {
                    // Start the elapsed event / timmer.
                    Timer.Start();
                }
                
            }
        }
    }
}
