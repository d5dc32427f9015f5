/*
 * Records one run of a schedule, linked by scheduleId, with its next run date and time as integers
 * and its submit, start and completion times as DateTime values.
 */
using System;


namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects
{
    public class ScheduleActivityData
    {
        public int id { get; set; }
        public int scheduleId { get; set; }
        public int nextRunDate { get; set; }
        public int nextRunTime { get; set; }
        public DateTime submitDate { get; set; }
        public DateTime executionStart { get; set; }
        public DateTime executionComplete { get; set; }
    }
}
