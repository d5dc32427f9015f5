// Stand-in for PostSharp.Patterns.Contracts: the project imports this namespace but calls nothing
// in it; an internal placeholder lets the `using` resolve.
namespace PostSharp.Patterns.Contracts
{
    internal static class NamespacePlaceholder { }
}
