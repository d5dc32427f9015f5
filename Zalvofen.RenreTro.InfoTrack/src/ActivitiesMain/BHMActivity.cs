/*
 * Runs a BHMActivityImpl on a schedule. StartActivity and StopActivity first call the base class,
 * then initialize or dispose the implementation, and each timer tick runs Execute once.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.BHMSvc;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class BHMActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public BHMActivity() : base(InfotrackServiceType.BHMActivity)
        {
            activityImpl = new BHMActivityImpl();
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
            // Stopping the timer keeps Elapsed from firing again while Execute runs, and Start
            // restarts the interval, so the period counts from the end of each run.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
