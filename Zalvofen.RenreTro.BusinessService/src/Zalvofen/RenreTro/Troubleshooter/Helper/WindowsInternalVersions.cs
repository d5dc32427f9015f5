/*
 * Holds the major.minor numbers that Windows releases report as their internal version, as double
 * constants for comparison.
 */
using System.Net.Sockets;
using System.Web;

using Microsoft.Win32;
using System.ServiceProcess;
using Microsoft.BizTalk.ExplorerOM;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// struct which includes constants for different internal Windows versions 
    /// </summary>
    public struct WindowsInternalVersions
    {
        public const double Windows7 = 6.1;
        /// <summary>
        /// Client and server releases share these values, so comparing against Windows7 also
        /// matches Windows2008R2, and the same holds for Windows8 and Windows2012.
        /// </summary>
        public const double Windows2008R2 = 6.1;

        public const double Windows8 = 6.2;
        public const double Windows2012 = 6.2;

        public const double Windows2012R2 = 6.3;

        public const double Windows2008 = 6.0;
    }
}
