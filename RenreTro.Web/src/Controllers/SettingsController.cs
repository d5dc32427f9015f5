/*
 * Renders the settings page like the knowledge base page, and also passes the view the BT360
 * version and download URL read from an UpdateChecker.
 */
using RenreTro.Web.Utility;
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;

namespace RenreTro.Web.Controllers
{
    public class SettingsController : Controller
    {
        public ActionResult Index(string siteId)
        {
            HttpContext.Application["Site"] = siteId;
            string appMode = ConfigurationManager.AppSettings["applicationType"] ?? "local";
            ViewBag.appMode = appMode;
            ViewBag.RequestToken = TokenHeaderValue();
            // A new checker is built on every request.
            UpdateChecker updateChecker = new UpdateChecker();
            ViewBag.latestBT360Version = updateChecker.BT360Version;
            ViewBag.latestBT360DownloadURL = updateChecker.BT360DownloadURL;

            return View();
        }

        public string TokenHeaderValue()
        {
            string cookieToken, formToken;
            System.Web.Helpers.AntiForgery.GetTokens(null, out cookieToken, out formToken);
            // Joined as cookieToken:formToken; passing null as the old token makes GetTokens issue
            // a fresh cookie token each call.
            return cookieToken + ":" + formToken;
        }
    }
}
