// Stand-in for PostSharp (PostSharp.dll): the project's files import these namespaces but call
// nothing in them; an internal placeholder lets each `using` resolve.
namespace PostSharp
{
    internal static class NamespacePlaceholder { }
}

namespace PostSharp.Extensibility
{
    internal static class NamespacePlaceholder { }
}

namespace PostSharp.Aspects.Dependencies
{
    internal static class NamespacePlaceholder { }
}
