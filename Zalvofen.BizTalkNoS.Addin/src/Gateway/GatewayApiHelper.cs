/*
 * Builds XML license requests, posts them to a licensing gateway and turns the XML replies into
 * response objects. Each public operation formats a request body with XmlText-escaped values, then
 * sends it with HttpPost to a fixed path under GatewaySetting.url. It then checks the reply's
 * base-namespace success flag, returning either the collected error elements or values read by
 * element name. The HTTP helpers force TLS 1.2 process-wide and attach a proxy built from
 * GatewayProxy when useProxy is set. GatewaySetting and GatewayProxy carry that configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Zalvofen.RenreTro.Gateway.Interfaces;
using System.Net.Sockets;

namespace Zalvofen.BizTalkNoS.Addin.Gateway
{
    internal class GatewayApiHelper
    {
        /// <summary>
        /// Entity namespace, used both as the "a" prefix in request bodies and to locate the
        /// license fields in replies.
        /// </summary>
        private const string licenseEntity = "http://www.licensing.example/license/schemas/entity/1.0";
        private static readonly XNamespace svcNS = "http://www.licensing.example/gateway/schemas/service/1.0";
        /// <summary>
        /// Namespace of the success and error elements that IsSuccess and GetErrorsIfAny look for
        /// in every reply.
        /// </summary>
        private static readonly XNamespace baseNS = "http://www.licensing.example/gateway/schemas/service/basedatatypes/1.0";

        /// <summary>
        /// Exceptions from the POST (WebException) or from parsing a non-XML reply (XmlException)
        /// propagate to the caller. Only a parsed reply yields a response object.
        /// </summary>
        internal static ActivateNoSLicenseResponse ActivateNoSLicense(GatewaySetting gatewaySetting, NoSLicenseRequest licenseRequest)
        {
            string xml = GatewayLicenseActivationDeactivationRequest(LicenseAction.Activate, licenseRequest);
            Uri endpointUri = new Uri(gatewaySetting.url + "/license/nos/activate");
            string response = HttpPost(endpointUri, gatewaySetting, xml);

            XDocument xdoc = XDocument.Parse(response);
            // A failed reply carries errors, which is null when the reply has no error elements.
            if (!IsSuccess(xdoc))
                return new ActivateNoSLicenseResponse { success = false, errors = GetErrorsIfAny(xdoc) };
            // all good - proceed 
            var licenseResponse = new NoSLicenseResponse
            {
                UserName = GetValue(xdoc, "UserName", licenseEntity),
                LicenseKey = GetValue(xdoc, "LicenseKey", licenseEntity),
                IssuedTime = Convert.ToDateTime(GetValue(xdoc, "IssuedTime", licenseEntity))
            };
            return new ActivateNoSLicenseResponse { success = true, licenseResponse = licenseResponse };
        }

        internal static DeactivateNoSLicenseResponse DeactivateNoSLicense(GatewaySetting gatewaySetting, NoSLicenseRequest licenseRequest)
        {
            string xml = GatewayLicenseActivationDeactivationRequest(LicenseAction.Deactivate, licenseRequest);
            Uri endpointUri = new Uri(gatewaySetting.url + "/license/nos/deactivate");
            string response = HttpPost(endpointUri, gatewaySetting, xml);
            XDocument xdoc = XDocument.Parse(response);

            if (!IsSuccess(xdoc))
                return new DeactivateNoSLicenseResponse { success = false, errors = GetErrorsIfAny(xdoc) };
            // all good - proceed 
            return new DeactivateNoSLicenseResponse { success = true, message = GetValue(xdoc, "message", svcNS.NamespaceName) };
        }

        /// <summary>
        /// Both actions share one template and differ only in the root element name. Placeholder
        /// {0} fills both the opening and closing tag.
        /// </summary>
        internal static string GatewayLicenseActivationDeactivationRequest(LicenseAction action, NoSLicenseRequest licenseRequest)
        {
            // Slots {1}–{4} are namespace URIs. Slots {5}–{12} are the escaped request fields, in
            // the order the gateway schema lists them.
            var request = @"<{0} xmlns=""{1}"" xmlns:i=""{2}""><context xmlns=""{3}""><callerReference>NOS</callerReference></context><licenseRequest xmlns:a=""{4}""><a:OrderNumber>{5}</a:OrderNumber><a:LicenseCode>{6}</a:LicenseCode><a:UserName>{7}</a:UserName><a:UserEmail>{8}</a:UserEmail><a:BizTalkServerVersion>{9}</a:BizTalkServerVersion><a:NoSVersion>{10}</a:NoSVersion><a:ProductLicenseType>{11}</a:ProductLicenseType><a:MachineName>{12}</a:MachineName></licenseRequest></{0}>";

            switch (action)
            {
                case LicenseAction.Activate:
                    request = string.Format(request, "ActivateNoSLicenseRequest",
                        "http://www.licensing.example/gateway/schemas/service/1.0", "http://www.w3.org/2001/XMLSchema-instance",
                        "http://www.licensing.example/gateway/schemas/service/basedatatypes/1.0", licenseEntity, XmlText(licenseRequest.OrderNumber),
                        XmlText(licenseRequest.LicenseCode), XmlText(licenseRequest.UserName), XmlText(licenseRequest.UserEmail), XmlText(licenseRequest.BizTalkServerVersion),
                        XmlText(licenseRequest.NoSVersion), XmlText(licenseRequest.ProductLicenseType), XmlText(licenseRequest.MachineName));
                    break;
                case LicenseAction.Deactivate:
                    request = string.Format(request, "DeactivateNoSLicenseRequest",
                        "http://www.licensing.example/gateway/schemas/service/1.0", "http://www.w3.org/2001/XMLSchema-instance",
                        "http://www.licensing.example/gateway/schemas/service/basedatatypes/1.0", licenseEntity, XmlText(licenseRequest.OrderNumber),
                        XmlText(licenseRequest.LicenseCode), XmlText(licenseRequest.UserName), XmlText(licenseRequest.UserEmail), XmlText(licenseRequest.BizTalkServerVersion),
                        XmlText(licenseRequest.NoSVersion), XmlText(licenseRequest.ProductLicenseType), XmlText(licenseRequest.MachineName));
                    break;
                // Reached only by enum values outside Activate and Deactivate, for example a cast
                // integer.
                default:
                    throw new ArgumentOutOfRangeException("action");
            }
            return request;
        }

        internal static GetTrialKeyResponse GetTrialKey(GatewaySetting gatewaySetting, TrialLicenseRequest licenseRequest)
        {
            string xml = GateTrialKeyRequest(licenseRequest);
            Uri endpointUri = new Uri(gatewaySetting.url + "/license/get-trial");
            string response = HttpPost(endpointUri, gatewaySetting, xml);

            XDocument xdoc = XDocument.Parse(response);
            if (!IsSuccess(xdoc))
                return new GetTrialKeyResponse { success = false, errors = GetErrorsIfAny(xdoc) };
            // all good - proceed 
            var licenseResponse = new TrialLicenseResponse
            {
                OrderNumber = GetValue(xdoc, "OrderNumber", licenseEntity),
                LicenseCode = GetValue(xdoc, "LicenseCode", licenseEntity),
                Message = GetValue(xdoc, "Message", licenseEntity)
            };
            return new GetTrialKeyResponse { success = true, licenseResponse = licenseResponse };
        }

        /// <summary>
        /// Builds the trial request with the namespaces written inline and callerReference TRIAL.
        /// Six escaped fields fill slots {0}–{5}.
        /// </summary>
        private static string GateTrialKeyRequest(TrialLicenseRequest lr)
        {
            var request =
                @"<GetTrialKeyRequest xmlns=""http://www.licensing.example/gateway/schemas/service/1.0"" xmlns:i=""http://www.w3.org/2001/XMLSchema-instance""><context xmlns=""http://www.licensing.example/gateway/schemas/service/basedatatypes/1.0""><callerReference>TRIAL</callerReference></context><licenseRequest xmlns:a=""http://www.licensing.example/license/schemas/entity/1.0""><a:Name>{0}</a:Name><a:Email>{1}</a:Email><a:Telephone>{2}</a:Telephone><a:Company>{3}</a:Company><a:Country>{4}</a:Country><a:ProductName>{5}</a:ProductName></licenseRequest></GetTrialKeyRequest>";

            // Dns.GetHostEntry can throw SocketException, which would stop the request before it
            // is built.
            var ipAddress = GetIPAddress();
            request = string.Format(request, XmlText(lr.Name), XmlText(lr.Email), XmlText(lr.Telephone), XmlText(lr.Company), XmlText(lr.Country),
                XmlText(lr.ProductName));
            return request;
        }

        /// <summary>
        /// The reply body is ignored, so any completed GET counts as reachable. An error status, a
        /// network failure or a proxy setup exception all yield false. A malformed url still
        /// throws, because the Uri is built outside the try.
        /// </summary>
        internal static bool IsGatwayAccessible(GatewaySetting gatewaySetting)
        {
            Uri uri = new Uri(gatewaySetting.url + "/account/daily-limit");
            try
            {
                HttpGet(uri, gatewaySetting);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region HTTP Methods

        private static string HttpGet(Uri uri, GatewaySetting setting)
        {
            // This ServicePointManager setting applies to the whole AppDomain, so it replaces the
            // protocol choice for every later connection, not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (var webClient = new WebClient())
            {
                if (setting.useProxy)
                {
                    var webProxy = GetWebProxy(setting.proxy);
                    webClient.Proxy = webProxy;
                }
                // WebClient throws WebException for non-success status codes, which
                // IsGatwayAccessible relies on.
                return webClient.DownloadString(uri);
            }
        }

        private static string HttpPost(Uri uri, GatewaySetting setting, string data)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            using (var webClient = new WebClient())
            {
                // Content-Type must be set before UploadData; the gateway receives the body as XML
                // text.
                webClient.Headers.Add("Content-Type", "text/xml");
                if (setting.useProxy)
                {
                    var webProxy = GetWebProxy(setting.proxy);
                    webClient.Proxy = webProxy;
                }
                // Encoding.ASCII turns any non-ASCII character into '?', so "José" is sent as
                // "Jos?". The reply is decoded the same way.
                var d = Encoding.ASCII.GetBytes(data);
                var result = webClient.UploadData(uri, "POST", d);
                return Encoding.ASCII.GetString(result);
            }
        }

        /// <summary>
        /// Requires proxy.server even when a PAC URI is set, and throws ArgumentNullException named
        /// "proxy" otherwise. A null proxy object throws NullReferenceException first.
        /// </summary>
        private static WebProxy GetWebProxy(GatewayProxy proxy)
        {
            if (string.IsNullOrEmpty(proxy.server)) throw new ArgumentNullException("proxy");
            WebProxy wp;
            if (string.IsNullOrEmpty(proxy.pacURI))
            {
                wp = new WebProxy(proxy.server, proxy.port);
            }
            else
            {
                // The PAC path resolves the proxy through GlobalHelper for
                // GlobalHelper.internetCheckURL. The server and port fields are not used to build
                // the address here.
                wp = new WebProxy(GlobalHelper.GetProxyForUrlUsingPac(GlobalHelper.internetCheckURL, GlobalHelper.gatewayProxy.pacURI));
            }
            // Default credentials and explicit credentials are exclusive. With
            // useDefaultCredential false, userName, password and domain are used even if empty.
            if (proxy.useDefaultCredential) wp.UseDefaultCredentials = true;
            else
            {
                var nc = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
                wp.Credentials = nc;
            }
            return wp;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Convert.ToString turns null into an empty string. SecurityElement.Escape then replaces
        /// &lt;, &gt;, &amp;, " and ' with entities, so "A&amp;B" becomes "A&amp;amp;B" and cannot
        /// break the template's markup.
        /// </summary>
        private static string XmlText(object value)
        {
            return SecurityElement.Escape(Convert.ToString(value));
        }

        /// <summary>
        /// Each error element's text becomes one BaseError description, in document order. It
        /// returns null rather than an empty list when there are none.
        /// </summary>
        private static BaseErrors GetErrorsIfAny(XContainer xdoc)
        {
            var errors = xdoc.Descendants(baseNS + "error").Select(c => c.Value).ToList();
            if (errors.Any())
            {
                var baseErrors = new BaseErrors();
                baseErrors.AddRange(errors.Select(error => new BaseError { description = error }));
                return baseErrors;
            }

            return null;
        }

        /// <summary>
        /// Only the first success element counts. Convert.ToBoolean accepts "true" or "False" in
        /// any case but throws FormatException on "1". A missing element means failure.
        /// </summary>
        private static bool IsSuccess(XContainer xdoc)
        {
            var success = xdoc.Descendants(baseNS + "success").Select(c => c).ToList();
            if (success.Any())
                return Convert.ToBoolean(success.First().Value);
            return false;
        }

        /// <summary>
        /// Takes the first matching element in document order. A missing element and an empty
        /// element both give string.Empty, so callers cannot tell them apart.
        /// </summary>
        private static string GetValue(XContainer xdoc, string elementName, string namespaceName)
        {
            var ns = (XNamespace)namespaceName;
            var value = xdoc.Descendants(ns + elementName).Select(c => c).ToList();
            if (value.Any())
            {
                var returnValue = value.First().Value;
                return returnValue;
            }
            return string.Empty;
        }

        private static string GetIPAddress()
        {
            string result = "?";
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    result = ip.ToString();
                }
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// Connection settings passed to every gateway call. url is the base that each operation
    /// appends its path to.
    /// </summary>
    internal class GatewaySetting
    {
        public string userKey { get; set; }
        public string secretKey { get; set; }
        public string url { get; set; }
        public bool useProxy { get; set; }
        public GatewayProxy proxy { get; set; }
    }

    /// <summary>
    /// Proxy settings read by GetWebProxy: server is always required, pacURI switches to PAC
    /// resolution, and useDefaultCredential overrides the explicit credential fields.
    /// </summary>
    internal class GatewayProxy
    {
        public bool useDefaultCredential { get; set; }
        public string server { get; set; }
        public int port { get; set; }
        public string pacURI { get; set; }
        public string domain { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
    }
}
