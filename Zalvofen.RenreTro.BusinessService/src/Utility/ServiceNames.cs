/*
 * Windows service names. The three values with {0} take an instance name, so formatting
 * BizTalkHostInstance with MyHost gives BTSSvc$MyHost, while default SQL instances use fixed
 * names.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    struct ServiceNames
    {
        internal static string EntSSO = "ENTSSO";
        internal static string BizTalkHostInstance = "BTSSvc${0}";
        internal static string WWW = "W3SVC";
        internal static string SqlIntegration = "MsDtsServer";
        internal static string SqlAgentDefaultInstance = "SQLSERVERAGENT";
        internal static string SqlAgentNamedInstance = "SqlAgent${0}";
        internal static string SqlServerDefaultInstance = "MSSQLSERVER";
        internal static string SqlServerNamedInstance = "MSSQL${0}";
    }
}
