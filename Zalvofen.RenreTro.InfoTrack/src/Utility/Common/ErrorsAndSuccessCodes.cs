/*
 * Defines numeric error codes 0 to 2 and a separate success code 0.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal enum ErrorCodes
    {
        DATABASE_UNAVAILABLE = 0,

        SERVER_NOT_REACHABLE = 1,

        NO_ADMINISTRATION_RIGHTS_ON_SERVER = 2,
    }

    internal enum SuccessCodes
    {
        /// <summary>
        /// Its value 0 equals ErrorCodes.DATABASE_UNAVAILABLE, so a raw integer alone cannot tell
        /// the two enums apart.
        /// </summary>
        RECOVERED_FROM_DATABASE_UNAVAILABILITY = 0,
    }
}
