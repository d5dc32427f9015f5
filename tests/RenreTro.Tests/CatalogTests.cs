/*
 * Each test checks the product's business layer against the management database or the product
 * database that it reads. Private product classes (ExplorerOMManager, BizTalkGroupSettings,
 * BizTalkGroupConfigurationManagement) are created through reflection, and their methods are run
 * by name through Call. Public ones are called directly. Each test deploys its own application,
 * environment or alarms and then picks its own rows by name, since the shared databases can also
 * hold rows from other tests. The receive-location test changes a location through a plug-in and
 * reads the result back through SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using Issue = SELVETRO.Common.EntityObjects.Plugin.Issue;
using SELVETRO.Plugin.Common;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.Main.Rest;
using Rl = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using Dk = SELVETRO.Plugin.Disks.Common.EntityObjects;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using MonitoringDb = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.MonitoringDb;

namespace RenreTro.Tests
{
    // The catalog (the ExplorerOM stand-in) is the management database: what the code changes through it and saves is
    // what the product's own SQL on that database reads.
    public class CatalogTests
    {
        // The artifacts that BizTalkApplicationService lists after its licence check (through 032's ExplorerOMManager) are
        // the application's rows in the management database, with their hosts, adapters, pipelines and states.
        [Fact]
        public void ApplicationServiceListsTheArtifactsOfTheManagementDatabase()
        {
            // The application is made here, so the Single assertions below show that deployment
            // gives exactly one artifact of each kind.
            string application = DeployApplication();
            // The manager's constructor is non-public, so the manager is built through Activator
            // with NonPublic binding. Its setting points straight at the local management database
            // instead of at an enriched environment.
            object manager = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM.ExplorerOMManager", true),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                new object[] { new BizTalkEnvironmentSetting { mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" } }, null);

            var orchestration = Assert.Single((OrchestrationCollection)Call(manager, "GetOrchestrations", application));
            // The two nested Singles show that there is one receive port and that it has one
            // location.
            var location = Assert.Single(Assert.Single((ReceivePortCollection)Call(manager, "GetReceivePorts", application)).receiveLocations);
            var sendPort = Assert.Single((SendPortCollection)Call(manager, "GetSendPorts", application));
            var transform = Assert.Single((TransformsCollection)Call(manager, "GetTransorms", application));

            // Comparing object arrays puts every field in one assertion, so a failure shows all
            // expected and actual values together.
            Assert.Equal(new object[] { application + ".Process", OrchestrationStatus.Unbound, "BizTalkServerApplication" },
                new object[] { orchestration.name, orchestration.status, orchestration.host.name });
            // A freshly deployed location is disabled. The status test below enables it through
            // SQL, and the auto-correct test expects the plug-in to enable it.
            Assert.Equal(new object[] { false, @"C:\in\*.xml", "FILE", "BizTalkServerApplication", "ReceiveOrders" },
                new object[] { location.isEnabled, location.address, location.receiveHandler.transportType.name, location.receiveHandler.host.name, location.receivePipeline.name });
            // The send port is Bound while the orchestration above is Unbound, so deployment
            // leaves these two artifacts in different states.
            Assert.Equal(new object[] { PortStatus.Bound, @"C:\out\%MessageID%.xml", "FILE" },
                new object[] { sendPort.status, sendPort.primaryTransport.address, sendPort.primaryTransport.transportType.name });
            Assert.Equal(application + ".Order", transform.sourceSchema.name);
            // The send port group's name is the application name with "Group" appended, which is
            // the name the status test's SQL updates.
            Assert.Equal(application + "Group", Assert.Single((SendPortGroupCollection)Call(manager, "GetSendPortGroups", application)).name);
        }

        // The application list that BizTalkGroupService's list and statistics operations count after their licence check
        // (BizTalkGroupSettings, from the management database's rows) gives each application the status that
        // GetBizTalkApplication gives it from the catalog: started when its orchestration, send port and group are started
        // and its location enabled, partly started when only its send port is, stopped when none is.
        [Fact]
        public void ApplicationListGivesEachApplicationTheStatusOfTheCatalog()
        {
            // The three applications are deployed alike; only the SQL below makes their statuses
            // differ.
            string started = DeployApplication(), stopped = DeployApplication(), partlyStarted = DeployApplication();
            // Orchestration, location and group are updated only for @p0 (started), while the send
            // port is updated for both @p0 and @p1. So partlyStarted differs from stopped only by
            // its send port, and stopped is left as deployed.
            SqlOn("BizTalkMgmtDb", @"UPDATE bts_orchestration SET nOrchestrationStatus = 4 WHERE nvcFullName = @p0 + '.Process';
                UPDATE adm_ReceiveLocation SET Disabled = 0 WHERE Name = @p0 + 'In.File'; UPDATE bts_sendportgroup SET nPortStatus = 3 WHERE nvcName = @p0 + 'Group';
                UPDATE bts_sendport SET nPortStatus = 3 WHERE nvcName IN (@p0 + 'Out', @p1 + 'Out')", started, partlyStarted);
            var setting = new BizTalkEnvironmentSetting { mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" };
            object manager = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM.ExplorerOMManager", true),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { setting }, null);
            // The order here must match the expected status array below: started, stopped, partly
            // started.
            string[] applications = { started, stopped, partlyStarted };

            // The list is read from the management database's rows through BizTalkGroupSettings,
            // without the catalog.
            var listed = (BizTalkApplicationCollection)Call(new BizTalkGroupSettings(setting), "GetBizTalkApplicationsList");

            // Single by name picks each application out of a list that may also hold other tests'
            // applications.
            var statuses = applications.Select(a => listed.Single(l => l.name == a).status).ToArray();
            Assert.Equal(new[] { ApplicationStatus.Started, ApplicationStatus.Stopped, ApplicationStatus.PartiallyStarted }, statuses);
            // The catalog is asked for each application separately, and its statuses must equal
            // the list's, so both read paths agree.
            Assert.Equal(applications.Select(a => ((BizTalkApplication)Call(manager, "GetBizTalkApplication", a)).status).ToArray(), statuses);
        }

        // Tracking set on a receive port and an orchestration through the catalog (as BizTalkApplicationService
        // SetReceivePortTracking and SetOrchestrationTracking set it) is what the application tracking list reads from
        // the management database (the orchestration's through BasicTracking).
        [Fact]
        public void TrackingSetThroughTheCatalogIsInTheApplicationTrackingList()
        {
            string application = DeployApplication(), environment = AddEnvironment().ToString();
            // The request context carries only the environment id; the service resolves the rest
            // from it.
            var context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = environment } };
            // Signing in happens before the first service call, because the tracking operations
            // run under a signed-in user.
            SignInAsSuperUser();
            // The lambda queries the list again on each call, so the before and after values both
            // come from the database.
            Func<string> tracking = () =>
            {
                var listed = BizTalkTrackingBusinessService.GetApplicationTrackingList(environment).applicationTrackingList.Single(a => a.applicationName == application);
                return listed.receivePortsTracking + " " + listed.orchestrationTracking;
            };
            // Newly deployed artifacts start untracked; this baseline shows that the later change
            // comes from the two Set calls.
            Assert.Equal("NotTracked NotTracked", tracking());

            // The receive port's four tracking options are given by name in one comma-separated
            // string.
            BizTalkTrackingBusinessService.SetReceivePortTracking(new SetReceivePortTrackingRequest
            {
                context = context,
                receivePortNameList = new ArtifactTrackingList
                {
                    new ArtifactTracking { name = application + "In", trackingTypes = "BeforeReceivePipeline, AfterReceivePipeline, TrackPropertiesBeforeReceivePipeline, TrackPropertiesAfterReceivePipeline" }
                }
            });
            // The orchestration's tracking is given as a number string rather than as names.
            BizTalkTrackingBusinessService.SetOrchestrationTracking(new SetOrchestrationTrackingRequest
            {
                context = context,
                orchestrationNameList = new ArtifactTrackingList { new ArtifactTracking { name = application + ".Process", trackingTypes = "127" } }
            });

            // Each artifact now reads FullyTracked, so the settings saved through the catalog
            // reached the management database.
            Assert.Equal("FullyTracked FullyTracked", tracking());
        }

        // The receive locations plug-in with auto-correct on enables a disabled location that should be enabled, and the
        // catalog saves that in the management database.
        [Fact]
        public void ReceiveLocationEnabledByAutoCorrectIsSaved()
        {
            string application = DeployApplication();
            // The plug-in takes its own environment setting type, with PascalCase members, which
            // is separate from the business layer's setting.
            var environment = new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting { Id = AddEnvironment().ToString(), Name = "Group", MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "localhost" };
            // The location's name, port and address match what deployment creates (the address
            // checked at 116). With expectedState Enabled and setToExpectedState true, the
            // disabled location is a mismatch that the plug-in may correct.
            string config = MonitorConfigSerializer.Serialize(new Rl.MonitoringReceiveLocationCollection
            {
                new Rl.MonitoringReceiveLocation { name = application + "In.File", receivePortName = application + "In", address = @"C:\in\*.xml", isPrimary = true,
                    expectedState = Rl.ExpectedMonitoringState.Enabled, setToExpectedState = true, maxAutoCorrectRetry = 5 }
            }, PluginDataFormat.Xml);

            List<Issue> issues;
            bool isAutoCorrected;
            // The monitor is named "ReceiveLocations" under the Application group type for this
            // application. Issues and the correction flag come back through the out parameters.
            new SELVETRO.Plugin.App.ReceiveLocations.ReceiveLocationsMonitor().GetMonitorStatus(Guid.NewGuid(), environment, MonitorGroupType.Application, application,
                "ReceiveLocations", config, out issues, out isAutoCorrected, null);

            // If no correction happened, the failure message lists the issues that the plug-in
            // reported.
            Assert.True(isAutoCorrected, string.Join("\n", issues.Select(i => i.IssueDescription)));
            // Disabled is read back as a boxed bool, so a correction made only in memory would
            // fail this check.
            Assert.Equal(false, SqlOn("BizTalkMgmtDb", "SELECT Disabled FROM adm_ReceiveLocation WHERE Name = @p0", application + "In.File"));
        }

        // The group dashboard (AlertService GetGlobalAlarmStatus after its licence check) names, for each disk issue of
        // the group alarm's last run, the alarm whose Disks configuration holds that disk.
        [Fact]
        public void GroupDashboardGivesEachDiskIssueTheAlarmOfItsDisk()
        {
            var environment = RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            // The dashboard is enabled with the BizTalk artifact type before any alarm or run is
            // added.
            MonitoringDb.ManageBizTalkGroupDashboardConfiguration(new BizTalkGroupDashboardSettings { environmentId = environment.id, isDashboardEnabled = true, artifactTypes = "BizTalk" });
            // Each disk gets its own alarm. disk[0] + ":" turns "Data" into "D:" and "Logs" into
            // "L:".
            foreach (string disk in new[] { "Data", "Logs" })
            {
                // Empty strings and empty schedule objects fill members that alarm creation needs.
                var alarm = new UserAlarm { alarmId = Guid.NewGuid().ToString(), name = disk + " disk", commaSeparatedEmails = "", commaSeparatedSMSNumbers = "", eventId = "", daysOfWeek = new DaysOfWeek(), timeOfDays = new TimeOfDays() };
                MonitoringDb.CreateUserAlarm(environment, "TESTDOMAIN", "tester", alarm);
                // Each alarm's Disks monitor under group BTS01 holds only its own volume, so each
                // volume name maps to exactly one alarm.
                MonitoringDb.ManageAlertMonitorConfig("TESTDOMAIN", "tester", environment, alarm.alarmId, "BizTalk", "BTS01", "Disks",
                    MonitorConfigSerializer.Serialize(new Dk.MonitoringDisks { new Dk.MonitoringDisk { driveDeviceID = disk[0] + ":", driveLetter = disk[0] + ":", volumeName = disk, errorLevel = 10, warningLevel = 20 } }), out _);
            }
            // This constructor is public and takes the enriched environment, so no binding flags
            // are passed.
            object dashboard = Activator.CreateInstance(typeof(RestHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Alert.BizTalkGroupConfigurationManagement", true), environment);
            // This call runs once before any run is stored, ahead of the lookup of the group alarm
            // by name below.
            Call(dashboard, "GetBizTalkGroupLatestData");
            // The issues' artifactName values are the volume names set in the alarms' disk
            // configurations, so each issue can be matched to an alarm.
            var run = new MonitorGroupData
            {
                name = "BizTalk", monitorStatus = BE.MonitorStatus.Critical, monitorGroups = new MonitorGroups { new MonitorGroup { name = "BTS01", monitorStatus = BE.MonitorStatus.Critical, monitors = new Monitors {
                    new BE.Monitor { name = "Disks", monitorStatus = BE.MonitorStatus.Critical, issues = new Issues {
                        new BE.Issue { artifactName = "Data", type = BE.IssueType.Error, description = "Data(D:) is below the error level" },
                        new BE.Issue { artifactName = "Logs", type = BE.IssueType.Warning, description = "Logs(L:) is below the warning level" } } } } } }
            };
            // The run is stored as the group alarm's latest execution, with its result serialized
            // to XML.
            Sql("INSERT INTO selvetro_alert_MonitorExecution ([ExecutionId],[EnvironmentId],[AlarmId],[MonitorGroupType],[MonitorStatus],[ExecutionResult],[LastExecutionTime]) VALUES (NEWID(),@p0,@p1,'BizTalk','Critical',@p2,GETUTCDATE())",
                Guid.Parse(environment.id), Guid.Parse(MonitoringDb.CheckAlarmExistorNot("BizTalk Group Alarm", environment.id)), XmlSerializerHelper.Serialize(run).OuterXml);

            // The second call reads the stored run back and adds the alarm names.
            var data = (MonitoringDataList)Call(dashboard, "GetBizTalkGroupLatestData");

            // Each Single unwraps one level: one dashboard entry, one monitor group and one
            // monitor.
            var issues = Assert.Single(Assert.Single(Assert.Single(data).monitorGroupData.monitorGroups).monitors).issues;
            // Each issue is named after the alarm whose configuration holds its volume, for
            // example Data gives "Data disk".
            Assert.Equal(new[] { "Data: Data disk", "Logs: Logs disk" }, issues.Select(i => i.artifactName + ": " + i.alarmName));
        }
    }
}
