using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;
using static RenreTro.Tests.Product;

namespace RenreTro.Tests
{
    // The web app folder as deployed: the host program serves the MVC pages (028/041), Services.REST/*.svc and
    // Services/*.svc (040's services on 032).
    public class WebHostTests : IClassFixture<WebHostTests.Host>
    {
        // A local account that a service request names: the one the tests and the host run as.
        private static readonly string Account = Environment.UserName;

        public class Host : IDisposable
        {
            public const string Url = "http://127.0.0.1:8391";
            private readonly Process process;

            public Host()
            {
                string webApp = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../RenreTro.Web"));
                process = Process.Start(new ProcessStartInfo("mono", "bin/RenreTro.Web.Host.exe 8391 " + webApp)
                {
                    WorkingDirectory = webApp, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                    EnvironmentVariables = { ["MONO_IOMAP"] = "all" } // the back end's paths are written with backslashes
                });
                for (int attempt = 0; attempt < 60 && Request("/Troubleshooter", null, null) == null; attempt++)
                    Thread.Sleep(500);
            }

            public void Dispose() => process.Kill();
        }

        // The status and body of a GET (or a POST of body); null while the host is not listening.
        private static Tuple<int, string> Request(string path, string user, string body, string soapAction = null, string contentType = "text/xml; charset=utf-8")
        {
            var request = (HttpWebRequest)WebRequest.Create(Host.Url + path);
            if (user != null)
                request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":"));
            try
            {
                if (body != null)
                {
                    request.Method = "POST";
                    request.ContentType = contentType;
                    if (soapAction != null)
                        request.Headers["SOAPAction"] = soapAction;
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    request.ContentLength = bytes.Length;
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(bytes, 0, bytes.Length);
                }
                using (var response = (HttpWebResponse)request.GetResponse())
                    return Tuple.Create((int)response.StatusCode, new StreamReader(response.GetResponseStream()).ReadToEnd());
            }
            catch (WebException e) when (e.Response != null)
            {
                return Tuple.Create((int)((HttpWebResponse)e.Response).StatusCode, new StreamReader(e.Response.GetResponseStream()).ReadToEnd());
            }
            catch (WebException)
            {
                return null;
            }
        }

        // The pages read the live feed flag and the server download location from the product database (the SQL
        // Server stand-in); the latest version is the version file found there. With no download location (a new
        // install) they open without a version.
        [Fact]
        public void PagesOpenForASignedInUserWithTheVersionReadThroughTheBusinessLayer()
        {
            Sql("DELETE FROM selvetro_admin_GlobalProperties WHERE SettingKey='SERVER_DOWNLOAD_PATH'");
            var bare = Request("/Home/Index", "alice", null);
            Assert.Equal(200, bare.Item1);
            Assert.Contains("<th>Latest version</th><td></td>", bare.Item2);

            string downloads = Path.Combine(Path.GetTempPath(), "renretro-downloads");
            Directory.CreateDirectory(downloads);
            File.WriteAllText(Path.Combine(downloads, "RenreTro.LatestVersion.txt"), "7.3.1\n");
            SetGlobalProperty("IS_LIVE_FEED_ENABLED", "true");
            SetGlobalProperty("SERVER_DOWNLOAD_PATH", new Uri(downloads).AbsoluteUri);

            Assert.Equal(401, Request("/Home/Index", null, null).Item1);
            var home = Request("/Home/Index?siteId=env-7", "alice", null);
            Assert.Equal(200, home.Item1);
            Assert.Contains("<td>env-7</td>", home.Item2);
            Assert.Contains("<td>True</td>", home.Item2);
            Assert.Contains("<td>7.3.1</td>", home.Item2);
            var settings = Request("/Settings", "alice", null);
            Assert.Equal(200, settings.Item1);
            Assert.Contains("<td>7.3.1</td>", settings.Item2);
            Assert.Contains("RenreTro.Setup.7.3.1.Enterprise.msi", settings.Item2);
        }

        // A SOAP service answers an envelope with the operation's response; without the product database that
        // response carries the service's own error.
        [Fact]
        public void SoapServiceAnswersAnEnvelope()
        {
            const string ns = "http://www.vendor.example/renretro/services/1.0";
            var answer = Request("/Services/AdminService.svc", Account,
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><GetAllConfiguredEnvironments xmlns=\"" + ns + "\"/></s:Body></s:Envelope>",
                "\"" + ns + "/AdminService/GetAllConfiguredEnvironments\"");

            Assert.Equal(200, answer.Item1);
            Assert.Contains("<GetAllConfiguredEnvironmentsResponse xmlns=\"" + ns + "\"><GetAllConfiguredEnvironmentsResult", answer.Item2);
        }

        // An activity search on a configured environment that the licence refuses answers, as the other operations do, a response
        // that carries the refusal with success false, not a SOAP fault.
        [Fact]
        public void SoapActivitySearchAnswersTheRefusalInItsResponse()
        {
            const string ns = "http://services.example/renretro/services/1.0", common = "http://www.zalvofen.co.uk/renretro/schemas/entity/common/1.0";
            var answer = Request("/Services/ActivityMonitoringService.svc", Account,
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ExecuteQuery xmlns=\"" + ns + "\"><request xmlns:c=\"" + common + "\">" +
                "<c:context><c:environmentSettings><c:id>" + AddEnvironment() + "</c:id><c:mgmtDbName>BizTalkMgmtDb</c:mgmtDbName><c:mgmtDbSqlInstanceName>localhost</c:mgmtDbSqlInstanceName>" +
                "</c:environmentSettings></c:context></request></ExecuteQuery></s:Body></s:Envelope>",
                "\"" + ns + "/ActivityMonitoringService/ExecuteQuery\"");

            Assert.Equal(200, answer.Item1);
            Assert.Contains("<description>Valid License Required.</description>", answer.Item2);
            Assert.Contains("<success xmlns=\"" + common + "\">false</success>", answer.Item2);
        }

        // The alarms' errors-and-warnings operation and the rules engine's vocabulary operation are operations of their SOAP
        // services: each answers an envelope with its response.
        [Theory]
        [InlineData("AlertService", "http://services.example/renretro/services/1.0", "GetAllErrorsAndWarningsForAlarms")]
        [InlineData("RulesEngineService", "http://www.services-vendor.example/renretro/services/1.0", "GetAllVocabularies")]
        public void SoapOperationAnswersWithItsResponse(string service, string ns, string operation)
        {
            var answer = Request("/Services/" + service + ".svc", Account,
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + operation + " xmlns=\"" + ns + "\"/></s:Body></s:Envelope>",
                "\"" + ns + "/" + service + "/" + operation + "\"");

            Assert.Equal(200, answer.Item1);
            Assert.Contains("<" + operation + "Response xmlns=\"" + ns + "\"><" + operation + "Result", answer.Item2);
        }

        // As under IIS, an empty body is a message without body, so an operation without parameters answers it; a body
        // of no type gets an error status; neither stops the service.
        [Fact]
        public void RestServiceAnswersAnEmptyBodyRefusesAnUntypedOneAndKeepsServing()
        {
            var onboarding = Request("/Services.REST/AdminService.svc/InitialOnboarding", Account, "", contentType: "application/json");
            Assert.Equal(200, onboarding.Item1);
            Assert.True((bool)JObject.Parse(onboarding.Item2)["success"]);

            Assert.Equal(400, Request("/Services.REST/AdminService.svc/InitialOnboarding", Account, "{}", contentType: null).Item1);

            var environments = Request("/Services.REST/AdminService.svc/GetAllConfiguredEnvironments", Account, null);
            Assert.Equal(200, environments.Item1);
            Assert.True((bool)JObject.Parse(environments.Item2)["success"]);
        }

        // The rules engine's vocabulary is a JSON stream reply; here it carries the licence refusal.
        [Fact]
        public void RulesVocabularyAnswersJson()
        {
            var vocab = Request("/Services.REST/RulesEngineService.svc/GetVocab?environmentId=" + AddEnvironment(), Account, null);

            Assert.Equal(200, vocab.Item1);
            JObject answer = JObject.Parse(vocab.Item2);
            Assert.False((bool)answer["success"]);
            Assert.Equal("Valid License Required.", (string)answer["errors"][0]["description"]);
        }

        // As under IIS with Windows authentication (anonymous access off), a service answers a local account only, and
        // its operations act as that caller: the business layer's identity lookups and ServiceSecurityContext name it.
        [Fact]
        public void ServicesActAsTheSignedInLocalAccount()
        {
            string user = SignInAsSuperUser("nobody"); // a local account on every Debian machine, not the host's user
            string added = "admin" + Guid.NewGuid().ToString("N").Substring(0, 8);

            Assert.Equal(401, Request("/Services.REST/AdminService.svc/GetCurrentUser", null, null).Item1);
            Assert.Equal(401, Request("/Services.REST/AdminService.svc/GetCurrentUser", "no-such-account", null).Item1);
            var current = Request("/Services.REST/AdminService.svc/GetCurrentUser", user, null);
            Assert.Equal(user, (string)JObject.Parse(current.Item2)["currentUser"]);
            var views = Request("/Services.REST/ActivityMonitoringService.svc/GetViews?environmentId=" + AddEnvironment(), user, null);
            // The caller is read before the business layer, which finds the group's BAM database and refuses unlicensed.
            Assert.Equal("Valid License Required.", (string)JObject.Parse(views.Item2)["errors"][0]["description"]);
            var maintained = Request("/Services.REST/AdminService.svc/MaintainAdminUser", user,
                "{\"domainName\":\"\",\"isRole\":false,\"operation\":0,\"serviceBusIdentity\":\"\",\"userName\":\"" + added + "\"}", contentType: "application/json");
            Assert.True((bool)JObject.Parse(maintained.Item2)["success"]);
            Assert.Equal(user, Sql("SELECT CreatedBy FROM selvetro_admin_AdminUserOrRole WHERE UserOrRoleName=@p0", added));
        }

        // With no channel stored, the back end registers the default channels of the web app's Notifier folder (where
        // 004's build puts the ServiceNow channel), with the schemas the channel gives, and lists them.
        [Fact]
        public void NotificationChannelsListTheServiceNowChannelRegisteredWithItsSchemas()
        {
            string user = SignInAsSuperUser();
            Sql("DELETE FROM selvetro_alert_notify_GlobalNotificationChannel");

            var answer = Request("/Services.REST/AlertService.svc/GetNotificationChannels", user, null);

            Assert.Equal(200, answer.Item1);
            JToken channel = JObject.Parse(answer.Item2)["notificationChannels"].Single(c => (string)c["dllName"] == "SELVETRO.Notifier.ServiceNowNotification.dll");
            Assert.Equal("Service Now", (string)channel["channelName"]);
            Assert.Contains("\"ServiceNowUrl\"", (string)channel["serializedGlobalPropertySchema"]);
            Assert.Contains("\"Impact\"", (string)channel["serializedAlarmPropertiesSchema"]);
        }

        // A library in the Notifier folder that holds no channel, such as a channel's dependency, is passed over: only
        // the channels are registered, and the list is given.
        [Fact]
        public void NotificationChannelsPassOverALibraryInTheNotifierFolderThatIsNoChannel()
        {
            string user = SignInAsSuperUser();
            string library = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../RenreTro.Web/Notifier/Newtonsoft.Json.dll");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Newtonsoft.Json.dll"), library, true);
            try
            {
                Sql("DELETE FROM selvetro_alert_notify_GlobalNotificationChannel");

                var answer = Request("/Services.REST/AlertService.svc/GetNotificationChannels", user, null);

                var channels = JObject.Parse(answer.Item2)["notificationChannels"];
                Assert.Contains(channels, c => (string)c["dllName"] == "SELVETRO.Notifier.ServiceNowNotification.dll");
                Assert.DoesNotContain(channels, c => (string)c["dllName"] == "Newtonsoft.Json.dll");
            }
            finally
            {
                File.Delete(library);
            }
        }

        // AnalyticsDataService UploadFile stores a custom widget in the web app's images folder, which serves it.
        [Fact]
        public void UploadedWidgetIsStoredInTheImagesFolderAndServedFromIt()
        {
            string name = "widget-" + Guid.NewGuid().ToString("N") + ".svg";
            string stored = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../RenreTro.Web/images/custom-widgets", name);
            try
            {
                var upload = Request("/Services.REST/AnalyticsDataService.svc/UploadFile?fileName=" + name + "&filePath=CustomWidgets", Account, "<svg/>", contentType: "application/octet-stream");

                Assert.True((bool)JObject.Parse(upload.Item2)["success"]);
                Assert.Equal("<svg/>", File.ReadAllText(stored));
                Assert.Equal(Tuple.Create(200, "<svg/>"), Request("/images/custom-widgets/" + name, Account, null));
            }
            finally
            {
                File.Delete(stored);
            }
        }
    }
}
