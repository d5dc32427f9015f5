using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Microsoft.BizTalk.B2B.PartnerManagement;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace RenreTro.Tests
{
    // Performance data, message flows, throttling and the EDI/ESB settings on the product database (the SQL Server
    // stand-in): written by the analytics service's (031) jobs or 032's business layer, read back through 032's data
    // layer as the REST services (AnalyticsDataService, EDIManagementService, AdminService) read it behind their licence checks.
    [Collection("Configured environments")]
    public class ProductDatabaseAnalyticsTests
    {
        private static readonly Assembly Business = typeof(EnvironmentDb).Assembly, Analytics = typeof(PerfCounter).Assembly;

        // The service's start, as OnStart runs it: the tracking-data job's start reads the group (adm_Group) of every
        // configured environment for its tracking database, and every job is left started (each marks its row running).
        // An environment naming a management database that the stand-in does not hold stops the start, as the code does;
        // the BHM test (same collection) leaves one, so such environments are pointed at the group's first. The jobs'
        // first ticks are set far off, so that none runs while the test looks.
        [Fact]
        public void ServiceStartLeavesEveryJobStarted()
        {
            AddEnvironment();
            Sql("UPDATE selvetro_admin_BizTalkEnvironment SET BizTalkMgmtDb = 'BizTalkMgmtDb' WHERE BizTalkMgmtDb <> 'BizTalkMgmtDb'");
            ActivateAnalytics("TrackingDataActivity");
            Analytics.GetType("Zalvofen.RenreTro.Analytics.Utility.Common.Constants", true)
                .GetField("ACTIVITY_DEFAULT_DUE_TIME", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, int.MaxValue / 2);
            DateTime before = DateTime.UtcNow.AddSeconds(-1);
            var service = new Zalvofen.RenreTro.Analytics.AnalyticsService();

            service.Start();
            try
            {
                Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_service WHERE IsRunning = 0 OR StartedTime < @p0", before));
            }
            finally
            {
                service.Stop();
            }
        }

        // The heartbeat's stop removes this machine's failover row by a LINQ to SQL delete, which finds the row by every
        // column it read, the last live time (datetime) among them.
        [Fact]
        public void HeartbeatStopRemovesThisMachinesFailoverRow()
        {
            ActivateAnalytics("HeartBeatActivity");
            Sql("UPDATE selvetro_analytics_ha SET LastLiveTiming = '2024-05-06 07:08:09.457' WHERE RegisteredServer=@p0", Environment.MachineName);

            Call(Activator.CreateInstance(Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesImpl.HeartBeat.HeartBeatActivityImpl", true), true), "Dispose");

            Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_ha WHERE RegisteredServer=@p0", Environment.MachineName));
        }

        // A tick whose job throws (the artifact job meets an environment that is no longer active, which its licence
        // lookup does not find) leaves the activity's timer running, so the job runs again on the next tick.
        [Fact]
        public void ActivityTimerRunsOnAfterATickWhoseJobThrows()
        {
            Guid inactive = AddEnvironment();
            Sql("UPDATE selvetro_admin_BizTalkEnvironment SET IsActive = 0 WHERE EnvironmentId=@p0", inactive);
            ActivateAnalytics("ArtifactTrackerActivity");
            object activity = Activator.CreateInstance(Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesMain.ArtifactTrackerActivity", true), true);
            Call(activity, "StartActivity", int.MaxValue, 60000);
            try
            {
                Assert.ThrowsAny<Exception>(() => Call(activity, "TimerElapsed", null, null));
                Assert.True(((System.Timers.Timer)activity.GetType().GetProperty("Timer").GetValue(activity)).Enabled);
            }
            finally
            {
                Call(activity, "StopActivity");
                Sql("DELETE FROM selvetro_admin_BizTalkEnvironment WHERE EnvironmentId=@p0", inactive);
            }
        }

        // A monthly report on day 31 runs on the last day of a shorter month, and a run on 31 March reports from the
        // previous run on 28 February.
        [Fact]
        public void MonthlyReportOnDay31RunsOnTheLastDayOfShorterMonths()
        {
            object job = Activator.CreateInstance(Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesImpl.Reporting.ReportingActivityImpl", true), true);
            var schedule = new ReportingSchedule { scheduleType = (long)SchedulerType.Monthly, monthlyScheduleDate = 31, scheduleTime = "090000" };

            Assert.Equal(20230430090000L, (long)Call(job, "GetNextRunTime", schedule, new DateTime(2023, 4, 10, 8, 0, 0), false));
            Assert.Equal(20230630090000L, (long)Call(job, "GetNextRunTime", schedule, new DateTime(2023, 5, 31, 10, 0, 0), true));
            Assert.Equal(20230228090000L, (long)Call(job, "GetPreviousRunTime", schedule, new DateTime(2023, 3, 31, 9, 0, 0)));
        }

        // The performance job expands the counter of each monitored server into the environment's counters; without a
        // licence it collects nothing, and behind the check it stores each counter's value, which
        // GetPerformanceMetricData serves by the counter's friendly names. (Mono reads a remote server's counters as 0.)
        [Fact]
        public void PerformanceCounterOfAMonitoredServerIsCollectedAndServedAsMetricData()
        {
            Guid environment = AddEnvironment();
            string n = environment.ToString("N").Substring(0, 8), server = "perf" + n, type = "Type" + n;
            EnvironmentDb.SetMoniteredServers(new MoniteredServersList { new MoniteredServer { serverName = server, type = type } }, environment.ToString());
            Sql("INSERT INTO selvetro_perf_PerfCounter ([CategoryName],[InstanceName],[CounterName],[Type]) VALUES ('Processor','_Total','% Processor Time',@p0);" +
                "INSERT INTO selvetro_perf_CounterFriendlyNames ([Category],[Counter],[Type],[CategoryFriendlyName],[CounterFriendlyName],[Unit]) VALUES ('Processor','% Processor Time','Server',@p1,@p2,'%')", type, "Cpu" + n, "Load" + n);
            ActivateAnalytics("PerfDataActivity");

            Type activityType = Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesMain.PerfDataActivityV2", true);
            object activity = Activator.CreateInstance(activityType, true), job = activityType.GetField("activityImpl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(activity);
            DateTime before = DateTime.UtcNow.AddMinutes(-1);
            Call(activity, "StartActivity", 3600000, 60000);
            try
            {
                Call(activity, "TimerElapsed", null, null);
                int counter = (int)Sql("SELECT Id FROM selvetro_perf_PerfCounter_Expanded WHERE EnvironmentId=@p0 AND ServerName=@p1 AND CounterName='% Processor Time' AND InstanceName='_Total'", environment, server);
                Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_perf_PerfCounter_Data WHERE PerfCounterExpandedId=@p0", counter));

                // LoadPerfCounterData's work for a licensed environment, then the collection.
                ((List<PerfCounter>)job.GetType().GetField("counters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(job))
                    .Add(new PerfCounter(environment, counter, server, "Processor", "_Total", "% Processor Time", PerfCounterType.Snapshot, "%"));
                Call(job, "CollectAndStorePerfCounterData");
            }
            finally
            {
                Call(activity, "StopActivity");
            }

            var range = new DateTimeRange { from = before.ToString("s"), to = DateTime.UtcNow.AddMinutes(1).ToString("s"), range = "custom" };
            var data = (MetricDataPoints)Call(typeof(EnvironmentDb), "GetPerformanceMetricData", environment.ToString(), range,
                new Metric { type = "Server", category = "Cpu" + n, counter = "Load" + n, serverName = server, instance = new MetricItem { name = "_Total" } });
            Assert.Equal("%", data.unit);
            Assert.Single(data.dataPoints);
        }

        // Two averaging counters of one name (as two expanded rows of one counter load) are each sampled by the
        // one-second collector, so each reports the mean of its own samples. (A counter of this machine: Mono reads a
        // remote server's counters as 0.)
        [Fact]
        public void AveragingCountersOfTheSameNameAreEachSampled()
        {
            Guid environment = Guid.NewGuid();
            var first = new PerfCounter(environment, 1, ".", "Mono Memory", "", "Total Physical Memory", PerfCounterType.Average, "bytes");
            var second = new PerfCounter(environment, 2, ".", "Mono Memory", "", "Total Physical Memory", PerfCounterType.Average, "bytes");
            try
            {
                System.Threading.Thread.Sleep(2500);
                Assert.True((float)Call(first, "get_Value") > 0);
                Assert.True((float)Call(second, "get_Value") > 0);
            }
            finally
            {
                first.Dispose();
                second.Dispose();
            }
        }

        // Mapping: an unlicensed environment is not mapped; behind the licence check the job stores each link of the
        // management database once, however often it runs, and links that share a port or orchestration are one flow.
        // The service reads its connection string from RenreTro.Analytics.exe.config, so the activity runs in an
        // application domain that has that configuration, as in the service's own process.
        [Fact]
        public void MappingJobStoresTheMessageFlowsOfTheManagementDatabase()
        {
            Guid env = AddEnvironment(), rp = Guid.NewGuid(), orch = Guid.NewGuid(), sp = Guid.NewGuid(), copy = Guid.NewGuid(), rp2 = Guid.NewGuid(), sp3 = Guid.NewGuid();
            string n = env.ToString("N").Substring(0, 8);
            ActivateAnalytics("MappingActivity");
            SqlOn("BizTalkMgmtDb", @"DECLARE @app int, @asm int, @pl int, @rp int, @rp2 int, @sp int, @orch int, @pt int;
                        INSERT INTO bts_application (nvcName) VALUES (@p0); SET @app = SCOPE_IDENTITY();
                        INSERT INTO bts_assembly (nvcName, nvcVersion, nvcFullName, nApplicationID) VALUES (@p0, '1.0.0.0', @p0, @app); SET @asm = SCOPE_IDENTITY();
                        INSERT INTO bts_pipeline (Name, nAssemblyID) VALUES ('PassThru', @asm); SET @pl = SCOPE_IDENTITY();
                        INSERT INTO bts_receiveport (uidGUID, nvcName, nApplicationID) VALUES (@p1, @p0 + 'In', @app); SET @rp = SCOPE_IDENTITY();
                        INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, ReceivePipelineId) VALUES (@p0 + 'InFile', @rp, @pl);
                        INSERT INTO bts_receiveport (uidGUID, nvcName, nApplicationID) VALUES (@p2, @p0 + 'In2', @app); SET @rp2 = SCOPE_IDENTITY();
                        INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, ReceivePipelineId) VALUES (@p0 + 'In2File', @rp2, @pl);
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID) VALUES (@p3, @p0 + 'Out', @app, @pl); SET @sp = SCOPE_IDENTITY();
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID, nvcFilter)
                            VALUES (@p4, @p0 + 'Copy', @app, @pl, '<Filter><Group><Statement Property=""BTS.ReceivePortName"" Operator=""0"" Value=""' + @p0 + 'In"" /></Group></Filter>');
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID, nvcFilter)
                            VALUES (@p5, @p0 + 'Out2', @app, @pl, '<Filter><Group><Statement Property=""BTS.ReceivePortName"" Operator=""0"" Value=""' + @p0 + 'In2"" /></Group></Filter>');
                        INSERT INTO bts_orchestration (uidGUID, nAssemblyID, nvcFullName) VALUES (@p6, @asm, @p0 + '.Process'); SET @orch = SCOPE_IDENTITY();
                        INSERT INTO bts_porttype DEFAULT VALUES; SET @pt = SCOPE_IDENTITY();
                        INSERT INTO bts_orchestration_port (nOrchestrationID, nPortTypeID, nPolarity, nvcName) VALUES (@orch, @pt, 2, 'Receive');
                        INSERT INTO bts_orchestration_port_binding (nOrcPortID, nReceivePortID) VALUES (SCOPE_IDENTITY(), @rp);
                        INSERT INTO bts_orchestration_port (nOrchestrationID, nPortTypeID, nPolarity, nvcName) VALUES (@orch, @pt, 1, 'Send');
                        INSERT INTO bts_orchestration_port_binding (nOrcPortID, nSendPortID) VALUES (SCOPE_IDENTITY(), @sp)",
                n, rp, rp2, sp, copy, sp3, orch);

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain service = AppDomain.CreateDomain("RenreTro.Analytics", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "RenreTro.Analytics.exe.config") });
            try
            {
                var run = (MappingRun)service.CreateInstanceAndUnwrap(typeof(MappingRun).Assembly.FullName, typeof(MappingRun).FullName);
                run.Tick();
                Assert.Equal(1, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_service WHERE ServiceType = 'MappingActivity' AND LastExecutionTime IS NOT NULL"));
                Assert.Equal(0, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_flows WHERE EnvironmentId=@p0", env));

                Assert.True(run.MapBehindTheLicenceCheck(env) >= 4);
                run.MapBehindTheLicenceCheck(env);
            }
            finally
            {
                AppDomain.Unload(service);
            }

            Func<Guid, Guid, string, string, string, object> flowOf = (from, to, fromType, toType, port) => Sql("SELECT flowUid FROM selvetro_analytics_flows " +
                "WHERE EnvironmentId=@p0 AND fromUidServiceId=@p1 AND toUidServiceId=@p2 AND fromServiceType=@p3 AND toServiceType=@p4 AND toPortName=@p5", env, from, to, fromType, toType, port);
            Guid flow = Assert.IsType<Guid>(flowOf(rp, orch, "Pipeline", "Orchestration", "Receive"));
            Assert.Equal(4, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_flows WHERE EnvironmentId=@p0 AND fromUidServiceId IN (@p1, @p2, @p3)", env, rp, orch, rp2));
            Assert.Equal(flow, flowOf(orch, sp, "Orchestration", "Pipeline", n + "Out"));
            Assert.Equal(flow, flowOf(rp, copy, "Pipeline", "Pipeline", n + "Copy"));
            Assert.NotEqual(flow, Assert.IsType<Guid>(flowOf(rp2, sp3, "Pipeline", "Pipeline", n + "Out2")));
            Assert.Equal(1, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_flows_list WHERE EnvironmentId=@p0 AND flowUid=@p1", env, flow));
            Assert.Equal(2, (int)Sql("SELECT COUNT(*) FROM selvetro_analytics_tracking_progress WHERE EnvironmentId=@p0 AND Exception IS NULL", env));
        }

        // Runs inside the service's application domain.
        public class MappingRun : MarshalByRefObject
        {
            private readonly object activity = Activator.CreateInstance(Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesMain.MappingActivity", true), true);

            // One tick of the timer, as AnalyticsService starts and stops the activity.
            public void Tick() => Product.Tick(activity);

            // The job's work for one environment, which Execute does for each licensed environment.
            public int MapBehindTheLicenceCheck(Guid environmentId) =>
                (int)Call(activity.GetType().GetField("activityImpl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(activity), "MapEnvironment", environmentId, Guid.NewGuid());
        }

        // The throttling job's collection for a host instance (Execute hands it each instance of the group's hosts,
        // which it reads through the licensed group service): a started instance stores its publishing and delivery
        // states, a stopped one a warning; GetThrottlingData, GetThrottlingEnvironmentMatrix and the error list read them.
        // Mono reads the integration server's missing counters as 0, so the states are Off.
        [Fact]
        public void ThrottlingStatesAndWarningsOfHostInstancesAreReadBackByTheAnalyticsService()
        {
            Guid environment = AddEnvironment();
            string n = environment.ToString("N").Substring(0, 8), server = "srv" + n, host = "Host" + n, stopped = "Stopped" + n;
            var setting = new BizTalkEnvironmentSetting { id = environment.ToString(), name = "Env" + n };
            Type job = Analytics.GetType("Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling.ThrottlingActivityImpl", true);
            DateTime from = DateTime.UtcNow.AddMinutes(-1);
            Call(job, "CollectThrottlingPerfoCounters", new BizTalkHost { name = host, hostType = BizTalkHostType.InProcess, isReceiveHandlersPresent = true, isSendHandlersPresent = true }, setting,
                new BizTalkHostInstance { serverName = server, hostName = host, hostType = BizTalkHostType.InProcess, status = BizTalkHostInstanceStatus.Started });
            Call(job, "CollectThrottlingPerfoCounters", new BizTalkHost { name = stopped, hostType = BizTalkHostType.InProcess, isReceiveHandlersPresent = true }, setting,
                new BizTalkHostInstance { serverName = server, hostName = stopped, hostType = BizTalkHostType.InProcess, status = BizTalkHostInstanceStatus.Stopped });
            DateTime to = DateTime.UtcNow.AddMinutes(1);

            Type throttlingDb = Business.GetType("Zalvofen.RenreTro.BusinessService.Managers.B360Database.ThrottlingDb", true);
            foreach (var type in new[] { ThrottlingType.Publishing, ThrottlingType.Delivery })
            {
                Assert.Equal(0, Assert.Single((GraphPoints)Call(throttlingDb, "GetThrottlingDataNew", setting, server, host, type, from, to)).y);
                Assert.Equal(new[] { host }, (List<string>)Call(throttlingDb, "GetHostsWithThrottlingData", setting, from, to, type));
            }
            Assert.Null(Call(throttlingDb, "GetThrottlingErrorsNew", setting, server, host));
            var warning = Assert.Single((ThrottlingErrors)Call(throttlingDb, "GetThrottlingErrorsNew", setting, server, stopped));
            Assert.Equal(new object[] { "OX2000", "Warning", ThrottlingType.NotPresent }, new object[] { warning.errorCode, warning.errorText, warning.throttlingType });
        }

        // AddHostPartners behind its licence check: a partner that the environment's trading partner store lacks is
        // not added; one it has is stored, listed by GetHostPartners and removed by DeleteHostPartners.
        [Fact]
        public void HostPartnersOfAnEnvironmentAreAddedListedAndRemoved()
        {
            Guid environment = AddEnvironment();
            string env = environment.ToString(), partner = "Fabrikam" + environment.ToString("N").Substring(0, 8);
            BizTalkEnvironmentSetting setting = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(env);
            object partners = New(Business, "Zalvofen.RenreTro.BusinessService.EDIMgmt.EDIPartnerInformation", setting), ediDb = New(Business, "Zalvofen.RenreTro.BusinessService.Managers.B360Database.EdiDB");
            var hostPartners = new HostPartnersList { new HostPartner { partnerName = partner, description = "Host party" } };

            Assert.False((bool)Call(partners, "IsPartnerExists", partner));
            Type tpm = typeof(Partner).Assembly.GetType("Microsoft.BizTalk.B2B.PartnerManagement.TpmContext", true);
            ((IList)tpm.GetProperty("Partners").GetValue(Call(tpm, "Create", new SqlConnectionStringBuilder { DataSource = "localhost", InitialCatalog = "BizTalkMgmtDb" })))
                .Add(new Partner { Name = partner, HostPartner = true });
            Assert.True((bool)Call(partners, "IsPartnerExists", partner));
            Assert.True((bool)Call(ediDb, "AddHostPartners", hostPartners, env, @"DOMAIN\alice"));

            var listed = Assert.Single((HostPartnersList)Call(ediDb, "GetHostParntersLists", env));
            Assert.Equal(new[] { partner, "Host party" }, new[] { listed.partnerName, listed.description });
            Assert.True((bool)Call(ediDb, "DeleteHostPartners", hostPartners, env));
            Assert.Empty((HostPartnersList)Call(ediDb, "GetHostParntersLists", env));
        }

        // UpdateEsbExceptionDbConfig behind its licence check inserts the environment's ESB portal setting, then
        // updates it in place; GetEsbExceptionDbConfig reads it and the ESB portal takes its exception database from it.
        [Fact]
        public void EsbPortalSettingIsStoredUpdatedAndNamesTheExceptionDatabase()
        {
            string env = AddEnvironment().ToString();
            var portal = new ESBPortalSetting
            {
                esbDBConnectionString = "Data Source=localhost;Initial Catalog=EsbExceptionDb;Integrated Security=SSPI", esbSoapUrl = "http://esb/soap", esbWcfUrl = "http://esb/wcf",
                esbItinerarySoapUrl = "http://esb/itinerary/soap", esbItineraryWcfUrl = "http://esb/itinerary/wcf", esbHTTPReceiveLocationUrl = "", esbConfiguredHTTPReceiveLocations = "In"
            };
            Assert.Null(AdminDb.GetEsbExceptionDbConfig(env));

            Call(typeof(AdminDb), "UpdateEsbExceptionDbConfig", env, portal);
            portal.esbWcfUrl = "http://esb2/wcf";
            Call(typeof(AdminDb), "UpdateEsbExceptionDbConfig", env, portal);

            ESBPortalSetting stored = AdminDb.GetEsbExceptionDbConfig(env);
            Assert.Equal(new[] { portal.esbDBConnectionString, "http://esb/soap", "http://esb2/wcf", "http://esb/itinerary/soap", "http://esb/itinerary/wcf", "", "In" },
                new[] { stored.esbDBConnectionString, stored.esbSoapUrl, stored.esbWcfUrl, stored.esbItinerarySoapUrl, stored.esbItineraryWcfUrl, stored.esbHTTPReceiveLocationUrl, stored.esbConfiguredHTTPReceiveLocations });
            Assert.Equal(1, (int)Sql("SELECT COUNT(*) FROM selvetro_admin_EsbExceptionDb WHERE EnvironmentId=@p0", new Guid(env)));
            Assert.Equal(portal.esbDBConnectionString, Call(Business.GetType("Zalvofen.RenreTro.BusinessService.Managers.Database.EsbExceptionDb", true), "GetConnectionString", env));
        }

        // AdminService ValidateEsbPortalSetting's check (behind its licence check) reports a portal URL that is not an
        // absolute URL, or whose scheme no web request serves, as a bad URL and goes on to the other settings.
        [Fact]
        public void EsbPortalUrlsMalformedOrOfAnUnsupportedSchemeAreReportedAsBad()
        {
            var result = (ESBPortalSettingValidationResult)Call(Business.GetType("Zalvofen.RenreTro.BusinessService.Utility.AdminHelper", true), "ValidatePortalSetting",
                new ESBPortalSetting { esbSoapUrl = "esb/soap", esbWcfUrl = "esbwcf://esb/wcf", esbDBConnectionString = "" });

            Assert.False(result.isEsbSoapOnRampUrlGood || result.isEsbWcfOnRampUrlGood);
            Assert.EndsWith("ESB Database Connection String is mandatory, supplied value is null or empty", result.exceptionDetail);
        }

        // A message flow's pipeline node on a two-way receive port (EnvironmentDb's GetArtifactInfo, which GetFlowNodes calls)
        // reads the port's last stored binding: each receive location with its own address and pipelines.
        [Fact]
        public void FlowNodeOfATwoWayReceivePortReadsEachLocationFromItsBinding()
        {
            SignInAsSuperUser();
            Guid env = AddEnvironment();
            string port = "Port" + env.ToString("N").Substring(0, 8);
            Sql("INSERT INTO selvetro_analytics_artifact_versions ([Id],[EnvironmentId],[artifactName],[artifactType],[artifactId],[DateModified],[version],[bindingInformation],[appName]) " +
                "VALUES (NEWID(),@p0,@p1,'Receive Port',@p1,GETUTCDATE(),1,@p2,'Orders')", env, port,
                "<ReceivePort Name=\"" + port + "\" IsTwoWay=\"true\"><ReceiveLocations>" +
                "<ReceiveLocation Name=\"A\"><Address>http://a/</Address><ReceivePipeline Name=\"ReceiveA\" /><SendPipeline Name=\"SendA\" /></ReceiveLocation>" +
                "<ReceiveLocation Name=\"B\"><Address>http://b/</Address><ReceivePipeline Name=\"ReceiveB\" /><SendPipeline Name=\"SendB\" /></ReceiveLocation>" +
                "</ReceiveLocations><ApplicationName>Orders</ApplicationName></ReceivePort>");
            var setting = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(env.ToString());

            var artifact = (ArtifactInfo)Call(new EnvironmentDb(), "GetArtifactInfo", new FlowNodesData { serviceType = "Pipeline", portName = port, appName = "Orders" }, setting);

            Assert.Equal(new List<string> { "http://a/", "http://b/" }, artifact.receivePort.receiveLocations.ConvertAll(l => l.address));
            Assert.Equal(new List<string> { "ReceiveA", "ReceiveB" }, artifact.receivePort.receiveLocations.ConvertAll(l => l.receivePipeline.name));
        }

        // The ESB dashboard's hourly faults of one application (ESBManagementService's GetFaultCountOverTimeByAppService, behind
        // its licence check) from the environment's exception database: two services that fault in the same two hours
        // make one series each.
        [Fact]
        public void EsbFaultsOverTimeOfAnApplicationMakeOneSeriesPerService()
        {
            SignInAsSuperUser();
            string env = AddEnvironment().ToString(), application = "App" + env.Substring(0, 8);
            Call(typeof(AdminDb), "UpdateEsbExceptionDbConfig", env, new ESBPortalSetting
            {
                esbDBConnectionString = "Data Source=localhost;Initial Catalog=EsbExceptionDb;Integrated Security=SSPI", esbSoapUrl = "", esbWcfUrl = "",
                esbItinerarySoapUrl = "", esbItineraryWcfUrl = "", esbHTTPReceiveLocationUrl = "", esbConfiguredHTTPReceiveLocations = ""
            });
            DateTime now = DateTime.UtcNow;
            foreach (var hoursAgo in new[] { 2, 1 })
                foreach (var service in new[] { "Billing", "Orders" })
                    SqlOn("EsbExceptionDb", "INSERT INTO Fault (FaultID, Application, ServiceName, [DateTime]) VALUES (NEWID(), @p0, @p1, @p2)", application, service, now.AddHours(-hoursAgo));

            FaultCountOverTimeByService series = Zalvofen.RenreTro.BusinessService.V2.ESB.ESBStatistics.GetFaultCountOverTimeByAppService(
                now.AddHours(-3).ToString("yyyy-MM-dd'T'HH:mm:ss.fff"), application, env);

            Assert.Equal(new List<string> { "Billing", "Orders" }, series.ConvertAll(s => s.serviceName));
            Assert.All(series, s => Assert.Equal(2, s.faultOverTimeList.Count));
        }

        private static object New(Assembly assembly, string type, params object[] args) =>
            Activator.CreateInstance(assembly.GetType(type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);

        // This machine is the analytics service's active node, and the job's service type is not paused.
        private static void ActivateAnalytics(string serviceType) =>
            Sql("IF NOT EXISTS (SELECT 1 FROM selvetro_analytics_ha WHERE RegisteredServer=@p0) INSERT INTO selvetro_analytics_ha ([Id],[RegisteredServer],[CurrentlyActive]) VALUES (NEWID(),@p0,1);" +
                "UPDATE selvetro_analytics_ha SET CurrentlyActive = CASE WHEN RegisteredServer=@p0 THEN 1 ELSE 0 END, LastLiveTiming = GETUTCDATE();" +
                "UPDATE selvetro_analytics_service SET IsPaused = 0 WHERE ServiceType = @p1", Environment.MachineName, serviceType);
    }
}
