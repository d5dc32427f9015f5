/*
 * Copies metric values from extension instances into writable Windows performance counters, then
 * zeroes each metric that was written. The counters live in a category named by the constructor
 * argument. Each call to SetCounterValues rebuilds the counter dictionary from scratch, keyed by
 * metric and instance name. A metric whose counter cannot be created or written is logged and
 * skipped, and the remaining metrics are still processed.
 */
using AppDynamics.Extension.SDK.Model;
using System.Collections.Generic;
using System.Diagnostics;
using System;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity.Handlers
{
    public class PerformanceCounterHandler
    {
        #region Variables
        private const string className = "PerformanceCounterHandler";
        private IDictionary<string, PerformanceCounter> _counters;
        readonly string _categoryName = "AppDynamics Extension Object";
        #endregion

        #region Constructor
        public PerformanceCounterHandler(string extensionName)
        {
            // The caller's extension name replaces the field's initial category name.
            _categoryName = extensionName;
        }
        #endregion

        #region Private Methods
        internal void SetCounterValues(List<ExtensionInstance> listExtensionInstance)
        {
            // Locks on the list object itself, so it only excludes other code that locks the same
            // list.
            lock (listExtensionInstance)
            {
                // A fresh dictionary on every call drops the counters kept from the previous call.
                _counters = new Dictionary<string, PerformanceCounter>();
                foreach (ExtensionInstance extensionInstance in listExtensionInstance)
                {
                    foreach (ExtensionMetric extensionMetric in extensionInstance.ListExtensionMetrics)
                    {
                        try
                        {
                            PerformanceCounter perfCounterNew = new PerformanceCounter(_categoryName, extensionMetric.MetricName, extensionInstance.InstanceName, false);
                            // A repeated metric and instance pair, e.g. "CPU-Web1" twice, throws
                            // on Add; the catch below logs it and that metric keeps its value.
                            _counters.Add(extensionMetric.MetricName + "-" + extensionInstance.InstanceName, perfCounterNew);
                            PerformanceCounter perfCounter = _counters[extensionMetric.MetricName + "-" + extensionInstance.InstanceName];
                            perfCounter.ReadOnly = false;
                            perfCounter.RawValue = extensionMetric.Value;
                            // Zeroing happens only after the raw value is written, so a metric
                            // whose write failed keeps its value for a later call.
                            extensionMetric.Value = 0;
                        }
                        catch (Exception ex)
                        {
                            LogInfo("SetCounterValues", ex.Message);
                        }
                        
                    }
                }
            }
        }

        private void LogInfo(string methodName, string message)
        {
            // Produces text such as "PerformanceCounterHandler:SetCounterValues.<message>".
            Logger.Info(AnalyticsServiceType.AppDynamics, string.Format(string.Format("{0}:{1}.{2}",className, methodName, message)));
        }
        #endregion
    }
}
