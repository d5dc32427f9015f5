/*
 * Holds one run of a schedule as plain properties with no logic.
 */
using System;


namespace Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects
{
    public class ScheduleActivityData
    {
        public int id { set; get; }
        public int scheduleId { set; get; }
        /// <summary>
        /// Next run date and time are integers, while the submit and execution times are DateTime
        /// values.
        /// </summary>
        public int nextRunDate { set; get; }
        public int nextRunTime { set; get; }
        public DateTime submitDate { set; get; }
        public DateTime executionStart { set; get; }
        public DateTime executionComplete { set; get; }
    }
}
