using System;
using Zalvofen.RenreTro.BusinessService.Main;
using BusinessLogging = Zalvofen.RenreTro.BusinessService.Utility.LoggingHelper;
using BusinessLoggingArea = Zalvofen.RenreTro.BusinessService.Utility.LoggingArea;

namespace RenreTro.Web.Utility
{
    /// <summary>
    /// Latest released version and its installer link, read through the business layer when built;
    /// both stay empty (and the failure is logged) when the lookup fails.
    /// </summary>
    public class UpdateChecker
    {
        public string BT360Version { get; private set; }
        public string BT360DownloadURL { get; private set; }

        public UpdateChecker()
        {
            try
            {
                var info = AdminBusinessService.GetRenreTroLatestVersionInfo().latestVersionInfo;
                BT360Version = info.latestVersion;
                BT360DownloadURL = info.downloadUrl;
            }
            catch (Exception ex)
            {
                BusinessLogging.Error(BusinessLoggingArea.General, string.Format("Class:UpdateChecker, the latest version could not be read: {0}", ex.Message));
            }
        }
    }
}
