/*
 * Adds a numeric id, an alarm id and a schedule id to the data monitor task entity; the scheduler
 * mapper fills alarmId from a database lookup.
 */
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;

namespace Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects
{
    public class DataMonitorTaskData : EntityObjects.DataMonitorTask
    {
        #region Public Properties
        public int id { get; set; }
        public string alarmId { get; set; }
        public int scheduleId { get; set; }

        #endregion Public Properties
    }//Class End
}
