using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.BizTalk.B2B.PartnerManagement;
using Xunit;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace RenreTro.Tests
{
    // Performance data, throttling and the EDI/ESB settings on the product database (the SQL Server stand-in): written
    // by the analytics service's (031) jobs or 032's business layer, read back through 032's data layer as the REST
    // services (AnalyticsDataService, EDIManagementService, AdminService) read it behind their licence checks.
    public class ProductDatabaseAnalyticsTests
    {
        private const string ConnectionString = "Data Source=localhost;Initial Catalog=RenreTro;Integrated Security=True;Enlist=false";
        private static readonly Assembly Business = typeof(EnvironmentDb).Assembly, Analytics = typeof(PerfCounter).Assembly;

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
            Sql("IF NOT EXISTS (SELECT 1 FROM selvetro_analytics_ha WHERE RegisteredServer=@p0) INSERT INTO selvetro_analytics_ha ([Id],[RegisteredServer],[CurrentlyActive]) VALUES (NEWID(),@p0,1);" +
                "UPDATE selvetro_analytics_ha SET CurrentlyActive = CASE WHEN RegisteredServer=@p0 THEN 1 ELSE 0 END, LastLiveTiming = GETUTCDATE();" +
                "UPDATE selvetro_analytics_service SET IsPaused = 0 WHERE ServiceType = 'PerfDataActivity'", Environment.MachineName);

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

        private static object New(Assembly assembly, string type, params object[] args) =>
            Activator.CreateInstance(assembly.GetType(type, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);

        // A member of the product's code (non-public ones too), static when target is a Type; null arguments match any type.
        private static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo member = Array.Find(type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), m => m.Name == method &&
                m.GetParameters().Length == args.Length && Array.TrueForAll(m.GetParameters(), p => args[p.Position] == null || p.ParameterType.IsInstanceOfType(args[p.Position])));
            try
            {
                return member.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static Guid AddEnvironment()
        {
            Guid environment = Guid.NewGuid();
            Sql("INSERT INTO selvetro_admin_BizTalkEnvironment ([EnvironmentId],[Name],[BizTalkMgmtSqlInstance],[BizTalkMgmtDb],[Sequence],[IsActive]) VALUES (@p0,@p1,'localhost','BizTalkMgmtDb',1,1)",
                environment, "Env" + environment.ToString("N").Substring(0, 8));
            return environment;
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
