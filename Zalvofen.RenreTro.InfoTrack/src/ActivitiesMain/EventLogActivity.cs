/*
 * Runs an event-log job on a timer. Starting the base timer is followed by initializing the
 * implementation object, and stopping is followed by disposing it. On each tick that CanExecute
 * allows, the base handler runs first, then the job runs while Timer is stopped.
 */
using System.Timers;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.EventLogSvc;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using PostSharp;
using PostSharp.Patterns.Diagnostics;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;

#pragma warning disable S1854 // Dead stores should be removed

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesMain
{
    class EventLogActivity : BaseActivity
    {
        /// <summary>
        /// Created once in the constructor and used for the object's whole lifetime.
        /// </summary>
        private readonly IActivityImpl activityImpl;

        public EventLogActivity() : base(InfotrackServiceType.EventLogActivity)
        {
            activityImpl = new EventLogActivityImpl();
        }

        [Log]
        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);

            // Initialized only after the base has started the timer.
            activityImpl.Initialize();
        }

        [Log]
        public override void StopActivity()
        {
            base.StopActivity();

            // Disposed only after the base has stopped the timer.
            activityImpl.Dispose();
        }

        [Log]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            {
                if (CanExecute())
                {
                    base.TimerElapsed(sender, e);
                    // Timer is stopped during Execute and started again afterwards.
                    Timer.Stop();
                    activityImpl.Execute();
                    Timer.Start();
                }
            }
        }
    }
}
