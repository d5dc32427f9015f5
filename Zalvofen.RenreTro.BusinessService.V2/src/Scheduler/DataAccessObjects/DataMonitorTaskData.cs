/*
 * Extends DataMonitorTask with a settable integer id, an alarm id string and an integer schedule
 * id.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects
{
    public class DataMonitorTaskData : DataMonitorTask
    {
        public int id { get; set; }

        public string alarmId { get; set; }

        public int scheduleId { get; set; }
    }
}
