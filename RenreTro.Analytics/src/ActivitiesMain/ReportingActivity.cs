using Zalvofen.RenreTro.Analytics.ActivitiesImpl.Reporting;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    /// <summary>
    ///     Reporting service &amp; activity.
    /// </summary>
    internal class ReportingActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        #region Constructors
        public ReportingActivity() : base(AnalyticsServiceType.ReportingActivity)
        {

            activityImpl = new ReportingActivityImpl();


        }
        #endregion

        #region Public Methods

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            // The implementation is initialized only after the base class has set up the timer, so
            // a tick could arrive before Initialize finishes.
            activityImpl.Initialize();
        }

        public override void StopActivity()
        {

            base.StopActivity();
            activityImpl.Dispose();
        }


        public override void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            if (CanExecute())
            {
                base.TimerElapsed(sender, e);
                // Stopping the timer while Execute runs keeps ticks from overlapping, so a long
                // run is never entered twice at once.
                Timer.Stop();

                try
                {
                    activityImpl.Execute();
                }
                finally
                {
                    // Restarting only after Execute returns means the next run waits a full period
                    // from the end of this one; the timer restarts even if Execute throws.
                    Timer.Start();
                }
            }

        }
        #endregion
    }
}
