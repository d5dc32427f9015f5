/*
 * Reads and writes governance audit records in a SQL Server database reached through the
 * RenreTroConnectionString setting. Most Get…AuditData methods pass an optional CompositeFilter
 * through SetDateTime, which rewrites ActivityDateTime values to UTC text, and turn it into a
 * WHERE fragment. They then run a ROW_NUMBER paging query joined to the user profile table and map
 * each row to an entity, using a default avatar when no image is stored. Each Manage… method
 * inserts one audit row, then serializes a JSON broadcast object and hands it to
 * InsertBroadcastMessage. GetAuditArtifactsCount returns the totals that go with the paged reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Data;
using System.Web.Script.Serialization;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Stateless apart from the static connection string, so static members can be called from any
    /// thread. GetESBAuditData and GetUserImageURL are instance methods, so a caller needs an
    /// instance for those two. Every other member is static.
    /// </summary>
    public class GovernanceAuditDb
    {

        /// <summary>
        /// Read once, when the type is first used. If the named connection string is missing from
        /// configuration, the indexer returns null and dereferencing it throws inside the type
        /// initializer. That failure surfaces as a TypeInitializationException on the first call to
        /// any member, so a configuration problem shows up wherever the class is first touched
        /// rather than at startup.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Looks up the per-environment connection string stored in the admin table keyed by
        /// EnvironmentId. It uses DatabaseManager.ExecuteScalar against the main database. The
        /// result is the first column of the first matching row, so if several rows share an
        /// EnvironmentId, the one returned depends on the database's row order.
        /// </summary>
        private static string GetEsbExceptionDbConnectionString(string environmentId)
        {

            var sqlCommand = new SqlCommand(string.Format("SELECT EsbExceptionDbConnString FROM {0} WHERE EnvironmentId = @environmentId",
                                                           SqlTableNames.selvetro_admin_EsbExceptionDb));

            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // SqlGuid(string) parses the text immediately, so a malformed environmentId throws
            // FormatException here, before any database round trip. The same holds for every other
            // new SqlGuid(environment.id) call in this class.
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DatabaseManager databaseManager = new DatabaseManager();


            object readScalar = databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommand);
            // A null scalar means no row matched the environment, and the method passes that on as
            // null. Any non-null value is cast straight to string, so the column must hold text
            // for the cast to succeed.
            if (readScalar == null)
                return null;
                
            return (string)readScalar;

        }
        
        /// <summary>
        /// Returns one page of application-level audit entries for the environment, newest first.
        /// Paging is done in SQL: rowPerPage and pageNumber pick a RowNum window over rows ordered
        /// by ActivityDateTime descending. The total row count for the pager comes separately from
        /// GetAuditArtifactsCount with GovernanceAuditType.Application, which applies the same
        /// environment and filter conditions.
        /// </summary>
        internal static ApplicationAuditCollection GetApplicationAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
             int rowPerPage, int pageNumber)
        {
            string commandText;
            // SetDateTime edits the caller's filter in place and returns the same reference.
            // filter and filterWithUTCtime are therefore the same object, and the caller's filter
            // holds converted ActivityDateTime values once this returns. With a null filter both
            // stay null.
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            // A null filter skips GetWhereClauseString entirely and gives an empty fragment. A
            // non-null filter whose descriptors produce no text also ends up empty. Both cases
            // take the unfiltered query below.
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;
            // The two query texts differ only in the extra "and {4}" condition. Keeping a separate
            // template avoids leaving a dangling AND when there is no filter.
            if (string.IsNullOrEmpty(whereClause))
            {
                // The page bounds are computed in SQL from the two declared variables. With
                // @RowsPerPage = 10 and @PageNumber = 3, the window is ((3-1)*10)+1 = 21 through
                // 10*3 = 30. A pageNumber of 0 gives -9 through 0, so no rows come back. Both
                // values are C# ints formatted into the text, so they always appear as numeric
                // literals.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[ApplictionName],[ArtifactName],[ArtifactType],[Operation],[ActivityDateTime] " +
                                            "FROM    " +
                                            "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[ApplictionName],GAA.[ArtifactName],GAA.[ArtifactType],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAA LEFT JOIN {3} UP on (GAA.UserName = UP.UserOrRoleName ) WHERE GAA.[EnvironmentId] = @environmentId) AS GA " +
                                            "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                            "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_Application, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                whereClause = whereClause.Replace("[UserName]", "GAA.DomainName+ '\\'+ GAA.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[ApplictionName],[ArtifactName],[ArtifactType],[Operation],[ActivityDateTime] " +
                                            "FROM    " +
                                            "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[ApplictionName],GAA.[ArtifactName],GAA.[ArtifactType],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAA LEFT JOIN {3} UP on (GAA.UserName = UP.UserOrRoleName ) WHERE  GAA.[EnvironmentId] = @environmentId and {4}) AS GA " +
                                            "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                            "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_Application, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            // Only @environmentId is a real parameter. The page size, page number, table names and
            // filter fragment are already baked into the command text.
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            // The command carries no connection of its own. DatabaseManager.ExecuteSQLQuery is
            // given the connection string and returns the result as a DataTable.
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var applicationAuditCollection = new ApplicationAuditCollection();
            // Operation and ArtifactType are stored as text and parsed back with Enum.Parse. A
            // stored value that is neither a member name nor a numeric value of the enum throws
            // ArgumentException, and that fails the whole page rather than one row. ImageUrl is
            // NULL when the LEFT JOIN finds no profile; Convert.ToString turns DBNull into an
            // empty string, which selects the default avatar.
            applicationAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                                select new ApplicationAudit()
                                                {
                                                    applicationName = Convert.ToString(dr["ApplictionName"]),
                                                    artifactName = Convert.ToString(dr["ArtifactName"]),
                                                    artifactType =
                                                        (ApplicationAuditArtifactType)
                                                            Enum.Parse(typeof(ApplicationAuditArtifactType),
                                                                Convert.ToString(dr["ArtifactType"])),
                                                    auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                    domainName = Convert.ToString(dr["DomainName"]),
                                                    operation =
                                                        (ApplicationAuditOperation)
                                                            Enum.Parse(typeof(ApplicationAuditOperation),
                                                                Convert.ToString(dr["Operation"])),
                                                    userName = Convert.ToString(dr["UserName"]),
                                                    userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                                });
            return applicationAuditCollection;
        }

        /// <summary>
        /// Returns one page of tracking-manager audit entries for the environment, newest first,
        /// using the same paging scheme and user-name rewrite as the application audit query. It
        /// also returns AuditCategory and TrackingEvent as plain strings, while ArtifactType and
        /// Operation are parsed into enums.
        /// </summary>
        internal static TrackingManagerAuditCollection GetTrackingManagerAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
             int rowPerPage, int pageNumber)
        {
            string commandText;
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;
            if (string.IsNullOrEmpty(whereClause))
            {
                // Only the DECLARE prefix goes through string.Format. The rest of the statement is
                // joined by concatenation, with table names inserted directly, so adding a brace
                // to this text needs no escaping.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1}; ", rowPerPage, pageNumber) +
                               "SELECT [DomainName],[UserName],[AuditCategory],[ImageUrl],[Name],[ArtifactName],[ArtifactType],[TrackingEvent],[Operation],[ActivityDateTime] " +
                               "FROM (SELECT GAA.[DomainName],GAA.[UserName],GAA.[AuditCategory],GAA.[Name],GAA.[ArtifactName],GAA.[ArtifactType],GAA.[TrackingEvent],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                               "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM " + SqlTableNames.selvetro_governance_TrackingManager + " GAA LEFT JOIN " + SqlTableNames.selvetro_admin_UserProfile +
                               " UP on (GAA.UserName = UP.UserOrRoleName ) WHERE GAA.[EnvironmentId] = @environmentId) AS GA " +
                               "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                               "Order by ActivityDateTime Desc";
            }
            else
            {
                // Same [UserName] rewrite as the application query. It lets a filter on user name
                // match DomainName\UserName rather than the bare user name column.
                whereClause = whereClause.Replace("[UserName]", "GAA.DomainName+ '\\'+ GAA.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};", rowPerPage, pageNumber) +
                           "SELECT [DomainName],[UserName],[AuditCategory],[ImageUrl],[Name],[ArtifactName],[ArtifactType],[TrackingEvent],[Operation],[ActivityDateTime] " +
                           "FROM(SELECT GAA.[DomainName],GAA.[UserName],GAA.[AuditCategory],GAA.[Name],GAA.[ArtifactName],GAA.[ArtifactType],GAA.[TrackingEvent],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                           "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM " + SqlTableNames.selvetro_governance_TrackingManager + " GAA LEFT JOIN " + SqlTableNames.selvetro_admin_UserProfile +
                           " UP on (GAA.UserName = UP.UserOrRoleName ) WHERE  GAA.[EnvironmentId] = @environmentId and " + whereClause + ") AS GA " +
                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                           "Order by ActivityDateTime Desc";
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var trackingManagerAuditCollection = new TrackingManagerAuditCollection();
            // Enum.Parse on ArtifactType and Operation throws for any stored text that is not a
            // member of the matching enum. TrackingEvent and AuditCategory are copied as plain
            // strings with no validation.
            trackingManagerAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                                    select new TrackingManagerAudit()
                                                    {
                                                        name = Convert.ToString(dr["Name"]),
                                                        artifactName = Convert.ToString(dr["ArtifactName"]),
                                                        artifactType = (TrackingManagerAuditArtifactType)Enum.Parse(typeof(TrackingManagerAuditArtifactType), Convert.ToString(dr["ArtifactType"])),
                                                        auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                        domainName = Convert.ToString(dr["DomainName"]),
                                                        trackingEvent = Convert.ToString(dr["TrackingEvent"]),
                                                        auditCategory = Convert.ToString(dr["AuditCategory"]),
                                                        operation = (TrackingManagerAuditOperation)Enum.Parse(typeof(TrackingManagerAuditOperation), Convert.ToString(dr["Operation"])),
                                                        userName = Convert.ToString(dr["UserName"]),
                                                        userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                                    });
            return trackingManagerAuditCollection;
        }

        /// <summary>
        /// Returns one page of Logic Apps audit entries for the environment, newest first. It reads
        /// LogicAppName, ResourceGroup and Subscription from the Logic Apps governance table, with
        /// the same paging window and profile join as the other readers.
        /// </summary>
        internal static LogicAppsAuditCollection GetLogicAppsAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
             int rowPerPage, int pageNumber)
        {
            string commandText;
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;

            if (string.IsNullOrEmpty(whereClause))
            {
                commandText = string.Format("Declare @RowsPerPage INT = {0},@PageNumber INT={1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[LogicAppName],[ResourceGroup],[Subscription],[Operation],[ActivityDateTime] " +
                                            "FROM   " +
                                            "(SELECT GAL.[DomainName],GAL.[UserName],GAL.[LogicAppName],GAL.[ResourceGroup],GAL.[Subscription],GAL.[Operation],GAL.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                             "OVER (ORDER BY GAL.ActivityDateTime DESC) AS RowNum FROM {2} GAL LEFT JOIN {3} UP on (GAL.UserName=UP.UserOrRoleName) " +
                                             "WHERE GAL.[EnvironmentId]=@environmentId) AS GA WHERE GA.RowNum BETWEEN ((@PageNumber-1)* @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                             "Order by ActivityDateTime Desc ", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_LogicApps, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                // The alias here is GAL, so the rewrite targets GAL columns. Reusing another
                // method's GAA-based replacement here would reference an alias that does not exist
                // in this query.
                whereClause = whereClause.Replace("[UserName]", "GAL.DomainName+ '\\'+ GAL.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0},@PageNumber INT={1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[LogicAppName],[ResourceGroup],[Subscription],[Operation],[ActivityDateTime] " +
                                            "FROM  " +
                                            "(SELECT GAL.[DomainName],GAL.[UserName],GAL.[LogicAppName],GAL.[ResourceGroup],GAL.[Subscription],GAL.[Operation],GAL.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAL.ActivityDateTime DESC) AS RowNum FROM {2} GAL LEFT JOIN {3} UP on (GAL.UserName = UP.UserOrRoleName) WHERE  GAL.[EnvironmentId] = @environmentId and {4}) AS GA " +
                                            "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                            "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_LogicApps, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }

            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var logicAppsAuditCollection = new LogicAppsAuditCollection();
            // Only Operation goes through Enum.Parse, so an unknown stored value throws. The
            // resource fields are copied as text, and a NULL column becomes an empty string
            // through Convert.ToString.
            logicAppsAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                              select new LogicAppsAudit()
                                              {
                                                  logicAppName = Convert.ToString(dr["LogicAppName"]),
                                                  resourceGroup = Convert.ToString(dr["ResourceGroup"]),
                                                  subscription = Convert.ToString(dr["Subscription"]),
                                                  operation = (LogicAppsOperation)Enum.Parse(typeof(LogicAppsOperation), Convert.ToString(dr["Operation"])),
                                                  userName = Convert.ToString(dr["UserName"]),
                                                  domainName = Convert.ToString(dr["DomainName"]),
                                                  auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                  userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                              });
            return logicAppsAuditCollection;
        }

        /// <summary>
        /// Returns one page of service-instance audit entries for the environment, newest first.
        /// Besides the usual user and time columns it returns service identity, class, status,
        /// application and the free-text Comment stored by ManageAuditServiceInstanceOperation.
        /// </summary>
        internal static ServiceInstanceAuditCollection GetServiceInstanceAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
            int rowPerPage, int pageNumber)
        {
            string commandText;
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;
            if (string.IsNullOrEmpty(whereClause))
            {
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT [DomainName],[UserName],[ImageUrl],[ServiceName],[ServiceInstanceId],[ServiceClass],[ServiceStatus],[ApplicationName],[Operation],[ActivityDateTime],[Comment] " +
                                           "FROM    " +
                                           "(SELECT GAS.[DomainName],GAS.[UserName],GAS.[ServiceName],GAS.[ServiceInstanceId],GAS.[ServiceClass],GAS.[ServiceStatus],GAS.[ApplicationName],GAS.[Operation],GAS.[ActivityDateTime],GAS.[Comment],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAS.ActivityDateTime DESC) AS RowNum FROM {2} GAS LEFT JOIN {3} UP on (GAS.UserName = UP.UserOrRoleName) WHERE GAS.[EnvironmentId] = @environmentId) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc ", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_ServiceInstance, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                // The alias is GAS here, and the replacement expression uses it accordingly.
                whereClause = whereClause.Replace("[UserName]", "GAS.DomainName+ '\\'+ GAS.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT [DomainName],[UserName],[ImageUrl],[ServiceName],[ServiceInstanceId],[ServiceClass],[ServiceStatus],[ApplicationName],[Operation],[ActivityDateTime],[Comment]  " +
                                           "FROM  " +
                                           "(SELECT GAS.[DomainName],GAS.[UserName],GAS.[ServiceName],GAS.[ServiceInstanceId],GAS.[ServiceClass],GAS.[ServiceStatus],GAS.[ApplicationName],GAS.[Operation],GAS.[ActivityDateTime],GAS.[Comment],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAS.ActivityDateTime DESC) AS RowNum FROM {2} GAS LEFT JOIN {3} UP on (GAS.UserName = UP.UserOrRoleName) WHERE GAS.[EnvironmentId] = @environmentId AND {4}) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_ServiceInstance, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var serviceInstanceAuditCollection = new ServiceInstanceAuditCollection();
            // ServiceInstanceId, ServiceClass and ServiceStatus stay strings exactly as stored.
            // Operation must parse as a ServiceInstanceOperation member or the page fails. A NULL
            // Comment becomes an empty string.
            serviceInstanceAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                                    select new ServiceInstanceAudit()
                                                    {
                                                        applicationName = Convert.ToString(dr["ApplicationName"]),
                                                        serviceClass = Convert.ToString(dr["ServiceClass"]),
                                                        serviceName = Convert.ToString(dr["ServiceName"]),
                                                        serviceInstanceId = Convert.ToString(dr["ServiceInstanceId"]),
                                                        serviceStatus = Convert.ToString(dr["ServiceStatus"]),
                                                        domainName = Convert.ToString(dr["DomainName"]),
                                                        userName = Convert.ToString(dr["UserName"]),
                                                        operation =
                                                            (ServiceInstanceOperation)
                                                                Enum.Parse(typeof(ServiceInstanceOperation), Convert.ToString(dr["Operation"])),
                                                        auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                        userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"]),
                                                        comment = Convert.ToString(dr["Comment"])
                                                    });
            return serviceInstanceAuditCollection;
        }

        /// <summary>
        /// Returns one page of host-instance audit entries for the environment, newest first, with
        /// host and server names.
        /// </summary>
        internal static HostInstanceAuditCollection GetHostInstanceAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
            int rowPerPage, int pageNumber)
        {
            string commandText;
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;

            if (string.IsNullOrEmpty(whereClause))
            {
                // DISTINCT is applied after the RowNum window, and RowNum itself is not in the
                // outer select list. Rows identical in every selected column collapse into one, so
                // a page can hold fewer than @RowsPerPage rows while GetAuditArtifactsCount still
                // counts each stored row.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT Distinct [DomainName],[UserName],[ImageUrl],[HostName],[ServerName],[Operation],[ActivityDateTime] " +
                                           "FROM " +
                                           "(SELECT GAH.[DomainName],GAH.[UserName],GAH.[HostName],GAH.[ServerName],GAH.[Operation],GAH.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAH.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAH LEFT JOIN {3} UP on (GAH.UserName = UP.UserOrRoleName ) WHERE GAH.[EnvironmentId] = @environmentId) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_HostInstance, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                // Filter on [UserName] becomes a DomainName\UserName comparison on the GAH alias.
                whereClause = whereClause.Replace("[UserName]", "GAH.DomainName+ '\\'+ GAH.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT Distinct [DomainName],[UserName],[ImageUrl],[HostName],[ServerName],[Operation],[ActivityDateTime] " +
                                           "FROM (SELECT GAH.[DomainName],GAH.[UserName],GAH.[HostName],GAH.[ServerName],GAH.[Operation],GAH.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAH.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAH LEFT JOIN {3} UP on  (GAH.UserName = UP.UserOrRoleName ) WHERE GAH.[EnvironmentId] = @environmentId and {4}) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_HostInstance, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var hostInstanceAuditCollection = new HostInstanceAuditCollection();
            // Operation must name a BizTalkHostInstanceOperation member, or Enum.Parse throws for
            // the whole page.
            hostInstanceAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                                 select new HostInstanceAudit()
                                                 {
                                                     hostName = Convert.ToString(dr["HostName"]),
                                                     domainName = Convert.ToString(dr["DomainName"]),
                                                     userName = Convert.ToString(dr["UserName"]),
                                                     operation =
                                                         (BizTalkHostInstanceOperation)
                                                             Enum.Parse(typeof(BizTalkHostInstanceOperation), Convert.ToString(dr["Operation"])),
                                                     auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                     serverName = Convert.ToString(dr["ServerName"]),
                                                     userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                                 });
            return hostInstanceAuditCollection;
        }

        /// <summary>
        /// Returns one page of server and NT-service audit entries. It is gated by the caller's
        /// access policy for the environment, and its results are narrowed by server type through
        /// GetServerAuditFilter.
        /// </summary>
        internal static ServerAuditCollection GetServerAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
        int rowPerPage, int pageNumber)
        {
            var serverAuditCollection = new ServerAuditCollection();

            //If user does not have access to NT service manage, then no need to serve them server audit data itself.
            if (!IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices && !IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices)
            {
                // With neither the BizTalk nor the SQL NT-service permission, the method returns
                // an empty collection without querying. An empty page here does not prove the
                // table is empty.
                return serverAuditCollection;
            }


            // The returned filter may be a new object when the incoming one was null, or the same
            // object with one ServerType descriptor added. A caller-supplied filter is therefore
            // changed in place.
            filter = GetServerAuditFilter(environment, filter);

            string commandText;

            // After GetServerAuditFilter, the filter is non-null, so the null branch of the next
            // line is not taken here. Its descriptors may still produce an empty where clause.
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;

            if (string.IsNullOrEmpty(whereClause))
            {
                // Same DISTINCT-after-paging behaviour as the host-instance query. Exact duplicate
                // rows within a page shrink that page.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT Distinct [DomainName],[UserName],[ImageUrl],[ServiceType],[ServiceName],[ServerName],[ServerType],[Operation],[ActivityDateTime] " +
                                           "FROM " +
                                           "(SELECT GAH.[DomainName],GAH.[UserName],GAH.[ServiceType],GAH.[ServiceName],GAH.[ServerName],GAH.[ServerType],GAH.[Operation],GAH.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAH.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAH LEFT JOIN {3} UP on (GAH.UserName = UP.UserOrRoleName ) WHERE GAH.[EnvironmentId] = @environmentId) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_Server, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                whereClause = whereClause.Replace("[UserName]", "GAH.DomainName+ '\\'+ GAH.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT Distinct [DomainName],[UserName],[ImageUrl],[ServiceType],[ServiceName],[ServerName],[ServerType],[Operation],[ActivityDateTime] " +
                                           "FROM (SELECT GAH.[DomainName],GAH.[UserName],GAH.[ServiceType],GAH.[ServiceName],GAH.[ServerName],GAH.[ServerType],GAH.[Operation],GAH.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAH.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAH LEFT JOIN {3} UP on  (GAH.UserName = UP.UserOrRoleName ) WHERE GAH.[EnvironmentId] = @environmentId and {4}) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                           "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_Server, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);


            // Unlike the other readers, Operation is kept as a plain string, so any stored value
            // is accepted and nothing here can throw on an unknown operation name.
            serverAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                           select new ServerAudit()
                                           {
                                               serverName = Convert.ToString(dr["ServerName"]),
                                               serverType = Convert.ToString(dr["ServerType"]),
                                               serviceName = Convert.ToString(dr["ServiceName"]),
                                               serviceType = Convert.ToString(dr["ServiceType"]),
                                               domainName = Convert.ToString(dr["DomainName"]),
                                               userName = Convert.ToString(dr["UserName"]),
                                               operation = Convert.ToString(dr["Operation"]),
                                               auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                               userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                           });

            return serverAuditCollection;
        }

        /// <summary>
        /// Gets the audit activity history of an environment for the given audit group, starting after the given activity
        /// </summary>
        internal static GovernanceAuditActivityCollection GetGovernanceAuditActivityHistoryData(string environmentID, string activityId, AuditGroup auditGroup, string fromDateTime)
        {
            // Runs the activity-history stored procedure for one environment and audit group. It
            // returns each row's Message text and a UTC-formatted AuditDateTime in the order the
            // procedure yields them. Unlike the paged readers, it opens and disposes its own
            // connection instead of going through DatabaseManager.
            var activities = new GovernanceAuditActivityCollection();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();

                // The SqlCommand is given the open connection directly. The reader is consumed
                // inside the using blocks, which matters because the connection closes when the
                // outer using ends.
                using (var sqlCommand = new SqlCommand("sp_selvetro_governance_activityhistory", sqlConnection))
                {
                    sqlCommand.CommandType = CommandType.StoredProcedure;
                    sqlCommand.Parameters.Add("@activityId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@fromDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters.Add("@auditGroup", SqlDbType.NVarChar);

                    // An empty or null activityId is sent as SQL NULL. A non-empty value must be a
                    // valid GUID string, or SqlGuid throws FormatException before execution.
                    if (!string.IsNullOrEmpty(activityId))
                    {
                        sqlCommand.Parameters["@activityId"].Value = new SqlGuid(activityId);
                    }
                    else
                    {
                        sqlCommand.Parameters["@activityId"].Value = DBNull.Value;
                    }

                    // Both branches test activityId, not fromDateTime. fromDateTime reaches the
                    // procedure only when activityId is non-empty, and otherwise both parameters
                    // are NULL together. The DateTime-typed parameter is given the string as is,
                    // so its format must be one ADO.NET can convert.
                    if (!string.IsNullOrEmpty(activityId))
                    {
                        sqlCommand.Parameters["@fromDateTime"].Value = fromDateTime;
                    }
                    else
                    {
                        sqlCommand.Parameters["@fromDateTime"].Value = DBNull.Value;
                    }


                    sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environmentID);
                    // The AuditGroup enum value is assigned to an NVarChar parameter. ADO.NET
                    // converts it when the command executes.
                    sqlCommand.Parameters["@auditGroup"].Value = auditGroup;
                    using (var reader = sqlCommand.ExecuteReader())
                    {
                        // Each row adds one GovernanceAuditActivity. Convert.ToString turns a NULL
                        // Message into an empty string.
                        while (reader.Read())
                        {
                            activities.Add(new GovernanceAuditActivity() { Message = Convert.ToString(reader["Message"]), AuditDateTime = Helper.ConvertToUTCDateTimeString(reader["AuditDateTime"]) });
                        }
                    }
                }
            }

            return activities;
        }

        /// <summary>
        /// Makes sure a server-audit filter restricts ServerType to what the caller may manage. A
        /// filter that already has a ServerType descriptor is returned unchanged, whatever value
        /// that descriptor holds. Otherwise a ServerType equals descriptor is added for BizTalk
        /// when only the BizTalk permission is held, or for Sql when only the SQL permission is
        /// held. With both permissions or neither, nothing is added and every server type stays
        /// visible.
        /// </summary>
        internal static CompositeFilter GetServerAuditFilter(BizTalkEnvironmentSetting environment, CompositeFilter serverfilter)
        {

            // A null input is replaced by a fresh filter with an empty descriptor collection, so
            // the Add calls below have a collection to add to.
            var serverAuditFilter = serverfilter ?? new CompositeFilter { filterDescriptorCollection = new FilterDescriptorCollection() };

            // The Count == 0 test is already covered by the FirstOrDefault test, since an empty
            // collection yields null. Either one being true means no ServerType restriction exists
            // yet.
            if (serverAuditFilter?.filterDescriptorCollection?.Count == 0 ||
                serverAuditFilter?.filterDescriptorCollection?.FirstOrDefault(objDescriptor => objDescriptor.member.Equals("ServerType")) == null)
            {
                // A single descriptor object is prepared once. At most one of the two branches
                // below can run, so it is added at most once.
                var insertingFilterCollection = new FilterDescriptor()
                {
                    member = "ServerType",
                    filterOperator = FilterOperator.IsEqualTo,
                    memberType = FilterMemberType.String
                };

                // Exactly BizTalk permission without SQL permission: restrict to the BizTalk
                // server type. Enum.GetName gives the member name, so the filter compares
                // ServerType against that text.
                if (IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices &&
                    !IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices)
                {
                    insertingFilterCollection.value = Enum.GetName(typeof(ServerType), ServerType.BizTalk);
                    serverAuditFilter.filterDescriptorCollection.Add(insertingFilterCollection);

                }
                // Exactly SQL permission without BizTalk permission: restrict to the Sql server
                // type. This is mutually exclusive with the previous branch.
                if (!IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices &&
                IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices)
                {
                    insertingFilterCollection.value = Enum.GetName(typeof(ServerType), ServerType.Sql);
                    serverAuditFilter.filterDescriptorCollection.Add(insertingFilterCollection);

                }
            }
            // The result is never null. It is the caller's object when one was passed in, so the
            // added descriptor stays on it afterwards.
            return serverAuditFilter;
        }

        /// <summary>
        /// Returns one page of ESB exception audit entries, newest AuditDate first. The filter is
        /// applied to the whole ESB exception table with no EnvironmentId condition. AuditUserName
        /// is split into domain and user, and a profile image is looked up for each row.
        /// </summary>
        public ESBAuditLogList GetESBAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            var strUserImageUrl = string.Empty;


            // Converts AuditDate values to UTC text in place, in the same way SetDateTime does for
            // ActivityDateTime. For example, a local value is turned into the form
            // yyyy-MM-ddTHH:mm:ss after ToUniversalTime. The caller's filter object keeps the
            // converted values.
            if (filter != null)
            foreach (var item1 in filter.filterDescriptorCollection)
            {
                if (item1.member == "AuditDate")
                {
                    DateTime dateTime = Helper.ConvertDateTimeToBizTalkDb(item1.value);
                    dateTime = dateTime.ToUniversalTime();
                    string formattedDateTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss");
                    item1.value = formattedDateTime;
                }
            }

            // null and an empty fragment both lead to the unfiltered query through the
            // IsNullOrEmpty test that follows.
            var whereClauseString = filter == null ? null : CompositeFilter.GetWhereClauseString(filter);
            string commandText;
            if (string.IsNullOrEmpty(whereClauseString))
            {
                // Same ROW_NUMBER window as the other readers. Page 2 with 25 rows per page
                // selects RowNum 26 through 50. RowNum is included in the outer select but is not
                // read when mapping rows.
                commandText = String.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [Application], [ServiceName], [MessageName], [ContentType], MessageID, FaultID, ResubmitCode, ResubmitMessage, ResubmitURL, AuditUserName, AuditDate, MessageContent, ActionName,ActionType,Comments, RowNum " +
                                            "FROM (SELECT[Application], [ServiceName], [MessageName], [ContentType], MessageID, FaultID, ResubmitCode, ResubmitMessage, ResubmitURL, AuditUserName, AuditDate, MessageContent, ActionName,ActionType,Comments, ROW_NUMBER() OVER(ORDER BY  AuditDate Desc) AS RowNum " +
                                            "FROM {2}) AS GA WHERE GA.RowNum BETWEEN ((@PageNumber-1)* @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) Order by AuditDate Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_ESBException);
            }
            else
            {
                commandText = String.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [Application], [ServiceName], [MessageName], [ContentType], MessageID, FaultID, ResubmitCode, ResubmitMessage, ResubmitURL,  AuditUserName, AuditDate, MessageContent, ActionName, ActionType,Comments, RowNum " +
                                            "FROM (SELECT[Application], [ServiceName], [MessageName], [ContentType], MessageID, FaultID, ResubmitCode, ResubmitMessage, ResubmitURL,  AuditUserName, AuditDate, MessageContent, ActionName, ActionType, Comments, ROW_NUMBER() OVER(ORDER BY  AuditDate Desc) AS RowNum " +
                                            "FROM \t{2}   WHERE {3}) AS GA WHERE GA.RowNum BETWEEN ((@PageNumber-1)* @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber)  Order by AuditDate Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_ESBException, whereClauseString);
            }


            DatabaseManager databaseManager = new DatabaseManager();
            // This overload receives the finished command text, so no SqlParameter is involved.
            // Every value in the query is literal text.
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, commandText);
            var esbAuditLogList = new ESBAuditLogList();
            foreach (DataRow dr in auditData.Rows)
            {
                string domainName = IdentityHelper.GetDomainName(Convert.ToString(dr["AuditUserName"]));
                string userName = IdentityHelper.GetUserName(Convert.ToString(dr["AuditUserName"]));
                // One extra scalar query per returned row. A page of 50 rows costs 51 round trips.
                // An empty result from the lookup falls back to the default avatar below.
                strUserImageUrl = GetUserImageURL(domainName, userName);
                var esbAuditLog = new ESBAuditLog()
                {
                    actionName = Convert.ToString(dr["ActionName"]),
                    messageID = Convert.ToString(dr["MessageId"]),
                    application = Convert.ToString(dr["Application"]),
                    auditDate = Helper.ConvertToUTCDateTimeString(dr["AuditDate"]),
                    auditUserName = userName,
                    auditDomainName = domainName,
                    contentType = Convert.ToString(dr["ContentType"]),
                    faultID = Convert.ToString(dr["FaultID"]),
                    messageName = Convert.ToString(dr["MessageName"]),
                    resubmitCode = Convert.ToString(dr["ResubmitCode"]),
                    resubmitURL = Convert.ToString(dr["ResubmitURL"]),
                    serviceName = Convert.ToString(dr["ServiceName"]),
                    resubmitMessage = Convert.ToString(dr["ResubmitMessage"]),
                    userProfileImageUrl = string.IsNullOrEmpty(strUserImageUrl) ? Constants.DefaultUserProfileAvatar : strUserImageUrl,
                    actionType = dr["ActionType"] != DBNull.Value ? Convert.ToString(dr["ActionType"]) : string.Empty,
                    comments = dr["Comments"] != DBNull.Value ? Convert.ToString(dr["Comments"]) : string.Empty
                };
                esbAuditLogList.Add(esbAuditLog);
            }
            return esbAuditLogList;
        }

        /// <summary>
        /// Records an application-artifact operation for the environment, then writes a broadcast
        /// message about it. Both rows share the generated id and the single timestamp taken before
        /// the first insert. The two inserts run on separate connections with no shared
        /// transaction, so if the broadcast insert throws, the audit row remains and the exception
        /// reaches the caller.
        /// </summary>
        internal static void ManageAuditApplicationOperation(BizTalkEnvironmentSetting environment, string domainName,
        string userName, string applicationName, string artifactName, ApplicationAuditArtifactType artifactType,
        ApplicationAuditOperation operation)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([Id],[EnvironmentId],[DomainName],[UserName],[ApplictionName],[ArtifactName],[ArtifactType],[Operation],[ActivityDateTime]) ");
            queryBuilder.Append("VALUES (@id, @environmentId,@domainName,@userName,@applictionName,@artifactName,@artifactType,@operation,@activityDateTime) ");
            // Only {0} appears in the template. The audit table name is filled in here, and all
            // values travel as parameters.
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_governance_Application);

            // Generated once and used as the audit row key. It is also passed to the broadcast
            // step, where it must still parse as a GUID.
            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            // The connection is opened explicitly before the command is attached. Disposal at the
            // end of the using closes it even when ExecuteNonQuery throws.
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    // environment.id is sent as VarChar into the audit row. SQL Server converts it
                    // if the column is a uniqueidentifier, so a malformed id fails at execution
                    // time rather than in C#.
                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@applictionName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@applictionName"].Value = applicationName;

                    sqlCommand.Parameters.Add("@artifactName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@artifactName"].Value = artifactName;

                    sqlCommand.Parameters.Add("@artifactType", SqlDbType.VarChar);
                    // artifactType and operation are enum values placed in VarChar parameters.
                    // Whatever text ends up stored must parse back with Enum.Parse in
                    // GetApplicationAuditData, or reading that page fails.
                    sqlCommand.Parameters["@artifactType"].Value = artifactType;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.VarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }
            }

            // Broadcast the event
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[ApplicationName],[Message],[TimeStamp],[AuditGroup]) ");
            queryBuilder.Append("VALUES (@user, @environmentId, @applicationName, @message, @timeStamp,@auditGroup)");
            // The template has only a {0} placeholder, so only the broadcast table name lands in
            // the text. The further arguments do not change it.
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message, SqlTableNames.selvetro_governance_Application,
                SqlTableNames.selvetro_admin_BizTalkEnvironment, Utility.BroadcastTypes.selvetro_broadcast_Application);
            // Text is set to an empty string, and Operation and Artifact are the enum names from
            // Convert.ToString. JavaScriptSerializer turns this object into the JSON stored in the
            // Message column.
            var jsonObject = new BroadcastMessageApplicationAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_Application,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                Artifact = Convert.ToString(artifactType),
                ArtifactName = artifactName
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@applicationName", Value = applicationName, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            // Runs after the audit insert has committed on its own connection. A failure here
            // leaves a stored audit row with no broadcast row.
            InsertBroadcastMessage(id, commandText, parameters);

        }

        /// <summary>
        /// Records a service-instance operation with its comment and identifiers, then broadcasts
        /// it. dataAccessPart goes only into the broadcast JSON, not into the audit table.
        /// </summary>
        internal static void ManageAuditServiceInstanceOperation(BizTalkEnvironmentSetting environment, string domainName,
        string userName, string serviceName, string serviceClass, string serviceStatus, string serviceInstanceId, string applicationName,
        ServiceInstanceOperation operation, string comment, string dataAccessPart)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([Id],[EnvironmentId],[DomainName],[UserName],[ServiceName],[ServiceClass],[ServiceStatus],[ApplicationName],[Operation],[ActivityDateTime],[Comment],[ServiceInstanceId]) ");
            queryBuilder.Append("VALUES (@id, @environmentId,@domainName,@userName,@serviceName,@serviceClass,@serviceStatus,@applicationName,@operation,@activityDateTime,@comment,@serviceInstanceId) ");
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_governance_ServiceInstance);

            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@serviceName", SqlDbType.NVarChar);
                    // Null service name, class, status and application name are stored as empty
                    // strings, not SQL NULL. comment and serviceInstanceId are passed through as
                    // given.
                    sqlCommand.Parameters["@serviceName"].Value = serviceName ?? string.Empty;

                    sqlCommand.Parameters.Add("@serviceClass", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@serviceClass"].Value = serviceClass ?? string.Empty;

                    sqlCommand.Parameters.Add("@serviceStatus", SqlDbType.VarChar);
                    sqlCommand.Parameters["@serviceStatus"].Value = serviceStatus ?? string.Empty;

                    sqlCommand.Parameters.Add("@applicationName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@applicationName"].Value = applicationName ?? string.Empty;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.VarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.Parameters.Add("@comment", SqlDbType.NVarChar);
                    // A null comment or serviceInstanceId is assigned as a CLR null. SqlParameter
                    // does not send CLR null as a value, so execution fails unless a value is
                    // supplied; DBNull.Value is what sends NULL.
                    sqlCommand.Parameters["@comment"].Value = comment;

                    sqlCommand.Parameters.Add("@serviceInstanceId", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@serviceInstanceId"].Value = serviceInstanceId;

                    sqlCommand.ExecuteNonQuery();
                }
            }

            // Broadcast the event
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[ApplicationName],[Message],[TimeStamp],[AuditGroup]) ");
            queryBuilder.Append("VALUES (@user, @environmentId, @applicationName, @message, @timeStamp,@auditGroup)");
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message, SqlTableNames.selvetro_governance_ServiceInstance,
                SqlTableNames.selvetro_admin_BizTalkEnvironment, Utility.BroadcastTypes.selvetro_broadcast_ServiceInstance);
            // The JSON repeats the same null-to-empty substitutions as the insert, so the
            // broadcast and the audit row agree on empty fields.
            var jsonObject = new BroadcastMessageServiceInstanceAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_ServiceInstance,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                ServiceName = serviceName ?? string.Empty,
                ServiceClass = serviceClass ?? string.Empty,
                ServiceStatus = serviceStatus ?? string.Empty,
                ServiceInstanceId = serviceInstanceId,
                DataAccessPart = dataAccessPart
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@applicationName", Value = applicationName, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            // As in the other Manage methods, the broadcast reuses the audit id and timestamp.
            // applicationName is passed as given, so a null value does not get the empty-string
            // substitution here.
            InsertBroadcastMessage(id, commandText, parameters);
        }

        /// <summary>
        /// Records a Logic Apps operation with its resource group and subscription, then broadcasts
        /// it. The broadcast ApplicationName is set to an empty string, since a Logic Apps action
        /// has no application.
        /// </summary>
        internal static void ManageAuditLogicAppsOperation(BizTalkEnvironmentSetting environment, string domainName,
         string userName, string logicAppName, string resourceGroup, string subcriptionName, LogicAppsOperation operation)
        {
            string commandText = "INSERT INTO " + SqlTableNames.selvetro_governance_LogicApps +
                    " ([Id],[EnvironmentId],[DomainName],[UserName],[LogicAppName],[ResourceGroup],[Subscription],[Operation],[ActivityDateTime]) " +
                    "VALUES (@id,@environmentId,@domainName,@userName,@logicAppName,@resourceGroup,@subscription,@operation,@activityDateTime)";


            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();


            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@logicAppName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@logicAppName"].Value = logicAppName;

                    sqlCommand.Parameters.Add("@resourceGroup", SqlDbType.VarChar);
                    sqlCommand.Parameters["@resourceGroup"].Value = resourceGroup;

                    sqlCommand.Parameters.Add("@subscription", SqlDbType.VarChar);
                    sqlCommand.Parameters["@subscription"].Value = subcriptionName;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.VarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }

                // The explicit Close is redundant with the using disposal but harmless. The
                // connection is closed before the broadcast insert opens its own.
                sqlConnection.Close();
            }
            //Broadcast the event
            StringBuilder queryBuilder = new StringBuilder();
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[ApplicationName],[Message],[TimeStamp],[AuditGroup]) ");
            queryBuilder.Append("VALUES (@user, @environmentId, @applicationName, @message, @timeStamp,@auditGroup)");
            // Only {0} is in the template, so this yields an insert into the broadcast table
            // alone. The other arguments leave the text unchanged.
            var commandTextForBroadcast = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message, SqlTableNames.selvetro_governance_LogicApps,
                SqlTableNames.selvetro_admin_BizTalkEnvironment, Utility.BroadcastTypes.selvetro_broadcast_LogicApps);
            var jsonObject = new BroadcastLogicAppsAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_LogicApps,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                LogicAppName = logicAppName,
                ResourceGroupName = resourceGroup,
                Subscription = subcriptionName
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            // ApplicationName is sent as an empty string. This keeps the same column list as the
            // application and service-instance broadcasts.
            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@applicationName", Value = "", Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            InsertBroadcastMessage(id, commandTextForBroadcast, parameters);
        }

        /// <summary>
        /// Records a host-instance operation on a given server, then broadcasts it. The broadcast
        /// insert omits ApplicationName, so that column takes whatever the table defines for
        /// omitted values.
        /// </summary>
        internal static void ManageAuditHostInstanceOperation(BizTalkEnvironmentSetting environment, string domainName,
        string userName, string hostName, string serverName, BizTalkHostInstanceOperation operation)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([Id],[EnvironmentId],[DomainName],[UserName],[HostName],[ServerName],[Operation],[ActivityDateTime]) ");
            queryBuilder.Append("VALUES (@id, @environmentId, @domainName, @userName, @hostName, @serverName, @operation, @activityDateTime) ");
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_governance_HostInstance);

            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@hostName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@hostName"].Value = hostName;

                    sqlCommand.Parameters.Add("@serverName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@serverName"].Value = serverName;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.VarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }
            }

            // Broadcast the event
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            // No space separates the column list from VALUES. SQL Server accepts this because the
            // closing parenthesis ends the token.
            queryBuilder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup])");
            queryBuilder.Append("VALUES (@user, @environmentId, @message, @timeStamp,@auditGroup)");
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message);

            var jsonObject = new BroadcastMessageHostInstanceAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_HostInstance,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                HostName = hostName,
                ServerName = serverName
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            // The message is sent as VarChar here rather than NVarChar. Characters outside the
            // database's code page may not survive in the stored JSON.
            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            InsertBroadcastMessage(id, commandText, parameters);
        }


        /// <summary>
        /// Records a server or NT-service operation, then broadcasts it. The operation arrives as a
        /// free string rather than an enum, which matches GetServerAuditData reading it back as a
        /// string.
        /// </summary>
        internal static void ManageAuditServerOperation(BizTalkEnvironmentSetting environment, string domainName,
        string userName, string serverType, string serverName, string serviceType, string serviceName,
        string operation)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([Id],[EnvironmentId],[DomainName],[UserName],[ServerType],[ServerName],[ServiceType],[ServiceName],[Operation],[ActivityDateTime]) ");
            queryBuilder.Append("VALUES (@id, @environmentId, @domainName, @userName,@serverType,@serverName, @serviceType, @serviceName,  @operation, @activityDateTime) ");
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_governance_Server);

            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@serverType", SqlDbType.VarChar);
                    sqlCommand.Parameters["@serverType"].Value = serverType;

                    sqlCommand.Parameters.Add("@serverName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@serverName"].Value = serverName;

                    sqlCommand.Parameters.Add("@serviceType", SqlDbType.VarChar);
                    sqlCommand.Parameters["@serviceType"].Value = serviceType;

                    sqlCommand.Parameters.Add("@serviceName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@serviceName"].Value = serviceName;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.VarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }
            }

            // Broadcast the event
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup])");
            queryBuilder.Append("VALUES (@user, @environmentId, @message, @timeStamp,@auditGroup)");
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message);

            // Operation is stored and broadcast exactly as passed, with no enum conversion, so
            // callers decide its wording.
            var jsonObject = new BroadcastMessageServerAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_Server,
                Environment = environment.name,
                Operation = operation,
                Text = "",
                ServerType = serverType,
                ServerName = serverName,
                ServiceType = serviceType,
                ServiceName = serviceName
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            InsertBroadcastMessage(id, commandText, parameters);
        }

        /// <summary>
        /// Records an action taken on an ESB exception message in the ESB exception audit table,
        /// then broadcasts it. The table receives AuditDate rather than ActivityDateTime, which is
        /// why GetESBAuditData converts AuditDate filters itself. Unlike the other writers, it
        /// takes a raw environmentId and a combined audit user name instead of an environment
        /// object and split names.
        /// </summary>
        public static void ManageAuditESBException(string environmentId, string auditUserName, string messageId,
            string faultId, string actionName, string resubmitCode, string resubmitMessage, string resubmitUrl,
            string contentType, string messageName, string messageContent, string application, string serviceName, string actionType, string comments)
        {
            string commandText = "INSERT INTO " + SqlTableNames.selvetro_governance_ESBException +
            "(Id,EnvironmentId, AuditUserName, Application,ServiceName, MessageID, FaultID,ResubmitCode, ResubmitURL,ResubmitMessage, ContentType, MessageName,MessageContent,ActionName,AuditDate,ActionType,Comments) " +
            "VALUES(@id, @environmentId, @auditUserName, @application,@serviceName, @messageID, @faultID,@resubmitCode, @resubmitUrl, @resubmitMessage, @contentType,@messageName, @messageContent,@actionName,@auditDate,@actionType,@comments)";

            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            using (var messageBoxConnection = new SqlConnection(RenreTroConnectionString))
            {
                messageBoxConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText, messageBoxConnection))
                {
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    // SqlGuid.Parse throws before execution if environmentId is not a valid GUID.
                    // The same string is parsed again for the broadcast.
                    sqlCommand.Parameters["@environmentId"].Value = SqlGuid.Parse(environmentId);

                    // messageId is required. new Guid throws ArgumentNullException on null and
                    // FormatException on text that is not a GUID, and nothing has been written at
                    // that point.
                    sqlCommand.Parameters.Add("@messageID", SqlDbType.UniqueIdentifier).Value = new Guid(messageId);

                    // faultId is optional: empty or null is stored as SQL NULL. Anything else must
                    // be a valid GUID.
                    if (string.IsNullOrEmpty(faultId))
                    {
                        sqlCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@faultID", SqlDbType.UniqueIdentifier).Value = new Guid(faultId);
                    }

                    sqlCommand.Parameters.Add("@auditUserName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@auditUserName"].Value = auditUserName;

                    sqlCommand.Parameters.Add("@application", SqlDbType.NVarChar);
                    // application and serviceName are stored as empty strings when missing, while
                    // the optional fields below are stored as NULL. GetESBAuditData reads both
                    // cases back as empty strings.
                    sqlCommand.Parameters["@application"].Value = !string.IsNullOrEmpty(application) ? application : string.Empty;

                    sqlCommand.Parameters.Add("@serviceName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@serviceName"].Value = !string.IsNullOrEmpty(serviceName) ? serviceName : string.Empty;

                    // Each optional text field follows the same rule: an empty or null input is
                    // stored as SQL NULL, and anything else is stored as is.
                    if (string.IsNullOrEmpty(resubmitCode))
                    {
                        sqlCommand.Parameters.Add("@resubmitCode", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@resubmitCode", SqlDbType.NVarChar).Value = resubmitCode;
                    }

                    if (string.IsNullOrEmpty(contentType))
                    {
                        sqlCommand.Parameters.Add("@contentType", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@contentType", SqlDbType.NVarChar).Value = contentType;
                    }

                    if (string.IsNullOrEmpty(messageName))
                    {
                        sqlCommand.Parameters.Add("@messageName", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@messageName", SqlDbType.NVarChar).Value = messageName;
                    }

                    if (string.IsNullOrEmpty(messageContent))
                    {
                        sqlCommand.Parameters.Add("@messageContent", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@messageContent", SqlDbType.NVarChar).Value = messageContent;
                    }

                    if (string.IsNullOrEmpty(resubmitUrl))
                    {
                        sqlCommand.Parameters.Add("@resubmitUrl", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@resubmitUrl", SqlDbType.NVarChar).Value = resubmitUrl;
                    }

                    if (string.IsNullOrEmpty(resubmitMessage))
                    {
                        sqlCommand.Parameters.Add("@resubmitMessage", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@resubmitMessage", SqlDbType.NVarChar).Value = resubmitMessage;
                    }

                    sqlCommand.Parameters.Add("@actionName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@actionName"].Value = actionName;

                    sqlCommand.Parameters.Add("@auditDate", SqlDbType.DateTime);
                    sqlCommand.Parameters["@auditDate"].Value = auditDateTime;

                    if (string.IsNullOrEmpty(actionType))
                    {
                        sqlCommand.Parameters.Add("@actionType", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@actionType", SqlDbType.NVarChar).Value = actionType;
                    }

                    if (string.IsNullOrEmpty(comments))
                    {
                        sqlCommand.Parameters.Add("@comments", SqlDbType.NVarChar).Value = DBNull.Value;
                    }
                    else
                    {
                        sqlCommand.Parameters.Add("@comments", SqlDbType.NVarChar).Value = comments;
                    }

                    sqlCommand.ExecuteNonQuery();
                }
                messageBoxConnection.Close();
            }

            // Broadcast the event
            var queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup])");
            queryBuilder.Append("VALUES (@user, @environmentId, @message, @timeStamp,@auditGroup)");
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message);

            // The broadcast gets a fresh id instead of reusing the audit row id, so the two rows
            // do not share a key. The timestamp is still shared.
            id = Guid.NewGuid().ToString();
            var jsonObject = new BroadcastESBAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_ESB,
                Environment = "",
                Operation = Convert.ToString(actionName),
                Text = "",
                ActionName = actionName,
                MessageId = messageId,
                faultID = faultId,
                auditUserName = auditUserName,
                ResubmitCode = resubmitCode,
                ResubmitMessage = resubmitMessage,
                ResubmitUrl = resubmitUrl,
                Application = application,
                ServiceName = serviceName
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            // @user is the audit user name as received, with no domain concatenation.
            // environmentId must parse as a GUID in InsertBroadcastMessage.
            var parameters = new List<CommandParameter>
            {
                new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                new CommandParameter { Name = "@user", Value = auditUserName, Type = SqlDbType.NVarChar },
                new CommandParameter { Name = "@environmentId", Value = environmentId, Type = SqlDbType.UniqueIdentifier },
                new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
            };

            InsertBroadcastMessage(id, commandText, parameters);
        }

        /// <summary>
        /// Records a business-rules policy operation with policy name and version, then broadcasts
        /// it. Parameters are added with AddWithValue, so their SQL types are inferred from the CLR
        /// values rather than declared.
        /// </summary>
        internal static void ManageAuditRulesOperation(BizTalkEnvironmentSetting environment, string domainName, string userName, string policyName, string policyVersion, RuleAuditOperation operation)
        {
            var createdDate = Helper.GetTimeStamp();
            var queryBuilder = new StringBuilder();
            string id = Guid.NewGuid().ToString();
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand())
                {

                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    // The table name is written directly in the text rather than taken from
                    // SqlTableNames. Changing that constant would not move this insert.
                    sqlCommand.CommandText = @"INSERT into [selvetro_governance_rules] ([Id],[EnvironmentId],[DomainName],[UserName],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime]) 
                                            VALUES (@id, @enviromentid, @domainName, @userName, @policyName, @policyVersion, @operation, @activityDateTime )";
                    // The stored row gets its own new Guid. The local id is used only in the
                    // broadcast parameters, so the audit row and the broadcast row carry different
                    // ids.
                    sqlCommand.Parameters.AddWithValue("@id", Guid.NewGuid());
                    sqlCommand.Parameters.AddWithValue("@enviromentid", environment.id);
                    sqlCommand.Parameters.AddWithValue("@domainName", domainName);
                    sqlCommand.Parameters.AddWithValue("@userName", userName);
                    sqlCommand.Parameters.AddWithValue("@policyName", policyName);
                    sqlCommand.Parameters.AddWithValue("@policyVersion", policyVersion);
                    sqlCommand.Parameters.AddWithValue("@operation", operation.ToString());
                    sqlCommand.Parameters.AddWithValue("@activityDateTime", createdDate);
                    sqlCommand.ExecuteNonQuery();
                }
            }

            //Broadcast the event
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup]) ");
            queryBuilder.Append("VALUES (@user, @environmentId,  @message, @timestamp,@auditGroup)");
            // This template uses @timestamp in lower case, and the parameter list below uses the
            // same spelling.
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message);

            BroadcastMessageRulesAction action = new BroadcastMessageRulesAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_BusinessRules,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                policyName = policyName,
                policyVersion = policyVersion
            };
            string jsonObject = new JavaScriptSerializer().Serialize(action);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            List<CommandParameter> parameters = new List<CommandParameter>();


            parameters.Add(new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier });
            parameters.Add(new CommandParameter
            {
                Name = "@user",
                Value = domainName + "\\" + userName,
                Type = SqlDbType.VarChar
            });
            parameters.Add(new CommandParameter
            {
                Name = "@environmentId",
                Value = environment.id,
                Type = SqlDbType.UniqueIdentifier
            });
            parameters.Add(new CommandParameter { Name = "@message", Value = jsonObject, Type = SqlDbType.VarChar });
            parameters.Add(new CommandParameter { Name = "@timestamp", Value = createdDate, Type = SqlDbType.DateTime });
            parameters.Add(new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar });

            InsertBroadcastMessage(id, commandText, parameters);


        }

        /// <summary>
        /// Returns one page of business-rules audit entries for the environment, with policy name
        /// and version. The outer query has no ORDER BY clause, unlike the other readers.
        /// </summary>
        internal static RulesAuditCollection GetRulesAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
            int rowPerPage, int pageNumber)
        {
            string commandText;
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;
            if (string.IsNullOrEmpty(whereClause))
            {
                // Same page window as elsewhere. @RowsPerPage = 20 and @PageNumber = 1 select
                // RowNum 1 through 20, numbered by ActivityDateTime descending.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                           "SELECT [DomainName],[UserName],[ImageUrl],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime] " +
                                           "FROM    " +
                                           "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[PolicyName],GAA.[PolicyVersion],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                            "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum " +
                                            "FROM {2} GAA LEFT JOIN {3} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId) AS GA " +
                                           "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber)"
                                           ,
                      rowPerPage, pageNumber, SqlTableNames.selvetro_governance_rules, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                whereClause = whereClause.Replace("[UserName]", "GAA.DomainName+ '\\'+ GAA.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                          "SELECT [DomainName],[UserName],[ImageUrl],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime]" +
                                          "FROM    " +
                                          "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[PolicyName],GAA.[PolicyVersion],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum " +
                                           "FROM {2} GAA LEFT JOIN {3} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId and {4}) AS GA " +
                                          "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber)"
                                          , rowPerPage, pageNumber, SqlTableNames.selvetro_governance_rules, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var rulesAuditCollection = new RulesAuditCollection();
            // Operation is parsed as a RuleAuditOperation. ManageAuditRulesOperation stores
            // operation.ToString(), so rows written there parse back as long as the enum member
            // still exists.
            rulesAuditCollection.AddRange(from DataRow dr in auditData.Rows
                                          select new RulesAudit()
                                          {
                                              policyName = Convert.ToString(dr["PolicyName"]),
                                              policyVersion = Convert.ToString(dr["PolicyVersion"]),
                                              auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                              domainName = Convert.ToString(dr["DomainName"]),
                                              operation =
                                                  (RuleAuditOperation)
                                                      Enum.Parse(typeof(RuleAuditOperation),
                                                          Convert.ToString(dr["Operation"])),
                                              userName = Convert.ToString(dr["UserName"]),
                                              userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                          });
            return rulesAuditCollection;
        }

        /// <summary>
        /// Records a tracking-manager change, including the category, artifact and tracking events,
        /// then broadcasts it. The broadcast's ApplicationName column receives the name argument.
        /// </summary>
        internal static void ManageTrackingManagerOperation(BizTalkEnvironmentSetting environment, string domainName,
        string userName, TrackingManagerAuditOperation operation, string trackingEvents, string name, TrackingManagerAuditCategory auditCategory, string artifactName, TrackingManagerAuditArtifactType artifactType)
        {
            string commandText = "INSERT INTO " + SqlTableNames.selvetro_governance_TrackingManager +
                   " ([Id],[EnvironmentId],[DomainName],[UserName],[AuditCategory],[Name],[ArtifactName],[ArtifactType],[TrackingEvent],[Operation],[ActivityDateTime]) " +
                   "VALUES (@id,@environmentId,@domainName,@userName,@auditCategory,@name,@artifactName,@artifactType,@trackingEvent,@operation,@activityDateTime) ";


            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environment.id;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@auditCategory", SqlDbType.NVarChar);
                    // Enum values go into NVarChar parameters here. The stored text must parse
                    // back as the matching enum in GetTrackingManagerAuditData, or that read
                    // fails.
                    sqlCommand.Parameters["@auditCategory"].Value = auditCategory;

                    sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@name"].Value = name;

                    sqlCommand.Parameters.Add("@artifactName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@artifactName"].Value = artifactName;

                    sqlCommand.Parameters.Add("@artifactType", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@artifactType"].Value = artifactType;

                    sqlCommand.Parameters.Add("@trackingEvent", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@trackingEvent"].Value = trackingEvents;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@operation"].Value = operation;

                    sqlCommand.Parameters.Add("@activityDateTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityDateTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }
            }
            //Broadcast the event
            var commandTextForBroadCast = "INSERT INTO " + SqlTableNames.selvetro_broadcast_Message + " ([User],[EnvironmentId],[ApplicationName],[Message],[TimeStamp],[AuditGroup]) VALUES (@user, @environmentId, @applicationName, @message, @timeStamp,@auditGroup)";

            // Enum fields are serialized as their names through Convert.ToString. TrackingEvent
            // carries the trackingEvents string unchanged.
            var jsonObject = new BroadcastTrackingManagerAction()
            {
                Type = Utility.BroadcastTypes.selvetro_broadcast_TrackingManager,
                Environment = environment.name,
                Operation = Convert.ToString(operation),
                Text = "",
                ArtifactType = Convert.ToString(artifactType),
                ArtifactName = artifactName,
                AuditCategory = Convert.ToString(auditCategory),
                TrackingEvent = trackingEvents,
                Name = name
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            AuditGroup auditGroup = AuditGroup.BizTalk;

            // The audit id and timestamp are shared with the broadcast row. Both GUID-typed values
            // must be GUID strings for InsertBroadcastMessage.
            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar },
                    new CommandParameter { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@applicationName", Value = name, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            InsertBroadcastMessage(id, commandTextForBroadCast, parameters);
        }

        /// <summary>
        /// Writes a general audit-history row for RenreTro's own configuration changes, then
        /// broadcasts it under AuditGroup.RenreTro. Rows that are not tied to one environment are
        /// stored with the all-zero GUID as EnvironmentId. GetAuditData and the UserAccessPolicy
        /// count include those rows for every environment.
        /// </summary>
        internal static void ManageAuditData(BizTalkEnvironmentSetting environmentSetting, string domainName,
           string userName, GovernanceAuditType auditType, RenreTroAuditOperation operation,
           string name, string type, string artifactType, string artifactName, string configuration,
           string comment, string broadcastType)
        {

            var queryBuilder = new StringBuilder();
            string environmentId = string.Empty;

            // Custom-profile changes, or calls with no environment, fall back to Guid.Empty's
            // text. This keeps the value a parseable GUID for the broadcast insert.
            if (type != UserAccessPolicyType.ManageCustomProfiles.ToString() && environmentSetting != null)
                environmentId = environmentSetting.id;
            else
            {
                Guid emptyGuid = Guid.Empty;
                environmentId = emptyGuid.ToString();
            }


            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([Id],[EnvironmentId],[DomainName],[UserName],[AuditType],[Operation],[ResourceName],[ResourceType],[ArtifactType],[ArtifactName],[Configuration],[Comment],[ActivityDateTime]) ");
            queryBuilder.Append("VALUES (@id, @environmentId,@domainName,@userName,@auditType,@operation,@name,@type,@artifactType,@artifactName,@config,@comment,@activityTime) ");
            // Only {0} is used. It is filled with the audit history table, which GetAuditData and
            // several count cases read back.
            string commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_audit_History);

            string id = Guid.NewGuid().ToString();
            DateTime auditDateTime = Helper.GetTimeStamp();

            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (SqlCommand sqlCommand = new SqlCommand(commandText))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    sqlCommand.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    sqlCommand.Parameters["@id"].Value = SqlGuid.Parse(id);

                    sqlCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
                    sqlCommand.Parameters["@environmentId"].Value = environmentId;

                    sqlCommand.Parameters.Add("@domainName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@domainName"].Value = domainName;

                    sqlCommand.Parameters.Add("@userName", SqlDbType.VarChar);
                    sqlCommand.Parameters["@userName"].Value = userName;

                    sqlCommand.Parameters.Add("@auditType", SqlDbType.VarChar);
                    // auditType is the enum itself. GetAuditData compares the column with
                    // auditType.ToString(), so the stored text has to be the member name for its
                    // rows to be found.
                    sqlCommand.Parameters["@auditType"].Value = auditType;

                    sqlCommand.Parameters.Add("@operation", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@operation"].Value = operation.ToString();

                    sqlCommand.Parameters.Add("@name", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@name"].Value = name;

                    sqlCommand.Parameters.Add("@type", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@type"].Value = type;

                    sqlCommand.Parameters.Add("@artifactType", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@artifactType"].Value = artifactType;

                    sqlCommand.Parameters.Add("@artifactName", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@artifactName"].Value = artifactName;

                    sqlCommand.Parameters.Add("@config", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@config"].Value = configuration;

                    sqlCommand.Parameters.Add("@comment", SqlDbType.NVarChar);
                    sqlCommand.Parameters["@comment"].Value = comment;

                    sqlCommand.Parameters.Add("@activityTime", SqlDbType.DateTime);
                    sqlCommand.Parameters["@activityTime"].Value = auditDateTime;

                    sqlCommand.ExecuteNonQuery();
                }
                sqlConnection.Close();
            }

            // Broadcast the event
            queryBuilder = new StringBuilder();
            queryBuilder.Append("INSERT INTO {0} ");
            queryBuilder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup])");
            queryBuilder.Append("VALUES (@user, @environmentId, @message, @timeStamp,@auditGroup)");
            commandText = string.Format(queryBuilder.ToString(), SqlTableNames.selvetro_broadcast_Message);

            // A new id is generated for the broadcast, so this broadcast row and the history row
            // do not share an id.
            id = Guid.NewGuid().ToString();
            var jsonObject = new BroadcastRenreTroAction()
            {
                Type = broadcastType,
                Environment = "",
                Operation = operation.ToString(),
                Text = "",
                ArtifactType = artifactType,
                ArtifactName = artifactName,
                Configuration = configuration,
                Comment = comment,
                ResourceName = name,
                ResourceType = type
            };
            string strJsonObject = new JavaScriptSerializer().Serialize(jsonObject);

            string user = domainName + "\\" + userName;

            // RenreTro is used here, while the BizTalk-side writers use BizTalk.
            // GetAuditArtifactsCount picks the group by audit type to count these rows separately.
            AuditGroup auditGroup = AuditGroup.RenreTro;

            var parameters = new List<CommandParameter>
                {
                    new CommandParameter { Name = "@id", Value = id, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@user", Value = user, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@environmentId", Value = environmentId, Type = SqlDbType.UniqueIdentifier },
                    new CommandParameter { Name = "@message", Value = strJsonObject, Type = SqlDbType.NVarChar },
                    new CommandParameter { Name = "@timeStamp", Value = auditDateTime, Type = SqlDbType.DateTime },
                    new CommandParameter { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar }
                };

            InsertBroadcastMessage(id, commandText, parameters);
        }

        /// <summary>
        /// Returns one page of audit-history rows of a single audit type. The page covers the given
        /// environment plus the rows stored under the all-zero GUID, newest first. Every column is
        /// returned as a string, with NULLs becoming empty strings and a missing image becoming the
        /// default avatar.
        /// </summary>
        internal static RenreTroAuditCollection GetAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter,
           int rowPerPage, int pageNumber, GovernanceAuditType auditType)
        {
            string commandText;

            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;

            var emptyGuid = Guid.Empty;

            if (string.IsNullOrEmpty(whereClause))
            {
                // The OR condition brings in environment-independent rows from ManageAuditData. A
                // custom-profile change therefore shows up on every environment's history page.
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[Configuration],[Comment],[AuditType],[Operation],[ArtifactType],[ArtifactName],[ResourceName],[ResourceType],[ActivityDateTime] " +
                                            "FROM    " +
                                            "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[Configuration],GAA.[Comment],GAA.[AuditType],GAA.[Operation],GAA.[ArtifactType],GAA.[ArtifactName],GAA.[ResourceName],GAA.[ResourceType],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM {2} GAA LEFT JOIN {3} UP on (GAA.UserName = UP.UserOrRoleName ) WHERE (GAA.[EnvironmentId] = @environmentId OR [EnvironmentId]=@emptyGuid) AND GAA.[AuditType]=@auditType) AS GA " +
                                            "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                            "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {

                whereClause = whereClause.Replace("[UserName]", "GAA.DomainName+ '\\'+ GAA.UserName");
                commandText = string.Format("DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};" +
                                            "SELECT [DomainName],[UserName],[ImageUrl],[Configuration],[Comment],[AuditType],[Operation],[ArtifactType],[ArtifactName],[ResourceName],[ResourceType],[ActivityDateTime] " +
                                            "FROM    " +
                                            "(SELECT GAA.[DomainName],GAA.[UserName],GAA.[Configuration],GAA.[Comment],GAA.[AuditType],GAA.[Operation],GAA.[ArtifactType],GAA.[ArtifactName],GAA.[ResourceName],GAA.[ResourceType],GAA.[ActivityDateTime],UP.[ImageUrl],ROW_NUMBER() " +
                                           "OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM {2} GAA LEFT JOIN {3} UP on (GAA.UserName = UP.UserOrRoleName ) WHERE (GAA.[EnvironmentId] = @environmentId OR [EnvironmentId]=@emptyGuid) AND GAA.[AuditType]=@auditType and {4}) AS GA " +
                                            "WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber) " +
                                            "Order by ActivityDateTime Desc", rowPerPage, pageNumber, SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            var sqlCommand = new SqlCommand(commandText);
            sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            // Guid.Empty is passed as a parameter rather than a literal. It matches the text
            // ManageAuditData stores when no environment applies.
            sqlCommand.Parameters.Add("@emptyGuid", SqlDbType.UniqueIdentifier);
            sqlCommand.Parameters["@emptyGuid"].Value = new SqlGuid(emptyGuid);

            sqlCommand.Parameters.Add("@auditType", SqlDbType.VarChar);
            sqlCommand.Parameters["@auditType"].Value = auditType.ToString();

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable auditData = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            var renreTroAuditCollection = new RenreTroAuditCollection();

            // Every field goes through the IsNullOrEmpty guard. Because Convert.ToString already
            // maps DBNull to an empty string, the guard yields the same text for present values
            // and an empty string for missing ones.
            foreach (DataRow dr in auditData.Rows)
            {
                var renreTroAudit = new RenreTroAudit()
                {

                    configuration = string.IsNullOrEmpty(Convert.ToString(dr["Configuration"])) ? string.Empty : Convert.ToString(dr["Configuration"]),
                    auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                    auditType = string.IsNullOrEmpty(Convert.ToString(dr["AuditType"])) ? string.Empty : Convert.ToString(dr["AuditType"]),
                    domainName = string.IsNullOrEmpty(Convert.ToString(dr["DomainName"])) ? string.Empty : Convert.ToString(dr["DomainName"]),
                    userName = string.IsNullOrEmpty(Convert.ToString(dr["UserName"])) ? string.Empty : Convert.ToString(dr["UserName"]),
                    artifactType = string.IsNullOrEmpty(Convert.ToString(dr["ArtifactType"])) ? string.Empty : Convert.ToString(dr["ArtifactType"]),
                    artifactName = string.IsNullOrEmpty(Convert.ToString(dr["ArtifactName"])) ? string.Empty : Convert.ToString(dr["ArtifactName"]),
                    operation = string.IsNullOrEmpty(Convert.ToString(dr["Operation"])) ? string.Empty : Convert.ToString(dr["Operation"]),
                    resourceName = string.IsNullOrEmpty(Convert.ToString(dr["ResourceName"])) ? string.Empty : Convert.ToString(dr["ResourceName"]),
                    resourceType = string.IsNullOrEmpty(Convert.ToString(dr["ResourceType"])) ? string.Empty : Convert.ToString(dr["ResourceType"]),
                    comment = string.IsNullOrEmpty(Convert.ToString(dr["Comment"])) ? string.Empty : Convert.ToString(dr["Comment"]),
                    userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                };

                renreTroAuditCollection.Add(renreTroAudit);
            }
            return renreTroAuditCollection;
        }
        /// <summary>
        /// Looks up a notification channel's display name by id. The query must return at least one
        /// row: with no match, Rows[0] throws IndexOutOfRangeException, and an invalid channelId
        /// throws FormatException in SqlGuid before the query.
        /// </summary>
        public static string GetChannelName(string channelId)
        {
            SqlCommand getChannelNameCommand = new SqlCommand(string.Format("SELECT [ChannelName] FROM {0} WHERE [ChannelId]=@channelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel));
            getChannelNameCommand.Parameters.Add("@channelId", SqlDbType.UniqueIdentifier);
            getChannelNameCommand.Parameters["@channelId"].Value = new SqlGuid(channelId);
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable getChannelNameResult = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, getChannelNameCommand);
            return Convert.ToString(getChannelNameResult.Rows[0]["ChannelName"]);
        }

        /// <summary>
        /// Returns the total number of audit entries for an audit type, environment and optional
        /// filter. It feeds paging alongside the Get…AuditData methods. Each case counts over the
        /// same table and join as the matching reader, so a mismatch in conditions would make page
        /// counts disagree with page contents.
        /// </summary>
        internal static long? GetAuditArtifactsCount(GovernanceAuditType auditType, BizTalkEnvironmentSetting environment, CompositeFilter filter)
        {
            var databaseManager = new DatabaseManager();
            string commandText;
            var emptyGuid = Guid.Empty;
            // BizTalkActivities counts broadcast rows in the BizTalk group. Every other type uses
            // the RenreTro group, which only the RenreTroActivities case reads.
            AuditGroup auditGroup = auditType == GovernanceAuditType.BizTalkActivities ? AuditGroup.BizTalk : AuditGroup.RenreTro;
            string connectionString = RenreTroConnectionString;

            // With at least one NT-service permission, the filter gets the same ServerType
            // narrowing as GetServerAuditData. Without either permission the filter is left as
            // given and the count still runs, while GetServerAuditData returns an empty page.
            if (auditType == GovernanceAuditType.Server)
            {
                //If user does not have access to NT service manage, then no need to serve them server audit data itself.
                if (IdentityHelper.GetUserAccessPolicy(environment).canManageBizTalkNTServices || IdentityHelper.GetUserAccessPolicy(environment).canManageSQLNTServices)
                {
                    filter = GetServerAuditFilter(environment, filter);
                }
            }

            // Same in-place UTC conversion as the readers, so the caller's filter is changed here
            // too.
            CompositeFilter filterWithUTCtime = SetDateTime(filter);
            var whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filterWithUTCtime) : string.Empty;
            // Unlike the readers, the count texts do not rewrite [UserName] into the
            // DomainName\UserName form. A user-name filter is applied to the raw fragment.
            switch (auditType)
            {
                case GovernanceAuditType.Application:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAA.[ApplictionName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId", SqlTableNames.selvetro_governance_Application, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAA.[ApplictionName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND {2}", SqlTableNames.selvetro_governance_Application, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                case GovernanceAuditType.ServiceInstance:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAS.[ServiceName]) FROM {0} GAS LEFT JOIN {1} UP on GAS.UserName = UP.UserOrRoleName WHERE GAS.[EnvironmentId] = @environmentId", SqlTableNames.selvetro_governance_ServiceInstance, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAS.[ServiceName]) FROM {0} GAS LEFT JOIN {1} UP on GAS.UserName = UP.UserOrRoleName WHERE GAS.[EnvironmentId] = @environmentId AND {2}", SqlTableNames.selvetro_governance_ServiceInstance, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                case GovernanceAuditType.HostInstance:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT COUNT(GAH.[HostName]) FROM {0} GAH LEFT JOIN {1} UP on  GAH.UserName = UP.UserOrRoleName WHERE GAH.[EnvironmentId] = @environmentId", SqlTableNames.selvetro_governance_HostInstance, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT COUNT(GAH.[HostName]) FROM {0} GAH LEFT JOIN {1} UP on  GAH.UserName = UP.UserOrRoleName WHERE GAH.[EnvironmentId] = @environmentId AND {2}", SqlTableNames.selvetro_governance_HostInstance, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                // ESB counts are filtered by EnvironmentId, whereas GetESBAuditData pages over the
                // whole table. The count runs on the main connection string.
                case GovernanceAuditType.ESBData:
                    GetEsbExceptionDbConnectionString(environment.id);
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = "select  COUNT(*) from " + SqlTableNames.selvetro_governance_ESBException + "  where [EnvironmentId]=@environmentId";
                    }
                    else
                    {
                        commandText = "select  COUNT(*) from " + SqlTableNames.selvetro_governance_ESBException + "  where [EnvironmentId]=@environmentId AND " + whereClause;
                    }
                    connectionString = RenreTroConnectionString;
                    break;
                // The base text always ends with a trailing space, so appending " AND fragment"
                // keeps the syntax valid.
                case GovernanceAuditType.RuleInstance:
                    commandText = String.Format(@"SELECT COUNT(*) FROM {0} rules
                                          LEFT JOIN {1} userProfile on rules.UserName = userProfile.UserOrRoleName
                                          WHERE rules.[EnvironmentId] = @environmentId ", SqlTableNames.selvetro_governance_rules, SqlTableNames.selvetro_admin_UserProfile);
                    if (!string.IsNullOrEmpty(whereClause))
                    {
                        commandText = commandText + string.Format(" AND {0}", whereClause);
                    }
                    break;
                // The filter is not applied to broadcast-message counts. Only environment and
                // audit group restrict them.
                case GovernanceAuditType.BizTalkActivities:
                    commandText = string.Format("SELECT Count(*) FROM {0}  WHERE [EnvironmentId] = @environmentId AND [AuditGroup]=@auditGroup", SqlTableNames.selvetro_broadcast_Message);
                    connectionString = RenreTroConnectionString;
                    break;
                case GovernanceAuditType.Server:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT COUNT(GAH.[ServiceName]) FROM {0} GAH LEFT JOIN {1} UP on  GAH.UserName = UP.UserOrRoleName WHERE GAH.[EnvironmentId] = @environmentId", SqlTableNames.selvetro_governance_Server, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT COUNT(GAH.[ServiceName]) FROM {0} GAH LEFT JOIN {1} UP on  GAH.UserName = UP.UserOrRoleName WHERE GAH.[EnvironmentId] = @environmentId AND {2}", SqlTableNames.selvetro_governance_Server, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                // Alarm, SecureSQLQuery, ArtifactsMapping and License all count history rows of
                // their own audit type in the given environment only, excluding all-zero GUID
                // rows.
                case GovernanceAuditType.Alarm:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND {2} AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                case GovernanceAuditType.SecureSQLQuery:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND {2} AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                case GovernanceAuditType.ArtifactsMapping:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND {2} AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                case GovernanceAuditType.License:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile);
                    }
                    else
                    {
                        commandText = string.Format("SELECT Count(GAA.[ResourceName]) FROM {0} GAA LEFT JOIN {1} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND {2} AND GAA.[AuditType]=@auditType", SqlTableNames.selvetro_audit_History, SqlTableNames.selvetro_admin_UserProfile, whereClause);
                    }
                    break;
                // Only UserAccessPolicy includes the all-zero GUID rows alongside the environment.
                // This matches the reader query in GetAuditData.
                case GovernanceAuditType.UserAccessPolicy:
                    if (string.IsNullOrEmpty(whereClause))
                    {
                        commandText = "SELECT Count(GAA.[ResourceName]) FROM " + SqlTableNames.selvetro_audit_History + " GAA LEFT JOIN " + SqlTableNames.selvetro_admin_UserProfile + " UP on GAA.UserName = UP.UserOrRoleName WHERE (GAA.[EnvironmentId] = @environmentId OR GAA.[EnvironmentId] =@emptyGuid)AND GAA.[AuditType]=@auditType";
                    }
                    else
                    {
                        commandText = "SELECT Count(GAA.[ResourceName]) FROM " + SqlTableNames.selvetro_audit_History + " GAA LEFT JOIN " + SqlTableNames.selvetro_admin_UserProfile + " UP on GAA.UserName = UP.UserOrRoleName WHERE(GAA.[EnvironmentId] = @environmentId OR GAA.[EnvironmentId] =@emptyGuid) AND " + whereClause + " AND GAA.[AuditType]=@auditType";
                    }
                    break;
                // Counts broadcast rows written under AuditGroup.RenreTro for the environment.
                // These rows come from ManageAuditData.
                case GovernanceAuditType.RenreTroActivities:
                    commandText = String.Format(@"SELECT Count(*) FROM {0}  WHERE [EnvironmentId] = @environmentId AND [AuditGroup] = @auditGroup", SqlTableNames.selvetro_broadcast_Message);
                    connectionString = RenreTroConnectionString;
                    break;
                // Any audit type without a case, for example a newly added enum member, throws
                // ArgumentOutOfRangeException. Such a type has no count until a case is added.
                default:
                    throw new ArgumentOutOfRangeException("auditType");
            }

            var sqlCommand = new SqlCommand(commandText);
            // The condition lists every case that can reach this point, since default has already
            // thrown. Each command therefore gets all four parameters, including those its text
            // does not use. environment.id is parsed by SqlGuid here for every type.
            if (auditType == GovernanceAuditType.Application || auditType == GovernanceAuditType.ServiceInstance || auditType == GovernanceAuditType.HostInstance || auditType == GovernanceAuditType.ESBData || auditType == GovernanceAuditType.RuleInstance || auditType == GovernanceAuditType.BizTalkActivities || auditType == GovernanceAuditType.Server || auditType == GovernanceAuditType.Alarm || auditType == GovernanceAuditType.SecureSQLQuery || auditType == GovernanceAuditType.ArtifactsMapping || auditType == GovernanceAuditType.License || auditType == GovernanceAuditType.UserAccessPolicy || auditType == GovernanceAuditType.RenreTroActivities)
            {
                sqlCommand.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

                sqlCommand.Parameters.Add("@emptyGuid", SqlDbType.UniqueIdentifier);
                sqlCommand.Parameters["@emptyGuid"].Value = new SqlGuid(emptyGuid);

                sqlCommand.Parameters.Add("@auditType", SqlDbType.NVarChar);
                sqlCommand.Parameters["@auditType"].Value = auditType.ToString();

                sqlCommand.Parameters.Add("@auditGroup", SqlDbType.NVarChar);
                sqlCommand.Parameters["@auditGroup"].Value = auditGroup;
            }

            // COUNT returns a number, so the result is converted to a long. Convert.ToInt64 maps a
            // null scalar to 0, so the nullable return is given a value on every path that reaches
            // here.
            return Convert.ToInt64(databaseManager.ExecuteScalar(connectionString, sqlCommand));
        }


        /// <summary>
        /// Executes a prepared broadcast insert on its own connection. Parameters are built from
        /// the CommandParameter list, so the caller controls names, types and values. Every entry
        /// typed UniqueIdentifier must carry a string GUID: the value is cast to string and parsed
        /// with SqlGuid.Parse, so a Guid object, null or malformed text throws before the insert
        /// runs.
        /// </summary>
        public static void InsertBroadcastMessage(string auditId, string insertQuery, List<CommandParameter> parameters)
        {
            using (var sqlConnection = new SqlConnection(RenreTroConnectionString))
            {
                sqlConnection.Open();
                using (var sqlCommand = new SqlCommand(insertQuery))
                {
                    sqlCommand.CommandType = CommandType.Text;
                    sqlCommand.Connection = sqlConnection;

                    // Parameters are added in list order. Each name must match a placeholder in
                    // insertQuery, or SQL Server reports an undeclared variable when the statement
                    // executes.
                    foreach (var item in parameters)
                    {
                        sqlCommand.Parameters.Add(item.Name, item.Type);
                        // Non-GUID values are passed through unchanged. The SqlDbType set above
                        // decides how ADO.NET converts them, such as an AuditGroup enum into
                        // NVarChar.
                        if (item.Type == SqlDbType.UniqueIdentifier)
                            sqlCommand.Parameters[item.Name].Value = SqlGuid.Parse((string)item.Value);
                        else
                            sqlCommand.Parameters[item.Name].Value = item.Value;
                    }

                    sqlCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Rewrites each ActivityDateTime descriptor's value as UTC text in the form
        /// yyyy-MM-ddTHH:mm:ss, changing the caller's filter object. The same reference comes back,
        /// and null stays null. Calling it twice on the same filter converts the already converted
        /// text again.
        /// </summary>
        internal static CompositeFilter SetDateTime(CompositeFilter filter)
        {
            // The null test guards only the loop. A non-null filter with a null descriptor
            // collection would throw in foreach.
            if (filter != null)
            foreach (var item1 in filter.filterDescriptorCollection)
            {
                if (item1.member == "ActivityDateTime")
                {
                    DateTime dateTime = Helper.ConvertDateTimeToBizTalkDb(item1.value);
                    dateTime = dateTime.ToUniversalTime();
                    // A fixed format with no fractional seconds and no offset. SQL Server can read
                    // it as a date literal, and precision below one second is dropped.
                    string formattedDateTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss");
                    item1.value = formattedDateTime;
                }
            }
            // The return value is the same object as the input. Callers that keep both references
            // see identical descriptors.
            return filter;
        }

        /// <summary>
        /// Returns the stored profile image URL for a domain and user, used by GetESBAuditData per
        /// row. IsNull turns a NULL image into an empty string. The lookup matches on both
        /// DomainName and UserOrRoleName, unlike the reader joins, which match on user name only.
        /// </summary>
        internal string GetUserImageURL(string domainName, string userName)
        {

            // The table name is written literally here rather than taken from SqlTableNames, so
            // this lookup follows that exact name.
            string sqlQuery = "select IsNull(ImageUrl,'') from selvetro_admin_UserProfile  where DomainName=@domainName and UserOrRoleName = @userRole";
            DatabaseManager databaseManager = new DatabaseManager();
            var sqlCommandForCheckProfileExists = new SqlCommand(sqlQuery);
            sqlCommandForCheckProfileExists.Parameters.Add("@domainName", SqlDbType.VarChar);
            sqlCommandForCheckProfileExists.Parameters["@domainName"].Value = domainName;
            sqlCommandForCheckProfileExists.Parameters.Add("@userRole", SqlDbType.VarChar);
            sqlCommandForCheckProfileExists.Parameters["@userRole"].Value = userName;
            // Convert.ToString maps a null scalar, when no profile row exists, to an empty string.
            // Callers treat empty as "use the default avatar".
            return Convert.ToString(databaseManager.ExecuteScalar(RenreTroConnectionString, sqlCommandForCheckProfileExists));
        }
    }
}
