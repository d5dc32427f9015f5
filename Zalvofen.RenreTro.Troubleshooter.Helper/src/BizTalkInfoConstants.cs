/*
 * Holds key names for the BizTalk product version, name, edition, management database name and
 * management database server, kept as static fields rather than constants.
 */
using System;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    struct BizTalkInfoConstants
    {
        internal static string VersionNumber = "ProductVersion";
        internal static string Version = "ProductName";
        internal static string Edition = "ProductEdition";
        internal static string BizTalkMgmtDb = "MgmtDBName";
        internal static string BizTalkMgmtSqlInstance = "MgmtDBServer";
    }
}
