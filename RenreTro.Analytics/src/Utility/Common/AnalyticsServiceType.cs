/*
 * Names the kinds of analytics service or activity, implicitly numbered 0 through 12.
 */
using System;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    /// <summary>
    /// Members are numbered by position, so inserting or reordering them changes serialized values.
    /// </summary>
    [Serializable]
    internal enum AnalyticsServiceType
    {
        General,
        PerfDataActivity,
        HeartBeatActivity,
        MappingActivity,
        ArtifactTrackerActivity,
        ThrottlingActivity,
        MessagingActivity,
        NewRelic,
        TrackingDataActivity,
        ReportingActivity,
        MailSender,
        AppDynamics,
        DynaTrace
    }
}
