/*
 * Drives a PerfDataActivityImpl from the base class timer. Initialize follows base start, Dispose
 * follows base stop, and each tick allowed by CanExecute calls Execute with the timer paused.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class PerfDataActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public PerfDataActivity() : base(InfotrackServiceType.PerfDataActivity)
        {
            activityImpl = new PerfDataActivityImpl();
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        public override void StopActivity()
        {
            base.StopActivity();
            activityImpl.Dispose();
        }

        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // When CanExecute is false, the tick skips base handling and Execute.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // Pausing here stops ticks from piling up during a long Execute, and restarting resets
            // the countdown to a full interval.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
