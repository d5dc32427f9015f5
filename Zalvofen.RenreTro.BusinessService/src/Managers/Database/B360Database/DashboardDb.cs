/*
 * Reads and writes dashboard rows in the user-profile dashboards table, keyed by environment, type
 * and name. A personal row is tied to a user-profile id looked up from domain name plus
 * user-or-role name; a global row is stored with Guid.Empty's string form as its user id. Every
 * method builds a parameterised SqlCommand and hands it to a new DatabaseManager with the shared
 * connection string. CreateUserDashboard checks IsDuplicateDashboard before inserting, and
 * SetUserDefaultDashboard chains GetDashboardInstance with CreateUserDashboard or
 * DeleteUserDashboard to fit each environment to the caller's access.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Stateless static data-access class; the only shared state is the connection string, and each
    /// call opens its own DatabaseManager.
    /// </summary>
    public class DashboardDb
    {
        /// <summary>
        /// Read once when the type is first used; a missing "RenreTroConnectionString" entry makes
        /// the indexer yield null, so the type initializer throws before any method runs.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Returns the listing fields (no widgets) of dashboards visible to one user in one
        /// environment, or null when no row matches rather than an empty collection.
        /// </summary>
        public static Dashboards GetUserDashboards(string type, string domainName, string userOrRoleName, string environmentId)
        {
			// The type filter is dropped for "all" in any letter case; type must not be null
			// because ToLower is called on it.
			string additionalQuery = " AND [Type] = @type";
			if(type.ToLower() == "all")
			{
				additionalQuery = string.Empty;
			}
            // Matches rows owned by the user's profile id or with a NULL user id, plus any global
            // row in the environment; the type clause goes into both branches, and the trailing
            // clause is added as well unless type is "all".
            SqlCommand command = new SqlCommand(string.Format(@"SELECT [EnvironmentId]
                                      ,[DashboardName]
                                      ,[Type]
                                      ,[IsGlobalDashboard]
                                      ,[IsBasicWidgetEnabled]
                                          FROM [dbo].[selvetro_admin_UserProfile_Dashboards]
                                          WHERE (([UserId] = (SELECT [Id] FROM {0} 
	                                      WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)
                                          OR [UserId] IS NULL)
                                          AND [EnvironmentId] = @environmentId {1}) OR ([IsGlobalDashboard] = 1 AND [EnvironmentId] = @environmentId {2})", SqlTableNames.selvetro_admin_UserProfile, additionalQuery, additionalQuery) + (string.Compare("all", type, true) == 0 ? string.Empty : " AND [Type] = @type"));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = environmentId;

            // Added even when type is "all"; the command text then has no @type reference and the
            // value is simply not used.
            command.Parameters.Add("@type", SqlDbType.VarChar);
            command.Parameters["@type"].Value = type;

            Dashboards userDashboards = new Dashboards();

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            // Any row makes a collection; zero rows fall through to null, so callers must test for
            // null before iterating.
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    // Convert.ToBoolean would throw on a DBNull flag, so both bit columns are
                    // expected to be non-null.
                    userDashboards.Add(new Dashboard() { name = Convert.ToString(dr["DashboardName"]), type = Convert.ToString(dr["Type"]), isBasicWidgetEnabled = Convert.ToBoolean(dr["IsBasicWidgetEnabled"]), isGlobalDashboard = Convert.ToBoolean(dr["IsGlobalDashboard"]) });
                }
                return userDashboards;
            }

            return null;
        }

        /// <summary>
        /// Fetches one dashboard, including its widget configuration, by name among the user's own
        /// rows or the global rows of the environment.
        /// </summary>
        public static Dashboard GetUserDashboard(string type, string domainName, string userOrRoleName, string environmentId, string dashboardName)
        {
            string additionalQuery = " AND [Type] = @type";
            if (type.ToLower() == "all")
            {
                additionalQuery = string.Empty;
            }
            // Unlike GetUserDashboards, rows with a NULL user id are not matched here; only the
            // user's profile id or IsGlobalDashboard = 1 qualifies.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT [EnvironmentId]
                                      ,[DashboardName]
                                      ,[Widgets]
                                      ,[Type]
                                      ,[IsGlobalDashboard]
                                      ,[IsBasicWidgetEnabled]
                                          FROM [dbo].[selvetro_admin_UserProfile_Dashboards]
                                          WHERE ([UserId] = (SELECT [Id] FROM {0} 
	                                      WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)
                                          AND [EnvironmentId] = @environmentId
                                          AND [DashboardName] = @dashboardName {1})
                                          OR ([EnvironmentId] = @environmentId
                                          AND [DashboardName] = @dashboardName
                                          AND [IsGlobalDashboard] = 1 {2})", SqlTableNames.selvetro_admin_UserProfile, additionalQuery, additionalQuery) + (string.Compare("all", type, true) == 0 ? string.Empty : " AND [Type] = @type"));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = environmentId;

            command.Parameters.Add("@type", SqlDbType.VarChar);
            command.Parameters["@type"].Value = type;

            // NVarChar, matching the other dashboard-name parameters, so names are not narrowed to
            // the VarChar code page as the other string parameters are.
            command.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
            command.Parameters["@dashboardName"].Value = dashboardName;

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                // Only the first row is used when a personal and a global dashboard share the
                // name; environmentId and name come from the arguments, the rest from that row.
                return new Dashboard() { environmentId = environmentId, type = Convert.ToString(dt.Rows[0]["Type"]), name = dashboardName, widgetConfigs = Convert.ToString(dt.Rows[0]["Widgets"]), isBasicWidgetEnabled = Convert.ToBoolean(dt.Rows[0]["IsBasicWidgetEnabled"]), isGlobalDashboard = Convert.ToBoolean(dt.Rows[0]["IsGlobalDashboard"]) };
            }

            return null;
        }

        /// <summary>
        /// Lists every dashboard of one type in an environment for all users, used where
        /// configurations are gathered across profiles; rows with NULL or empty Widgets are left
        /// out.
        /// </summary>
        public static UserDashboardConfigurationList GetUserProfileDashboards(string type,string environmentId)
        {
            UserDashboardConfigurationList userDashboardConfigurationList = new UserDashboardConfigurationList();


            // The first half takes personal rows and left-joins the profile for user and domain
            // names, so a personal row with no matching profile still appears with NULL names; the
            // second half adds global rows with empty names, and UNION ALL keeps both without
            // de-duplication.
            SqlCommand command = new SqlCommand(string.Format(@"SELECT UPD. [EnvironmentId]
                                        ,UPD.[DashboardName]
                                        ,UPD.[Type]
                                        ,UPD.[IsGlobalDashboard]
                                        ,UPD.[IsBasicWidgetEnabled]
                                        ,UPD.[Widgets]
	                                    ,UP.[UserOrRoleName]
	                                    ,UP.[DomainName]
                                         FROM {0} UPD
								         LEFT OUTER JOIN {1} UP 
										 ON UPD.UserId = UP.Id 
                                         WHERE  [EnvironmentId] = @environmentId AND IsGlobalDashboard = 0
										 AND UPD.Type = @type AND( ISNULL(Widgets ,'' ) <> '') 
										 UNION ALL
                                         SELECT [EnvironmentId]
                                        ,[DashboardName]
                                        ,[Type]
                                        ,[IsGlobalDashboard]
                                        ,[IsBasicWidgetEnabled]
                                        ,[Widgets]
	                                    ,'' as UserOrRoleName
	                                    ,'' as [DomainName]
                                        FROM {0} 
									    WHERE  [EnvironmentId] = @environmentId AND IsGlobalDashboard = 1 
										AND Type = @type AND( ISNULL(Widgets ,'' ) <> '')", SqlTableNames.selvetro_admin_UserProfile_Dashboards, SqlTableNames.selvetro_admin_UserProfile));



            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = environmentId;

            command.Parameters.Add("@type", SqlDbType.NVarChar);
            command.Parameters["@type"].Value = type;



            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, command);
            // No rows leaves the list empty, so unlike the two getters above this method never
            // returns null.
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.AsEnumerable())
                {
                    userDashboardConfigurationList.Add(new UserDashboardConfiguration() { userName = Convert.ToString(dr["UserOrRoleName"]), domainName = Convert.ToString(dr["DomainName"]), userDashboard = new Dashboard() { type = Convert.ToString(dr["Type"]), name = Convert.ToString(dr["DashboardName"]), widgetConfigs = Convert.ToString(dr["Widgets"]), isBasicWidgetEnabled = Convert.ToBoolean(dr["IsBasicWidgetEnabled"]), isGlobalDashboard = Convert.ToBoolean(dr["IsGlobalDashboard"]) } });
                }
            }

            // NULL user or domain names from the outer join become empty strings through
            // Convert.ToString.
            return userDashboardConfigurationList;
        }

		/// <summary>
		/// Inserts the dashboard if its name is free for this user or globally; otherwise returns
		/// the stored copy, so calling it twice with the same default dashboard inserts only once.
		/// </summary>
		public static Dashboard CreateUserDashboard(string domainName, string userOrRoleName, Dashboard dashboard)
		{
            //CheckDuplicate Dashboard name
            if (!IsDuplicateDashboard(domainName,userOrRoleName,dashboard))
            {
                // Global rows take Guid.Empty's string as user id through @userId; personal rows
                // take the profile id by subquery, and if no profile matches the subquery yields
                // NULL for UserId.
                string query = dashboard.isGlobalDashboard ? "@userId" : string.Format("(SELECT DISTINCT [Id] FROM {0} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)", SqlTableNames.selvetro_admin_UserProfile);

                SqlCommand command = new SqlCommand(string.Format(@"INSERT INTO {0}
           ([UserId]
           ,[EnvironmentId]
           ,[DashboardName]
           ,[Type]
           ,[IsGlobalDashboard]
           ,[Widgets]
           ,[IsBasicWidgetEnabled])
            VALUES
           ({1}
           ,@environmentId
           ,@dashboardName
           ,@type           
           ,@isGlobalDashboard
           ,@widgets
           ,@isBasicWidgetEnabled)", SqlTableNames.selvetro_admin_UserProfile_Dashboards, query));

                command.Parameters.Add("@domainName", SqlDbType.VarChar);
                command.Parameters["@domainName"].Value = domainName;

                command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
                command.Parameters["@userOrRoleName"].Value = userOrRoleName;

                command.Parameters.Add("@environmentId", SqlDbType.VarChar);
                command.Parameters["@environmentId"].Value = dashboard.environmentId;

                command.Parameters.Add("@type", SqlDbType.VarChar);
                command.Parameters["@type"].Value = dashboard.type;


                command.Parameters.Add("@widgets", SqlDbType.VarChar);
                // A null or empty widget configuration is written as an empty string, which
                // GetUserProfileDashboards then filters out.
                command.Parameters["@widgets"].Value = !string.IsNullOrEmpty(dashboard.widgetConfigs) ? dashboard.widgetConfigs : string.Empty; ;

                command.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
                command.Parameters["@dashboardName"].Value = dashboard.name;

                command.Parameters.Add("@isGlobalDashboard", SqlDbType.Bit);
                command.Parameters["@isGlobalDashboard"].Value = dashboard.isGlobalDashboard;


                command.Parameters.Add("@isBasicWidgetEnabled", SqlDbType.Bit);
                command.Parameters["@isBasicWidgetEnabled"].Value = dashboard.isBasicWidgetEnabled;

                // @userId is only referenced by the global form of the insert, so it is added only
                // then.
                if (dashboard.isGlobalDashboard)
                {
                    command.Parameters.Add("@userId", SqlDbType.VarChar);
                    command.Parameters["@userId"].Value = Guid.Empty.ToString();
                }
                DatabaseManager databaseManager = new DatabaseManager();
                // On success the caller's own object is returned unchanged; zero rows affected
                // gives null.
                if (databaseManager.ExecuteNonQuery(RenreTroConnectionString, command) > 0)
                {
                    return dashboard;
                }
                return null;
            }
            else
            {
                // For a clash, GetUserDashboard may return the user's row or a global row of the
                // same name, or null if neither is visible, for instance when only another user's
                // global row of the same type exists.
                return GetUserDashboard(dashboard.type, domainName, userOrRoleName, dashboard.environmentId, dashboard.name);
            }
		}

        /// <summary>
        /// Counts rows that would clash with the dashboard's name; the optional dashboardName, when
        /// given, is checked instead of dashboard.name so a proposed new name can be tested before
        /// renaming.
        /// </summary>
        public static bool IsDuplicateDashboard(string domainName, string userOrRoleName, Dashboard dashboard, [System.Runtime.InteropServices.Optional]string dashboardName)
        {
            //CheckDuplicate Dashboard name
            string checkDashboardExistsQuery = string.Empty;

            if (dashboard.isGlobalDashboard)
            {
                // A global name clashes only with other global rows of the same environment and
                // type, whoever created them.
                checkDashboardExistsQuery = string.Format(@"SELECT COUNT(DashboardName) FROM {0}
                                          WHERE [EnvironmentId] = @environmentId
												      AND [DashboardName] = @dashboardName
                                          AND [IsGlobalDashboard]=@isGlobalDashboard
                                          AND [Type] = @type", SqlTableNames.selvetro_admin_UserProfile_Dashboards);
            }
            else
            {
                // A personal name clashes with the user's own dashboards and with the global ones,
                // stored under the all-zero GUID user id.
                checkDashboardExistsQuery = string.Format(@"SELECT COUNT(DashboardName) FROM {0}
                                          WHERE [EnvironmentId] = @environmentId
												      AND [DashboardName] = @dashboardName                                          
                                          AND ([UserId] = (SELECT [Id] FROM {1} 
	                                        WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)
                                          OR [UserId] = @globalDashboardName)
                                          AND [Type] = @type", SqlTableNames.selvetro_admin_UserProfile_Dashboards, SqlTableNames.selvetro_admin_UserProfile);
            }

            // The command is built after the text is chosen so the parameters below can be added
            // to either form.
            SqlCommand checkDashboardExistsCommand = new SqlCommand(checkDashboardExistsQuery);



            checkDashboardExistsCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
            checkDashboardExistsCommand.Parameters["@environmentId"].Value = dashboard.environmentId;

            checkDashboardExistsCommand.Parameters.Add("@type", SqlDbType.VarChar);
            checkDashboardExistsCommand.Parameters["@type"].Value = dashboard.type;

            checkDashboardExistsCommand.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
            // Example: dashboard.name "Ops" with dashboardName "Ops2" checks "Ops2"; with
            // dashboardName null it checks "Ops".
            if (dashboardName == null)
            {
                checkDashboardExistsCommand.Parameters["@dashboardName"].Value = dashboard.name;
            }
            else
            {
                checkDashboardExistsCommand.Parameters["@dashboardName"].Value = dashboardName;
            }

            // Always added, though only the global query reads it; the personal query ignores it.
            checkDashboardExistsCommand.Parameters.Add("@isGlobalDashboard", SqlDbType.Bit);
            checkDashboardExistsCommand.Parameters["@isGlobalDashboard"].Value = dashboard.isGlobalDashboard;

            //Need to add this condition only when it is a personal dashboard
            if (!dashboard.isGlobalDashboard)
            {
                // These three parameters appear only in the personal query text, so they are added
                // only for personal dashboards.
                checkDashboardExistsCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                checkDashboardExistsCommand.Parameters["@domainName"].Value = domainName;

                checkDashboardExistsCommand.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
                checkDashboardExistsCommand.Parameters["@userOrRoleName"].Value = userOrRoleName;

                checkDashboardExistsCommand.Parameters.Add("@globalDashboardName", SqlDbType.VarChar);
                checkDashboardExistsCommand.Parameters["@globalDashboardName"].Value = Convert.ToString(Guid.Empty); 
            }

            DatabaseManager databaseManager = new DatabaseManager();
            // ExecuteScalar returns the COUNT value; any count above zero is a clash, and
            // Convert.ToInt32 turns a null result into 0 meaning no clash.
            if (Convert.ToInt32(databaseManager.ExecuteScalar(RenreTroConnectionString, checkDashboardExistsCommand)) > 0)
            {
                return true;
            }            
            return false;
        }


		/// <summary>
		/// Removes one dashboard matched by user, environment, name and type and returns the
		/// affected row count, 0 when nothing matched.
		/// </summary>
		public static int DeleteUserDashboard(string domainName, string userOrRoleName, Dashboard dashboard)
		{
            // The same owner rule as CreateUserDashboard: Guid.Empty for global rows, the
            // profile-id subquery for personal ones, so a personal call cannot delete a global
            // row.
            string query = dashboard.isGlobalDashboard ? "@userId" : string.Format("(SELECT [Id] FROM {0} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)", SqlTableNames.selvetro_admin_UserProfile);
            
            SqlCommand command = new SqlCommand(string.Format(@"DELETE FROM {0}
                                          WHERE [UserId] = {1}
                                          AND [EnvironmentId] = @environmentId
												      AND [DashboardName] = @dashboardName
                                          AND [Type] = @type", SqlTableNames.selvetro_admin_UserProfile_Dashboards, query));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = dashboard.environmentId;

            command.Parameters.Add("@type", SqlDbType.VarChar);
            command.Parameters["@type"].Value = dashboard.type;

            command.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
            command.Parameters["@dashboardName"].Value = dashboard.name;

            if (dashboard.isGlobalDashboard)
            {
                command.Parameters.Add("@userId", SqlDbType.VarChar);
                command.Parameters["@userId"].Value = Guid.Empty.ToString();
            }

            DatabaseManager databaseManager = new DatabaseManager();
            // The count is passed back as is; SetUserDefaultDashboard ignores it, so deleting a
            // dashboard the user never had is harmless.
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, command);
		}

		/// <summary>
		/// Replaces the widget configuration of one owned dashboard and returns the passed object
		/// when a row changed, or null when none did.
		/// </summary>
		public static Dashboard UpdateUserDashboard(string domainName, string userOrRoleName, Dashboard dashboard)
		{
            string query = dashboard.isGlobalDashboard ? "@userId" : string.Format("(SELECT [Id] FROM {0} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)", SqlTableNames.selvetro_admin_UserProfile);

            // IsBasicWidgetEnabled is always reset to 0 here, whatever the passed dashboard holds,
            // so saving widgets turns off the basic widget set.
            SqlCommand command = new SqlCommand(string.Format(@"UPDATE {0}
                                            SET [Widgets] = @widgets, [IsBasicWidgetEnabled] = 0
                                          WHERE [UserId] = {1}
                                          AND [EnvironmentId] = @environmentId
												      AND [DashboardName] = @dashboardName
                                          AND [Type] = @type", SqlTableNames.selvetro_admin_UserProfile_Dashboards, query));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = dashboard.environmentId;

            command.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
            command.Parameters["@dashboardName"].Value = dashboard.name;

            command.Parameters.Add("@type", SqlDbType.VarChar);
            command.Parameters["@type"].Value = dashboard.type;

            command.Parameters.Add("@widgets", SqlDbType.VarChar);
            command.Parameters["@widgets"].Value = !string.IsNullOrEmpty(dashboard.widgetConfigs) ? dashboard.widgetConfigs : string.Empty; ;
            // Only the global form of the WHERE clause references @userId.
            if (dashboard.isGlobalDashboard)
            {
                command.Parameters.Add("@userId", SqlDbType.VarChar);
                command.Parameters["@userId"].Value = Guid.Empty.ToString();
            }


            DatabaseManager databaseManager = new DatabaseManager();
            if (databaseManager.ExecuteNonQuery(RenreTroConnectionString, command) > 0)
            {
                return dashboard;
            }
            return null;
		}

        /// <summary>
        /// Renames a dashboard from dashboard.name to dashboardName and also rewrites its global
        /// flag and owner from dashboard.isGlobalDashboard, so the same call can move a dashboard
        /// between personal and global.
        /// </summary>
        public static Dashboard UpdateUserDashboardSettings(string domainName, string userOrRoleName, string dashboardName, Dashboard dashboard)
        {
            // The new owner: Guid.Empty for global, otherwise the caller's profile id; for
            // example, renaming global "Ops" to "Ops2" with isGlobalDashboard false stores "Ops2"
            // under the caller's id with the flag cleared.
            string query = dashboard.isGlobalDashboard ? "@userId" : string.Format("(SELECT [Id] FROM {0} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)", SqlTableNames.selvetro_admin_UserProfile);

            // Only rows of that name, type and environment held by the caller or stored under the
            // all-zero GUID user id are renamed.
            SqlCommand command = new SqlCommand(string.Format(@"UPDATE {0} SET [DashboardName] = @dashboardName,[IsGlobalDashboard]=@isGlobalDashboard,[UserId] = {1}
                                          WHERE [EnvironmentId] = @environmentId
                                          AND [DashboardName] = @existingDashboardName
                                          AND ([UserId] = (SELECT [Id] FROM {2} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)
                                          OR [UserId] = @globalUserId)
                                          AND [Type] = @type", SqlTableNames.selvetro_admin_UserProfile_Dashboards, query, SqlTableNames.selvetro_admin_UserProfile));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            command.Parameters.Add("@environmentId", SqlDbType.VarChar);
            command.Parameters["@environmentId"].Value = dashboard.environmentId;

            command.Parameters.Add("@dashboardName", SqlDbType.NVarChar);
            command.Parameters["@dashboardName"].Value = dashboardName;

            command.Parameters.Add("@type", SqlDbType.VarChar);
            command.Parameters["@type"].Value = dashboard.type;
            command.Parameters.Add("@isGlobalDashboard", SqlDbType.Bit);
            command.Parameters["@isGlobalDashboard"].Value = dashboard.isGlobalDashboard;

            command.Parameters.Add("@existingDashboardName", SqlDbType.NVarChar);
            command.Parameters["@existingDashboardName"].Value = dashboard.name;

            // Always added because the match clause lets the caller's rows and global rows both be
            // renamed, whatever the new flag is.
            command.Parameters.Add("@globalUserId", SqlDbType.VarChar);
            command.Parameters["@globalUserId"].Value = Guid.Empty.ToString();

            if (dashboard.isGlobalDashboard)
            {
                command.Parameters.Add("@userId", SqlDbType.VarChar);
                command.Parameters["@userId"].Value = Guid.Empty.ToString();
            }


            DatabaseManager databaseManager = new DatabaseManager();
            if (databaseManager.ExecuteNonQuery(RenreTroConnectionString, command) > 0)
            {
                // The caller's object gets the new name only after at least one row changed; on
                // failure it keeps the old name and null is returned.
                dashboard.name = dashboardName;
                return dashboard;
            }
            return null;
        }

        /// <summary>
        /// Reads the stored global flag of the dashboard matched by environment, type and current
        /// name, across all users; with several matching rows ExecuteScalar yields the first row's
        /// value.
        /// </summary>
        internal static bool IsGlobalDashboard(Dashboard dashboard)
        {
            var query =string.Format("SELECT [IsGlobalDashboard] FROM {0} WHERE [EnvironmentId]=@environmentId AND [Type]=@type AND [DashboardName] = @existingDashboardName", SqlTableNames.selvetro_admin_UserProfile_Dashboards);

            SqlCommand isGlobalDashboardCommand = new SqlCommand(query);

            isGlobalDashboardCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
            isGlobalDashboardCommand.Parameters["@environmentId"].Value = dashboard.environmentId;

            isGlobalDashboardCommand.Parameters.Add("@existingDashboardName", SqlDbType.NVarChar);
            isGlobalDashboardCommand.Parameters["@existingDashboardName"].Value = dashboard.name;

            isGlobalDashboardCommand.Parameters.Add("@type", SqlDbType.VarChar);
            isGlobalDashboardCommand.Parameters["@type"].Value = dashboard.type;
            DatabaseManager databaseManager = new DatabaseManager();
            // The scalar is unboxed straight to bool, so the bit column's value is needed as a
            // non-null result.
            return (bool)databaseManager.ExecuteScalar(RenreTroConnectionString, isGlobalDashboardCommand);
        }

        /// <summary>
        /// Builds an unsaved dashboard with the default name and basic widgets on;
        /// isGlobalDashboard stays false, so it is created as a personal dashboard.
        /// </summary>
        internal static Dashboard GetDashboardInstance(string environmentId, string dashboardTypes)
        {
            return new Dashboard() { name = Constants.DefaultDashboardName, environmentId = environmentId, type = dashboardTypes, isBasicWidgetEnabled = true };
        }

        /// <summary>
        /// For each environment, makes sure the caller has the default dashboards that environment
        /// and their access allow, creating or removing ESB and EDI defaults accordingly.
        /// </summary>
        internal static void SetUserDefaultDashboard(BizTalkEnvironmentSettings bizTalkEnvironmentSettings, string domainName, string userOrRoleName)
        {
            foreach (var environment in bizTalkEnvironmentSettings)
            {
                // Administration and Analytics defaults are created in every environment;
                // CreateUserDashboard skips the insert when the name is already taken.
                var adminDashboard = GetDashboardInstance(environment.id, "Administration");
                CreateUserDashboard(domainName, userOrRoleName, adminDashboard);

                var analyticsDashboard = GetDashboardInstance(environment.id, "Analytics");
                CreateUserDashboard(domainName, userOrRoleName, analyticsDashboard);

                // ESB and EDI dashboards are only considered when the environment has both a
                // management database name and its SQL instance name; otherwise existing ones are
                // left alone.
                if (environment.mgmtDbName != null && environment.mgmtDbSqlInstanceName != null)
                {
                    var esbDashboard = GetDashboardInstance(environment.id, "ESB");
                    var ediDashboard = GetDashboardInstance(environment.id, "EDI");

                    // Super users get both ESB and EDI defaults without any policy check.
                    if (IdentityHelper.IsSuperUser())
                    {
                        CreateUserDashboard(domainName, userOrRoleName, esbDashboard);
                        CreateUserDashboard(domainName, userOrRoleName, ediDashboard);
                    }
                    else
                    {
                        // A null policy leaves ESB and EDI dashboards untouched, neither created
                        // nor deleted.
                        UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environment);
                        if (userAccessPolicy != null)
                        {
                            //Set ESB dashboard
                            var esbconfig = AdminDb.GetEsbExceptionDbConfig(environment.id);
                            // The ESB default is only created or deleted when the environment has
                            // an ESB exception database connection string; the null-conditional
                            // turns a missing config into the empty case.
                            if (!string.IsNullOrEmpty(esbconfig?.esbDBConnectionString))
                            {
                                if (userAccessPolicy.canAccessESBPortal)
                                {
                                    CreateUserDashboard(domainName, userOrRoleName, esbDashboard);
                                }
                                else
                                {
                                    DeleteUserDashboard(domainName, userOrRoleName, esbDashboard);
                                }
                            }
                            //Set EDI dashboard
                            if (userAccessPolicy.canViewEDIData)
                            {
                                // Access granted creates the EDI default; access withheld deletes
                                // it by its default name, so a previously created one is removed
                                // on the next run.
                                CreateUserDashboard(domainName, userOrRoleName, ediDashboard);
                            }
                            else { DeleteUserDashboard(domainName, userOrRoleName, ediDashboard); }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Deletes every personal dashboard of one user in all environments and returns the count;
        /// global rows, stored under Guid.Empty, are not matched.
        /// </summary>
        internal static int DeleteUserDashboards(string domainName, string userOrRoleName)
        {
            string query = string.Format("(SELECT [Id] FROM {0} WHERE [DomainName] = @domainName AND [UserOrRoleName] = @userOrRoleName)", SqlTableNames.selvetro_admin_UserProfile);

            // If no profile matches, the subquery yields NULL and the comparison matches no row,
            // so 0 is returned.
            SqlCommand command = new SqlCommand(string.Format(@"DELETE FROM {0}
                                          WHERE [UserId] = {1}", SqlTableNames.selvetro_admin_UserProfile_Dashboards, query));

            command.Parameters.Add("@domainName", SqlDbType.VarChar);
            command.Parameters["@domainName"].Value = domainName;

            command.Parameters.Add("@userOrRoleName", SqlDbType.VarChar);
            command.Parameters["@userOrRoleName"].Value = userOrRoleName;

            DatabaseManager databaseManager = new DatabaseManager();
            return databaseManager.ExecuteNonQuery(RenreTroConnectionString, command);
        }
    }
}
