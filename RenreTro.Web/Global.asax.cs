using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace RenreTro.Web
{
    /// <summary>
    /// The web app's start: configures log4net from Web.config, as the services' starts do from their App.config, and
    /// routes a request to a controller's action, Home/Index by default.
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
