/*
 * Wraps a PurgeDataActivityImpl in a timed activity. Each start or stop passes through to the base
 * class before touching the implementation, and ticks that pass CanExecute run one Execute between
 * Timer.Stop and Timer.Start.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PurgeDataSvc;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class PurgeActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public PurgeActivity() : base(InfotrackServiceType.PurgeActivity)
        {
            activityImpl = new PurgeDataActivityImpl();
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        public override void StopActivity()
        {
            // Base shutdown runs before the implementation is disposed.
            base.StopActivity();
            activityImpl.Dispose();
        }

        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // With the timer stopped, no other Elapsed event can start a second purge while this
            // one runs.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
