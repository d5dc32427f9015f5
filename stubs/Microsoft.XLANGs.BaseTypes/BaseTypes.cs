// Stand-in for the integration server's SDK (Microsoft.XLANGs.BaseTypes): the base classes of
// compiled schemas, maps and pipelines, which the code looks for in assemblies.
namespace Microsoft.XLANGs.BaseTypes
{
    public abstract class SchemaBase
    {
    }

    public abstract class TransformBase
    {
    }

    public abstract class PipelineBase
    {
    }
}
