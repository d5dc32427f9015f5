// Stand-in for PostSharp (PostSharp.dll): the aspect base types the project's aspects derive from.
// There is no weaver here, so an aspect applied as an attribute never runs; these types only let
// the project's aspect classes compile.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    public sealed class AspectInfo
    {
    }

    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException
    }

    public class MethodExecutionArgs
    {
        public MethodBase Method { get; set; }
        public object[] Arguments { get; set; }
        public Exception Exception { get; set; }
        public object ReturnValue { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo) { }
        public virtual void OnEntry(MethodExecutionArgs args) { }
        public virtual void OnExit(MethodExecutionArgs args) { }
        public virtual void OnSuccess(MethodExecutionArgs args) { }
        public virtual void OnException(MethodExecutionArgs args) { }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true)]
    public abstract class OnExceptionAspect : Attribute
    {
        public virtual void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo) { }
        public virtual void OnException(MethodExecutionArgs args) { }
    }
}
