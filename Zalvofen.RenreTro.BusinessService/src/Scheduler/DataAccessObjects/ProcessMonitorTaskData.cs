/*
 * Holds one process monitor task as plain settable properties with no logic or validation; each
 * value is whatever the caller assigns.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;


namespace Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects
{
    public class ProcessMonitorTaskData
    {
        public int id { set; get; }
        public string name { set; get; }
        public string alarmId { set; get; }
        public int scheduleId { set; get; }
        public int messageCount { set; get; }
        public MinMessagesOperator messageOperator { set; get; }
        public ProcessMonitorPorts monitoringPorts { set; get; }
        /// <summary>
        /// Both dates are strings, so no parsing or format check happens here.
        /// </summary>
        public string dateCreated { set; get; }
        public string dateModified { set; get; }
    }
}
