/*
 * Metric and time window that GetMetricsCount turns into a UTC filter.
 */
using System;

namespace SELVETRO.Common.Azure.Models
{
    public class MetricsCountCriteria
    {
        public LogicAppsFilterMetrics Metric { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }
}
