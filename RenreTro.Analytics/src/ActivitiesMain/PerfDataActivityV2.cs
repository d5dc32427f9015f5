using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using System.Timers;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// Passes itself to PerfDataActivityImplV2, and that same implementation is shared with the
    /// Dynatrace and NewRelic activities through their constructors.
    /// </summary>
    internal class PerfDataActivityV2 : BaseActivity
    {
        /// <summary>
        /// This field is internal rather than private, so other types in the assembly can reach the
        /// job.
        /// </summary>
        internal readonly IActivityImpl activityImpl;
        /// <summary>
        /// This method is used to monitor for the End to End Monitoring performances.
        /// </summary>
        public PerfDataActivityV2() : base(AnalyticsServiceType.PerfDataActivity)
        {
            activityImpl = new PerfDataActivityImplV2(this);
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // The base call starts the timer before Initialize, so a short due time could fire a
            // tick before the job is ready.
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.PerfDataActivity)]
        public override void StopActivity()
        {
            base.StopActivity();
            // Disposing here may affect other activities that were built from the same
            // implementation.
            activityImpl.Dispose();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.PerfDataActivity)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                // The execution time is stamped before the job runs, so it records when the
                // attempt started, not when it finished.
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
