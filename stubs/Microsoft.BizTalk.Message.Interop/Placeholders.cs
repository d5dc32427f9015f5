// Stand-in for the integration server's SDK (Microsoft.BizTalk.Message.Interop): namespaces the code imports and uses no type of.
namespace Microsoft.BizTalk.Agent.Interop
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Interop.Agent
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Streaming
{
    internal static class NamespacePlaceholder
    {
    }
}

