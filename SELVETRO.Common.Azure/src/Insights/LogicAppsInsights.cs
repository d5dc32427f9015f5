/*
 * Reports one number for a logic app metric over a time window by querying Azure Insights metrics.
 * The constructor gets a bearer token and builds an insights client and a Logic management client
 * that share one handler and subscription. GetMetricsCount first checks that the workflow still
 * exists. For most metrics it then sums the Total of every data point. For latency metrics it
 * divides the summed averages by the summed totals of a paired count metric taken over the same
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Common.Azure.Core;
using SELVETRO.Common.Azure.Models;
using Microsoft.Azure.Insights;
using Microsoft.Azure.Insights.Models;
using Microsoft.Azure.Management.Logic;
using System.Net.Http;
using Microsoft.Rest.Azure.OData;

namespace SELVETRO.Common.Azure.Insights
{
    /// <summary>
    /// Class to handle LogicApp insight it gets metrics for logic apps from Azure and other methods to fetch monitoring data on the logic apps created.
    /// </summary>
    public class LogicAppsInsights
    {
        private readonly InsightsClient _insightsClient;
        private readonly LogicManagementClient _logicManagementClient;
        /// <summary>
        /// Pairs each latency metric with the count metric used as its divisor. Its keys must match
        /// the latency list checked in GetMetricsCount, or the indexer lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<LogicAppsFilterMetrics, LogicAppsFilterMetrics> _timeMetricsEquivalentCountMetricMappings;

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="request">AzureTokenRequest</param>
        ///<param name="handler">HttpClientHandler</param>
        ///<param name="tenantId">tenantID</param>
        ///<param name="subscriptionId"> subscriptionId</param>
        /// <exception cref="Exception"></exception>
        public LogicAppsInsights(AzureTokenRequest request, HttpClientHandler handler, string tenantId, string subscriptionId)
        {
            var client = handler;

            var azureAccessTokenManager = new AzureAccessTokenManager(request, client, tenantId);
            // GetTokenCredentials is called once for each client, so building this class sends two
            // token requests.
            _insightsClient = new InsightsClient(azureAccessTokenManager.GetTokenCredentials(), client)
            {
                SubscriptionId = subscriptionId
            };

            _logicManagementClient = new LogicManagementClient(azureAccessTokenManager.GetTokenCredentials(),
                   client)
            {
                SubscriptionId = subscriptionId
            };
           
            _timeMetricsEquivalentCountMetricMappings =
                new Dictionary<LogicAppsFilterMetrics, LogicAppsFilterMetrics>
                {
                    {
                        LogicAppsFilterMetrics.ActionLatency,
                        LogicAppsFilterMetrics.ActionsStarted
                    },
                    {
                        LogicAppsFilterMetrics.ActionSuccessLatency,
                        LogicAppsFilterMetrics.ActionsSucceeded
                    },
                    {
                        LogicAppsFilterMetrics.RunLatency,
                        LogicAppsFilterMetrics.RunsStarted
                    },
                    {
                        LogicAppsFilterMetrics.RunSuccessLatency,
                        LogicAppsFilterMetrics.RunsSucceeded
                    },
                    {
                        LogicAppsFilterMetrics.TriggerFireLatency,
                        LogicAppsFilterMetrics.TriggersFired
                    },
                    {
                        LogicAppsFilterMetrics.TriggerLatency,
                        LogicAppsFilterMetrics.TriggersStarted
                    },
                    {
                        LogicAppsFilterMetrics.TriggerSuccessLatency,
                        LogicAppsFilterMetrics.TriggersSucceeded
                    }
                };               
        }

        /// <summary>
        /// Method to get the metrics count based on the metric criteria configured
        /// </summary>
        /// <param name="logicAppResourceId">The logic app resource id</param>
        /// <param name="criteria">The criteria containing Metric, Start Time and End-Time </param>
        /// <returns> Metrics count</returns>
        public double? GetMetricsCount(string logicAppResourceId, MetricsCountCriteria criteria)
        {
            if (criteria == null)
            {
                throw new ArgumentNullException("criteria");
            }
            // The s format prints a sortable time without a zone, and Z marks it as UTC, which is
            // why both times are converted first.
            var filterString = string.Format("startTime eq {0:s}Z and name.value eq '{1}' and endTime eq {2:s}Z",
                criteria.StartTime.ToUniversalTime(), criteria.Metric, criteria.EndTime.ToUniversalTime());
            var query = new ODataQuery<Metric>
            {
                Filter = filterString
            };
            // For an id shaped
            // /subscriptions/{sub}/resourceGroups/{rg}/providers/Microsoft.Logic/workflows/{name},
            // splitting on '/' gives an empty first entry. Index 4 is therefore {rg} and index 8
            // is {name}. An id with fewer segments throws IndexOutOfRangeException.
            var logicAppName = logicAppResourceId.Split('/')[8];
            var resourceGroupName = logicAppResourceId.Split('/')[4];
            // A null result becomes ArgumentOutOfRangeException before any metric is read.
            if (_logicManagementClient.Workflows.Get(resourceGroupName, logicAppName) == null)
            {
                // Logic app Deleted.
                throw new ArgumentOutOfRangeException("logicApp", "The logic app configured no longer exists");
            }
            if (criteria.Metric.In(LogicAppsFilterMetrics.ActionLatency, LogicAppsFilterMetrics.ActionSuccessLatency,
                    LogicAppsFilterMetrics.RunLatency, LogicAppsFilterMetrics.RunSuccessLatency,
                    LogicAppsFilterMetrics.TriggerFireLatency, LogicAppsFilterMetrics.TriggerLatency,
                    LogicAppsFilterMetrics.TriggerSuccessLatency))
            {
                // Sum over nullable doubles gives 0 when there is no data. It must run here,
                // before the Filter on the shared query object is replaced below.
                double? logicAppAverageLatency = _insightsClient.Metrics.List(logicAppResourceId, query)
                    .Select(q => q.Data).SelectMany(q => q)
                    .Where(value => value.Average.HasValue)
                    .Select(value => value.Average).Sum();
                filterString = string.Format("startTime eq {0:s}Z and name.value eq '{1}' and endTime eq {2:s}Z",
                    criteria.StartTime.ToUniversalTime(), _timeMetricsEquivalentCountMetricMappings[criteria.Metric],
                    criteria.EndTime.ToUniversalTime());
                query.Filter = filterString;

                // Totals of the paired count metric over the same window form the divisor.
                double? count = _insightsClient.Metrics.List(logicAppResourceId, query).Select(q => q.Data)
                    .SelectMany(q => q).Where(d => d.Total.HasValue)
                    .Select(s => s.Total)
                    .Sum();
                //Precaution to prevent division by 0.
                if (!(count.GetValueOrDefault() > 0))
                {
                    // A zero count, which also covers an empty result, makes the method report 0
                    // instead of a latency.
                    return 0;
                }
                const double timeScale = 1000;
                // Example: averages summing to 6 over a count of 3 give 1000 * 6 / 3 = 2000.
                return (timeScale*(logicAppAverageLatency/count));
            }
            // For metrics outside the latency list, the result is the plain sum of every Total in
            // the window, or 0 when none is present.
            double? logicAppCount = _insightsClient.Metrics.List(logicAppResourceId, query)
                .Select(q => q.Data).SelectMany(q => q)
                .Where(value => value.Total.HasValue)
                .Select(value => value.Total).Sum();
            return logicAppCount;
        }
    }
}
