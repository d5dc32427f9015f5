// Stand-in for PostSharp.Patterns.Model: the project imports this namespace but calls nothing in
// it; an internal placeholder lets the `using` resolve.
namespace PostSharp.Patterns.Model
{
    internal static class NamespacePlaceholder { }
}
