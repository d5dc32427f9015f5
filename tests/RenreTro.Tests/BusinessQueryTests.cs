using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using IdentityHelper = Zalvofen.RenreTro.BusinessService.Utility.IdentityHelper;

namespace RenreTro.Tests
{
    // The message-box and event log queries of 032's business layer.
    public class BusinessQueryTests
    {
        // A message-box search reaches the product database (the environment, the licence) before it builds its
        // query, so the rule it rests on is checked at the query builder (internal to the business layer): a
        // suspended-instances search offers exactly the two suspended statuses as values for its status filter.
        [Fact]
        public void SuspendedInstancesSearchOffersOnlyTheSuspendedStatuses()
        {
            var builderType = typeof(QueryRequest).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Query.QueryBuilder", true);
            object builder = Activator.CreateInstance(builderType, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new BizTalkEnvironmentSetting() }, null);

            var values = (ValueList)Call(builder, "GetValueListForProperty", QueryType.SuspendedServiceInstances, "Instance Status", false);

            Assert.Equal(new[] { "Suspended (Non-Resumable)", "Suspended (Resumable)" }, values);
        }

        // A suspended-instances query for one application, as the query service builds it (ServiceInstancesQueries), runs on the
        // message box that the environment's management database names, and returns the suspended instance of that application
        // only. The service itself lists the message boxes through WMI, which Mono cannot enumerate, and sits behind the licence
        // check, so the test starts at the query builder.
        [Fact]
        public void SuspendedInstancesQueryRunsOnTheEnvironmentsMessageBox()
        {
            Guid environment = AddEnvironment(), service = Guid.NewGuid(), host = Guid.NewGuid(), suspended = Guid.NewGuid(), active = Guid.NewGuid();
            string application = "App" + environment.ToString("N");
            SqlOn("BizTalkMgmtDb", @"IF NOT EXISTS (SELECT 1 FROM adm_MessageBox WHERE DBServerName = 'localhost' AND DBName = 'BizTalkMsgBoxDb')
                                         INSERT INTO adm_MessageBox (DBServerName, DBName, IsMasterMsgBox) VALUES ('localhost', 'BizTalkMsgBoxDb', 1)");
            SqlOn("BizTalkMsgBoxDb", @"INSERT INTO Modules (nvcName) VALUES (@p0);
                                       INSERT INTO Services (uidServiceID, nModuleID) VALUES (@p1, SCOPE_IDENTITY());
                                       INSERT INTO Applications (uidAppID, nvcApplicationName) VALUES (@p2, 'BizTalkServerApplication');
                                       INSERT INTO Instances (uidInstanceID, uidServiceID, uidAppOwnerID, nState, nvcErrorID, dtSuspendTimeStamp)
                                       VALUES (@p3, @p1, @p2, 4, '0xC0C01B4C', GETUTCDATE()), (@p4, @p1, @p2, 2, NULL, NULL)",
                application, service, host, suspended, active);

            var setting = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironment(environment.ToString());
            var filter = new CompositeFilter
            {
                filterDescriptorCollection = new FilterDescriptorCollection
                {
                    new FilterDescriptor { member = "Application Name", memberType = FilterMemberType.String, filterOperator = FilterOperator.IsEqualTo, value = application }
                }
            };
            Type queries = typeof(QueryRequest).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.Database.Queries.ServiceInstancesQueries", true);
            object parameter = Call(queries, "GetParametersForServiceInstances", QueryType.SuspendedServiceInstances, filter, new Dictionary<Guid, string>(), 50);
            var command = (SqlCommand)Call(queries, "GetSqlCommand", parameter);
            var messageBoxes = (List<KeyValuePair<string, string>>)Call(new BizTalkMgmtDb(setting), "GetMessageBoxes");

            var instances = messageBoxes.SelectMany(box => new DatabaseManager().ExecuteSQLQuery(box.Key, box.Value, command).Rows.Cast<DataRow>())
                .Select(row => (Guid)row["uidInstanceID"]).Distinct().ToList();

            Assert.Equal(new[] { suspended }, instances);
        }

        // BizTalkGroupService's GetSuspendedInstancesCount hands the message boxes the empty name for all applications
        // (it sits behind the licence check, so the test starts at the count it calls): two suspended instances, one of
        // an application, count two for all applications and one for the application.
        [Fact]
        public void SuspendedInstancesOfAllApplicationsAreCounted()
        {
            Guid environment = AddEnvironment(), service = Guid.NewGuid(), host = Guid.NewGuid();
            string application = "BLApp" + environment.ToString("N");
            SqlOn("BizTalkMgmtDb", @"IF NOT EXISTS (SELECT 1 FROM adm_MessageBox WHERE DBServerName = 'localhost' AND DBName = 'BizTalkMsgBoxDb')
                                         INSERT INTO adm_MessageBox (DBServerName, DBName, IsMasterMsgBox) VALUES ('localhost', 'BizTalkMsgBoxDb', 1)");
            var managementDb = new BizTalkMgmtDb(Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironment(environment.ToString()));
            int before = (int)Call(managementDb, "GetSuspendedInstancesCountInAllMessageBoxes", string.Empty, null);
            SqlOn("BizTalkMsgBoxDb", @"INSERT INTO Modules (nvcName) VALUES (@p0);
                                       INSERT INTO Services (uidServiceID, nModuleID) VALUES (@p1, SCOPE_IDENTITY());
                                       INSERT INTO Applications (uidAppID, nvcApplicationName) VALUES (@p2, 'BizTalkServerApplication');
                                       INSERT INTO Instances (uidInstanceID, uidServiceID, uidAppOwnerID, nState, dtSuspendTimeStamp)
                                       VALUES (NEWID(), @p1, @p2, 4, GETUTCDATE()), (NEWID(), NULL, @p2, 32, GETUTCDATE())",
                application, service, host);

            Assert.Equal(before + 2, (int)Call(managementDb, "GetSuspendedInstancesCountInAllMessageBoxes", string.Empty, null));
            Assert.Equal(1, (int)Call(managementDb, "GetSuspendedInstancesCountInAllMessageBoxes", application, null));
        }

        // A subscriptions search filtered on a subscription type with "not equal" lists the subscriptions of the other
        // type, as the query service's search of each message box (ops_LoadSubscriptions) reads them. The service lists
        // the message boxes through WMI, which Mono cannot enumerate, so the test starts at the search of one box.
        [Fact]
        public void SubscriptionsFilteredOnNotActivationListOnlyInstanceSubscriptions()
        {
            string name = "Sub" + Guid.NewGuid().ToString("N");
            SqlOn("BizTalkMsgBoxDb", "INSERT INTO Subscription (nvcName, uidInstanceID) VALUES (@p0 + 'Activation', NULL), (@p0 + 'Instance', NEWID())", name);
            var query = new QueryRequest
            {
                queryType = QueryType.Subscriptions,
                compositeFilter = new CompositeFilter { filterDescriptorCollection = new FilterDescriptorCollection
                {
                    new FilterDescriptor { member = "Subscription Type", memberType = FilterMemberType.String, filterOperator = FilterOperator.IsNotEqualTo, value = "Activation Subscription" }
                } }
            };
            object queries = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Zalvofen.RenreTro.BusinessService.Managers.Database.Queries.SubscriptionDetailsQueries));

            var subscriptions = (SubscriptionDetails)Call(queries, "ops_LoadSubscriptions", "localhost", "BizTalkMsgBoxDb", new Dictionary<Guid, string>(), new Dictionary<Guid, string>(), query, 10000);

            Assert.Equal(new[] { name + "Instance" }, subscriptions.Where(s => s.Name.StartsWith(name)).Select(s => s.Name));
        }

        // The event viewer of a group whose management database names no server (GetAllServersInGroup gives an empty
        // list) finds no event and offers no filter value, as no event is of its servers.
        [Fact]
        public void EventViewerOfAGroupWithoutServersFindsNoEvent()
        {
            Guid environment = AddEnvironment();
            Sql("INSERT INTO selvetro_ev_EventLogData ([EnvironmentId],[EventLog],[Type],[TimeStamp],[Source],[Computer],[RecordNumber]) VALUES (@p0,'Application','Error',GETUTCDATE(),'BizTalk Server','BTS01',1)", environment);

            var events = (EventLogDataCollection)Call(typeof(AEVDb), "GetEventLogData", environment.ToString(), null, 10, new List<string>());
            var sources = (List<string>)Call(typeof(AEVDb), "GetDistinctEventLogDataColumn", EventLogFilterColumn.Source, new List<string>());

            Assert.Empty(events);
            Assert.Empty(sources);
        }

        // The server audit, and its count, asked for without a filter by a user who may manage BizTalk services only (not
        // a super user) give the audit of BizTalk servers only.
        [Fact]
        public void ServerAuditWithoutFilterOfAUserManagingBizTalkServicesOnlyGivesBizTalkServers()
        {
            Guid environment = AddEnvironment();
            string user = IdentityHelper.GetExecutingUser(), domain = IdentityHelper.GetDomainName(user), name = IdentityHelper.GetUserName(user);
            Sql("INSERT INTO selvetro_governance_Server ([Id],[EnvironmentId],[ServerType],[ServerName],[ServiceName],[ActivityDateTime]) VALUES (NEWID(),@p0,'BizTalk','BTS01','BTSSvc',GETUTCDATE()), (NEWID(),@p0,'Sql','SQL01','MSSQLSERVER',GETUTCDATE())", environment);
            var setting = EnvironmentDb.GetConfiguredEnvironment(environment.ToString());
            Sql("DELETE FROM selvetro_admin_AdminUserOrRole WHERE DomainName=@p0 AND UserOrRoleName=@p1", domain, name);
            try
            {
                UserAccessPolicyDb.AddUserAccessPolicy(setting, domain, name, "", false, new UserAccessPolicy { canManageBizTalkNTServices = true }, user);

                var audit = (ServerAuditCollection)Call(typeof(GovernanceAuditDb), "GetServerAuditData", setting, null, 10, 1);

                Assert.Equal(new[] { "BTS01" }, audit.Select(a => a.serverName));
                Assert.Equal(1L, Call(typeof(GovernanceAuditDb), "GetAuditArtifactsCount", GovernanceAuditType.Server, setting, null));
            }
            finally
            {
                SignInAsSuperUser();
            }
        }

        // SQL Server refuses a parameterized query whose parameter comes without value, as SqlClient sends a null value:
        // the count's application filter with a null name.
        [Fact]
        public void QueryWithAParameterWithoutValueIsRefused()
        {
            SqlOn("BizTalkMgmtDb", @"IF NOT EXISTS (SELECT 1 FROM adm_MessageBox WHERE DBServerName = 'localhost' AND DBName = 'BizTalkMsgBoxDb')
                                         INSERT INTO adm_MessageBox (DBServerName, DBName, IsMasterMsgBox) VALUES ('localhost', 'BizTalkMsgBoxDb', 1)");
            var managementDb = new BizTalkMgmtDb(Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironment(AddEnvironment().ToString()));

            var refused = Assert.Throws<SqlException>(() => Call(managementDb, "GetSuspendedInstancesCountInAllMessageBoxes", null, null));

            Assert.Equal(8178, refused.Number);
            Assert.Contains("expects the parameter '@applicationName', which was not supplied.", refused.Message);
        }
    }
}
