using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Principal;
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    internal class ADHelper
    {
        #region GetUserPermissionsInfo
        /// <summary>
        /// Each status stays Unknown when username or password is null or empty. Group results also
        /// depend on the names in ntGroups, which can be null.
        /// </summary>
        internal static ActiveDirectoryCheck GetUserPermissionsInfo(string username, string password, string domain, string sqlInstanceName, string sqlDatabaseName, BizTalkNTGroups ntGroups)
        {
            var adUserInfo = new ActiveDirectoryCheck
            {
            
                bizTalkServerAdministratorsGroup = PermissionStatus.Unknown,
                bizTalkIsolatedHostUsersGroup = PermissionStatus.Unknown,
                bizTalkApplicationUsersGroup = PermissionStatus.Unknown,
                bizTalkServerOperatorsGroup = PermissionStatus.Unknown,
                builtInAdministratorsGroup = PermissionStatus.Unknown,
                ssoAdministratorsGroup = PermissionStatus.Unknown,
                sqlSysAdminRole = PermissionStatus.Unknown,
                exceptionDetails = new ExceptionDetailCollection()
            };

            // Both credentials are needed because they are handed to Impersonator; without them
            // the Unknown defaults are returned unchanged.
            if (!string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(username))
            {
                #region Active Directory Users permission
                // A qualified name overrides the domain parameter, e.g. "CORP\svc" gives domain
                // "CORP" and username "svc"; only the first two parts of the split are used.
                if (username.IndexOf(@"\", StringComparison.Ordinal) >= 0)
                {
                    var split = username.Split('\\');
                    username = split[1];
                    domain = split[0];
                }

                // "." or an empty domain means a local account, so the machine name is used
                // instead. That domain also forms the login checked in the SQL section.
                if (domain == "." || string.IsNullOrEmpty(domain))
                {
                    domain = Environment.MachineName;
                }

                try
                {
                    using (new Impersonator(username, domain, password))
                    {
                        // GetCurrent is read inside the using block, so the groups are those of
                        // the identity active while the Impersonator is alive.
                        WindowsPrincipal currentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                        List<string> NTGroups = GetNTGroupsForCurrentUser((WindowsIdentity)currentPrincipal.Identity);
                        // With null ntGroups nothing can match, so every group status falls
                        // through to Error below.
                        if (ntGroups != null)
                        {
                            foreach (var ntGroup in NTGroups)
                            {
                                // The match is a case-insensitive substring test, so "CORP\BizTalk
                                // Server Administrators" matches a stored name "BizTalk Server
                                // Administrators". An empty stored name matches every group, and a
                                // null one throws into the catch below.
                                if (ntGroup.IndexOf(ntGroups.bizTalkServerAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    adUserInfo.bizTalkServerAdministratorsGroup = PermissionStatus.Good;
                                }
                                if (ntGroup.IndexOf(ntGroups.bizTalkServerOperators, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    adUserInfo.bizTalkServerOperatorsGroup = PermissionStatus.Good;
                                }
                                // Only the built-in local Administrators group sets this status.
                                if (string.Equals(ntGroup, @"BUILTIN\Administrators", StringComparison.OrdinalIgnoreCase))
                                {
                                    adUserInfo.builtInAdministratorsGroup = PermissionStatus.Good;
                                }
                                if (ntGroup.IndexOf(ntGroups.ssoAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    adUserInfo.ssoAdministratorsGroup = PermissionStatus.Good;
                                }
                                // A match against any one application host group is enough to mark
                                // the status Good.
                                foreach (var applicationUser in ntGroups.bizTalkApplicationUsers)
                                {
                                    if (ntGroup.IndexOf(applicationUser, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        adUserInfo.bizTalkApplicationUsersGroup = PermissionStatus.Good;
                                    }

                                }

                                // Isolated host groups follow the same any-match rule as the
                                // application groups.
                                foreach (var hostUser in ntGroups.bizTalkIsolatedHostUsers)
                                {
                                    if (ntGroup.IndexOf(hostUser, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        adUserInfo.bizTalkIsolatedHostUsersGroup = PermissionStatus.Good;
                                    }
                                }
                            }
                        }

                        // Reached only when reading the groups did not throw. After these checks,
                        // no group status is left Unknown.
                        if (adUserInfo.bizTalkServerAdministratorsGroup != PermissionStatus.Good)
                        {
                            adUserInfo.bizTalkServerAdministratorsGroup = PermissionStatus.Error;
                        }
                        if (adUserInfo.bizTalkServerOperatorsGroup != PermissionStatus.Good)
                        {
                            adUserInfo.bizTalkServerOperatorsGroup = PermissionStatus.Error;
                        }
                        if (adUserInfo.bizTalkApplicationUsersGroup != PermissionStatus.Good)
                        {
                            adUserInfo.bizTalkApplicationUsersGroup = PermissionStatus.Error;
                        }
                        if (adUserInfo.bizTalkIsolatedHostUsersGroup != PermissionStatus.Good)
                        {
                            adUserInfo.bizTalkIsolatedHostUsersGroup = PermissionStatus.Error;
                        }
                        if (adUserInfo.ssoAdministratorsGroup != PermissionStatus.Good)
                        {
                            adUserInfo.ssoAdministratorsGroup = PermissionStatus.Error;
                        }
                        if (adUserInfo.builtInAdministratorsGroup != PermissionStatus.Good)
                        {
                            adUserInfo.builtInAdministratorsGroup = PermissionStatus.Error;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The early return skips the SQL section, so sqlSysAdminRole stays Unknown.
                    adUserInfo.exceptionDetails.Add(new ExceptionDetail { exceptionMessage = ex.Message, exceptionStack = ex.StackTrace });
                    return adUserInfo;
                }
                #endregion

                #region SQL Users permission
                // The whitespace checks already cover the empty checks, so whitespace-only names
                // also skip the query.
                if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) && !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName))
                {
                    // Integrated Security connects as the process identity, because the
                    // impersonation block has already ended. The account under test is passed only
                    // as the @login parameter.
                    var connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", sqlInstanceName, sqlDatabaseName);
                    var query = "SELECT IS_SRVROLEMEMBER('sysadmin', @login);";
                    try
                    {
                        using (var conn = new SqlConnection(connectionString))
                        {

                            var cmd = new SqlCommand(query, conn);
                            // The login is built from the normalized parts, e.g. "MYPC\svc" for
                            // the local account ".\svc".
                            cmd.Parameters.AddWithValue("@login", domain + "\\" + username);
                            conn.Open();

                            // IS_SRVROLEMEMBER returns 1 for a member and 0 for a non-member. A
                            // NULL result cannot be cast to int, so it lands in the catch and
                            // gives Unknown.
                            var isSysAdmin = (int)cmd.ExecuteScalar();
                            adUserInfo.sqlSysAdminRole = isSysAdmin == 1 ? PermissionStatus.Good : PermissionStatus.Error;
                        }
                    }
                    catch (Exception)
                    {
                        // Connection or query failures leave the role Unknown rather than Error,
                        // and no exception detail is recorded.
                        adUserInfo.sqlSysAdminRole = PermissionStatus.Unknown;
                    }
                }
                else
                {
                    adUserInfo.sqlSysAdminRole = PermissionStatus.Unknown;
                }
                #endregion
            }
            return adUserInfo;
        }
        #endregion

        #region GetNTGroupsForUser
        /// <summary>
        /// Returns the account's group names, or null if impersonation or the lookup throws.
        /// username must be non-null, because IndexOf runs before the try.
        /// </summary>
        internal static StringCollection GetNTGroupsForUser(string username, string password, string domain)
        {
            if (username.IndexOf(@"\", StringComparison.Ordinal) >= 0)
            {
                var split = username.Split('\\');
                username = split[1];
                domain = split[0];
            }

            if (domain == "." || string.IsNullOrEmpty(domain))
            {
                domain = Environment.MachineName;
            }

            try
            {
                using (new Impersonator(username, domain, password))
                {
                    WindowsPrincipal currentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    var ntGroups = GetNTGroupsForCurrentUser((WindowsIdentity)currentPrincipal.Identity);
                    return ntGroups;
                }
            }
            catch(Exception)
            {
                return null;
            }
        }
        #endregion

        #region GetNTGroupsForCurrentUser
        /// <summary>
        /// Groups that cannot be mapped to an account name are skipped, so the result can be
        /// shorter than identity.Groups. A null Groups yields an empty collection.
        /// </summary>
        private static StringCollection GetNTGroupsForCurrentUser(WindowsIdentity identity)
        {
            var result = new StringCollection();

            if (identity.Groups != null)
            {
                foreach (var group in identity.Groups)
                {
                    try
                    {
                        if (group.IsValidTargetType(typeof(NTAccount)))
                        {
                            // Value is the "DOMAIN\Name" form that the substring matches in
                            // GetUserPermissionsInfo compare against.
                            result.Add(((IdentityReference)group.Translate(typeof(NTAccount))).Value);
                        }


                    }
                    catch (IdentityNotMappedException)
                    {
                    }
                }
            }

            return result;
        }
        #endregion

    }
}
