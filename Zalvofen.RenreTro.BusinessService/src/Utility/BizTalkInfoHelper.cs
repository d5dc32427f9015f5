namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class BizTalkInfoHelper
    {
        /// <summary>
        /// InstallPath of the BizTalk Server on this machine, or an empty string when it is not
        /// installed here.
        /// </summary>
        internal static string GetBizTalkInstallPath()
        {
            var productInfo = Managers.Registry.Environment.GetBizTalkServerProductInfo(System.Environment.MachineName);
            return productInfo?.installPath ?? string.Empty;
        }
    }
}
