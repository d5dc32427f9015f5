/*
 * Eight ESB table names as internal static strings, each value equal to its field name. Unlike the
 * names in SqlTableNames, they carry no selvetro_ prefix.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    struct EsbSqlTableNames
    {
        internal static string Fault = "Fault";
        internal static string Message = "Message";
        internal static string MessageData = "MessageData";
        internal static string ProcessedFault = "ProcessedFault";
        internal static string AuditLog = "AuditLog";
        internal static string AuditLogMessageData = "AuditLogMessageData";
        internal static string ActionType = "ActionType";
        internal static string ContextProperty = "ContextProperty";
    }
}
