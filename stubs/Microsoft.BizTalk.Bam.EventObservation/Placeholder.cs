// Stand-in for the integration server's SDK (Microsoft.BizTalk.Bam.EventObservation).
namespace Microsoft.BizTalk.Bam.EventObservation
{
    // The code imports this namespace and uses none of its types.
    internal static class NamespacePlaceholder
    {
    }
}
