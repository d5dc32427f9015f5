using Zalvofen.RenreTro.Analytics.ActivitiesImpl.MessagingActivity;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    /// This method is used to get the messages for the Orchestrations.
    /// </summary>
    internal class MessagingActivity : BaseActivity
    {
        /// <summary>
        /// Runs MessagingActivityImpl on each tick that passes the database, active-node and pause
        /// checks.
        /// </summary>
        private readonly IActivityImpl activityImpl;
        
        public MessagingActivity() : base(AnalyticsServiceType.MessagingActivity)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new MessagingActivityImpl();
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // The timer is running before Initialize, so a short dueTime can let a tick reach
            // Execute early.
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.MessagingActivity)]
        public override void StopActivity()
        {
            base.StopActivity();
            // Disposing after the base stop means the stopped state is saved even if Dispose
            // throws.
            activityImpl.Dispose();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.MessagingActivity)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                // The execution time is stamped first and the timer is then paused so runs do not
                // overlap.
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
