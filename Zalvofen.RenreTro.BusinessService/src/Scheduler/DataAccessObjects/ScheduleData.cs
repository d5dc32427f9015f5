/*
 * Holds a schedule definition as plain settable properties; no field is validated, and the
 * frequency and active-window values are stored as integers without any interpretation here.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects
{
    public class ScheduleData
    {
        public int id { set; get; }
        public string name { set; get; }
        /// <summary>
        /// environmentId is a string here, while ProcessMonitoringResultData keeps it as an int, so
        /// moving the value between them needs a conversion.
        /// </summary>
        public string environmentId { set; get; }
        public ScheduleType scheduleType { set; get; }
        public int frequencyType { set; get; }
        public int frequencyInterval { set; get; }
        public int frequencySubDayType { set; get; }
        public int frequencySubDayInterval { set; get; }
        public int frequencyRelativeInterval { set; get; }
        public int frequencyRecurrenceFactor { set; get; }
        public int activeStartDate { set; get; }
        public int activeStartTime { set; get; }
        public int activeEndDate { set; get; }
        public int activeEndTime { set; get; }
        /// <summary>
        /// activeIsAllDay is stored on its own; nothing here ties it to the active start and end
        /// times.
        /// </summary>
        public bool activeIsAllDay { set; get; }
        public string summary { set; get; }
        public int nextRunDate { set; get; }
        public int nextRunTime { set; get; }
        public string createByUserName { set; get; }
        public string createdbyDomainName { set; get; }
    }
}
