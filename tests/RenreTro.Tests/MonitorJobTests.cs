using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Microsoft.BizTalk.ExplorerOM;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using Xunit;
using static RenreTro.Tests.Product;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using MBV = SELVETRO.Plugin.Env.MessageBoxViewer.Common.EntityObjects;
using Orch = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The monitor engine (037): its BHM, SendMail and SystemAlert jobs, each run as the service runs it: its activity
    // (BaseActivity) checks the database, the HA node and the pause flag, then the job works on the product database
    // (the SQL Server stand-in must be up, with the product schema). GatewayTests runs its SendExternal job.
    [Collection("Configured environments")]
    public class MonitorJobTests
    {
        private static readonly Assembly Engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");

        // The engine finds the plug-ins in the "plugins" folder beside it by MEF and hands each monitor of an alarm to
        // the plug-in whose PluginName is the monitor's name, as MonitorGroupReportGenerator does.
        [Fact]
        public void MonitorStatusComesFromThePluginNamedByTheMonitor()
        {
            string plugins = Path.Combine(Path.GetDirectoryName(Engine.Location), "plugins");
            Directory.CreateDirectory(plugins);
            string plugin = typeof(SELVETRO.Plugin.App.Orchestrations.OrchestrationsMonitor).Assembly.Location;
            File.Copy(plugin, Path.Combine(plugins, Path.GetFileName(plugin)), true);

            var environment = new BE.BizTalkEnvironmentSetting { id = Guid.NewGuid().ToString(), name = "Group", mgmtDbName = "BizTalkMgmtDb", mgmtDbSqlInstanceName = "localhost" };
            string application = DeployApplication();
            Func<BtsOrchestration> orchestration = () => Catalog().Applications[application].Orchestrations[application + ".Process"];
            string config = MonitorConfigSerializer.Serialize(new Orch.MonitoringOrchestrationCollection
            {
                new Orch.MonitoringOrchestration { name = application + ".Process", applicationName = application, assemblyQualifiedName = orchestration().AssemblyQualifiedName,
                    status = Orch.OrchestrationStatus.Unbound, expectedState = Orch.ExpectedMonitoringState.Started, maxAutoCorrectRetry = 5 }
            }, PluginDataFormat.Xml);

            object handler = Activator.CreateInstance(Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Common.PluginHandler"), true);
            var arguments = new object[] { Guid.NewGuid(), environment, MonitorGroupType.Application, application, "Orchestrations", config, null, null, null };
            var status = (MonitorStatus)Call(handler, "GetMonitorStatus", arguments);

            // Without auto-correct the mismatch is reported and the orchestration is left as it is.
            Assert.Equal(MonitorStatus.Critical, status);
            Issue issue = Assert.Single((List<Issue>)arguments[6]);
            Assert.Equal(IssueType.Error, issue.IssueType);
            Assert.Contains("is not equal to expected State", issue.IssueDescription);
            Assert.Equal(OrchestrationStatus.Unenlisted, orchestration().Status);

            arguments[4] = "NoSuchMonitor";
            arguments[6] = arguments[7] = null;
            Assert.IsType<Exception>(Record.Exception(() => Call(handler, "GetMonitorStatus", arguments)));
        }

        // A monitor group type whose group list is there but empty has nothing to run, so its report is Ok.
        [Fact]
        public void ReportOfAnEmptyGroupListIsOk()
        {
            Type reports = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create.MonitorGroupReportGenerator");
            var data = new BE.MonitorGroupData { name = "Application", monitorGroups = new BE.MonitorGroups() };
            Assert.Equal(BE.MonitorStatus.Ok, ((BE.MonitorGroupReport)Call(reports, "ConstructReport", null, new BE.BizTalkEnvironmentSetting(), null, data, null)).monitorStatus);
        }

        // An environment whose holiday calendar no longer exists is not on holiday, and the alarm job goes on.
        [Fact]
        public void EnvironmentWhoseHolidayCalendarIsGoneIsNotOnHoliday()
        {
            Type job = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create.CreateMailActivityImpl");
            Assert.Equal(false, Call(job, "IsBusinessHolidayOn", Guid.NewGuid().ToString(), new BE.EnvironmentBusinessHolidayCalendar { businessHolidayCalendarId = int.MaxValue }));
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

        // The mail job reads the mail component's settings (config.xml beside the engine) and the SMTP setting, and
        // sends each .eml file of the pickup folder to the SMTP server (here a listener of the test's own) and removes it.
        [Fact]
        public void SendMailSendsTheQueuedMailToTheSmtpServer()
        {
            // The build puts config.xml beside the engine; the runner's shadow copy of the engine gets it here.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"), Path.Combine(Path.GetDirectoryName(Engine.Location), "config.xml"), true);
            Type folders = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure");
            Call(folders, "CheckAndCreateDirectoryStructure");
            string subject = "Queued " + Guid.NewGuid();
            string eml = Path.Combine((string)Call(folders, "GetEmailPickupFolderPath"), Guid.NewGuid() + ".eml");
            File.WriteAllText(eml, "From: renretro@example.com\r\nTo: ops@example.com\r\nSubject: " + subject + "\r\n\r\nBody\r\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Answers every command with success and keeps each connection's commands and data until the job is done;
            // the pickup folder may hold other tests' mail, so it keeps the mail with this subject.
            string arrived = null;
            Task.Run(() =>
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        var reader = new StreamReader(client.GetStream());
                        var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        var mail = new StringBuilder();
                        writer.WriteLine("220 localhost");
                        for (string line; (line = reader.ReadLine()) != null && line != "QUIT"; writer.WriteLine("250 OK"))
                        {
                            mail.AppendLine(line);
                            if (line == "DATA")
                                for (writer.WriteLine("354 Go on"); (line = reader.ReadLine()) != null && line != "."; )
                                    mail.AppendLine(line);
                            if (mail.ToString().Contains(subject))
                                arrived = mail.ToString();
                        }
                        writer.WriteLine("221 Bye");
                    }
            });
            try
            {
                SetGlobalProperty("SMTP_SETTING", XmlSerializerHelper.Serialize(new BE.SMTPSetting { adminEmailAddress = "renretro@example.com", serverName = "127.0.0.1",
                    port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString(), sslMode = BE.SMTPSSLMode.NoSSL }).OuterXml);

                RunActivity("SendMailActivity");

                Assert.NotNull(arrived);
                Assert.Contains("RCPT TO:<ops@example.com>", arrived);
                Assert.Contains("Subject: " + subject, arrived);
                Assert.False(File.Exists(eml));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void SystemAlertMailsAnExpiredLicenceWhenTheScheduleIsDue()
        {
            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure"), "CheckAndCreateDirectoryStructure");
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
    }
}
