// Stand-in for the integration server's SDK (Microsoft.BizTalk.Tracking): namespaces the code imports and uses no type of.
namespace Microsoft.BizTalk.Tracking.BasicTypes
{
    internal static class NamespacePlaceholder
    {
    }
}

