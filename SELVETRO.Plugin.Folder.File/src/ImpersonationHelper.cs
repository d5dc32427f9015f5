using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Runs an action under the configured Windows account, so that network shares are read with
    /// its credentials. Without a user name the action runs as the process account.
    /// </summary>
    internal static class ImpersonationHelper
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out SafeAccessTokenHandle token);

        public static void Impersonate(string domain, string userName, string password, Action action)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                action();
                return;
            }

            // "domain\user" is handed over whole; the domain part is passed on its own.
            var user = userName.Contains("\\") ? userName.Substring(userName.IndexOf('\\') + 1) : userName;
            SafeAccessTokenHandle token;
            if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            using (token)
            {
                WindowsIdentity.RunImpersonated(token, action);
            }
        }
    }
}
