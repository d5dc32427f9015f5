/*
 * Drives an AppDynamicsActivityImpl, built from the given PerfDataActivityImplV2, from the timer
 * that BaseActivity owns. StartActivity starts the base timer and then initializes the
 * implementation. StopActivity stops the base timer and then disposes the implementation. Each
 * timer tick runs Execute once, but only when CanExecute allows it.
 */
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Aspects;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using PostSharp.Extensibility;
namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    class AppDynamicsActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public AppDynamicsActivity(PerfDataActivityImplV2 activity)
            : base(AnalyticsServiceType.AppDynamics)
        {
            // Every AppDynamicsActivity gets its own implementation object, which is initialized
            // in StartActivity and disposed in StopActivity.
            this.activityImpl = new AppDynamicsActivityImpl(activity);
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        [QuickTrace(AnalyticsServiceType.AppDynamics)]
        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        [QuickTrace(AnalyticsServiceType.AppDynamics)]
        public override void StopActivity()
        {
            base.StopActivity();
            activityImpl.Dispose();
        }

        [QuickTrace(AnalyticsServiceType.AppDynamics)]
        public override void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                base.TimerElapsed(sender, e);

                // The timer is paused while Execute runs, so a slow run cannot overlap the next
                // tick. The finally block restarts it even when Execute throws.
                Timer.Stop();
                try
                {
                    activityImpl.Execute();
                }
                finally
                {
                    Timer.Start();
                }
            }
        }
    }
}
