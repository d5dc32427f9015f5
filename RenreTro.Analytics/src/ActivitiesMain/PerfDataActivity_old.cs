/*
 * Runs counter collection on the base activity's schedule and hands loading and sampling to a
 * PerfDataActivityImpl_old, which calls back into this activity for CanExecute. Starting starts
 * the base first and then initializes the implementation. Stopping stops the base first and then
 * disposes the implementation's timers.
 */
using System.Timers;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Aspects;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    class PerfDataActivity_old : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        public PerfDataActivity_old():base(AnalyticsServiceType.PerfDataActivity)
        {
            this.activityImpl = new PerfDataActivityImpl_old(this);
        }

        [ExceptionHandler]
        [EventLogHandler]
        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        [ExceptionHandler]
        [EventLogHandler]
        public override void StopActivity()
        {
            base.StopActivity();
            activityImpl.Dispose();
        }

        [ExceptionHandler]
        [EventLogHandler]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Returns before the base handler runs when the activity may not execute.
            if (!CanExecute())
                return;

            base.TimerElapsed(sender, e);

            // Stopping the timer during Execute prevents overlapping collection runs; Start runs
            // even if Execute throws.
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
