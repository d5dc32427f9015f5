// Stand-in for Windows sign-in (IIS Windows authentication), which is not rebuilt here: the user that a request
// names through HTTP Basic authentication becomes the request's user. It checks no password.
// As under IIS, that user is also the caller of the REST and SOAP services: ServiceSecurityContext.Current, with a
// WindowsIdentity of the local account as its primary identity; a request to a service without a user, or naming no
// local account, gets 401 (IIS with anonymous access off). Mono's WCF never sets ServiceSecurityContext.Current (a
// static field that only its getter reads; binding security, authorization policies and message inspectors do not
// reach it), and operations run on another thread than the ASP.NET request. So that one static context is set once
// here, and its identity's Name is, at each read, the local account named by the current operation's request (its
// Authorization header), or the process account outside an operation: a context per request would leak between
// concurrent callers.
using System;
using System.Collections.ObjectModel;
using System.IdentityModel.Policy;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Web;

namespace RenreTro.Web.Host
{
    /// <summary>Hands ASP.NET the user named in the request's Basic Authorization header; asks for one on a 401.</summary>
    public class BasicSignIn : IHttpModule
    {
        static BasicSignIn()
        {
            var context = new ServiceSecurityContext(new ReadOnlyCollection<IAuthorizationPolicy>(new IAuthorizationPolicy[0]));
            typeof(ServiceSecurityContext).GetField("primary_identity", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(context, new CallerIdentity());
            typeof(ServiceSecurityContext).GetField("current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, context);
        }

        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) =>
            {
                string user = User(application.Request.Headers["Authorization"]);
                if (user != null)
                    application.Context.User = new GenericPrincipal(new GenericIdentity(user, "Basic"), new string[0]);
                if (application.Request.FilePath.EndsWith(".svc", StringComparison.OrdinalIgnoreCase) && (user == null || new WindowsIdentity(user).Name != user))
                {
                    application.Response.StatusCode = 401;
                    application.CompleteRequest();
                }
            };
            application.EndRequest += (sender, e) =>
            {
                if (application.Response.StatusCode == 401)
                    application.Response.AddHeader("WWW-Authenticate", "Basic realm=\"RenreTro\"");
            };
        }

        public void Dispose() { }

        /// <summary>The user that a Basic Authorization header names; null for none.</summary>
        internal static string User(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string user = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(':')[0];
            return user.Length > 0 ? user : null;
        }
    }

    /// <summary>The services' caller: the local account that the current operation's request names, else the process account.</summary>
    public class CallerIdentity : WindowsIdentity
    {
        public CallerIdentity() : base(GetCurrent().Token) { }

        public override string Name
        {
            get
            {
                object request = null;
                OperationContext.Current?.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out request);
                return BasicSignIn.User((request as HttpRequestMessageProperty)?.Headers["Authorization"]) ?? base.Name;
            }
        }
    }
}
