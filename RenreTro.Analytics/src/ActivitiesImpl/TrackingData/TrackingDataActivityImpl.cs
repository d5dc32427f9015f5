/*
 * Runs periodic tracking-data collection for each configured environment. It keeps a cached list
 * of expanded counters that the collection step uses to map query results to stored counter ids.
 * Initialize must run first: it starts a 15-minute timer that rebuilds the cache, rebuilds it once
 * right away, and sets the start of the first collection window. Each Execute call sets the window
 * end to five minutes before the current minute and passes the window and cache to
 * TrackingFunctions.Process for every licensed environment. That end then becomes the next
 * window's start.
 */
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System;
using System.Collections.Generic;
using System.Timers;
using Zalvofen.RenreTro.Analytics.ActivitiesMain;
using Zalvofen.RenreTro.Analytics.Interfaces;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.TrackingData
{
    class TrackingDataActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Cached expanded counters, replaced as a whole by MaintainExpandedList and handed to
        /// TrackingFunctions.Process as the lookup table for counter ids; it stays empty until the
        /// first rebuild succeeds.
        /// </summary>
        List<in_DtaCounters_Expanded> expandedCountersList = new List<in_DtaCounters_Expanded>();
        private const string className = "TrackingDataActivityImpl";
        private Timer maintainExpandedListTimer;
        TrackingDataActivity trackingDataActivity;
        /// <summary>
        /// Start of the next collection window; set to currentRunTime at the end of each Execute so
        /// consecutive windows meet without gaps.
        /// </summary>
        DateTime previousRunTime;
        DateTime currentRunTime;
        public TrackingDataActivityImpl(TrackingDataActivity trackingDataActivity)
        {
            this.trackingDataActivity = trackingDataActivity;
        }
        public void Initialize()
        {
            //Initialize Dta counters Maintainance Timer Every 15 minutes
            maintainExpandedListTimer = new Timer(15 * 60 * 1000) { Enabled = true, AutoReset = true };
            maintainExpandedListTimer.Elapsed += MaintainExpandedList;

            //Call the method right away on initialization
            MaintainExpandedList(null, null);

            // Clears the seconds field (milliseconds are kept) and steps back five minutes; for
            // 10:17:42 UTC this gives 10:12, so previousRunTime, the start of the first Execute
            // window, becomes 10:02.
            currentRunTime = DateTime.UtcNow;
            currentRunTime = currentRunTime.AddSeconds(-1 * currentRunTime.Second);
            currentRunTime = currentRunTime.AddMinutes(-5);
            previousRunTime = currentRunTime.AddMinutes(-10);
        }

        public void Execute()
        {
            // Same rounding as in Initialize, so each window ends five minutes behind the current
            // minute.
            currentRunTime = DateTime.UtcNow;
            currentRunTime = currentRunTime.AddSeconds(-1 * currentRunTime.Second);
            currentRunTime = currentRunTime.AddMinutes(-5);
            LogInfo("Execute", string.Format("Collecting Tracking Data for interval {0} to {1}", previousRunTime.ToString(), currentRunTime.ToString()));

            List<BizTalkEnvironmentSetting> allEnvironment = (List<BizTalkEnvironmentSetting>)B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            foreach (var environment in allEnvironment)
            {
                // An environment is skipped, with a warning, when its license is inactive, when no
                // feature policy is returned, or when that policy denies analytics access.
                if (!environment.isLicenseActive)
                {
                    LogWarning("Execute", string.Format("Environment({0}) do not have a valid license. Hence no tracking data collection performed",
                        environment.name));
                    continue;
                }

                var canEnvironmentHaveAnalytics = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
                if (canEnvironmentHaveAnalytics == null)
                {
                    LogWarning("Execute", string.Format("Environment({0}) do not have a valid license policy. Hence no tracking data collection performed", environment.name));
                    continue;
                }
                if (!canEnvironmentHaveAnalytics.canAccessAnalyticSection)
                {
                    LogWarning("Execute", string.Format("Environment({0}) do not have a valid license policy to collect tracking data. Hence no tracking data collection performed", environment.name));
                    continue;
                }

                TrackingDataFunctions.TrackingFunctions.Process(environment, expandedCountersList, previousRunTime, currentRunTime);
            }
            // Runs after the loop regardless of skipped or failed environments, so an interval
            // missed by one environment is not collected for it later.
            previousRunTime = currentRunTime;
        }
        private void MaintainExpandedList(object source, ElapsedEventArgs e)
        {
            // When the owning activity reports it cannot execute, the current cache is left as is;
            // this also applies to the immediate call from Initialize.
            if (!trackingDataActivity.CanExecute())
            {
                return;
            }
            // The timer is stopped while the list rebuilds so a slow rebuild cannot overlap the
            // next tick. If the rebuild throws, the exception is rethrown and the timer is still
            // restarted, so periodic refresh continues.
            maintainExpandedListTimer.Stop();
            try
            {
                lock (expandedCountersList)
                {
                    // MaintainDtaCounters stores any newly found expanded counters and returns the
                    // full list read back from the database.
                    expandedCountersList = TrackingDataFunctions.TrackingFunctions.MaintainDtaCounters();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                maintainExpandedListTimer.Start();
            }
        }

        public void Dispose()
        {            
        }

        #region Logging

        /// <summary>
        /// Each helper logs under the tracking-data service type with the prefix
        /// "TrackingDataActivityImpl:method." before the message.
        /// </summary>
        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private void LogError(string methodName, string message)
        {
            Logger.Error(AnalyticsServiceType.TrackingDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
        #endregion logging
    }
}
