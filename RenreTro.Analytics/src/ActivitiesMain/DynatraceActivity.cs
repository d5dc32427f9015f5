using Zalvofen.RenreTro.Analytics.ActivitiesImpl.DynaTraceActivity;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// This method is used to get the all the proceesed messages for each Dyna trace monitoring Server.
    /// </summary>
    internal class DynatraceActivity : BaseActivity
    {
        /// <summary>
        /// Wraps the performance data job passed in, so its output can be forwarded through
        /// DynTraceActivityImpl.
        /// </summary>
        private readonly IActivityImpl activityImpl;
        public DynatraceActivity(PerfDataActivityImplV2 activity) : base(AnalyticsServiceType.DynaTrace)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new DynTraceActivityImpl(activity);
        }

        public override void StartActivity(int dueTime, int period)
        {
            // Starts the timer and marks the service running before the job is initialized.
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.DynaTrace)]
        public override void StopActivity()
        {
            base.StopActivity();
            // Disposes the job only after the timer is gone and the stopped state is saved.
            activityImpl.Dispose();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.DynaTrace)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                base.TimerElapsed(sender, e);
                // Pausing the timer keeps one Execute at a time; the timer is started again
                // even when Execute throws.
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
