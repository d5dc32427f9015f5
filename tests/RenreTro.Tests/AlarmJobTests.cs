using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.App.ReceiveLocations;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Folder.File;
using SELVETRO.Plugin.Folder.File.Common.EntityObjects;
using Xunit;
using static RenreTro.Tests.Product;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using CommonMonitoringDb = Zalvofen.RenreTro.Common.Database.Managers.MonitoringDb;
using Rl = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The monitor engine's (037) alarm job (CreateMail): what GenerateNotifications does for an alarm after the
    // environment's licence check (the group reports through the plug-ins, the process and data monitoring reports,
    // then GenerateNotificationsAsync: the execution rows, the alert rules and the queued notifications).
    [Collection("Configured environments")]
    public class AlarmJobTests
    {
        private static readonly Assembly Engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");

        private static readonly string[] Groups = { "BizTalk", "SQLServer", "SqlServerInstance", "Application", "BizTalkEnvironment", "AzureServices", "Queues", "FileLocation", "Servers" };

        // A File monitor on a folder holding 5 files against a limit of 2, alarm "as soon as possible": the first run
        // stores the violation and records its detection, the next one raises the DOWN alert (the alarm's channel, mail
        // and SMS). A folder under its limit is stored as healthy and raises nothing.
        [Theory]
        [InlineData(5, true)]
        [InlineData(1, false)]
        public void FileMonitorOverItsLimitRaisesTheAlarmsAlert(int files, bool violated)
        {
            var folder = Path.Combine(Path.GetTempPath(), "renretro-alarm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < files; i++)
                File.WriteAllText(Path.Combine(folder, i + ".txt"), "order");
            Guid environment = AddEnvironment(), alarm = AddAlarm(environment, "IsAlertASAP");
            AddFolderMonitor(environment, alarm, "Folders", folder, IssueType.Error);

            RunAlarm(environment, alarm);

            string stored = (string)Sql("SELECT MonitorStatus FROM selvetro_alert_MonitorExecution WHERE AlarmId=@p0 AND MonitorGroupType='FileLocation'", alarm);
            Assert.Equal(violated ? BE.MonitorStatus.Critical : BE.MonitorStatus.Healthy, Enum.Parse(typeof(BE.MonitorStatus), stored));
            Assert.Equal(violated ? (object)1 : DBNull.Value, Sql("SELECT AlertASAPErrorDetectionCount FROM selvetro_alert_Alarm WHERE Id=@p0", alarm));
            Assert.Equal(0, Sql("SELECT COUNT(*) FROM selvetro_alert_notify_ToBeNotified WHERE AlarmId=@p0", alarm));

            RunAlarm(environment, alarm);

            AssertAlerted(alarm, violated ? "Error" : null);
            Directory.Delete(folder, true);
        }

        // Two folder groups of the alarm, each folder over its limit of 2: one counts it an error, the other a warning. The
        // File Location report is stored as Critical, the worse of the two.
        [Fact]
        public void FolderGroupsInErrorAndInWarningAreStoredAsCritical()
        {
            Guid environment = AddEnvironment(), alarm = AddAlarm(environment, "IsAlertASAP");
            var folders = Enumerable.Range(0, 2).Select(i => Path.Combine(Path.GetTempPath(), "renretro-alarm-" + Guid.NewGuid().ToString("N"))).ToArray();
            foreach (string folder in folders)
            {
                Directory.CreateDirectory(folder);
                for (int i = 0; i < 3; i++)
                    File.WriteAllText(Path.Combine(folder, i + ".txt"), "order");
            }
            AddFolderMonitor(environment, alarm, "Inbox", folders[0], IssueType.Error);
            AddFolderMonitor(environment, alarm, "Outbox", folders[1], IssueType.Warning);

            RunAlarm(environment, alarm);

            Assert.Equal("Critical", Sql("SELECT MonitorStatus FROM selvetro_alert_MonitorExecution WHERE AlarmId=@p0 AND MonitorGroupType='FileLocation'", alarm));
            foreach (string folder in folders)
                Directory.Delete(folder, true);
        }

        // A process monitor on a send port that should have sent more than 5 messages in its window, with global
        // tracking on: the tracking database holds none, so the port fails and the alarm raises its alert at once, its mail
        // titled as a process monitoring alert.
        [Fact]
        public void ProcessMonitorWithAFailedPortRaisesTheAlarmsAlert()
        {
            Guid environment = AddEnvironment(), alarm = AddAlarm(environment, "IsAlertProcessMonitoring");
            Queue(environment, alarm, new BE.ProcessMonitorTask
            {
                messageCount = 5, messageOperator = BE.MinMessagesOperator.GreaterThan,
                monitoringPorts = new BE.ProcessMonitorPorts { new BE.ProcessMonitorPort { portName = "OrdersOut", portUrl = "FILE://out/%MessageID%.xml", portType = BE.ProcessMonitorPortType.SendPort } }
            });
            SqlOn("BizTalkMgmtDb", "UPDATE adm_Group SET GlobalTrackingOption=1");
            try
            {
                RunAlarm(environment, alarm);
            }
            finally
            {
                SqlOn("BizTalkMgmtDb", "UPDATE adm_Group SET GlobalTrackingOption=0");
            }

            AssertAlerted(alarm, "ProcessMonitoring");
            Assert.StartsWith("PROCESS MONITORING alert. RenreTro ", (string)Sql("SELECT EmailSubject FROM selvetro_alert_History_Email WHERE AlarmId=@p0", alarm));
        }

        // A tracking data monitor that counts it an error when fewer than one message event is tracked (none is here):
        // its count breaks the threshold and the alarm raises its data monitoring alert.
        [Fact]
        public void DataMonitorBreakingItsThresholdRaisesTheAlarmsAlert()
        {
            Guid environment = AddEnvironment(), alarm = AddAlarm(environment, "IsAlertProcessMonitoring");
            Queue(environment, alarm, new BE.DataMonitorTask
            {
                queryType = BE.DataMonitorQueryType.TrackingDataQuery, querySubType = "MessageEvents", compositeFilter = new BE.CompositeFilter(), dateRangeColumnName = "None",
                messageErrorCount = 1, messageErrorOperator = BE.MinMessagesOperator.LessThan, messageWarningCount = 0, messageWarningOperator = BE.MinMessagesOperator.LessThan
            });

            RunAlarm(environment, alarm);

            AssertAlerted(alarm, "DataMonitoring");
        }

        // A receive location monitor expecting the application's disabled location enabled, with auto-correct on: the run
        // enables it and the alarm raises its auto-correction alert, by mail and by SMS.
        [Fact]
        public void AutoCorrectedReceiveLocationRaisesTheAlarmsAutoCorrectionAlert()
        {
            Guid environment = AddEnvironment(), alarm = AddAlarm(environment, "IsAlertASAP");
            string application = DeployApplication();
            string config = new ReceiveLocationsMonitor().ManageSerializedMonitorConfig(null, null, MonitorConfigSerializer.Serialize(new Rl.MonitoringReceiveLocationCollection
            {
                new Rl.MonitoringReceiveLocation { name = application + "In.File", receivePortName = application + "In", address = @"C:\in\*.xml", isPrimary = true,
                    expectedState = Rl.ExpectedMonitoringState.Enabled, setToExpectedState = true, maxAutoCorrectRetry = 5 }
            }, PluginDataFormat.Json), MonitorGroupType.Application, application, "ReceiveLocations", PluginDataFormat.Json, out _, null);
            CommonMonitoringDb.ManageAlertMonitorConfig(environment.ToString(), alarm.ToString(), "Application", application, "ReceiveLocations", config, out _);

            RunAlarm(environment, alarm);

            Assert.True(Catalog().ReceivePorts[application + "In"].ReceiveLocations[application + "In.File"].Enable);
            Assert.StartsWith("AUTO CORRECTION alert. RenreTro ", (string)Sql("SELECT EmailSubject FROM selvetro_alert_History_Email WHERE AlarmId=@p0", alarm));
            Assert.StartsWith("AUTO CORRECTION. Env: ", (string)Sql("SELECT MessageText FROM selvetro_alert_History_SMS WHERE AlarmId=@p0", alarm));
            AssertAlerted(alarm, "AutoCorrected");
        }

        // A File monitor of the alarm in the group, on the folder's *.txt files: more than 2 is an issue of the given type.
        private static void AddFolderMonitor(Guid environment, Guid alarm, string group, string folder, IssueType issueType)
        {
            string config = new FileMonitoring().ManageSerializedMonitorConfig(null, null, MonitorConfigSerializer.Serialize(new FileMonitoringProcessList
            {
                new FileMonitoringProcess
                {
                    Id = Guid.NewGuid(), Name = group, FolderLocation = folder, FileMask = "*.txt", CanMonitor = true,
                    ThresholdConditions = new FileMonitorThresholdConditions
                    {
                        new FileMonitorThresholdCondition
                        {
                            Id = Guid.NewGuid(), Metric = FileMonitorThresholdMetric.FileCount, ThresholdOperator = FileMonitorThresholdOperator.IsGreaterThan,
                            ExpectedValue = "2", IssueType = issueType, AdditionalCondition = new FileMonitorAdditionalThresholdConditions()
                        }
                    }
                }
            }, PluginDataFormat.Json), MonitorGroupType.FileLocation, group, "File", PluginDataFormat.Json, out _, null);
            CommonMonitoringDb.ManageAlertMonitorConfig(environment.ToString(), alarm.ToString(), "FileLocation", group, "File", config, out _);
        }

        // An hourly schedule of the alarm with the task, stored as the scheduler service stores it, and a run of it
        // queued for the monitors (as the ScheduledTask job queues a due run).
        private static void Queue(Guid environment, Guid alarm, object task)
        {
            Type mapper = typeof(SchedulerDb).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Scheduler.SchedulerMapper", true);
            string name = (string)Sql("SELECT Name FROM selvetro_alert_Alarm WHERE Id=@p0", alarm);
            task.GetType().GetProperty("name").SetValue(task, name);
            var schedule = new BE.Schedule
            {
                scheduleName = name, scheduleType = "D", setDailyInterval = 1, summary = "Every hour",
                setSubday = new BE.SubDayFrequency { isRecurring = true, occursEvery = new BE.TimeFrequency { unit = BE.TimeFrequencyUnit.HH, interval = 1 } },
                setDuration = new BE.ActivePeriod { startDate = "20200101", endDate = "20991231", isAllDay = true }
            };
            object taskData = Call(mapper, task is BE.ProcessMonitorTask ? "MapProcesssMonitorTask" : "MapDataMonitorTask", task, name, environment.ToString());
            int id = (int)Call(typeof(SchedulerDb), "InsertData", @"DOMAIN\alice", Call(mapper, "MapSchedule", schedule, environment.ToString()), taskData);
            Sql("INSERT INTO selvetro_st_ScheduleActivity ([ScheduleId],[NextRunDate],[NextRunTime],[SubmitDate]) VALUES (@p0,20240101,0,GETUTCDATE())", id);
        }

        // A new alarm of the environment with the given flag set, its own mail template (an XSLT over the job's XML),
        // a mail address, an SMS number and an enabled notification channel.
        private static Guid AddAlarm(Guid environment, string flag)
        {
            Guid alarm = Guid.NewGuid(), channel = Guid.NewGuid();
            var format = new BE.EmailFormat { subjectPrefix = "RenreTro", fromDisplayName = "RenreTro", fromEmailAddress = "renretro@example.com" };
            int template = Convert.ToInt32(Sql("INSERT INTO selvetro_admin_EmailTemplate ([TemplateName],[TemplateContent],[EmailFormat]) VALUES (@p0,@p1,@p2); SELECT CAST(SCOPE_IDENTITY() AS int)",
                "Alarm " + alarm, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'>Violated: <xsl:value-of select='//IsThresholdViolated'/></xsl:template></xsl:stylesheet>",
                XmlSerializerHelper.Serialize(format).OuterXml));
            Sql("INSERT INTO selvetro_alert_Alarm ([Id],[EnvironmentId],[Name],[CommaSeparatedEmails],[CommaSeparatedSMSNumbers],[EmailTemplateId],[" + flag + "]) VALUES (@p0,@p1,@p2,'ops@example.com','+441234567890',@p3,1)",
                alarm, environment, "Alarm" + alarm.ToString("N").Substring(0, 8), template);
            Sql("INSERT INTO selvetro_alert_notify_GlobalNotificationChannel ([ChannelId],[ChannelName],[IsEnabled]) VALUES (@p0,'Channel',1)", channel);
            Sql("INSERT INTO selvetro_alert_notify_AlarmNotificationChannel ([EnvironmentId],[AlarmId],[NotificationChannelId]) VALUES (@p0,@p1,@p2)", environment, alarm, channel);
            return alarm;
        }

        // One run of the alarm job for the alarm, as GenerateNotifications runs it once the environment's licence is
        // checked (the notifications synchronously here).
        private static void RunAlarm(Guid environmentId, Guid alarmId)
        {
            Type job = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create.CreateMailActivityImpl");
            Type database = Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Database.DatabaseHelper");
            Type reports = Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create.MonitorGroupReportGenerator");
            // The File and ReceiveLocations plug-ins in the engine's plugins folder, and its mail template named as the
            // engine names it (the service runs with MONO_IOMAP).
            string engine = Path.GetDirectoryName(Engine.Location);
            Directory.CreateDirectory(Path.Combine(engine, "plugins"));
            foreach (string plugin in new[] { typeof(FileMonitoring).Assembly.Location, typeof(ReceiveLocationsMonitor).Assembly.Location })
                File.Copy(plugin, Path.Combine(engine, "plugins", Path.GetFileName(plugin)), true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "NotificationTemplate.htm"), Path.Combine(engine, @"Templates\NotificationTemplate.htm"), true);
            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure"), "CheckAndCreateDirectoryStructure");
            object handler = Activator.CreateInstance(Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Common.PluginHandler"), true);

            BE.BizTalkEnvironmentSetting environment = EnvironmentDb.GetConfiguredEnvironments(true).Single(e => new Guid(e.id) == environmentId);
            object alarm = ((System.Collections.IEnumerable)Call(database, "GetAlarmsToBeTriggered", environment.id)).Cast<object>()
                .Single(a => new Guid((string)a.GetType().GetProperty("AlarmId", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(a)) == alarmId);
            Guid executionId = Guid.NewGuid();
            var arguments = new List<object> { environment, alarm, executionId };
            foreach (string group in Groups)
                arguments.Add(Call(reports, "ConstructReport", handler, environment, alarm, Call(database, "GetMonitorGroupData", Call(database, "GetMonitorGroupMapping", group), alarmId.ToString(), environment.id, group), null));
            arguments.Add(Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring.ProcessMonitoringHelper"), "GetMonitoringStatus", environment, alarm, executionId));
            arguments.Add(Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring.DataMonitoringHelper"), "GetMonitoringStatus", environment, alarm, executionId));
            Call(job, "GenerateNotificationsAsync", arguments.ToArray());
        }

        // The alert of the given type queued for the alarm's channel, its mail and its SMS; none when the type is null.
        // The SMS goes (GatewayTests counts what the SendExternal job sends today).
        private static void AssertAlerted(Guid alarm, string type)
        {
            Assert.Equal(type, Sql("SELECT NotificationRequiredType FROM selvetro_alert_notify_ToBeNotified WHERE AlarmId=@p0", alarm));
            Assert.Equal(type == null ? 0 : 1, Sql("SELECT COUNT(*) FROM selvetro_alert_History_Email WHERE AlarmId=@p0 AND EmailAddress='ops@example.com'", alarm));
            Assert.Equal(type == null ? 0 : 1, Sql("SELECT COUNT(*) FROM selvetro_alert_History_SMS WHERE AlarmId=@p0 AND ToNumber='+441234567890'", alarm));
            Sql("DELETE FROM selvetro_alert_History_SMS WHERE AlarmId=@p0", alarm);
        }
    }
}
