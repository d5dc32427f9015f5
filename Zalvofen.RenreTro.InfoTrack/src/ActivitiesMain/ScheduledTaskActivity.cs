/*
 * Runs the scheduled-task work on the base class's timer and database checks, handing setup, each
 * run and teardown to ScheduledTaskActivityImpl.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class ScheduledTaskActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public ScheduledTaskActivity() : base(InfotrackServiceType.ScheduledTaskActivity)
        {
            activityImpl = new ScheduledTaskActivityImpl();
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
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // The timer stays stopped while Execute runs so a long run cannot overlap the next
            // tick, and restarting it afterwards puts the next run one full interval after this
            // one ends.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
