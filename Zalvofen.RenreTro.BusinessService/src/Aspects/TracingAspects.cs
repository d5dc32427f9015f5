using System;
using System.Diagnostics;
using System.Runtime.Caching;
using log4net;
using PostSharp.Aspects;

namespace Zalvofen.RenreTro.Diagnostics.Tracing.Aspects
{
    /// <summary>
    /// Marker for the classes that carry the service-level profiling and caching aspects.
    /// </summary>
    public interface IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// Times each call and writes the elapsed milliseconds to the log.
    /// </summary>
    [Serializable]
    public class PerformanceProfileAspectAttribute : OnMethodBoundaryAspect
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PerformanceProfileAspectAttribute));

        [ThreadStatic]
        private static System.Collections.Generic.Stack<Stopwatch> watches;

        public override void OnEntry(MethodExecutionArgs args)
        {
            (watches ?? (watches = new System.Collections.Generic.Stack<Stopwatch>())).Push(Stopwatch.StartNew());
        }

        public override void OnExit(MethodExecutionArgs args)
        {
            if (watches == null || watches.Count == 0)
                return;
            var watch = watches.Pop();
            Log.Debug($"{args.Method?.DeclaringType?.FullName}.{args.Method?.Name} took {watch.ElapsedMilliseconds} ms");
        }
    }

    /// <summary>
    /// The same timing as PerformanceProfileAspect, applied at run time.
    /// </summary>
    [Serializable]
    public class RuntimePerformanceProfileAttribute : PerformanceProfileAspectAttribute
    {
    }

    /// <summary>
    /// Keeps a method's result in the memory cache for CacheMinutes, keyed by
    /// "Type::Method{}(arguments)".
    /// </summary>
    [Serializable]
    public class CacheMethodAspectAttribute : OnMethodBoundaryAspect
    {
        public CacheMethodAspectAttribute(int cacheLevel)
        {
            CacheLevel = cacheLevel;
        }

        public int CacheLevel { get; }

        public int CacheMinutes { get; set; }

        public static string GetCacheKey(MethodExecutionArgs args)
        {
            return $"{args.Method?.DeclaringType?.FullName}::{args.Method?.Name}{{}}({string.Join(",", args.Arguments ?? new object[0])})";
        }

        public override void OnEntry(MethodExecutionArgs args)
        {
            var cached = MemoryCache.Default.Get(GetCacheKey(args));
            if (cached != null)
                args.ReturnValue = cached;
        }

        public override void OnSuccess(MethodExecutionArgs args)
        {
            if (args.ReturnValue != null && CacheMinutes > 0)
                MemoryCache.Default.Set(GetCacheKey(args), args.ReturnValue, DateTimeOffset.Now.AddMinutes(CacheMinutes));
        }
    }

    /// <summary>
    /// Handles what LogAspect passes on: logs entry and exceptions.
    /// </summary>
    public class LogAspectHandler
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(LogAspectHandler));

        public virtual void OnEntry(MethodExecutionArgs args)
        {
            Log.Debug($"Entering {args.Method?.DeclaringType?.FullName}.{args.Method?.Name}");
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
            Log.Error($"{args.Method?.DeclaringType?.FullName}.{args.Method?.Name} failed", args.Exception);
        }
    }

    /// <summary>
    /// Passes method entry and exceptions on to a handler of the given type.
    /// </summary>
    [Serializable]
    public class LogAspectAttribute : OnMethodBoundaryAspect
    {
        public LogAspectAttribute(Type handlerType)
        {
            HandlerType = handlerType;
        }

        public Type HandlerType { get; }

        private LogAspectHandler Handler => (LogAspectHandler)Activator.CreateInstance(HandlerType);

        public override void OnEntry(MethodExecutionArgs args)
        {
            Handler.OnEntry(args);
        }

        public override void OnException(MethodExecutionArgs args)
        {
            Handler.OnException(args);
        }
    }

    /// <summary>
    /// Marks a method as a business-service entry point in the trace.
    /// </summary>
    [Serializable]
    public class BusinessServiceAttribute : OnMethodBoundaryAspect
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(BusinessServiceAttribute));

        public override void OnEntry(MethodExecutionArgs args)
        {
            Log.Debug($"Business service {args.Method?.DeclaringType?.FullName}.{args.Method?.Name}");
        }
    }

    /// <summary>
    /// Marks a method as a business process in the trace.
    /// </summary>
    [Serializable]
    public class BusinessProcessAttribute : OnMethodBoundaryAspect
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(BusinessProcessAttribute));

        public override void OnEntry(MethodExecutionArgs args)
        {
            Log.Debug($"Business process {args.Method?.DeclaringType?.FullName}.{args.Method?.Name}");
        }
    }
}
