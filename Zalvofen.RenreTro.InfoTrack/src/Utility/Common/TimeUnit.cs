/*
 * Defines three time units ordered from smallest to largest, with the implicit values Minute = 0,
 * Hour = 1 and Day = 2.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal enum TimeUnit
    {
        Minute, Hour, Day
    }
}
