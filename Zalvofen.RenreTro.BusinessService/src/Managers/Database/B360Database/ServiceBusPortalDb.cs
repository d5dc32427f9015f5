/*
 * Reads and writes the portal's partner, user, site and user-to-site mapping tables through
 * DatabaseManager, using the connection string held in a static field. Most methods build a
 * parameterised SqlCommand, run it, and map DataTable rows to entity objects. Single-row lookups
 * throw when more than one row matches, and list lookups return null rather than an empty
 * collection when nothing matches. Reads nest: a partner load pulls its users and sites, and each
 * user row pulls that user's sites, so one call can issue many queries. The Manage methods branch
 * on ServiceBusPortalOperation, with Add generating a new GUID id, Update and Delete loading the
 * existing row first, and partner writes calling the user writer to move the admin flag.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Text;
using System.Transactions;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// The only state shared between methods is the static connection string; each querying method
    /// creates its own DatabaseManager and SqlCommand, so the methods do not depend on being called
    /// in any particular order.
    /// </summary>
    internal class ServiceBusPortalDb
    {
        /// <summary>
        /// This is read once when the type is first used. If the "RenreTroConnectionString" entry
        /// is missing, the lookup returns null and dereferencing it fails type initialisation, so
        /// every member of this class becomes unusable.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Returns the user as re-read after the write, or, for Delete, the user as loaded before
        /// deletion; an operation matching none of the three branches returns null. For Add the
        /// incoming userId is replaced by a new GUID, and for Update the email and partnerId
        /// arguments are not written. A null siteIds leaves existing site mappings as they are,
        /// while an empty list removes them all, because ManageServiceBusPortalUserSites deletes
        /// before it inserts.
        /// </summary>
        internal static ServiceBusPortalUser ManageServiceBusPortalUser(ServiceBusPortalOperation operation, string partnerId, string userId, string firstName, string lastName, string email, bool isAdmin, List<string> siteIds)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            if(operation == ServiceBusPortalOperation.Add)
            {
                // Overwriting userId here lets callers such as the partner writer pass no real id;
                // the generated value feeds the insert, the site mapping and the final lookup.
                userId = Guid.NewGuid().ToString();
                string sqlCmd = string.Format("INSERT INTO {0} ([Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin]) VALUES (@userId, @partnerId, @firstName,@lastName, @email, @isAdmin)", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users);
                // Check if firstname, last name and email are supplied
                if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(email))
                {
                    throw new Exception("Name and Email address are mandatory");
                }
                // Check is the user is already present
                if(IsServiceBusPortalUserPresent(email,partnerId))
                {
                    // Duplicates are found by email within this partner
                    // (IsServiceBusPortalUserPresent), and the names only appear in the message.
                    // The same email under another partner passes this check.
                    throw new Exception(string.Format("User with the same name ({0} {1}) already exists", firstName, lastName));
                }
                // The insert and the site-mapping rewrite share one scope. If either one throws,
                // for example on an unknown site id, Complete below is not reached.
                using (var transScope = DatabaseManager.CreateTransactionScope())
                {
                    SqlCommand sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);
                    sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                    // SqlGuid parses the string, so a partnerId that is not in GUID format throws
                    // here before any statement runs.
                    sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
                    sqlCommand.Parameters.Add("@firstName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@firstName"].Value = firstName;
                    sqlCommand.Parameters.Add("@lastName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@lastName"].Value = lastName;
                    sqlCommand.Parameters.Add("@email", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@email"].Value = email;
                    sqlCommand.Parameters.Add("@isAdmin", SqlDbType.Bit);
                    sqlCommand.Parameters["@isAdmin"].Value = isAdmin;
                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);
                    if (siteIds != null)
                    {
                        ManageServiceBusPortalUserSites(userId, siteIds);
                    }
                    transScope.Complete();
                }
                // Read back after the scope block ends, so the returned user carries the sites
                // resolved by ConvertToServiceBusPortalUser: the partner's sites for an admin,
                // otherwise the mapped ones.
                return GetServiceBusPortalUser(userId);
            }
            else if (operation == ServiceBusPortalOperation.Update)
            {
                // Only FirstName, LastName and IsAdmin are set, and Email and PartnerId keep their
                // stored values. Demoting or promoting an admin from the partner writer therefore
                // passes the stored names back to keep them unchanged.
                string sqlCmd = string.Format("UPDATE {0} SET  [FirstName]=@firstName, [LastName] = @lastName, IsAdmin=@isAdmin WHERE [Id]=@userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users);

                // The existence check runs before the scope opens. It also loads the user's sites,
                // and it throws if the id matches several rows.
                if(GetServiceBusPortalUser(userId)== null)
                {
                    throw new Exception(string.Format("Unable to find the user with the id ({0}). Cannot update anything",userId));
                }


                using (var transScope = DatabaseManager.CreateTransactionScope())
                {

                    var sqlCommand = new SqlCommand(sqlCmd);

                    sqlCommand.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);

                    sqlCommand.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);

                    sqlCommand.Parameters.Add("@firstName", SqlDbType.NVarChar);

                    sqlCommand.Parameters["@firstName"].Value = firstName;

                    sqlCommand.Parameters.Add("@lastName", SqlDbType.NVarChar);

                    sqlCommand.Parameters["@lastName"].Value = lastName;

                    sqlCommand.Parameters.Add("@isAdmin", SqlDbType.Bit);

                    sqlCommand.Parameters["@isAdmin"].Value = isAdmin;

                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                    // The same null-versus-empty rule as Add applies: null keeps the current
                    // mappings, and an empty list clears them.
                    if (siteIds != null)
                    {

                        ManageServiceBusPortalUserSites(userId, siteIds);
                    }

                    transScope.Complete();

                }

                return GetServiceBusPortalUser(userId);
            }
            else if(operation == ServiceBusPortalOperation.Delete)
            {
                string sqlCmd = string.Format("DELETE FROM {0} WHERE [Id] = @userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users);
                // The user is loaded first so it can be returned after deletion, and so that
                // user.id, the id as stored, drives the mapping delete below.
                ServiceBusPortalUser user = GetServiceBusPortalUser(userId);
                if (user == null)
                {
                    throw new Exception(string.Format("Unable to find the user with the id ({0}). Cannot delete anything", userId));
                }
                using (var transScope = DatabaseManager.CreateTransactionScope())
                {
                    SqlCommand sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);
                    // The user row is deleted first and its mapping rows second, both inside this
                    // scope, and Complete is only reached once both deletes have run.
                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                    // Delete all records from mapping table as well

                    sqlCmd = string.Format("DELETE FROM {0} WHERE [UserId] = @userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__UserSites);
                    sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(user.id);
                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);
                    transScope.Complete();
                }

                return user;
            }

            // Reached only for an operation value that none of the branches above handles.
            return null;
        }


        /// <summary>
        /// Returns the users of all partners, or null when the table is empty. Each row goes
        /// through ConvertToServiceBusPortalUser, which runs one site query per user, so 20 users
        /// cost 21 queries.
        /// </summary>
        internal static ServiceBusPortalUsers GetServiceBusPortalUsers()
        {

            var sqlCmd = string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0}", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var users = new ServiceBusPortalUsers();

            users.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => ConvertToServiceBusPortalUser(dr)));

            return users;
        }


        /// <summary>
        /// Looks up one user by id and returns null when there is none. userId must be a GUID
        /// string, because SqlGuid parses it before the query runs.
        /// </summary>
        internal static ServiceBusPortalUser GetServiceBusPortalUser(string userId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0} WHERE Id=@userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            // More than one row for an id is treated as an error rather than picking one, because
            // updates and deletes elsewhere key on Id alone.
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("More than 1 Portal User found with specified id " + userId);
            }
            return ConvertToServiceBusPortalUser(dataTable.Rows[0]);
        }

        /// <summary>
        /// Matches the email across all partners. The Add path only refuses duplicates within one
        /// partner, so an email stored under two partners makes this lookup throw.
        /// </summary>
        internal static ServiceBusPortalUser GetServiceBusPortalUserByEmail(string emailAddress)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0} WHERE Email=@emailAddress", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@emailAddress", SqlDbType.NVarChar);

            sqlCmd.Parameters["@emailAddress"].Value = emailAddress;

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("More than 1 Portal User found with specified email Address " + emailAddress);
            }
            return ConvertToServiceBusPortalUser(dataTable.Rows[0]);
        }


        /// <summary>
        /// Returns the users of one partner, used when building ServiceBusPortalPartner objects;
        /// null when the partner has no users.
        /// </summary>
        internal static ServiceBusPortalUsers GetServiceBusPortalUsers(string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0} WHERE PartnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var users = new ServiceBusPortalUsers();

            users.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => ConvertToServiceBusPortalUser(dr)));

            return users;
        }

        /// <summary>
        /// This partner-scoped email lookup lets the partner Update branch decide whether the new
        /// admin email already belongs to one of that partner's users, and whether that user is
        /// already the admin.
        /// </summary>
        private static ServiceBusPortalUser GetServiceBusPortalUserByEmail(string emailAddress, string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0} WHERE Email=@emailAddress and PartnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@emailAddress", SqlDbType.NVarChar);

            sqlCmd.Parameters["@emailAddress"].Value = emailAddress;

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("Found multiple users with the same email for the partner");
            }
            return ConvertToServiceBusPortalUser(dataTable.Rows[0]);
        }

        /// <summary>
        /// Unlike the other single-row lookups, finding no admin throws instead of returning null,
        /// because the partner Update branch needs a current admin to demote. More than one admin
        /// also throws, so the one-admin-per-partner rule is checked every time this runs.
        /// </summary>
        private static ServiceBusPortalUser GetServiceBusPortalCurrentAdminUser(string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[FirstName],[LastName],[Email],[IsAdmin] FROM {0} WHERE IsAdmin=1 and PartnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                throw new Exception(string.Format("Unable to find Admin user for the partner {0}",partnerId));
            }

            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("Found multiple admin users with for the partner which is not a normal scenario. Only one admin user allowed");
            }

            return ConvertToServiceBusPortalUser(dataTable.Rows[0]);
        }

        /// <summary>
        /// Maps one user row and attaches that user's sites. Running a site query per row is why
        /// every user list costs one extra query per user.
        /// </summary>
        private static ServiceBusPortalUser ConvertToServiceBusPortalUser(DataRow dr)
        {
            string id = Convert.ToString(dr["Id"]);
            bool isAdmin = Convert.ToBoolean(dr["IsAdmin"]);
            string partnerId = Convert.ToString(dr["PartnerId"]);
            // isAdmin and partnerId are read before the site lookup because they choose which of
            // the two queries GetServiceBusPortalSitesForUser runs.
            ServiceBusPortalSites sites = GetServiceBusPortalSitesForUser(id, partnerId, isAdmin);

            var user = new ServiceBusPortalUser
            {
                id = id,
                partnerId = partnerId,
                firstName = Convert.ToString(dr["FirstName"]),
                lastName = Convert.ToString(dr["LastName"]),
                email = Convert.ToString(dr["Email"]),
                isAdmin = Convert.ToBoolean(dr["IsAdmin"]),
                // if there are no mapped sites then just return a default blank object
                sites = sites ?? new ServiceBusPortalSites()
            };
            return user;

           
        }


        /// <summary>
        /// Counts partner rows, not user rows, whose AdminEmail equals the email. This is the guard
        /// in the partner Add branch that refuses an email already stored as some partner's admin
        /// email; an ordinary user email from another partner passes.
        /// </summary>
        internal static bool IsServiceBusPortalUserAdmin(string email)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT COUNT(*) FROM {0} WHERE [AdminEmail]=@email", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners));

            sqlCmd.Parameters.Add("@email", SqlDbType.NVarChar);

            sqlCmd.Parameters["@email"].Value = email;

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                return false;
            }
            else
            {
                // COUNT(*) comes back as an int, so the unboxing cast holds. A count of 2 gives
                // true and 0 gives false.
                return (int)result != 0 ? true : false;
            }
        }

        /// <summary>
        /// Joins partners to users on PartnerId and returns the name of the partner that owns the
        /// user with this email.
        /// </summary>
        internal static string GetPartnerNameForUserEmail(string email)
        {

            var sqlCmd = new SqlCommand(string.Format("select p.name from {0} p, {1} u where p.Id = u.PartnerId and u.Email = @email", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners, SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@email", SqlDbType.NVarChar);

            sqlCmd.Parameters["@email"].Value = email;

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                throw new Exception("Partner record cannot be retrieved with user email " + email);
            }
            else
            {
                return (string)result;
            }
        }


        /// <summary>
        /// Loads every partner together with its users and sites. With P partners and U users in
        /// total this issues 1 + 2P + U queries, because each user also loads its own sites.
        /// Returns null when there are no partners.
        /// </summary>
        internal static ServiceBusPortalPartners GetServiceBusPortalPartners()
        {

            var sqlCmd = string.Format("SELECT [Id],[FirstName],[LastName],[AdminEmail] FROM {0}", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var partners = new ServiceBusPortalPartners();

            // A partner with no users or no sites gets null in users or sites, not an empty
            // collection, because the list lookups return null on no rows.
            partners.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => new ServiceBusPortalPartner()
            {
                id = Convert.ToString(dr["Id"]),
                firstName = Convert.ToString(dr["FirstName"]),
                lastName = Convert.ToString(dr["LastName"]),
                adminEmail= Convert.ToString(dr["AdminEmail"]),
                users = GetServiceBusPortalUsers(Convert.ToString(dr["Id"])),
                sites = GetServiceBusPortalSites(Convert.ToString(dr["Id"]))
            }));

            return partners;
        }

        /// <summary>
        /// Builds a single partner the same way the list version does. Returns null when the id is
        /// unknown and throws when it matches several rows.
        /// </summary>
        internal static ServiceBusPortalPartner GetServiceBusPortalPartner(string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[FirstName],[LastName],[AdminEmail] FROM {0} WHERE Id=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners));

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("More than 1 Portal Partner found with specified partner Id " + partnerId);
            }
            DataRow dr = dataTable.Rows[0];
            return new ServiceBusPortalPartner()
            {
                id = Convert.ToString(dr["Id"]),
                firstName = Convert.ToString(dr["FirstName"]),
                lastName = Convert.ToString(dr["LastName"]),
                adminEmail = Convert.ToString(dr["AdminEmail"]),
                users = GetServiceBusPortalUsers(Convert.ToString(dr["Id"])),
                sites= GetServiceBusPortalSites(Convert.ToString(dr["Id"]))
            };

        }


        /// <summary>
        /// Resolves the user's partner id with a scalar query first, then loads that partner
        /// exactly as GetServiceBusPortalPartner does, including its users and sites.
        /// </summary>
        internal static ServiceBusPortalPartner GetServiceBusPortalPartnerForUser(string userId)
        {
            // GetPartnerIdForUser throws when the scalar comes back as DBNull, so a user whose
            // PartnerId column is NULL fails here before the partner query.
            string partnerId = GetPartnerIdForUser(userId);
            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[FirstName],[LastName],[AdminEmail] FROM {0} WHERE Id=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners));

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("More than 1 Portal Partner found with specified partner Id " + partnerId);
            }
            DataRow dr = dataTable.Rows[0];
            return new ServiceBusPortalPartner()
            {
                id = Convert.ToString(dr["Id"]),
                firstName = Convert.ToString(dr["FirstName"]),
                lastName = Convert.ToString(dr["LastName"]),
                adminEmail = Convert.ToString(dr["AdminEmail"]),
                users = GetServiceBusPortalUsers(Convert.ToString(dr["Id"])),
                sites = GetServiceBusPortalSites(Convert.ToString(dr["Id"]))
            };

        }


        /// <summary>
        /// Add creates the partner and its admin user. Update rewrites the partner row and, when
        /// the admin email is not already this partner's admin, moves the admin flag. Delete issues
        /// one statement against the partners table and returns the partner as loaded beforehand,
        /// with its users and sites.
        /// </summary>
        internal static ServiceBusPortalPartner ManageServiceBusPortalPartner(ServiceBusPortalOperation operation, string partnerId, string firstName, string lastName, string adminUserName, string adminEmail)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            if (operation == ServiceBusPortalOperation.Add)
            {
                // The new GUID replaces the incoming partnerId and is used for the partner row,
                // the admin user's PartnerId and the final lookup.
                partnerId = Guid.NewGuid().ToString();
                string sqlCmd = string.Format("INSERT INTO {0} ([Id],[FirstName],[LastName],[AdminEmail]) VALUES (@partnerId,@firstName,@lastName,@adminEmail)", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners);
                // Check if firstname, last name supplied
                if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(adminEmail))
                {
                    throw new Exception("Partner name and admin email address are mandatory for update");
                }
                // Check if the partner is already present
                if (IsServiceBusPortalPartnerPresent(firstName, lastName))
                {
                    // Partners are unique by the exact first-and-last-name pair; the admin email
                    // gets its own check just below.
                    throw new Exception(string.Format("Partner with the same name ({0} {1}) already exists", firstName, lastName));
                }

                // Check is the email address is already an admin for some other partner
                if(IsServiceBusPortalUserAdmin(adminEmail))
                {
                    // Only an email already stored as some partner's AdminEmail is refused here.
                    throw new Exception("Supplied email address is already admin for someother partner");
                }


                // The partner insert and the admin-user Add run in one scope. The nested Add
                // checks the names and email again and refuses an email already present for this
                // partner, which cannot happen since the id was just generated. The admin user
                // takes the partner's first and last name, and a null site list means no mappings
                // are written.
                using (var transScope = DatabaseManager.CreateTransactionScope())
                {
                    SqlCommand sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
                    sqlCommand.Parameters.Add("@firstName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@firstName"].Value = firstName;
                    sqlCommand.Parameters.Add("@lastName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@lastName"].Value = lastName;
                    sqlCommand.Parameters.Add("@adminEmail", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@adminEmail"].Value = adminEmail;
                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);
                    //Add the admin user as well
                    ManageServiceBusPortalUser(ServiceBusPortalOperation.Add, partnerId, string.Empty, firstName, lastName, adminEmail, true, null);
                    transScope.Complete();
                }
                // Read back so the returned partner lists the new admin under users; its sites is
                // null, since a freshly generated partner id has no site rows.
                return GetServiceBusPortalPartner(partnerId);
            }
            else if (operation == ServiceBusPortalOperation.Update)
            {
                // Loading the partner first confirms it exists and supplies partner.id, the stored
                // id used for the user lookups and writes below.
                var partner = GetServiceBusPortalPartner(partnerId);

                if(partner== null)
                {
                    throw new Exception(string.Format("Unable to find the partner with the id ({0}). Cannot update anything", partnerId));
                }


                string sqlCmd = string.Format("UPDATE {0} SET  AdminEmail=@adminEmail, [FirstName]=@firstName, [LastName] = @lastName WHERE [Id]=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners);
                // Check if firstname, last name supplied
                if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(adminEmail))
                {
                    throw new Exception("Partner name and admin email address are mandatory for update");
                }
                
                // Inside the scope the steps run in order: partner row update, admin check, then
                // admin hand-over. Example: the current admin is a@x and the update brings
                // adminEmail b@x, which is no user of this partner. a@x is set to non-admin, and
                // b@x is added as admin with the partner's names. If b@x is an existing non-admin
                // user, that user is promoted instead and keeps their own names.
                using (var transScope = DatabaseManager.CreateTransactionScope())
                {
                    var sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
                    sqlCommand.Parameters.Add("@firstName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@firstName"].Value = firstName;
                    sqlCommand.Parameters.Add("@adminEmail", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@adminEmail"].Value = adminEmail;
                    sqlCommand.Parameters.Add("@lastName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@lastName"].Value = lastName;

                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                    //Check if the admin email supplied is the already existing one, so no need to do user management

                    var existingUser = GetServiceBusPortalUserByEmail(adminEmail, partner.id);
                    // The hand-over is skipped when the email already belongs to this partner's
                    // admin, so resubmitting the same admin email changes only the partner row.
                    // When it runs, the current admin is fetched before any user write. That fetch
                    // throws on zero or several admins, so a partner without an admin row fails
                    // here without reaching Complete.
                    if (existingUser == null || !existingUser.isAdmin)
                    {
                        // New admin user
                        var currentAdminUser = GetServiceBusPortalCurrentAdminUser(partnerId);

                        //First update the current admin user to non Admin
                        ManageServiceBusPortalUser(ServiceBusPortalOperation.Update, partner.id, currentAdminUser.id, currentAdminUser.firstName, currentAdminUser.lastName, currentAdminUser.email, false, null);

                        //Second add the new admin user, or promote the existing user
                        if (existingUser == null)
                        {
                            // The new admin is created from the partner's names. existingUser is
                            // null on this path, so the nested duplicate-email check passes.
                            ManageServiceBusPortalUser(ServiceBusPortalOperation.Add, partner.id, string.Empty, firstName, lastName, adminEmail, true, null);
                        }
                        else
                        {
                            // Promotion passes the user's stored names and email back unchanged,
                            // and a null site list keeps their mappings. As an admin, their sites
                            // are now read from the partner rather than from the mapping table.
                            ManageServiceBusPortalUser(ServiceBusPortalOperation.Update, partner.id, existingUser.id, existingUser.firstName, existingUser.lastName, existingUser.email, true, null);
                        }
                    }

                    transScope.Complete();

                }

                // Read after the scope block ends, so users shows the demoted admin alongside the
                // new or promoted one.
                return GetServiceBusPortalPartner(partnerId);
                
            }
            else if (operation == ServiceBusPortalOperation.Delete)
            {
                string sqlCmd = string.Format("DELETE FROM {0} WHERE [Id] = @partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners);

                // Loaded before the delete so it can be returned. This branch runs one statement
                // without a scope and does not issue statements against the users, sites or
                // mapping tables.
                ServiceBusPortalPartner partner = GetServiceBusPortalPartner(partnerId);
                if (partner == null)
                {
                    throw new Exception(string.Format("Unable to find the partner with the id ({0}). Cannot delete anything", partnerId));
                }

                var sqlCommand = new SqlCommand(sqlCmd);
                sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

                databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                return partner;
            }


            return null;

        }


        /// <summary>
        /// Returns the sites of all partners, with the SbIssuer column exposed as sbOwner on the
        /// entity. Returns null when the table is empty.
        /// </summary>
        internal static ServiceBusPortalSites GetServiceBusPortalSites()
        {

            var sqlCmd = string.Format("SELECT [Id],[PartnerId],[SiteName],[SbNamespace],[SbIssuer],[SbSecretKey],[SbEncryptedKey] FROM {0}", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var sites = new ServiceBusPortalSites();

            sites.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => new ServiceBusPortalSite()
            {
                id = Convert.ToString(dr["Id"]),
                partnerId = Convert.ToString(dr["PartnerId"]),
                siteName = Convert.ToString(dr["SiteName"]),
                sbNamespace = Convert.ToString(dr["SbNamespace"]),
                sbOwner = Convert.ToString(dr["SbIssuer"]),
                sbEncryptedKey = Convert.ToString(dr["SbEncryptedKey"]),
                sbSecretKey = Convert.ToString(dr["SbSecretKey"])
            }));

            return sites;
        }

        /// <summary>
        /// Looks up one site by id and serves as the existence check for site writes and mapping
        /// validation. siteId must be a GUID string or SqlGuid throws before the query.
        /// </summary>
        internal static ServiceBusPortalSite GetServiceBusPortalSite(string siteId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[SiteName],[SbNamespace],[SbIssuer],[SbSecretKey],[SbEncryptedKey] FROM {0} WHERE Id=@siteId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites));

            sqlCmd.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(siteId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }
            if (dataTable.Rows.Count > 1)
            {
                throw new Exception("More than 1 Portal Site found with specified site Id " + siteId);
            }
            DataRow dr = dataTable.Rows[0];
            return new ServiceBusPortalSite()
            {
                id = Convert.ToString(dr["Id"]),
                partnerId = Convert.ToString(dr["PartnerId"]),
                siteName = Convert.ToString(dr["SiteName"]),
                sbNamespace = Convert.ToString(dr["SbNamespace"]),
                sbOwner = Convert.ToString(dr["SbIssuer"]),
                sbEncryptedKey = Convert.ToString(dr["SbEncryptedKey"]),
                sbSecretKey = Convert.ToString(dr["SbSecretKey"])
            };
        }



        /// <summary>
        /// Returns the sites of one partner, built the same way as the unfiltered list; null when
        /// the partner has none.
        /// </summary>
        internal static ServiceBusPortalSites GetServiceBusPortalSites(string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT [Id],[PartnerId],[SiteName],[SbNamespace],[SbIssuer],[SbSecretKey],[SbEncryptedKey] FROM {0} WHERE PartnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites));

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var sites = new ServiceBusPortalSites();

            sites.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => new ServiceBusPortalSite()
            {
                id = Convert.ToString(dr["Id"]),
                partnerId = Convert.ToString(dr["PartnerId"]),
                siteName = Convert.ToString(dr["SiteName"]),
                sbNamespace = Convert.ToString(dr["SbNamespace"]),
                sbOwner = Convert.ToString(dr["SbIssuer"]),
                sbEncryptedKey = Convert.ToString(dr["SbEncryptedKey"]),
                sbSecretKey = Convert.ToString(dr["SbSecretKey"])
            }));

            return sites;
        }


        /// <summary>
        /// Add and Update require all five text values to be non-empty and write with one statement
        /// outside any scope. Delete removes the site and its user mappings together inside one
        /// scope. Each branch returns the site as read from the database.
        /// </summary>
        internal static ServiceBusPortalSite ManageServiceBusPortalSite(ServiceBusPortalOperation operation,string partnerId, string siteId, string name , string sbNamespace, string sbIssuer, string sbSecretKey, string sbEncryptedKey)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            if (operation == ServiceBusPortalOperation.Add)
            {
                // The generated GUID replaces the incoming siteId.
                siteId = Guid.NewGuid().ToString();
                string sqlCmd = string.Format("INSERT INTO {0} ([Id],[PartnerId],[SiteName],[SbNamespace],[SbIssuer],[SbSecretKey],[SbEncryptedKey]) VALUES (@siteId,@partnerId,@name,@sbNamespace,@sbIssuer,@sbSecretKey,@sbEncryptedKey)", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites);
                // Check if site name, ns, issuer etc are supplied
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(sbNamespace) || string.IsNullOrEmpty(sbIssuer) || string.IsNullOrEmpty(sbSecretKey) || string.IsNullOrEmpty(sbEncryptedKey))
                {
                    throw new Exception("Sitename, Service Bus - Namespace, Issuer, Secret key and Encrypted key are mandatory");
                }
                // Check if the site is already present
                if (IsServiceBusPortalSitePresent(name))
                {
                    // The name check counts matches across all partners, so a site name already
                    // used by another partner is refused as well.
                    throw new Exception(string.Format("Site with the same name ({0}) already exists for the partner.", name));
                }

                SqlCommand sqlCommand = new SqlCommand(sqlCmd);
                sqlCommand.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(siteId);
                sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                // Add only parses partnerId as a GUID and does not look the partner up.
                sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
                sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar);
                sqlCommand.Parameters["@name"].Value = name;
                sqlCommand.Parameters.Add("@sbNamespace", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbNamespace"].Value = sbNamespace;
                sqlCommand.Parameters.Add("@sbIssuer", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbIssuer"].Value = sbIssuer;
                sqlCommand.Parameters.Add("@sbSecretKey", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbSecretKey"].Value = sbSecretKey;
                sqlCommand.Parameters.Add("@sbEncryptedKey", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbEncryptedKey"].Value = sbEncryptedKey;
                databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);


                return GetServiceBusPortalSite(siteId);
            }
            else if (operation == ServiceBusPortalOperation.Update)
            {


                // Update checks that the site and the partner exist, then validates the fields,
                // before it builds the command.
                if (GetServiceBusPortalSite(siteId) == null)
                {
                    throw new Exception(string.Format("Unable to find the site with the id ({0}). Cannot update anything", siteId));
                }
                if (GetServiceBusPortalPartner(partnerId) == null)
                {
                    throw new Exception(string.Format("Unable to find the partner with the id ({0}). Cannot update anything", partnerId));
                }

                // Check if site name, ns, issuer etc are supplied
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(sbNamespace) || string.IsNullOrEmpty(sbIssuer) || string.IsNullOrEmpty(sbSecretKey) || string.IsNullOrEmpty(sbEncryptedKey))
                {
                    throw new Exception("Sitename, Service Bus - Namespace, Issuer, Secret key and Encrypted key are mandatory for update");
                }

                // Both the site id and the partner id must match. If the site belongs to another
                // partner, no row changes and the unchanged site is returned below.
                var sqlCommand = new SqlCommand(string.Format("UPDATE {0} SET  [SiteName]=@name,[SbNamespace]=@sbNamespace,[SbIssuer]=@sbIssuer,[SbSecretKey]=@sbSecretKey,[SbEncryptedKey] = @sbEncryptedKey WHERE Id=@siteId and partnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites));
                sqlCommand.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(siteId);
                sqlCommand.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
                sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar);
                sqlCommand.Parameters["@name"].Value = name;
                sqlCommand.Parameters.Add("@sbNamespace", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbNamespace"].Value = sbNamespace;
                sqlCommand.Parameters.Add("@sbIssuer", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbIssuer"].Value = sbIssuer;
                sqlCommand.Parameters.Add("@sbSecretKey", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbSecretKey"].Value = sbSecretKey;
                sqlCommand.Parameters.Add("@sbEncryptedKey", SqlDbType.NVarChar);
                sqlCommand.Parameters["@sbEncryptedKey"].Value = sbEncryptedKey;


                databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                return GetServiceBusPortalSite(siteId);

            }
            else if (operation == ServiceBusPortalOperation.Delete)
            {
                // Loaded first so the deleted site can be returned, and so its stored id drives
                // the mapping delete.
                ServiceBusPortalSite serviceBusPortalSite = GetServiceBusPortalSite(siteId);
                if (serviceBusPortalSite == null)
                {
                    throw new Exception(string.Format("Unable to find the site with the id ({0}). Cannot delete anything", siteId));
                }
                string sqlCmd = string.Format("DELETE FROM {0} WHERE [Id] = @siteId",SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites);


                // The site row and then its user mappings are deleted in this scope, and Complete
                // is only reached after both deletes have run.
                using (var transScope = DatabaseManager.CreateTransactionScope())
                {

                    var sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(siteId);

                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

                    // Delete the site from the mapping table with user

                    sqlCmd = string.Format("DELETE FROM {0} WHERE [SiteId] = @siteId", SqlTableNames.selvetro_admin_ServiceBus_Portal__UserSites);

                    sqlCommand = new SqlCommand(sqlCmd);
                    sqlCommand.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(serviceBusPortalSite.id);

                    databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);
                    transScope.Complete();
                }

                return serviceBusPortalSite;
            }


            return null;

        }

        /// <summary>
        /// For an admin, returns every site whose PartnerId matches, without consulting the mapping
        /// table. For anyone else, joins sites to the user-site table and filters by UserId, so
        /// only mapped sites come back. Example: with partner sites A, B and C and a non-admin
        /// mapped to B, the result is [B], while the admin gets [A, B, C]. Returns null when
        /// nothing matches, and ConvertToServiceBusPortalUser turns that into an empty collection.
        /// </summary>
        private static ServiceBusPortalSites GetServiceBusPortalSitesForUser(string userId,string partnerId, bool isAdmin)
        {
            SqlCommand sqlCmd;
            if (isAdmin)
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append("SELECT s.Id,s.PartnerId,s.SiteName,s.SbNamespace,s.SbIssuer,s.SbSecretKey,s.SbEncryptedKey from ");
                // The placeholder takes the table name through string.Format; the partner and user
                // values go in as parameters.
                sqlCommand.Append("{0} s ");
                sqlCommand.Append("where PartnerId= @partnerId");

                sqlCmd = new SqlCommand(string.Format(sqlCommand.ToString(), SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites));

                sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

                sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);
            }
            else
            {
                StringBuilder sqlCommand = new StringBuilder();
                sqlCommand.Append("SELECT s.Id,s.PartnerId,s.SiteName,s.SbNamespace,s.SbIssuer,s.SbSecretKey,s.SbEncryptedKey from ");
                sqlCommand.Append("{0} s, ");
                sqlCommand.Append("{1} u ");
                // On this branch only the userId parameter selects rows, and partnerId plays no
                // part.
                sqlCommand.Append("where s.Id = u.siteid and u.userid= @userId");

                sqlCmd = new SqlCommand(string.Format(sqlCommand.ToString(), SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites, SqlTableNames.selvetro_admin_ServiceBus_Portal__UserSites));

                sqlCmd.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);

                sqlCmd.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);
            }
            

            DatabaseManager databaseManager = new DatabaseManager();

            var dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            if (dataTable.Rows == null || dataTable.Rows.Count == 0)
            {
                return null;
            }

            var sites = new ServiceBusPortalSites();

            sites.AddRange(dataTable.Rows.Cast<DataRow>().Select(dr => new ServiceBusPortalSite()
            {
                id = Convert.ToString(dr["Id"]),
                partnerId = Convert.ToString(dr["PartnerId"]),
                siteName = Convert.ToString(dr["SiteName"]),
                sbNamespace = Convert.ToString(dr["SbNamespace"]),
                sbOwner = Convert.ToString(dr["SbIssuer"]),
                sbSecretKey = Convert.ToString(dr["SbSecretKey"]),
                sbEncryptedKey = Convert.ToString(dr["SbEncryptedKey"])
            }));
            return sites;
        }

        /// <summary>
        /// Replaces a user's site mappings: it validates every id, deletes all of the user's
        /// existing mappings, then inserts one row per id. Validation runs before the delete, so an
        /// unknown id throws with the old mappings still in place. siteIds is enumerated twice and
        /// must yield the same ids both times, and a repeated id produces a repeated insert. Both
        /// callers run it inside their transaction scope.
        /// </summary>
        private static void ManageServiceBusPortalUserSites(string userId, IEnumerable<string> siteIds)
        {
            DatabaseManager databaseManager = new DatabaseManager();
            // Check if sites are valid first
            foreach (string siteId in siteIds)
            {
                if (GetServiceBusPortalSite(siteId) == null)
                {
                    throw new Exception("The supplied site id i not valid " + siteId);
                }
            }
            var sqlCmd = string.Format("DELETE FROM {0} WHERE [UserId] = @userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__UserSites);

            var sqlCommand = new SqlCommand(sqlCmd);
            sqlCommand.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);

            databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand);

            foreach (string siteId in siteIds)
            {
                // The insert text is the same on every pass; only the parameter values change
                // between iterations.
                var sqlCmdInsert = string.Format("INSERT INTO {0} ([UserId],[SiteId]) VALUES (@userId, @siteId)", SqlTableNames.selvetro_admin_ServiceBus_Portal__UserSites);

                var sqlCommand1 = new SqlCommand(sqlCmdInsert);
                sqlCommand1.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);
                sqlCommand1.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);
                sqlCommand1.Parameters.Add("@siteId", SqlDbType.UniqueIdentifier);
                sqlCommand1.Parameters["@siteId"].Value = new System.Data.SqlTypes.SqlGuid(siteId);

                databaseManager.ExecuteNonQuery(ServiceBusPortalDb.RenreTroConnectionString, sqlCommand1);
            }

        }

        /// <summary>
        /// Counts sites with this exact name in the whole sites table, and any non-zero count means
        /// the name is present.
        /// </summary>
        private static bool IsServiceBusPortalSitePresent(string siteName)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT COUNT(*) FROM {0} WHERE [SiteName]=@siteName", SqlTableNames.selvetro_admin_ServiceBus_Portal__Sites));

            sqlCmd.Parameters.Add("@siteName", SqlDbType.NVarChar);

            sqlCmd.Parameters["@siteName"].Value = siteName;

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                return false;
            }
            else
            {
                return (int)result != 0 ? true : false;
            }
        }


        /// <summary>
        /// Partners match only on the exact first-and-last-name pair; the same first name with a
        /// different last name is not a match.
        /// </summary>
        private static bool IsServiceBusPortalPartnerPresent(string firstName, string lastName)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT COUNT(*) FROM {0} WHERE [FirstName]=@firstName and [LastName] = @lastName", SqlTableNames.selvetro_admin_ServiceBus_Portal__Partners));

            sqlCmd.Parameters.Add("@firstName", SqlDbType.NVarChar);

            sqlCmd.Parameters["@firstName"].Value = firstName;

            sqlCmd.Parameters.Add("@lastName", SqlDbType.NVarChar);

            sqlCmd.Parameters["@lastName"].Value = lastName;

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                return false;
            }
            else
            {
                return (int)result != 0 ? true : false;
            }
        }

        /// <summary>
        /// Scoped to one partner, so the same email under another partner counts as absent.
        /// </summary>
        private static bool IsServiceBusPortalUserPresent(string email, string partnerId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT COUNT(*) FROM {0} WHERE [Email]=@email and PartnerId=@partnerId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@email", SqlDbType.NVarChar);

            sqlCmd.Parameters["@email"].Value = email;

            sqlCmd.Parameters.Add("@partnerId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@partnerId"].Value = new System.Data.SqlTypes.SqlGuid(partnerId);

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                return false;
            }
            else
            {
                return (int)result != 0 ? true : false;
            }
        }

        /// <summary>
        /// Returns the user's PartnerId as a string from a scalar query, and a DBNull result
        /// throws.
        /// </summary>
        private static string GetPartnerIdForUser(string userId)
        {

            var sqlCmd = new SqlCommand(string.Format("SELECT PartnerId FROM {0} WHERE [Id]=@userId", SqlTableNames.selvetro_admin_ServiceBus_Portal__Users));

            sqlCmd.Parameters.Add("@userId", SqlDbType.UniqueIdentifier);

            sqlCmd.Parameters["@userId"].Value = new System.Data.SqlTypes.SqlGuid(userId);

            DatabaseManager databaseManager = new DatabaseManager();

            object result = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCmd);
            if (result is DBNull)
            {
                throw new Exception("User record cannot be retrieved with id " + userId);
            }
            else
            {
                return Convert.ToString(result);
            }
        }
    }
}
