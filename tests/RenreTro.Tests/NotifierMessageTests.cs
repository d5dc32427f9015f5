/*
 * Builds one fixed set of monitor results and checks how it is rendered: as one consolidated text,
 * as a list kept to a single area, and as the incident a channel posts over HTTP. A separate test
 * checks that a channel list's proxy settings reach the HTTP handler's credentials. The channel
 * test loads the channel DLL from the test output folder and fills its two JSON schemas by setting
 * name. It also runs a local HttpListener that captures the one request the send makes. The
 * listener must be running before SendNotification is called, and it is closed in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SELVETRO.Common.EntityObjects.Notifier.ExternalNotifications;
using SELVETRO.Notifier.Common;
using SELVETRO.Notifier.Common.Extensions;
using Xunit;

namespace RenreTro.Tests
{
    // The notification messages (003) and the channel that sends them.
    public class NotifierMessageTests
    {
        /// <summary>
        /// Two areas. Queues holds a Warning group with no monitors. Servers holds a Critical group
        /// with one monitor, whose single Error issue carries one error description with count 2.
        /// Queues is added first, and the consolidated text is expected to start with it.
        /// </summary>
        private static Dictionary<MonitorGroupTypeName, MonitorGroupData> Notifications()
        {
            var issue = new Issue
            {
                description = "Host instance is stopped",
                type = IssueType.Error,
                monitoringErrorDescriptions = new List<MonitorErrorDescription> { new MonitorErrorDescription { key = "Stopped", count = 2, value = "BizTalkServerApplication" } }
            };
            var monitor = new Monitor { name = "HostInstances", monitorStatus = MonitorStatus.Critical, issues = new Issues { issue } };
            var group = new MonitorGroup { name = "BTS01", monitorStatus = MonitorStatus.Critical, monitors = new Monitors { monitor } };
            var queue = new MonitorGroup { name = "Orders", monitorStatus = MonitorStatus.Warning, monitors = new Monitors() };
            return new Dictionary<MonitorGroupTypeName, MonitorGroupData>
            {
                { MonitorGroupTypeName.Queues, new MonitorGroupData { name = "Queues", monitorGroups = new MonitorGroups { queue } } },
                { MonitorGroupTypeName.Servers, new MonitorGroupData { name = "Servers", monitorGroups = new MonitorGroups { group } } },
            };
        }

        [Fact]
        public void ConsolidatedTextMessageListsEveryAreaWithItsIssues()
        {
            // Renders every area as one text, with the environment and the alarm given.
            var text = new BT360Helper(Notifications(), new BizTalkEnvironment { Name = "PROD" }, new Alarm { Name = "Ops" }).GetNotificationMessage();

            Assert.StartsWith("Orders - Queues status - Warning", text);
            // Pins the exact layout with '\n' endings: the area line, the monitor line after " -
            // ", a tab-indented issues header and description, then the error description as key
            // (count) -> value with a trailing space.
            Assert.Contains("BTS01 - Servers status - Critical\n - HostInstances status - Critical\n\t Issue(s):\n\t  - Host instance is stopped\n Stopped (2) -> BizTalkServerApplication \n", text);
        }

        [Fact]
        public void SingleAreaMessageListKeepsOnlyThatArea()
        {
            // The environment and alarm are null here; MessageType.Servers keeps only the Servers
            // area.
            var messages = new BT360Helper(Notifications(), null, null, MessageType.Servers, MessageFormat.Json).GetNotificationMessageList();

            // Orders, from the Queues area, is gone, which leaves one message for the one Servers
            // group.
            var message = Assert.Single(messages);
            Assert.Equal("BTS01", message.monitorGroupName);
            // The issue's IssueType.Error appears as the text "Error" on the monitor's single
            // message.
            Assert.Equal("Error", Assert.Single(Assert.Single(message.monitors).messages).type);
        }

        // The channels' HTTP handler: a proxy section with a user, a password and a domain, and no default-credentials entry,
        // gives the proxy those credentials.
        [Fact]
        public void ProxySectionCredentialsReachTheProxy()
        {
            // Builds one name/value entry of a channel's settings.
            Func<string, string, CustomNotificationChannelSettings> setting = (name, value) => new CustomNotificationChannelSettings { Name = name, Value = value };
            var channels = new List<CustomNotificationChannel>
            {
                new CustomNotificationChannel
                {
                    // The section is found by this name. useProxy true with a server and port
                    // gives a proxy, and the user, password and domain entries fill its
                    // credentials.
                    Name = "proxySettings",
                    Data = new List<CustomNotificationChannelSettings>
                    {
                        setting("useProxy", "true"), setting("ServerName", "127.0.0.1"), setting("PortName", "3128"),
                        setting("UserName", "svc-notify"), setting("Password", "secret"), setting("DomainName", "CORP")
                    }
                }
            };

            // GetCredential is asked for the proxy's own URI with the Basic scheme.
            var credential = channels.GetHttpHandler().Proxy.Credentials.GetCredential(new Uri("http://127.0.0.1:3128/"), "Basic");

            // Compares the three values as one array, so a failure shows all of them at once.
            Assert.Equal(new[] { "svc-notify", "secret", "CORP" }, new[] { credential.UserName, credential.Password, credential.Domain });
        }

        // The ServiceNow channel (004) as 032's AlertServiceManagement loads it: the DLL's bytes, the class with an
        // IChannelNotification interface, its schemas; the instance is an HttpListener on 127.0.0.1.
        [Fact]
        public void SendNotificationPostsAnIncidentMadeFromTheAlarm()
        {
            Assembly assembly = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SELVETRO.Notifier.ServiceNowNotification.dll")));
            // The class is matched by interface name, but the cast below still needs that
            // interface to be the very type this test references, or it throws
            // InvalidCastException.
            Type type = assembly.GetTypes().First(t => t.IsClass && t.GetInterfaces().Any(i => i.Name.Contains("IChannelNotification")));
            var channel = (IChannelNotification)Activator.CreateInstance(type);
            // Both schemas are JSON lists of sections; their Data entries are filled in below and
            // serialized back.
            var global = JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(channel.GetGlobalPropertiesSchema());
            var incident = JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(channel.GetAlarmPropertiesSchema());

            // Port 0 lets the system pick a free port, which is released before the HttpListener
            // registers the same one.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string instance = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(instance);
            listener.Start();
            // Waits for one request and returns its method, raw URL, Authorization header and body
            // joined by '\n', then answers 201 Created.
            var arrived = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string request = context.Request.HttpMethod + " " + context.Request.RawUrl + "\n" + context.Request.Headers["Authorization"] + "\n" + new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = 201;
                context.Response.Close();
                return request;
            });
            // The finally block closes the listener even when an assert fails, which also ends a
            // GetContext that is still waiting.
            try
            {
                // Each value goes on the first entry of that name in any section. First throws if
                // the schema no longer has the name, so the test fails right there.
                foreach (var value in new[] { ("ServiceNowUrl", instance), ("UserName", "admin"), ("Password", "pw"), ("useProxy", "false"), ("errorswarningsonly", "false") })
                    global.SelectMany(section => section.Data).First(setting => setting.Name == value.Item1).Value = value.Item2;
                // Impact sits in the first section of the alarm schema, and its value must come
                // through to the ticket unchanged.
                incident[0].Data.First(setting => setting.Name == "Impact").Value = "1";
                var alarm = new Alarm { Name = "Host health", AlarmProperties = JsonConvert.SerializeObject(incident) };

                // Global settings and alarm properties reach the channel only as the JSON strings
                // serialized here.
                Assert.True(channel.SendNotification(new BizTalkEnvironment { Name = "PROD" }, alarm, JsonConvert.SerializeObject(global), Notifications()));

                // Allows up to five seconds for the request to arrive.
                Assert.True(arrived.Wait(5000));
                // Splits into at most three parts, since the body may hold '\n' of its own.
                string[] request = arrived.Result.Split(new[] { '\n' }, 3);
                Assert.Equal("POST /api/now/table/incident", request[0]);
                // Basic authentication: the UTF-8 bytes of user:password, Base64-encoded.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:pw")), request[1]);
                JObject ticket = JObject.Parse(request[2]);
                // The short description joins a fixed prefix, the environment name and the alarm
                // name with " - ".
                Assert.Equal("RenreTro Monitoring Alert - PROD - Host health", (string)ticket["short_description"]);
                // The description carries the consolidated text, so the Servers area line appears
                // in it.
                Assert.Contains("BTS01 - Servers status - Critical", (string)ticket["description"]);
                Assert.Equal("1", (string)ticket["impact"]);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
