using BusinessLogging = Zalvofen.RenreTro.BusinessService.Utility.LoggingHelper;
using BusinessLoggingArea = Zalvofen.RenreTro.BusinessService.Utility.LoggingArea;

namespace RenreTro.Web.Utility
{
    /// <summary>
    /// Web-side logging by portal area; writes go to the business layer's shared logger.
    /// </summary>
    public static class LoggingHelper
    {
        public static void Info(LoggingArea area, string message)
        {
            BusinessLogging.Info(BusinessLoggingArea.General, string.Format("{0}: {1}", area, message));
        }
    }
}
