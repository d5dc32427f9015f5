/*
 * Renders the default troubleshooter view with no model or view data.
 */
using System.Web.Mvc;

namespace RenreTro.Web.Controllers
{
    public class TroubleshooterController : Controller
    {
        // GET: /Troubleshooter/

        public ActionResult Index()
        {
            return View();
        }

    }
}
