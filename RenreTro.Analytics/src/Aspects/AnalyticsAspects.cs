// The product's own aspect attributes that the analytics service's activities carry, on the
// PostSharp stand-in's base types. No weaver runs them here.
using System;
using PostSharp.Aspects;
using Zalvofen.RenreTro.Analytics.Utility.Logging;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    /// <summary>What LogResultOrException writes besides an exception.</summary>
    internal enum CaptureMode
    {
        ResultAndExecutionTime
    }

    /// <summary>Logs the method's result or its exception under the given service.</summary>
    [Serializable]
    internal sealed class LogResultOrExceptionAttribute : OnMethodBoundaryAspect
    {
        private readonly AnalyticsServiceType service;

        public LogResultOrExceptionAttribute(CaptureMode mode, AnalyticsServiceType service)
        {
            this.service = service;
        }

        public override void OnSuccess(MethodExecutionArgs args)
        {
            Logger.Debug(service, string.Format("{0} returned {1}", args.Method.Name, args.ReturnValue));
        }

        public override void OnException(MethodExecutionArgs args)
        {
            Logger.Error(service, string.Format("{0} failed: {1}", args.Method.Name, args.Exception));
        }
    }

    /// <summary>Logs how long the method took (032's profiling aspect does the timing).</summary>
    [Serializable]
    internal sealed class PerformanceLogAttribute : Zalvofen.RenreTro.Diagnostics.Tracing.Aspects.PerformanceProfileAspectAttribute
    {
        public PerformanceLogAttribute(AnalyticsServiceType service)
        {
        }
    }

    /// <summary>Traces entry to the method.</summary>
    [Serializable]
    internal sealed class TraceAspectAttribute : OnMethodBoundaryAspect
    {
        public override void OnEntry(MethodExecutionArgs args)
        {
            Logger.Debug(AnalyticsServiceType.General, string.Format("Entering {0}", args.Method.Name));
        }
    }
}

namespace Zalvofen.RenreTro.Analytics.Utility
{
    /// <summary>Marks an activity implementation with the configuration it requires (nothing reads it).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ConfigurationRequiredAttribute : Attribute
    {
        public ConfigurationRequiredAttribute(bool first, bool second)
        {
        }
    }
}
