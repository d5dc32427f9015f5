/*
 * Two internal enums: one names kinds of service activity with fixed numbers 0 to 14, and the
 * other names purge policy data categories numbered by their position.
 */
using System;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{ 
    /// <summary>
    /// Enum holding the service types available in infotrack service.
    /// </summary>
    [Serializable]
    enum InfotrackServiceType
    {
        /// <summary>
        /// Each member has an explicit number, so its value stays the same if members are
        /// reordered.
        /// </summary>
        General = 0,
        EventLogActivity = 1,
        PurgeActivity = 2,
        CreateMailActivity = 3,
        SendMailActivity = 4,
        PerfDataActivity = 5,
        BHMActivity = 6,
        SendExternalActivity = 7,
        ThrottlingActivity = 8,
        HeartBeatActivity = 9,
        ServiceBusActivity = 10,
        ScheduledTaskActivity = 11,
        SystemAlertActivity = 12,
        ProcessMonitor = 13,
        DataMonitoring = 14
    }
    enum PurgePolicyEnum
    {
        /// <summary>
        /// Event Log entries,
        /// </summary>
        EventLog = 0,

        /// <summary>
        /// A member without an initializer takes the previous value plus one, so GovernanceAudit is
        /// 1 and BizTalkReporting is 13; inserting a member shifts every later value.
        /// </summary>
        GovernanceAudit,

        BizTalkHealthMonitor,

	    AlertNotification,

        Throttling,

        MonitoringDashboard,

        MonitoringLogState,

        MonitoringLogThreshold,

        ProcessMonitoring,

        PerformanceAnalyzer,

        LiveFeed,

        TrackingData,

        DBCache,

        BizTalkReporting
    }
}
