/*
 * Checks whether a Windows account belongs to the BizTalk, SSO and built-in Administrators groups
 * and whether its login holds the SQL Server sysadmin role, and returns the findings as an
 * ActiveDirectoryCheck. GetUserPermissionsInfo first normalizes the account name. It then reads
 * the account's group SIDs, either from a gMSA identity found in the domain or from the current
 * identity inside an Impersonator scope, and GetNTGroupsForCurrentUser turns those SIDs into
 * account names. SetActiveDirectoryCheck matches the names against the BizTalkNTGroups, and a
 * final SQL query checks the sysadmin role. Failures are recorded in exceptionDetails or left as
 * Unknown rather than thrown.
 */
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using System.Collections.Generic;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;
using System;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class ADHelper
    {
        internal static ActiveDirectoryCheck GetUserPermissionsInfo(string username, string password, string domain, string sqlInstanceName, string sqlDatabaseName, BizTalkNTGroups ntGroups, bool isGMSA_Account)
        {
            var isValid = true;
            // Every status starts as Unknown, so a caller can tell checks that never ran (no
            // credentials, a lookup failure, no SQL target) from checks that ran and failed.
            var activeDirectory = new ActiveDirectoryCheck(){
                bizTalkServerAdministratorsGroup = PermissionStatus.Unknown,
                bizTalkIsolatedHostUsersGroup = PermissionStatus.Unknown,
                bizTalkApplicationUsersGroup = PermissionStatus.Unknown,
                bizTalkServerOperatorsGroup = PermissionStatus.Unknown,
                builtInAdministratorsGroup = PermissionStatus.Unknown,
                ssoAdministratorsGroup = PermissionStatus.Unknown,
                sqlSysAdminRole = PermissionStatus.Unknown,
                exceptionDetails = new ExceptionDetailCollection()
            };

            // `|` binds tighter than `&&`, so this reads as (password given OR gMSA) AND username
            // given, since a gMSA needs no password. When it is false, nothing is checked and the
            // all-Unknown result is returned.
            if (!string.IsNullOrEmpty(password) | isGMSA_Account && !string.IsNullOrEmpty(username))
            {
                // user in domain\username format
                if (username.IndexOf("\\", StringComparison.Ordinal) >= 0)
                {
                    // A domain-qualified name overrides the domain argument: "CORP\svcBts" gives
                    // username "svcBts" and domain "CORP". With more than one backslash, only the
                    // first two pieces are used.
                    var splitSlashUser = username.Split('\\');
                    username = splitSlashUser[1];
                    domain = splitSlashUser[0];
                }
                
                // set domain to localmachine when it is . or empty
                if (domain == "." || string.IsNullOrEmpty(domain))
                {
                    // A "." or empty domain means a local account, so the lookups and the later
                    // SQL login name use the machine name, e.g. "MYHOST\svcBts".
                    domain = Environment.MachineName;
                }

                try
                {
                    if (isGMSA_Account)
                    {
                        using (var context = new PrincipalContext(ContextType.Domain, domain))
                        {
                            // The gMSA path accepts only an account that the domain resolves and
                            // whose structural object class equals
                            // Constants.GMSAStructuralObjectClass, ignoring case. Otherwise
                            // isValid turns false, the group statuses stay Unknown and the SQL
                            // check is skipped.
                            var user = Principal.FindByIdentity(context, username);
                            isValid = user != null &&
                                      user.StructuralObjectClass.ToString().ToLowerInvariant() ==
                                      Constants.GMSAStructuralObjectClass.ToLowerInvariant();
                            if (isValid)
                            {
                                // create a WindowsIdentity object for the gmsa user to read its groups
                                var gmsaUser = (WindowsIdentity)new WindowsPrincipal(new WindowsIdentity(username + "@" + domain)).Identity;
                                var userGroups = GetNTGroupsForCurrentUser(gmsaUser);
                                activeDirectory = SetActiveDirectoryCheck(activeDirectory, userGroups, ntGroups);
                            }
                        }
                    }
                    else
                    {
                        // Groups are read from WindowsIdentity.GetCurrent, so these reads must
                        // stay inside this block while the Impersonator is alive.
                        using (Impersonator imp = new Impersonator(username, domain, password))
                        {
                            WindowsPrincipal loggedUser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                            WindowsIdentity loggedUserIdentity = (WindowsIdentity)loggedUser.Identity;
                            StringCollection userGroups = GetNTGroupsForCurrentUser(loggedUserIdentity);
                            activeDirectory = SetActiveDirectoryCheck(activeDirectory, userGroups, ntGroups);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the lookup or the impersonation is recorded with its message
                    // and stack trace and ends the method at once, so the SQL check does not run.
                    // Statuses not yet set by SetActiveDirectoryCheck stay Unknown.
                    activeDirectory.exceptionDetails.Add(new ExceptionDetail()
                    {
                        exceptionMessage = ex.Message,
                        exceptionStack = ex.StackTrace
                    });
                    return activeDirectory;
                }

                // The whitespace checks already cover the empty checks. In the password path
                // isValid is never cleared, so only the gMSA path can skip the role check through
                // isValid.
                if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) && !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName) && isValid)
                {
                    // Integrated Security connects with the Windows identity that is current at
                    // this point; the checked account appears only as the @loginName parameter.
                    string connectionString = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15", sqlInstanceName, sqlDatabaseName);
                    string sqlQuery = "SELECT IS_SRVROLEMEMBER('sysadmin', @loginName);";
                    try
                    {
                        using (SqlConnection connection = new SqlConnection(connectionString))
                        {
                            SqlCommand command = new SqlCommand(sqlQuery, connection);
                            command.Parameters.AddWithValue("@loginName", domain + "\\" + username);
                            connection.Open();
                            // IS_SRVROLEMEMBER returns 1 for a member, 0 for a non-member and NULL
                            // when it cannot tell. Only 1 maps to Good, and 0 leaves Unknown. A
                            // NULL arrives as DBNull, so the cast throws and the catch below also
                            // gives Unknown.
                            int result = (int)command.ExecuteScalar();
                            activeDirectory.sqlSysAdminRole = (result == 1) ? PermissionStatus.Good : PermissionStatus.Unknown;
                        }
                    }
                    catch (Exception)
                    {
                        activeDirectory.sqlSysAdminRole = PermissionStatus.Unknown;
                    }
                }
                else
                {
                    activeDirectory.sqlSysAdminRole = PermissionStatus.Unknown;
                }

            }
            return activeDirectory;
        }


        /// <summary>
        /// Gets all the NT groups for user.
        /// </summary>
        internal static StringCollection GetNTGroupsForUser(string username, string password, string domain)
        {
            if (username.IndexOf("\\", StringComparison.Ordinal) >= 0)
            {
                var splitSlashUser = username.Split('\\');
                username = splitSlashUser[1];
                domain = splitSlashUser[0];
            }

            // set domain to localmachine when it is . or empty
            if (domain == "." || string.IsNullOrEmpty(domain))
            {
                domain = Environment.MachineName;
            }

            try
            {
                using (Impersonator imp = new Impersonator(username, domain, password))
                {
                    WindowsPrincipal loggedUser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    WindowsIdentity loggedUserIdentity = (WindowsIdentity)loggedUser.Identity;
                    return GetNTGroupsForCurrentUser(loggedUserIdentity);
                }
            }
            catch (Exception)
            {
                // Any failure yields null, while an identity with no translatable groups yields an
                // empty collection, so callers can tell the two cases apart.
                return null;
            }
        }

        /// <summary>
        /// Gets the user NT groups.
        /// </summary>
        /// <returns>The NT groups.</returns>
        private static StringCollection GetNTGroupsForCurrentUser(WindowsIdentity identity)
        {
            // Each group SID that can map to an account is translated to its "DOMAIN\Group" form.
            // SIDs with no account name raise IdentityNotMappedException and are skipped, so the
            // result can hold fewer entries than identity.Groups.
            StringCollection userNTGroups = new StringCollection();
            if (identity.Groups != null)
            {
                foreach (IdentityReference identityGroup in identity.Groups)
                {
                    try
                    {
                        if (identityGroup.IsValidTargetType(typeof(NTAccount)))
                        {
                            userNTGroups.Add(identityGroup.Translate(typeof(NTAccount)).Value);
                        }
                    }
                    catch (IdentityNotMappedException)
                    {
                        // Do nothing. We suppress this type of error.
                    }
                }
            }
            return userNTGroups;
        }

        /// <summary>
        /// Matching is by case-insensitive substring, so "DOMAIN\BizTalk Server Administrators"
        /// matches the bare group name, and a group whose name contains another group's name also
        /// counts. Only the built-in Administrators group is matched by its exact translated name.
        /// </summary>
        internal static ActiveDirectoryCheck SetActiveDirectoryCheck(ActiveDirectoryCheck activeDirectoryCheck, List<string> groups, BizTalkNTGroups ntGroups)
        {
            // With no group names the loop is skipped, and the block below turns all six statuses
            // to Error rather than Unknown.
            if (ntGroups != null)
            { 
                foreach (string ntgroup in groups)
                {
                    if (ntgroup.IndexOf(ntGroups.bizTalkServerAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        activeDirectoryCheck.bizTalkServerAdministratorsGroup = PermissionStatus.Good;
                    }
                    if (ntgroup.IndexOf(ntGroups.bizTalkServerOperators, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        activeDirectoryCheck.bizTalkServerOperatorsGroup = PermissionStatus.Good;
                    }
                    // The built-in Administrators name is looked up from its well-known SID on
                    // every pass, so it follows the machine's localized form, e.g.
                    // "BUILTIN\Administrators". It must match exactly, ignoring case.
                    if (string.Equals(ntgroup, new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(NTAccount)).Value, StringComparison.OrdinalIgnoreCase))
                    {
                        activeDirectoryCheck.builtInAdministratorsGroup = PermissionStatus.Good;
                    }
                    if (ntgroup.IndexOf(ntGroups.ssoAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        activeDirectoryCheck.ssoAdministratorsGroup = PermissionStatus.Good;
                    }
                    // A match against any one of the in-process host groups is enough; the same
                    // holds for the isolated host groups below.
                    foreach (string appUsers in ntGroups.bizTalkApplicationUsers)
                    {
                        if (ntgroup.IndexOf(appUsers, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            activeDirectoryCheck.bizTalkApplicationUsersGroup = PermissionStatus.Good;
                        }
                    }
                    foreach (string isolatedHostUsers in ntGroups.bizTalkIsolatedHostUsers)
                    {
                        if (ntgroup.IndexOf(isolatedHostUsers, StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            activeDirectoryCheck.bizTalkIsolatedHostUsersGroup = PermissionStatus.Good;
                        }
                    }
                }
            }

            // After matching, any status not Good becomes Error, so the returned statuses are only
            // Good or Error. A Good set earlier on the same object is kept.
            if (activeDirectoryCheck.bizTalkServerAdministratorsGroup != PermissionStatus.Good) { activeDirectoryCheck.bizTalkServerAdministratorsGroup = PermissionStatus.Error; };
            if (activeDirectoryCheck.bizTalkServerOperatorsGroup != PermissionStatus.Good) { activeDirectoryCheck.bizTalkServerOperatorsGroup = PermissionStatus.Error; };
            if (activeDirectoryCheck.bizTalkApplicationUsersGroup != PermissionStatus.Good) { activeDirectoryCheck.bizTalkApplicationUsersGroup = PermissionStatus.Error; };
            if (activeDirectoryCheck.bizTalkIsolatedHostUsersGroup != PermissionStatus.Good) { activeDirectoryCheck.bizTalkIsolatedHostUsersGroup = PermissionStatus.Error; };
            if (activeDirectoryCheck.ssoAdministratorsGroup != PermissionStatus.Good) { activeDirectoryCheck.ssoAdministratorsGroup = PermissionStatus.Error; };
            if (activeDirectoryCheck.builtInAdministratorsGroup != PermissionStatus.Good) { activeDirectoryCheck.builtInAdministratorsGroup = PermissionStatus.Error; };

            return activeDirectoryCheck;
        }
    }
}
