/*
 * Property classes shaped like custom metric payloads. One describes a metric with its display
 * name, unit, dimensions and types. The others group data points by timeseries id and dimension
 * values.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class DynatraceCustomMetrics
    {
        public string displayName { set; get; }
        public string unit { set; get; }
        public string[] dimensions { set; get; }
        public string[] types { set; get; }
    }
    internal class CustomMetricsDataPoints
    {
        public string timeseriesId { set; get; }
        public Dictionary<string, string> dimensions { set; get; }
        /// <summary>
        /// Each double array holds one data point. Its layout is fixed by whoever fills it.
        /// </summary>
        public List<double[]> dataPoints { set; get; }
    }

    internal class DataPointValues
    {
        /// <summary>
        /// A public field, unlike the properties around it.
        /// </summary>
        public string type;
        public List<CustomMetricsDataPoints> series { set; get; }
    }
}
