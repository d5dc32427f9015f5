/*
 * Feeds Dynatrace with performance-counter data for the analytics service. Initialize loads the
 * Dynatrace configuration into a static field and, when both key and tenant id are set, builds the
 * plugin, gathers enabled counters of licensed environments and registers one custom metric per
 * distinct category and counter name. Execute then, for each environment row in the analytics
 * database that passes its license check, turns the last collection held by the
 * PerfDataActivityImplV2 passed to the constructor into data points and pushes them in batches of
 * 30. Initialize must run before Execute, because Execute uses the configuration and plugin that
 * Initialize sets.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using PostSharp.Aspects;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.DynaTrace;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.DynaTraceActivity
{
    internal class DynTraceActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Refreshed at the start of each Execute and searched by IsLicenseActive.
        /// </summary>
        private static BizTalkEnvironmentSettings _environments;
        /// <summary>
        /// Static, so a configuration loaded by any instance's Initialize is seen by every
        /// instance.
        /// </summary>
        private static DynatraceConfiguration dynatraceConfiguration = new DynatraceConfiguration();
        /// <summary>
        /// Rebuilt from scratch by each LoadPerfCounterData call.
        /// </summary>
        internal List<in_PerfCounterData> perfCounters = new List<in_PerfCounterData>();
        /// <summary>
        /// Holds the current slice of up to 30 readings while DynatraceDataPointFormat runs.
        /// </summary>
        internal List<in_PerfCounterData> perfData = new List<in_PerfCounterData>();
        /// <summary>
        /// Supplies lastCollection, the readings pushed on each Execute.
        /// </summary>
        PerfDataActivityImplV2 customMetricsData;
        DynaTracePlugin dynaTracePlugin;
        private const string metricType = "RenreTroCustomMetrics";
        private const string className = "DynTraceActivityImpl";
        public DynTraceActivityImpl(PerfDataActivityImplV2 activity)
        {
            customMetricsData = activity;
        }
        public void Dispose()
        {
        }

        public void Execute()
        {
            // Same check as Initialize, so nothing is fetched or pushed when the key or tenant id
            // is missing.
            if (!string.IsNullOrEmpty(dynatraceConfiguration?.apiKey) && !string.IsNullOrEmpty(dynatraceConfiguration?.tenantId))
            {
                // Loaded before the loop so IsLicenseActive judges each environment on the current
                // license state.
                _environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
                LogInfo("Execute", "Dynatrace Execute Begin");
                using (var ctx = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                {
                    foreach (var ctxenv in ctx.selvetro_admin_BizTalkEnvironments)
                    {
                        //By Pass this dynatrace data pushing for the environment 
                        //if not have license policy to push messageflow
                        if (!IsLicenseActive(ctxenv.EnvironmentId))
                            continue;

                        // lastCollection is not filtered by environment here; each environment
                        // that passes the check pushes the whole list.
                        var lastCollectedPerfData = customMetricsData.lastCollection;
                        DynatraceDataPointFormat(lastCollectedPerfData);
                    }
                }
            }
            else
            { 
               LogInfo("Execute", "Dynatrace environment details not passed");
            }
        }

        public void Initialize()
        {
            // Replaces the shared configuration on every Initialize, so a cleared key or tenant id
            // disables later Execute calls too.
            dynatraceConfiguration = B360Database.AdminDb.GetDynatraceConfiguration();
            if (!string.IsNullOrEmpty(dynatraceConfiguration?.apiKey) && !string.IsNullOrEmpty(dynatraceConfiguration?.tenantId))
            {
                dynaTracePlugin = new DynaTracePlugin(dynatraceConfiguration);
                // The rebuilt counter list feeds FetchPerformanceCounter, which registers the
                // metric definitions.
                var envSettings = LoadPerfCounterData();
                FetchPerformanceCounter(envSettings);
            }
            else
            {
                LogInfo("Iniialize", "Dynatrace environment details not passed");
            }
        }

        private List<in_PerfCounterData> LoadPerfCounterData()
        {
            // An environment is skipped unless it has an active license, a non-null feature set
            // and analytics-section access; Execute's own check uses canAccessAnalyticNewRelic
            // instead.
            var envSettings = B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            //Resetting the Perfcounters for latest configuration
            lock (perfCounters)
                perfCounters = new List<in_PerfCounterData>();
            foreach (var config in envSettings)
            {
                if (!config.isLicenseActive)
                {
                    LogWarning("LoadPerfCounterData", $"Environment({config.name}) do not have a valid license. Hence no analytics collection performed");
                    continue;
                }

                //Adding license policy for DynaTrace Custom Metrics and Data points collection.
                var featureAccess = LicenseChecks.GetFeaturesAccessForEnvironment(config);
                if (featureAccess == null)
                {
                    LogWarning("LoadPerfCounterData", $"Environment({config.name}) do not have a valid license policy. Hence no analytics collection performed");
                    continue;
                }

                if (!featureAccess.canAccessAnalyticSection)
                {
                    LogWarning("LoadPerfCounterData", $"Environment({config.name}) do not have a valid license policy to collect analytics data. Hence no analytics collection performed");
                    continue;
                }

                // Only entries that are enabled and not locked are turned into counter data.
                var counters = Utility.Database.B360Database.PerfDataDB.GetPerfCounterExpandedList(config.id);
                foreach (var item in counters)
                {
                    if (item.IsEnabled && !item.IsLocked)
                    {
                        in_PerfCounterData perfdata = null;
                        // If building the entry throws, MarkCounterLockStatus records the error
                        // text with true for the counter, and the entry is left out of the list.
                        try
                        {
                            perfdata = new in_PerfCounterData()
                            {
                                ServerName = item.ServerName,
                                CategoryName = item.CategoryName,
                                InstanceName = item.InstanceName,
                                CounterName = item.CounterName,
                                Unit =item.Unit
                            };
                        }
                        catch (Exception ex)
                        {
                            Utility.Database.B360Database.PerfDataDB.MarkCounterLockStatus(item.PerfCounterExpandedId, ex.Message, true);
                            LogInfo("LoadPerfCounterDynaTrace", "Counter: " + item.ServerName + " : " + item.CategoryName + " : " + item.CounterName + " : " + item.InstanceName + "exception : " + ex);
                        }
                        if (perfdata != null)
                        {
                            lock (perfCounters)
                                perfCounters.Add(perfdata);
                        }
                    }
                }
            }
            // Returns the field itself, so the caller and perfCounters refer to the same list.
            return perfCounters;
        }

        private void FetchPerformanceCounter(List<in_PerfCounterData> counters)
        {
            var perfDataList = new List<in_PerfCounterData>();
            // Categories come from the database's category list, deduplicated by name; a category
            // with no loaded counters yields an empty list, which DynatraceCustomMetricFormat
            // ignores.
            foreach (var category in Utility.Database.B360Database.PerfDataDB.GetPerfCountersCategoryList().Select(x => x.CategoryName).Distinct())
            {
                // Grouping by CounterName keeps one entry per counter name within the category, so
                // "% Processor Time" on instances _Total and 0 across two servers registers a
                // single metric.
                var categoryList = counters.Where(c => c.CategoryName == category).ToList().GroupBy(x => x.CounterName).Select(c => c.First()).ToList();
                DynatraceCustomMetricFormat(categoryList);
            }
        }

        private void DynatraceCustomMetricFormat(List<in_PerfCounterData> counters)
        {
            // An empty list makes no API call.
            if (counters.Count != 0)
            {
                var lstDynatraceCustomMetrics = new List<DynatraceCustomMetrics>();
                lock (counters)
                {
                    foreach (var item in counters)
                    {
                        var dynatraceCustomMetrics = new DynatraceCustomMetrics()
                        {
                            displayName = $"{ReplaceSpecialCharacter(item.CategoryName)}.{ReplaceSpecialCharacter(item.CounterName)}",
                            unit = item.Unit,
                            dimensions = new string[] { ReplaceSpecialCharacter(item.CounterName) },
                            types = new string[] { metricType }
                        };
                        lstDynatraceCustomMetrics.Add(dynatraceCustomMetrics);
                    }

                    dynaTracePlugin.CustomMetricCreation(lstDynatraceCustomMetrics);
                }
            }
        }

        public void DynatraceDataPointFormat(List<in_PerfCounterData> lastCollectedPerfData)
        {
            // Unix epoch, used to turn the current UTC time into milliseconds.
            DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            if (lastCollectedPerfData.Count != 0)
            {
                var dataPoints = new List<CustomMetricsDataPoints>();
                lock (lastCollectedPerfData)
                {
                    // Slices of 30: 65 readings give slices starting at 0, 30 and 60, holding 30,
                    // 30 and 5 readings, each sent as its own request.
                    for (int i = 0; i < lastCollectedPerfData.Count; i += 30)
                    {
                        perfData = lastCollectedPerfData.Skip(i).Take(30).ToList();
                        foreach (var item in perfData)
                        {
                            // The timestamp is the time of pushing, not of collection;
                            // milliseconds are truncated to a long and then stored as a double
                            // next to the reading's value.
                            var result = new double[]
                            {
                                (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds,
                                (double)item.Value
                            };
                                var customMetricsDataPoints = new CustomMetricsDataPoints()
                                {
                                    timeseriesId = $"custom:{ReplaceSpecialCharacter(item.CategoryName)}.{ ReplaceSpecialCharacter(item.CounterName)}",
                                    dimensions = new Dictionary<string, string>() { { ReplaceSpecialCharacter(item.CounterName), ReplaceSpecialCharacter(item.InstanceName) + "/" + ReplaceSpecialCharacter(item.ServerName) } },
                                    dataPoints = new List<double[]>() { result }
                                };
                                dataPoints.Add(customMetricsDataPoints);
                        }
                        var dataPointValues = new DataPointValues()
                        {
                            type = metricType,
                            series = dataPoints
                        };
                        // The series is empty only when the slice was empty.
                        if (dataPointValues.series.Count != 0)
                            dynaTracePlugin.PushDataPoint(dataPointValues);
                        // PushDataPoint serializes the batch before it returns, so clearing the
                        // shared list here does not change what was sent and leaves it empty for
                        // the next slice.
                        dataPoints.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Throws when the environment id is not in _environments; Execute does not catch it, so
        /// the exception ends that run.
        /// </summary>
        bool IsLicenseActive(Guid environmentId)
        {
            var environmentDetails = _environments.Where(c => c.id == environmentId.ToString()).ToList();
            if (!environmentDetails.Any())
                throw new Exception("Cannot get Environment details for environment id " + environmentId);

            var environmentDetail = environmentDetails.First();
            if (!environmentDetail.isLicenseActive)
            {
                LogWarning("IsLicenseActive", string.Format($"Environment({environmentDetail.name}) do not have a valid license. Hence no Dynatrace Data pushed for the environment."));
                return false;
            }

            var featureAccess = LicenseChecks.GetFeaturesAccessForEnvironment(environmentDetail);
            if (featureAccess == null)
            {
                LogWarning("IsLicenseActive", string.Format($"Environment({environmentDetail.name}) license policy cannot be retrieved.  Hence no Dynatrace Data pushed for the environment."));
                return false;
            }

            // Pushing data points depends on the canAccessAnalyticNewRelic flag, not on the
            // analytics-section flag used in LoadPerfCounterData.
            if (!featureAccess.canAccessAnalyticNewRelic)
            {
                LogWarning("IsLicenseActive", string.Format($"Environment({environmentDetail.name}) do not have a valid license to collect message flow.  Hence no Dynatrace Data pushed for the environment."));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logging the information level messages
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="message"></param>
        private void LogInfo(string methodName, string message)
        {
            // Messages take the form DynTraceActivityImpl:methodName. message.
            Logger.Info(AnalyticsServiceType.DynaTrace, string.Format($"{className}:{methodName}. {message}"));
        }

        /// <summary>
        /// Logging the warning level messages
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="message"></param>
        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.DynaTrace, string.Format($"{className}:{methodName}. {message}"));
        }

        private string ReplaceSpecialCharacter(string value)
        {
            // Strips every character in the class: asterisk, single and double quotes,
            // parentheses, comma, underscore, &, %, #, ^, @, colon, slash and space. A null value
            // throws ArgumentNullException from Regex.Replace.
            return System.Text.RegularExpressions.Regex.Replace(value, "[*'\"(),_&%#^@:'/' ']", "");
        }
    }

}
