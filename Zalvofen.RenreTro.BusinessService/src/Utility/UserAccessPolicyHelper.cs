/*
 * Builds the permission set a user gets in one BizTalk environment. A UserAccessPolicy is a set of
 * boolean flags plus lists of applications, parties, dashboards and SQL queries. A super user gets
 * a fixed all-true policy. Anyone else gets the policy stored for their account, or, in the
 * role-aware path, the union of their own policy and the policies stored for each matching Windows
 * group. Each path works out which applications the policy covers, from a stored list, the whole
 * environment, named application groups or a wildcard rule, and then applies the environment's
 * system profile. Further helpers derive flags for migrated policies and clamp flags to the
 * licensed feature set.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// All members are static and the class keeps no state of its own, so each call reads the
    /// database managers or ExplorerOM afresh.
    /// </summary>
    public class UserAccessPolicyHelper
    {
        #region SystemProfile

        /// <summary>
        /// Reads the environment's system profile from the admin database. When none is stored, it
        /// returns a permissive profile instead, so callers never receive null from here.
        /// </summary>
        internal static SystemProfile GetSystemProfile(BizTalkEnvironmentSetting setting)
        {
            var systemProfile = B360Database.AdminDb.GetSystemProfile(setting);

            if (systemProfile == null)
            {
                // The fallback turns on the same nine features that ApplySystemProfileRestriction
                // checks, so an environment with no stored profile imposes no system limits. It
                // also supplies a comma-separated list of four match counts, which fills in any
                // policy whose own list is empty.
                systemProfile = new SystemProfile();
                systemProfile.canAccessAEV = true;
                systemProfile.canAccessBAM = true;
                systemProfile.canAccessMBV = true;
                systemProfile.canViewEDIData = true;
                systemProfile.canAccessMonitoringDashboard = true;
                systemProfile.canAccessESBPortal = true;
                systemProfile.canAccessThrottlingAnalyser = true;
                systemProfile.canAccessBackupDRVisualizer = true;
                systemProfile.canAccessRuleEngine = true;

                //BAM16
                systemProfile.maxMatchesList = "10,25,50,100";
            }

            // A stored profile is returned exactly as read, including its maxMatchesList, which
            // ApplySystemProfileRestriction later copies into policies that have none.
            return systemProfile;
        }

        #endregion

        #region Get Single User Access Policy

        /// <summary>
        /// Resolves the policy stored under exactly this domain and user name and ignores group
        /// membership. The role-aware overload below merges group policies instead.
        /// </summary>
        internal static UserAccessPolicy GetUserAccessPolicy(bool isSuperUser, BizTalkEnvironmentSetting setting, string domainName, string userName)
        {
            if (isSuperUser)
            {
                // Super users skip the stored policy entirely and get the all-true admin policy,
                // which is still cut down by the system profile.
                return GetAdminUserAccessPolicy(setting);
            }
            else
            {
                // A null result means no policy has been saved for this account in this
                // environment.
                var policy = B360Database.UserAccessPolicyDb.GetUserAccessPolicy(setting, domainName, userName);
                if (policy != null)
                {
                    // A stored policy is always reported as Custom, whatever profile value was
                    // saved with it.
                    policy.profile = UserAccessPolicyProfileType.Custom;
                    // The restriction step does not touch applicationList or the rule fields, so
                    // running it before the application list is resolved does not change which
                    // applications are granted.
                    policy = ApplySystemProfileRestriction(setting, policy);
                    // Replaces the stored list with the one the policy's rule method produces. For
                    // example, GrantAll turns it into every application currently deployed in the
                    // environment.
                    policy.applicationList = GetUserAccessPoliciesApplicationList(setting, policy);
                }

                // Accounts with no stored policy fall back to the shared default policy from the
                // admin database. That default is returned as read, without the system profile or
                // an application rule being applied here.
                return policy ?? GetDefaultUserAccessPolicy();
            }
        }

        #endregion

        #region Consolidate UserAccessPolicies

        /// <summary>
        /// Role-aware overload: userRoles holds names in domain\group form. Non-super users get the
        /// union of their own policy and the policies of their configured groups.
        /// </summary>
        internal static UserAccessPolicy GetUserAccessPolicy(bool isSuperUser, BizTalkEnvironmentSetting setting, string domainName, string userName, List<string> userRoles)
        {
            if (isSuperUser)
            {
                return GetAdminUserAccessPolicy(setting);
            }
            else
            {
                // Unlike the single-user overload, there is no fallback to the default policy
                // here. When nothing is stored for the user or any group, every flag the
                // consolidation sets comes out false.
                return GetConsolidatedUserAccessPolicy(setting, domainName, userName, userRoles);
            }
        }

        #endregion

        #region Get Consolidated User Access Policy

        internal static UserAccessPolicy GetUserAccessPolicy(BizTalkEnvironmentSetting setting, string domainName, string userName)
        {
            // Looks the policy up by domain and user name only; there is no super-user check, no
            // group merge and no evaluation of the application rule method.
            var policy = B360Database.UserAccessPolicyDb.GetUserAccessPolicy(setting, domainName, userName);

            //license apply -  for the environment
            policy = ApplySystemProfileRestriction(setting, policy);

            // The returned policy keeps the application list exactly as stored; only the system
            // profile limits have been applied.
            return policy;
        }

        #endregion

        #region Super User

        /// <summary>
        /// Turns on nine flags and then lets the environment's license decide eight of them.
        /// canViewSupportLink stays true either way. The same object is mutated and returned.
        /// </summary>
        internal static UserAccessPolicy SetUserAccessPolicyWithoutUserInterface(BizTalkEnvironmentSetting setting, UserAccessPolicy uap)
        {
            // A null policy passes straight through as null, so callers must handle that result
            // themselves.
            if (uap == null) return null;

            // These values stay in place only when the license lookup returns null. Example: with
            // no license policy, canViewLiveFeed stays true; with a license whose canViewLiveFeed
            // is false, it ends false.
            uap.canViewSupportLink = true;
            uap.canAccessApiDocumentation = true;
            uap.canImportExportAlarms = true;
            uap.canSetAutoCorrection = true;
            uap.canUseNotificationChannels = true;
            uap.canSetOperationAutomation = true;
            uap.canSearchArtifacts = true;
            uap.canAccessUserAccessPolocy = true;
            uap.canViewLiveFeed = true;

            //license apply -  for the environment
            var lp = Zalvofen.RenreTro.BusinessService.License.LicenseChecks.GetFeaturesAccessForEnvironment(setting);
            // License values are copied outright rather than combined with the flags set above, so
            // each of the eight flags ends exactly as the license states.
            if (lp != null)
            {
                uap.canAccessApiDocumentation = lp.canAccessApiDocumentation;
                uap.canImportExportAlarms = lp.canImportExportAlarms;
                uap.canSetAutoCorrection = lp.canSetAutoCorrection;
                uap.canUseNotificationChannels = lp.canUseNotificationChannels;
                uap.canSetOperationAutomation = lp.canSetOperationAutomation;
                uap.canSearchArtifacts = lp.canSearchArtifacts;
                uap.canAccessUserAccessPolocy = lp.canAccessUserAccessPolocy;
                uap.canViewLiveFeed = lp.canViewLiveFeed;
                //Admin only
                uap.canViewSupportLink = true;
            }

            // The returned reference is the same object that was passed in, now carrying the
            // license-decided flags.
            return uap;
        }

        #endregion

        #region UAP Migration

        /// <summary>
        /// Sets derived flags from the ones a policy already holds, mutating and returning the same
        /// object. It reads the policy's members directly, so a non-null policy is required.
        /// </summary>
        internal static UserAccessPolicy MigrateUserAccessPolicy(UserAccessPolicy userAccessPolicy)
        {
            // Operation section access is granted to every policy that passes through here,
            // whatever it held before.
            userAccessPolicy.canAccessOperationSection = true;

            //Platform Settings
            if (userAccessPolicy.canAccessPlatformSettings)
            {
                // Platform settings access implies access to each of its six sub-areas. This block
                // runs before the host-instance check below, so a policy with platform settings on
                // keeps canOperateHostInstances even if canAccessHostInstances was stored false.
                userAccessPolicy.canAccessHosts = true;
                userAccessPolicy.canAccessHostInstances = true;
                userAccessPolicy.canAccessMessageBox = true;
                userAccessPolicy.canAccessAdapters = true;
                userAccessPolicy.canAccessBizTalkServers = true;
                userAccessPolicy.canAccessTrackingManager = true;
            }

            //needed for GroupController (to reuse existing getData method)
            if (!userAccessPolicy.canAccessHostInstances)
            {
                // Operating host instances requires seeing them. Example: platform settings off,
                // host instances off and operate on gives operate false.
                userAccessPolicy.canOperateHostInstances = false;
            }

            if (!userAccessPolicy.canAccessESBPortal)
            {
                // Without ESB portal access, both ESB message actions are removed, even if they
                // were stored as true.
                userAccessPolicy.canResubmitESBMessage = false;
                userAccessPolicy.canDeleteESBMessage = false;
            }

            if (userAccessPolicy.canAccessMonitoringDashboard)
            {
                // Dashboard access implies data monitoring dashboard access and the monitoring
                // section. Without it, only alert history is revoked and the other two flags keep
                // their stored values.
                userAccessPolicy.canAccessDataMonitoringDashboard = true;
                userAccessPolicy.canAccessMonitoringSection = true;
            }
            else
            {
                // Nothing else is revoked in this branch; canAccessDataMonitoringDashboard and
                // canAccessMonitoringSection keep whatever value was stored.
                userAccessPolicy.canViewAlertHistory = false;
            }

            if (userAccessPolicy.canAccessThrottlingAnalyser)
            {
                // Throttling analyser access implies the analytics section. The reverse is not
                // applied, so a false analyser flag leaves the section flag unchanged.
                userAccessPolicy.canAccessAnalyticSection = true;
            }

            return userAccessPolicy;
        }

        /// <summary>
        /// Mutates and returns the same policy object and reads its flag directly, so a non-null
        /// policy is required. A false Rule Engine flag leaves the editor flag as stored.
        /// </summary>
        internal static UserAccessPolicy MigrateBREUserAccessPolicy81(UserAccessPolicy userAccessPolicy)
        {
            //Allow to access Rules Editor for existing user who is having access to Rule Engine prior to 8.1 version.
            if (userAccessPolicy.canAccessRuleEngine)
            {
                userAccessPolicy.canAccessRulesEditor = true;
            }

            return userAccessPolicy;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Delegates to the admin database's shared default policy, which single-user lookups
        /// return when an account has no stored policy.
        /// </summary>
        private static UserAccessPolicy GetDefaultUserAccessPolicy()
        {
            return B360Database.AdminDb.GetDefaultUserAccessPolicy();
        }

        /// <summary>
        /// Builds the super-user policy with the SuperUser profile and every capability listed here
        /// set true. The application and party lists are left unset here; the overload that takes a
        /// setting fills them in.
        /// </summary>
        private static UserAccessPolicy GetAdminUserAccessPolicy()
        {
            var uap = new UserAccessPolicy()
            {
                profile = UserAccessPolicyProfileType.SuperUser,
                canViewSupportLink = true,
                canOperateHostInstances = true,
                canOperateApplications = true,
                canOperateServiceInstances = true,
                canAccessApiDocumentation = true,
                canAccessMonitoringSection = true,
                canAccessMonitoringDashboard = true,
                canCreateMapMonitoringAlarms = true,
                canImportExportAlarms = true,
                canSetAutoCorrection = true,
                canAccessDataMonitoring = true,
                canAccessDataMonitoringDashboard = true,
                canViewAlertHistory = true,
                canUseNotificationChannels = true,
                canSetOperationAutomation = true,
                canAccessAzureMonitoring = true,
                canAccessOperationSection = true,
                canSearchArtifacts = true,
                canAccessAuditData = true,
                canAccessUserAccessPolocy = true,
                canViewMessageDetails = true,
                canAccessBackupDRVisualizer = true,
                canAccessMBV = true,
                canAccessSqlInstance = true,
                canAccessHosts = true,
                canAccessHostInstances = true,
                canAccessMessageBox = true,
                canAccessAdapters = true,
                canAccessSQLServers = true,
                canAccessBizTalkServers = true,
                canAccessTrackingManager = true,
                canManageTracking = true,
                canAccessTopology = true,
                canAccessPlatformSettings = true,
                canManageBizTalkNTServices = true,
                canManageSQLNTServices = true,
                canManageSQLJobs = true,
                canAccessGlobalQuery = true,
                canViewTrackingData = true,
                canAccessAEV = true,
                canAccessCusomSQLQuery = true,
                canAccessKnowledgebase = true,
                canEditKnowledgebase = true,
                canAccessBAM = true,
                canAccessESBPortal = true,
                canResubmitESBMessage = true,
                canDeleteESBMessage = true,
                canAccessRuleEngine = true,
                canAccessRulesEditor = true,
                canCreateEditRules = true,
                canPublishDeployRules = true,
                canViewEDIData = true,
                canManageEDIPartiesAgreements = true,
                canViewLiveFeed = true,
                canAccessAzureOperations = true,
                canManageLogicApps = true,
                canAccessAnalyticSection = true,
                canAccessAnalyticMessageFlow = true,
                canAccessThrottlingAnalyser = true,
                canAccessAnalyticNewRelic = true,
                canAccessBizTalkReports = true
            };

            return uap;
        }

        /// <summary>
        /// Completes the super-user policy for one environment. It grants all applications
        /// currently deployed, starts an empty party list and then applies the system profile
        /// limits.
        /// </summary>
        private static UserAccessPolicy GetAdminUserAccessPolicy(BizTalkEnvironmentSetting setting)
        {
            var uap = GetAdminUserAccessPolicy();
            // The list is read live from the environment on each call, so applications deployed
            // later appear without any saved change.
            uap.applicationList = GetEnvironmentApplicationList(setting);
            // Parties start empty. If the system profile disables EDI data, the restriction step
            // replaces this list with a new empty one anyway.
            uap.partiesList = new uapPartiesList();
            //license apply -  for the environment
            uap = ApplySystemProfileRestriction(setting, uap);

            return uap;
        }

        /// <summary>
        /// Asks ExplorerOM for the BizTalk application names in the environment and copies them
        /// into a new uapApplicationList, so callers can add to the result freely.
        /// </summary>
        private static uapApplicationList GetEnvironmentApplicationList(BizTalkEnvironmentSetting setting)
        {
            List<string> applicationNameList = new ExplorerOMManager(setting).GetBizTalkApplicationNames();
            var environmentApplicationList = new uapApplicationList();
            environmentApplicationList.AddRange(applicationNameList);
            return environmentApplicationList;
        }

        /// <summary>
        /// Turns a policy's application rule into a concrete list of application names. Default
        /// returns the policy's own stored list, GrantAll returns every application in the
        /// environment, and ApplicationGroup and WildCard read their settings as JSON from
        /// serializedApplicationRuleConfig. Any other rule method yields an empty list.
        /// </summary>
        internal static uapApplicationList GetUserAccessPoliciesApplicationList(BizTalkEnvironmentSetting setting, UserAccessPolicy userAccessPolicy)
        {
            // Starts empty. The Default and GrantAll cases replace this list; the ApplicationGroup
            // and WildCard cases append to it.
            uapApplicationList userAccessPoliciesApplicationList = new uapApplicationList();

            switch (userAccessPolicy.applicationRuleMethod)
            {
                case ApplicationUserAccessPolicyRuleMethod.Default:
                    // The result is the same list instance the policy holds, not a copy, so
                    // anything added to the result also appears in the policy.
                    userAccessPoliciesApplicationList = userAccessPolicy.applicationList;
                    break;
                case ApplicationUserAccessPolicyRuleMethod.GrantAll:
                    // Each call queries the environment again, so a GrantAll policy always
                    // reflects the applications deployed at the time of the call.
                    userAccessPoliciesApplicationList = GetEnvironmentApplicationList(setting);
                    break;
                case ApplicationUserAccessPolicyRuleMethod.ApplicationGroup:
                    // Groups are loaded by environment id; the rule config holds only group names,
                    // which are matched against these groups.
                    var applicationGroups = B360Database.EnvironmentDb.GetApplicationGroups(setting.id);
                    var applicationGroupApplicationList = new uapApplicationList();
                    // The config is deserialized into a StringList of selected group names, which
                    // is iterated in order.
                    var checkApplicationGroupNamesList = JsonConvert.DeserializeObject<StringList>(userAccessPolicy.serializedApplicationRuleConfig);

                    foreach (var applicationGroupName in checkApplicationGroupNamesList)
                    {
                        // Both names are trimmed and lower-cased before comparing, so a configured
                        // " finance " matches a group named "Finance". FirstOrDefault uses only
                        // the first group with that normalized name, and a name with no matching
                        // group is skipped.
                        var objApplicationGroup = applicationGroups.FirstOrDefault(objApplicationGroup => objApplicationGroup.groupName.Trim().ToLowerInvariant().Equals(applicationGroupName.Trim().ToLowerInvariant()));

                        if (objApplicationGroup != null)
                        {
                            applicationGroupApplicationList.AddRange(objApplicationGroup.applicationList);
                        }
                    }

                    // Applications that appear in several selected groups are kept once. Distinct
                    // compares names exactly, so "OrderApp" and "orderapp" would both remain.
                    userAccessPoliciesApplicationList.AddRange(applicationGroupApplicationList.Distinct().ToList());

                    break;
                case ApplicationUserAccessPolicyRuleMethod.WildCard:
                    // The wildcard filters the environment's current application list, so its
                    // matches change as applications are deployed or removed.
                    var environmentApplicationList = GetEnvironmentApplicationList(setting);
                    var applicationListByWildCardOperation = new uapApplicationList();
                    // The config holds one operator and a searchValue, and every comparison below
                    // ignores case. Example with apps "OrderIn", "OrderOut" and "Billing" and
                    // searchValue "order": StartsWith and Contains keep the first two,
                    // DoesNotContain keeps "Billing", and EndsWith keeps none.
                    var applicationWildCardOperation = JsonConvert.DeserializeObject<ApplicationWildCardOperation>(userAccessPolicy.serializedApplicationRuleConfig);

                    switch (applicationWildCardOperation.wildCardOperator)
                    {
                        case ApplicationWildCardOperator.StartsWith:
                            applicationListByWildCardOperation.AddRange(environmentApplicationList.Where(wildCard => wildCard.StartsWith(applicationWildCardOperation.searchValue, StringComparison.OrdinalIgnoreCase)).ToList());
                            break;

                        case ApplicationWildCardOperator.EndsWith:
                            applicationListByWildCardOperation.AddRange(environmentApplicationList.Where(wildCard => wildCard.EndsWith(applicationWildCardOperation.searchValue, StringComparison.OrdinalIgnoreCase)).ToList());
                            break;

                        case ApplicationWildCardOperator.Contains:
                            // IndexOf with OrdinalIgnoreCase gives a case-insensitive contains
                            // test; a result of zero or more means the value occurs somewhere in
                            // the name.
                            applicationListByWildCardOperation.AddRange(environmentApplicationList.FindAll(wildCard => wildCard.IndexOf(applicationWildCardOperation.searchValue, StringComparison.OrdinalIgnoreCase) >= 0));
                            break;

                        case ApplicationWildCardOperator.DoesNotContain:
                            // The negated test keeps only names for which IndexOf returns -1,
                            // meaning the value does not occur at all.
                            applicationListByWildCardOperation.AddRange(environmentApplicationList.FindAll(wildCard => wildCard.IndexOf(applicationWildCardOperation.searchValue, StringComparison.OrdinalIgnoreCase) < 0));
                            break;
                    }

                    // An operator outside the four cases adds nothing, which leaves the wildcard
                    // result empty.
                    userAccessPoliciesApplicationList.AddRange(applicationListByWildCardOperation.Distinct().ToList());

                    break;
            }


            // ApplicationGroup, WildCard and unknown rule methods return a freshly built list.
            // GrantAll returns a new environment list, while Default hands back the policy's own
            // list.
            return userAccessPoliciesApplicationList;
        }

        /// <summary>
        /// Applies one further wildcard condition to an already computed list, using the same four
        /// case-insensitive operators as the WildCard rule. It builds a new list and leaves the
        /// input list untouched.
        /// </summary>
        private static uapApplicationList GetAdditionalWildCardSearch(WildCardAdditionalCondition wildCardAdditionalCondition, uapApplicationList uapApplicationList)
        {
            uapApplicationList additionalWildCardList = new uapApplicationList();
            // An unrecognized operator matches none of the cases, so the returned list stays
            // empty.
            switch (wildCardAdditionalCondition.wildCardOperator)
            {
                case ApplicationWildCardOperator.StartsWith:
                    additionalWildCardList.AddRange(uapApplicationList.Where(wildCard => wildCard.StartsWith(wildCardAdditionalCondition.searchValue, StringComparison.OrdinalIgnoreCase)).ToList());
                    break;
                case ApplicationWildCardOperator.EndsWith:
                    additionalWildCardList.AddRange(uapApplicationList.Where(wildCard => wildCard.EndsWith(wildCardAdditionalCondition.searchValue, StringComparison.OrdinalIgnoreCase)).ToList());
                    break;
                case ApplicationWildCardOperator.Contains:
                    additionalWildCardList.AddRange(uapApplicationList.FindAll(wildCard => wildCard.IndexOf(wildCardAdditionalCondition.searchValue, StringComparison.OrdinalIgnoreCase) >= 0));
                    break;
                case ApplicationWildCardOperator.DoesNotContain:
                    additionalWildCardList.AddRange(uapApplicationList.FindAll(wildCard => wildCard.IndexOf(wildCardAdditionalCondition.searchValue, StringComparison.OrdinalIgnoreCase) < 0));
                    break;
            }
            return additionalWildCardList;
        }

        /// <summary>
        /// Gathers the user's own stored policy and the policy of every role the user holds that is
        /// also configured in this environment. It then merges them all with
        /// ConsolidateUserAccessPolicies.
        /// </summary>
        private static UserAccessPolicy GetConsolidatedUserAccessPolicy(BizTalkEnvironmentSetting setting, string domainName, string userName, IEnumerable<string> userRoles)
        {
            LoggingHelper.Info(LoggingArea.General, "GetConsolidatedUserAccessPolicy: Started");
            var policies = new List<UserAccessPolicy>();
            // The user's own policy is optional; if none is stored, it simply contributes nothing
            // to the merge.
            var policy = B360Database.UserAccessPolicyDb.GetUserAccessPolicy(setting, domainName, userName);

            if (policy != null)
            {
                policies.Add(policy);
            }

            // The configured role names are fetched once and reused for every role the user holds.
            var distinctUserAccessPolicyRoles = B360Database.UserAccessPolicyDb.GetDistinctUserAccessPolicyRoles(setting);

            foreach (var userRole in userRoles)
            {
                // Roles are matched regardless of case, so a user role "CORP\Ops" matches a
                // configured "corp\ops".
                if (distinctUserAccessPolicyRoles.Contains(userRole, StringComparer.OrdinalIgnoreCase))
                {
                    LoggingHelper.Info(LoggingArea.General, string.Format("Matched UserRole Vs 360 Configured Role: {0}", userRole));
                    // The role is split at the backslash into domain and group. For example,
                    // "CORP\Ops" gives domain "CORP" and group "Ops", and the group's policy is
                    // then looked up as if it were a user with that domain and name.
                    var roleArray = userRole.Split('\\');
                    var groupDomainName = roleArray[0];
                    var groupName = roleArray[1];

                    LoggingHelper.Info(LoggingArea.General, string.Format("Pulling UAP for Environment : {0}, Domain :{1}, User : {2}", setting.name, groupDomainName, groupName));

                    //pulling UAP for the AD group
                    var groupPolicy = B360Database.UserAccessPolicyDb.GetUserAccessPolicy(setting, groupDomainName, groupName);

                    // A configured role can still lack a policy in this environment; in that case
                    // it is skipped.
                    if (groupPolicy != null)
                    {
                        LoggingHelper.Info(LoggingArea.General, string.Format("UAP for Group: {0} is not null, so adding to list", userRole));
                        policies.Add(groupPolicy);
                    }
                }
            }

            // If userRoles repeats a role, the same group policy is added more than once; the
            // union merge gives the same result either way.
            var consolidatedPolicy = ConsolidateUserAccessPolicies(setting, policies);

            return consolidatedPolicy;
        }

        /// <summary>
        /// Merges any number of policies into one Custom policy by union. Each merged flag is true
        /// when at least one input has it true, and the application, party and SQL query lists are
        /// pooled with duplicates removed. The system profile is applied last, so it can still
        /// remove a permission that any input granted. An empty input gives every merged flag false
        /// and empty application and party lists.
        /// </summary>
        public static UserAccessPolicy ConsolidateUserAccessPolicies(BizTalkEnvironmentSetting setting, List<UserAccessPolicy> userAccessPolicies)
        {
            // The lists start empty rather than null, so the Add calls below need no null check.
            var uap = new UserAccessPolicy()
            {
                profile = UserAccessPolicyProfileType.Custom,
                applicationList = new uapApplicationList(),
                partiesList = new uapPartiesList()
            };

            // Each input's applications are resolved through its own rule method before merging,
            // so a single GrantAll policy contributes every application in the environment.
            var applicationList = new uapApplicationList();

            foreach (var userAccessPolicy in userAccessPolicies)
            {
                applicationList.AddRange(GetUserAccessPoliciesApplicationList(setting, userAccessPolicy));
            }

            // Names that several policies share are added once, keeping the order in which they
            // were first seen.
            foreach (var application in applicationList.Distinct())
            {
                uap.applicationList.Add(application);
            }
            //Operation section            
            var canOperateApplications = from c in userAccessPolicies where c.canOperateApplications == true select c;
            // Example: if the user's policy has canOperateApplications false and one group policy
            // has it true, the merged value is true.
            uap.canOperateApplications = canOperateApplications.Any();

            var canOperateHostInstances = from c in userAccessPolicies where c.canOperateHostInstances == true select c;
            uap.canOperateHostInstances = canOperateHostInstances.Any();

            var canOperateServiceInstances = from c in userAccessPolicies where c.canOperateServiceInstances == true select c;
            uap.canOperateServiceInstances = canOperateServiceInstances.Any();

            var canAccessAzureOperations = from c in userAccessPolicies where c.canAccessAzureOperations == true select c;
            uap.canAccessAzureOperations = canAccessAzureOperations.Any();

            //if any role has advanced dashboard setting applied, then include the policy to all users
            setOperationDashboardUserAccessPolicy(userAccessPolicies, uap);
            // Both dashboard merges write only the dashboard policy fields of uap, so where they
            // run does not affect any other merged result.
            setAnalyticsDashboardUserAccessPolicy(userAccessPolicies, uap);

            //MONITORING SECTION
            var canAccessApiDocumentation = from c in userAccessPolicies where c.canAccessApiDocumentation == true select c;
            // Monitoring flags below follow the same any-input-grants rule as the operation flags
            // above.
            uap.canAccessApiDocumentation = canAccessApiDocumentation.Any();

            var canAccessMonitoringSection = from c in userAccessPolicies where c.canAccessMonitoringSection == true select c;
            uap.canAccessMonitoringSection = canAccessMonitoringSection.Any();

            var canCreateMapMonitoringAlarms = from c in userAccessPolicies where c.canCreateMapMonitoringAlarms == true select c;
            uap.canCreateMapMonitoringAlarms = canCreateMapMonitoringAlarms.Any();

            var canAccessMonitoringDashboard = from c in userAccessPolicies where c.canAccessMonitoringDashboard == true select c;
            uap.canAccessMonitoringDashboard = canAccessMonitoringDashboard.Any();

            var canAccessAzureMonitoring = from c in userAccessPolicies where c.canAccessAzureMonitoring == true select c;
            uap.canAccessAzureMonitoring = canAccessAzureMonitoring.Any();

            var canImportExportAlarms = from c in userAccessPolicies where c.canImportExportAlarms == true select c;
            uap.canImportExportAlarms = canImportExportAlarms.Any();

            var canSetAutoCorrection = from c in userAccessPolicies where c.canSetAutoCorrection == true select c;
            uap.canSetAutoCorrection = canSetAutoCorrection.Any();

            var canAccessDataMonitoring = from c in userAccessPolicies where c.canAccessDataMonitoring == true select c;
            uap.canAccessDataMonitoring = canAccessDataMonitoring.Any();

            var canAccessDataMonitoringDashboard = from c in userAccessPolicies where c.canAccessDataMonitoringDashboard == true select c;
            uap.canAccessDataMonitoringDashboard = canAccessDataMonitoringDashboard.Any();

            var canViewAlertHistory = from c in userAccessPolicies where c.canViewAlertHistory == true select c;
            uap.canViewAlertHistory = canViewAlertHistory.Any();

            var canUseNotificationChannels = from c in userAccessPolicies where c.canUseNotificationChannels == true select c;
            uap.canUseNotificationChannels = canUseNotificationChannels.Any();

            var canSetOperationAutomation = from c in userAccessPolicies where c.canSetOperationAutomation == true select c;
            uap.canSetOperationAutomation = canSetOperationAutomation.Any();

            //ADMINISTRATION SECTION
            var canAccessOperationSection = from c in userAccessPolicies where c.canAccessOperationSection == true select c;
            uap.canAccessOperationSection = canAccessOperationSection.Any();

            var canSearchArtifacts = from c in userAccessPolicies where c.canSearchArtifacts == true select c;
            uap.canSearchArtifacts = canSearchArtifacts.Any();

            var canAccessUserAccessPolocy = from c in userAccessPolicies where c.canAccessUserAccessPolocy == true select c;
            uap.canAccessUserAccessPolocy = canAccessUserAccessPolocy.Any();

            var canAccessAuditData = from c in userAccessPolicies where c.canAccessAuditData == true select c;
            uap.canAccessAuditData = canAccessAuditData.Any();

            var canViewMessageDetails = from c in userAccessPolicies where c.canViewMessageDetails == true select c;
            uap.canViewMessageDetails = canViewMessageDetails.Any();

            var canAccessBackupDRVisualizer = from c in userAccessPolicies where c.canAccessBackupDRVisualizer == true select c;
            uap.canAccessBackupDRVisualizer = canAccessBackupDRVisualizer.Any();

            var canAccessMBV = from c in userAccessPolicies where c.canAccessMBV == true select c;
            uap.canAccessMBV = canAccessMBV.Any();

            var canAccessSqlInstance = from c in userAccessPolicies where c.canAccessSqlInstance == true select c;
            uap.canAccessSqlInstance = canAccessSqlInstance.Any();

            var canAccessHosts = from c in userAccessPolicies where c.canAccessHosts == true select c;
            uap.canAccessHosts = canAccessHosts.Any();

            var canAccessHostInstances = from c in userAccessPolicies where c.canAccessHostInstances == true select c;
            uap.canAccessHostInstances = canAccessHostInstances.Any();

            var canAccessMessageBox = from c in userAccessPolicies where c.canAccessMessageBox == true select c;
            uap.canAccessMessageBox = canAccessMessageBox.Any();

            var canAccessAdapters = from c in userAccessPolicies where c.canAccessAdapters == true select c;
            uap.canAccessAdapters = canAccessAdapters.Any();

            var canAccessBizTalkServers = from c in userAccessPolicies where c.canAccessBizTalkServers == true select c;
            uap.canAccessBizTalkServers = canAccessBizTalkServers.Any();

            var canManageBizTalkNTServices = from c in userAccessPolicies where c.canManageBizTalkNTServices == true select c;
            uap.canManageBizTalkNTServices = canManageBizTalkNTServices.Any();

            var canAccessSQLServers = from c in userAccessPolicies where c.canAccessSQLServers == true select c;
            uap.canAccessSQLServers = canAccessSQLServers.Any();

            var canManageSQLNTServices = from c in userAccessPolicies where c.canManageSQLNTServices == true select c;
            uap.canManageSQLNTServices = canManageSQLNTServices.Any();

            var canManageSQLJobs = from c in userAccessPolicies where c.canManageSQLJobs == true select c;
            uap.canManageSQLJobs = canManageSQLJobs.Any();

            var canAccessTrackingManager = from c in userAccessPolicies where c.canAccessTrackingManager == true select c;
            uap.canAccessTrackingManager = canAccessTrackingManager.Any();

            var canManageTracking = from c in userAccessPolicies where c.canManageTracking == true select c;
            uap.canManageTracking = canManageTracking.Any();

            var canAccessTopology = from c in userAccessPolicies where c.canAccessTopology == true select c;
            uap.canAccessTopology = canAccessTopology.Any();

            var canAccessPlatformSettings = from c in userAccessPolicies where c.canAccessPlatformSettings == true select c;
            uap.canAccessPlatformSettings = canAccessPlatformSettings.Any();

            var canAccessGlobalQuery = from c in userAccessPolicies where c.canAccessGlobalQuery == true select c;
            uap.canAccessGlobalQuery = canAccessGlobalQuery.Any();

            var canViewTrackingData = from c in userAccessPolicies where c.canViewTrackingData == true select c;
            uap.canViewTrackingData = canViewTrackingData.Any();

            var canAccessAEV = from c in userAccessPolicies where c.canAccessAEV == true select c;
            uap.canAccessAEV = canAccessAEV.Any();

            var canAccessCusomSQLQuery = from c in userAccessPolicies where c.canAccessCusomSQLQuery == true select c;
            uap.canAccessCusomSQLQuery = canAccessCusomSQLQuery.Any();

            var canAccessAllCustomSQLQuery = from c in userAccessPolicies where c.canAccessAllCustomSQLQuery == true select c;
            // Access to all custom SQL queries merges like the other flags; the finer SQL
            // permissions are merged in the advanced policy below.
            uap.canAccessAllCustomSQLQuery = canAccessAllCustomSQLQuery.Any();


            // The advanced SQL policy is built only when some input has one; otherwise this field
            // is not set here.
            if (userAccessPolicies.Where(c => c.customSQLAdvancedUserAccessPolicy != null).Any())
            {
                uapSQLQueryList uapSQLQueryList = new uapSQLQueryList();

                // Each of the five SQL permissions starts false and becomes true if any input
                // grants it, matching the union rule used for the flat flags.
                var uapCustomQueryList = new CustomSQLAdvancedUserAccessPolicy()
                {
                    canAddCusomSQLQuery = false,
                    canDeleteCusomSQLQuery = false,
                    canEditExecuteCusomSQLQuery = false,
                    canEditSaveCusomSQLQuery = false,
                    canExportQueryResults = false,
                    queryList = new uapSQLQueryList()
                };

                foreach (var userAccessPolicy in userAccessPolicies)
                {
                    // Inputs without an advanced SQL policy are skipped, and an advanced policy
                    // with a null query list adds no queries.
                    if (userAccessPolicy.customSQLAdvancedUserAccessPolicy != null)
                    {
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.canAddCusomSQLQuery)
                            uapCustomQueryList.canAddCusomSQLQuery = true;
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.canDeleteCusomSQLQuery)
                            uapCustomQueryList.canDeleteCusomSQLQuery = true;
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.canEditExecuteCusomSQLQuery)
                            uapCustomQueryList.canEditExecuteCusomSQLQuery = true;
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.canEditSaveCusomSQLQuery)
                            uapCustomQueryList.canEditSaveCusomSQLQuery = true;
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.canExportQueryResults)
                            uapCustomQueryList.canExportQueryResults = true;
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList != null)
                            uapSQLQueryList.AddRange(userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList);
                    }
                }

                // Queries that several policies share are kept once, judged by the default
                // equality of the query list's element type.
                foreach (var applicationQuery in uapSQLQueryList.Distinct())
                {
                    uapCustomQueryList.queryList.Add(applicationQuery);
                }

                uap.customSQLAdvancedUserAccessPolicy = uapCustomQueryList;
            }

            var canAccessKnowledgebase = from c in userAccessPolicies where c.canAccessKnowledgebase == true select c;
            uap.canAccessKnowledgebase = canAccessKnowledgebase.Any();

            var canEditKnowledgebase = from c in userAccessPolicies where c.canEditKnowledgebase == true select c;
            uap.canEditKnowledgebase = canEditKnowledgebase.Any();

            var canAccessBAM = from c in userAccessPolicies where c.canAccessBAM == true select c;
            uap.canAccessBAM = canAccessBAM.Any();

            var canAccessESBPortal = from c in userAccessPolicies where c.canAccessESBPortal == true select c;
            uap.canAccessESBPortal = canAccessESBPortal.Any();

            var canResubmitESBMessage = from c in userAccessPolicies where c.canResubmitESBMessage == true select c;
            uap.canResubmitESBMessage = canResubmitESBMessage.Any();

            var canDeleteESBMessage = from c in userAccessPolicies where c.canDeleteESBMessage == true select c;
            uap.canDeleteESBMessage = canDeleteESBMessage.Any();

            var canAccessRuleEngine = from c in userAccessPolicies where c.canAccessRuleEngine == true select c;
            uap.canAccessRuleEngine = canAccessRuleEngine.Any();

            var canAccessRulesEditor = from c in userAccessPolicies where c.canAccessRulesEditor == true select c;
            uap.canAccessRulesEditor = canAccessRulesEditor.Any();

            var canCreateEditRules = from c in userAccessPolicies where c.canCreateEditRules == true select c;
            uap.canCreateEditRules = canCreateEditRules.Any();

            var canPublishDeployRules = from c in userAccessPolicies where c.canPublishDeployRules == true select c;
            uap.canPublishDeployRules = canPublishDeployRules.Any();

            var canViewEDIData = from c in userAccessPolicies where c.canViewEDIData == true select c;
            uap.canViewEDIData = canViewEDIData.Any();

            var canManageEDIPartiesAgreements = from c in userAccessPolicies where c.canManageEDIPartiesAgreements == true select c;
            uap.canManageEDIPartiesAgreements = canManageEDIPartiesAgreements.Any();

            // Parties from every input are pooled and then added once each, in the same way as
            // applications.
            var uapPartieLists = new uapPartiesList();

            foreach (var userAccessPolicy in userAccessPolicies)
            {
                uapPartieLists.AddRange(userAccessPolicy.partiesList);
            }

            foreach (var partiesList in uapPartieLists.Distinct())
            {
                uap.partiesList.Add(partiesList);
            }

            var canViewLiveFeed = from c in userAccessPolicies where c.canViewLiveFeed == true select c;
            uap.canViewLiveFeed = canViewLiveFeed.Any();

            //Analytics
            var canAccessAnalyticSection = from c in userAccessPolicies where c.canAccessAnalyticSection == true select c;
            // Analytics flags merge the same way; the merged canAccessThrottlingAnalyser comes
            // from each input's own canAccessThrottlingAnalyser.
            uap.canAccessAnalyticSection = canAccessAnalyticSection.Any();

            var canAccessAnalyticMessageFlow = from c in userAccessPolicies where c.canAccessAnalyticMessageFlow == true select c;
            uap.canAccessAnalyticMessageFlow = canAccessAnalyticMessageFlow.Any();

            var canAccessThrottleAnalyzer = from c in userAccessPolicies where c.canAccessThrottlingAnalyser == true select c;
            uap.canAccessThrottlingAnalyser = canAccessThrottleAnalyzer.Any();

            var canAccessBizTalkReport = from c in userAccessPolicies where c.canAccessBizTalkReports == true select c;
            uap.canAccessBizTalkReports = canAccessBizTalkReport.Any();

            var canAccessAnalyticNewrelic = from c in userAccessPolicies where c.canAccessAnalyticNewRelic == true select c;
            // Example of the final step that follows: a group grants canAccessBAM, but the
            // environment's system profile disables BAM, so the merged policy ends with
            // canAccessBAM false.
            uap.canAccessAnalyticNewRelic = canAccessAnalyticNewrelic.Any();

            //license apply -  for the environment
            uap = ApplySystemProfileRestriction(setting, uap);

            //user access policy loaded
            return uap;
        }

        /// <summary>
        /// Merges the operation dashboard settings of all inputs into uap, only when at least one
        /// input has such a policy; otherwise uap's field is left as it was. Dashboard names are
        /// pooled and de-duplicated. The four boolean settings are overwritten by each input in
        /// turn, so they end with the values of the last input in list order that has the policy.
        /// </summary>
        public static void setOperationDashboardUserAccessPolicy(List<UserAccessPolicy> userAccessPolicies, UserAccessPolicy uap)
        {
            if (userAccessPolicies.Where(userAccessPolicy => userAccessPolicy.adminDashboardAdvancedPolicy != null).Any())
            {
                var dashboardList = new dashboardList();
                var uapCustomQueryList = new uapDashboard()
                {
                    dashboardList = new dashboardList(),
                    canAccessAllDashboards = false,
                    canManageDashboards = false,
                    canManageWidgets = false,
                    canExportDashboard = false
                };

                foreach (var userAccessPolicy in userAccessPolicies)
                {
                    if (userAccessPolicy.adminDashboardAdvancedPolicy == null)
                    {
                        continue;
                    }

                    if (userAccessPolicy.adminDashboardAdvancedPolicy.dashboardList != null)
                    {
                        dashboardList.AddRange(userAccessPolicy.adminDashboardAdvancedPolicy.dashboardList);
                    }

                    // Example: inputs A with canManageDashboards true and then B with it false
                    // give false; in the order B then A they give true.
                    uapCustomQueryList.canAccessAllDashboards = userAccessPolicy.adminDashboardAdvancedPolicy.canAccessAllDashboards;
                    uapCustomQueryList.canManageDashboards = userAccessPolicy.adminDashboardAdvancedPolicy.canManageDashboards;
                    uapCustomQueryList.canManageWidgets = userAccessPolicy.adminDashboardAdvancedPolicy.canManageWidgets;
                    uapCustomQueryList.canExportDashboard = userAccessPolicy.adminDashboardAdvancedPolicy.canExportDashboard;
                }

                // Cast<string> treats the pooled entries as names, and Distinct drops exact
                // duplicates before they are copied into the result's own list.
                uapCustomQueryList.dashboardList.AddRange(dashboardList.Cast<string>().Distinct().Select(dashboard => dashboard));

                uap.adminDashboardAdvancedPolicy = uapCustomQueryList;
            }
        }

        /// <summary>
        /// Performs the same merge as setOperationDashboardUserAccessPolicy, but for the analytics
        /// dashboard policy. Here too the four boolean settings end with the values of the last
        /// contributing input.
        /// </summary>
        public static void setAnalyticsDashboardUserAccessPolicy(List<UserAccessPolicy> userAccessPolicies, UserAccessPolicy uap)
        {
            if (userAccessPolicies.Where(userAccessPolicy => userAccessPolicy.analyticsDashboardAdvancedPolicy != null).Any())
            {
                var dashboardList = new dashboardList();
                var uapCustomQueryList = new uapDashboard()
                {
                    dashboardList = new dashboardList(),
                    canAccessAllDashboards = false,
                    canManageDashboards = false,
                    canManageWidgets = false,
                    canExportDashboard = false
                };

                foreach (var userAccessPolicy in userAccessPolicies)
                {
                    if (userAccessPolicy.analyticsDashboardAdvancedPolicy == null)
                    {
                        continue;
                    }

                    if (userAccessPolicy.analyticsDashboardAdvancedPolicy.dashboardList != null)
                    {
                        dashboardList.AddRange(userAccessPolicy.analyticsDashboardAdvancedPolicy.dashboardList);
                    }

                    uapCustomQueryList.canAccessAllDashboards = userAccessPolicy.analyticsDashboardAdvancedPolicy.canAccessAllDashboards;
                    uapCustomQueryList.canManageDashboards = userAccessPolicy.analyticsDashboardAdvancedPolicy.canManageDashboards;
                    uapCustomQueryList.canManageWidgets = userAccessPolicy.analyticsDashboardAdvancedPolicy.canManageWidgets;
                    uapCustomQueryList.canExportDashboard = userAccessPolicy.analyticsDashboardAdvancedPolicy.canExportDashboard;
                }

                uapCustomQueryList.dashboardList.AddRange(dashboardList.Cast<string>().Distinct().Select(dashboard => dashboard));

                // Replaces any analytics dashboard policy already on uap with the merged one.
                uap.analyticsDashboardAdvancedPolicy = uapCustomQueryList;
            }
        }

        /// <summary>
        /// Clamps a policy to the environment's system profile. Each check can only turn a flag off
        /// or empty the party list; the one additive step fills maxMatchesList when the policy has
        /// none. The same object is mutated and returned.
        /// </summary>
        private static UserAccessPolicy ApplySystemProfileRestriction(BizTalkEnvironmentSetting setting, UserAccessPolicy uap)
        {
            // The profile is read from the database on every call. With no stored profile, the
            // permissive fallback leaves every flag as it was.
            var systemProfile = GetSystemProfile(setting);

            //left panel on landing page
            if (!systemProfile.canAccessAEV)
            {
                uap.canAccessAEV = false;
            }
            if (!systemProfile.canAccessBAM)
            {
                uap.canAccessBAM = false;
            }
            if (!systemProfile.canAccessMBV)
            {
                uap.canAccessMBV = false;
            }
            //EDI Data
            if (!systemProfile.canViewEDIData)
            {
                // Disabling EDI data also removes party management and replaces the party list
                // with an empty one, so no parties remain visible.
                uap.canViewEDIData = false;
                uap.canManageEDIPartiesAgreements = false;
                uap.partiesList = new uapPartiesList();
            }
            //monitoring tab of main dashboard
            if (!systemProfile.canAccessMonitoringDashboard)
            {
                // Only the monitoring section flag is cleared here; the policy's own
                // canAccessMonitoringDashboard is left as it was.
                uap.canAccessMonitoringSection = false;
            }
            //esb portal
            if (!systemProfile.canAccessESBPortal)
            {
                uap.canAccessESBPortal = false;
            }
            //throttling anayzler
            if (!systemProfile.canAccessThrottlingAnalyser)
            {
                uap.canAccessThrottlingAnalyser = false;
            }
            //dr
            if (!systemProfile.canAccessBackupDRVisualizer)
            {
                uap.canAccessBackupDRVisualizer = false;
            }
            //rule
            if (!systemProfile.canAccessRuleEngine)
            {
                uap.canAccessRuleEngine = false;
                // The rules editor is cleared together with the rule engine. Afterwards, the
                // profile's maxMatchesList is copied only into a policy whose own list is null or
                // empty, so a value saved on the policy takes precedence.
                uap.canAccessRulesEditor = false;
            }

            //BAM 16 apply the system profile settings
            if (String.IsNullOrEmpty(uap.maxMatchesList))
                uap.maxMatchesList = systemProfile.maxMatchesList;

            // The caller receives the same object it passed in, with the system profile limits now
            // applied.
            return uap;
        }

        /// <summary>
        /// Clamps a policy to the license. It picks a license policy and then turns off every flag
        /// the license denies, leaving flags the license grants as they were; it never turns a
        /// permission on.
        /// </summary>
        private static UserAccessPolicy ApplyLicensePolicyRestriction_(BizTalkEnvironmentSetting setting, UserAccessPolicy uap)
        {
            // The all-false default is used when there is no setting or the environment id is not
            // configured, and also when the license lookup returns null. In those cases every flag
            // checked below ends false.
            var lp = (setting == null || B360Database.EnvironmentDb.GetConfiguredEnvironment(setting.id) == null) ?
                      GetDefaultLicensePolicy() : LicenseChecks.GetFeaturesAccessForEnvironment(setting);

            if (lp == null)
            {
                lp = GetDefaultLicensePolicy();
            }

            //operation section
            if (!lp.canOperateHostInstances)
            {
                // Every check follows this pattern. Example: a license with canOperateApplications
                // false and a policy with it true gives false, while a license with it true leaves
                // the policy's own value unchanged.
                uap.canOperateHostInstances = false;
            }
            if (!lp.canOperateApplications)
            {
                uap.canOperateApplications = false;
            }
            if (!lp.canOperateServiceInstances)
            {
                uap.canOperateServiceInstances = false;
            }

            ///////////////Monitoring
            if (!lp.canAccessApiDocumentation)
            {
                uap.canAccessApiDocumentation = false;
            }

            if (!lp.canAccessMonitoringSection)
            {
                uap.canAccessMonitoringSection = false;
            }
            if (!lp.canAccessMonitoringDashboard)
            {
                uap.canAccessMonitoringDashboard = false;
            }
            if (!lp.canCreateMapMonitoringAlarms)
            {
                uap.canCreateMapMonitoringAlarms = false;
            }
            if (!lp.canImportExportAlarms)
            {
                uap.canImportExportAlarms = false;
            }
            if (!lp.canViewAlertHistory)
            {
                uap.canViewAlertHistory = false;
            }

            if (!lp.canAccessDataMonitoring)
            {
                uap.canAccessDataMonitoring = false;
            }
            if (!lp.canAccessDataMonitoringDashboard)
            {
                uap.canAccessDataMonitoringDashboard = false;
            }
            if (!lp.canSetAutoCorrection)
            {
                uap.canSetAutoCorrection = false;
            }
            if (!lp.canUseNotificationChannels)
            {
                uap.canUseNotificationChannels = false;
            }
            if (!lp.canSetOperationAutomation)
            {
                uap.canSetOperationAutomation = false;
            }

            //Administration Section
            if (!lp.canAccessOperationSection)
            {
                // Administration checks come next and follow the same pattern, clearing a policy
                // flag only where the license flag is false.
                uap.canAccessOperationSection = false;
            }
            if (!lp.canSearchArtifacts)
            {
                uap.canSearchArtifacts = false;
            }
            if (!lp.canAccessAuditData)
            {
                uap.canAccessAuditData = false;
            }
            if (!lp.canAccessUserAccessPolocy)
            {
                uap.canAccessUserAccessPolocy = false;
            }

            if (!lp.canAccessBackupDRVisualizer)
            {
                uap.canAccessBackupDRVisualizer = false;
            }
            if (!lp.canAccessMBV)
            {
                uap.canAccessMBV = false;
            }

            if (!lp.canAccessSqlInstance)
            {
                uap.canAccessSqlInstance = false;
            }

            if (!lp.canAccessHosts)
            {
                uap.canAccessHosts = false;
            }
            if (!lp.canAccessHostInstances)
            {
                uap.canAccessHostInstances = false;
            }
            if (!lp.canAccessMessageBox)
            {
                uap.canAccessMessageBox = false;
            }
            if (!lp.canAccessAdapters)
            {
                uap.canAccessAdapters = false;
            }
            if (!lp.canAccessBizTalkServers)
            {
                uap.canAccessBizTalkServers = false;
            }
            if (!lp.canAccessTrackingManager)
            {
                uap.canAccessTrackingManager = false;
            }
            if (!lp.canManageTracking)
            {
                uap.canManageTracking = false;
            }
            if (!lp.canAccessTopology)
            {
                uap.canAccessTopology = false;
            }

            if (!lp.canAccessGlobalQuery)
            {
                uap.canAccessGlobalQuery = false;
            }
            if (!lp.canViewTrackingData)
            {
                uap.canViewTrackingData = false;
            }

            //Themes & Extensibility
            if (!lp.canAccessAEV)
            {
                uap.canAccessAEV = false;
            }
            if (!lp.canAccessCusomSQLQuery)
            {
                uap.canAccessCusomSQLQuery = false;
            }
            if (!lp.canAccessKnowledgebase)
            {
                uap.canAccessKnowledgebase = false;
            }
            if (!lp.canAccessBAM)
            {
                uap.canAccessBAM = false;
            }

            //pro features
            if (!lp.canAccessESBPortal)
            {
                uap.canAccessESBPortal = false;
            }

            if (!lp.canAccessRuleEngine)
            {
                uap.canAccessRuleEngine = false;
            }
            if (!lp.canAccessRulesEditor)
            {
                uap.canAccessRulesEditor = false;
            }

            if (!lp.canViewEDIData)
            {
                uap.canViewEDIData = false;
            }
            if (!lp.canManageEDIPartiesAgreements)
            {
                uap.canManageEDIPartiesAgreements = false;
            }

            if (!lp.canViewLiveFeed)
            {
                uap.canViewLiveFeed = false;
            }

            //Analytics
            if (!lp.canAccessAnalyticSection)
            {
                uap.canAccessAnalyticSection = false;
            }
            if (!lp.canAccessAnalyticMessageFlow)
            {
                uap.canAccessAnalyticMessageFlow = false;
            }
            if (!lp.canAccessThrottlingAnalyser)
            {
                uap.canAccessThrottlingAnalyser = false;
            }
            if (!lp.canAccessBizTalkReports)
            {
                uap.canAccessBizTalkReports = false;
            }

            return uap;
        }

        /// <summary>
        /// Returns a license policy with every listed feature false, the most restrictive fallback,
        /// used whenever no environment license can be found.
        /// </summary>
        private static LicensePolicy GetDefaultLicensePolicy()
        {
            var lp = new LicensePolicy()
            {
                canOperateHostInstances = false,
                canOperateApplications = false,
                canOperateServiceInstances = false,
                canAddCustomDashboard = false,
                canAddCustomDashboardWidget = false,
                canAccessApiDocumentation = false,
                canAccessMonitoringSection = false,
                canAccessMonitoringDashboard = false,
                canCreateMapMonitoringAlarms = false,
                canImportExportAlarms = false,
                canViewAlertHistory = false,
                canAccessDataMonitoring = false,
                canAccessDataMonitoringDashboard = false,
                canSetAutoCorrection = false,
                canAccessAzureMonitoring = false,
                canAccessMSMQMonitoring = false,
                canAccessFileMonitoring = false,
                canAccessFTPMonitoring = false,
                canAccessSFTPMonitoring = false,
                canAccessIBMMQMonitoring = false,
                canUseNotificationChannels = false,
                canSetOperationAutomation = false,
                canAccessOperationSection = false,
                canAccessAzureOperations = false,
                canSearchArtifacts = false,
                canAccessAuditData = false,
                canAccessUserAccessPolocy = false,
                canAccessBackupDRVisualizer = false,
                canAccessMBV = false,
                canAccessSqlInstance = false,
                canAccessHosts = false,
                canAccessHostInstances = false,
                canAccessMessageBox = false,
                canAccessAdapters = false,
                canAccessBizTalkServers = false,
                canAccessTrackingManager = false,
                canManageTracking = false,
                canAccessTopology = false,
                canAccessGlobalQuery = false,
                canViewTrackingData = false,
                canAccessAEV = false,
                canAccessCusomSQLQuery = false,
                canAccessKnowledgebase = false,
                canAccessBAM = false,
                canAccessESBPortal = false,
                canAccessRuleEngine = false,
                canAccessRulesEditor = false,
                canViewEDIData = false,
                canManageEDIPartiesAgreements = false,
                canViewLiveFeed = false,
                canAccessAnalyticSection = false,
                canAccessAnalyticMessageFlow = false,
                canAccessThrottlingAnalyser = false,
                canAccessAnalyticNewRelic = false,
                canAccessBizTalkReports = false
            };
            return lp;
        }

        #endregion
    }
}
