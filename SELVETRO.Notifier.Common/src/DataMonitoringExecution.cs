/*
 * Groups a list of monitor results under one query type and a colour code.
 */
using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    public class DataMonitoringExecution
    {
        public string QueryType { get; set; }
        public string ColorCode { get; set; }
        public List<DataMonitorResult> MonitorGroupReport { get; set; }
    }
}
