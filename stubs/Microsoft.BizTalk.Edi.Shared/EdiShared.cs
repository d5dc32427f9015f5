// Stand-in for the integration server's SDK (Microsoft.BizTalk.Edi.Shared): the EDI helpers the code
// calls. There is no group's database or batching orchestration here, so no instance is found.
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
