/*
 * Works out who is calling the service and what they may reach. It takes the caller from the WCF
 * security context, from a Service-Bus-Identity header mapped through the admin database, or from
 * the process account. It checks that groups or users exist on the local machine or a domain. NT
 * group names come from a database cache keyed by user name, or else by translating the identity's
 * group SIDs, and are matched case-insensitively against the admin roles and user access policy
 * roles stored in the database. Most policy paths call IsSuperUser, so one lookup may resolve the
 * caller's identity and groups several times.
 */
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Security.Principal;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Environment = System.Environment;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class IdentityHelper
    {
        /// <summary>
        /// One key type serves two purposes: it asks whether database caching is switched on, and
        /// it labels the cached comma-joined group list stored under the user's name.
        /// </summary>
        private const string NtUserGroupCacheKeyType = "NTUSERGROUP";

        public static bool IsValidRole(string domainName,string roleName)
        {
            LoggingHelper.Info(LoggingArea.General, "###New Version for HM###");
            // A "." or the machine name, in any case, means a local group, so the lookup uses a
            // Machine context. Every other value is treated as a domain name. domainName must not
            // be null, because ToUpperInvariant is called on it.
            if (domainName.ToUpperInvariant() == Environment.MachineName.ToUpperInvariant() || domainName == ".")
            {
                domainName = Environment.MachineName;
                using (var principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Machine, domainName))
                {
                    return System.DirectoryServices.AccountManagement.GroupPrincipal.FindByIdentity(principalContext, System.DirectoryServices.AccountManagement.IdentityType.Name, roleName) != null;
                }
            }
            else
            {
                 // The admin database may hold a container path. When it is null or empty, the
                 // domain context searches the domain's default container; otherwise the search is
                 // limited to that path.
                 string path = B360Database.AdminDb.GetActiveDirectoryCustomPath();
                 System.DirectoryServices.AccountManagement.PrincipalContext principalContext;
                 if (string.IsNullOrEmpty(path))
                 {
                     principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, domainName);
                 }
                 else
                 {
                     principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, domainName,path);
                 }
                 // Both branches assign the context before this block, so it is disposed whichever
                 // constructor built it.
                 using (principalContext)
                {
                    return System.DirectoryServices.AccountManagement.GroupPrincipal.FindByIdentity(principalContext, System.DirectoryServices.AccountManagement.IdentityType.Name, roleName) != null;
                }
            }
        }

        /// <summary>
        /// Returns null when there is no WCF security context, for example outside a service
        /// operation. The cast throws InvalidCastException if the primary identity is not a
        /// WindowsIdentity.
        /// </summary>
        internal static WindowsIdentity GetExecutingUserIdentity()
        {
            var context = ServiceSecurityContext.Current;
            if (context != null)
            {
                return (WindowsIdentity)context.PrimaryIdentity;
            }
            return null;
        }

        internal static WindowsIdentity GetProcessIdentity()
        {
            return WindowsIdentity.GetCurrent();
        }

        /// <summary>
        /// Returns only the groups the caller actually belongs to. Admin roles are considered only
        /// for super users, and user access policy roles are always considered. For example, if the
        /// caller is in "DOM\\Ops" and "DOM\\Dev" and the policy roles are "dom\\ops" and
        /// "DOM\\Sales", only "dom\\ops" is added, in the database's spelling.
        /// </summary>
        internal static UserNTGroups GetUserNTGroups(BizTalkEnvironmentSetting setting)
        {
            UserNTGroups ntGroups = new UserNTGroups();

            var identity = GetExecutingUserIdentity();

            List<string> userRoles = GetNTGroupsForCurrentUser(identity);

            // IsSuperUser resolves the identity and its groups again, on its own.
            if (IsSuperUser())
            {
                //add user groups member that are admin
                var adminRoles = B360Database.UserAccessPolicyDb.GetDistinctAdminRoles();
                ntGroups.AddRange(adminRoles.Where(u =>userRoles.Contains(u,StringComparer.OrdinalIgnoreCase)));
            }

            // add user groups member that are in the user access policy
            var userAccessPolicyRoles = B360Database.UserAccessPolicyDb.GetDistinctUserAccessPolicyRoles(setting);
            ntGroups.AddRange(userAccessPolicyRoles.Where(u=>userRoles.Contains(u,StringComparer.OrdinalIgnoreCase)));

            return ntGroups;
        }
        internal static List<string> GetNTGroupsForCurrentUser(WindowsIdentity identity)
        {
            var result = new List<string>();
            // With no identity there is nothing to look up, so an empty list comes back without
            // any logging.
            if (identity == null)
                return result;

            LoggingHelper.Info(LoggingArea.General, " IdentityHelper:GetNTGroupsForCurrentUser(" + identity.Name + ") - Start");
            
            // When identity.Groups is null, neither the cache nor the identity is consulted, and
            // the empty list is returned.
            if (identity.Groups != null)
            {
                if (DBCacheHelper.IsDBCacheEnabled(NtUserGroupCacheKeyType))
                {
                    LoggingHelper.Info(LoggingArea.General, " IdentityHelper:GetNTGroupsForCurrentUser(" + identity.Name + ") - Has Groups ");
                    var type = false;
                    // The out flag reports whether a cached row exists. On a miss the same
                    // cacheInfo object receives the new value and is written back, so GetCacheInfo
                    // must return a usable object even when the flag is false.
                    var cacheInfo = DBCacheHelper.GetCacheInfo(Constants.GlobalEnvironmentId, identity.Name, NtUserGroupCacheKeyType,
                    out type);
                    // The cached value is split on commas: "DOM\\A,DOM\\B" gives two entries. An
                    // empty cached string gives a list holding one empty string.
                    if (type) //Exist in DB
                    {
                        //Splitting the value
                        result = cacheInfo.cacheValue.Split(',')?.ToList();
                    }
                    else
                    {
                        LoggingHelper.Info(LoggingArea.General, " IdentityHelper:GetNTGroupsForCurrentUser(" + identity.Name + ") - Get  User NT Groups from Identity Group ");
                        // On a miss, the groups are read from the identity and then stored
                        // comma-joined. The round trip therefore assumes no group name contains a
                        // comma.
                        result = GetNTGroups(identity);

                        //Update the value in DB
                        cacheInfo.cacheValue = String.Join(",", result);
                        DBCacheHelper.ManageCacheInfo(cacheInfo);
                    }
                }
                else
                {
                    LoggingHelper.Info(LoggingArea.General, " IdentityHelper:GetNTGroupsForCurrentUser(" + identity.Name + ") - NT User Group is fetched from Windows Identity when DB cache option is disabled ");
                    result = GetNTGroups(identity);
                }
            }
            LoggingHelper.Info(LoggingArea.General, " IdentityHelper, GetNTGroupsForCurrentUser (" + identity.Name + ") - End");
            return result;
        }

        /// <summary>
        /// Same local-versus-domain choice as IsValidRole, but it looks up a user by SAM account
        /// name, so userName must be the bare account name without a domain prefix.
        /// </summary>
        public static bool IsValidUser(string domainName, string userName)
        {
            LoggingHelper.Info(LoggingArea.General, "###New Version for HM###");
            if (domainName.ToUpperInvariant() == Environment.MachineName.ToUpperInvariant() || domainName == ".")
            {
                domainName = Environment.MachineName;
                using (var principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Machine, domainName))
                {
                    return System.DirectoryServices.AccountManagement.UserPrincipal.FindByIdentity(principalContext, System.DirectoryServices.AccountManagement.IdentityType.SamAccountName, userName) != null;
                }
            }
            else
            {
                string path = B360Database.AdminDb.GetActiveDirectoryCustomPath();
                System.DirectoryServices.AccountManagement.PrincipalContext principalContext;
                if (string.IsNullOrEmpty(path))
                {
                    principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, domainName);
                }
                else
                {
                    principalContext = new System.DirectoryServices.AccountManagement.PrincipalContext(System.DirectoryServices.AccountManagement.ContextType.Domain, domainName, path);
                }
                using (principalContext)
                {
                    return System.DirectoryServices.AccountManagement.UserPrincipal.FindByIdentity(principalContext, System.DirectoryServices.AccountManagement.IdentityType.SamAccountName, userName) != null;

                }
            }
        }

        /// <summary>
        /// Two tests make a super user: first a direct flag in the database for this domain and
        /// user, then membership in any admin role. The "Stop" log line is written only when there
        /// are no admin roles at all.
        /// </summary>
        public static bool IsSuperUser()
        {
            LoggingHelper.Info(LoggingArea.General, "IdentityHelper, IsSuperUser - Start");
            // GetExecutingUser throws when no identity can be resolved, and that exception
            // propagates from here.
            var user = GetExecutingUser();
            var domainName = GetDomainName(user);
            var userName = GetUserName(user);

            if (B360Database.UserAccessPolicyDb.IsSuperUser(domainName, userName))
            {
                return true;
            }

            // if admin roles, if current user is a member of any one of the admin roles then return true
            var adminRoles = B360Database.UserAccessPolicyDb.GetDistinctAdminRoles();
            // With no admin roles defined, the NT group lookup is skipped entirely.
            if (adminRoles.Any())
            {
                //User Identity
                var identity = GetExecutingUserIdentity();

                //Login User NT User Groups
                List<string> userRoles = GetNTGroupsForCurrentUser(identity);

                return adminRoles.Any(adminRole =>userRoles.Contains(adminRole,StringComparer.OrdinalIgnoreCase));
            }
            LoggingHelper.Info(LoggingArea.General, "IdentityHelper, IsSuperUser - Stop");
            return false;
        }

        /// <summary>
        /// A super user always has access to every application. Anyone else has it only when their
        /// policy's application rule method is GrantAll.
        /// </summary>
        public static bool HasAllApplicationAccess(BizTalkEnvironmentSetting setting)
        {
            if (!IsSuperUser())
            {
                if (GetUserAccessPolicy(setting).applicationRuleMethod != ApplicationUserAccessPolicyRuleMethod.GrantAll)
                    return false;
                return true;
            }
            return true;
        }

        /// <summary>
        /// A super user always has access to every party. Otherwise the policy's
        /// canAccessAllParties flag decides.
        /// </summary>
        public static bool HasAllPartiesAccess(BizTalkEnvironmentSetting setting)
        {
            if (!IsSuperUser())
            {
                return GetUserAccessPolicy(setting).canAccessAllParties;
            }
            return true;
        }
        /// <summary>
        /// Splits the executing user's qualified name, for example "DOM\\alice", into domain and
        /// user before building the policy.
        /// </summary>
        public static UserAccessPolicy GetUserAccessPolicy(BizTalkEnvironmentSetting setting)
        {
		    var user = GetExecutingUser();
            var domainName = GetDomainName(user);
            var userName = GetUserName(user);

            return GetUserAccessPolicy(setting, domainName, userName);
        }

        /// <summary>
        /// For a user other than the caller, super-user status comes only from the database flag.
        /// No group membership or NT group list is involved, since those are known only for the
        /// executing identity.
        /// </summary>
        public static UserAccessPolicy GetNonExecutingUsersUserAccessPolicy(BizTalkEnvironmentSetting setting,string domainName, string userName)
        {
            return UserAccessPolicyHelper.GetUserAccessPolicy(B360Database.UserAccessPolicyDb.IsSuperUser(domainName, userName), setting, domainName, userName);
        }

        /// <summary>
        /// isSuperUser always describes the executing caller, whatever domainName and userName are
        /// passed in.
        /// </summary>
        private static UserAccessPolicy GetUserAccessPolicy(BizTalkEnvironmentSetting setting, string domainName,string userName)
        {
            bool isSuperUser = IsSuperUser();
            List<string> userAccessPolicyRoles = B360Database.UserAccessPolicyDb.GetDistinctUserAccessPolicyRoles(setting);
            // When the environment defines no policy roles, the policy is built without reading
            // the caller's groups.
            if(userAccessPolicyRoles.Count == 0)
            {
                return UserAccessPolicyHelper.GetUserAccessPolicy(isSuperUser, setting, domainName, userName);
            }

            //User Identity
            var identity = GetExecutingUserIdentity();

            //Login User NT User Groups
            List<string> userRoles = GetNTGroupsForCurrentUser(identity);

            LoggingHelper.Info(LoggingArea.General, string.Format("NT Groups for user {0}", userName));

            foreach (string roleName in userAccessPolicyRoles)
            {
                LoggingHelper.Info(LoggingArea.General, string.Format("Group (DB): {0}", roleName));
            }

            foreach (string roleName in userRoles)
            {
                LoggingHelper.Info(LoggingArea.General, string.Format("Group: {0}", roleName));
            }

            // The caller's full group list is passed on only if at least one of their groups
            // matches a policy role, ignoring case. Otherwise the name-only overload is used.
            if (userAccessPolicyRoles.Any(userAccessPolicyRole =>userRoles.Contains(userAccessPolicyRole,StringComparer.OrdinalIgnoreCase)))
            {
                return UserAccessPolicyHelper.GetUserAccessPolicy(isSuperUser, setting, domainName, userName, userRoles);
            }
            
            return UserAccessPolicyHelper.GetUserAccessPolicy(isSuperUser, setting, domainName, userName);
        }

        /// <summary>
        /// "DOM\\alice" gives "DOM". A name with no backslash gives an empty string. A null
        /// argument throws.
        /// </summary>
        public static string GetDomainName(string fullyQualifiedUserName)
        {
            if (fullyQualifiedUserName.Contains("\\"))
                return fullyQualifiedUserName.Split('\\')[0];
            return string.Empty;
        }

        /// <summary>
        /// "DOM\\alice" gives "alice", and "a\\b\\c" gives "b". A name with no backslash is
        /// returned unchanged.
        /// </summary>
        public static string GetUserName(string fullyQualifiedUserName)
        {
            if (fullyQualifiedUserName.Contains("\\"))
                return fullyQualifiedUserName.Split('\\')[1];
            return fullyQualifiedUserName;
        }

        /// <summary>
        /// The sources are tried in order: the WCF security context, then the Service-Bus-Identity
        /// header of a web request, then the process or thread Windows identity. The exception is
        /// reached only if that last one is null.
        /// </summary>
        public static string GetExecutingUser()
        {
            var identity = GetExecutingUserIdentity();
            if (identity != null)
            {
                return identity.Name;
            }
            else if (WebOperationContext.Current != null)
            {
                // The header value is trimmed and mapped through the admin database, and the
                // mapped name is returned as is. A missing or empty header falls through to the
                // process identity.
                var serviceBusIdentity = WebOperationContext.Current.IncomingRequest.Headers["Service-Bus-Identity"];
                if (!string.IsNullOrEmpty(serviceBusIdentity))
                {
                    return B360Database.AdminDb.GetServiceBusMappedUser(serviceBusIdentity.Trim()); 
                }

            }

            var windowsIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
            if (windowsIdentity != null)
            {
                return windowsIdentity.Name;
            }
            throw new Exception("Unable to get Windows Identity or Can map the Service Bus authorized user.");
        }

        /// <summary>
        /// Keeps only SIDs that can translate to NTAccount names. SIDs that cannot be mapped are
        /// skipped silently, so three group SIDs with one unmapped give two names.
        /// </summary>
        private static List<string> GetNTGroups(WindowsIdentity identity)
        {
            var groups = new List<string>();
            foreach (IdentityReference group in identity.Groups)
            {
                try
                {
                    if (group.IsValidTargetType(typeof(NTAccount)))
                    {
                        var name = group.Translate(typeof(NTAccount)).Value;
                        groups.Add(name);
                    }
                }
                catch (IdentityNotMappedException)
                {
                }
            }
            return groups;
        }
    }
}
