using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using Xunit;

namespace RenreTro.Tests
{
    // The analytics service's (031) jobs, run by their activity (BaseActivity) as AnalyticsService runs them, on the
    // SQL Server stand-in. The service reads its connection string from RenreTro.Analytics.exe.config, so the
    // activity runs in an application domain that has that configuration, as in the service's own process.
    public class AnalyticsJobTests
    {
        private const string Product = "Data Source=localhost;Initial Catalog=RenreTro;Integrated Security=SSPI";
        private const string Mgmt = "Data Source=localhost;Initial Catalog=BizTalkMgmtDb;Integrated Security=SSPI";

        // Mapping: an unlicensed environment is not mapped; behind the licence check the job stores each link of the
        // management database once, however often it runs, and links that share a port or orchestration are one flow.
        [Fact]
        public void MappingJobStoresTheMessageFlowsOfTheManagementDatabase()
        {
            Guid env = Guid.NewGuid(), rp = Guid.NewGuid(), orch = Guid.NewGuid(), sp = Guid.NewGuid(), copy = Guid.NewGuid(), rp2 = Guid.NewGuid(), sp3 = Guid.NewGuid();
            string n = env.ToString("N").Substring(0, 8);
            Sql(Product, @"INSERT INTO selvetro_admin_BizTalkEnvironment (EnvironmentId, Name, BizTalkMgmtSqlInstance, BizTalkMgmtDb, IsActive, EnvironmentHash, LastAccessed)
                           VALUES (@env, @n, 'localhost', 'BizTalkMgmtDb', 1, @n, GETUTCDATE());
                           IF NOT EXISTS (SELECT 1 FROM selvetro_analytics_ha WHERE RegisteredServer = @machine)
                               INSERT INTO selvetro_analytics_ha (Id, RegisteredServer, CurrentlyActive) VALUES (NEWID(), @machine, 1);
                           UPDATE selvetro_analytics_ha SET CurrentlyActive = CASE WHEN RegisteredServer = @machine THEN 1 ELSE 0 END;
                           UPDATE selvetro_analytics_service SET IsPaused = 0 WHERE ServiceType = 'MappingActivity'",
                ("@env", env), ("@n", "Map" + n), ("@machine", Environment.MachineName));
            Sql(Mgmt, @"DECLARE @app int, @asm int, @pl int, @rp int, @rp2 int, @sp int, @orch int, @pt int;
                        INSERT INTO bts_application (nvcName) VALUES (@n); SET @app = SCOPE_IDENTITY();
                        INSERT INTO bts_assembly (nvcName, nvcVersion, nvcFullName, nApplicationID) VALUES (@n, '1.0.0.0', @n, @app); SET @asm = SCOPE_IDENTITY();
                        INSERT INTO bts_pipeline (Name) VALUES ('PassThru'); SET @pl = SCOPE_IDENTITY();
                        INSERT INTO bts_receiveport (uidGUID, nvcName, nApplicationID) VALUES (@rpUid, @n + 'In', @app); SET @rp = SCOPE_IDENTITY();
                        INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, ReceivePipelineId) VALUES (@n + 'InFile', @rp, @pl);
                        INSERT INTO bts_receiveport (uidGUID, nvcName, nApplicationID) VALUES (@rp2Uid, @n + 'In2', @app); SET @rp2 = SCOPE_IDENTITY();
                        INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, ReceivePipelineId) VALUES (@n + 'In2File', @rp2, @pl);
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID) VALUES (@spUid, @n + 'Out', @app, @pl); SET @sp = SCOPE_IDENTITY();
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID, nvcFilter)
                            VALUES (@copyUid, @n + 'Copy', @app, @pl, '<Filter><Group><Statement Property=""BTS.ReceivePortName"" Operator=""0"" Value=""' + @n + 'In"" /></Group></Filter>');
                        INSERT INTO bts_sendport (uidGUID, nvcName, nApplicationID, nSendPipelineID, nvcFilter)
                            VALUES (@sp3Uid, @n + 'Out2', @app, @pl, '<Filter><Group><Statement Property=""BTS.ReceivePortName"" Operator=""0"" Value=""' + @n + 'In2"" /></Group></Filter>');
                        INSERT INTO bts_orchestration (uidGUID, nAssemblyID, nvcFullName) VALUES (@orchUid, @asm, @n + '.Process'); SET @orch = SCOPE_IDENTITY();
                        INSERT INTO bts_porttype DEFAULT VALUES; SET @pt = SCOPE_IDENTITY();
                        INSERT INTO bts_orchestration_port (nOrchestrationID, nPortTypeID, nPolarity, nvcName) VALUES (@orch, @pt, 2, 'Receive');
                        INSERT INTO bts_orchestration_port_binding (nOrcPortID, nReceivePortID) VALUES (SCOPE_IDENTITY(), @rp);
                        INSERT INTO bts_orchestration_port (nOrchestrationID, nPortTypeID, nPolarity, nvcName) VALUES (@orch, @pt, 1, 'Send');
                        INSERT INTO bts_orchestration_port_binding (nOrcPortID, nSendPortID) VALUES (SCOPE_IDENTITY(), @sp)",
                ("@n", n), ("@rpUid", rp), ("@rp2Uid", rp2), ("@spUid", sp), ("@copyUid", copy), ("@sp3Uid", sp3), ("@orchUid", orch));

            string folder = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain service = AppDomain.CreateDomain("RenreTro.Analytics", null, new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "RenreTro.Analytics.exe.config") });
            try
            {
                var run = (MappingRun)service.CreateInstanceAndUnwrap(typeof(MappingRun).Assembly.FullName, typeof(MappingRun).FullName);
                run.Tick();
                Assert.Equal(1, Count("SELECT COUNT(*) FROM selvetro_analytics_service WHERE ServiceType = 'MappingActivity' AND LastExecutionTime IS NOT NULL", env));
                Assert.Equal(0, Count("SELECT COUNT(*) FROM selvetro_analytics_flows WHERE EnvironmentId = @env", env));

                Assert.True(run.MapBehindTheLicenceCheck(env) >= 4);
                run.MapBehindTheLicenceCheck(env);
            }
            finally
            {
                AppDomain.Unload(service);
            }

            var links = new Dictionary<string, Guid>();
            int rows = 0;
            using (var connection = new SqlConnection(Product))
            using (var command = new SqlCommand("SELECT fromUidServiceId, toUidServiceId, fromServiceType, toServiceType, toPortName, flowUid FROM selvetro_analytics_flows WHERE EnvironmentId = @env AND fromUidServiceId IN (@rp, @orch, @rp2)", connection))
            {
                command.Parameters.AddWithValue("@env", env);
                command.Parameters.AddWithValue("@rp", rp);
                command.Parameters.AddWithValue("@orch", orch);
                command.Parameters.AddWithValue("@rp2", rp2);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        links[string.Join(" ", reader[0], reader[1], reader[2], reader[3], reader[4])] = reader.GetGuid(5);
                        rows++;
                    }
                }
            }
            Guid flow = links[string.Join(" ", rp, orch, "Pipeline", "Orchestration", "Receive")];
            Assert.Equal(4, rows);
            Assert.Equal(4, links.Count);
            Assert.Equal(flow, links[string.Join(" ", orch, sp, "Orchestration", "Pipeline", n + "Out")]);
            Assert.Equal(flow, links[string.Join(" ", rp, copy, "Pipeline", "Pipeline", n + "Copy")]);
            Assert.NotEqual(flow, links[string.Join(" ", rp2, sp3, "Pipeline", "Pipeline", n + "Out2")]);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM selvetro_analytics_flows_list WHERE EnvironmentId = @env AND flowUid = @flow", env, flow));
            Assert.Equal(2, Count("SELECT COUNT(*) FROM selvetro_analytics_tracking_progress WHERE EnvironmentId = @env AND Exception IS NULL", env));
        }

        // Runs inside the service's application domain.
        public class MappingRun : MarshalByRefObject
        {
            private readonly Type activityType = Assembly.Load("RenreTro.Analytics").GetType("Zalvofen.RenreTro.Analytics.ActivitiesMain.MappingActivity");
            private readonly object activity;

            public MappingRun()
            {
                activity = Activator.CreateInstance(activityType, true);
            }

            // One tick of the timer, as AnalyticsService starts and stops the activity.
            public void Tick()
            {
                activityType.GetMethod("StartActivity").Invoke(activity, new object[] { 3600000, 60000 });
                activityType.GetMethod("TimerElapsed").Invoke(activity, new object[] { null, null });
                activityType.GetMethod("StopActivity").Invoke(activity, null);
            }

            // The job's work for one environment, which Execute does for each licensed environment.
            public int MapBehindTheLicenceCheck(Guid environmentId)
            {
                object job = activityType.GetField("activityImpl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(activity);
                return (int)job.GetType().GetMethod("MapEnvironment", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(job, new object[] { environmentId, Guid.NewGuid() });
            }
        }

        private static void Sql(string connectionString, string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                foreach (var parameter in parameters)
                {
                    command.Parameters.AddWithValue(parameter.Name, parameter.Value);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static int Count(string sql, Guid environmentId, Guid flowUid = default(Guid))
        {
            using (var connection = new SqlConnection(Product))
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@env", environmentId);
                command.Parameters.AddWithValue("@flow", flowUid);
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }
}
