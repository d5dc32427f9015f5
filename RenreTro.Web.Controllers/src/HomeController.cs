/*
 * Renders the home page for authenticated users, passing the site id, application mode, live-feed
 * flag, an anti-forgery token pair and the latest BT360 version and download link to the view
 * through ViewBag. Log messages go through a private helper that tags them with class and method.
 */
using System.Configuration;
using System.Web.Helpers;
using System.Web.Http.Controllers;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using System.Web.Mvc;
using RenreTro.Web.DataAccess;
using RenreTro.Web.Utility;
using System.Web;

namespace RenreTro.Web.Controllers
{
    [Authorize]
    public class HomeController : Controller
    {
        #region HomePage
        public ActionResult Index(string siteId)
        {

            ViewBag.environmentId = siteId;
            // Falls back to "local" when the applicationType setting is absent.
            string appMode = ConfigurationManager.AppSettings["applicationType"] ?? "local";
            LogInfo(LoggingArea.ServiceBusPortal, "Index", string.Format("Application Mode:{0}", appMode));
            ViewBag.isLiveFeedEnabled = ServerUpdateDA.IsLiveFeedEnabled();
            ViewBag.appMode = appMode;

            ViewBag.RequestToken = TokenHeaderValue();
            UpdateChecker bt360Version = new UpdateChecker();
            ViewBag.latestBT360Version = bt360Version.BT360Version;
            ViewBag.latestBT360DownloadURL = bt360Version.BT360DownloadURL;

            return View();
        }

        public string TokenHeaderValue()
        {
            string cookieToken, headerToken;
            // A null old cookie token makes AntiForgery issue a new cookie token; the pair is then
            // joined as "cookie:header".
            AntiForgery.GetTokens(null, out cookieToken, out headerToken);
            var TokenHeader = cookieToken + ":" + headerToken;
            return TokenHeader;

        } 

        #region PrivateMethods
        private static void LogInfo(LoggingArea area, string method, string message)
        {
            // For example: "Class:HomeController, Method:Index, Application Mode:local".
            LoggingHelper.Info(area, string.Format("Class:{0}, Method:{1}, {2}", "HomeController", method, message));

        }
        #endregion
        #endregion
    }
}
