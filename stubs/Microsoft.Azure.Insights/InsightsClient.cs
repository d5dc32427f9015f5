// Stand-in for Microsoft.Azure.Insights (Azure Monitor metrics SDK), which no registry serves. Only the members 001
// calls. Azure Monitor is a host that is not here: no request leaves this machine and metric lists come back empty.
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Azure.Insights.Models;
using Microsoft.Rest;
using Microsoft.Rest.Azure.OData;

namespace Microsoft.Azure.Insights
{
    public class InsightsClient
    {
        public InsightsClient(ServiceClientCredentials credentials, HttpClientHandler rootHandler)
        {
        }

        public string SubscriptionId { get; set; }

        public MetricsOperations Metrics { get; } = new MetricsOperations();
    }

    public class MetricsOperations
    {
        public IEnumerable<Metric> List(string resourceUri, ODataQuery<Metric> odataQuery)
        {
            return new List<Metric>();
        }
    }
}

namespace Microsoft.Azure.Insights.Models
{
    public class Metric
    {
        public IList<MetricValue> Data { get; set; }
    }

    public class MetricValue
    {
        public double? Average { get; set; }
        public double? Total { get; set; }
    }
}
