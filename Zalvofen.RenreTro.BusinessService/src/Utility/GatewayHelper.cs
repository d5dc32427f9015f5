/*
 * Sends HTTP GET and POST requests to the URL in a GatewaySetting, attaching the user, secret and
 * license key headers and, when the setting asks for it, a proxy. The proxy is built by
 * GetWebProxy. Each request creates its own WebClient, disposes it when the call returns, and
 * gives back the response body as a string. ConvertGatewayProxy maps the entity proxy onto the
 * plugin's proxy type. When default credentials are used it blanks the user name and password;
 * otherwise it decrypts the stored password.
 */
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Net;
using System.Text;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class GatewayHelper
    {
        /// <summary>
        /// Errors from DownloadString, such as a failed connection or an error status, are not
        /// caught here and reach the caller as WebException.
        /// </summary>
        internal static string HttpGet(GatewaySetting gateway, string licenseKey)
        {
            using (var client = new WebClient())
            {
                // When useProxy is false, the client keeps its default proxy setting and
                // gateway.proxy is not read.
                if (gateway.useProxy)
                {
                    client.Proxy = GetWebProxy(gateway.proxy);
                }
                client.Headers.Add("SELVETRO-USERKEY", gateway.userKey);
                client.Headers.Add("SELVETRO-SECRETKEY", gateway.secretKey);
                client.Headers.Add("SELVETRO-LICENSEKEY", licenseKey);
                string response = client.DownloadString(gateway.url);
                return response;
            }
        }

        internal static string HttpPost(GatewaySetting gateway, string licenseKey, string data)
        {
            using (var client = new WebClient())
            {
                if (gateway.useProxy)
                {
                    client.Proxy = GetWebProxy(gateway.proxy);
                }
                client.Headers.Add("SELVETRO-USERKEY", gateway.userKey);
                client.Headers.Add("SELVETRO-SECRETKEY", gateway.secretKey);
                client.Headers.Add("SELVETRO-LICENSEKEY", licenseKey);
                // The body is UTF-8-encoded. The response is decoded the same way.
                client.Headers.Add("Content-Type", "text/plain");
                byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(data);
                // UploadData returns the raw response bytes, and the next line decodes them as
                // UTF-8 whatever charset the server declares.
                byte[] response = client.UploadData(gateway.url, "POST", utf8Bytes);
                return System.Text.Encoding.UTF8.GetString(response);
            }
        }

        /// <summary>
        /// A null or empty server throws ArgumentNullException before any WebProxy is built.
        /// WebProxy(host, port) turns the server and port into an http proxy address.
        /// </summary>
        public static WebProxy GetWebProxy(EntityObjects.GatewayProxy proxy)
        {
            if (string.IsNullOrEmpty(proxy.server))
            {
                throw new ArgumentNullException("proxy");
            }
            WebProxy proxyConfig = new WebProxy(proxy.server, proxy.port);
            // Default credentials and explicit credentials are exclusive. When default credentials
            // are used, the user name, password and domain fields are ignored.
            if (proxy.useDefaultCredential)
            {
                proxyConfig.UseDefaultCredentials = true;
            }
            else
            {
                NetworkCredential credentials = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
                proxyConfig.Credentials = credentials;
            }
            return proxyConfig;
        }

        /// <summary>
        /// A null settings object and one without a server both yield null, so either case means no
        /// proxy.
        /// </summary>
        public static SELVETRO.Plugin.Common.GatewayProxy ConvertGatewayProxy(EntityObjects.GatewayProxy proxySettings)
        {
            if (proxySettings == null || string.IsNullOrEmpty(proxySettings.server))
            {
                return null;
            }

            SELVETRO.Plugin.Common.GatewayProxy proxy = new SELVETRO.Plugin.Common.GatewayProxy
            {
                useDefaultCredential = proxySettings.useDefaultCredential,
                domain = proxySettings.domain,
                port = proxySettings.port,
                server = proxySettings.server,
                userName = proxySettings.useDefaultCredential ? string.Empty : proxySettings.userName,
                password = proxySettings.useDefaultCredential ? string.Empty : proxySettings.password
            };

            // The password was blanked above for default credentials, so decryption only runs for
            // explicit credentials that carry a password.
            if (!string.IsNullOrEmpty(proxy.password))
            {
                RenreTroAES aesObj = new RenreTroAES();
                proxy.password = aesObj.DecryptString(proxy.password);
            }

            return proxy;
        }
    }
}
