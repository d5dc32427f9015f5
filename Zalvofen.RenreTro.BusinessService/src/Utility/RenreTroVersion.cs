/*
 * The installer name has one {0} placeholder for the version text, as the example comment shows;
 * the second value is a fixed text file name.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public struct RenreTroVersion
    {
        public static string RenreTroMsiName = @"RenreTro.Setup.{0}.Enterprise.msi";
        //ex RenreTro.Setup.V11.1.0-BETA.Enterprise.msi
        public static string RenreTroMsiVersionName = @"RenreTro.LatestVersion.txt";
    }
}
