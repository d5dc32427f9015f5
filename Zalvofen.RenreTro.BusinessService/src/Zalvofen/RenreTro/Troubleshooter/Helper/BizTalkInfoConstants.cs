/*
 * Holds the string keys under which the BizTalk product version, name and edition, and the
 * management database name and server, are looked up.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal struct BizTalkInfoConstants
    {
        internal static string VersionNumber = "ProductVersion";
        internal static string Version = "ProductName";
        internal static string Edition = "ProductEdition";
        internal static string BizTalkMgmtDb = "MgmtDBName";
        internal static string BizTalkMgmtSqlInstance = "MgmtDBServer";
    }
}
