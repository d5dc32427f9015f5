using System;
using System.Linq;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;
using CommonMonitoringDb = Zalvofen.RenreTro.Common.Database.Managers.MonitoringDb;
using MonitoringDb = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb;

namespace RenreTro.Tests
{
    // Alerts and alarms, notifications, monitoring on the product database (the SQL Server stand-in), through 032's
    // AlertBusinessService as 040's REST AlertService calls it. Alarm and monitor operations are behind the licence
    // check (the licensing stand-in validates no key), so those tests start at the store that the business service
    // calls after the check.
    public class ProductDatabaseAlertTests
    {
        [Fact]
        public void AlarmCreatedIsReadBackWithItsSchedule()
        {
            var environment = RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            var alarm = new UserAlarm
            {
                alarmId = Guid.NewGuid().ToString(),
                name = "Orders down",
                description = "Orders' hosts",
                commaSeparatedEmails = "ops@example.com",
                commaSeparatedSMSNumbers = "",
                eventId = "",
                daysOfWeek = new DaysOfWeek { Mon = true, Fri = true },
                timeOfDays = new TimeOfDays { Nine = true },
                isAlertASAP = true,
                alertASAPWaitDurationInMinutes = 5,
                continuousErrorMaxCount = 3,
                alertResetDurationInMinutes = 60
            };

            MonitoringDb.CreateUserAlarm(environment, "TESTDOMAIN", "tester", alarm);

            Assert.True(MonitoringDb.IsAlarmExists("Orders down", environment.id));
            var read = MonitoringDb.GetUserAlarm(environment, alarm.alarmId);
            Assert.Equal("Orders down", read.name);
            Assert.Equal("Orders' hosts", read.description);
            Assert.Equal("ops@example.com", read.commaSeparatedEmails);
            Assert.Equal("TESTDOMAIN\\tester", read.createdBy);
            Assert.True(read.daysOfWeek.Mon && read.daysOfWeek.Fri && !read.daysOfWeek.Tue);
            Assert.True(read.timeOfDays.Nine && !read.timeOfDays.Ten);
            Assert.True(read.isAlertASAP);
            Assert.Equal(new[] { 5, 3, 60 }, new[] { read.alertASAPWaitDurationInMinutes, read.continuousErrorMaxCount, read.alertResetDurationInMinutes });
            Assert.False(read.isAlertHasMappings);
            Assert.Equal(alarm.alarmId, Assert.Single(MonitoringDb.GetUserAlarms(environment)).alarmId);
        }

        // The channels that every alarm's alert also goes to (the monitor engine adds them to each alarm's queue).
        [Fact]
        public void AdminNotificationChannelsSavedAreReadBack()
        {
            SignInAsSuperUser();
            string channelId = Guid.NewGuid().ToString();
            var channels = new AdminNotificationChannels { new AdminNotificationChannel { notificationChannelId = channelId, logoUrl = "assets/images/notification-channels/slack.svg", serializedChannelProperties = "[{\"Name\":\"Channel\",\"Value\":\"#ops\"}]" } };

            try
            {
                Assert.True(AlertBusinessService.ManageAdminNotificationChannels(channels).success);

                var read = Assert.Single(AlertBusinessService.GetAdminNotificationChannels().adminNotificationChannels);
                Assert.Equal(channelId, read.notificationChannelId);
                Assert.Equal("assets/images/notification-channels/slack.svg", read.logoUrl);
                Assert.Equal("[{\"Name\":\"Channel\",\"Value\":\"#ops\"}]", read.serializedChannelProperties);
            }
            finally
            {
                // The channel exists nowhere else: the monitor engine is left with no admin channel to queue.
                AlertBusinessService.ManageAdminNotificationChannels(new AdminNotificationChannels());
            }
        }

        // A plug-in's monitor configuration mapped to an alarm (REST ManageAlertMonitorConfig) is listed in the
        // alarm's mappings, and saving it again replaces it.
        [Fact]
        public void MonitorConfigMappedToAnAlarmIsListedAndReplaced()
        {
            var environment = RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            string alarmId = Guid.NewGuid().ToString();
            bool isNewMap;

            Assert.True(MonitoringDb.ManageAlertMonitorConfig("TESTDOMAIN", "tester", environment, alarmId, "BizTalk", "BTS01", "HostInstances", "{\"first\":1}", out isNewMap));
            Assert.True(isNewMap);
            Assert.True(MonitoringDb.ManageAlertMonitorConfig("TESTDOMAIN", "tester", environment, alarmId.ToUpperInvariant(), "BizTalk", "BTS01", "HostInstances", "{\"second\":2}", out isNewMap));
            Assert.False(isNewMap);

            var mapping = Assert.Single(MonitoringDb.GetUserAlarmMappings(environment, alarmId).biztalkServer);
            Assert.Equal("BTS01", mapping.groupName);
            Assert.Equal("HostInstances", mapping.pluginName);
            Assert.Equal("{\"second\":2}", mapping.serializedMonitorConfig);
        }

        // An alarm's alerts queued for two notification channels: the channel history filtered on one channel's name
        // (AlertService GetAlertHistoryByNC, behind its licence check) lists that channel's alert.
        [Fact]
        public void NotificationChannelHistoryFilteredOnAChannelListsItsAlerts()
        {
            var environment = RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            var alarm = new UserAlarm { alarmId = Guid.NewGuid().ToString(), name = "Orders late", commaSeparatedEmails = "", commaSeparatedSMSNumbers = "", eventId = "", daysOfWeek = new DaysOfWeek(), timeOfDays = new TimeOfDays() };
            MonitoringDb.CreateUserAlarm(environment, "TESTDOMAIN", "tester", alarm);
            Guid teams = Guid.NewGuid(), slack = Guid.NewGuid();
            string name = "Teams" + teams.ToString("N").Substring(0, 8);
            Sql("INSERT INTO selvetro_alert_notify_GlobalNotificationChannel (ChannelId, ChannelName) VALUES (@p0, @p1), (@p2, 'Slack');" +
                "INSERT INTO selvetro_alert_notify_ToBeNotified (ExecutionId, EnvironmentId, AlarmId, ChannelId, CreatedDateTime) VALUES (NEWID(), @p3, @p4, @p0, GETUTCDATE()), (NEWID(), @p3, @p4, @p2, GETUTCDATE())",
                teams, name, slack, Guid.Parse(environment.id), Guid.Parse(alarm.alarmId));
            try
            {
                var filter = new CompositeFilter { filterDescriptorCollection = new FilterDescriptorCollection { new FilterDescriptor { member = "ChannelName", filterOperator = FilterOperator.IsEqualTo, value = name, memberType = FilterMemberType.String } } };

                var history = (AlertHistoryByNCCollection)Call(typeof(MonitoringDb), "GetAlertHistoryByNC", environment, CompositeFilter.GetWhereClauseString(filter), 10);

                Assert.Equal(new[] { name + " Orders late" }, history.Select(h => h.channelName + " " + h.alarmName));
            }
            finally
            {
                Sql("DELETE FROM selvetro_alert_notify_GlobalNotificationChannel WHERE ChannelId IN (@p0, @p1)", teams, slack);
            }
        }

        // The SQL Servers an environment monitors are one of its additional monitoring settings; saving an empty list
        // removes that setting and keeps the others (its BizTalk group dashboard settings).
        [Fact]
        public void EmptySqlServerListRemovesOnlyThatSettingOfTheEnvironment()
        {
            var environment = new BizTalkEnvironmentSetting { id = AddEnvironment().ToString() };
            Type adminDb = typeof(MonitoringDb).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb", true);
            Sql("INSERT INTO selvetro_alert_AdditionalMonitoringSections (Id, EnvironmentId, SettingKey, SettingValue) VALUES (NEWID(), @p0, 'BIZTALK_GROUP_DASHBOARD_SETTINGS', '<settings/>')", Guid.Parse(environment.id));
            Call(adminDb, "UpdateConfiguredSQLServerNames", environment, new SQLServerNodeNames { new SQLServerNodeName { serverName = "SQL01" } });
            Assert.Equal(new[] { "SQL01" }, (StringList)Call(adminDb, "GetConfiguredSQLServerName", environment));

            Call(adminDb, "UpdateConfiguredSQLServerNames", environment, new SQLServerNodeNames());

            Assert.Null(Call(adminDb, "GetConfiguredSQLServerName", environment));
            Assert.Equal("<settings/>", Sql("SELECT SettingValue FROM selvetro_alert_AdditionalMonitoringSections WHERE EnvironmentId=@p0 AND SettingKey='BIZTALK_GROUP_DASHBOARD_SETTINGS'", Guid.Parse(environment.id)));
        }

        // An alarm's IBM MQ monitor configuration with two queues of one application lists both queues in the alarm's
        // artifact mappings (AlertService GetUserAlarmArtifactsMapping).
        [Fact]
        public void IbmMqQueuesOfOneApplicationAreAllListedInTheAlarmsArtifactMappings()
        {
            var environment = RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            string alarmId = Guid.NewGuid().ToString();
            var queues = new SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects.MonitoringIBMMQueues();
            foreach (string queue in new[] { "ORDERS.IN", "ORDERS.OUT" })
                queues.Add(new SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects.MonitoringIBMMQueue { applicationName = "Orders", queueName = queue, queueManagerName = "QM1" });
            bool isNewMap;
            Assert.True(MonitoringDb.ManageAlertMonitorConfig("TESTDOMAIN", "tester", environment, alarmId, "Queues", "QM1", "IBMMQ",
                SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(queues, SELVETRO.Plugin.Common.PluginDataFormat.Xml), out isNewMap));

            var mapping = Assert.Single(((UserAlarmArtifactsMappings)Call(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Utility.AlarmMappingsHelper", true),
                "GetUserAlarmArtifactsMapping", environment, alarmId)).queuesMappings);

            Assert.Equal(new[] { "ORDERS.IN", "ORDERS.OUT" }, mapping.ibmmqMappings.Select(queue => queue.queueName).OrderBy(name => name));
        }

        // The same through 034's data code, as the folder plug-ins save their configuration with the program's
        // connection string; a statement the server cannot run surfaces there as a SqlException.
        [Fact]
        public void MonitorConfigWrittenThroughTheCommonDatabaseIsReadBackAndUpdatedInPlace()
        {
            string environmentId = Guid.NewGuid().ToString(), alarmId = Guid.NewGuid().ToString();
            bool isNew;

            Assert.True(CommonMonitoringDb.ManageAlertMonitorConfig(environmentId, alarmId, "BizTalkEnvironment", "PROD", "HostInstances", "<first/>", out isNew));
            Assert.True(isNew);
            Assert.True(CommonMonitoringDb.ManageAlertMonitorConfig(environmentId, alarmId.ToUpperInvariant(), "BizTalkEnvironment", "PROD", "HostInstances", "<second/>", out isNew));
            Assert.False(isNew);

            Assert.Equal("<second/>", CommonMonitoringDb.GetAlertMonitorSerializedConfig(environmentId, alarmId, "BizTalkEnvironment", "PROD", "HostInstances"));
            var error = Assert.Throws<System.Data.SqlClient.SqlException>(() => new Zalvofen.RenreTro.Common.Database.DatabaseAccessManager()
                .ExecuteScalar(Zalvofen.RenreTro.Common.Database.DatabaseAccessManager.RenreTroConnectionString, "SELECT Name FROM selvetro_alert_NoSuchTable"));
            Assert.Equal(208, error.Number);
        }

        // A query that only reads and runs is valid, whatever it returns (AlertService ValidateDatabaseQuery); one the
        // server cannot run is refused with the server's error.
        [Fact]
        public void DatabaseQueryThatRunsIsValidAndOneNamingAMissingTableIsRefusedWithItsError()
        {
            SignInAsSuperUser();
            Func<string, AlertServiceResponse> validate = query => Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ValidateDatabaseQuery(
                new DatabaseQuery { sqlInstanceName = "localhost", sqlDatabaseName = "RenreTro", sqlQuery = query });

            Assert.True(validate("SELECT 1").success);
            Assert.True(validate("SELECT Title FROM selvetro_kb_Article WHERE 1=0").success);
            var refused = validate("SELECT Name FROM selvetro_alert_NoSuchTable");
            Assert.False(refused.success);
            Assert.Contains("Invalid object name 'selvetro_alert_NoSuchTable'.", refused.errors[0].description);
        }

        // A query that selects into a table or truncates one is refused by its keyword before it runs (AlertService
        // ValidateDatabaseQuery), and is not stored as a custom query (BizTalkGroupService ManageCustomSQLQuery, behind
        // its licence check).
        [Fact]
        public void DatabaseQueryThatSelectsIntoOrTruncatesATableIsRefusedAndNotStored()
        {
            SignInAsSuperUser();
            Func<string, AlertServiceResponse> validate = query => Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService.ValidateDatabaseQuery(
                new DatabaseQuery { sqlInstanceName = "localhost", sqlDatabaseName = "RenreTro", sqlQuery = query });
            const string selectInto = "SELECT Title INTO #Titles FROM selvetro_kb_Article";

            Assert.Contains("reserved keyword: INTO ", validate(selectInto).errors[0].description);
            Assert.Contains("reserved keyword: TRUNCATE ", validate("TRUNCATE TABLE #Titles; SELECT COUNT(*) FROM #Titles").errors[0].description);
            var environment = new BizTalkEnvironmentSetting { id = AddEnvironment().ToString() };
            var refused = Assert.ThrowsAny<Exception>(() => Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.CustomSqlDb.InsertCustomSQLQuery(environment,
                new CustomSQLQuery { name = "Titles", sqlInstance = "localhost", database = "RenreTro", authenticationMode = "WindowsAuthentication", userName = "", password = "", sqlQuery = selectInto }, "TESTDOMAIN", "tester", true));
            Assert.Contains("reserved keyword: INTO ", refused.Message);
        }

        // An environment whose holiday calendar no longer exists is not on holiday (the store behind AlertService
        // CheckBusinessHolidayIsOn, which stops at the licence check).
        [Fact]
        public void EnvironmentWhoseHolidayCalendarIsGoneIsNotOnHoliday()
        {
            Guid environment = AddEnvironment();
            Sql("INSERT INTO selvetro_alert_BusinessHolidayCalendar ([EnvironmentId],[CalendarId]) VALUES (@p0,32000)", environment);

            Assert.Equal(false, Call(typeof(Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb), "CheckIsBusinessHolidayOn", environment.ToString()));
        }
    }
}
