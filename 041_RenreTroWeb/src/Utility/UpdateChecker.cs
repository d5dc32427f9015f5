using Zalvofen.RenreTro.BusinessService.Main;

namespace RenreTro.Web.Utility
{
    /// <summary>
    /// Latest released version and its installer link, read through the business layer when built.
    /// </summary>
    public class UpdateChecker
    {
        public string BT360Version { get; private set; }
        public string BT360DownloadURL { get; private set; }

        public UpdateChecker()
        {
            var info = AdminBusinessService.GetRenreTroLatestVersionInfo().latestVersionInfo;
            BT360Version = info.latestVersion;
            BT360DownloadURL = info.downloadUrl;
        }
    }
}
