/*
 * Drives the NewRelic service on the BaseActivity timer cycle. The work is handed to a
 * NewRelicActivityImpl built around the PerfDataActivityImplV2 passed in. A tick runs only when
 * CanExecute allows it, and each run stamps LastExecutionTime before calling Execute.
 */
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.NewRelicImpl;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using PostSharp.Aspects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesMain
{
    internal class NewRelicActivity : BaseActivity
    {
        private readonly IActivityImpl activityImpl;

        /// <summary>
        /// The PerfDataActivityImplV2 comes from the caller and goes straight to
        /// NewRelicActivityImpl. StartActivity, StopActivity and CanExecute each need a NewRelic
        /// row in selvetro_analytics_services, because First throws without one.
        /// </summary>
        public NewRelicActivity(PerfDataActivityImplV2 activity) : base(AnalyticsServiceType.NewRelic)
        {
            // This class will take care of the conversion of raw data into  a format.
            activityImpl = new NewRelicActivityImpl(activity);
        }

        public override void StartActivity(int dueTime, int period)
        {
            base.StartActivity(dueTime, period);
            activityImpl.Initialize();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.NewRelic)]
        public override void StopActivity()
        {
            base.StopActivity();
            // The impl is disposed only after the timer is disposed and the row is saved as
            // stopped.
            activityImpl.Dispose();
        }

        [LogResultOrException(CaptureMode.ResultAndExecutionTime, AnalyticsServiceType.NewRelic)]
        public override void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (CanExecute())
            {
                base.TimerElapsed(sender, e);
                // The timer is paused for the whole run; it is restarted even if Execute
                // throws.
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
