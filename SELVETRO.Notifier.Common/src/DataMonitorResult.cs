/*
 * Holds one data-monitor outcome as a flat record: identifiers, schedule name, date range, warning
 * and error thresholds with their operators, the actual count, query details, an optional
 * composite filter, and status, result and exception text. Every value except the filter is a
 * string, so counts and dates arrive unparsed and any numeric comparison needs conversion by the
 * caller.
 */
namespace SELVETRO.Notifier.Common
{
    public class DataMonitorResult
    {
        public string Id { get; set; }
        public string ScheduleId { get; set; }
        public string scheduleActivityId { get; set; }
        public string dataMonitorTaskId { get; set; }
        public string scheduleName { get; set; }
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public string messageWarningCount { get; set; }
        public string messageWarningOperator { get; set; }
        public string messageErrorCount { get; set; }
        public string messageErrorOperator { get; set; }
        public string actualCount { get; set; }
        public string queryType { get; set; }
        public string querySubType { get; set; }
        public string dateRangeColumnName { get; set; }
        public CompositeFilter compositeFilter { get; set; }
        public string monitorStatus { get; set; }
        public string monitorResult { get; set; }
        public string exception { get; set; }
        public string sendDetailInNotification { get; set; }
        public string isTaskActionTaken { get; set; }
        public string executionId { get; set; }

        public DataMonitorResult()
        {

        }
    }
}
