using System;
using System.IO;
using System.Net;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class FileHelper
    {
        /// <summary>
        /// True when the host of the url answers, through the proxy when useProxy is set.
        /// </summary>
        internal static bool IsConnectedToInternet(string url, bool useProxy, WebProxy proxy)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = Constants.TIMEOUT_IN_SECONDS * 1000;
                if (useProxy && proxy != null)
                    request.Proxy = proxy;
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException ex)
            {
                // An HTTP error status still means the host was reached.
                return ex.Response != null;
            }
        }

        /// <summary>
        /// Turns a local path of a server ("C:\folder") into its administrative share path
        /// ("\\server\C$\folder"). A path that is already a share path is returned as it is.
        /// </summary>
        internal static string ToServerPath(string location, string server)
        {
            if (string.IsNullOrEmpty(server) || location.StartsWith(@"\\") || location.Length < 2 || location[1] != ':')
                return location;
            return @"\\" + server + @"\" + location[0] + "$" + location.Substring(2);
        }

        /// <summary>
        /// True when the file (or, if it does not exist yet, a file in its folder) can be opened for
        /// writing.
        /// </summary>
        internal static bool HasWritePermission(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (new FileStream(path, FileMode.Open, FileAccess.Write))
                        return true;
                }
                string probe = Path.Combine(Path.GetDirectoryName(path), Guid.NewGuid().ToString("N") + ".tmp");
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
