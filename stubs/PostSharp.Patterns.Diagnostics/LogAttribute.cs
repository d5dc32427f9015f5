// Stand-in for PostSharp.Patterns.Diagnostics: the [Log] attribute the project applies to classes
// and methods. There is no weaver here, so it logs nothing.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true)]
    public sealed class LogAttribute : Attribute
    {
    }
}
