/*
 * Connects a SendMailActivityImpl to the base class scheduling. Starting calls the base, then
 * Initialize; stopping calls the base, then Dispose; and a tick approved by CanExecute runs
 * Execute while the timer is paused.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Send;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class SendMailActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public SendMailActivity() : base(InfotrackServiceType.SendMailActivity)
        {
            activityImpl = new SendMailActivityImpl();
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
            // This gate comes before the base handler, so a refused tick does nothing.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // Stop and Start around Execute keep runs from overlapping and measure the period from
            // the end of each run.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
