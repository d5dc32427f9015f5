// Stand-in for NewRelic.Platform.Sdk (New Relic platform plug-in SDK): the agent base type and
// context the analytics service's NewRelic activity uses. Nothing leaves this machine: the context
// keeps the metrics that agents report, and sending them only empties that list.
using System.Collections.Generic;
using NewRelic.Platform.Sdk.Binding;

namespace NewRelic.Platform.Sdk
{
    public abstract class Agent
    {
        private Context context;

        public abstract string Guid { get; }

        public abstract string Version { get; }

        public abstract string GetAgentName();

        public abstract void PollCycle();

        public void PrepareToRun(Context context)
        {
            this.context = context;
        }

        protected void ReportMetric(string metricName, string units, float value)
        {
            context.Metrics.Add(new KeyValuePair<string, float>(GetAgentName() + "/" + metricName + "[" + units + "]", value));
        }
    }
}

namespace NewRelic.Platform.Sdk.Binding
{
    public class Context
    {
        public Context(string licenseKey, object configuration)
        {
        }

        internal List<KeyValuePair<string, float>> Metrics { get; } = new List<KeyValuePair<string, float>>();

        public void SendMetricsToService()
        {
            Metrics.Clear();
        }
    }
}
