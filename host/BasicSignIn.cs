// Stand-in for Windows sign-in (IIS Windows authentication), which is not rebuilt here: the user that a request
// names through HTTP Basic authentication becomes the request's user. It checks no password.
using System;
using System.Security.Principal;
using System.Text;
using System.Web;

namespace RenreTro.Web.Host
{
    /// <summary>Hands ASP.NET the user named in the request's Basic Authorization header; asks for one on a 401.</summary>
    public class BasicSignIn : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) =>
            {
                string header = application.Request.Headers["Authorization"];
                if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                    return;
                string user = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':')[0];
                if (user.Length > 0)
                    application.Context.User = new GenericPrincipal(new GenericIdentity(user, "Basic"), new string[0]);
            };
            application.EndRequest += (sender, e) =>
            {
                if (application.Response.StatusCode == 401)
                    application.Response.AddHeader("WWW-Authenticate", "Basic realm=\"RenreTro\"");
            };
        }

        public void Dispose() { }
    }
}
