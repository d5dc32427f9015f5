// Stand-in for the integration server's SDK (Microsoft.BizTalk.XLANGs.BTXEngine): the base class of
// compiled orchestrations, which the code looks for in assemblies.
namespace Microsoft.BizTalk.XLANGs.BTXEngine
{
    public abstract class BTXService
    {
    }
}
