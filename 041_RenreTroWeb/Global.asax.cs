using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace RenreTro.Web
{
    /// <summary>
    /// The web app's start: routes a request to a controller's action, Home/Index by default.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
