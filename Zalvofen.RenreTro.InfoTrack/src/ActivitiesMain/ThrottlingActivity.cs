/*
 * Drives the throttling implementation from the base activity's timer: the constructor creates a
 * ThrottlingActivityImpl, start initializes it after the base start, each elapsed tick passes the
 * CanExecute check and then runs Execute, and stop disposes it after the base stop.
 */
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using System.Threading;
using System.Timers;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class ThrottlingActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public ThrottlingActivity()
            : base(Utility.Common.InfotrackServiceType.ThrottlingActivity)
        {
            activityImpl = new ThrottlingActivityImpl();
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
            // The timer is paused while Execute runs so the next tick cannot overlap this run; if
            // Execute throws, Start is not reached and the timer stays stopped.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
