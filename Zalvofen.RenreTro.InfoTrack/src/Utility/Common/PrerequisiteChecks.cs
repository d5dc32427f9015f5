using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    /// <summary>
    /// Missing from the code base (the monitor service's copy; 032 has its own for the web service); written
    /// from its callers: before a job works on an environment, the environment's licence is validated
    /// through the licence provider (as 032's LicenseChecks does). A failed check throws.
    /// </summary>
    internal static class PrerequisiteChecks
    {
        internal static void LicenseCheck(BizTalkEnvironmentSetting environment, InfotrackServiceType service)
        {
            new RenreTroLicenseProvider().GetLicense(LicenseManager.CurrentContext, typeof(PrerequisiteChecks), environment, true);
        }
    }
}
