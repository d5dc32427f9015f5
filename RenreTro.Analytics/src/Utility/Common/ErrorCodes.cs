/*
 * Error codes for an unavailable database, unreachable server or missing administration rights.
 */
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal enum ErrorCodes
    {
        DATABASE_UNAVAILABLE,
        SERVER_NOT_REACHABLE,
        NO_ADMINISTRATION_RIGHTS_ON_SERVER
    }
}
