/*
 * Schedules a CreateMailActivityImpl under the CreateMailActivity service type. Base start and
 * stop come first, then the implementation's Initialize or Dispose, and timer ticks that pass
 * CanExecute run Execute.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using Timer = System.Timers.Timer;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    internal class CreateMailActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public CreateMailActivity() : base(InfotrackServiceType.CreateMailActivity)
        {
            activityImpl = new CreateMailActivityImpl();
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
            // A rejected tick returns before the base handler runs and leaves the timer untouched.
            if (!CanExecute())
                return;
            base.TimerElapsed(sender, e);
            // Execute runs with the timer stopped, so two runs never overlap, and the next
            // interval starts only after it returns.
            Timer.Stop();
            activityImpl.Execute();
            Timer.Start();
        }
    }
}
