/*
 * Three uppercase time unit names, MINUTE, HOUR and DAY, held as static strings.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public struct CustomTimeUnit
    {
        public static string Minute = "MINUTE";

        public static string Hour = "HOUR";

        public static string Day = "DAY";
    }
}
