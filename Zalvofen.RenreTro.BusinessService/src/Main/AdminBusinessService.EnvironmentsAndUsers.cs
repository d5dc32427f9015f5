/*
 * Exposes the admin operations as static methods. Each one first checks that the caller may run
 * the operation, then hands the work to the database, identity, environment-management or helper
 * layers, and wraps the outcome in a response that carries a success flag. Most methods that take
 * an environment id or a request context first resolve it to an environment setting through
 * RestHelper; the id overloads only forward to the setting overloads. Environment rows are the
 * exception: they are written here with parameterized SQL over the RenreTro connection string,
 * after ValidateEnvironment has checked required fields, that the management database can be
 * reached, and that the environment is not a duplicate. Failures surface as thrown exceptions, not
 * as a false flag, except where a lower layer returns a boolean that becomes the flag.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.MonitorPlugin;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using RestHelper = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The admin operations that the service classes call: environments, purge and polling
    /// settings, users and access policies, BHM schedules, widgets, dependencies, application
    /// groups and holiday calendars. Each forwards to the admin and database layers.
    /// </summary>
    public partial class AdminBusinessService
    {
        /// <summary>
        /// Looked up by name in the connectionStrings section every time it is used. If that entry
        /// is missing, the indexer gives null and reading ConnectionString throws
        /// NullReferenceException, so every environment write in this file fails the same way.
        /// </summary>
        private static string RenreTroConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString; }
        }

        #region Environments

        public static GetAllConfiguredEnvironmentsResponse GetAllConfiguredEnvironments()
        {
            // Sends the configured environments and the version of the running assembly in one
            // response, so a client can show both from a single call.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetAllConfiguredEnvironments);
            return new GetAllConfiguredEnvironmentsResponse
            {
                success = true,
                biztalkEnvironments = B360Database.EnvironmentDb.GetConfiguredEnvironments(false),
                renretroVersion = AssemblyHelper.GetVersion()
            };
        }

        /// <summary>
        /// Adds the environment of the request after checking that its management database can be
        /// reached and that its name and database are not configured already.
        /// </summary>
        public static AdminServiceResponse AddEnvironment(AdminServiceRequest request)
        {
            // The order matters. Authorization comes first, then validation, which may throw
            // before anything is written, then the insert. A request that fails either check
            // leaves the environment table unchanged.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.AddEnvironment);
            var setting = request.context.environmentSettings;
            ValidateEnvironment(setting, null);

            var databaseManager = new DatabaseManager();
            // The sequence is computed inside the same INSERT ... SELECT. With no rows, MAX gives
            // NULL, ISNULL turns it into 0 and the new environment gets 1. With sequences 1 to 4
            // present it gets 5, so a new environment always goes to the end of the order.
            // IsActive is always stored as true on insert. The table name is put in with
            // string.Format; only values go through parameters.
            var command = new SqlCommand(string.Format("INSERT INTO {0} ([EnvironmentId], [Name], [BizTalkMgmtSqlInstance], [BizTalkMgmtDb], [ColorCode], [IsActive], [Sequence]) " +
                                                       "SELECT @environmentId, @name, @sqlInstance, @mgmtDb, @colorCode, 'true', ISNULL(MAX([Sequence]), 0) + 1 FROM {0}",
                                                       SqlTableNames.selvetro_admin_BizTalkEnvironment));
            // The id is created here with Guid.NewGuid and is never taken from the request, so any
            // id the client sent for a new environment is ignored.
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = Guid.NewGuid();
            // The insert and the update use the same parameter names for name, instance, database
            // and color. That is why one helper can fill both commands.
            AddEnvironmentParameters(command, setting);
            databaseManager.ExecuteNonQuery(RenreTroConnectionString, command);
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse UpdateEnvironment(AdminServiceRequest request)
        {
            var setting = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateEnvironment);
            // Passing the environment's own id makes the duplicate check skip that environment's
            // row. Saving an unchanged name or management database therefore does not clash with
            // itself.
            ValidateEnvironment(setting, setting.id);

            // Only name, SQL instance, management database and color code are written. IsActive
            // and Sequence keep their stored values, and the row is found by its EnvironmentId
            // alone.
            var command = new SqlCommand(string.Format("UPDATE {0} SET [Name] = @name, [BizTalkMgmtSqlInstance] = @sqlInstance, [BizTalkMgmtDb] = @mgmtDb, [ColorCode] = @colorCode WHERE [EnvironmentId] = @environmentId",
                                                       SqlTableNames.selvetro_admin_BizTalkEnvironment));
            // setting.id is a string here. SqlGuid parses it, so an id that is not a valid GUID
            // throws FormatException before the command reaches the database.
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(setting.id);
            AddEnvironmentParameters(command, setting);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Stores the order of the environments as given.
        /// </summary>
        public static AdminServiceResponse UpdateEnvironmentSequence(BizTalkEnvironmentSettings settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateEnvironmentSequence);
            var databaseManager = new DatabaseManager();
            // Every sequence update runs inside the scope from CreateTransactionScope. Complete is
            // reached only after the loop has updated every row. An exception from any single
            // update leaves the block before Complete, so the scope is disposed without being
            // completed.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                for (int i = 0; i < settings.Count; i++)
                {
                    // A fresh command is built for each environment, because each one carries its
                    // own sequence and id values.
                    var command = new SqlCommand(string.Format("UPDATE {0} SET [Sequence] = @sequence WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_admin_BizTalkEnvironment));
                    // An environment's position in the list becomes its sequence, counting from 1.
                    // For environments given in the order C, A, B, C gets 1, A gets 2 and B gets
                    // 3. An environment left out of the list keeps whatever sequence it had.
                    command.Parameters.Add("@sequence", SqlDbType.Int).Value = i + 1;
                    command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(settings[i].id);
                    databaseManager.ExecuteNonQuery(RenreTroConnectionString, command);
                }
                scope.Complete();
            }
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse DeleteEnvironment(AdminServiceRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteEnvironment);
            // Removal is done by a stored procedure that receives only the environment id from the
            // request context. No other field of the setting is read.
            var command = new SqlCommand(SqlStoredProcedureNames.sp_selvetro_admin_BizTalkEnvironment_Delete) { CommandType = CommandType.StoredProcedure };
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(request.context.environmentSettings.id);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse DisableEnvironment(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DisableEnvironment);
            // The id is passed on as the string received; nothing here parses or checks it.
            EnvironmentManagement.DisableEnvironment(environmentId);
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse TestEnvironmentConnection(AdminServiceRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.TestEnvironmentConnection);
            var setting = request.context.environmentSettings;
            // Only checks that the management database can be reached. Unlike ValidateEnvironment,
            // it checks neither required fields nor duplicates. An unreachable database is
            // reported by the exception below, not by a false success flag.
            if (!new DatabaseManager().CheckDatabaseExists(setting.mgmtDbSqlInstanceName, setting.mgmtDbName))
            {
                throw new Exception(string.Format("Cannot connect to the BizTalk management database '{0}' on '{1}'.", setting.mgmtDbName, setting.mgmtDbSqlInstanceName));
            }
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// CPU and memory use of the BizTalk servers of every configured environment.
        /// </summary>
        public static GetAllEnvironmentStatisticsInfoListResponse GetAllEnvironmentStatisticsInfoList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetAllEnvironmentStatisticsInfoList);
            var statistics = new EnvironmentStatisticsInfoList();
            foreach (var setting in B360Database.EnvironmentDb.GetConfiguredEnvironments(false))
            {
                var servers = new ServerStatisticsInfoList();
                // Server names are read from each environment's management database, and each
                // server is then queried through Managers.Wmi for CPU and memory use. The call
                // therefore makes two queries per server of every configured environment. An
                // exception for any one server ends the whole call with no partial result.
                foreach (var serverName in new BizTalkMgmtDb(setting).GetBizTalkServerNames())
                {
                    servers.Add(new ServerStatisticsInfo
                    {
                        serverName = serverName,
                        cpuUsage = Managers.Wmi.Environment.GetCPUUsage(serverName),
                        memoryUsage = Managers.Wmi.Environment.GetMemoryUsage(serverName)
                    });
                }
                // currentTime is taken when each environment's entry is built, after its servers
                // were queried. Entries of different environments can therefore carry different
                // times.
                statistics.Add(new EnvironmentStatisticsInfo
                {
                    environmentId = setting.id,
                    environmentName = setting.name,
                    currentTime = Helper.ConvertToUTCDateTimeString(DateTime.Now),
                    servers = servers
                });
            }
            return new GetAllEnvironmentStatisticsInfoListResponse { success = true, environmentStatisticsInfoList = statistics };
        }

        public static GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(string environmentId)
        {
            // Resolves the id to a full environment setting through RestHelper and defers to the
            // overload that takes a setting.
            return GetEsbExceptionDbConfig(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static IsManagedServicesConnectedResponse IsManagedServicesConnected(string userEmail)
        {
            // The user e-mail is passed through unchanged, and the response comes from
            // EnvironmentManagement as it is.
            return EnvironmentManagement.IsManagedServicesConnected(userEmail);
        }

        #endregion

        #region System

        public static GetMonitoringPluginsResponse GetMonitoringPlugins()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetMonitoringPlugins);
            return new GetMonitoringPluginsResponse { success = true, monitoringPlugins = PluginHandler.GetMonitoringPlugins() };
        }

        public static AdminServiceResponse SetPurgingPolicy(PurgePolicies purgePolicies)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.SetPurgingPolicy);
            // Policies are saved one call at a time, in list order. An empty list saves nothing
            // and the method still returns success.
            foreach (var policy in purgePolicies)
            {
                B360Database.AdminDb.SetPurgePolicy(policy);
            }
            return new AdminServiceResponse { success = true };
        }

        public static GetPurgingPolicyResponse GetPurgingPolicy()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetPurgingPolicy);
            return new GetPurgingPolicyResponse { success = true, purgePolicies = B360Database.AdminDb.GetPurgePolicies() };
        }

        public static AdminServiceResponse ManagePollingInterval(ManagePollingIntervalRequest pollingIntervalRequest)
        {
            // The setting is resolved from the request context once and reused for every interval
            // in the list, so all intervals of a request belong to the same environment.
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(pollingIntervalRequest.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManagePollingInterval);
            foreach (var pollingInterval in pollingIntervalRequest.pollingIntervals)
            {
                B360Database.AdminDb.ManagePollingInterval(setting, pollingInterval);
            }
            return new AdminServiceResponse { success = true };
        }

        public static GetPollingIntervalResponse GetPollingInterval(string environmentId)
        {
            // Resolves the id through RestHelper and forwards to the setting overload, which does
            // the authorization check.
            return GetPollingInterval(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetPollingIntervalResponse GetPollingInterval(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetPollingInterval);
            return new GetPollingIntervalResponse { success = true, pollingIntervals = B360Database.AdminDb.GetPollingInterval(setting) };
        }

        public static GetRenreTroInfoResponse GetRenreTroInfoResponse()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetRenreTroInfo);
            return new GetRenreTroInfoResponse { success = true, renreTroInfo = GetRenreTroInfo() };
        }

        public static GetRenreTroLatestVersionInfoResponse GetRenreTroLatestVersionInfoResponse()
        {
            // Delegates to GetRenreTroLatestVersionInfo, which performs its own authorization
            // check, so none is needed here.
            return GetRenreTroLatestVersionInfo();
        }

        /// <summary>
        /// The latest version is the text of the version file in the configured server download
        /// location; the installer of that version sits beside it.
        /// </summary>
        public static GetRenreTroLatestVersionInfoResponse GetRenreTroLatestVersionInfo()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetRenreTroLatestVersionInfo);
            // TrimEnd removes any number of trailing slashes and backslashes, and then exactly one
            // forward slash is appended. A stored path of "downloads\\" or "downloads//" therefore
            // becomes "downloads/", and the file names below can be joined to it directly.
            var location = B360Database.AdminDb.GetServerDownloadPath().TrimEnd('/', '\\') + "/";
            string latestVersion;
            using (var client = new WebClient())
            {
                // WebClient reads the version file as text. Trim removes surrounding whitespace
                // such as a trailing newline, because the value is also put into the installer
                // file name. A failed download throws out of the method, and no response is built.
                latestVersion = client.DownloadString(location + RenreTroVersion.RenreTroMsiVersionName).Trim();
            }
            // The download URL is the same location the version file was read from, followed by
            // RenreTroMsiName with the trimmed version put into its placeholder.
            return new GetRenreTroLatestVersionInfoResponse
            {
                success = true,
                latestVersionInfo = new RenreTroLatestVersionInfo
                {
                    latestVersion = latestVersion,
                    downloadUrl = location + string.Format(RenreTroVersion.RenreTroMsiName, latestVersion),
                    // Required by the contract; nothing in the code base gives a key.
                    inAppAssistantKey = string.Empty
                }
            };
        }

        public static GetRenreTroToDoListResponse GetRenreTroToDoList(string environmentId)
        {
            // Resolves the id through RestHelper, then forwards to the setting overload.
            return GetRenreTroToDoList(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetRenreTroToDoListResponse GetRenreTroToDoList(BizTalkEnvironmentSetting setting)
        {
            // Unlike most methods here, this one hands the resolved setting to the authorization
            // check instead of null.
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AdminServiceOperation.GetRenreTroToDoList);
            return new GetRenreTroToDoListResponse { success = true, toDoList = B360Database.AdminDb.GetRenreTroToDoList(setting) };
        }

        /// <summary>
        /// The licence request code of the environment, for activation through the vendor.
        /// </summary>
        public static GenerateLicenseRequestResponse GenerateLicenseRequest(GenerateLicenseRequestRequest request)
        {
            // The request context is resolved to a full setting. LicenseRequestHelper then
            // receives that setting along with the company and environment type taken from the
            // request.
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GenerateLicenseRequest);
            return new GenerateLicenseRequestResponse
            {
                success = true,
                licenseRequest = LicenseRequestHelper.GetLicenseRequest(request.company, request.environmentType, setting)
            };
        }

        public static GetDbCompatibilityInfoResponse GetDbCompatibilityInfo()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetDbCompatibilityInfo);
            // Returns three versions side by side so the caller can compare them: the running
            // assembly's version, and the two database versions that AdminDb reports.
            return new GetDbCompatibilityInfoResponse
            {
                success = true,
                renretroVersion = AssemblyHelper.GetVersion(),
                renretroDBVersion = B360Database.AdminDb.GetDBVersion(),
                installedDBVersion = B360Database.AdminDb.GetInstalledDBVersion()
            };
        }

        public static GetTimeZonesAndDateTimeFormatsResponse GetTimeZonesAndDateTimeFormats()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetTimeZonesAndDateTimeFormats);
            var timezones = new TimezoneInfoList();
            // The time zones are those known to the machine running the service, each sent with
            // its id and display name.
            timezones.AddRange(TimeZoneInfo.GetSystemTimeZones().Select(zone => new TimezoneInfo { timezoneId = zone.Id, displayName = zone.DisplayName }));
            var dateTimeFormats = new DateTimeFormatList();
            // GetAllDateTimePatterns returns the invariant culture's patterns for every standard
            // format letter, and the same pattern can appear under more than one letter. Distinct
            // keeps one copy of each, in the order first seen.
            dateTimeFormats.AddRange(CultureInfo.InvariantCulture.DateTimeFormat.GetAllDateTimePatterns().Distinct());
            return new GetTimeZonesAndDateTimeFormatsResponse { success = true, timezones = timezones, dateTimeFormats = dateTimeFormats };
        }

        /// <summary>
        /// First start: the user who opens the onboarding page becomes the first super user. Once
        /// a super user exists, nothing changes.
        /// </summary>
        public static InitialOnboardingResponse InitialOnboarding()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.InitialOnboarding);
            // A null or empty result counts as "no super user yet". Once a super user exists, the
            // method changes nothing and still returns success, so repeated calls have no further
            // effect.
            if (string.IsNullOrEmpty(B360Database.UserAccessPolicyDb.GetFirstSuperUser()))
            {
                var executingUser = IdentityHelper.GetExecutingUser();
                // Compared with the AddSuperUser call in MaintainAdminUser, null and false sit in
                // the service bus identity and isRole positions. The executing user is therefore
                // added as a single user with no service bus identity, and is also recorded as the
                // one who made the change.
                B360Database.UserAccessPolicyDb.AddSuperUser(IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser), null, false, executingUser);
            }
            return new InitialOnboardingResponse { success = true };
        }

        public static GetApiAuthDocumentationResponse GetApiAuthDocumentation()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetApiAuthDocumentation);
            return new GetApiAuthDocumentationResponse { success = true, services = ApiSecurityDocumenter.GetApiAuthDocServices() };
        }

        public static AdminServiceResponse ClearCache()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ClearCache);
            // The in-memory cache is cleared first, then the cache information kept in the
            // database through CacheDb.
            CacheHelper.Clear();
            B360Database.CacheDb.ClearDBCacheInfo();
            return new AdminServiceResponse { success = true };
        }

        #endregion

        #region Profiles and users

        public static GetProfileResponse GetProfile(string environmentId)
        {
            // Resolves the id through RestHelper and forwards to the setting overload, which
            // passes the setting to authorization.
            return GetProfile(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetProfileResponse GetProfile(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AdminServiceOperation.GetProfile);
            return new GetProfileResponse { success = true, profile = GetProfileInfo(setting) };
        }

        public static GetUserProfileResponse GetUserProfile()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetUserProfile);
            // GetExecutingUser returns one value, which GetDomainName and GetUserName split into
            // domain and user name. The profile returned is always the caller's own, never that of
            // a user named in a request.
            var executingUser = IdentityHelper.GetExecutingUser();
            return new GetUserProfileResponse
            {
                success = true,
                userProfile = UserProfileHelper.GetUserProfile(IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser))
            };
        }

        public static UpdateUserProfileResponse UpdateUserProfile(UserProfile userProfile)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateUserProfile);
            var executingUser = IdentityHelper.GetExecutingUser();
            // The update always targets the caller's own profile, identified by domain and user
            // name taken from the executing user.
            B360Database.UserAccessPolicyDb.UpdateUserProfile(IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser), userProfile);
            return new UpdateUserProfileResponse { success = true };
        }

        public static GetSystemProfileResponse GetSystemProfile(string environmentId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The resolved setting is handed to the authorization check and then to
            // UserAccessPolicyHelper for the environment's system profile.
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AdminServiceOperation.GetSystemProfile);
            return new GetSystemProfileResponse { success = true, systemProfile = UserAccessPolicyHelper.GetSystemProfile(setting) };
        }

        public static MaintainSystemProfileResponse MaintainSystemProfile(MaintainSystemProfileRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainSystemProfile);
            var executingUser = IdentityHelper.GetExecutingUser();
            // Only the Delete operation removes the profile. Every other operation value goes to
            // ManageSystemProfile, which receives the request's profile and the caller's domain
            // and user name.
            if (request.operation == SystemProfileOperation.Delete)
            {
                B360Database.AdminDb.DeleteSystemProfile(setting);
            }
            else
            {
                B360Database.AdminDb.ManageSystemProfile(setting, request.systemProfile, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser));
            }
            return new MaintainSystemProfileResponse { success = true };
        }

        public static GetUserListResponse GetUserList(string environmentId)
        {
            // Resolves the id through RestHelper, then forwards to the setting overload, which
            // lists the users of that environment.
            return GetUserList(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetUserListResponse GetUserList(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetUserList);
            return new GetUserListResponse { success = true, users = B360Database.UserAccessPolicyDb.GetUserList(setting) };
        }

        public static GetUserListResponse GetSuperUserList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetSuperUserList);
            return new GetUserListResponse { success = true, users = B360Database.UserAccessPolicyDb.GetSuperUserList() };
        }

        public static IsSuperUserResponse IsSuperUser()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.IsSuperUser);
            return new IsSuperUserResponse { success = true, isSuperUser = IdentityHelper.IsSuperUser() };
        }

        public static GetCurrentUserResponse GetCurrentUser()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetCurrentUser);
            var executingUser = IdentityHelper.GetExecutingUser();
            return new GetCurrentUserResponse
            {
                success = true,
                domain = IdentityHelper.GetDomainName(executingUser),
                currentUser = IdentityHelper.GetUserName(executingUser)
            };
        }

        public static GetDefaultUserAccessPolicyResponse GetDefaultUserAccessPolicy()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetDefaultUserAccessPolicy);
            return new GetDefaultUserAccessPolicyResponse { success = true, userAccessPolicy = B360Database.AdminDb.GetDefaultUserAccessPolicy() };
        }

        public static AdminServiceResponse UpdateDefaultUserAccessPolicy(UserAccessPolicy userAccessPolicy)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateDefaultUserAccessPolicy);
            B360Database.AdminDb.UpdateDefaultUserAccessPolicy(userAccessPolicy);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Adds, updates or deletes the access policy of a user or NT group in one environment.
        /// </summary>
        public static AdminServiceResponse MaintainUserAccessPolicy(MaintainUserAccessPolicyRequest request, string executingUser)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainUserAccessPolicy);
            // Add is the only case that takes the service bus identity and the isRole flag. Update
            // replaces the policy of an existing entry. Delete needs only the environment, domain
            // and user name. The executing user arrives as a parameter here rather than from
            // IdentityHelper.
            switch (request.operation)
            {
                case UserAccessPolicyOperation.Add:
                    B360Database.UserAccessPolicyDb.AddUserAccessPolicy(setting, request.domain, request.userName, request.serviceBusIdentity, request.isRole, request.userAccessPolicy, executingUser);
                    break;
                case UserAccessPolicyOperation.Update:
                    B360Database.UserAccessPolicyDb.UpdateUserAccessPolicy(setting, request.domain, request.userName, request.userAccessPolicy, executingUser);
                    break;
                case UserAccessPolicyOperation.Delete:
                    B360Database.UserAccessPolicyDb.DeleteUserAccessPolicy(setting, request.domain, request.userName);
                    break;
            }
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Adds, updates or deletes a super user (a user or NT group).
        /// </summary>
        public static AdminServiceResponse MaintainAdminUser(MaintainAdminUserRequest request, string executingUser)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainAdminUser);
            // As in the policy switch above, Add takes the isRole flag, Update changes only the
            // service bus identity, and Delete needs just the domain and user name.
            switch (request.operation)
            {
                case AdminUserOperation.Add:
                    B360Database.UserAccessPolicyDb.AddSuperUser(request.domainName, request.userName, request.serviceBusIdentity, request.isRole, executingUser);
                    break;
                case AdminUserOperation.Update:
                    B360Database.UserAccessPolicyDb.UpdateSuperUser(request.domainName, request.userName, request.serviceBusIdentity, executingUser);
                    break;
                case AdminUserOperation.Delete:
                    B360Database.UserAccessPolicyDb.DeleteSuperUser(request.domainName, request.userName);
                    break;
            }
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse MaintainSuperUser(MaintainAdminUserRequest request, string executingUser)
        {
            // Forwards unchanged, so it behaves exactly like MaintainAdminUser and is authorized
            // under the same MaintainAdminUser operation.
            return MaintainAdminUser(request, executingUser);
        }

        /// <summary>
        /// Makes a user a super user (its environment policies go) or a normal user of the request's
        /// environment with the default access policy.
        /// </summary>
        public static AdminServiceResponse SwitchUserRole(SwitchUserRoleRequest request, string executingUser)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.SwitchUserRole);
            // Promotion: the user's access policies are first removed through the
            // DeleteUserAccessPolicy overload that takes no environment setting, and only then is
            // the user added as a super user.
            if (request.isSuperUser)
            {
                B360Database.UserAccessPolicyDb.DeleteUserAccessPolicy(request.domainName, request.userName);
                B360Database.UserAccessPolicyDb.AddSuperUser(request.domainName, request.userName, request.serviceBusIdentity, request.isRole, executingUser);
            }
            else
            {
                // Demotion needs an environment for the new policy, so the setting is resolved
                // only in this branch.
                var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
                B360Database.UserAccessPolicyDb.DeleteSuperUser(request.domainName, request.userName);
                // The super user entry is deleted before the policy is added. The new policy is
                // the default access policy as AdminDb returns it at the moment of the switch.
                B360Database.UserAccessPolicyDb.AddUserAccessPolicy(setting, request.domainName, request.userName, request.serviceBusIdentity, request.isRole, B360Database.AdminDb.GetDefaultUserAccessPolicy(), executingUser);
            }
            return new AdminServiceResponse { success = true };
        }

        public static GetStoredUserAccessPoliciesResponse GetStoredUserAccessPolicies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetStoredUserAccessPolicies);
            return new GetStoredUserAccessPoliciesResponse { success = true, storedUserAccessPolicies = EnvironmentManagement.GetStoredUserAccessPolicies() };
        }

        public static ManageCustomUserTemplateResponse ManageCustomUserTemplate(ManageCustomUserTemplateRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageCustomUserTemplate);
            // The template and its access policy are saved with the caller's domain and user name
            // as the one who made the change.
            var executingUser = IdentityHelper.GetExecutingUser();
            B360Database.UserAccessPolicyDb.ManageCustomUserTemplate(request.customUserProfile, request.userAccessPolicy, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser));
            return new ManageCustomUserTemplateResponse { success = true };
        }

        public static DeleteCustomUserTemplateResponse DeleteCustomUserTemplate(DeleteCustomUserTemplateRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteCustomUserTemplate);
            // The success flag carries the database layer's result for the profile id rather than
            // a fixed true.
            return new DeleteCustomUserTemplateResponse { success = B360Database.UserAccessPolicyDb.DeleteCustomUserTemplate(request.profileId) };
        }

        #endregion

        #region BHM schedule

        public static GetBHMScheduleResponse GetBHMSchedule(string environmentId)
        {
            return GetBHMSchedule(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetBHMScheduleResponse GetBHMSchedule(BizTalkEnvironmentSetting setting)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetBHMSchedule);
            // One response combines three reads: the stored schedule of the environment, the BHM
            // profiles stored under its id, and the MBV tool directory from AdminDb.
            return new GetBHMScheduleResponse
            {
                success = true,
                schedule = B360Database.BHMDb.GetBHMSchedule(setting),
                bhmProfileList = B360Database.BHMDb.GetBHMProfiles(setting.id),
                bhmToolDirecory = B360Database.AdminDb.GetMBVToolDirectory()
            };
        }

        public static AdminServiceResponse UpdateBHMSchedule(UpdateBHMScheduleRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateBHMSchedule);
            var executingUser = IdentityHelper.GetExecutingUser();
            // The tool directory comes with the request and is passed on along with the resolved
            // setting, the schedule, and the caller's domain and user name.
            B360Database.BHMDb.UpdateBHMSchedule(request.bhmToolDirecory, setting, request.schedule, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser));
            return new AdminServiceResponse { success = true };
        }

        public static AdminServiceResponse RemoveBHMSchedule(RemoveBHMScheduleRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.RemoveBHMSchedule);
            // Only the id of the resolved environment is needed to remove its schedule.
            B360Database.BHMDb.DeleteBHMSchedule(setting.id);
            return new AdminServiceResponse { success = true };
        }

        /// <summary>
        /// Refreshes the stored BHM profiles from the BHM tool directory after it changes: each profile file there
        /// (its name without the extension is the profile name, its content the profile configuration) is saved for
        /// every configured environment.
        /// </summary>
        private static void ManageBHMProfiles()
        {
            // A blank setting, or a directory that does not exist, ends the method quietly without
            // touching any stored profile.
            string toolDirectory = B360Database.AdminDb.GetMBVToolDirectory();
            if (string.IsNullOrWhiteSpace(toolDirectory) || !Directory.Exists(toolDirectory))
                return;

            // Environments are read once, before the file loop. If none are configured, the files
            // are still read but nothing is saved.
            BizTalkEnvironmentSettings environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(false);
            // Only .xml files directly inside the tool directory are read; subdirectories are not
            // searched.
            foreach (string profileFile in Directory.GetFiles(toolDirectory, "*.xml"))
            {
                // Each file is read once and its text reused for every environment, so the number
                // of save calls is files times environments. For example, 2 files and 3
                // environments give 6 calls.
                string profileConfig = File.ReadAllText(profileFile);
                foreach (BizTalkEnvironmentSetting environment in environments)
                {
                    // Each call receives the file name with its extension, the profile name
                    // without it, the file text, and the name of the machine running the service.
                    B360Database.BHMDb.UpdateBHMCustomProfiles(environment.id, Path.GetFileName(profileFile), Path.GetFileNameWithoutExtension(profileFile), profileConfig, System.Environment.MachineName);
                }
            }
        }

        #endregion

        #region External integration widgets

        public static GetExternalIntegrationWidgetListResponse GetExternalIntegrationWidgetList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetExternalIntegrationWidgetList);
            return new GetExternalIntegrationWidgetListResponse { success = true, widgets = ExternalIntegration.GetExternalIntegrationWidgetList() };
        }

        public static GetExternalIntegrationWidgetResponse GetExternalIntegrationWidget(string widgetId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetExternalIntegrationWidget);
            // The widget id is passed through as received. ExternalIntegration looks the widget up
            // and its result is returned as is.
            return new GetExternalIntegrationWidgetResponse { success = true, widget = ExternalIntegration.GetExternalIntegrationWidget(widgetId) };
        }

        public static GetExternalIntegrationWidgetScriptResponse GetExternalIntegrationWidgetScript(string widgetId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetExternalIntegrationWidgetScript);
            return new GetExternalIntegrationWidgetScriptResponse { success = true, script = ExternalIntegration.GetExternalIntegrationWidgetScript(widgetId) };
        }

        public static CreateExternalIntegrationWidgetResponse CreateExternalIntegrationWidget(SaveExternalWidgetRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.CreateExternalIntegrationWidget);
            // The widget and its script are saved together. The response carries the widget that
            // ExternalIntegration returns, not the one that was sent.
            return new CreateExternalIntegrationWidgetResponse { success = true, widget = ExternalIntegration.CreateExternalIntegrationWidget(request.widget, request.script) };
        }

        public static UpdateExternalIntegrationWidgetResponse UpdateExternalIntegrationWidget(SaveExternalWidgetRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateExternalIntegrationWidget);
            // As with creation, the widget and script are saved in one call, and the widget
            // returned by ExternalIntegration goes back to the caller.
            return new UpdateExternalIntegrationWidgetResponse { success = true, widget = ExternalIntegration.UpdateExternalIntegrationWidget(request.widget, request.script) };
        }

        public static DeleteExternalIntegrationWidgetResponse DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteExternalIntegrationWidget);
            // The success flag is the result of the delete rather than a fixed true.
            return new DeleteExternalIntegrationWidgetResponse { success = ExternalIntegration.DeleteExternalIntegrationWidget(widget) };
        }

        public static GetExternalIntegrationPlaceHolderListResponse GetExternalIntegrationPlaceHolderList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetExternalIntegrationPlaceHolderList);
            return new GetExternalIntegrationPlaceHolderListResponse { success = true, placeholders = ExternalIntegration.GetExternalIntegrationPlaceHolderList() };
        }

        public static GetRequiredExternalIntegrationPlaceHolderListResponse GetRequiredExternalIntegrationPlaceHolderList(string[] keys)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetRequiredExternalIntegrationPlaceHolderList);
            // Only the placeholders matching the given keys are returned; the key array is passed
            // through unchanged.
            return new GetRequiredExternalIntegrationPlaceHolderListResponse { success = true, placeholders = ExternalIntegration.GetRequiredExternalIntegrationPlaceHolderList(keys) };
        }

        public static CreateExternalIntegrationPlaceHolderResponse CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.CreateExternalIntegrationPlaceHolder);
            return new CreateExternalIntegrationPlaceHolderResponse { success = true, placeholder = ExternalIntegration.CreateExternalIntegrationPlaceHolder(placeholder) };
        }

        public static UpdateExternalIntegrationPlaceHolderResponse UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateExternalIntegrationPlaceHolder);
            return new UpdateExternalIntegrationPlaceHolderResponse { success = true, placeholder = ExternalIntegration.UpdateExternalIntegrationPlaceHolder(placeholder) };
        }

        public static DeleteExternalIntegrationPlaceHolderResponse DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteExternalIntegrationPlaceHolder);
            // As with widget deletion, the success flag is the boolean result of the delete.
            return new DeleteExternalIntegrationPlaceHolderResponse { success = ExternalIntegration.DeleteExternalIntegrationPlaceHolder(placeholder) };
        }

        #endregion

        #region Dependencies

        public static AdminServiceResponse MaintainDependencies(MaintainDependenciesRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainDependencies);
            var executingUser = IdentityHelper.GetExecutingUser();
            // The success flag is the result of MaintainDependencies. It receives the dependent
            // file from the request and the caller's domain and user name.
            return new AdminServiceResponse { success = DependenciesManagement.MaintainDependencies(request.dependentFile, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser)) };
        }

        public static GetManageDependenciesResponse GetManageDependencies()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetManageDependencies);
            return new GetManageDependenciesResponse { success = true, dependentFiles = DependenciesManagement.GetDependentFileList() };
        }

        // The download, copy and file check have no entry of their own in the operation list; they
        // are authorized as the dependency maintenance they belong to.
        public static DownloadDependenciesResponse DownloadDependencies(string fileName, string featureName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainDependencies);
            bool isSourceFileExists;
            // The download result and whether the source file was found are returned as two
            // separate flags. A false success can thus be told apart by whether isSourceFileExists
            // is also false.
            var downloaded = DependenciesManagement.DownloadDependencies(fileName, featureName, out isSourceFileExists);
            return new DownloadDependenciesResponse { success = downloaded, isSourceFileExists = isSourceFileExists };
        }

        public static CopyDependenciesResponse CopyDependencies(string fileName, string serverName, string featureName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainDependencies);
            // The success flag is the result of copying the named file to the named server for the
            // feature.
            return new CopyDependenciesResponse { success = DependenciesManagement.CopyDependencies(fileName, serverName, featureName) };
        }

        public static AdminServiceResponse CheckDependencyFileExists(string featureName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainDependencies);
            return new AdminServiceResponse { success = DependenciesManagement.CheckDependencyFileExists(featureName) };
        }

        #endregion

        #region Application groups

        public static AdminServiceResponse ManageApplicationGroup(ManageApplicationGroupRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageApplicationGroup);
            var executingUser = IdentityHelper.GetExecutingUser();
            // The group is stored under the id of the environment resolved from the request
            // context, with the caller's domain and user name recorded.
            return new AdminServiceResponse { success = EnvironmentManagement.ManageApplicationGroup(setting.id, request.applicationGroup, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser)) };
        }

        public static GetApplicationGroupListResponse GetApplicationGroups(string environmentId)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetApplicationGroups);
            // The id is resolved to a setting first, and the groups are then looked up by that
            // setting's id.
            return new GetApplicationGroupListResponse { success = true, applicationGroups = EnvironmentManagement.GetApplicationGroups(setting.id) };
        }

        public static AdminServiceResponse DeleteApplicationGroup(DeleteApplicationGroupRequest request)
        {
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteApplicationGroup);
            // Deletion goes by the application group id from the request, and its result becomes
            // the success flag.
            return new AdminServiceResponse { success = EnvironmentManagement.DeleteApplicationGroup(request.applicationGroupId) };
        }

        #endregion

        #region Business holiday calendars

        public static GetBusinessHolidayCalendarsResponse GetBusinessHolidayCalendars()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetBusinessHolidayCalendars);
            return new GetBusinessHolidayCalendarsResponse { success = true, businessHolidayCalendars = AdminManagement.GetBusinessHolidayCalendars() };
        }

        public static ManageBusinessHolidayCalendarResponse ManageBusinessHolidayCalendar(ManageBusinessHolidayCalendarRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageBusinessHolidayCalendar);
            var executingUser = IdentityHelper.GetExecutingUser();
            // The success flag is the result of ManageBusinessHolidayCalendar, which receives the
            // calendar and the caller's domain and user name.
            return new ManageBusinessHolidayCalendarResponse { success = AdminManagement.ManageBusinessHolidayCalendar(request.businessHolidayCalendar, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser)) };
        }

        /// <summary>
        /// Stores each calendar of the list as given, which carries its active status.
        /// </summary>
        public static UpdateBusinessHolidayStatusResponse UpdateBusinessHolidayStatus(BusinessHolidayCalendarList businessHolidayCalendars)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateBusinessHolidayStatus);
            // The executing user is read once, before the loop, so every calendar in the list
            // records the same user. Each calendar goes through the same save path as
            // ManageBusinessHolidayCalendar, in list order.
            var executingUser = IdentityHelper.GetExecutingUser();
            foreach (var calendar in businessHolidayCalendars)
            {
                AdminManagement.ManageBusinessHolidayCalendar(calendar, IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser));
            }
            return new UpdateBusinessHolidayStatusResponse { success = true };
        }

        /// <summary>
        /// A calendar that environments still use is not deleted.
        /// </summary>
        public static DeleteBusinessHolidayCalendarResponse DeleteBusinessHolidayCalendar(DeleteBusinessHolidayCalendarRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteBusinessHolidayCalendar);
            // A null or empty result means no environment uses the calendar, and the delete goes
            // ahead. Otherwise nothing is deleted and the exception lists the entries joined with
            // ", ". For example, two names Dev and Test give "The calendar is used by the
            // environment(s) Dev, Test."
            var associated = AdminManagement.IsBusinessHolidayCalendarAssociated(request.calendarId);
            if (associated != null && associated.Count > 0)
            {
                throw new Exception(string.Format("The calendar is used by the environment(s) {0}.", string.Join(", ", associated)));
            }
            return new DeleteBusinessHolidayCalendarResponse { success = AdminManagement.DeleteBusinessHolidayCalendar(request.calendarId) };
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Name, SQL instance and management database are required, the management database must be
        /// reachable, and no other environment may have the same name or management database.
        /// </summary>
        private static void ValidateEnvironment(BizTalkEnvironmentSetting setting, string environmentId)
        {
            // The checks run from cheapest to costliest: empty fields first, then a connection to
            // the management database, then a comparison against every configured environment. The
            // first failure throws, and no later check runs.
            if (string.IsNullOrEmpty(setting.name) || string.IsNullOrEmpty(setting.mgmtDbSqlInstanceName) || string.IsNullOrEmpty(setting.mgmtDbName))
            {
                throw new Exception("Environment name, management database and SQL instance are required.");
            }
            if (!new DatabaseManager().CheckDatabaseExists(setting.mgmtDbSqlInstanceName, setting.mgmtDbName))
            {
                throw new Exception(string.Format("Cannot connect to the BizTalk management database '{0}' on '{1}'.", setting.mgmtDbName, setting.mgmtDbSqlInstanceName));
            }
            // The environment being updated is left out by comparing ids without regard to case.
            // On add, environmentId is null, so every configured environment that has an id is
            // compared.
            foreach (var existing in B360Database.EnvironmentDb.GetConfiguredEnvironments(false).Where(e => !string.Equals(e.id, environmentId, StringComparison.OrdinalIgnoreCase)))
            {
                // Names clash without regard to case: "Prod" and "PROD" count as the same name.
                if (string.Equals(existing.name, setting.name, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception(string.Format("An environment named '{0}' already exists.", setting.name));
                }
                // A management database clashes only when both the SQL instance and the database
                // name match, each compared without regard to case. The same database name on a
                // different SQL instance is accepted.
                if (string.Equals(existing.mgmtDbSqlInstanceName, setting.mgmtDbSqlInstanceName, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(existing.mgmtDbName, setting.mgmtDbName, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception(string.Format("The management database '{0}' on '{1}' is configured already.", setting.mgmtDbName, setting.mgmtDbSqlInstanceName));
                }
            }
        }

        private static void AddEnvironmentParameters(SqlCommand command, BizTalkEnvironmentSetting setting)
        {
            // AddWithValue infers each SQL type from the .NET value. Name, instance and database
            // were checked as non-empty by ValidateEnvironment, which both callers run before
            // building the command.
            command.Parameters.AddWithValue("@name", setting.name);
            command.Parameters.AddWithValue("@sqlInstance", setting.mgmtDbSqlInstanceName);
            command.Parameters.AddWithValue("@mgmtDb", setting.mgmtDbName);
            // A null color code is sent as DBNull. A parameter whose value is plain null is not
            // sent at all, and the statement would then fail for lack of that parameter.
            command.Parameters.AddWithValue("@colorCode", (object)setting.colorCode ?? DBNull.Value);
        }

        #endregion
    }
}
