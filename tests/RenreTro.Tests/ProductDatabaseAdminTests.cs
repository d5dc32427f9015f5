using System;
using System.Linq;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace RenreTro.Tests
{
    // Admin and environments, audit and users on the product database (the SQL Server stand-in), through 032's
    // AdminBusinessService as 040's REST and SOAP AdminService call it. The business layer takes the process user as
    // the executing user and reads its rights from the admin-user table; environment-less operations need a super user.
    public class ProductDatabaseAdminTests
    {
        // An instance name of the stand-in that no other test gives, so the management database it names is configured
        // by this test's environment alone.
        private const string Instance = "tcp:127.0.0.1,1433";

        [Fact]
        public void EnvironmentAddedAsAdminServiceCallsItIsListedBack()
        {
            SignInAsSuperUser();
            foreach (var stale in AdminBusinessService.GetAllConfiguredEnvironments().biztalkEnvironments.Where(e => e.mgmtDbSqlInstanceName == Instance))
                AdminBusinessService.DeleteEnvironment(Request(stale));
            string name = "Adm" + Guid.NewGuid().ToString("N").Substring(0, 12);

            Assert.True(AdminBusinessService.AddEnvironment(Request(new BizTalkEnvironmentSetting { name = name, mgmtDbSqlInstanceName = Instance, mgmtDbName = "BizTalkMgmtDb", colorCode = "#2a7ab0" })).success);

            var listed = AdminBusinessService.GetAllConfiguredEnvironments().biztalkEnvironments.Single(e => e.name == name);
            Assert.Equal(Instance, listed.mgmtDbSqlInstanceName);
            Assert.Equal("BizTalkMgmtDb", listed.mgmtDbName);
            Assert.Equal("#2a7ab0", listed.colorCode);
            Assert.NotEqual(Guid.Empty, Guid.Parse(listed.id));
            // A management database is configured once.
            Assert.ThrowsAny<Exception>(() => AdminBusinessService.AddEnvironment(Request(new BizTalkEnvironmentSetting { name = name + "b", mgmtDbSqlInstanceName = Instance, mgmtDbName = "BizTalkMgmtDb" })));

            Assert.True(AdminBusinessService.DeleteEnvironment(Request(listed)).success);
            Assert.DoesNotContain(AdminBusinessService.GetAllConfiguredEnvironments().biztalkEnvironments, e => e.id == listed.id);
        }

        // A normal user's access policy in one environment, added as the REST service adds it (with the executing
        // user), is listed with its rights, its applications and the profile made for the user.
        [Fact]
        public void UserAccessPolicyAddedIsListedWithItsRights()
        {
            SignInAsSuperUser();
            string environmentId = AddEnvironment().ToString(), user = "user" + Guid.NewGuid().ToString("N");
            var request = new MaintainUserAccessPolicyRequest
            {
                context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = environmentId } },
                domain = "TESTDOMAIN",
                userName = user,
                operation = UserAccessPolicyOperation.Add,
                userAccessPolicy = new UserAccessPolicy { canAccessMBV = true, canAccessThrottlingAnalyser = true, applicationList = new uapApplicationList { "Orders" } }
            };

            Assert.True(AdminBusinessService.MaintainUserAccessPolicy(request, "TESTDOMAIN\\admin").success);

            var listed = AdminBusinessService.GetUserList(environmentId).users.Single();
            Assert.Equal("TESTDOMAIN", listed.domainName);
            Assert.Equal(user, listed.userName);
            Assert.Equal("TESTDOMAIN\\admin", listed.createdBy);
            Assert.False(listed.isRole);
            Assert.True(listed.userAccessPolicy.canAccessMBV && listed.userAccessPolicy.canAccessThrottlingAnalyser);
            Assert.False(listed.userAccessPolicy.canAccessAEV);
            Assert.Equal(new[] { "Orders" }, listed.userAccessPolicy.applicationList);
            Assert.Equal(user, listed.profile.userName);
            // One policy per user and environment.
            Assert.ThrowsAny<Exception>(() => AdminBusinessService.MaintainUserAccessPolicy(request, "TESTDOMAIN\\admin"));
        }

        // A user added to a second environment keeps the profile they have, and removed from one environment keeps it
        // while they still belong to the other.
        [Fact]
        public void UserInTwoEnvironmentsKeepsTheirProfileWhenAddedToOneAndRemovedFromTheOther()
        {
            SignInAsSuperUser();
            string first = AddEnvironment().ToString(), second = AddEnvironment().ToString(), user = "user" + Guid.NewGuid().ToString("N");
            Func<string, UserAccessPolicyOperation, MaintainUserAccessPolicyRequest> request = (environmentId, operation) => new MaintainUserAccessPolicyRequest
            {
                context = new BaseRequestContext { environmentSettings = new BizTalkEnvironmentSetting { id = environmentId } },
                domain = "TESTDOMAIN", userName = user, operation = operation, userAccessPolicy = new UserAccessPolicy { canAccessMBV = true }
            };
            Assert.True(AdminBusinessService.MaintainUserAccessPolicy(request(first, UserAccessPolicyOperation.Add), "TESTDOMAIN\\admin").success);
            Sql("UPDATE selvetro_admin_UserProfile SET FirstName='Ada', Email='ada@example.com' WHERE DomainName='TESTDOMAIN' AND UserOrRoleName=@p0", user);

            Assert.True(AdminBusinessService.MaintainUserAccessPolicy(request(second, UserAccessPolicyOperation.Add), "TESTDOMAIN\\admin").success);
            Assert.Equal("ada@example.com", AdminBusinessService.GetUserList(second).users.Single().profile.email);

            Assert.True(AdminBusinessService.MaintainUserAccessPolicy(request(first, UserAccessPolicyOperation.Delete), "TESTDOMAIN\\admin").success);
            Assert.Empty(AdminBusinessService.GetUserList(first).users);
            var profile = AdminBusinessService.GetUserList(second).users.Single().profile;
            Assert.Equal(new[] { "Ada", "ada@example.com" }, new[] { profile.firstName, profile.email });
        }

        // A global property stored with an empty value and saved again with a value is read back with that value, and
        // stays one row.
        [Fact]
        public void GlobalPropertyStoredEmptyAndSavedAgainIsReadBackWithItsValue()
        {
            Type adminDb = typeof(AdminBusinessService).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb", true);
            string key = "SERVER_DOWNLOAD_PATH_" + Guid.NewGuid().ToString("N");
            Call(adminDb, "UpdateGlobalPropertyValue", key, "");

            Call(adminDb, "UpdateGlobalPropertyValue", key, @"\\files\renretro");

            Assert.Equal(@"\\files\renretro", Call(adminDb, "GetGlobalPropertyValue", key));
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM selvetro_admin_GlobalProperties WHERE SettingKey=@p0", key));
        }

        // The default user access policy that a new install holds is updated and read back; the stored policy is put
        // back afterwards, as other tests may add users with it.
        [Fact]
        public void DefaultUserAccessPolicyUpdatedIsReadBack()
        {
            SignInAsSuperUser();
            var stored = AdminBusinessService.GetDefaultUserAccessPolicy().userAccessPolicy;
            Assert.NotNull(stored);
            try
            {
                Assert.True(AdminBusinessService.UpdateDefaultUserAccessPolicy(new UserAccessPolicy { canAccessMBV = true, applicationList = new uapApplicationList { "Orders" } }).success);

                var read = AdminBusinessService.GetDefaultUserAccessPolicy().userAccessPolicy;
                Assert.True(read.canAccessMBV);
                Assert.False(read.canAccessAEV);
                Assert.Equal(new[] { "Orders" }, read.applicationList);
            }
            finally
            {
                AdminBusinessService.UpdateDefaultUserAccessPolicy(stored);
            }
        }

        // A personal dashboard is not created under the name of a global dashboard of the same environment and type: the
        // global one is given back and no second row is stored.
        [Fact]
        public void PersonalDashboardNamedAsAGlobalOneIsNotStoredAgain()
        {
            string environment = AddEnvironment().ToString(), user = "user" + Guid.NewGuid().ToString("N");
            Sql("INSERT INTO selvetro_admin_UserProfile ([DomainName],[UserOrRoleName]) VALUES ('TESTDOMAIN',@p0)", user);
            Assert.NotNull(DashboardDb.CreateUserDashboard("TESTDOMAIN", "admin", new Dashboard { environmentId = environment, name = "Overview", type = "Home", isGlobalDashboard = true }));

            var created = DashboardDb.CreateUserDashboard("TESTDOMAIN", user, new Dashboard { environmentId = environment, name = "Overview", type = "Home" });

            Assert.True(created.isGlobalDashboard);
            Assert.Equal(1, Sql("SELECT COUNT(*) FROM selvetro_admin_UserProfile_Dashboards WHERE EnvironmentId=@p0", Guid.Parse(environment)));
        }

        // The ESB portal check of a database connection string with a misspelt keyword reports the database as not
        // reachable, with the reason (ValidateEsbPortalSetting sits behind the licence check, so the test starts at the
        // check it calls).
        [Fact]
        public void EsbPortalCheckOfAConnectionStringWithAnUnknownKeywordGivesItsReason()
        {
            Type adminHelper = typeof(AdminBusinessService).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Utility.AdminHelper", true);

            var result = (ESBPortalSettingValidationResult)Call(adminHelper, "ValidatePortalSetting", new ESBPortalSetting { esbDBConnectionString = "Server=localhost;Databse=EsbExceptionDb" });

            Assert.False(result.isEsbDbConnectionGood);
            Assert.Contains("databse", result.exceptionDetail, StringComparison.OrdinalIgnoreCase);
        }

        // The group dashboard (032's BizTalkGroupConfigurationManagement) maps the alarms of a server whose event log
        // check warns without any issue: that check keeps no alarm, and the disk issue beside it still gets its alarm.
        [Fact]
        public void GroupDashboardMapsAlarmsBesideACheckWithoutIssues()
        {
            var environment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            MonitoringDb.ManageBizTalkGroupDashboardConfiguration(new BizTalkGroupDashboardSettings { environmentId = environment.id, isDashboardEnabled = true, artifactTypes = "BizTalk" });
            var alarm = new UserAlarm { alarmId = Guid.NewGuid().ToString(), name = "Data disk", commaSeparatedEmails = "", commaSeparatedSMSNumbers = "", eventId = "", daysOfWeek = new DaysOfWeek(), timeOfDays = new TimeOfDays() };
            MonitoringDb.CreateUserAlarm(environment, "TESTDOMAIN", "tester", alarm);
            MonitoringDb.ManageAlertMonitorConfig("TESTDOMAIN", "tester", environment, alarm.alarmId, "BizTalk", "BTS01", "Disks", SELVETRO.Plugin.Common.MonitorConfigSerializer.Serialize(
                new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisks { new SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisk { driveDeviceID = "D:", driveLetter = "D:", volumeName = "Data", errorLevel = 10, warningLevel = 20 } }), out _);
            object dashboard = Activator.CreateInstance(typeof(AdminBusinessService).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Alert.BizTalkGroupConfigurationManagement", true), environment);
            Call(dashboard, "GetBizTalkGroupLatestData");
            var run = new MonitorGroupData
            {
                name = "BizTalk", monitorStatus = MonitorStatus.Critical, monitorGroups = new MonitorGroups { new MonitorGroup { name = "BTS01", monitorStatus = MonitorStatus.Critical, monitors = new Monitors {
                    new Monitor { name = "Disks", monitorStatus = MonitorStatus.Critical, issues = new Issues { new Issue { artifactName = "Data", type = IssueType.Error, description = "Data(D:) is below the error level" } } },
                    new Monitor { name = "EventLogs", monitorStatus = MonitorStatus.Warning, issues = new Issues() } } } }
            };
            Sql("INSERT INTO selvetro_alert_MonitorExecution ([ExecutionId],[EnvironmentId],[AlarmId],[MonitorGroupType],[MonitorStatus],[ExecutionResult],[LastExecutionTime]) VALUES (NEWID(),@p0,@p1,'BizTalk','Critical',@p2,GETUTCDATE())",
                Guid.Parse(environment.id), Guid.Parse(MonitoringDb.CheckAlarmExistorNot("BizTalk Group Alarm", environment.id)), SELVETRO.Plugin.Common.XmlSerializerHelper.Serialize(run).OuterXml);

            var monitors = Assert.Single(Assert.Single((MonitoringDataList)Call(dashboard, "GetBizTalkGroupLatestData")).monitorGroupData.monitorGroups).monitors;

            Assert.Equal("Data disk", Assert.Single(monitors.Single(m => m.name == "Disks").issues).alarmName);
            Assert.Null(monitors.Single(m => m.name == "EventLogs").alarmId);
        }

        private static AdminServiceRequest Request(BizTalkEnvironmentSetting setting)
        {
            return new AdminServiceRequest { context = new BaseRequestContext { callerReference = "test", environmentSettings = setting } };
        }
    }
}
