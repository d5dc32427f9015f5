/*
 * Runs the heartbeat work on the base activity's timer. Starting initializes the implementation
 * after the base starts, and stopping disposes it after the base stops. Each tick stops the timer
 * while Execute runs and then restarts it.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.HeartBeat;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class HeartBeatActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public HeartBeatActivity() : base(InfotrackServiceType.HeartBeatActivity)
        {
            activityImpl = new HeartBeatActivityImpl();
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
            // When CanExecute returns false, the tick is ignored and the timer keeps running.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // Stopping first means the next interval is counted from when Execute finishes.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
