using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Connects a UNC share with the configured account before the folder is read.
    /// </summary>
    internal static class PinvokeRemote
    {
        private const int RESOURCETYPE_DISK = 1;
        private const int NO_ERROR = 0;

        [StructLayout(LayoutKind.Sequential)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetUseConnection(IntPtr hwndOwner, NETRESOURCE netResource, string password, string userId, int flags, StringBuilder accessName, IntPtr bufferSize, IntPtr result);

        /// <summary>
        /// Returns null when connected, or when there is nothing to connect (a local folder or no
        /// account); otherwise the error text.
        /// </summary>
        public static string connectToRemote(string remoteUNC, string username, string password)
        {
            if (string.IsNullOrEmpty(remoteUNC) || !remoteUNC.StartsWith(@"\\") || string.IsNullOrWhiteSpace(username))
            {
                return null;
            }

            var netResource = new NETRESOURCE { dwType = RESOURCETYPE_DISK, lpRemoteName = remoteUNC };
            int result = WNetUseConnection(IntPtr.Zero, netResource, password, username, 0, null, IntPtr.Zero, IntPtr.Zero);
            return result == NO_ERROR ? null : new Win32Exception(result).Message;
        }
    }
}
