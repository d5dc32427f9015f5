// Stand-in for AppDynamics.Extension.SDK (AppDynamics machine-agent extension SDK): the types the
// analytics service's AppDynamics activity builds and reads. No agent is here; the extension only
// holds its data, and its logger writes to System.Diagnostics.Trace.
using System.Collections.Generic;
using AppDynamics.Extension.SDK.Model;
using AppDynamics.Extension.SDK.Model.Enumeration;

namespace AppDynamics.Extension.SDK
{
    public interface IExtension
    {
        string ExtensionName { get; }
        ExtensionType Type { get; }
        List<ExtensionInstance> ListExtensionInstance { get; }
    }

    public abstract class AExtensionBase : IExtension
    {
        protected readonly ExtensionLogger logger = new ExtensionLogger();

        public string ExtensionName { get; set; }
        public ExtensionType Type { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public ExecutionType ExecutionType { get; set; }
        public ExecutionMode ExecutionMode { get; set; }
        public List<ExtensionInstance> ListExtensionInstance { get; set; }

        public abstract void Initialize();
        public abstract bool Execute();
        public abstract void Stop();
    }

    public class ExtensionLogger
    {
        public void Info(string message)
        {
            System.Diagnostics.Trace.TraceInformation(message);
        }

        public void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}

namespace AppDynamics.Extension.SDK.Model
{
    public class ExtensionInstance
    {
        public bool Enabled { get; set; }
        public string InstanceData { get; set; }
        public string InstanceName { get; set; }
        public List<ExtensionMetric> ListExtensionMetrics { get; set; }
    }

    public class ExtensionMetric
    {
        public string MetricName { get; set; }
        public bool Enabled { get; set; }
        public string Description { get; set; }
        public long Value { get; set; }
    }
}

namespace AppDynamics.Extension.SDK.Model.Enumeration
{
    public enum ExtensionType
    {
        CLRProfileAgent,
        MultipeInstance
    }

    public enum ExecutionType
    {
        SINGLETON
    }

    public enum ExecutionMode
    {
        DEV
    }
}
