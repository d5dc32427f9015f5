/*
 * Holds the shared seven-second timeout that WMI connections and enumerations use.
 */
namespace Zalvofen.RenreTro.Common.WMI
{
    internal class Constants
    {
        internal static int TIMEOUT_IN_SECONDS = 7;
    }
}
