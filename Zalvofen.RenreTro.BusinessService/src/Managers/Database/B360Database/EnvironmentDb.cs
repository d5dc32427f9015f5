/*
 * Reads and writes the product database's environments, monitored-server lists, application
 * groups, licence activations and tracking-counter flags. Most members build a parameterised
 * SqlCommand against a table named by SqlTableNames and run it through a new DatabaseManager with
 * the shared connection string. The readers share one pattern: a private Read helper takes a WHERE
 * fragment and the values for its parameters, runs the query and maps each DataRow to an entity,
 * returning an empty list when no table comes back; single-item getters take FirstOrDefault of
 * that list. GUID ids are bound as UniqueIdentifier through SqlGuid, so an id string that is not a
 * GUID throws before any SQL runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// The product database's environments, monitored servers, application groups, licence activations and
    /// tracking-metric settings. The flow, analytics, external-integration and user-access members are those of
    /// part 033's V2 EnvironmentDb (compiled into this assembly), which this class extends.
    /// </summary>
    public class EnvironmentDb : V2.Managers.B360Database.EnvironmentDb
    {
        /// <summary>
        /// Used to store Bizalk 360 database connection string
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Calls the inherited DeleteFlow once per uid, in list order, for the same environment; an
        /// empty list does nothing, and a null list throws when the foreach starts.
        /// </summary>
        internal void DeleteFlows(string environmentId, List<string> flowUids)
        {
            foreach (var flowUid in flowUids)
            {
                DeleteFlow(environmentId, flowUid);
            }
        }

        #region Environments

        /// <summary>
        /// Active environments in their Sequence order.
        /// </summary>
        public static BizTalkEnvironmentSettings GetConfiguredEnvironments(bool addChildsInResult)
        {
            // An empty filter and a null id add no condition and no parameter, so the result holds
            // every active environment.
            return ReadEnvironments(string.Empty, null);
        }

        /// <summary>
        /// Active environments in their Sequence order.
        /// </summary>
        public static BizTalkEnvironmentSettings GetConfiguredEnvironmentsLite(bool addChildsInResult)
        {
            return ReadEnvironments(string.Empty, null);
        }

        /// <summary>
        /// One environment by id, or null when there is no such active environment.
        /// </summary>
        public static BizTalkEnvironmentSetting GetConfiguredEnvironment(string environmentId)
        {
            // The fragment starts with " AND" because ReadEnvironments appends it directly after
            // the IsActive condition; the non-null id makes the helper bind @environmentId, which
            // the fragment uses. An unknown or inactive id gives an empty list, so FirstOrDefault
            // returns null.
            return ReadEnvironments(" AND BE.[EnvironmentId] = @environmentId", environmentId).FirstOrDefault();
        }

        private static BizTalkEnvironmentSettings ReadEnvironments(string filter, string environmentId)
        {
            // The LEFT JOIN keeps environments that have no licence-activation row, and rows are
            // returned in the Sequence column's order; string.Format also inserts the table names
            // and the filter text.
            var command = new SqlCommand(string.Format("SELECT BE.[EnvironmentId], BE.[Name], BE.[BizTalkMgmtSqlInstance], BE.[BizTalkMgmtDb], BE.[LicenseKey], BE.[ColorCode], LA.[EnvironmentId] AS ActivationId " +
                                                       "FROM {0} BE LEFT JOIN {1} LA ON BE.[EnvironmentId] = LA.[EnvironmentId] WHERE BE.[IsActive] = 'true'{2} ORDER BY BE.[Sequence]",
                                                       SqlTableNames.selvetro_admin_BizTalkEnvironment, SqlTableNames.selvetro_admin_LicenseActivation, filter));
            // The parameter is added only when an id is supplied, which keeps the SQL text and the
            // parameter collection in step with the caller's filter.
            if (environmentId != null)
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            }
            var environments = new BizTalkEnvironmentSettings();
            var table = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, command);
            // When the query yields no table, the caller gets an empty collection rather than
            // null.
            if (table == null) return environments;
            foreach (DataRow row in table.Rows)
            {
                // Because of the LEFT JOIN, ActivationId is DBNull when the environment has no
                // activation row. For example, an environment with a stored key but no activation
                // comes back with isLicenseActive false, and one with an activation row comes back
                // true.
                environments.Add(new BizTalkEnvironmentSetting
                {
                    id = Convert.ToString(row["EnvironmentId"]),
                    name = Convert.ToString(row["Name"]),
                    mgmtDbSqlInstanceName = Convert.ToString(row["BizTalkMgmtSqlInstance"]),
                    mgmtDbName = Convert.ToString(row["BizTalkMgmtDb"]),
                    licenseKey = Convert.ToString(row["LicenseKey"]),
                    colorCode = Convert.ToString(row["ColorCode"]),
                    isLicenseActive = row["ActivationId"] != DBNull.Value,
                    isEnvironmentAvailable = true
                });
            }
            return environments;
        }

        #endregion

        #region Monitored servers

        /// <summary>
        /// The enabled servers of the environment; an empty server type means every type.
        /// </summary>
        public static MoniteredServersList GetMoniteredServers(string environmentId, string serverType)
        {
            // The ServerType condition is added to the SQL only when a type is given, so null and
            // "" both return the enabled servers of every type.
            var command = new SqlCommand(string.Format("SELECT [ServerName], [ServerType] FROM {0} WHERE [IsEnabled] = 1 AND [EnvironmentId] = @environmentId" +
                                                       (string.IsNullOrEmpty(serverType) ? string.Empty : " AND [ServerType] = @serverType"), SqlTableNames.selvetro_ev_MonitoredServers));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            // The same test as the SQL text decides whether @serverType is bound, so the parameter
            // exists exactly when the query references it.
            if (!string.IsNullOrEmpty(serverType))
            {
                command.Parameters.AddWithValue("@serverType", serverType);
            }
            var servers = new MoniteredServersList();
            var table = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, command);
            if (table == null) return servers;
            foreach (DataRow row in table.Rows)
            {
                // environmentId is copied from the argument, not read from the row, because the
                // query does not select that column.
                servers.Add(new MoniteredServer { serverName = Convert.ToString(row["ServerName"]), type = Convert.ToString(row["ServerType"]), environmentId = environmentId });
            }
            return servers;
        }

        /// <summary>
        /// Replaces the environment's monitored servers with the given list.
        /// </summary>
        public static void SetMoniteredServers(MoniteredServersList servers, string environmentId)
        {
            // One DatabaseManager runs the delete and every insert, all inside the scope below.
            var databaseManager = new DatabaseManager();
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // The delete comes first, so the environment ends up with exactly the given
                // servers; servers missing from the new list are removed rather than disabled.
                var delete = new SqlCommand(string.Format("DELETE FROM {0} WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_ev_MonitoredServers));
                delete.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
                databaseManager.ExecuteNonQuery(RenreTroConnectionString, delete);
                // A null list is treated as empty, which leaves the environment with no monitored
                // servers at all.
                foreach (var server in servers ?? new MoniteredServersList())
                {
                    // Each server gets a new command with its own parameters, and every stored row
                    // is marked enabled.
                    var insert = new SqlCommand(string.Format("INSERT INTO {0} ([EnvironmentId], [ServerName], [ServerType], [IsEnabled]) VALUES (@environmentId, @serverName, @serverType, 1)", SqlTableNames.selvetro_ev_MonitoredServers));
                    insert.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
                    insert.Parameters.AddWithValue("@serverName", server.serverName);
                    insert.Parameters.AddWithValue("@serverType", server.type);
                    databaseManager.ExecuteNonQuery(RenreTroConnectionString, insert);
                }
                // Complete is reached only when the delete and every insert have run without
                // throwing; an exception skips it before the scope is disposed.
                scope.Complete();
            }
        }

        #endregion

        #region Application groups

        public static ApplicationGroupList GetApplicationGroups(string environmentId)
        {
            // The lambda binds the parameter that the fragment names; the results come back
            // ordered by GroupName.
            return ReadApplicationGroups("[EnvironmentId] = @environmentId", command => command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId));
        }

        public static ApplicationGroup GetApplicationGroup(int applicationGroupId)
        {
            // Returns null when no group has this id.
            return ReadApplicationGroups("[Id] = @id", command => command.Parameters.AddWithValue("@id", applicationGroupId)).FirstOrDefault();
        }

        internal static ApplicationGroup GetApplicationGroupByEnvironmentId(string environmentId, string groupName)
        {
            // With the results ordered by GroupName and filtered on an exact name, the first match
            // is returned, or null when the environment has no group of that name.
            return ReadApplicationGroups("[EnvironmentId] = @environmentId AND [GroupName] = @groupName", command =>
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
                command.Parameters.AddWithValue("@groupName", groupName);
            }).FirstOrDefault();
        }

        /// <summary>
        /// The filter is inserted right after WHERE, so it must be a complete condition without a
        /// leading AND, and addParameters must bind every parameter that the condition references.
        /// </summary>
        private static ApplicationGroupList ReadApplicationGroups(string filter, Action<SqlCommand> addParameters)
        {
            var command = new SqlCommand(string.Format("SELECT [Id], [EnvironmentId], [GroupName], [Applications] FROM {0} WHERE {1} ORDER BY [GroupName]", SqlTableNames.selvetro_admin_ApplicationGroup, filter));
            addParameters(command);
            var groups = new ApplicationGroupList();
            var table = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, command);
            if (table == null) return groups;
            foreach (DataRow row in table.Rows)
            {
                // Convert.ToString turns a DBNull column into "", which the next step maps to an
                // empty application list instead of trying to deserialise it.
                var applications = Convert.ToString(row["Applications"]);
                groups.Add(new ApplicationGroup
                {
                    id = Convert.ToInt32(row["Id"]),
                    environmentId = Convert.ToString(row["EnvironmentId"]),
                    groupName = Convert.ToString(row["GroupName"]),
                    applicationList = string.IsNullOrEmpty(applications) ? new uapApplicationList() : XmlSerializerHelper.Deserialize<uapApplicationList>(applications)
                });
            }
            return groups;
        }

        /// <summary>
        /// Adds the group when its id is 0, otherwise updates it.
        /// </summary>
        public static bool ManageApplicationGroup(string environmentId, ApplicationGroup applicationGroup, string domainName, string userName)
        {
            // An id of 0 selects INSERT, which lets the database assign the id; any other id
            // selects an UPDATE that must match both id and environment, so a group belonging to
            // another environment is left unchanged and the method returns false.
            var command = new SqlCommand(applicationGroup.id == 0
                ? string.Format("INSERT INTO {0} ([EnvironmentId], [GroupName], [Applications], [LastModifiedBy], [LastModifiedDate]) VALUES (@environmentId, @groupName, @applications, @lastModifiedBy, @lastModifiedDate)", SqlTableNames.selvetro_admin_ApplicationGroup)
                : string.Format("UPDATE {0} SET [GroupName] = @groupName, [Applications] = @applications, [LastModifiedBy] = @lastModifiedBy, [LastModifiedDate] = @lastModifiedDate WHERE [Id] = @id AND [EnvironmentId] = @environmentId", SqlTableNames.selvetro_admin_ApplicationGroup));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            command.Parameters.AddWithValue("@id", applicationGroup.id);
            command.Parameters.AddWithValue("@groupName", applicationGroup.groupName);
            // A null application list is stored as the XML of an empty list, which
            // ReadApplicationGroups reads back as an empty list.
            command.Parameters.AddWithValue("@applications", XmlSerializerHelper.Serialize(applicationGroup.applicationList ?? new uapApplicationList()).OuterXml);
            // For example, domain "CORP" with user "admin" is stored as "CORP\admin"; an empty or
            // null domain stores "admin" alone.
            command.Parameters.AddWithValue("@lastModifiedBy", string.IsNullOrEmpty(domainName) ? userName : domainName + "\\" + userName);
            command.Parameters.AddWithValue("@lastModifiedDate", Helper.GetTimeStamp());
            // Returns true when ExecuteNonQuery gives a count above zero.
            return new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command) > 0;
        }

        internal static bool ManageApplicationGroupImportExport(string environmentId, ApplicationGroup applicationGroup, string domainName, string userName)
        {
            // Runs the same insert-or-update path, with the same id-0 rule and return value.
            return ManageApplicationGroup(environmentId, applicationGroup, domainName, userName);
        }

        public static bool DeleteApplicationGroup(int applicationGroupId)
        {
            // Returns false when the id matched no group, so a repeated delete of the same id
            // yields false.
            var command = new SqlCommand(string.Format("DELETE FROM {0} WHERE [Id] = @id", SqlTableNames.selvetro_admin_ApplicationGroup));
            command.Parameters.AddWithValue("@id", applicationGroupId);
            return new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command) > 0;
        }

        #endregion

        #region Licence

        /// <summary>
        /// Stores the environment's part of the licence key (the second third).
        /// </summary>
        internal static void UpdateLicense(BizTalkEnvironmentSetting environment)
        {
            // Only the LicenseKey column is changed, on the environment row matched by id.
            var command = new SqlCommand(string.Format("UPDATE {0} SET [LicenseKey] = @licenseKey WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_admin_BizTalkEnvironment));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environment.id);
            // A null key is stored as an empty string rather than NULL.
            command.Parameters.AddWithValue("@licenseKey", environment.licenseKey ?? string.Empty);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
        }

        internal static LicenseActivation GetEnvironmentLicense(string environmentId)
        {
            // The filter includes its own WHERE because ReadLicenseActivations appends it directly
            // after the JOIN; FirstOrDefault returns null when the environment has no activation.
            return ReadLicenseActivations(" WHERE LA.[EnvironmentId] = @environmentId", environmentId).FirstOrDefault();
        }

        internal static LicenseActivationList GetLicenseActivations()
        {
            // No filter means all activations, including those of inactive environments, because
            // this query does not check IsActive.
            return ReadLicenseActivations(string.Empty, null);
        }

        private static LicenseActivationList ReadLicenseActivations(string filter, string environmentId)
        {
            // The inner JOIN drops any activation whose environment row does not exist, and takes
            // the environment name from the environment table.
            var command = new SqlCommand(string.Format("SELECT LA.*, BE.[Name] AS EnvironmentName FROM {0} LA JOIN {1} BE ON BE.[EnvironmentId] = LA.[EnvironmentId]{2}",
                                                       SqlTableNames.selvetro_admin_LicenseActivation, SqlTableNames.selvetro_admin_BizTalkEnvironment, filter));
            // The parameter is bound only for a filtered read, matching the filter text that the
            // caller passed.
            if (environmentId != null)
            {
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            }
            var activations = new LicenseActivationList();
            var table = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, command);
            if (table == null) return activations;
            foreach (DataRow row in table.Rows)
            {
                // Enum columns go through ParseEnum, which never throws. The integer and boolean
                // columns use Convert, so a DBNull value in those columns throws instead.
                activations.Add(new LicenseActivation
                {
                    EnvironmentId = Convert.ToString(row["EnvironmentId"]),
                    EnvironmentName = Convert.ToString(row["EnvironmentName"]),
                    LicenseEnvironmentType = ParseEnum<LicenseEnvironmentType>(row["LicenseEnvironmentType"]),
                    LicenseEdition = ParseEnum<LicenseEdition>(row["LicenseEdition"]),
                    CommercialLicenseType = ParseEnum<CommercialLicenseType>(row["CommercialLicenseType"]),
                    LicenseEnterpriseEdition = ParseEnum<LicenseEnterpriseEdition>(row["LicenseEnterpriseEdition"]),
                    ProductLicenseType = ParseEnum<ProductLicenseType>(row["ProductLicenseType"]),
                    LicenseAction = ParseEnum<LicenseAction>(row["LicenseAction"]),
                    OrderNumber = Convert.ToString(row["OrderNumber"]),
                    LicenseCode = Convert.ToString(row["LicenseCode"]),
                    MaxBizTalkServers = Convert.ToInt32(row["MaxBizTalkServers"]),
                    MaxBizTalkApplications = Convert.ToInt32(row["MaxBizTalkApplications"]),
                    ExpiryDate = Convert.ToString(row["ExpiryDate"]),
                    ActivatedDeactivatedDate = Convert.ToString(row["ActivatedDeactivatedDate"]),
                    IsAutoActivate = Convert.ToBoolean(row["IsAutoActivate"]),
                    IsManualActivation = Convert.ToBoolean(row["IsManualActivation"]),
                    LastRequestedBy = Convert.ToString(row["LastRequestedBy"]),
                    LicenseKey = Convert.ToString(row["LicenseKey"])
                });
            }
            return activations;
        }

        /// <summary>
        /// Enum.TryParse here is case-sensitive and accepts member names and numeric text. Any
        /// other text, including the "" that Convert.ToString gives for DBNull, leaves result as
        /// default(T), the value 0; for example "2" parses to the value 2, while an unknown name
        /// gives 0.
        /// </summary>
        private static T ParseEnum<T>(object value) where T : struct
        {
            T result;
            Enum.TryParse(Convert.ToString(value), out result);
            return result;
        }

        internal static void InsertLicenseActivation(BizTalkEnvironmentSetting environment, LicenseActivation licenseActivation, bool isManualActivation)
        {
            // The caller's object is changed, so the flag it holds afterwards matches what was
            // stored.
            licenseActivation.IsManualActivation = isManualActivation;
            // Both statements run in one batch: the delete removes any earlier activation of the
            // environment before the insert, so this path keeps at most one row per environment.
            var command = new SqlCommand(string.Format("DELETE FROM {0} WHERE [EnvironmentId] = @EnvironmentId; " +
                "INSERT INTO {0} ([EnvironmentId],[LicenseEnvironmentType],[LicenseEdition],[CommercialLicenseType],[LicenseEnterpriseEdition],[ProductLicenseType],[LicenseAction],[OrderNumber],[LicenseCode],[MaxBizTalkServers],[MaxBizTalkApplications],[ExpiryDate],[ActivatedDeactivatedDate],[IsAutoActivate],[IsManualActivation],[LastRequestedBy],[LicenseKey]) " +
                "VALUES (@EnvironmentId,@LicenseEnvironmentType,@LicenseEdition,@CommercialLicenseType,@LicenseEnterpriseEdition,@ProductLicenseType,@LicenseAction,@OrderNumber,@LicenseCode,@MaxBizTalkServers,@MaxBizTalkApplications,@ExpiryDate,@ActivatedDeactivatedDate,@IsAutoActivate,@IsManualActivation,@LastRequestedBy,@LicenseKey)",
                SqlTableNames.selvetro_admin_LicenseActivation));
            // The environment id comes from environment.id, not from
            // licenseActivation.EnvironmentId.
            AddLicenseActivationParameters(command, environment, licenseActivation);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
        }

        /// <summary>
        /// Records a deactivation: the stored key part is cleared and the activation details are updated.
        /// </summary>
        internal static void UpdateLicenseActivation(BizTalkEnvironmentSetting environment, LicenseActivation licenseActivation)
        {
            // Only these four columns change, on the row for environment.id; the others keep their
            // stored values. An environment with no activation row is unaffected.
            var command = new SqlCommand(string.Format("UPDATE {0} SET [LicenseAction]=@LicenseAction,[ActivatedDeactivatedDate]=@ActivatedDeactivatedDate,[LastRequestedBy]=@LastRequestedBy,[LicenseKey]=@LicenseKey WHERE [EnvironmentId]=@EnvironmentId",
                SqlTableNames.selvetro_admin_LicenseActivation));
            // The shared helper binds every activation parameter, including the ones this UPDATE
            // does not reference.
            AddLicenseActivationParameters(command, environment, licenseActivation);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
        }

        private static void AddLicenseActivationParameters(SqlCommand command, BizTalkEnvironmentSetting environment, LicenseActivation activation)
        {
            command.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environment.id);
            // Enums are stored by name through ToString, which ParseEnum reads back into the same
            // member when the name is defined.
            command.Parameters.AddWithValue("@LicenseEnvironmentType", activation.LicenseEnvironmentType.ToString());
            command.Parameters.AddWithValue("@LicenseEdition", activation.LicenseEdition.ToString());
            command.Parameters.AddWithValue("@CommercialLicenseType", activation.CommercialLicenseType.ToString());
            command.Parameters.AddWithValue("@LicenseEnterpriseEdition", activation.LicenseEnterpriseEdition.ToString());
            command.Parameters.AddWithValue("@ProductLicenseType", activation.ProductLicenseType.ToString());
            command.Parameters.AddWithValue("@LicenseAction", activation.LicenseAction.ToString());
            // Null strings are stored as NULL, and reading them back through Convert.ToString
            // gives "".
            command.Parameters.AddWithValue("@OrderNumber", (object)activation.OrderNumber ?? DBNull.Value);
            command.Parameters.AddWithValue("@LicenseCode", (object)activation.LicenseCode ?? DBNull.Value);
            command.Parameters.AddWithValue("@MaxBizTalkServers", activation.MaxBizTalkServers);
            command.Parameters.AddWithValue("@MaxBizTalkApplications", activation.MaxBizTalkApplications);
            command.Parameters.AddWithValue("@ExpiryDate", (object)activation.ExpiryDate ?? DBNull.Value);
            command.Parameters.AddWithValue("@ActivatedDeactivatedDate", (object)activation.ActivatedDeactivatedDate ?? DBNull.Value);
            command.Parameters.AddWithValue("@IsAutoActivate", activation.IsAutoActivate);
            command.Parameters.AddWithValue("@IsManualActivation", activation.IsManualActivation);
            command.Parameters.AddWithValue("@LastRequestedBy", (object)activation.LastRequestedBy ?? DBNull.Value);
            // The key is stored as "" when null, the same rule that UpdateLicense follows.
            command.Parameters.AddWithValue("@LicenseKey", (object)activation.LicenseKey ?? string.Empty);
        }

        internal static void DeleteLicenseActivation(BizTalkEnvironmentSetting environment)
        {
            // After this delete, ReadEnvironments reports isLicenseActive false for the
            // environment, because its LEFT JOIN no longer finds an activation row.
            var command = new SqlCommand(string.Format("DELETE FROM {0} WHERE [EnvironmentId] = @environmentId", SqlTableNames.selvetro_admin_LicenseActivation));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environment.id);
            new DatabaseManager().ExecuteNonQuery(RenreTroConnectionString, command);
        }

        #endregion

        #region Tracking metrics

        /// <summary>
        /// The environment's tracking (BizTalkDTA) counters with their enabled state.
        /// </summary>
        internal static TrackingMetrics GetTrackingMetricCounters(string environmentId)
        {
            // DISTINCT collapses rows that repeat the same five values, and only rows of type
            // BizTalkDTA are read, ordered by category.
            var command = new SqlCommand(string.Format("SELECT DISTINCT [Type],[CategoryName],[CounterName],[InstanceName],[isEnabled] FROM {0} WHERE [EnvironmentId] = @environmentId AND [Type] = 'BizTalkDTA' ORDER BY [CategoryName]", SqlTableNames.selvetro_perf_PerfCounter_Expanded));
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            var metrics = new TrackingMetrics();
            var table = new DatabaseManager().ExecuteSQLQuery(RenreTroConnectionString, command);
            if (table == null) return metrics;
            foreach (DataRow row in table.Rows)
            {
                metrics.Add(new Metric
                {
                    type = Convert.ToString(row["Type"]),
                    category = Convert.ToString(row["CategoryName"]),
                    counter = Convert.ToString(row["CounterName"]),
                    instance = new MetricItem { name = Convert.ToString(row["InstanceName"]) },
                    isActiveCounter = Convert.ToBoolean(row["isEnabled"])
                });
            }
            return metrics;
        }

        internal static void ManageTrackingMetricsConfiguration(string environmentId, TrackingMetrics metrics)
        {
            // A null collection is a no-op, and an empty one runs no statements.
            if (metrics == null) return;
            var databaseManager = new DatabaseManager();
            // No transaction scope is opened here, unlike in SetMoniteredServers, so each UPDATE
            // runs on its own.
            foreach (var metric in metrics)
            {
                // Rows are matched on category and counter only, not on instance, so every
                // instance of a counter receives the same enabled flag; a metric that matches no
                // rows changes nothing.
                var command = new SqlCommand(string.Format("UPDATE {0} SET [isEnabled] = @isActiveCounter WHERE [EnvironmentId] = @environmentId AND [Type] = 'BizTalkDTA' AND [CategoryName] = @category AND [CounterName] = @counter", SqlTableNames.selvetro_perf_PerfCounter_Expanded));
                command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
                command.Parameters.AddWithValue("@isActiveCounter", metric.isActiveCounter);
                command.Parameters.AddWithValue("@category", metric.category);
                command.Parameters.AddWithValue("@counter", metric.counter);
                databaseManager.ExecuteNonQuery(RenreTroConnectionString, command);
            }
        }

        #endregion
    }
}
