/*
 * Holds one process monitor task as settable properties with no logic, tied to a schedule through
 * scheduleId.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;


namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects
{
    public class ProcessMonitorTaskData
    {        
        public int id { get; set; }
        public string name { get; set; }
        public string alarmId { get; set; }
        public int scheduleId { get; set; }
        public int messageCount { get; set; }
        public MinMessagesOperator messageOperator { get; set; }
        public ProcessMonitorPorts monitoringPorts { get; set; }
        /// <summary>
        /// Timestamps are strings, not DateTime, so their format and any parsing are up to the code
        /// that fills them.
        /// </summary>
        public string dateCreated { get; set; }
        public string dateModified { get; set; }
    }
}
