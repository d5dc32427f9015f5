/*
 * Schedules a SystemAlertActivityImpl as the SystemAlertActivity service. Base start and stop come
 * before the implementation's Initialize and Dispose, and each timer tick that CanExecute allows
 * performs one Execute.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SystemAlert;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class SystemAlertActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public SystemAlertActivity() : base(InfotrackServiceType.SystemAlertActivity)
        {
            activityImpl = new SystemAlertActivityImpl();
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
            // A false result from CanExecute ends the tick before base handling or Execute.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // Pausing the timer stops a new tick from starting a second alert run while Execute
            // runs, and restarting it resets the interval.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
