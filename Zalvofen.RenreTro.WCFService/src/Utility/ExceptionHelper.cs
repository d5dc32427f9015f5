/*
 * Turns exceptions into the error objects returned by the WCF operations and supplies the Windows
 * identity those operations impersonate. CreateBaseErrors logs the exception and builds a one-item
 * error list. GetSqlLoginErrorDescription rewraps SQL login failures with setup guidance.
 * IdentityHelper.GetIdentity always returns the process identity.
 */
using System;
using System.Configuration;
using System.Text;
using System.ServiceModel;
using System.Security.Principal;

using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.WCFService.Utility
{
    static class ExceptionHelper
    {
        /// <summary>
        /// Unlike CreateBaseErrors, this neither logs nor adds a stack trace; it copies only the
        /// message and a fixed error code.
        /// </summary>
        internal static BaseResponse CreateSystemExceptionResponse(Exception ex)
        {
            BaseResponse response = new BaseResponse();

            BaseError error = new BaseError();
            error.description = ex.Message;
            error.errorCode = "10001";

            var errors = new BaseErrors();
            errors.Add(error);

            response.success = false;
            response.errors = errors;

            return response;
        }

        internal static BaseErrors CreateBaseErrors(this Exception ex)
        {
            // Logging failures are swallowed, so a broken logger cannot stop the caller from
            // getting its error list.
            try
            {
                LoggingHelper.Error(LoggingArea.General, ex.ToString());
            }
            catch
            {
            }
            BaseError error = new BaseError();
            error.description = ex.Message;
            // A missing key gives null, which Convert.ToBoolean turns into false, so stack traces
            // are added only when the setting reads as true.
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["includeExceptionDetail"]))
            {
                error.stackTrace = ex.ToString();
            }
            BaseErrors errors = new BaseErrors();
            errors.Add(error);
            return errors;
        }

        internal static Exception GetSqlLoginErrorDescription(Exception ex)
        {
            // Both checks lower-case the message, so matching ignores case. The exact-message
            // check must come first, because that message also starts with "login failed".
            if (ex.Message.ToLower() == "Login failed for user 'renretro'.".ToLower())
            {
                StringBuilder strMessage = new StringBuilder();
                strMessage.AppendLine("Default RenreTro installation creates and uses a SQL user for authentication.");
                strMessage.AppendLine();
                strMessage.AppendLine("Make sure either both Windows and SQL authentication is enabled on the SQL Instance, where RenreTro database is hosted, or");
                strMessage.AppendLine();
                strMessage.AppendLine("Change the config files (web.config and monitoring service .config) to use Windows Authentication");
                strMessage.AppendLine();
                return new Exception(strMessage.ToString(), ex);
            }
            else if (ex.Message.ToLower().StartsWith("login failed"))
            {
                StringBuilder strMessage = new StringBuilder();
                strMessage.AppendLine("Looks like the service account under which IIS application pool is running does not have adequate permission");
                strMessage.AppendLine();
                strMessage.AppendLine("The account must be part of:");
                strMessage.AppendLine("Local Administrators Group (in all servers), BizTalk Server Administrators Group, BizTalk Application Users Group,BizTalk Isolated Host Users Group,SSO Administrators Group, IIS_IUSRS group");
                strMessage.AppendLine();
                strMessage.AppendLine("Please check the download page http://www.product-site.example/content/download for detailed description.");
                return new Exception(strMessage.ToString(), ex);
            }

            return ex;
        }
    }

    class IdentityHelper
    {
       
        internal static WindowsIdentity GetIdentity()
        {
            // The switch tests the constant Process, so GetProcessIdentity is always used.
            switch (IdentityToUse.Process)
            {
                case IdentityToUse.User:
                    return GetUserIdentity();
                case IdentityToUse.Process:
                    return GetProcessIdentity();
                default:
                    throw new Exception("Unsupported option");
            }
        }

        internal static WindowsIdentity GetUserIdentity()
        {
            ServiceSecurityContext context = ServiceSecurityContext.Current;

            if (context != null)
            {
                // The explicit cast throws InvalidCastException if the primary identity is not a
                // WindowsIdentity.
                return (WindowsIdentity)context.PrimaryIdentity;
            }

            return null;
        }

        internal static string GetExecutingUser()
        {
            WindowsIdentity identity = IdentityHelper.GetUserIdentity();
            if (identity != null)
            {
                return identity.Name;
            }
            // Without a security context, a fixed literal account name is returned instead of
            // null.
            return "DEVMACHINE\\SampleUser";
        }

        internal static WindowsIdentity GetProcessIdentity()
        {
            return WindowsIdentity.GetCurrent();
        }
    }
}
