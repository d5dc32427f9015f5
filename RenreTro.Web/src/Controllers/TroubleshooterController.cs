/*
 * Returns the troubleshooter view with no model or ViewBag data.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace RenreTro.Web.Controllers
{
    public class TroubleshooterController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
