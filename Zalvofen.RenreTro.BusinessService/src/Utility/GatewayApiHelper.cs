/*
 * Talks to a remote gateway over HTTP with XML bodies: it reads and sets the account's daily
 * message limit, usage and remaining credit, activates and deactivates licenses, and checks
 * whether the gateway can be reached. Each public entry point builds a URI from the setting's base
 * url, sends the request through an HttpGet or HttpPost overload, parses the reply with XDocument,
 * and then calls IsSuccess and GetErrorsIfAny to turn it into a success flag or an error list.
 * Account calls authenticate with the setting's own user and secret keys. License calls and the
 * reachability check use the class's fixed key constants instead. All overloads pick a proxy the
 * same way: GetWebProxy runs only when useProxy is set.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Xml.Linq;

    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.Gateway.Interfaces;

    using BaseError = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseError;
    using BaseErrors = Zalvofen.RenreTro.BusinessService.EntityObjects.BaseErrors;
    using LicenseAction = Zalvofen.RenreTro.Gateway.Interfaces.LicenseAction;
    using LicenseEdition = Zalvofen.RenreTro.Gateway.Interfaces.LicenseEdition;
    using CommercialLicenseType = Zalvofen.RenreTro.Gateway.Interfaces.CommercialLicenseType;
    using ProductLicenseType = Zalvofen.RenreTro.Gateway.Interfaces.ProductLicenseType;

    /// <summary>
    /// Stateless static helper. The only shared data are the readonly namespace and key fields, so
    /// any method can be called on its own and in any order.
    /// </summary>
    internal class GatewayApiHelper
    {
        /// <summary>
        /// Namespace of the service-level reply elements (limit, previouslimit, newlimit, message)
        /// and of the root element of license requests.
        /// </summary>
        private static readonly XNamespace svcNS = "http://www.zalvofen.co.uk/renretro/gateway/schemas/service/1.0";
        /// <summary>
        /// Namespace that IsSuccess and GetErrorsIfAny search for the success and error elements,
        /// and the namespace of the request context element.
        /// </summary>
        private static readonly XNamespace baseNS = "http://www.zalvofen.co.uk/renretro/gateway/schemas/service/basedatatypes/1.0";
        /// <summary>
        /// Default namespace written into the DailyLimit and Message request bodies.
        /// </summary>
        private const string gatewayEntity = "http://www.zalvofen.co.uk/renretro/gateway/schemas/entity/1.0";
        /// <summary>
        /// Namespace of the licenseRequest child elements, and of the license fields read back from
        /// an activation reply.
        /// </summary>
        private const string licenseEntity = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0";
        /// <summary>
        /// Bound to the "i" prefix on the root of license requests.
        /// </summary>
        private const string defaultNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        /// <summary>
        /// Sent as the user key header on license and reachability calls, in place of the keys held
        /// in GatewaySetting.
        /// </summary>
        private const string SELVETRO_LICENSE_USER_KEY = "YOUR-LICENSE-USER-KEY";
        /// <summary>
        /// Secret key paired with the user key above, used on the same license and reachability
        /// calls.
        /// </summary>
        private const string SELVETRO_LICENSE_SECRET_KEY = "YOUR-LICENSE-SECRET-KEY";

        /// <summary>
        /// Retrieves the live gateway setting details from SMS Gateway(Local API call).
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway setting.
        /// </param>
        /// <returns>
        /// The <see cref="GetGatewaySettingResponse" />.
        /// </returns>
        internal static GetGatewaySettingResponse GetLiveGatewaySetting(GatewaySetting gatewaySetting)
        {
            // Makes three separate GET calls in a fixed order. Any of them can throw (network or
            // parse failure), and an exception here ends the method without returning a response.
            GetDailyLimitResponse dailyLimitResponse = GetDailyLimit(gatewaySetting);
            GetMessagesSentTodayResponse messagesSentTodayResponse = GetMessagesSentToday(gatewaySetting);
            GetRemainingMessagesResponse remainingMessagesResponse = GetRemainingMessages(gatewaySetting);

            GatewaySetting responseGatewaySetting = gatewaySetting;

            // Each count is copied only when its own call succeeded, so a failed call leaves that
            // field at the value it had on input.
            if (dailyLimitResponse.success)
            {
                responseGatewaySetting.dailyLimit = dailyLimitResponse.limit;
            }

            if (messagesSentTodayResponse.success)
            {
                responseGatewaySetting.messagesSentToday = messagesSentTodayResponse.limit;
            }

            if (remainingMessagesResponse.success)
            {
                responseGatewaySetting.remainingCredit = remainingMessagesResponse.limit;
            }

            // Compile errors
            BaseErrors errors = new BaseErrors();
            // Errors come from one response only: the first of the three, in this order, whose
            // errors list is non-null. Each gateway error is copied into the business-service
            // BaseError type, keeping only the description.
            if (dailyLimitResponse.errors != null)
            {
                errors.AddRange(dailyLimitResponse.errors.Select(baseError => new BaseError { description = baseError.description }));
            }
            else if (messagesSentTodayResponse.errors != null)
            {
                errors.AddRange(messagesSentTodayResponse.errors.Select(baseError => new BaseError { description = baseError.description }));
            }
            else if (remainingMessagesResponse.errors != null)
            {
                errors.AddRange(remainingMessagesResponse.errors.Select(baseError => new BaseError { description = baseError.description }));
            }

            // A single failed call makes the whole result a failure. The setting is still
            // returned, with whichever counts did succeed already written into it.
            if (!dailyLimitResponse.success || !messagesSentTodayResponse.success || !remainingMessagesResponse.success)
            {
                return new GetGatewaySettingResponse
                {
                    success = false,
                    errors = errors,
                    gatewaySetting = gatewaySetting
                };
            }

            // The trial flag is set only on the all-success path, and only when uniqueKey equals
            // this exact marker string. It is never set back to false.
            if (gatewaySetting.uniqueKey == "TRIAL-ACCOUNT-UNIQUE-KEY")
            {
                gatewaySetting.isTrialAccount = true;
            }

            return new GetGatewaySettingResponse
            {
                success = true,
                gatewaySetting = responseGatewaySetting
            };
        }       
        

        /// <summary>
        /// Retrieves the daily limit.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="GetDailyLimitResponse" />.
        /// </returns>
        internal static GetDailyLimitResponse GetDailyLimit(GatewaySetting gatewaySetting)
        {
            // The gateway base url is joined to the resource path by plain string concatenation,
            // so the url should not end with a slash. Otherwise the path gets a double slash.
            string get = HttpGet(new Uri(gatewaySetting.url + "/account/daily-limit"), gatewaySetting);
            // XDocument.Parse throws XmlException if the body is not well-formed XML. The
            // exception is not caught here.
            XDocument xdoc = XDocument.Parse(get);
            // A missing success element counts as failure, so the errors come from whatever error
            // elements the reply carries. If it has none, errors is null.
            if (IsSuccess(xdoc) == false)
            {
                return new GetDailyLimitResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }

            // Takes the first limit element in the service namespace, anywhere in the reply. First
            // throws if the element is absent, and Convert.ToInt32 throws FormatException on a
            // non-numeric value such as "abc".
            var limit = Convert.ToInt32((from c in xdoc.Descendants(svcNS + "limit") select c).ToList().Select(c => c).First().Value);

            return new GetDailyLimitResponse
            {
                success = true,
                limit = limit
            };
        }

        /// <summary>
        /// Retrieves the messages sent today count.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="GetMessagesSentTodayResponse" />.
        /// </returns>
        internal static GetMessagesSentTodayResponse GetMessagesSentToday(GatewaySetting gatewaySetting)
        {
            // Same flow as GetDailyLimit, against the usage-today resource.
            string get = HttpGet(new Uri(gatewaySetting.url + "/account/usage-today"), gatewaySetting);
            XDocument xdoc = XDocument.Parse(get);
            if (IsSuccess(xdoc) == false)
            {
                return new GetMessagesSentTodayResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }

            // The usage count is read from an element named limit, the same element name used by
            // the daily-limit and remaining-messages replies.
            var limit = Convert.ToInt32((from c in xdoc.Descendants(svcNS + "limit") select c).ToList().Select(c => c).First().Value);

            return new GetMessagesSentTodayResponse
            {
                success = true,
                limit = limit
            };
        }

        /// <summary>
        /// Retrieves the remaining credit for the day.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="GetRemainingMessagesResponse" />.
        /// </returns>
        internal static GetRemainingMessagesResponse GetRemainingMessages(GatewaySetting gatewaySetting)
        {
            // Same flow as GetDailyLimit, against the remaining-messages resource. The result
            // feeds remainingCredit in GetLiveGatewaySetting.
            string get = HttpGet(new Uri(gatewaySetting.url + "/account/remaining-messages"), gatewaySetting);
            XDocument xdoc = XDocument.Parse(get);
            if (IsSuccess(xdoc) == false)
            {
                return new GetRemainingMessagesResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }

            // As in the other two GETs, the first limit element is parsed, and a missing or
            // non-numeric value throws rather than returning a failure response.
            var limit = Convert.ToInt32((from c in xdoc.Descendants(svcNS + "limit") select c).ToList().Select(c => c).First().Value);

            return new GetRemainingMessagesResponse
            {
                success = true,
                limit = limit
            };
        }

        /// <summary>
        /// Updates and confirms the daily limit.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="AlertServiceResponse" />.
        /// </returns>
        internal static AlertServiceResponse UpdateDailyLimitAndConfirm(GatewaySetting gatewaySetting)
        {
            // Wraps SetDailyLimit and reduces its reply to success or errors. The previous and new
            // limit values that SetDailyLimit parses are dropped here.
            BaseErrors errors = new BaseErrors();
            SetDailyLimitResponse setDailyLimitResponse = SetDailyLimit(gatewaySetting);
            if (setDailyLimitResponse.success)
            {
                return new AlertServiceResponse
                {
                    success = true
                };
            }

            // GetErrorsIfAny returns null when the reply has no error elements. A failure can
            // therefore come back with an empty error list.
            if (setDailyLimitResponse.errors != null)
            {
                errors.AddRange(setDailyLimitResponse.errors.Select(baseError => new BaseError { description = baseError.description }));
            }

            return new AlertServiceResponse
            {
                success = false,
                errors = errors
            };
        }

        /// <summary>
        /// Sets the daily limit.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="SetDailyLimitResponse" />.
        /// </returns>
        private static SetDailyLimitResponse SetDailyLimit(GatewaySetting gatewaySetting)
        {
            // Format template: {0} becomes the default namespace and {1} the setting's dailyLimit.
            // The limit is written with its ToString form, so a value of 250 gives
            // <limit>250</limit>.
            string xml = "<DailyLimit xmlns=\"{0}\"><limit>{1}</limit></DailyLimit>";
            xml = string.Format(xml, gatewayEntity, gatewaySetting.dailyLimit);
            // POSTs to the same resource path that GetDailyLimit reads, using the setting's proxy
            // and keys.
            string post = HttpPost(new Uri(gatewaySetting.url + "/account/daily-limit"), gatewaySetting, xml);
            XDocument xdoc = XDocument.Parse(post);
            if (IsSuccess(xdoc) == false)
            {
                return new SetDailyLimitResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }

            // Both elements must be present on a success reply. First throws if either is missing,
            // and Convert.ToInt32 throws if either is not numeric.
            var previousLimitList = (from c in xdoc.Descendants(svcNS + "previouslimit") select c).ToList().Select(c => c);
            var newLimitList = (from c in xdoc.Descendants(svcNS + "newlimit") select c).ToList().Select(c => c);
            var previousLimit = Convert.ToInt32(previousLimitList.First().Value);
            var newLimit = Convert.ToInt32(newLimitList.First().Value);

            return new SetDailyLimitResponse
            {
                success = true,
                previouslimit = previousLimit,
                newlimit = newLimit
            };
        }

        /// <summary>
        /// Sends a POST request and returns the Data.
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <returns>
        /// The <see cref="SendMessageResponse" />.
        /// </returns>
        private static SendMessageResponse SendMessagePost(GatewaySetting gatewaySetting)
        {
            // Builds the message request path and the full URI from the setting's base url.
            string resource = string.Format("/msg");
            Uri uri = new Uri(gatewaySetting.url + resource);

            // Template slots: {0} namespace, {1} sender from the setting, {2} the setting's admin
            // number, {3} a fixed confirmation text. Values go in through string.Format with no
            // XML escaping.
            string xml = "<Message xmlns=\"{0}\"><from>{1}</from><to>{2}</to><msg>{3}</msg></Message>";
            xml = string.Format(xml, gatewayEntity, gatewaySetting.from, gatewaySetting.adminNumber, "Gateway settings configured successfully.");

            string post = HttpPost(uri, gatewaySetting, xml);
            XDocument xdoc = XDocument.Parse(post);
            // The check is the reverse of the other methods, success first, but the outcome is the
            // same: errors are collected only when IsSuccess is false.
            if (IsSuccess(xdoc))
            {
                return new SendMessageResponse
                {
                    success = true
                };
            }

            return new SendMessageResponse
            {
                success = false,
                errors = GetErrorsIfAny(xdoc)
            };
        }

        #region License related methods

        /// <summary>
        /// Activates a license
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <param name="licenseRequest">
        ///The License Details
        /// </param>
        /// <returns>
        /// The <see cref="ActivateB360LicenseResponse"/>.
        /// </returns>
        internal static ActivateB360LicenseResponse ActivateLicense(GatewaySetting gatewaySetting, B360LicenseRequest licenseRequest)
        {
            // The request body is built before any network activity, so an unknown action throws
            // ArgumentOutOfRangeException before a request is sent.
            string postBody = GatewayLicenseActivationDeactivationRequest(LicenseAction.Activate, licenseRequest);

            Uri uri = new Uri(gatewaySetting.url + "/license/360/activate");
            WebProxy webProxy = null;

            // The proxy still comes from the gateway setting even though the credentials do not.
            // An empty proxy server throws ArgumentNullException from GetWebProxy.
            if (gatewaySetting.useProxy)
            {
                webProxy = GetWebProxy(gatewaySetting.proxy);
            }

            // Authenticates with the class's license key constants, not gatewaySetting.userKey and
            // secretKey.
            string post = HttpPost(uri, webProxy, SELVETRO_LICENSE_USER_KEY, SELVETRO_LICENSE_SECRET_KEY, postBody);

            XDocument xdoc = XDocument.Parse(post);
            if (IsSuccess(xdoc) == false)
            {
                return new ActivateB360LicenseResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }
            // Each field is read from the license entity namespace. GetValue returns an empty
            // string for a missing element, and Enum.Parse, Convert.ToInt32 and Convert.ToDateTime
            // all throw on that empty string. So every field except NextRenewalDate must be
            // present on a success reply.
            B360LicenseResponse responseLicense = new B360LicenseResponse
            {
                EnvironmentType = (EnvironmentType)Enum.Parse(typeof(EnvironmentType), GetValue(xdoc, "EnvironmentType", licenseEntity)),
                LicenseEdition = (LicenseEdition)Enum.Parse(typeof(LicenseEdition), GetValue(xdoc, "LicenseEdition", licenseEntity)),
                CommercialLicenseType = (CommercialLicenseType)Enum.Parse(typeof(CommercialLicenseType), GetValue(xdoc, "CommercialLicenseType", licenseEntity)),
                ProductLicenseType = (ProductLicenseType)Enum.Parse(typeof(ProductLicenseType), GetValue(xdoc, "ProductLicenseType", licenseEntity)),
                LicenseEnterpriseEdition = (EnterpriseEdition)Enum.Parse(typeof(EnterpriseEdition), GetValue(xdoc, "LicenseEnterpriseEdition", licenseEntity)),
                MaxBizTalkServers = Convert.ToInt32(GetValue(xdoc, "MaxBizTalkServers", licenseEntity)),
                MaxBizTalkApplications = Convert.ToInt32(GetValue(xdoc, "MaxBizTalkApplications", licenseEntity)),
                RequesterName = GetValue(xdoc, "RequesterName", licenseEntity),
                LicenseKey = GetValue(xdoc, "LicenseKey", licenseEntity),
                IssuedTime = Convert.ToDateTime(GetValue(xdoc, "IssuedTime", licenseEntity))
            };
            // NextRenewalDate is optional: it is parsed only when the element exists and is
            // non-empty, and is otherwise left at its default. Convert.ToDateTime parses with the
            // current culture.
            if (!string.IsNullOrEmpty(GetValue(xdoc, "NextRenewalDate", licenseEntity)))
            {
                responseLicense.NextRenewalDate = Convert.ToDateTime(GetValue(xdoc, "NextRenewalDate", licenseEntity));
            }

            return new ActivateB360LicenseResponse
            {
                success = true,
                licenseResponse = responseLicense
            };
        }

        /// <summary>
        /// Deactivates a license
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway Details
        /// </param>
        /// <param name="licenseRequest">
        ///The License Details
        /// </param>
        /// <returns>
        /// The <see cref="DeactivateB360LicenseResponse"/>.
        /// </returns>
        internal static DeactivateB360LicenseResponse DeactivateLicense(GatewaySetting gatewaySetting, B360LicenseRequest licenseRequest)
        {
            // Same body as activation except the root element name, which is
            // DeactivateB360LicenseRequest.
            string postBody = GatewayLicenseActivationDeactivationRequest(LicenseAction.Deactivate, licenseRequest);
            Uri uri = new Uri(gatewaySetting.url + "/license/360/deactivate");
            WebProxy webProxy = null;

            if (gatewaySetting.useProxy)
            {
                webProxy = GetWebProxy(gatewaySetting.proxy);
            }

            string post = HttpPost(uri, webProxy, SELVETRO_LICENSE_USER_KEY, SELVETRO_LICENSE_SECRET_KEY, postBody);

            // Like activation, the reply is parsed without catching XmlException, and network
            // errors from HttpPost also propagate.
            XDocument xdoc = XDocument.Parse(post);
            if (IsSuccess(xdoc) == false)
            {
                return new DeactivateB360LicenseResponse
                {
                    success = false,
                    errors = GetErrorsIfAny(xdoc)
                };
            }

            // The success message is read from the service namespace. If that element is missing,
            // the message is an empty string.
            return new DeactivateB360LicenseResponse
            {
                success = true,
                message = GetValue(xdoc, "message", svcNS.NamespaceName)
            };            
        }

        /// <summary>
        /// Builds Gateway License Activation and Deactivation Request
        /// </summary>
        /// <param name="action">
        /// The License Action
        /// </param>
        /// <param name="licenseRequest">
        /// The License Details
        /// </param>
        /// <returns>
        /// The License Request xml
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// An exception that occurs if the license action is not found.
        /// </exception>
        internal static string GatewayLicenseActivationDeactivationRequest(LicenseAction action, B360LicenseRequest licenseRequest)
        {
            // Template with 22 slots. {0} is used twice, so the opening and closing root tags
            // always match. {1} to {4} are namespaces: root, "i" prefix, context, and the "a"
            // prefix for the license fields. {5} to {21} are the request values, in the order
            // listed in the Format calls below.
            string post =
                "<{0} xmlns=\"{1}\" xmlns:i=\"{2}\">" +
                    "<context xmlns=\"{3}\">" +
                        "<callerReference>RenreTro</callerReference>" +
                    "</context>" +
                    "<licenseRequest xmlns:a=\"{4}\">" +
                        "<a:EnvironmentId>{5}</a:EnvironmentId>" +
                        "<a:EnvironmentType>{6}</a:EnvironmentType>" +
                        "<a:OrderNumber>{7}</a:OrderNumber>" +
                        "<a:LicenseCode>{8}</a:LicenseCode>" +
                        "<a:AdminUserGroup>{9}</a:AdminUserGroup>" +
                        "<a:MgmtSqlInstanceName>{10}</a:MgmtSqlInstanceName>" +
                        "<a:MgmtDatabaseName>{11}</a:MgmtDatabaseName>" +
                        "<a:BizTalkServerVersion>{12}</a:BizTalkServerVersion>" +
                        "<a:BizTalkServerEdition>{13}</a:BizTalkServerEdition>" +
                        "<a:RenreTroVersion>{14}</a:RenreTroVersion>" +
                        "<a:RequesterName>{15}</a:RequesterName>" +
                        "<a:RequesterEmail>{16}</a:RequesterEmail>" +
                        "<a:NoOfBizTalkServers>{17}</a:NoOfBizTalkServers>" +
                        "<a:NoOfBizTalkApplications>{18}</a:NoOfBizTalkApplications>" +
                        "<a:ProductLicenseType>{19}</a:ProductLicenseType>" +
                        "<a:MachineName>{20}</a:MachineName>" +
                        "<a:OnlyValidate>{21}</a:OnlyValidate>" +
                    "</licenseRequest>" +
                "</{0}>";

            // The two cases differ only in the root element name. Values are inserted with their
            // ToString form and are not XML-escaped.
            switch (action)
            {
                // Enum values such as EnvironmentType and ProductLicenseType are written by name,
                // the same form that Enum.Parse reads back in ActivateLicense.
                case LicenseAction.Activate:
                    // OnlyValidate is mapped to lowercase text explicitly. bool.ToString would
                    // produce "True", while xs:boolean expects "true" or "false".
                    post = string.Format(
                        post,
                        "ActivateB360LicenseRequest",
                        svcNS.NamespaceName,
                        defaultNamespace,
                        baseNS.NamespaceName, //3
                        licenseEntity, // 4
                        licenseRequest.EnvironmentId, // 5
                        licenseRequest.EnvironmentType, // 6                        
                        licenseRequest.OrderNumber, //7
                        licenseRequest.LicenseCode, //8
                        licenseRequest.AdminUserGroup, //9
                        licenseRequest.MgmtSqlInstanceName, //10
                        licenseRequest.MgmtDatabaseName, //11
                        licenseRequest.BizTalkServerVersion, //12
                        licenseRequest.BizTalkServerEdition, //13
                        licenseRequest.RenreTroVersion, //14
                        licenseRequest.RequesterName, //15
                        licenseRequest.RequesterEmail, //16
                        licenseRequest.NoOfBizTalkServers, //17
                        licenseRequest.NoOfBizTalkApplications, //18
                        licenseRequest.ProductLicenseType, //19
                        licenseRequest.MachineName, //20
                        licenseRequest.OnlyValidate ? "true" : "false" //21                        
                        );
                    break;
                // Shares the activation template, so any change to the element list there applies
                // to both requests.
                case LicenseAction.Deactivate:
                    post = string.Format(
                        post,
                        "DeactivateB360LicenseRequest",
                        svcNS.NamespaceName,
                        defaultNamespace,
                        baseNS.NamespaceName,
                        licenseEntity,
                        licenseRequest.EnvironmentId,
                        licenseRequest.EnvironmentType,                        
                        licenseRequest.OrderNumber,
                        licenseRequest.LicenseCode,
                        licenseRequest.AdminUserGroup,
                        licenseRequest.MgmtSqlInstanceName,
                        licenseRequest.MgmtDatabaseName,
                        licenseRequest.BizTalkServerVersion,
                        licenseRequest.BizTalkServerEdition,
                        licenseRequest.RenreTroVersion,
                        licenseRequest.RequesterName,
                        licenseRequest.RequesterEmail,
                        licenseRequest.NoOfBizTalkServers,
                        licenseRequest.NoOfBizTalkApplications,
                        licenseRequest.ProductLicenseType,
                        licenseRequest.MachineName,
                        licenseRequest.OnlyValidate ? "true" : "false"
                        );
                    break;
                    throw new ArgumentOutOfRangeException("action");
                // Any action value other than the two handled ones, for example an undefined cast
                // integer, throws here instead of returning a body.
                default:
                    throw new ArgumentOutOfRangeException("action");
            }

            return post;
        }

        #endregion

        #region Utility methods

        /// <summary>
        /// To check the RenreTro Gateway is Reachable or Not
        /// </summary>
        /// <param name="gatewaySetting">
        /// The Gateway settings
        /// </param>
        /// <returns>
        /// The <see cref="true" />
        /// <see cref="false" />.
        /// </returns>       
        internal static bool IsGatwayAccessible(GatewaySetting gatewaySetting)
        {
            // The URI is built outside the try block, so a malformed base url throws
            // UriFormatException to the caller instead of returning false.
            Uri uri = new Uri(gatewaySetting.url + "/license/is-gateway-accessible");
            try
            {
                // Proxy setup sits inside the try, so an empty proxy server is reported as "not
                // accessible" rather than throwing.
                WebProxy webProxy = null;

                if (gatewaySetting.useProxy)
                {
                    webProxy = GetWebProxy(gatewaySetting.proxy);
                }

                // Uses the overload with a 5000 ms timeout. The body is ignored: reachability
                // means only that the GET completed without an exception.
                string post = HttpGet(uri, webProxy, SELVETRO_LICENSE_USER_KEY, SELVETRO_LICENSE_SECRET_KEY, 5000);
                return true;
            }
            catch (Exception ex)
            {
                // Every exception, including HTTP error statuses raised as WebException, timeouts
                // and proxy errors, maps to false.
                return false;
            }
        }

        /// <summary>
        /// To do HTTP Get
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="setting"> The Setting</param>
        /// <returns>Returns String type</returns>
        private static string HttpGet(Uri uri, GatewaySetting setting)
        {
            // Picks the proxy and then passes the setting's own user and secret keys to the
            // four-argument overload, which uses WebClient's default timeout.
            WebProxy webProxy = null;

            if (setting.useProxy)
            {
                webProxy = GetWebProxy(setting.proxy);
            }

            return HttpGet(uri, webProxy, setting.userKey, setting.secretKey);
        }

        /// <summary>
        /// To do HTTP Post with Gateway Setting
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="setting">The Gateway Setting</param>
        /// <param name="data">The Data</param>
        /// <returns>Returns String type</returns>
        private static string HttpPost(Uri uri, GatewaySetting setting, string data)
        {
            // Counterpart of the setting-based HttpGet: resolves the proxy, then sends with the
            // setting's keys.
            WebProxy webProxy = null;

            if (setting.useProxy)
            {
                webProxy = GetWebProxy(setting.proxy);
            }

            return HttpPost(uri, webProxy, setting.userKey, setting.secretKey, data);
        }

        /// <summary>
        /// To do HTTP GET
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="userKey">The User Key</param>
        /// <param name="secretKey">The Secret Key</param>
        /// <returns>Returns String type</returns>
        private static string HttpGet(Uri uri, WebProxy proxy, string userKey, string secretKey)
        {
            // A new WebClient is made per call and disposed afterwards. Headers therefore never
            // carry over between requests.
            using (WebClient wc = new WebClient())
            {
                // Credentials travel as custom request headers. The license key header is always
                // added, with an empty value.
                wc.Headers.Add("SELVETRO-USERKEY", userKey);
                wc.Headers.Add("SELVETRO-SECRETKEY", secretKey);
                wc.Headers.Add("SELVETRO-LICENSEKEY", string.Empty);

                // When no proxy is supplied, the client keeps its default proxy setting; it is not
                // forced to a direct connection.
                if (proxy != null)
                {
                    wc.Proxy = proxy;
                }

                // DownloadString throws WebException for non-success HTTP statuses, so callers
                // only parse bodies from successful responses.
                return wc.DownloadString(uri);
            }
        }

        /// <summary>
        /// To do HTTP GET with Timeout
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="userKey">The User Key</param>
        /// <param name="secretKey">The Secret Key</param>
        /// <returns>Returns String type</returns>
        private static string HttpGet(Uri uri, WebProxy proxy, string userKey, string secretKey, int timeout)
        {
            // Uses WebClientWrapper so that the timeout reaches the underlying request, because
            // WebClient itself has no timeout property.
            using (WebClientWrapper wc = new WebClientWrapper())
            {
                // Timeout is in milliseconds and must be set before DownloadString, because the
                // wrapper reads it when the request is created.
                wc.Timeout = timeout;
                // Sends the same three authentication headers as the untimed GET.
                wc.Headers.Add("SELVETRO-USERKEY", userKey);
                wc.Headers.Add("SELVETRO-SECRETKEY", secretKey);
                wc.Headers.Add("SELVETRO-LICENSEKEY", string.Empty);

                if (proxy != null)
                {
                    wc.Proxy = proxy;
                }

                return wc.DownloadString(uri);
            }
        }

        // To specify timeout for the gateway accessibility check
        private class WebClientWrapper : WebClient
        {
            /// <summary>
            /// Milliseconds applied to both the connect/response timeout and the read/write
            /// timeout. Its default of 0 would make requests time out at once, so it must be set
            /// before use.
            /// </summary>
            public int Timeout { get; set; }
            protected override WebRequest GetWebRequest(Uri uri)
            {
                // The cast below assumes an http or https URI. Any other scheme would give a
                // request of a different type and throw InvalidCastException.
                var w = base.GetWebRequest(uri);
                w.Timeout = Timeout;
                ((HttpWebRequest) w).ReadWriteTimeout = Timeout;
                return w;
            }
        }

        /// <summary>
        /// To do HTTP POST
        /// </summary>
        /// <param name="uri">The URI</param>
        /// <param name="userKey">The User Key</param>
        /// <param name="secretKey">The Secret Key</param>
        /// <param name="data">The Data</param>
        /// <returns>Returns String type</returns>
        private static string HttpPost(Uri uri, WebProxy proxy, string userKey, string secretKey, string data)
        {
            // Same header scheme as the GET overloads, plus a text/xml content type for the XML
            // body.
            using (WebClient wc = new WebClient())
            {
                wc.Headers.Add("SELVETRO-USERKEY", userKey);
                wc.Headers.Add("SELVETRO-SECRETKEY", secretKey);
                wc.Headers.Add("SELVETRO-LICENSEKEY", string.Empty);
                wc.Headers.Add("Content-Type", "text/xml");

                if (proxy != null)
                {
                    wc.Proxy = proxy;
                }

                // Body and reply are both handled as ASCII. Characters outside ASCII, such as "é"
                // in a requester name, are sent and received as "?".
                byte[] postData = Encoding.ASCII.GetBytes(data);
                // UploadData throws WebException for non-success HTTP statuses, which the callers
                // do not catch.
                byte[] response = wc.UploadData(uri, "POST", postData);
                return Encoding.ASCII.GetString(response);
            }
        }

        /// <summary>
        /// To Retrieve Web Proxy
        /// </summary>
        /// <param name="proxy">The Proxy</param>
        /// <returns>The <see cref="WebProxy" /></returns>
        private static WebProxy GetWebProxy(GatewayProxy proxy)
        {
            // Only the server name is checked. A null proxy object itself would throw
            // NullReferenceException on this line.
            if (string.IsNullOrEmpty(proxy.server))
            {
                throw new ArgumentNullException("proxy");
            }

            // Builds the proxy from host name and port. Credentials are then either the process's
            // default credentials or an explicit user, password and domain.
            WebProxy webProxy = new WebProxy(proxy.server, proxy.port);
            if (proxy.useDefaultCredential)
            {
                webProxy.UseDefaultCredentials = true;
            }
            else
            {
                NetworkCredential networkCredential = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
                webProxy.Credentials = networkCredential;
            }

            return webProxy;
        }

        /// <summary>
        /// Retrieves Errors if any
        /// </summary>
        /// <param name="xdoc"> The XDocument </param>
        /// <returns>The <see cref="Zalvofen.RenreTro.Gateway.Interfaces.BaseErrors" /></returns>
        private static Zalvofen.RenreTro.Gateway.Interfaces.BaseErrors GetErrorsIfAny(XContainer xdoc)
        {
            // Collects the text of every error element in the base namespace, at any depth, in
            // document order.
            var errors = (from c in xdoc.Descendants(baseNS + "error") select c).ToList().Select(c => c.Value);
            if (errors.Any())
            {
                Zalvofen.RenreTro.Gateway.Interfaces.BaseErrors baseErrors = new Zalvofen.RenreTro.Gateway.Interfaces.BaseErrors();
                baseErrors.AddRange(errors.Select(error => new Zalvofen.RenreTro.Gateway.Interfaces.BaseError { description = error }));

                return baseErrors;
            }

            // Returning null instead of an empty list is why callers test errors != null before
            // copying.
            return null;
        }

        /// <summary>
        /// Determines if the response contains a success flag.
        /// </summary>
        /// <param name="xdoc">
        /// The XDocument. 
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>. 
        /// </returns>
        private static bool IsSuccess(XContainer xdoc)
        {
            // Looks for success elements anywhere in the reply and uses only the first one.
            var success = (from c in xdoc.Descendants(baseNS + "success") select c).ToList();

            // Missing element means false. Convert.ToBoolean accepts "true" or "True", but throws
            // FormatException on other text such as "1".
            return success.Any() && Convert.ToBoolean(success.First().Value);
        }

        // Get elements from XDocument based on element name and namespace
        private static string GetValue(XContainer xdoc, string elementName, string namespaceName)
        {
            // The namespace is passed as a string and converted here, so callers can pass either
            // licenseEntity or svcNS.NamespaceName.
            XNamespace licenseNameSpace = namespaceName;
            var elements = (from c in xdoc.Descendants(licenseNameSpace + elementName) select c).ToList();
            if (elements.Any())
            {
                return elements.First().Value;
            }

            // An empty string stands for "element absent". ActivateLicense relies on this to treat
            // NextRenewalDate as optional.
            return string.Empty;
        }

        private static string GetIPAddress()
        {
            // "?" is returned when no IPv4 address is found. DNS failures from GetHostEntry are
            // not caught.
            string ipAddress = "?";
            foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = ip.ToString();
                }
            }
            return ipAddress;
        }

        #endregion
    }
}
