/*
 * These tests drive the scheduler and admin data layers, the monitor jobs and a maintenance helper
 * against the product database, and then check the rows they leave. Internal members are named as
 * strings and passed to the statically imported Call helper, while rows are seeded and read back
 * with Sql. Each test keys its rows by a fresh environment id, a name derived from it, or a random
 * activity id, so its queries see only its own data. The usual order is to seed or map and insert,
 * read back, run an activity through RunActivity, and then assert on the tables.
 */
using System;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;

namespace RenreTro.Tests
{
    // Scheduled tasks, process monitors and purge on the product database (the SQL Server stand-in), through 032's
    // scheduler and admin data layer as SchedulerService/AdminService reach it, and the monitor engine's (037)
    // ScheduledTask and Purge jobs run by their activities as the service runs them.
    public class ProductDatabaseSchedulerTests
    {
        /// <summary>
        /// Resolved by name from the assembly that holds SchedulerDb; with throwOnError true, a
        /// missing type fails the class's static initialisation, so every test fails instead of
        /// working with a null type.
        /// </summary>
        private static readonly Type Mapper = typeof(SchedulerDb).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Scheduler.SchedulerMapper", true);

        // ManageProcessMonitorSchedule (Add) behind its licence check stores the schedule, its task and ports; they
        // are read back as GetProcessMonitorSchedule(List) reads them. The ScheduledTask job gives the new schedule
        // its first run, and once a run is due it queues it for the process monitor and moves the schedule on.
        [Fact]
        public void ProcessMonitorScheduleIsStoredReadBackAndDispatchedByTheScheduledTaskJob()
        {
            // The alarm row must exist before mapping, because the task is mapped with only this
            // name and env, yet the stored task is later expected to carry this alarm's id.
            Guid environment = AddEnvironment(), alarm = Guid.NewGuid();
            // The prefix plus the first eight hex digits of the new environment id makes the
            // schedule, task and alarm names unique to this run.
            string name = "PM" + environment.ToString("N").Substring(0, 8), env = environment.ToString();
            Sql("INSERT INTO selvetro_alert_Alarm ([Id],[EnvironmentId],[Name]) VALUES (@p0,@p1,@p2)", alarm, environment, name);
            // Daily schedule: every day, recurring every hour, active all day between two yyyyMMdd
            // strings.
            var schedule = new Schedule
            {
                scheduleName = name, scheduleType = "D", setDailyInterval = 1, summary = "Every hour",
                setSubday = new SubDayFrequency { isRecurring = true, occursEvery = new TimeFrequency { unit = TimeFrequencyUnit.HH, interval = 1 } },
                setDuration = new ActivePeriod { startDate = "20200101", endDate = "20991231", isAllDay = true }
            };
            var task = new ProcessMonitorTask
            {
                name = name, messageCount = 5, messageOperator = MinMessagesOperator.GreaterThan,
                monitoringPorts = new ProcessMonitorPorts { new ProcessMonitorPort { portName = "OrdersIn", portUrl = "FILE://in/*.xml", portType = ProcessMonitorPortType.ReceivePort } }
            };

            var scheduleData = (ScheduleData)Call(Mapper, "MapSchedule", schedule, env);
            // The member name in the string must match exactly, spelling included, or the
            // reflective call finds nothing.
            var taskData = (ProcessMonitorTaskData)Call(Mapper, "MapProcesssMonitorTask", task, name, env);
            // Checked before and after the insert, so the test shows that the insert is what makes
            // the check true.
            Assert.False(SchedulerDb.IsProcessMonitorScheduleExists(taskData.alarmId, taskData.name, scheduleData.id));
            // InsertData returns the new schedule id, which keys every later lookup in this test.
            int id = (int)Call(typeof(SchedulerDb), "InsertData", @"DOMAIN\alice", scheduleData, taskData);
            Assert.True(SchedulerDb.IsProcessMonitorScheduleExists(taskData.alarmId, taskData.name, 0));

            // The stored data is fed back through MapScheduleData, so the assertion covers mapping
            // in both directions as well as storage.
            var stored = (Schedule)Call(Mapper, "MapScheduleData", Call(typeof(SchedulerDb), "GetScheduleData", id));
            // The six fields are compared as object arrays so one assertion reports them all; each
            // element is compared with Equals, so the boxed types must match as well as the
            // values.
            Assert.Equal(new object[] { "D", 1, TimeFrequencyUnit.HH, 1, "20991231", true },
                new object[] { stored.scheduleType, stored.setDailyInterval, stored.setSubday.occursEvery.unit, stored.setSubday.occursEvery.interval, stored.setDuration.endDate, stored.setDuration.isAllDay });
            var storedTask = (ProcessMonitorTaskData)Call(typeof(SchedulerDb), "GetProcessMonitorTask", id);
            Assert.Equal(alarm.ToString(), storedTask.alarmId);
            Assert.Equal(MinMessagesOperator.GreaterThan, storedTask.messageOperator);
            Assert.Equal("FILE://in/*.xml", Assert.Single(storedTask.monitoringPorts).portUrl);
            // Exactly one schedule exists in the fresh environment; its alarm name equals the
            // schedule name because the alarm was created with the same name, and no next run has
            // been computed yet, so that field is empty.
            var listed = Assert.Single((ScheduleBasicInfoList)Call(typeof(SchedulerDb), "GetScheduleBasicInfoList", environment));
            Assert.Equal(new[] { name, name, "" }, new[] { listed.scheduleName, listed.alarmName, listed.nextRunDateTime });

            // Both bounds use the yyyyMMdd integer form of the NextRunDate column, so InRange
            // compares them as numbers; the window runs from yesterday to two days ahead.
            int yesterday = int.Parse(DateTime.UtcNow.AddDays(-1).ToString("yyyyMMdd")), later = int.Parse(DateTime.UtcNow.AddDays(2).ToString("yyyyMMdd"));
            RunActivity("ScheduledTaskActivity");
            // The first run only gives the schedule a next run inside the window.
            Assert.InRange((int)Sql("SELECT NextRunDate FROM selvetro_st_Schedules WHERE Id=@p0", id), yesterday, later);
            // No activity is queued, because that next run is not yet due.
            Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_st_ScheduleActivity WHERE ScheduleId=@p0", id));

            // Pushing the next run back to a past date and midnight makes it due for the next job
            // run.
            SchedulerDb.UpdateScheduleNextRunDate(new ScheduleData { id = id, nextRunDate = 20240101, nextRunTime = 0 });
            RunActivity("ScheduledTaskActivity");
            // Item2 is the task and Item3 the queued activity, which carries the due date and time
            // copied from the schedule.
            var queued = Assert.Single(SchedulerDb.GetAllProcessMonitoringActivityData(env, alarm.ToString()));
            Assert.Equal(new[] { id, 20240101, 0 }, new[] { queued.Item3.scheduleId, queued.Item3.nextRunDate, queued.Item3.nextRunTime });
            Assert.Equal("OrdersIn", Assert.Single(queued.Item2.monitoringPorts).portName);
            // After dispatch the schedule has moved on to a current date rather than staying at
            // the past one.
            Assert.InRange((int)Sql("SELECT NextRunDate FROM selvetro_st_Schedules WHERE Id=@p0", id), yesterday, later);
        }

        // A schedule saved without an end date runs on: the ScheduledTask job gives it a next run instead of marking
        // it expired.
        [Fact]
        public void ScheduleWithoutEndDateIsGivenANextRunByTheScheduledTaskJob()
        {
            Guid environment = AddEnvironment(), alarm = Guid.NewGuid();
            string name = "NE" + environment.ToString("N").Substring(0, 8), env = environment.ToString();
            Sql("INSERT INTO selvetro_alert_Alarm ([Id],[EnvironmentId],[Name]) VALUES (@p0,@p1,@p2)", alarm, environment, name);
            // The active period has a start date of today and no end date.
            var schedule = new Schedule
            {
                scheduleName = name, scheduleType = "D", setDailyInterval = 1, summary = "Every hour",
                setSubday = new SubDayFrequency { isRecurring = true, occursEvery = new TimeFrequency { unit = TimeFrequencyUnit.HH, interval = 1 } },
                setDuration = new ActivePeriod { startDate = DateTime.UtcNow.ToString("yyyyMMdd"), isAllDay = true }
            };
            var task = new ProcessMonitorTask
            {
                name = name, messageCount = 5, messageOperator = MinMessagesOperator.GreaterThan,
                monitoringPorts = new ProcessMonitorPorts { new ProcessMonitorPort { portName = "OrdersIn", portUrl = "FILE://in/*.xml", portType = ProcessMonitorPortType.ReceivePort } }
            };
            int id = (int)Call(typeof(SchedulerDb), "InsertData", @"DOMAIN\alice", (ScheduleData)Call(Mapper, "MapSchedule", schedule, env),
                (ProcessMonitorTaskData)Call(Mapper, "MapProcesssMonitorTask", task, name, env));

            RunActivity("ScheduledTaskActivity");

            // A NextRunDate in the window shows the schedule was scheduled on rather than marked
            // expired.
            Assert.InRange((int)Sql("SELECT NextRunDate FROM selvetro_st_Schedules WHERE Id=@p0", id),
                int.Parse(DateTime.UtcNow.AddDays(-1).ToString("yyyyMMdd")), int.Parse(DateTime.UtcNow.AddDays(2).ToString("yyyyMMdd")));
        }

        // The data monitoring dashboard filtered on a data monitor type and on process monitoring ("-1") lists that type's
        // results, whichever place the filter gives process monitoring.
        [Fact]
        public void DashboardFilteredOnADataMonitorTypeAndProcessMonitoringListsTheDataMonitorResults()
        {
            Guid environment = AddEnvironment();
            string name = "DM" + environment.ToString("N").Substring(0, 8);
            // The rows go in as alarm, schedule, activity, task and result; SCOPE_IDENTITY carries
            // each identity into the next insert, so the final SCOPE_IDENTITY() is the task's id.
            // The task finds its alarm by name, and the result is dated one hour ago so it falls
            // inside the one-day range queried below.
            Sql(@"DECLARE @s int, @a int;
                INSERT INTO selvetro_alert_Alarm ([Id],[EnvironmentId],[Name]) VALUES (NEWID(),@p0,@p1);
                INSERT INTO selvetro_st_Schedules ([Name],[FreqType],[FreqInterval],[FreqSubdayType],[FreqSubdayInterval],[FreqRelativeInterval],[FreqRecurrenceFactor],[ActiveStartDate],[ActiveEndDate],[ActiveStartTime],[ActiveEndTime],[Summary],[EnvironmentId],[NextRunDate],[NextRunTime])
                VALUES (@p1,4,1,8,1,0,0,20200101,99991231,0,235959,'Every hour',@p0,0,0); SET @s = SCOPE_IDENTITY();
                INSERT INTO selvetro_st_ScheduleActivity ([ScheduleId],[NextRunDate],[NextRunTime]) VALUES (@s,0,0); SET @a = SCOPE_IDENTITY();
                INSERT INTO selvetro_st_DataMonitorTasks ([Name],[ScheduleId],[AlarmId],[MessageWarningCount],[MessageWarningOperator],[MessageErrorCount],[MessageErrorOperator],[QueryType],[QuerySubType],[SerializedCompositeFilter],[SendDetailInNotification],[IsActionRequired],[ActionWhen])
                VALUES (@p1,@s,(SELECT [Id] FROM selvetro_alert_Alarm WHERE [Name]=@p1),1,0,2,0,0,'SuspendedServiceInstances','',0,0,'');
                INSERT INTO selvetro_st_DataMonitorResults ([ActivityId],[DataMonitorTaskId],[FromDate],[ToDate],[ExpectedMessageWarningCount],[ExpectedMessageWarningOperator],[ExpectedMessageErrorCount],[ExpectedMessageErrorOperator],[ActualCount],[QueryType],[QuerySubType],[MonitorStatus],[MonitorResult],[IsTaskActionTaken],[DateCreated],[ExecutionId])
                VALUES (@a,SCOPE_IDENTITY(),@p2,@p2,1,0,2,0,3,0,'SuspendedServiceInstances',0,'',0,@p2,NEWID())", environment, name, DateTime.UtcNow.AddHours(-1));

            // Both orders of the two type codes are tried, so the result cannot depend on where
            // "-1" sits in the list.
            foreach (var types in new[] { new StringList { "0", "-1" }, new StringList { "-1", "0" } })
            {
                // The alarm and status lists are empty and only the type list is set, so the type
                // filter alone decides what is listed.
                var filter = new DataMonitoringDashboardFilter { maxMatch = 10, alarms = new StringList(), monitoringStatus = new StringList(), dataMonitoringTypes = types };
                var results = (ConsoliatedDataMonitorStatusesByDateRange)Call(typeof(SchedulerDb), "GetConsoliatedDataMonitorStatusesByDateRange", environment.ToString(), filter, DateTime.UtcNow.AddDays(-1), DateTime.UtcNow);
                // Exactly one row must come back, and it must be the seeded schedule.
                Assert.Equal(name, Assert.Single(results).scheduleName);
            }
        }

        // A daily maintenance window saved without an end date goes on: once the day's window has passed, the maintenance
        // check that the mail job makes moves it to its next day instead of ending it.
        [Fact]
        public void DailyMaintenanceWithoutEndDateMovesOnToItsNextDay()
        {
            Guid environment = AddEnvironment();
            // Yesterday at midnight, so a daily window that started then has passed by now.
            DateTime yesterday = DateTime.UtcNow.Date.AddDays(-1);
            string configuration = JsonConvert.SerializeObject(new AlertMaintenanceScheduleConfiguration
                { recurrenceStartDate = yesterday.ToString("yyyyMMdd"), recurrenceStartTime = "00:00:00", recurrenceEndTime = "23:59:59", frequency = "Daily", maintenanceDurationUnit = 1 });
            // The window runs from yesterday midnight plus 86399 seconds, ending at 23:59:59 the
            // same day; with IsOneTimeSchedule set to 0 the JSON configuration governs its
            // recurrence.
            Sql("INSERT INTO selvetro_alert_Maintenance ([EnvironmentId],[Name],[StartDateTime],[ExpiryDateTime],[IsOneTimeSchedule],[ScheduleConfiguration]) VALUES (@p0,'Nightly',@p1,@p2,0,@p3)",
                environment, yesterday, yesterday.AddSeconds(86399), configuration);

            // The helper is loaded by assembly and type name; its return value is ignored, and
            // only its effect on the maintenance row is checked.
            Call(Assembly.Load("Zalvofen.RenreTro.InfoTrack").GetType("Zalvofen.RenreTro.InfoTrack.Utility.Database.DatabaseHelper", true), "IsEnvironmentUnderMaintenance", environment.ToString());

            // The start is moved exactly one day on, to today's midnight, and the row is kept.
            Assert.Equal(yesterday.AddDays(1), Sql("SELECT StartDateTime FROM selvetro_alert_Maintenance WHERE EnvironmentId=@p0", environment));
        }

        // The purge job runs each module's procedure as PurgeDataActivityImpl does (a bare name, asynchronously);
        // with the policies SetPurgingPolicy stores, rows older than the policy go and newer rows stay.
        [Fact]
        public void PurgeJobRemovesRowsOlderThanTheirPolicyAndKeepsNewerOnes()
        {
            // Process monitoring results are kept for 30 days and throttling rows for one month.
            Call(typeof(AdminDb), "SetPurgePolicy", new PurgePolicy { monitoringModule = MonitoringModule.ProcessMonitoring, timeLength = 30, timeUnit = TimeUnit.Day });
            Call(typeof(AdminDb), "SetPurgePolicy", new PurgePolicy { monitoringModule = MonitoringModule.Throttling, timeLength = 1, timeUnit = TimeUnit.Month });
            Assert.Contains((PurgePolicies)Call(typeof(AdminDb), "GetPurgePolicies"),
                policy => policy.monitoringModule == MonitoringModule.Throttling && policy.timeLength == 1 && policy.timeUnit == TimeUnit.Month);
            // A random negative ActivityId tags this test's result rows so the counts below see
            // only them.
            int activity = -new Random().Next(1, int.MaxValue);
            Guid environment = Guid.NewGuid();
            string tag = environment.ToString("N").Substring(0, 8);
            // Two of each kind are seeded: results 40 and 1 days old, and throttling rows 45 and 6
            // days old with ids "40"+tag and "1"+tag. Against the policies, the 40-day result and
            // the 45-day throttling row are expired, and the 1-day and 6-day rows are not.
            foreach (int days in new[] { 40, 1 })
            {
                Sql("INSERT INTO selvetro_st_ProcessMonitorResults ([ActivityId],[FromDate],[ToDate],[ExpectedCount],[ActualCount],[MessageOperator],[PortName],[PortUrl],[PortType],[MonitorResult],[MonitorStatus],[DateCreated]) " +
                    "VALUES (@p0,@p1,@p1,1,1,0,'In','FILE://in',0,'',0,@p1)", activity, DateTime.UtcNow.AddDays(-days));
                Sql("INSERT INTO selvetro_td_Throttling ([Id],[EnvironmentId],[ServerName],[Hostname],[State],[ThrottlingType],[Duration],[Timestamp]) VALUES (@p0,@p1,'srv','Host',0,'Publishing',0,@p2)",
                    days + tag, environment, DateTime.UtcNow.AddDays(-days - 5));
            }

            RunActivity("PurgeActivity");

            // The purge runs asynchronously, so this polls up to 60 times at 500 ms, about 30
            // seconds, until no more than two of the four seeded rows remain. The loop gives up
            // silently, and the assertions decide the outcome.
            for (int wait = 0; wait < 60 && (int)Sql("SELECT COUNT(*) FROM selvetro_td_Throttling WHERE EnvironmentId=@p0", environment) + (int)Sql("SELECT COUNT(*) FROM selvetro_st_ProcessMonitorResults WHERE ActivityId=@p0", activity) > 2; wait++)
                Thread.Sleep(500);
            // The 1-day-old result survives.
            Assert.Equal(1, (int)Sql("SELECT COUNT(*) FROM selvetro_st_ProcessMonitorResults WHERE ActivityId=@p0 AND DateCreated > @p1", activity, DateTime.UtcNow.AddDays(-2)));
            // Nothing older than the 30-day policy remains, so the 40-day result is gone.
            Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_st_ProcessMonitorResults WHERE ActivityId=@p0 AND DateCreated < @p1", activity, DateTime.UtcNow.AddDays(-30)));
            // Only the 6-day-old throttling row, id "1"+tag, is left for the environment.
            Assert.Equal("1" + tag, Sql("SELECT Id FROM selvetro_td_Throttling WHERE EnvironmentId=@p0", environment));
        }
    }
}
