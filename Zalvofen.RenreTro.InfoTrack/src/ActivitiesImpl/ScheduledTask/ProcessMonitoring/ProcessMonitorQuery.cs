/*
 * Holds the settings of one process monitoring query as public auto-properties with no logic, so
 * each value keeps its type's default until set.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring
{
    internal class ProcessMonitorQuery
    {
        #region Properties
        public string environmentId { get; set; }
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        public ProcessMonitorPortType portType { get; set; }
        public int portId { get; set; }

        public string portName { get; set; }

        public string portUrl { get; set; }

        /// <summary>
        /// minMessage pairs with minMessagesOperator below, and neither is checked here.
        /// </summary>
        public int minMessage { get; set; }

        public bool isSendPortDynamci { get; set; }


        public MinMessagesOperator minMessagesOperator { get; set; }
        #endregion
    }

}
