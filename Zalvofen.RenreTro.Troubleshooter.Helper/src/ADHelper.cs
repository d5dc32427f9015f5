using System;
using System.Data.SqlClient;
using System.Security.Principal;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    /// <summary>
    /// This class is used to get the ActiveDirectory Windows NT Security groups.
    /// </summary>    
    class ADHelper
    {
        /// <summary>
        /// Returns one PermissionStatus per check, plus any exception caught during the group scan.
        /// Unknown means the check did not run or could not finish, Success means a match, and Fail
        /// means the check ran without finding a match. With an empty username or password, every
        /// status stays Unknown.
        /// </summary>
        internal static ActiveDirectoryCheck GetUserPermissionsInfo(string username, string password, string domain, string sqlInstanceName,
           string sqlDatabaseName, BizTalkNTGroups ntGroups)
        {
            var info = new ActiveDirectoryCheck();
            // The chained assignment sets all seven statuses to Unknown, which is the value left
            // for any check that is skipped or aborted.
            info.bizTalkServerAdministratorsGroup 
                = info.bizTalkIsolatedHostUsersGroup 
                = info.bizTalkApplicationUsersGroup = info.bizTalkServerOperatorsGroup 
                = info.builtInAdministratorsGroup = info.ssoAdministratorsGroup = info.sqlSysAdminRole = PermissionStatus.Unknown;

            // Created up front so that callers get a non-null collection even when nothing fails.
            info.exceptionDetails = new ExceptionDetailCollection();

            if (!string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(username))
            {
                // A qualified name overrides the domain argument: "CONTOSO\bob" gives username
                // "bob" and domain "CONTOSO".
                if (username.IndexOf(@"\", StringComparison.Ordinal) >= 0)
                {
                    string[] userName = username.Split('\\');
                    username = userName[1];
                    domain = userName[0];
                }
                // A domain of "." or no domain means a local account, so the machine name becomes
                // the domain for impersonation and for the SQL login below.
                if (domain == "." || string.IsNullOrEmpty(domain))
                    domain = Environment.MachineName;
                try
                {
                    using (new Impersonator(username, domain, password))
                    {
                        // Read inside the using block, so the groups belong to the identity that
                        // is current within the Impersonator scope.
                        var identity = (WindowsIdentity)new WindowsPrincipal(WindowsIdentity.GetCurrent()).Identity;
                        var ntAccountGroups = GetNTGroupsForCurrentUser(identity);
                        // With no ntGroups nothing can match, so all six group statuses fall
                        // through to Fail below.
                        if (ntGroups != null)
                        {
                            foreach (string ntAccGroup in ntAccountGroups)
                            {
                                // Matching is case-insensitive containment, not equality:
                                // "CONTOSO\BizTalk Server Administrators" matches "BizTalk Server
                                // Administrators". A null expected name makes IndexOf throw, which
                                // ends the scan in the catch below.
                                if (ntAccGroup.IndexOf(ntGroups.bizTalkServerAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                                    info.bizTalkServerAdministratorsGroup = PermissionStatus.Success;

                                if (ntAccGroup.IndexOf(ntGroups.bizTalkServerOperators, StringComparison.OrdinalIgnoreCase) >= 0)
                                    info.bizTalkServerOperatorsGroup = PermissionStatus.Success;

                                // Only the translated name of the built-in Administrators group
                                // sets this flag.
                                if (string.Equals(ntAccGroup, new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(NTAccount)).Value, StringComparison.OrdinalIgnoreCase))
                                    info.builtInAdministratorsGroup = PermissionStatus.Success;

                                if (ntAccGroup.IndexOf(ntGroups.ssoAdministrators, StringComparison.OrdinalIgnoreCase) >= 0)
                                    info.ssoAdministratorsGroup = PermissionStatus.Success;

                                // Several host groups may exist; the status becomes Success when
                                // any one of them is contained in the account's group name.
                                foreach (var btsAppUser in ntGroups.bizTalkApplicationUsers)
                                {
                                    if (ntAccGroup.IndexOf(btsAppUser, StringComparison.OrdinalIgnoreCase) >= 0)
                                        info.bizTalkApplicationUsersGroup = PermissionStatus.Success;                                    
                                }


                                foreach (var btsHostUser in ntGroups.bizTalkIsolatedHostUsers)
                                {
                                    if (ntAccGroup.IndexOf(btsHostUser, StringComparison.OrdinalIgnoreCase) >= 0)
                                        info.bizTalkIsolatedHostUsersGroup = PermissionStatus.Success;
                                }                                
                            }
                        }
                        // Only reached when the whole scan has finished; each group status not
                        // matched becomes Fail, while sqlSysAdminRole is handled separately.
                        if (info.bizTalkServerAdministratorsGroup != PermissionStatus.Success)
                            info.bizTalkServerAdministratorsGroup = PermissionStatus.Fail;

                        if (info.bizTalkServerOperatorsGroup != PermissionStatus.Success)
                            info.bizTalkServerOperatorsGroup = PermissionStatus.Fail;

                        if (info.bizTalkApplicationUsersGroup != PermissionStatus.Success)
                            info.bizTalkApplicationUsersGroup = PermissionStatus.Fail;

                        if (info.bizTalkIsolatedHostUsersGroup != PermissionStatus.Success)
                            info.bizTalkIsolatedHostUsersGroup = PermissionStatus.Fail;

                        if (info.ssoAdministratorsGroup != PermissionStatus.Success)
                            info.ssoAdministratorsGroup = PermissionStatus.Fail;

                        if (info.builtInAdministratorsGroup != PermissionStatus.Success)
                            info.builtInAdministratorsGroup = PermissionStatus.Fail;
                    }
                }
                catch (Exception exception)
                {
                    // Any failure in impersonation or in the scan is recorded here, and the method
                    // returns at once. The SQL check is then skipped, and statuses not already set
                    // to Success stay Unknown.
                    info.exceptionDetails.Add(new ExceptionDetail
                    {
                        exceptionMessage = exception.Message,
                        exceptionStack = exception.StackTrace
                    });
                    return info;
                }
                // Both names must contain non-blank text; otherwise the role is reported as
                // Unknown.
                if (!string.IsNullOrEmpty(sqlInstanceName) && !string.IsNullOrEmpty(sqlDatabaseName) &&
                    !string.IsNullOrWhiteSpace(sqlInstanceName) && !string.IsNullOrWhiteSpace(sqlDatabaseName))
                {
                    //Create connection string
                    string connectionString = string.Format(
                        "Data Source={0};Initial Catalog={1};Integrated Security=True;Connection Timeout=15",
                        sqlInstanceName, sqlDatabaseName);
                    string sqlCommandText = "SELECT IS_SRVROLEMEMBER('sysadmin', @login);";
                    try
                    {
                        // This connection runs after the Impersonator block has ended, with
                        // Integrated Security and a 15 second connection timeout.
                        using (var sqlConnection = new SqlConnection(connectionString))
                        {
                            SqlCommand sqlCommand = new SqlCommand(sqlCommandText, sqlConnection);
                            sqlCommand.Parameters.AddWithValue("@login", domain + "\\" + username);
                            sqlConnection.Open();
                            // IS_SRVROLEMEMBER returns 1 for a member and 0 for a non-member. A
                            // NULL result fails the int cast and lands in the catch.
                            int roleStatus = (int)sqlCommand.ExecuteScalar();
                            info.sqlSysAdminRole = roleStatus == 1 ? PermissionStatus.Success : PermissionStatus.Fail;
                        }
                    }
                    catch (Exception)
                    {
                        // Connection or query failures leave the role as Unknown and, unlike the
                        // group scan, add no exception detail.
                        info.sqlSysAdminRole = PermissionStatus.Unknown;
                    }                    
                }
                else
                {
                    info.sqlSysAdminRole = PermissionStatus.Unknown;
                }
            }
            return info;
        }

        /// <summary>
        /// Method to get the ActiveDirectory Windows NT Security groups. 
        /// </summary>
        /// <param name="username">Login user name</param>
        /// <param name="password">Login password</param>
        /// <param name="domain">Login user's domain</param>
        internal static StringCollection GetNTGroupsForUser(string username, string password, string domain)
        {
            if (username.IndexOf(@"\", StringComparison.Ordinal) >= 0)
            {
                string[] userName = username.Split('\\');
                username = userName[1];
                domain = userName[0];
            }
            if (domain == "." || string.IsNullOrEmpty(domain))
                domain = Environment.MachineName;
            try
            {                
                // Any failure in impersonation or group lookup returns null instead of an empty
                // collection, so a caller can tell a failed lookup from an account with no
                // translatable groups.
                using (new Impersonator(username, domain, password))
                {
                    var identity = (WindowsIdentity)new WindowsPrincipal(WindowsIdentity.GetCurrent()).Identity;
                    return GetNTGroupsForCurrentUser(identity);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Method to get the ActiveDirectory Windows NT Security groups.
        /// </summary>
        /// <param name="identity">WindowsIdentity</param>
        /// <returns>Returns a String Collection</returns>
        private static StringCollection GetNTGroupsForCurrentUser(WindowsIdentity identity)
        {
            // Always returns a collection, which is empty when the identity has no groups.
            var groupCollection = new StringCollection();
            if (identity.Groups != null)
            {
                foreach (IdentityReference identityRef in identity.Groups)
                {
                    try
                    {
                        // Groups that cannot be translated to an NTAccount name, whether by the
                        // type check or through IdentityNotMappedException, are left out without
                        // error.
                        if (identityRef.IsValidTargetType(typeof(NTAccount)))
                        {
                            groupCollection.Add(identityRef.Translate(typeof(NTAccount)).Value);
                        }
                    }
                    catch (IdentityNotMappedException)
                    {
                    }
                }
            }
            return groupCollection;
        }
    }
}
