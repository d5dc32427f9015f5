/*
 * Carries one monitoring outcome for a task in an environment over a fromDate to toDate window,
 * pairing an expected and an actual count for a single port with its status, result text and any
 * exception text.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;


namespace Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects
{
    public class ProcessMonitoringResultData
    {
        public int processMonitorTaskId { get; set; }
        public int environmentId { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        public int expectedCount { get; set; }
        public int actualCount { get; set; }
        public string portName { get; set; }
        public string portUrl { get; set; }
        public ProcessMonitorPortType portType { get; set; }
        public ProcessMonitoringStatus monitorStatus { get; set; }
        public string monitorResult { get; set; }
        public string exception { get; set; }
    }
}
