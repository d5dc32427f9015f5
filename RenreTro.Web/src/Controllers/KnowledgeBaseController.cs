/*
 * Renders the knowledge base page, storing the site id application-wide and giving the view the
 * application mode and an antiforgery token pair.
 */
using RenreTro.Web.Utility;
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;

namespace RenreTro.Web.Controllers
{
    public class KnowledgeBaseController : Controller
    {
        public ActionResult Index(string siteId)
        {
            // Application state is shared by all requests, so the latest Index call sets Site.
            HttpContext.Application["Site"] = siteId;
            string appMode = ConfigurationManager.AppSettings["applicationType"] ?? "local";
            ViewBag.appMode = appMode;
            ViewBag.RequestToken = TokenHeaderValue();

            return View();
        }

        public string TokenHeaderValue()
        {
            string cookieToken, formToken;
            System.Web.Helpers.AntiForgery.GetTokens(null, out cookieToken, out formToken);
            return cookieToken + ":" + formToken;
        }
    }
}
