// Stand-in for the integration server's SDK (Microsoft.BizTalk.Pipeline): the base classes of
// compiled receive and send pipelines, which the code looks for in assemblies.
namespace Microsoft.BizTalk.PipelineOM
{
    public abstract class ReceivePipeline
    {
    }

    public abstract class SendPipeline
    {
    }
}

namespace Microsoft.BizTalk.Pipeline
{
    // The code imports this namespace and uses none of its types.
    internal static class NamespacePlaceholder
    {
    }
}
