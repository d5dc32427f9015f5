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
using Xunit;

namespace RenreTro.Tests
{
    // The ServiceNow channel (004) as 032's AlertServiceManagement loads it: the DLL's bytes, the class with an
    // IChannelNotification interface, its schemas; the instance is an HttpListener on 127.0.0.1.
    public class NotifierServiceNowTests
    {
        [Fact]
        public void SendNotificationPostsAnIncidentMadeFromTheAlarm()
        {
            Assembly assembly = Assembly.Load(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SELVETRO.Notifier.ServiceNowNotification.dll")));
            Type type = assembly.GetTypes().First(t => t.IsClass && t.GetInterfaces().Any(i => i.Name.Contains("IChannelNotification")));
            var channel = (IChannelNotification)Activator.CreateInstance(type);
            var global = JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(channel.GetGlobalPropertiesSchema());
            var incident = JsonConvert.DeserializeObject<List<CustomNotificationChannel>>(channel.GetAlarmPropertiesSchema());

            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string instance = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(instance);
            listener.Start();
            var arrived = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string request = context.Request.HttpMethod + " " + context.Request.RawUrl + "\n" + context.Request.Headers["Authorization"] + "\n" + new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.StatusCode = 201;
                context.Response.Close();
                return request;
            });
            try
            {
                foreach (var value in new[] { ("ServiceNowUrl", instance), ("UserName", "admin"), ("Password", "pw"), ("useProxy", "false"), ("errorswarningsonly", "false") })
                    global.SelectMany(section => section.Data).First(setting => setting.Name == value.Item1).Value = value.Item2;
                incident[0].Data.First(setting => setting.Name == "Impact").Value = "1";
                var monitor = new Monitor { name = "HostInstances", monitorStatus = MonitorStatus.Critical, issues = new Issues { new Issue { description = "Host instance is stopped", type = IssueType.Error } } };
                var notifications = new Dictionary<MonitorGroupTypeName, MonitorGroupData>
                {
                    { MonitorGroupTypeName.BizTalk, new MonitorGroupData { name = "BizTalk", monitorGroups = new MonitorGroups { new MonitorGroup { name = "BTS01", monitorStatus = MonitorStatus.Critical, monitors = new Monitors { monitor } } } } }
                };
                var alarm = new Alarm { Name = "Host health", AlarmProperties = JsonConvert.SerializeObject(incident) };

                Assert.True(channel.SendNotification(new BizTalkEnvironment { Name = "PROD" }, alarm, JsonConvert.SerializeObject(global), notifications));

                Assert.True(arrived.Wait(5000));
                string[] request = arrived.Result.Split(new[] { '\n' }, 3);
                Assert.Equal("POST /api/now/table/incident", request[0]);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("admin:pw")), request[1]);
                JObject ticket = JObject.Parse(request[2]);
                Assert.Equal("RenreTro Monitoring Alert - PROD - Host health", (string)ticket["short_description"]);
                Assert.Contains("BTS01 - BizTalk status - Critical", (string)ticket["description"]);
                Assert.Contains("Host instance is stopped", (string)ticket["description"]);
                Assert.Equal("1", (string)ticket["impact"]);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
