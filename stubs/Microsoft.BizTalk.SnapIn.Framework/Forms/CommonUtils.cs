// Stand-in for the integration server's SDK (Microsoft.BizTalk.SnapIn.Framework): the path helper
// the code calls before it opens a WMI object.
namespace Microsoft.BizTalk.SnapIn.Framework.Forms
{
    public static class CommonUtils
    {
        /// <summary>The WMI object path as given.</summary>
        public static string FixWmiPath(string path)
        {
            return path;
        }
    }
}
