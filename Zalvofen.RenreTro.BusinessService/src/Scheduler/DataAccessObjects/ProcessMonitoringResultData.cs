/*
 * Carries the outcome of one monitoring check as plain properties, with no logic tying the fields
 * together.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;


namespace Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects
{
    public class ProcessMonitoringResultData
    {
        public int processMonitorTaskId { set; get; }
        public int environmentId { set; get; }
        public DateTime fromDate { set; get; }
        public DateTime toDate { set; get; }
        /// <summary>
        /// Expected and actual counts are stored as given; nothing here compares them or derives
        /// monitorStatus from them.
        /// </summary>
        public int expectedCount { set; get; }
        public int actualCount { set; get; }
        public string portName { set; get; }
        public string portUrl { set; get; }
        public ProcessMonitorPortType portType { set; get; }
        public ProcessMonitoringStatus monitorStatus { set; get; }
        public string monitorResult { set; get; }
        public string exception { set; get; }
    }
}
