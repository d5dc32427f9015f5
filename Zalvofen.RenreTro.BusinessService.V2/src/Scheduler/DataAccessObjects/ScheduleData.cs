/*
 * Describes a schedule as plain properties: its type, a set of integer frequency fields, an active
 * window split into date and time integers, an all-day flag, the next run point and the creating
 * user's name and domain.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects
{
    public class ScheduleData
    {
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// environmentId is a string here while ProcessMonitoringResultData holds it as an int, so
        /// values moving between the two need converting.
        /// </summary>
        public string environmentId { get; set; }
        public ScheduleType scheduleType { get; set; }
        public int frequencyType { get; set; }
        public int frequencyInterval { get; set; }
        public int frequencySubDayType { get; set; }
        public int frequencySubDayInterval { get; set; }
        public int frequencyRelativeInterval { get; set; }
        public int frequencyRecurrenceFactor { get; set; }
        public int activeStartDate { get; set; }
        public int activeStartTime { get; set; }
        public int activeEndDate { get; set; }
        public int activeEndTime { get; set; }
        public bool activeIsAllDay { get; set; }
        public string summary { get; set; }
        public int nextRunDate { get; set; }
        public int nextRunTime { get; set; }
        public string createByUserName { get; set; }
        public string createdbyDomainName { get; set; }
    }
}
