using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.DatabaseSize;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;
using SELVETRO.Plugin.SqlJobs;
using SELVETRO.Plugin.SqlJobs.Common.EntityObjects;
using Xunit;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using BizTalkMgmtDb = Zalvofen.RenreTro.BusinessService.Managers.Database.BizTalkMgmtDb;
using BusinessDatabaseManager = Zalvofen.RenreTro.BusinessService.Managers.Database.DatabaseManager;
using Q = Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    // The hosts' databases on the SQL Server stand-in (msdb, the integration server's management and message box databases),
    // reached as the plug-ins and the business layer reach them: by the instance and database names they are given.
    public class HostDatabaseTests
    {
        private static readonly SELVETRO.Plugin.Common.BizTalkEnvironmentSetting Environment = new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting
        {
            Id = Guid.NewGuid().ToString(), Name = "Test", MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "localhost"
        };

        // A disabled job whose last run failed, expected enabled and succeeded with auto-correct on: both are reported,
        // and the job is enabled on the instance (sp_update_job).
        [Fact]
        public void SqlJobsReportsAJobsStateAndEnablesIt()
        {
            Guid job = Guid.NewGuid();
            string name = "Job" + job.ToString("N");
            Sql("msdb", @"INSERT INTO sysjobs (job_id, name, enabled, description, owner) VALUES (@p0, @p1, 0, 'Nightly load', 'sa');
                          INSERT INTO sysjobhistory (job_id, step_id, run_status, run_date, run_time) VALUES (@p0, 0, 1, 20240101, 10000), (@p0, 0, 0, 20240102, 10000)",
                job, name);
            var config = MonitorConfigSerializer.Serialize(new MonitoringSqlJobs
            {
                new MonitoringSqlJob
                {
                    name = name, owner = "sa", description = "Nightly load", enabled = true, lastRunOutcome = SqlJobLastRunOutcome.Succeeded,
                    expectedState = ExpectedSqlJobState.Enabled, expectedOutcome = ExpectedSqlJobLastRunOutcome.Succeeded, setToExpectedState = true, maxAutoCorrectRetry = 5
                }
            }, PluginDataFormat.Json);

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new NTServicesMonitor()).GetMonitorStatus(Guid.NewGuid(), Environment, MonitorGroupType.SqlServerInstance, "localhost", "SqlJobs",
                config, out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            Assert.Contains(issues, i => i.ArtifactName == name && i.IssueDescription.Contains("Current State (Disabled)"));
            Assert.Contains(issues, i => i.ArtifactName == name && i.IssueDescription.Contains("outcome for SQL job (Failed)"));
            Assert.True(isAutoCorrected);
            Assert.Equal(1, Convert.ToInt32(Sql("msdb", "SELECT enabled FROM sysjobs WHERE job_id = @p0", job)));
        }

        // The data file of a database on the instance has a size: more than 0 KB is reported, more than 1 GB is not.
        [Fact]
        public void DatabaseSizeReportsTheSizeOfADatabase()
        {
            Func<IssueType, DatabaseSizeSuffix, DatabaseSizeThresholdCondition> over = (type, suffix) => new DatabaseSizeThresholdCondition
            {
                id = Guid.NewGuid(), IssueType = type, metric = DatabaseSizeThresholdMetric.DataFileSize, thresholdOperator = DatabaseSizeThresholdOperator.IsGreaterThan,
                expectedValue = suffix == DatabaseSizeSuffix.KB ? "0" : "1", sizeSuffix = suffix, additionalCondition = new DatabaseSizeAdditionalThresholdConditions()
            };
            var config = new MonitoringDatabaseSizes
            {
                new MonitoringDatabaseSize
                {
                    id = Guid.NewGuid(), sqlInstanceName = "localhost", databaseName = "master",
                    thresholdConditions = new DatabaseSizeThresholdConditions { over(IssueType.Error, DatabaseSizeSuffix.KB), over(IssueType.Warning, DatabaseSizeSuffix.GB) }
                }
            };

            List<Issue> issues;
            bool isAutoCorrected;
            var status = ((IB360MonitorPlugin)new DatabaseSizeMonitoring()).GetMonitorStatus(Guid.NewGuid(), Environment, MonitorGroupType.SqlServerInstance, "localhost",
                "Database Size", MonitorConfigSerializer.Serialize(config, PluginDataFormat.Xml), out issues, out isAutoCorrected, null);

            Assert.Equal(MonitorStatus.Critical, status);
            var issue = Assert.Single(issues);
            Assert.Equal(IssueType.Error, issue.IssueType);
            Assert.StartsWith("master - Data File Size(", issue.IssueDescription);
            Assert.True(double.Parse(issue.IssueDescription.Split('(', ' ')[5]) > 0);
        }

        // A suspended-instances query for one application, as the query service builds it (ServiceInstancesQueries), runs on the
        // message box that the environment's management database names, and returns the suspended instance of that application
        // only. The service itself lists the message boxes through WMI, which Mono cannot enumerate, and sits behind the licence
        // check, so the test starts at the query builder.
        [Fact]
        public void SuspendedInstancesQueryRunsOnTheEnvironmentsMessageBox()
        {
            Guid environment = Guid.NewGuid(), service = Guid.NewGuid(), host = Guid.NewGuid(), suspended = Guid.NewGuid(), active = Guid.NewGuid();
            string application = "App" + environment.ToString("N");
            Sql("RenreTro", @"INSERT INTO selvetro_admin_BizTalkEnvironment (EnvironmentId, Name, BizTalkMgmtSqlInstance, BizTalkMgmtDb, Sequence, IsActive)
                              VALUES (@p0, @p1, 'localhost', 'BizTalkMgmtDb', 1, 1)", environment, application.Substring(0, 11));
            Sql("BizTalkMgmtDb", @"IF NOT EXISTS (SELECT 1 FROM adm_MessageBox WHERE DBServerName = 'localhost' AND DBName = 'BizTalkMsgBoxDb')
                                       INSERT INTO adm_MessageBox (DBServerName, DBName, IsMasterMsgBox) VALUES ('localhost', 'BizTalkMsgBoxDb', 1)");
            Sql("BizTalkMsgBoxDb", @"INSERT INTO Modules (nvcName) VALUES (@p0);
                                     INSERT INTO Services (uidServiceID, nModuleID) VALUES (@p1, SCOPE_IDENTITY());
                                     INSERT INTO Applications (uidAppID, nvcApplicationName) VALUES (@p2, 'BizTalkServerApplication');
                                     INSERT INTO Instances (uidInstanceID, uidServiceID, uidAppOwnerID, nState, nvcErrorID, dtSuspendTimeStamp)
                                     VALUES (@p3, @p1, @p2, 4, '0xC0C01B4C', GETUTCDATE()), (@p4, @p1, @p2, 2, NULL, NULL)",
                application, service, host, suspended, active);

            var setting = EnvironmentDb.GetConfiguredEnvironment(environment.ToString());
            var filter = new Q.CompositeFilter
            {
                filterDescriptorCollection = new Q.FilterDescriptorCollection
                {
                    new Q.FilterDescriptor { member = "Application Name", memberType = Q.FilterMemberType.String, filterOperator = Q.FilterOperator.IsEqualTo, value = application }
                }
            };
            Type queries = typeof(EnvironmentDb).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.Database.Queries.ServiceInstancesQueries", true);
            object parameter = Call(queries, "GetParametersForServiceInstances", null, Q.QueryType.SuspendedServiceInstances, filter, new Dictionary<Guid, string>(), 50);
            var command = (SqlCommand)Call(queries, "GetSqlCommand", null, parameter);
            var messageBoxes = (List<KeyValuePair<string, string>>)Call(typeof(BizTalkMgmtDb), "GetMessageBoxes", new BizTalkMgmtDb(setting));

            var instances = messageBoxes.SelectMany(box => new BusinessDatabaseManager().ExecuteSQLQuery(box.Key, box.Value, command).Rows.Cast<DataRow>())
                .Select(row => (Guid)row["uidInstanceID"]).Distinct().ToList();

            Assert.Equal(new[] { suspended }, instances);
        }

        private static object Call(Type type, string method, object target, params object[] arguments)
        {
            return type.GetMethod(method, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
        }

        private static object Sql(string database, string sql, params object[] values)
        {
            using (var connection = new SqlConnection("Data Source=localhost;Initial Catalog=" + database + ";Integrated Security=SSPI"))
            using (var command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
