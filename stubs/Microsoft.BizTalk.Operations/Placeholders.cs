// Stand-in for the integration server's SDK (Microsoft.BizTalk.Operations): namespaces the code imports and uses no type of.
namespace Microsoft.BizTalk.Operations
{
    /// <summary>
    /// Empty in this stub, while the real namespace holds the SDK's operations types.
    /// </summary>
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Operations.Instance
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Operations.Instance.Filter
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Operations.Service
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Operations.Specification
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Management.Query
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.Management.Query.QueryInformation
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Microsoft.BizTalk.ManagementConsole.Core
{
    internal static class NamespacePlaceholder
    {
    }
}

