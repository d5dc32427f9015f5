// Stand-in for the integration server's SDK (Microsoft.BizTalk.Edi.Shared): the EDI helpers the code
// calls. A plain stand-in, as the integration server is a host that is not here: no batching
// orchestration runs, so no instance is found.
namespace Microsoft.BizTalk.Edi.Shared
{
    public static class DbUtils
    {
        public static string BizTalkMgmtDbConnectionString { get; set; }
    }

    public static class ControlMessageUtils
    {
        /// <summary>The instance of the batching orchestration of a batch: none runs here.</summary>
        public static string GetOdxInstanceId(long batchId)
        {
            return null;
        }
    }
}
