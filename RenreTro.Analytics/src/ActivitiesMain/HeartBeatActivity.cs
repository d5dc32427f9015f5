using Zalvofen.RenreTro.Analytics.ActivitiesImpl.HeartBeat;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// This is Service is for monitoring for all the health monitoring checks. 
    /// </summary>
    internal class HeartBeatActivity : BaseActivity
    {
        /// <summary>
        /// Runs HeartBeatActivityImpl; CanExecute lets this activity run on every node, not only
        /// the active one.
        /// </summary>
        private readonly IActivityImpl activityImpl;
        
        public HeartBeatActivity() : base(AnalyticsServiceType.HeartBeatActivity)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new HeartBeatActivityImpl();
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // Initialize is called only after the service row is marked running and the timer has
            // started.
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.HeartBeatActivity)]
        public override void StopActivity()
        {
            base.StopActivity();
            // The timer is disposed first, so the heartbeat job stops receiving new ticks before
            // it is released.
            activityImpl.Dispose();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.HeartBeatActivity)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                // The execution time is recorded before Execute runs, so it shows when the last
                // heartbeat started.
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
