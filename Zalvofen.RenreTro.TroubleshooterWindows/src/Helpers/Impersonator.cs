/*
 * Calls Win32 LogonUser to get a token for the given account, impersonates it through
 * WindowsIdentity on the calling thread, and reverts in Dispose. The constructor either finishes
 * impersonating or throws, so a caller never holds a half-started object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    /// <summary>
    /// Logs the given account on and impersonates it until disposed, so WindowsIdentity.GetCurrent()
    /// inside the using block is that account. A wrong password throws.
    /// </summary>
    public class Impersonator : IDisposable
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private WindowsImpersonationContext impersonationContext;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        public Impersonator(string userName, string domainName, string password)
        {
            IntPtr token;
            if (!LogonUser(userName, domainName, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
            {
                // The error code is read straight after the failed call, which the import's
                // SetLastError allows, and it travels in the exception.
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            try
            {
                impersonationContext = new WindowsIdentity(token).Impersonate();
            }
            finally
            {
                // The raw token is closed whether or not Impersonate succeeded, so neither path
                // leaks the handle.
                CloseHandle(token);
            }
        }

        public void Dispose()
        {
            // Undo returns the thread to the identity it had before the constructor ran.
            impersonationContext?.Undo();
        }
    }
}
