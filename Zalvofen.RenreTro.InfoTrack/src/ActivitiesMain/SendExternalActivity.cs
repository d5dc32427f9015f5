/*
 * Runs a SendExternalActivityImpl on the base class timer under the SendExternalActivity service
 * type. Initialize and Dispose are called after the base start and stop, and each permitted tick
 * executes the implementation once.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SendExternal;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class SendExternalActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public SendExternalActivity() : base(InfotrackServiceType.SendExternalActivity)
        {
            activityImpl = new SendExternalActivityImpl();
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
            // Ticks refused by CanExecute end here, with no base handling and no Execute.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // The timer is stopped for the length of Execute and started again afterward, so the
            // next tick comes one full period after the send finishes.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
