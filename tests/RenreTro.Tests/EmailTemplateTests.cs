using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.Main;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    // The default notification e-mail template that the product database ships (the template flagged IsDefault and the
    // DEFAULT_EMAIL_TEMPLATE global property), as the monitor engine's (037) alarm mail and 032's AdminService use it.
    public class EmailTemplateTests
    {
        private static readonly Assembly Engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");

        // The mail job behind its licence check: an alarm read as the job reads it, without a template of its own, in test
        // mode, and one group report with an issue; its mail is the default template's HTML, also when the alarm's
        // description holds XML markup characters.
        [Theory]
        [InlineData(null)]
        [InlineData("Orders & invoices <EU>")]
        public void AlarmWithoutItsOwnTemplateIsMailedInTheDefaultTemplate(string description)
        {
            // The engine also fills its HTML template (Templates beside it, copied beside the tests by their project); it names
            // it with a backslash, which Mono maps only under MONO_IOMAP (as the service runs), so the test puts it under that name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "NotificationTemplate.htm"), Path.Combine(Path.GetDirectoryName(Engine.Location), @"Templates\NotificationTemplate.htm"), true);
            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure"), "CheckAndCreateDirectoryStructure");
            Guid environment = AddEnvironment(), alarmId = Guid.NewGuid();
            string name = "Orders" + alarmId.ToString("N").Substring(0, 8), environmentName = (string)Sql("SELECT Name FROM selvetro_admin_BizTalkEnvironment WHERE EnvironmentId=@p0", environment);
            Sql("INSERT INTO selvetro_alert_Alarm ([Id],[EnvironmentId],[Name],[CommaSeparatedEmails],[IsTestMode],[Description]) VALUES (@p0,@p1,@p2,'ops@example.com',1,@p3)", alarmId, environment, name, (object)description ?? DBNull.Value);
            object alarm = Assert.Single((IEnumerable)Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Database.DatabaseHelper"), "GetAlarmsToBeTriggered", environment.ToString()));
            var issue = new BE.Issue { description = "BizTalkServerApplication is stopped", type = BE.IssueType.Warning };
            var biztalk = new BE.MonitorGroupReport { monitorStatus = BE.MonitorStatus.Warn, updatedMonitoringData = new BE.MonitorGroupData { name = "BizTalk", monitorStatus = BE.MonitorStatus.Warn,
                monitorGroups = new BE.MonitorGroups { new BE.MonitorGroup { name = "Host instances", monitorStatus = BE.MonitorStatus.Warn,
                    monitors = new BE.Monitors { new BE.Monitor { name = "HostInstances", monitorStatus = BE.MonitorStatus.Warn, issues = new BE.Issues { issue } } } } } } };
            var args = new object[] { new BE.BizTalkEnvironmentSetting { id = environment.ToString(), name = environmentName }, alarm, Guid.NewGuid(), biztalk };
            Array.Resize(ref args, 14);
            for (int i = 4; i < 13; i++)
                args[i] = new BE.MonitorGroupReport { monitorStatus = BE.MonitorStatus.NoResult };

            Call(Engine.GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create.CreateMailActivityImpl"), "GenerateNotificationsAsync", args);

            string body = (string)Sql("SELECT EmailBody FROM selvetro_alert_History_Email WHERE AlarmId=@p0 AND EmailAddress='ops@example.com'", alarmId);
            Assert.Contains("<h2>" + name + " (" + environmentName + ")</h2>", body);
            Assert.Contains("<li>description: " + issue.description + "</li>", body);
            Assert.StartsWith("TEST alert. RenreTro Monitoring - ", (string)Sql("SELECT EmailSubject FROM selvetro_alert_History_Email WHERE AlarmId=@p0", alarmId));
        }

        // A template restored as AdminService restores it gets the default template's content back; the default template
        // is answered as the REST service writes it (its EmailFormat's contract requires every member).
        [Fact]
        public void RestoredTemplateGetsTheDefaultContentBack()
        {
            SignInAsSuperUser();
            string name = "Custom" + Guid.NewGuid().ToString("N");
            Sql("INSERT INTO selvetro_admin_EmailTemplate ([TemplateName],[TemplateContent],[EmailFormat]) VALUES (@p0,'','<EmailFormat />')", name);
            string id = Sql("SELECT Id FROM selvetro_admin_EmailTemplate WHERE TemplateName=@p0", name).ToString();

            Assert.True(AdminBusinessService.RestoreSystemXSLTTemplate(new BE.RestoreSystemXSLTTemplateRequest { templateId = id }).success);

            string restored = AdminBusinessService.GetEmailTemplate(id).emailTemplate.templateContent;
            Assert.Contains("<xsl:stylesheet", restored);
            var answer = AdminBusinessService.GetDefaultEmailTemplate();
            Assert.Equal(answer.defaultEmailTemplate.templateContent, restored);
            new DataContractJsonSerializer(answer.GetType()).WriteObject(Stream.Null, answer);
        }
    }
}
