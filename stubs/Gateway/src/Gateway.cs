// Stand-in for the messaging and licence gateway (an online SMS and licence service) that 032's GatewayApiHelper
// calls over HTTP: the routes it calls and their work. Each account (its SELVETRO-USERKEY and SELVETRO-SECRETKEY
// headers) keeps the daily limit it is given and counts the messages it receives today; the replies carry the
// elements GatewayApiHelper's parsers read. As a licence server it refuses every activation and deactivation.
// Messages are written to the console; nothing leaves this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Gateway
{
    class Gateway
    {
        static readonly XNamespace Svc = "http://www.zalvofen.co.uk/renretro/gateway/schemas/service/1.0";
        static readonly XNamespace Base = "http://www.zalvofen.co.uk/renretro/gateway/schemas/service/basedatatypes/1.0";
        static readonly XNamespace Entity = "http://www.zalvofen.co.uk/renretro/gateway/schemas/entity/1.0";
        static readonly XNamespace LicenseEntity = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0";

        class Account
        {
            public string SecretKey;
            public int DailyLimit;
            public DateTime Day;
            public int SentOnDay;

            /// <summary>
            /// A count kept for an earlier day reads as 0 once the date changes. For example, with
            /// Day yesterday and SentOnDay 5, SentToday is 0. SendMessage resets Day and SentOnDay
            /// only when it counts the next message.
            /// </summary>
            public int SentToday { get { return Day == DateTime.Today ? SentOnDay : 0; } }
        }

        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();

        /// <summary>Answers one request; status is the HTTP status, the reply null when there is no body.</summary>
        public string Handle(string method, string path, string userKey, string secretKey, string body, out int status)
        {
            status = 200;
            // A trailing slash is dropped, so "POST /msg/" matches "POST /msg". Any other method
            // and path gets status 404 and no body.
            switch (method + " " + path.TrimEnd('/'))
            {
                case "GET /license/is-gateway-accessible":
                    return Reply("IsGatewayAccessibleResponse");
                case "POST /license/360/activate":
                    return RefuseLicence("ActivateB360LicenseResponse", "activation", body);
                case "POST /license/360/deactivate":
                    return RefuseLicence("DeactivateB360LicenseResponse", "deactivation", body);
                case "GET /account/daily-limit":
                    return ForAccount("GetDailyLimitResponse", userKey, secretKey, a => Reply("GetDailyLimitResponse", new XElement(Svc + "limit", a.DailyLimit)));
                case "POST /account/daily-limit":
                    return ForAccount("SetDailyLimitResponse", userKey, secretKey, a => SetDailyLimit(a, body));
                case "GET /account/usage-today":
                    return ForAccount("GetMessagesSentTodayResponse", userKey, secretKey, a => Reply("GetMessagesSentTodayResponse", new XElement(Svc + "limit", a.SentToday)));
                case "GET /account/remaining-messages":
                    return ForAccount("GetRemainingMessagesResponse", userKey, secretKey,
                        a => Reply("GetRemainingMessagesResponse", new XElement(Svc + "limit", Math.Max(0, a.DailyLimit - a.SentToday))));
                case "POST /msg":
                    return ForAccount("SendMessageResponse", userKey, secretKey, a => SendMessage(userKey, a, body));
            }
            status = 404;
            return null;
        }

        string ForAccount(string replyName, string userKey, string secretKey, Func<Account, string> work)
        {
            if (string.IsNullOrEmpty(userKey) || string.IsNullOrEmpty(secretKey))
                return Refuse(replyName, "A user key and a secret key are required.");
            lock (accounts)
            {
                Account account;
                // An unseen user key is registered here with the secret key it first came with and
                // a DailyLimit of 0. Until POST /account/daily-limit sets a limit, every message
                // is refused, because SentToday 0 >= 0. Accounts live only in this process's
                // memory.
                if (!accounts.TryGetValue(userKey, out account))
                    accounts.Add(userKey, account = new Account { SecretKey = secretKey });
                else if (account.SecretKey != secretKey)
                    return Refuse(replyName, "The secret key does not match the user key.");
                return work(account);
            }
        }

        string SetDailyLimit(Account account, string body)
        {
            XDocument request;
            string error = Parse(body, out request);
            int limit = 0;
            if (error == null)
            {
                var element = request.Descendants(Entity + "limit").FirstOrDefault();
                if (element == null || !int.TryParse(element.Value.Trim(), out limit))
                    error = "The request holds no daily limit.";
                else if (limit < 0)
                    error = "The daily limit cannot be negative.";
            }
            if (error != null)
                return Refuse("SetDailyLimitResponse", error);
            int previous = account.DailyLimit;
            account.DailyLimit = limit;
            return Reply("SetDailyLimitResponse", new XElement(Svc + "previouslimit", previous), new XElement(Svc + "newlimit", limit));
        }

        string SendMessage(string userKey, Account account, string body)
        {
            XDocument request;
            string error = Parse(body, out request);
            string from = null, to = null, text = null;
            if (error == null)
            {
                from = (string)request.Descendants(Entity + "from").FirstOrDefault();
                to = (string)request.Descendants(Entity + "to").FirstOrDefault();
                text = (string)request.Descendants(Entity + "msg").FirstOrDefault();
                if (string.IsNullOrWhiteSpace(to))
                    error = "The message has no recipient.";
                else if (text == null)
                    error = "The message has no text.";
                else if (account.SentToday >= account.DailyLimit)
                    error = "The daily limit of " + account.DailyLimit + " messages is reached.";
            }
            if (error != null)
                return Refuse("SendMessageResponse", error);
            if (account.Day != DateTime.Today)
            {
                account.Day = DateTime.Today;
                account.SentOnDay = 0;
            }
            account.SentOnDay++;
            Console.WriteLine("{0:s} message {1} of {2} today for {3}, from {4} to {5}: {6}", DateTime.Now, account.SentOnDay, account.DailyLimit, userKey, from, to, text);
            return Reply("SendMessageResponse");
        }

        static string RefuseLicence(string replyName, string action, string body)
        {
            XDocument request;
            string error = Parse(body, out request);
            if (error == null)
            {
                var order = (string)request.Descendants(LicenseEntity + "OrderNumber").FirstOrDefault();
                error = "This licence server refuses every " + action + ": order '" + order + "' is refused.";
            }
            Console.WriteLine("{0:s} licence {1} refused", DateTime.Now, action);
            return Refuse(replyName, error);
        }

        static string Parse(string body, out XDocument document)
        {
            document = null;
            if (string.IsNullOrEmpty(body))
                return "The request has no body.";
            try
            {
                document = XDocument.Parse(body);
                return null;
            }
            catch (XmlException e)
            {
                return "The request is not well-formed XML: " + e.Message;
            }
        }

        static string Reply(string name, params object[] content)
        {
            return new XElement(Svc + name, new XElement(Base + "success", true), content).ToString(SaveOptions.DisableFormatting);
        }

        static string Refuse(string name, string error)
        {
            return new XElement(Svc + name, new XElement(Base + "success", false),
                new XElement(Base + "errors", new XElement(Base + "error", error))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
