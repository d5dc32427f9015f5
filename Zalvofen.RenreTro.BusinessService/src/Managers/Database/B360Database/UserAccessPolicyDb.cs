/*
 * Stores and reads user access data in SQL Server: per-environment access policies, super users
 * kept in a separate admin table, per-user profiles, and reusable custom policy templates. Each
 * write first runs COUNT(*) or lookup queries through DatabaseManager to reject duplicates,
 * missing records and service bus identities already in use, and only then issues the INSERT,
 * UPDATE or DELETE. Adding or deleting a policy or a super user runs inside a TransactionScope, so
 * the row change and the matching profile and dashboard changes commit together. Policies are
 * saved as XML from uap.Serialize() with the profile forced to Unknown, and read back through
 * XmlSerializerHelper. Saving a template rewrites the stored policy of each user linked to it, and
 * deleting a template unlinks those users.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using System.Runtime.InteropServices;

using System.Linq;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Transactions;
using Microsoft.BizTalk.Deployment.ConfigUtil;
using Microsoft.Web.Administration;
using Zalvofen.RenreTro.Common.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Every member is static and works on its own SqlCommand or connection, so the class keeps no
    /// state between calls. Users are keyed by DomainName plus UserOrRoleName, and policy rows add
    /// EnvironmentId to that key. Methods report success by returning true and report rejected
    /// input by throwing a plain Exception with a message.
    /// </summary>
    public class UserAccessPolicyDb
    {
        /// <summary>
        /// This is read once when the class is first used. A missing "RenreTroConnectionString"
        /// entry fails type initialization, and every member then throws.
        /// </summary>
        private static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region User Access Policy

        /// <summary>
        /// Add a user access policy to db
        /// </summary>
        /// <param name="serviceBusIdentity">can be empty</param>
        public static bool AddUserAccessPolicy(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName, string serviceBusIdentity, bool isRole, UserAccessPolicy uap, string createdUser, [Optional] int customProfileId)
        {
            //check if already exist
            SqlCommand command = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName AND [EnvironmentId]=@environmentId", SqlTableNames.selvetro_admin_UserAccessPolicy));
            // The duplicate check is scoped to the environment, so one domain and name can hold a
            // separate policy row in each environment but at most one row in any single
            // environment.
            command.Parameters.Add("@domainName", SqlDbType.NVarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();

            // COUNT(*) comes back as an int, so the cast holds. Any count above zero, for example
            // an existing row for CORP\jdoe in this environment, rejects the add before anything
            // is written.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0)
            {
                throw new Exception("Provided Domain and User/Role name already present in database");
            }

            // A super user may not also hold a normal policy. AddSuperUser removes any policy rows
            // before it inserts the admin row, which keeps the two tables apart from both
            // directions.
            if (IsSuperUser(domainName, userOrRoleName))
            {
                throw new Exception("The user is already a super user, so cannot create a normal user profile");
            }

            // An empty identity passes without a query. A non-empty identity that already appears
            // in the admin table or the policy table throws here, before the transaction starts.
            ServiceBusIdentityValidation(serviceBusIdentity);

            // CustomProfileId links the row to a stored template.
            // UpdateUsersAccessPolicyConfiguration and UpdateUserAccessPolicy(int) later find
            // users through this column.
            string sqlCommand = string.Format("INSERT INTO {0} ([EnvironmentId],[DomainName],[UserOrRoleName], [ServiceBusIdentity],[IsRole],[SerializedUserAccessPolicy],[CreatedBy],[CreatedDate],[CustomProfileId]) VALUES (@environmentId,@domainName, @userOrRoleName, @serviceBusIdentity, @isRole, @serializedUserAccessPolicy, @createdBy, @createdDate,@customProfileId)", SqlTableNames.selvetro_admin_UserAccessPolicy);

            //set profile to unknown
            uap.profile = UserAccessPolicyProfileType.Unknown;

            // Serialization comes after the profile is reset, so the stored XML always carries
            // Unknown. The caller's uap object is also left with profile set to Unknown.
            string serializedAccessPolicy = uap.Serialize().OuterXml;

            // Connections opened inside this scope enlist in its transaction. That covers the
            // insert, the profile creation and the default dashboard, and none of them commit
            // unless the scope reaches Complete.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCommand))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;

                        cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        // environment.id must convert to a GUID. A malformed value throws here,
                        // inside the scope, so nothing is inserted.
                        cmd.Parameters["@environmentId"].Value = new Guid(environment.id);

                        cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                        cmd.Parameters["@domainName"].Value = domainName;

                        cmd.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
                        cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                        cmd.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);

                        // A null or empty identity is stored as NULL rather than as an empty
                        // string. ServiceBusIdentityValidation skips empty values, so any number
                        // of users can have no identity.
                        if (string.IsNullOrEmpty(serviceBusIdentity))
                        {
                            cmd.Parameters["@serviceBusIdentity"].Value = DBNull.Value;
                        }
                        else
                        {
                            cmd.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;
                        }

                        cmd.Parameters.Add("@isRole", SqlDbType.Bit);
                        cmd.Parameters["@isRole"].Value = isRole;

                        cmd.Parameters.Add("@serializedUserAccessPolicy", SqlDbType.NVarChar);
                        cmd.Parameters["@serializedUserAccessPolicy"].Value = serializedAccessPolicy;

                        cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                        cmd.Parameters["@createdBy"].Value = createdUser;

                        cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                        cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                        cmd.Parameters.Add("@customProfileId", SqlDbType.Int);
                        // The parameter is marked Optional, so a caller who leaves it out passes
                        // 0. The row then stores 0 and not NULL, and GetUserList reads that 0 back
                        // as a real value.
                        cmd.Parameters["@customProfileId"].Value = customProfileId;

                        // The insert is done before the profile and dashboard steps, so those
                        // steps run only once the policy row exists within the transaction.
                        cmd.ExecuteNonQuery();
                    }
                }

                // Passing null creates an empty profile with the default avatar if none exists
                // yet. An existing profile for this domain and user is kept as it is.
                if (GetUserProfile(domainName, userOrRoleName) == null)
                {
                    // UpdateUserProfile runs its own count query first and therefore inserts here,
                    // because GetUserProfile just found no profile row.
                    UpdateUserProfile(domainName, userOrRoleName, null);
                }

                //set default dashboard
                BizTalkEnvironmentSettings b360Settings = new BizTalkEnvironmentSettings { environment };
                // The dashboard call takes a settings collection. Wrapping the single environment
                // gives the new user a default dashboard in this environment only.
                DashboardDb.SetUserDefaultDashboard(b360Settings, domainName, userOrRoleName);

                // If any earlier step throws, Complete is skipped and disposing the scope rolls
                // back the insert along with everything else.
                scope.Complete();
            }
            // Success is always reported as true. Every failure path leaves through an exception
            // instead.
            return true;
        }

        /// <summary>
        /// Update a user's Access Policy
        /// </summary>
        public static bool UpdateUserAccessPolicy(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName, UserAccessPolicy uap, string createdUser)
        {
            // This throws when the user has no policy row in this environment, unless
            // IdentityHelper.GetUserAccessPolicy returns a policy for it.
            IsUserPresent(environment, domainName, userOrRoleName);

            //set profile to unknown
            uap.profile = UserAccessPolicyProfileType.Unknown;

            // As in the add path, the caller's uap is changed to profile Unknown before it is
            // serialized.
            string serializedAccessPolicy = uap.Serialize().OuterXml;

            // Only the XML changes here. ServiceBusIdentity and CustomProfileId keep their stored
            // values, and createdUser is not written.
            string sqlCommand = string.Format(@"UPDATE {0} SET 
                                                              SerializedUserAccessPolicy=@serializedUserAccessPolicy
                                                              WHERE EnvironmentId=@environmentId
                                                              AND [DomainName]=@domainName
                                                              AND [UserOrRoleName] = @userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy);


            // No TransactionScope is used, so the UPDATE commits as soon as it runs.
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sqlCommand;

                    cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                    cmd.Parameters["@domainName"].Value = domainName;

                    cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                    cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

                    cmd.Parameters.Add("@serializedUserAccessPolicy", SqlDbType.VarChar);
                    cmd.Parameters["@serializedUserAccessPolicy"].Value = serializedAccessPolicy;

                    cmd.ExecuteNonQuery();
                }
            }

            // True is returned even when no row matched the WHERE clause. Presence is checked only
            // by the IsUserPresent call above.
            return true;
        }

        /// <summary>
        /// This overload also replaces ServiceBusIdentity and CustomProfileId, and it validates the
        /// identity before writing any of them.
        /// </summary>
        internal static bool UpdateUserAccessPolicy(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName, string serviceBusIdentity, UserAccessPolicy uap, string createdUser, int customProfileId)
        {
            IsUserPresent(environment, domainName, userOrRoleName);

            bool isValPassed = string.IsNullOrEmpty(serviceBusIdentity);

            // The lookup has no EnvironmentId filter. It reads the identity stored for this domain
            // and name in any environment, which is the same value whenever one identity is shared
            // across a user's rows.
            string checkCommand = string.Format(@"select ServiceBusIdentity from {0} where DomainName=@domainName and UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy);

            SqlCommand command = new SqlCommand(checkCommand);

            command.Parameters.Add("@domainName", SqlDbType.NVarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;


            DatabaseManager dm = new DatabaseManager();
            object dbServiceBusIdentity = dm.ExecuteScalar(RenreTroConnectionString, command);
            // An unchanged identity skips validation, because ServiceBusIdentityValidation counts
            // all rows and would find this user's own row and throw. For example, stored "sb-1"
            // and passed "sb-1" skips the check, while passed "sb-2" must be free in both tables.
            if (dbServiceBusIdentity != DBNull.Value && (string)dbServiceBusIdentity == serviceBusIdentity)
            {
                isValPassed = true;
            }
            else
            {
                // An empty identity returns from the validation at once. This is how an existing
                // identity gets cleared.
                ServiceBusIdentityValidation(serviceBusIdentity);
                isValPassed = true;
            }


            if (!isValPassed)
            {
                throw new Exception("Provided Service Bus identity is already mapped to some other user in the database");
            }

            //set profile to unknown
            uap.profile = UserAccessPolicyProfileType.Unknown;

            // The profile is forced to Unknown before serializing, the same as in the add path.
            string serializedAccessPolicy = uap.Serialize().OuterXml;

            // CustomProfileId is overwritten with the value passed in. Passing 0 moves the user
            // away from any template it was linked to.
            string sqlCommand = string.Format(@"UPDATE {0} SET 
                                              
                                                              SerializedUserAccessPolicy=@serializedUserAccessPolicy
                                                              ,ServiceBusIdentity=@serviceBusIdentity
                                                              ,CustomProfileId=@customProfileId
                                                              WHERE EnvironmentId=@environmentId
                                                              AND [DomainName]=@domainName
                                                              AND [UserOrRoleName] = @userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy);


            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {

                    cmd.CommandText = sqlCommand;

                    cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                    cmd.Parameters["@domainName"].Value = domainName;

                    cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                    cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

                    cmd.Parameters.Add("@serializedUserAccessPolicy", SqlDbType.NVarChar);
                    cmd.Parameters["@serializedUserAccessPolicy"].Value = serializedAccessPolicy;

                    cmd.Parameters.Add("@customProfileId", SqlDbType.Int);
                    cmd.Parameters["@customProfileId"].Value = customProfileId;

                    cmd.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);
                    // An empty identity is written as NULL, which removes any earlier mapping so
                    // another user can claim it later.
                    if (!string.IsNullOrEmpty(serviceBusIdentity))
                    {
                        cmd.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;
                    }
                    else
                    {
                        cmd.Parameters["@serviceBusIdentity"].Value = DBNull.Value;
                    }

                    cmd.ExecuteNonQuery();
                }
            }

            // Success is reported as true even if the UPDATE matched no row.
            return true;
        }

        /// <summary>
        /// This removes one environment's policy. Dashboards and the profile are removed only when
        /// it was the user's last environment.
        /// </summary>
        internal static bool DeleteUserAccessPolicy(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName)
        {
            // The delete is keyed by environment, domain and name, so policies in other
            // environments stay in place.
            string sqlCommand = string.Format(@"DELETE FROM {0} WHERE [EnvironmentId] = @environmentId AND [UserOrRoleName] = @userOrRoleName AND [DomainName] = @domainName", SqlTableNames.selvetro_admin_UserAccessPolicy);


            // The delete and the later cleanup share this scope, so a failure in the dashboard or
            // profile deletion also restores the policy row.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCommand))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;

                        cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                        cmd.Parameters["@domainName"].Value = domainName;

                        cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                        cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                        cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

                        cmd.ExecuteNonQuery();
                    }
                }

                // Dashboards and the profile are keyed only by domain and name, not by
                // environment, so they are removed only once the user belongs to no environment.
                if (!IsUserAccessPolicyPresentAcrossEnvironments(domainName, userOrRoleName))
                {
                    // The presence check runs after the delete, so the row removed here no longer
                    // counts toward it.
                    DashboardDb.DeleteUserDashboards(domainName, userOrRoleName);
                    DeleteUserProfile(domainName, userOrRoleName);
                }

                // Complete is reached only after the cleanup calls return without an exception.
                scope.Complete();
            }

            return true;
        }

        /// <summary>
        /// This removes the user's policy in every environment and always removes its dashboards
        /// and profile. AddSuperUser uses it when promoting a user.
        /// </summary>
        internal static bool DeleteUserAccessPolicy(string domainName, string userOrRoleName)
        {
            // There is no EnvironmentId condition, so one statement deletes every policy row for
            // this domain and name.
            string sqlCommand = string.Format(@"DELETE FROM {0} WHERE [UserOrRoleName] = @userOrRoleName AND [DomainName] = @domainName", SqlTableNames.selvetro_admin_UserAccessPolicy);


            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCommand))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;

                        cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                        cmd.Parameters["@domainName"].Value = domainName;

                        cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                        cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                        cmd.ExecuteNonQuery();
                    }
                }

                // Dashboards and profile are removed without checking anything first, because no
                // policy rows remain for the user after the delete above.
                DashboardDb.DeleteUserDashboards(domainName, userOrRoleName);
                DeleteUserProfile(domainName, userOrRoleName);

                scope.Complete();
            }

            return true;
        }

        #endregion

        #region Super Users

        /// <summary>
        /// Add a super user (Users not included in UserAccessPolicy table)
        /// </summary>
        /// <param name="serviceBusIdentity">Can be empty</param>
        public static bool AddSuperUser(string domainName, string userOrRoleName, string serviceBusIdentity, bool isRole, string createdUser)
        {
            //check if already exist
            SqlCommand command = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName", SqlTableNames.selvetro_admin_AdminUserOrRole));
            // The duplicate check covers the admin table only. An existing policy row is not an
            // error here; it is removed later inside the transaction.
            command.Parameters.Add("@domainName", SqlDbType.NVarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;


            DatabaseManager dm = new DatabaseManager();

            // Any existing admin row for the same domain and name rejects the add.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0)
            {
                throw new Exception("Provided Domain and User/Role name already present in database");
            }

            // The identity check runs before the user's policy rows are removed. If the user's own
            // policy already holds the identity passed in, that row still counts and the add
            // throws.
            ServiceBusIdentityValidation(serviceBusIdentity);
            string sqlCommand = string.Format(@"INSERT INTO {0} ([DomainName],[UserOrRoleName],[ServiceBusIdentity],[IsRole],[CreatedBy],[CreatedDate]) VALUES (@domainName, @userOrRoleName,@serviceBusIdentity,@isRole, @createdBy, @createdDate)", SqlTableNames.selvetro_admin_AdminUserOrRole);

            // The policy removal, admin insert, profile reset and dashboard reset commit together
            // or not at all.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                //if the user or role already exists in an environment, delete it from each environment
                //before adding it to Admin database.

                if (IsUserAccessPolicyPresentAcrossEnvironments(domainName, userOrRoleName))
                {
                   // DeleteUserAccessPolicy also deletes the user's dashboards and profile. Both
                   // are recreated by the calls after the insert.
                   DeleteUserAccessPolicy(domainName, userOrRoleName);
                }

                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCommand))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;

                        cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                        cmd.Parameters["@domainName"].Value = domainName;

                        cmd.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
                        cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                        // The identity is bound as VarChar here, while the policy table uses
                        // NVarChar. An empty value is still stored as NULL.
                        cmd.Parameters.Add("@serviceBusIdentity", SqlDbType.VarChar);

                        if (string.IsNullOrEmpty(serviceBusIdentity))
                        {
                            cmd.Parameters["@serviceBusIdentity"].Value = DBNull.Value;
                        }
                        else
                        {
                            cmd.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;
                        }

                        cmd.Parameters.Add("@isRole", SqlDbType.Bit);
                        cmd.Parameters["@isRole"].Value = isRole;

                        cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                        cmd.Parameters["@createdBy"].Value = createdUser;

                        cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                        cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                        cmd.ExecuteNonQuery();
                    }
                }
                // The profile is passed as null, so any profile still present is updated to blank
                // fields with the default avatar. When none remains, a blank one is inserted.
                UpdateUserProfile(domainName, userOrRoleName, null);
               
                // Old dashboards are cleared first, so the default dashboard set next is the only
                // one the super user starts with.
                DashboardDb.DeleteUserDashboards(domainName, userOrRoleName);
                // The default dashboard is set for each environment that
                // GetConfiguredEnvironmentsLite returns, not just a single environment.
                DashboardDb.SetUserDefaultDashboard(EnvironmentDb.GetConfiguredEnvironmentsLite(IdentityHelper.IsSuperUser()), domainName, userOrRoleName);
                // Complete runs only after every step above has succeeded.
                scope.Complete();
            }
            return true;
        }

        internal static bool DeleteSuperUser(string domainName, string userOrRoleName)
        {
            DatabaseManager dm = new DatabaseManager();
            // The guard counts every admin row, not whether this user is among them. With exactly
            // 1 row the delete is refused. With 2 it proceeds, and with 0 it proceeds and deletes
            // nothing.
            string countCommand = string.Format(@"SELECT Count(*) FROM {0}", SqlTableNames.selvetro_admin_AdminUserOrRole);
            if ((int)dm.ExecuteScalar(RenreTroConnectionString, countCommand) == 1)
            {
                throw new Exception("Cannot delete the last admin user.");
            }
            // Deleting by domain and name matches at most the single row that AddSuperUser's
            // duplicate check allows.
            string sqlCommand = string.Format(@"DELETE FROM {0} WHERE [UserOrRoleName] = @userOrRoleName AND [DomainName] = @domainName", SqlTableNames.selvetro_admin_AdminUserOrRole);

            // The admin row delete and the dashboard and profile cleanup commit together.
            using (TransactionScope scope = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sqlCommand))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = conn;

                        cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                        cmd.Parameters["@domainName"].Value = domainName;

                        cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                        cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                        cmd.ExecuteNonQuery();
                    }
                }

                // Super users have no policy rows, so the dashboards and profile are removed
                // without a presence check.
                DashboardDb.DeleteUserDashboards(domainName, userOrRoleName);
                DeleteUserProfile(domainName, userOrRoleName);

                scope.Complete();
            }

            return true;
        }

        /// <summary>
        /// This updates a super user's identity and records who made the change and when.
        /// </summary>
        public static bool UpdateSuperUser(string domainName, string userOrRoleName, string serviceBusIdentity, string createdUser)
        {
            // Passing a null environment makes IsUserPresent count rows in the admin table instead
            // of the policy table.
            IsUserPresent(null, domainName, userOrRoleName);

            bool isValPassed = string.IsNullOrEmpty(serviceBusIdentity);

            // The current identity is read from the admin table, using the same domain and name
            // key.
            string checkCommand = string.Format(@"select ServiceBusIdentity from {0} where DomainName=@domainName and UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_AdminUserOrRole);

            SqlCommand command = new SqlCommand(checkCommand);

            command.Parameters.Add("@domainName", SqlDbType.NVarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;


            DatabaseManager dm = new DatabaseManager();
            object dbServiceBusIdentity = dm.ExecuteScalar(RenreTroConnectionString, command);
            // As in the policy update, an unchanged identity skips validation, which would
            // otherwise find the user's own admin row.
            if (dbServiceBusIdentity != DBNull.Value && (string)dbServiceBusIdentity == serviceBusIdentity)
            {
                isValPassed = true;
            }
            else
            {
                ServiceBusIdentityValidation(serviceBusIdentity);
                isValPassed = true;
            }


            if (!isValPassed)
            {
                throw new Exception("Provided Service Bus identity is already mapped to some other user in the database");
            }

            // CreatedBy and CreatedDate are overwritten on every update. Afterwards they record
            // the last editor and edit time, not who created the row.
            string sqlCommand = string.Format(@"UPDATE {0} SET 
                                                              ServiceBusIdentity=@serviceBusIdentity,CreatedBy=@createdBy,CreatedDate=@createdDate
                                                              WHERE [UserOrRoleName] = @userOrRoleName AND [DomainName] = @domainName", SqlTableNames.selvetro_admin_AdminUserOrRole);


            // This update runs without a TransactionScope and commits on its own.
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sqlCommand;

                    cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                    cmd.Parameters["@domainName"].Value = domainName;

                    cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                    cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                    cmd.Parameters.Add("@serviceBusIdentity", SqlDbType.VarChar);

                    // An empty identity is stored as NULL, which frees it for other users.
                    if (string.IsNullOrEmpty(serviceBusIdentity))
                    {
                        cmd.Parameters["@serviceBusIdentity"].Value = DBNull.Value;
                    }
                    else
                    {
                        cmd.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;
                    }

                    cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                    cmd.Parameters["@createdBy"].Value = createdUser;

                    cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    cmd.ExecuteNonQuery();
                }
            }

            // Returns true even when no row matched. Presence was checked by IsUserPresent.
            return true;
        }
        #endregion

        #region Getters

        /// <summary>
        /// Lists every super user with its profile. The LEFT JOIN keeps super users that have no
        /// profile row, and their profile columns arrive as DBNull.
        /// </summary>
        public static Users GetSuperUserList()
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT aur.DomainName, aur.UserOrRoleName, IsRole, ServiceBusIdentity, CreatedBy, up.FirstName, up.LastName, up.ImageUrl, up.Email, up.Telephone, up.TimeZoneId, up.DateTimeFormat, up.IsFirsttimeDemoShown ");
            query.AppendLine("FROM {0} aur LEFT JOIN {1} up ");
            query.AppendLine("ON aur.DomainName = up.DomainName AND aur.UserOrRoleName = up.UserOrRoleName");

            // {0} becomes the admin table and {1} the profile table. The query text has no other
            // braces for string.Format to read.
            string sqlCommand = string.Format(query.ToString(), SqlTableNames.selvetro_admin_AdminUserOrRole, SqlTableNames.selvetro_admin_UserProfile);

            DatabaseManager db = new DatabaseManager();
            // The query takes no parameters and returns the whole admin table.
            DataTable dt = db.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);
            Users users = new Users();
            // A null DataTable gives an empty Users list rather than null.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // A NULL IsRole counts as a user rather than a role.
                    bool isRole = dr["IsRole"] != System.DBNull.Value && Convert.ToBoolean(dr["IsRole"]);
                    // Convert.ToString turns DBNull into an empty string, so a super user without
                    // a profile gets empty name, email and format fields rather than nulls.
                    UserProfile userProfile = new UserProfile
                    {
                        firstName = Convert.ToString(dr["FirstName"]),
                        lastName = Convert.ToString(dr["LastName"]),
                        email = Convert.ToString(dr["Email"]),
                        telephone = Convert.ToString(dr["Telephone"]),
                        timeZoneId = Convert.ToString(dr["TimeZoneId"]),
                        dateTimeFormat = Convert.ToString(dr["DateTimeFormat"]),
                        domainName = Convert.ToString(dr["DomainName"]),
                        userName = Convert.ToString(dr["UserOrRoleName"])
                    };
                    string imageUrl = Convert.ToString(dr["ImageUrl"]);
                    // An empty or missing ImageUrl falls back to the default avatar, so callers
                    // always get an image to show.
                    userProfile.imageUrl = string.IsNullOrEmpty(imageUrl) ? Constants.DefaultUserProfileAvatar : imageUrl;
                    // A missing profile row reads as the demo not yet shown.
                    userProfile.isFirsttimeDemoShown = dr["IsFirsttimeDemoShown"] != DBNull.Value && Convert.ToBoolean(dr["IsFirsttimeDemoShown"]);

                    User user = new User
                    {
                        domainName = Convert.ToString(dr["DomainName"]),
                        userName = Convert.ToString(dr["UserOrRoleName"]),
                        isRole = isRole,
                        serviceBusIdentity = Convert.ToString(dr["ServiceBusIdentity"]),
                        createdBy = Convert.ToString(dr["CreatedBy"]),
                        profile = userProfile

                    };
                    users.Add(user);
                }
            }
            return users;
        }

        /// <summary>
        /// Lists the users that have a policy in one environment, along with each policy and
        /// profile. The LEFT JOIN keeps users that have no profile row.
        /// </summary>
        public static Users GetUserList(BizTalkEnvironmentSetting environment)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT uap.DomainName, uap.UserOrRoleName, ServiceBusIdentity, IsRole, CreatedBy, SerializedUserAccessPolicy, up.FirstName, up.LastName, up.ImageUrl, up.Email, up.Telephone, up.TimeZoneId, up.DateTimeFormat, up.IsFirsttimeDemoShown, uap.CustomProfileId ");
            query.AppendLine("FROM {0} uap LEFT JOIN {1} up ");
            query.AppendLine("ON uap.DomainName = up.DomainName AND uap.UserOrRoleName = up.UserOrRoleName ");
            // EnvironmentId has no table alias. The joined profile columns do not include it, so
            // the name resolves to the policy table.
            query.AppendLine("WHERE EnvironmentId=@environmentId");

            SqlCommand command = new SqlCommand(string.Format(query.ToString(), SqlTableNames.selvetro_admin_UserAccessPolicy, SqlTableNames.selvetro_admin_UserProfile));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();

            // The environment filter is bound as a parameter and not formatted into the SQL.
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);
            Users users = new Users();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // An empty string is read here when the column is NULL.
                    string serializedAccessPolicy = Convert.ToString(dr["SerializedUserAccessPolicy"]);

                    // A NULL IsRole is read as false.
                    bool isRole = dr["IsRole"] != System.DBNull.Value && Convert.ToBoolean(dr["IsRole"]);

                    UserProfile userProfile = new UserProfile
                    {
                        firstName = Convert.ToString(dr["FirstName"]),
                        lastName = Convert.ToString(dr["LastName"]),
                        email = Convert.ToString(dr["Email"]),
                        telephone = Convert.ToString(dr["Telephone"]),
                        timeZoneId = Convert.ToString(dr["TimeZoneId"]),
                        dateTimeFormat = Convert.ToString(dr["DateTimeFormat"]),
                        domainName = Convert.ToString(dr["DomainName"]),
                        userName = Convert.ToString(dr["UserOrRoleName"])
                    };
                    string imageUrl = Convert.ToString(dr["ImageUrl"]);
                    // As in the super user list, an empty ImageUrl becomes the default avatar.
                    userProfile.imageUrl = string.IsNullOrEmpty(imageUrl) ? Constants.DefaultUserProfileAvatar : imageUrl;
                    userProfile.isFirsttimeDemoShown = dr["IsFirsttimeDemoShown"] != DBNull.Value && Convert.ToBoolean(dr["IsFirsttimeDemoShown"]);

                    // The policy XML is read with DeserializeUTF32, as GetUserAccessPolicy does.
                    // The other readers in this class use Deserialize.
                    User user = new User
                        {
                            domainName = Convert.ToString(dr["DomainName"]),
                            userName = Convert.ToString(dr["UserOrRoleName"]),
                            serviceBusIdentity = Convert.ToString(dr["ServiceBusIdentity"]),
                            createdBy = Convert.ToString(dr["CreatedBy"]),
                            isRole = isRole,
                            userAccessPolicy = XmlSerializerHelper.DeserializeUTF32<UserAccessPolicy>(serializedAccessPolicy),
                            profile = userProfile
                        };
                      
                    // A NULL CustomProfileId leaves customProfileId at its default. A stored 0,
                    // which AddUserAccessPolicy writes when no template is given, is copied as 0.
                    if(!(dr["CustomProfileId"] is System.DBNull))
                    {
                        // Convert.ToInt16 throws an OverflowException for ids above 32767.
                        user.customProfileId=Convert.ToInt16(dr["CustomProfileId"]);
                    }
                        
                    users.Add(user);
                }
            }
            return users;
        }

        /// <summary>
        /// Returns one user's policy for one environment, deserialized from its stored XML.
        /// </summary>
        public static UserAccessPolicy GetUserAccessPolicy(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName)
        {
            SqlCommand command = new SqlCommand(string.Format(@"SELECT SerializedUserAccessPolicy FROM {0} WHERE EnvironmentId = @environmentId AND DomainName=@domainName AND UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy));

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new Guid(environment.id);

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            DatabaseManager dm = new DatabaseManager();

            // The scalar is the SerializedUserAccessPolicy column of the matching row.
            object result = dm.ExecuteScalar(RenreTroConnectionString, command);

            // A null result means no row matched. Callers get null, not an empty policy.
            if (result == null)
            {
                return null;
            }

            return XmlSerializerHelper.DeserializeUTF32<UserAccessPolicy>((string)result);
        }

        /// <summary>
        /// Returns the user's profile, or null if there is no profile row. Domain and name come
        /// from the arguments, not from the row.
        /// </summary>
        internal static UserProfile GetUserProfile(string domainName, string userOrRoleName)
        {
            SqlCommand command = new SqlCommand(string.Format(@"SELECT FirstName, LastName, ImageUrl, Email, Telephone, TimeZoneId, DateTimeFormat, IsFirsttimeDemoShown FROM {0} WHERE DomainName=@domainName AND UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_UserProfile));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            DatabaseManager dm = new DatabaseManager();

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);
            // Only the first row is used. The upsert in UpdateUserProfile keeps at most one row
            // per domain and name when calls do not overlap.
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                DataRow dr = dt.Rows[0];
                UserProfile userProfile = new UserProfile
                {
                    domainName = domainName,
                    userName = userOrRoleName,
                    firstName = Convert.ToString(dr["FirstName"]),
                    lastName = Convert.ToString(dr["LastName"]),
                    email = Convert.ToString(dr["Email"]),
                    telephone = Convert.ToString(dr["Telephone"]),
                    timeZoneId = Convert.ToString(dr["TimeZoneId"]),
                    dateTimeFormat = Convert.ToString(dr["DateTimeFormat"]),
                };
                string imageUrl = Convert.ToString(dr["ImageUrl"]);
                // An empty stored ImageUrl becomes the default avatar. That is the same value
                // UpdateUserProfile writes for a null profile.
                userProfile.imageUrl = string.IsNullOrEmpty(imageUrl) ? Constants.DefaultUserProfileAvatar : imageUrl;
                userProfile.isFirsttimeDemoShown = dr["IsFirsttimeDemoShown"] != DBNull.Value && Convert.ToBoolean(dr["IsFirsttimeDemoShown"]);
                return userProfile;
            }
            return null;
        }

        /// <summary>
        /// Inserts or updates the profile row for a domain and name. A null profile writes blank
        /// fields with the default avatar.
        /// </summary>
        internal static void UpdateUserProfile(string domainName, string userOrRoleName, UserProfile profile)
        {
            SqlCommand command = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName", SqlTableNames.selvetro_admin_UserProfile));
            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            DatabaseManager dm = new DatabaseManager();

            // The count and the following write are separate statements, so the INSERT or UPDATE
            // branch is chosen from the state seen at this moment.
            int result = (int)dm.ExecuteScalar(RenreTroConnectionString, command);
            string sqlCommand;
            if (result == 0)
            {
                sqlCommand = string.Format("INSERT INTO {0} ([Id],[DomainName],[UserOrRoleName],[FirstName],[LastName],[ImageUrl],[Email],[Telephone],[TimeZoneId],[DateTimeFormat],[IsFirsttimeDemoShown]) VALUES (@id, @domainName, @userOrRoleName, @firstName, @lastName, @imageUrl, @email, @telephone, @timeZoneId, @dateTimeFormat, @isFirsttimeDemoShown)", SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                sqlCommand = string.Format(@"UPDATE {0} SET [FirstName] = @firstName, [LastName] = @lastName, [ImageUrl] = @imageUrl, [Email] = @email, [Telephone] = @telephone, [TimeZoneId] = @timeZoneId, [DateTimeFormat] = @dateTimeFormat, [IsFirsttimeDemoShown] = @isFirsttimeDemoShown WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName", SqlTableNames.selvetro_admin_UserProfile);
            }
            // The null profile case is used by AddUserAccessPolicy and AddSuperUser. On an
            // existing row it resets every stored field to blank.
            if (profile == null)
            {
                // utcOffset, userIdentity and processIdentity are set here, but the SQL below
                // writes none of them.
                profile = new UserProfile
                {
                    domainName = domainName,
                    userName = userOrRoleName,
                    dateTimeFormat = string.Empty,
                    email = string.Empty,
                    firstName = String.Empty,
                    lastName = String.Empty,
                    imageUrl = Constants.DefaultUserProfileAvatar,
                    isFirsttimeDemoShown = false,
                    telephone = string.Empty,
                    timeZoneId = string.Empty,
                    utcOffset = string.Empty,
                    userIdentity = string.Empty,
                    processIdentity = string.Empty
                };
            }
            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sqlCommand))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;
                    // Only the INSERT statement names @id. Each new profile row gets a fresh GUID,
                    // and updates leave the Id unchanged.
                    if (result == 0)
                    {
                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@id"].Value = Guid.NewGuid();
                    }
                    cmd.Parameters.Add("@domainName", SqlDbType.VarChar);
                    cmd.Parameters["@domainName"].Value = domainName;

                    cmd.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
                    cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                    cmd.Parameters.Add("@firstName", SqlDbType.VarChar);
                    // Every null text field is stored as an empty string, so the profile columns
                    // never receive NULL from this method.
                    cmd.Parameters["@firstName"].Value = profile.firstName ?? string.Empty;

                    cmd.Parameters.Add("@lastName", SqlDbType.VarChar);
                    cmd.Parameters["@lastName"].Value = profile.lastName ?? string.Empty;

                    cmd.Parameters.Add("@imageUrl", SqlDbType.VarChar);
                    cmd.Parameters["@imageUrl"].Value = profile.imageUrl ?? string.Empty;


                    cmd.Parameters.Add("@email", SqlDbType.VarChar);
                    cmd.Parameters["@email"].Value = profile.email ?? string.Empty;

                    cmd.Parameters.Add("@telephone", SqlDbType.VarChar);
                    cmd.Parameters["@telephone"].Value = profile.telephone ?? string.Empty;


                    cmd.Parameters.Add("@timeZoneId", SqlDbType.VarChar);
                    cmd.Parameters["@timeZoneId"].Value = profile.timeZoneId ?? string.Empty;


                    cmd.Parameters.Add("@dateTimeFormat", SqlDbType.VarChar);
                    cmd.Parameters["@dateTimeFormat"].Value = profile.dateTimeFormat ?? string.Empty;


                    cmd.Parameters.Add("@isFirsttimeDemoShown", SqlDbType.Bit);
                    // The bool is bound as a bit and written in both branches.
                    cmd.Parameters["@isFirsttimeDemoShown"].Value = profile.isFirsttimeDemoShown;

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the profile by domain and name. When called inside a caller's TransactionScope,
        /// its connection enlists there.
        /// </summary>
        internal static void DeleteUserProfile(string domainName, string userOrRoleName)
        {
            string sqlCommand = string.Format(@"DELETE FROM {0} WHERE [UserOrRoleName] = @userOrRoleName AND [DomainName] = @domainName", SqlTableNames.selvetro_admin_UserProfile);


            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sqlCommand))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;

                    cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                    cmd.Parameters["@domainName"].Value = domainName;

                    cmd.Parameters.Add("@userOrRoleName", SqlDbType.NVarChar);
                    cmd.Parameters["@userOrRoleName"].Value = userOrRoleName;

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Get all the user access policies in an environment
        /// </summary>
        public static List<UserAccessPolicy> GetAllUserAccessPolicieInEnvironment(BizTalkEnvironmentSetting environment)
        {
            // Reads every policy in one environment, without user names attached.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT SerializedUserAccessPolicy FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_UserAccessPolicy));

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new Guid(environment.id);

            DatabaseManager dm = new DatabaseManager();

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);

            // A null DataTable returns null rather than an empty list. Callers must handle both a
            // null and an empty result.
            if (dt == null)
            {
                return null;
            }

            List<UserAccessPolicy> lstUserAccess = new List<UserAccessPolicy>();

            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row is deserialized with Deserialize, not with the UTF32 variant used
                    // by GetUserList.
                    UserAccessPolicy uap = XmlSerializerHelper.Deserialize<UserAccessPolicy>(Convert.ToString(dr["SerializedUserAccessPolicy"]));
                    lstUserAccess.Add(uap);
                }
            }

            return lstUserAccess;
        }

        /// <summary>
        /// Get all the distinct roles saved in user access policies
        /// </summary>
        internal static List<string> GetDistinctUserAccessPolicyRoles(BizTalkEnvironmentSetting environment)
        {
            // Only rows with IsRole=1 in this environment count. DISTINCT on domain and name gives
            // one entry per role.
            SqlCommand command = new SqlCommand(string.Format("SELECT DISTINCT [DomainName],[UserOrRoleName] FROM {0} WHERE EnvironmentId=@environmentId AND IsRole=1", SqlTableNames.selvetro_admin_UserAccessPolicy));

            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);

            List<string> lstUserRoles = new List<string>();

            if (dt != null)
            {
                // Each entry is formatted as domain, backslash, name. For example, domain CORP and
                // role Admins gives CORP\Admins.
                lstUserRoles.AddRange(dt.Rows.Cast<DataRow>().Select(dr => string.Format("{0}\\{1}", Convert.ToString(dr["DomainName"]), Convert.ToString(dr["UserOrRoleName"]))));
            }

            return lstUserRoles;
        }

        /// <summary>
        /// Get distinct admin user roles
        /// </summary>
        internal static List<string> GetDistinctAdminRoles()
        {
            // The same role listing as above, read from the admin table with no environment
            // filter.
            string command = string.Format("SELECT DISTINCT [DomainName],[UserOrRoleName] FROM {0} WHERE IsRole=1",
                SqlTableNames.selvetro_admin_AdminUserOrRole);


            DatabaseManager dm = new DatabaseManager();

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);

            List<string> lstUserRoles = new List<string>();

            if (dt != null)
            {
                // Entries use the same domain backslash name form, so they can be compared with
                // the policy role list.
                lstUserRoles.AddRange(dt.Rows.Cast<DataRow>().Select(dr => string.Format("{0}\\{1}", Convert.ToString(dr["DomainName"]), Convert.ToString(dr["UserOrRoleName"]))));
            }

            return lstUserRoles;
        }

        /// <summary>
        /// Gets the first super user
        /// </summary>
        internal static string GetFirstSuperUser()
        {
            // The concatenation happens in SQL. With TOP(1) and no ORDER BY, SQL Server decides
            // which admin row is returned.
            string command = string.Format("SELECT TOP(1) [DomainName] + '\\' +[UserOrRoleName] FROM {0}", SqlTableNames.selvetro_admin_AdminUserOrRole);

            DatabaseManager dm = new DatabaseManager();
            object result = dm.ExecuteScalar(RenreTroConnectionString, command);

            // Null is returned when the admin table is empty.
            if (result == null)
            {
                return null;
            }

            return (string)result;
        }

        /// <summary>
        /// Reports whether the domain and name has an admin row. AddUserAccessPolicy uses it to
        /// keep super users out of the policy table.
        /// </summary>
        internal static bool IsSuperUser(string domainName, string userOrRoleName)
        {
            SqlCommand command = new SqlCommand(string.Format(@"SELECT count(*) FROM {0} WHERE DomainName=@domainName AND UserOrRoleName=@userOrRoleName", SqlTableNames.selvetro_admin_AdminUserOrRole));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            DatabaseManager dm = new DatabaseManager();

            object result = dm.ExecuteScalar(RenreTroConnectionString, command);

            // COUNT(*) always yields a number, so this branch only guards the cast below.
            if (result is DBNull)
            {
                return false;
            }

            // Any count of one or more means the user is a super user.
            if ((int)result > 0)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Return whether UserAccessPolicy is present or not.
        /// </summary>
        internal static bool IsUserAccessPolicyPresentAcrossEnvironments(string domainName, string userOrRoleName)
        {
            DatabaseManager dm = new DatabaseManager();

            // The count spans every environment. AddSuperUser and the environment delete use it to
            // decide whether the user still holds any policy at all.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy));
            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            // True means at least one policy row exists anywhere for this domain and name.
            return (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0);
        }

        #endregion

        #region Validations

        /// <summary>
        /// Ensures a service bus identity is used by no existing user. An empty value returns
        /// without a query. Otherwise the admin table is checked first, then the policy table, and
        /// each has its own message.
        /// </summary>
        private static void ServiceBusIdentityValidation(string serviceBusIdentity)
        {
            if (string.IsNullOrEmpty(serviceBusIdentity))
            {
                return;
            }

            // The lookup is not limited to other users, so a row that already belongs to the
            // caller also counts as taken.
            SqlCommand selectCommand = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [ServiceBusIdentity]=@serviceBusIdentity", SqlTableNames.selvetro_admin_AdminUserOrRole));

            selectCommand.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);
            selectCommand.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;

            DatabaseManager dm = new DatabaseManager();

            // A match in the admin table throws before the policy table is queried.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, selectCommand)) > 0)
            {
                throw new Exception("Provided Service Bus identity is already mapped to some other super user in the database");
            }

            // The same DatabaseManager instance runs the second count.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT COUNT(*) FROM {0} WHERE [ServiceBusIdentity]=@serviceBusIdentity", SqlTableNames.selvetro_admin_UserAccessPolicy));

            command.Parameters.Add("@serviceBusIdentity", SqlDbType.NVarChar);
            command.Parameters["@serviceBusIdentity"].Value = serviceBusIdentity;

            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0)
            {
                throw new Exception("Provided Service Bus identity is already mapped to some other user in the database");
            }
        }

        /// <summary>
        /// Throws unless the record to be edited exists. A null environment means a super user edit
        /// and checks the admin table, and otherwise the policy row in that environment is checked.
        /// </summary>
        private static void IsUserPresent(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName)
        {
            SqlCommand command;

            if (environment == null)
            {
                command = new SqlCommand(
                    string.Format(
                        @"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName",
                        SqlTableNames.selvetro_admin_AdminUserOrRole));
            }
            else
            {
                command = new SqlCommand(
                    string.Format(
                        @"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName AND [EnvironmentId]=@environmentId",
                        SqlTableNames.selvetro_admin_UserAccessPolicy));
            }
           

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            // @environmentId is only bound when the query text uses it, which is the non-null
            // branch.
            if (environment != null)
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            }
            

            DatabaseManager dm = new DatabaseManager();

            // Both conditions must hold to throw. A zero count still passes when
            // IdentityHelper.GetUserAccessPolicy returns a policy for the environment.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) == 0 && IdentityHelper.GetUserAccessPolicy(environment) == null)
            {
                throw new Exception("Cannot find record to edit with supplied username, domain name in the environment");
            }
        }

        #endregion

        #region Custom Profile

        /// <summary>
        /// Saves a custom policy template. An Id above 0 updates that template and then rewrites
        /// its linked users, and an Id of 0 or less inserts a new one.
        /// </summary>
        public static bool ManageCustomUserTemplate(CustomUserProfile userProfile, UserAccessPolicy uap, string domainName, string userName)
        {
            // The creator is recorded in domain backslash name form. For example, CORP and jdoe
            // give CORP\jdoe.
            string createdBy = string.Format("{0}\\{1}", domainName, userName);

            string sqlCommand = string.Format(@"INSERT INTO {0} ([ProfileName],[Description],[SerializedUserAccessPolicyData],[IsCustom],[CreatedBy],[CreatedDate]) VALUES (@profileName,@description,@serializedUserAccessPolicyData,@isCustom ,@createdBy, @createdDate)", SqlTableNames.selvetro_admin_StoredUserAccessPolicyProfiles);
            string updsqlCommand = string.Format(@"UPDATE {0} SET  ProfileName=@profileName, Description=@description, SerializedUserAccessPolicyData=@serializedUserAccessPolicyData, IsCustom=@isCustom, CreatedBy = @createdBy, CreatedDate=@createdDate WHERE Id=@id", SqlTableNames.selvetro_admin_StoredUserAccessPolicyProfiles);

            // The same Id test chooses the statement here and whether @id is bound below.
            string sql = userProfile.Id > 0 ? updsqlCommand : sqlCommand;

            using (SqlConnection conn = new SqlConnection(RenreTroConnectionString))
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(sql))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = conn;

                    cmd.Parameters.Add("@profileName", SqlDbType.NVarChar);
                    cmd.Parameters["@profileName"].Value = userProfile.profileName;

                    // A null description is stored as an empty string, not NULL.
                    string sDescription = string.Empty;
                    if (!string.IsNullOrEmpty(userProfile.description))
                    {
                        // The description is bound as a parameter value, so it is stored as
                        // given.
                        sDescription = userProfile.description;
                    }
                    cmd.Parameters.Add("@description", SqlDbType.NVarChar);
                    cmd.Parameters["@description"].Value = sDescription;

                    cmd.Parameters.Add("@serializedUserAccessPolicyData", SqlDbType.NText);
                    // The template's XML is written as given, without the profile reset that user
                    // policies get.
                    cmd.Parameters["@serializedUserAccessPolicyData"].Value = uap.Serialize().OuterXml;

                    cmd.Parameters.Add("@isCustom", SqlDbType.Bit);
                    cmd.Parameters["@isCustom"].Value = userProfile.isCustom;

                    cmd.Parameters.Add("@createdBy", SqlDbType.NVarChar);
                    cmd.Parameters["@createdBy"].Value = createdBy;

                    cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    // @id appears only in the UPDATE text, so it is bound only for that case.
                    if (userProfile.Id > 0)
                    {
                        cmd.Parameters.Add("@id", SqlDbType.Int);
                        cmd.Parameters["@id"].Value = userProfile.Id;
                    }                    

                    // No linked users are touched unless the template row itself was written. An
                    // insert never propagates, because a new template has no linked users yet.
                    if (cmd.ExecuteNonQuery() > 0)
                    {
                        if (userProfile.Id > 0)
                        {
                            // Linked users are rewritten after the template update, on separate
                            // commands with no shared transaction.
                            UpdateUsersAccessPolicyConfiguration(userProfile.Id, uap);
                        }

                        return true;
                    }

                }
            }
            // False means no row was affected, for example when updating an Id that does not
            // exist.
            return false;
        }

        /// <summary>
        /// Rewrites the stored policy of every user linked to the template. The template's settings
        /// are merged with each user's own profile, application list, rule method and rule config.
        /// </summary>
        private static void UpdateUsersAccessPolicyConfiguration(int customProfileId, UserAccessPolicy uap)
        {
            string usersCommand = string.Format(@"SELECT [Id],[SerializedUserAccessPolicy] FROM {0} WHERE CustomProfileId=@customProfileId", SqlTableNames.selvetro_admin_UserAccessPolicy);
            DatabaseManager dm = new DatabaseManager();
            SqlCommand command = new SqlCommand(usersCommand);
            // Users are matched only by CustomProfileId, across every environment.
            command.Parameters.Add("@customProfileId", SqlDbType.Int).Value = customProfileId;

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);

            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    // Each user's existing XML is read so that its per-user fields survive the
                    // template change.
                    UserAccessPolicy existingUserAccessPolicy = XmlSerializerHelper.Deserialize<UserAccessPolicy>(Convert.ToString(dr["SerializedUserAccessPolicy"]));
                    // The template object itself is changed on each pass. The four fields copied
                    // here are overwritten every time, so none of them carry over from one user to
                    // the next.
                    uap.profile =  existingUserAccessPolicy.profile;
                    uap.applicationList = existingUserAccessPolicy.applicationList;
                    uap.applicationRuleMethod = existingUserAccessPolicy.applicationRuleMethod;
                    uap.serializedApplicationRuleConfig = existingUserAccessPolicy.serializedApplicationRuleConfig;


                     // Matching on both the template id and the row Id limits each UPDATE to
                     // exactly the row read above.
                     SqlCommand cmd = new SqlCommand(@"UPDATE " + SqlTableNames.selvetro_admin_UserAccessPolicy + " SET  SerializedUserAccessPolicy=@serializedUserAccessPolicyConfiguration WHERE [CustomProfileId]=@customProfileId AND [Id]=@id");
                    cmd.Parameters.Add("@customProfileId", SqlDbType.Int);
                    cmd.Parameters["@customProfileId"].Value = customProfileId;

                    // AddWithValue takes its SQL type from the value in the Id column.
                    cmd.Parameters.AddWithValue("@id", dr["Id"]);

                    cmd.Parameters.Add("@serializedUserAccessPolicyConfiguration", SqlDbType.NText);
                    // The merged policy is serialized after the four fields are copied, so the
                    // result is the template settings plus this user's own fields.
                    cmd.Parameters["@serializedUserAccessPolicyConfiguration"].Value = uap.Serialize().OuterXml;

                    DatabaseManager dmUsers = new DatabaseManager();
                    dmUsers.ExecuteNonQuery(RenreTroConnectionString, cmd);
                }
            }
        }

        /// <summary>
        /// Deletes a template by Id. Only when a row was actually deleted are the users linked to
        /// it unlinked.
        /// </summary>
        public static bool DeleteCustomUserTemplate(int profileId)
        {
            SqlCommand cmd = new SqlCommand(@"DELETE FROM " + SqlTableNames.selvetro_admin_StoredUserAccessPolicyProfiles + "  WHERE [Id] = @profileId");

            cmd.Parameters.Add("@profileId", SqlDbType.Int);
            cmd.Parameters["@profileId"].Value = profileId;

            DatabaseManager dm = new DatabaseManager();

            if (dm.ExecuteNonQuery(RenreTroConnectionString, cmd) > 0)
            {
                // Unlinking clears only CustomProfileId. The users' stored policies stay as the
                // template last left them.
                UpdateUserAccessPolicy(profileId);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets CustomProfileId to NULL on every policy row that points at this template, in all
        /// environments.
        /// </summary>
        public static void UpdateUserAccessPolicy(int profileId)
        {
            SqlCommand cmd = new SqlCommand(@"UPDATE " + SqlTableNames.selvetro_admin_UserAccessPolicy + " SET  CustomProfileId=NULL WHERE [CustomProfileId]=@profileId");
            cmd.Parameters.Add("@profileId", SqlDbType.Int);
            cmd.Parameters["@profileId"].Value = profileId;

            DatabaseManager dm = new DatabaseManager();
            dm.ExecuteNonQuery(RenreTroConnectionString, cmd);           
        }

        /// <summary>
        /// Loads one template by Id. When no row matches, an empty CustomUserProfile is returned,
        /// not null.
        /// </summary>
        public static CustomUserProfile GetCustomUserProfileTemplate(int profileId)
        {

            string sqlCommand = @"SELECT [Id],[ProfileName],[Description],[CreatedBy],[SerializedUserAccessPolicyData] FROM " + SqlTableNames.selvetro_admin_StoredUserAccessPolicyProfiles + " WHERE Id=@id";
            DatabaseManager dm = new DatabaseManager();
            SqlCommand command = new SqlCommand(sqlCommand);
            command.Parameters.Add("@id", SqlDbType.Int).Value = profileId;
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);
            CustomUserProfile userTemplate = new CustomUserProfile();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    // The loop keeps the last row read. Only Id, description, name and the
                    // deserialized policy are copied.
                    userTemplate = new CustomUserProfile
                    {
                        Id = Convert.ToInt32(dr["Id"]),
                        description = Convert.ToString(dr["Description"]),
                        profileName = Convert.ToString(dr["ProfileName"]),
                        serializedUserAccessPolicyData = XmlSerializerHelper.Deserialize<UserAccessPolicy>(Convert.ToString(dr["SerializedUserAccessPolicyData"])),
                    };
                }
            }
            return userTemplate;
        }


        /// <summary>
        /// Doubles each single quote. For example, O'Neil becomes O''Neil. A null argument throws.
        /// </summary>
        static string WriteDBSafe(string descriptionText)
        {
            return descriptionText.Replace("'", "''");
        }

        /// <summary>
        /// Reverses the doubling, turning each pair of single quotes back into one.
        /// </summary>
        static string ReadDBSafe(string descriptionText)
        {
            return descriptionText.Replace("''","'");
        }

        #endregion

        #region New methods for super user Login

        /// <summary>
        /// Counts admin rows by domain and name only. The query text has no environment condition,
        /// so the environment argument does not change the result.
        /// </summary>
        public static bool IsSuperUserPresent(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName)
        {
            bool isPresent = false;
            SqlCommand command = new SqlCommand(
                    string.Format(
                        @"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName",
                        SqlTableNames.selvetro_admin_AdminUserOrRole));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            if (environment != null)
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            }

            DatabaseManager dm = new DatabaseManager();

            // Any admin row for the domain and name makes this return true.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0)
            {
                isPresent = true;
            }
            return isPresent;
        }

        

        /// <summary>
        /// Checks for a policy row for this domain and name in the given environment.
        /// </summary>
        public static bool IsNonSuperUserPresent(BizTalkEnvironmentSetting environment, string domainName, string userOrRoleName)
        {
            bool isPresent = false;
            SqlCommand command = new SqlCommand(
                 string.Format(
                     @"SELECT COUNT(*) FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName AND [EnvironmentId]=@environmentId",
                     SqlTableNames.selvetro_admin_UserAccessPolicy));


            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            if (environment != null)
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                command.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            }
            DatabaseManager dm = new DatabaseManager();

            // A count of one or more means the user has a policy in that environment.
            if (((int)dm.ExecuteScalar(RenreTroConnectionString, command)) > 0)
            {
                isPresent = true;
            }
            return isPresent;
        }

        /// <summary>
        /// Returns the user's policy rows from every environment. Each entry carries its
        /// EnvironmentId and deserialized policy, without profile, role or service bus identity.
        /// </summary>
        public static Users GetUserList(string domainName, string userOrRoleName)
        {
            Users users=new Users();

            // SELECT * reads the whole policy row, but only the columns mapped below are used.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT * FROM {0} WHERE [DomainName]=@domainName AND [UserOrRoleName] =@userOrRoleName", SqlTableNames.selvetro_admin_UserAccessPolicy));
            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;


            DatabaseManager dm = new DatabaseManager();

            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, command);
            // No rows, or a null table, gives an empty Users list rather than null.
            if (dt!=null && dt.Rows!=null && dt.Rows.Count>0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    User user = new User
                    {
                        environmentId = Convert.ToString(dr["EnvironmentId"]),
                        domainName = Convert.ToString(dr["DomainName"]),
                        userName = Convert.ToString(dr["UserOrRoleName"]),
                        userAccessPolicy = XmlSerializerHelper.Deserialize<UserAccessPolicy>(Convert.ToString(dr["SerializedUserAccessPolicy"])),
                    };
                    // Each environment gives one User entry, so a user with three environments
                    // appears three times.
                    users.Add(user);
                }
            }
            return users;
        }

        #endregion
    }
}
