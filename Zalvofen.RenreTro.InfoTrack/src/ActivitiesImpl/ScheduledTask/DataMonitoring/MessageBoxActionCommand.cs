/*
 * Holds the three lowercase command strings for message box actions: resume, suspend and
 * terminate.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring
{
    internal struct MessageBoxActionCommand
    {
        /// <summary>
        /// The values are lowercase, so callers that compare with ordinal equality must use this
        /// exact casing.
        /// </summary>
        internal const string RESUME = "resume";
        internal const string SUSPEND = "suspend";
        internal const string TERMINATE = "terminate";
    }
}
