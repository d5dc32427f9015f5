// Stand-in for the integration server's SDK (Microsoft.BizTalk.TestTools): the base classes of
// testable schemas, maps and pipelines, which the code looks for in assemblies.
namespace Microsoft.BizTalk.TestTools.Schema
{
    public abstract class TestableSchemaBase
    {
    }
}

namespace Microsoft.BizTalk.TestTools.Mapper
{
    public abstract class TestableMapBase
    {
    }
}

namespace Microsoft.BizTalk.TestTools.Pipeline
{
    public abstract class TestableReceivePipeline
    {
    }

    public abstract class TestableSendPipeline
    {
    }
}
