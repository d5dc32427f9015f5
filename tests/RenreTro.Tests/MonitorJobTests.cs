using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using SELVETRO.Plugin.Common;
using Xunit;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using MBV = SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The monitor engine's BHM, SendExternal and SystemAlert jobs, each run as the service runs it: its activity
    // (BaseActivity) checks the database, the HA node and the pause flag, then the job works on the product database
    // (the SQL Server stand-in must be up, with the product schema).
    [Collection("GATEWAY_SETTING")]
    public class MonitorJobTests
    {
        private static readonly Assembly Engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");
        private static readonly string ConnectionString = (string)Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants")
            .GetField("DB_CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        [Fact]
        public void SendExternalSendsQueuedSmsThroughTheGateway()
        {
            int port = 20000 + new Random().Next(10000);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task<string> received = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string body = context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd();
                byte[] answer = Encoding.ASCII.GetBytes("<r xmlns:b=\"http://www.zalvofen.co.uk/renretro/gateway/schemas/service/basedatatypes/1.0\"><b:success>true</b:success></r>");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                return body;
            });
            SetGlobalProperty("GATEWAY_SETTING", XmlSerializerHelper.Serialize(new BE.GatewaySetting { url = "http://127.0.0.1:" + port, userKey = "user", from = "RenreTro" }).OuterXml);
            Guid id = Guid.NewGuid();
            Sql("INSERT INTO selvetro_alert_History_SMS ([Id],[AlarmId],[AlarmName],[EnvironmentId],[MessageText],[ToNumber],[CreatedDateTime]) VALUES (@p0,@p1,'Orders',@p2,'DOWN alert. Env: Prod take a look.','+441234567890',GETUTCDATE())",
                id, Guid.NewGuid(), Guid.NewGuid());

            try
            {
                RunActivity("SendExternalActivity");
                Assert.True(received.Wait(10000));
            }
            finally
            {
                listener.Stop();
            }

            Assert.StartsWith("/msg ", received.Result);
            Assert.Contains("<to>+441234567890</to>", received.Result);
            Assert.Equal(true, Sql("SELECT IsTransmitted FROM selvetro_alert_History_SMS WHERE Id=@p0", id));
        }

        [Fact]
        public void BhmRunsTheScheduledProfileThroughTheToolAndStoresItsReport()
        {
            // BHMTool.exe, the health monitor tool's stand-in (stubs/BHMTool), is copied beside the tests by their project.
            SetGlobalProperty("BHM_TOOL_DIRECTORY", AppDomain.CurrentDomain.BaseDirectory);
            Guid environment = AddEnvironment(), profile = Guid.NewGuid();
            string managementDb = "Mgmt" + environment.ToString("N");
            Sql("UPDATE selvetro_admin_BizTalkEnvironment SET BizTalkMgmtDb=@p1 WHERE EnvironmentId=@p0", environment, managementDb);
            Sql("INSERT INTO selvetro_bhm_Profiles ([Id],[EnvironmentId],[ProfileFileName],[ProfileName],[ProfileConfig]) VALUES (@p0,@p1,'Daily.xml','Daily','<Profile/>')", profile, environment);
            Sql("INSERT INTO selvetro_bhm_Schedule ([Id],[EnvironmentId],[SelectedProfiles],[DaysOfWeek],[TimesOfDay],[RunNow]) VALUES (@p0,@p1,@p2,'','',1)",
                Guid.NewGuid(), environment, "[\"" + profile + "\"]");

            RunActivity("BHMActivity");

            Assert.Equal(true, Sql("SELECT ExecutionResult FROM selvetro_bhm_Executions WHERE EnvironmentId=@p0 AND BhmProfileId=@p1", environment, profile));
            var report = XmlSerializerHelper.DeserializeUTF32<MBV.MBVReport>((string)Sql("SELECT XmlContent FROM selvetro_bhm_Executions WHERE EnvironmentId=@p0", environment));
            Assert.Contains(report.header, h => h.value == managementDb);
            Assert.Single(report.errors);
            Assert.Equal(false, Sql("SELECT RunNow FROM selvetro_bhm_Schedule WHERE EnvironmentId=@p0", environment));
        }

        [Fact]
        public void SystemAlertMailsAnExpiredLicenceWhenTheScheduleIsDue()
        {
            Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure")
                .GetMethod("CheckAndCreateDirectoryStructure", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            SetGlobalProperty("SYSTEM_ALERT_SCHEDULE", XmlSerializerHelper.Serialize(new BE.SystemAlertSchedule { scheduleType = 0, scheduleTime = "000000", nextRunTime = 20000101000000, isScheduleEnabled = true }).OuterXml);
            SetGlobalProperty("SYSTEM_ALERT_TRIGGER", XmlSerializerHelper.Serialize(new BE.SystemAlertTriggerCollection { new BE.SystemAlertTrigger { triggerKey = "LicenseExpirationTrigger" } }).OuterXml);
            SetGlobalProperty("ADMIN_USERS_EMAIL", "admin@example.com");
            SetGlobalProperty("SMTP_SETTING", XmlSerializerHelper.Serialize(new BE.SMTPSetting { adminEmailAddress = "renretro@example.com", serverName = "127.0.0.1", port = "25" }).OuterXml);
            Guid environment = AddEnvironment();
            Sql("INSERT INTO selvetro_admin_LicenseActivation ([EnvironmentId],[OrderNumber],[ExpiryDate]) VALUES (@p0,'ORD-1',@p1)", environment, DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ss.fff"));

            RunActivity("SystemAlertActivity");

            Assert.Equal("admin@example.com", Sql("SELECT EmailAddress FROM selvetro_alert_History_System WHERE EnvironmentId=@p0 AND AlertType='LicenseExpiration'", environment));
            Assert.DoesNotContain("<nextRunTime>20000101000000</nextRunTime>", (string)Sql("SELECT SettingValue FROM selvetro_admin_GlobalProperties WHERE SettingKey='SYSTEM_ALERT_SCHEDULE'"));
        }

        // Starts the job's activity far from its first tick, runs one tick as the timer would, and stops it.
        private static void RunActivity(string activity)
        {
            Sql("DELETE FROM selvetro_admin_MonitoringServerHA WHERE RegisteredServer=@p0", Environment.MachineName);
            Sql("INSERT INTO selvetro_admin_MonitoringServerHA ([Id],[RegisteredServer],[CurrentlyActive],[LastLiveTiming]) VALUES (@p0,@p1,1,GETUTCDATE())", Guid.NewGuid(), Environment.MachineName);
            Type type = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesMain." + activity);
            object job = Activator.CreateInstance(type, true);
            type.GetMethod("StartActivity").Invoke(job, new object[] { int.MaxValue, 60000 });
            try
            {
                type.GetMethod("TimerElapsed").Invoke(job, new object[] { null, null });
            }
            finally
            {
                type.GetMethod("StopActivity").Invoke(job, null);
            }
        }

        private static Guid AddEnvironment()
        {
            Guid environment = Guid.NewGuid();
            Sql("INSERT INTO selvetro_admin_BizTalkEnvironment ([EnvironmentId],[Name],[BizTalkMgmtSqlInstance],[BizTalkMgmtDb],[Sequence],[IsActive]) VALUES (@p0,@p1,'localhost','BizTalkMgmtDb',1,1)",
                environment, "Env" + environment.ToString("N").Substring(0, 8));
            return environment;
        }

        private static void SetGlobalProperty(string key, string value)
        {
            Sql("DELETE FROM selvetro_admin_GlobalProperties WHERE SettingKey=@p0", key);
            Sql("INSERT INTO selvetro_admin_GlobalProperties ([SettingKey],[SettingValue]) VALUES (@p0,@p1)", key, value);
        }

        private static object Sql(string query, params object[] values)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(query, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
