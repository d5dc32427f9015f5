/*
 * Reads and writes two tables of the partial MonitoringDb class: alarm-to-monitor mappings and
 * global notification channels, all against RenreTroConnectionString. The mapping lookup builds a
 * parameterized IN query from a comma-separated type list and runs it through
 * DatabaseManager.ExecuteSQLQuery. It then sorts the returned rows by MonitorGroupType into the
 * matching AlarmMappings sections, and a separate delete removes one alarm's mappings. Channel
 * reads also go through DatabaseManager, while every channel write opens its own SqlConnection
 * inside a scope from DatabaseManager.CreateTransactionScope. Each write takes effect only when
 * the scope's Complete call is reached before disposal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Transactions;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Get RenreTro monitoring section mapping details
    /// </summary>
    public partial class MonitoringDb
    {
        #region Monitoring Section Mapping
        /// <summary>
        /// This method returns the BizTalk 360 monitoring details for the environment
        /// </summary>
        /// <param name="environment">environment id</param>
        /// <param name="globalAlarmId">global alarm id</param>
        /// <param name="artifactTypes">artifact type</param>
        /// <returns>monitoring global alarm mapping detils</returns>
        public static AlarmMappings GetAllConfiguredArtifactMappings(BizTalkEnvironmentSetting environment, string globalAlarmId, string artifactTypes)
        {
            // Starts as an empty table, so when artifactTypes is null, empty or whitespace no
            // query runs and an AlarmMappings with no sections filled is returned.
            var result = new DataTable();
            if (!string.IsNullOrWhiteSpace(artifactTypes))
            {
                // Splits on commas, then trims whitespace and then single quotes. For example,
                // "'Application', 'Queues'" becomes ["Application", "Queues"], so quoted and
                // unquoted lists give the same values.
                var typeNames = artifactTypes.Split(',').Select(type => type.Trim().Trim('\'')).ToList();
                // Builds one placeholder per type, by position. Two types give @monitorGroupType0
                // and @monitorGroupType1, so only these generated names enter the SQL text and the
                // type values travel as parameters.
                var typeParameters = typeNames.Select((type, index) => "@monitorGroupType" + index).ToList();
                // Limits the rows to the given environment and excludes rows of the global alarm
                // itself, so only mappings held by other alarms come back.
                string sqlQuery = "SELECT AlarmId, MonitorGroupType, MonitorGroupName, MonitorName, SerializedMonitorConfig FROM " +
                                  SqlTableNames.selvetro_alert_Monitor + " WHERE EnvironmentId=@environmentId AND AlarmId<>@globalAlarmId AND MonitorGroupType IN (" + string.Join(",", typeParameters) + ")";
                SqlCommand query = new SqlCommand(sqlQuery);
                // The cast to object lets ?? pair the id with a string, so a null id is sent as an
                // empty string rather than left without a value.
                query.Parameters.AddWithValue("@environmentId", (object)environment.id ?? string.Empty);
                query.Parameters.AddWithValue("@globalAlarmId", (object)globalAlarmId ?? string.Empty);
                // Placeholder names and values line up by index; both lists come from typeNames,
                // so they always have the same length.
                for (int index = 0; index < typeNames.Count; index++)
                {
                    query.Parameters.AddWithValue(typeParameters[index], typeNames[index]);
                }
                // ExecuteSQLQuery's table replaces the empty default; its columns are the five
                // selected above.
                var manager = new DatabaseManager();
                result = manager.ExecuteSQLQuery(RenreTroConnectionString, query);
            }

            AlarmMappings mappings = new AlarmMappings();
            #region fill the mapping in DataTabale to alarm mapping entity object
            // Each block below filters the same table by one MonitorGroupType and fills one
            // AlarmMappings property. Rows whose type matches none of the eight
            // SupportedMonitorGroup names checked here are ignored.
            if (result != null && result.Rows != null)
            {
                // Compares against the enum member's name text, so the stored MonitorGroupType
                // must match that name exactly, case included. A NULL type reads as null through
                // Field<string> and matches nothing.
                var applicationMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Application.ToString()).ToList();
                if (applicationMappingRows.Any())
                {
                    // A section is created and assigned only when at least one row matched, so
                    // empty groups keep whatever value AlarmMappings gives them.
                    MappingSections applications = new MappingSections();
                    // Convert.ToString turns a NULL column into an empty string, so each
                    // MappingSection field is a string even when the column is NULL.
                    applications.AddRange(applicationMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.applicationAdvanced = applications;
                }

                // Rows of the BizTalk group fill biztalkServer, in the same way as the application
                // rows.
                var biztalkMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.BizTalk.ToString()).ToList();
                if (biztalkMappingRows.Any())
                {
                    MappingSections biztalk = new MappingSections();
                    biztalk.AddRange(biztalkMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.biztalkServer = biztalk;
                }

                // Rows of the SQLServer group fill sqlServer.
                var sqlMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.SQLServer.ToString()).ToList();
                if (sqlMappingRows.Any())
                {
                    MappingSections mapping = new MappingSections();
                    mapping.AddRange(sqlMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.sqlServer = mapping;
                }

                // Rows of the SqlServerInstance group fill sqlInstance. This is a separate group
                // from SQLServer above, so the two sections never share rows.
                var sqlInstanceMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.SqlServerInstance.ToString()).ToList();
                if (sqlInstanceMappingRows.Any())
                {
                    MappingSections mapping = new MappingSections();
                    mapping.AddRange(sqlInstanceMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.sqlInstance = mapping;
                }

                // Rows of the BizTalkEnvironment group fill the biztalkEnvironment property.
                var serviceMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.BizTalkEnvironment.ToString()).ToList();
                if (serviceMappingRows.Any())
                {
                    MappingSections services = new MappingSections();
                    services.AddRange(serviceMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.biztalkEnvironment = services;
                }

                // Rows of the AzureServices group fill azureServices.
                var azureMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.AzureServices.ToString()).ToList();
                if (azureMappingRows.Any())
                {
                    MappingSections azures = new MappingSections();
                    azures.AddRange(azureMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.azureServices = azures;
                }

                // Rows of the Queues group fill queues.
                var queueMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Queues.ToString()).ToList();
                if (queueMappingRows.Any())
                {
                    MappingSections queues = new MappingSections();
                    queues.AddRange(queueMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.queues = queues;
                }

                // Rows of the FileLocation group fill fileLocation.
                var fileLocationMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.FileLocation.ToString()).ToList();
                if (fileLocationMappingRows.Any())
                {
                    MappingSections fileLocations = new MappingSections();
                    fileLocations.AddRange(fileLocationMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.fileLocation = fileLocations;
                }

                // Rows of the Servers group fill servers.
                var serversMappingRows = result.AsEnumerable().Where(rows => rows.Field<string>("MonitorGroupType") == SupportedMonitorGroup.Servers.ToString()).ToList();
                if (serversMappingRows.Any())
                {
                    MappingSections servers = new MappingSections();
                    servers.AddRange(serversMappingRows.Select(dr => new MappingSection
                    {
                        alarmId = Convert.ToString(dr["AlarmId"]),
                        groupName = Convert.ToString(dr["MonitorGroupName"]),
                        pluginName = Convert.ToString(dr["MonitorName"]),
                        serializedMonitorConfig = Convert.ToString(dr["SerializedMonitorConfig"])
                    }));
                    mappings.servers = servers;
                }
            }
            #endregion fill the mapping in DataTabale to alarm mapping entity object

            // Mapping rows keep their query order within each section.
            return mappings;
        }

        /// <summary>
        /// This method removes the mapping by globalAlarmId
        /// </summary>
        /// <param name="alarmId">alarm id</param>
        public static void RemoveGlobalAlarmMappings(string alarmId)
        {
            // The filter is on AlarmId only, so every mapping row of that alarm is deleted,
            // whatever its environment or group type.
            SqlCommand query = new SqlCommand("DELETE FROM " + SqlTableNames.selvetro_alert_Monitor + " WHERE AlarmId=@alarmId");
            query.Parameters.Add("@alarmId", SqlDbType.UniqueIdentifier);
            // SqlGuid parses the text before any database call, so an id that is not GUID text
            // throws here and nothing is deleted.
            query.Parameters["@alarmId"].Value = new SqlGuid(alarmId);
            var databaseManager = new DatabaseManager();
            // The returned table is discarded; the call is used only to run the DELETE.
            databaseManager.ExecuteSQLQuery(RenreTroConnectionString, query);
        }
        #endregion

        #region Notification

        /// <summary>
        /// This method fetches all the notification channels configured in RenreTro
        /// </summary>
        /// <returns>notification channel list</returns>
        public static NotificationChannelList GetNotificationChannelList()
        {
            // Sorted by channel name. DllFileStream is not selected, so listing channels does not
            // load their binaries; GetNotificationChannelDll fetches those by id.
            var sql = string.Format("SELECT [ChannelId],[ChannelName],[IsEnabled],[LogoUrl],[GlobalPropertiesSchema],[GlobalPropertiesValues],[AlarmPropertiesSchema],[DLLName],[Version],[IsConfigured] " +
                                    "FROM {0} ORDER BY [ChannelName]", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

            SqlCommand query = new SqlCommand(sql);
            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            NotificationChannelList notificationChannelList = new NotificationChannelList();
            // With no rows, an empty list is returned rather than null.
            if (result.Rows != null && result.Rows.Count > 0)
            {
                foreach (DataRow dataRow in result.Rows)
                {
                    // Convert.ToString maps a NULL serialized column to an empty string, so the
                    // channel's schema and value strings are never null from this read.
                    var serializedGlobalPropertySchema = Convert.ToString(dataRow["GlobalPropertiesSchema"]);
                    var serializedGlobalPropertyValue = Convert.ToString(dataRow["GlobalPropertiesValues"]);
                    var serializedAlarmPropertiesSchema = Convert.ToString(dataRow["AlarmPropertiesSchema"]);
                    // IsEnabled goes straight through Convert.ToBoolean, so that column must hold
                    // a value. Only IsConfigured is checked for DBNull below.
                    var notificationChannel = new NotificationChannel
                    {
                        channelId = Convert.ToString(dataRow["ChannelId"]),
                        channelName = Convert.ToString(dataRow["ChannelName"]),
                        isEnabled = Convert.ToBoolean(dataRow["IsEnabled"]),
                        logoUrl = Convert.ToString(dataRow["LogoUrl"]),
                        serializedAlarmPropertiesSchema = serializedAlarmPropertiesSchema,
                        serializedGlobalPropertySchema = serializedGlobalPropertySchema,
                        serializedGlobalPropertyValue = serializedGlobalPropertyValue,
                        dllName = Convert.ToString(dataRow["DLLName"]),
                        version = Convert.ToString(dataRow["Version"]),
                    };
                    // A NULL IsConfigured counts as false. The DBNull check runs first, so
                    // Convert.ToBoolean never sees DBNull here.
                    notificationChannel.isConfigured = dataRow["IsConfigured"] != DBNull.Value && Convert.ToBoolean(dataRow["IsConfigured"]);
                    notificationChannelList.Add(notificationChannel);
                }
            }
            return notificationChannelList;
        }

        /// <summary>
        /// Fetch DLL dependency file of the channel
        /// </summary>
        public static byte[] GetNotificationChannelDll(string channelId)
        {
            // Selects the stored binary for a single channel, matched by its uniqueidentifier key.
            var sql = string.Format("SELECT [ChannelId],[DllFileStream] FROM {0} WHERE [ChannelId] = @ChannelId", SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel, channelId);
            SqlCommand query = new SqlCommand(sql);
            // Guid.Parse throws for null or malformed text, so a bad id fails before the query
            // runs.
            query.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(channelId);
            var databaseManager = new DatabaseManager();
            var result = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            // Stays null when the channel is not found, and also when more than one row comes
            // back.
            byte[] dll = null;
            // Bytes are read only when exactly one row matches. Zero rows return null.
            if (result.Rows != null && result.Rows.Count == 1)
            {
                foreach (DataRow dataRow in result.Rows)
                {
                    // A direct cast: the stored column must hold binary data. A NULL value is
                    // DBNull, not byte[], and the cast would throw.
                    dll = (byte[])dataRow["DllFileStream"];
                }
            }
            return dll;
        }

        /// <summary>
        /// this method inserts the notification channel in RenreTro database
        /// </summary>
        internal static void InsertNotificationChannel(NotificationChannel notificationChannel, byte[] file)
        {
            // The scope is created before the connection opens, so the connection enlists in it
            // and the insert only lasts if Complete runs below.
            using (var transaction = DatabaseManager.CreateTransactionScope())
            {
                // Writes every column, including the DLL bytes and IsConfigured, in one row keyed
                // by the caller-supplied channelId.
                var sql = string.Format("INSERT INTO {0} ([ChannelId],[ChannelName],[IsEnabled],[LogoUrl],[GlobalPropertiesSchema],[GlobalPropertiesValues],[AlarmPropertiesSchema],[DLLName],[Version],[DllFileStream],[IsConfigured]) " +
                                        " VALUES(@ChannelId, @ChannelName, @IsEnabled, @LogoUrl, @GlobalPropertiesSchema, @GlobalPropertiesValues, @AlarmPropertiesSchema, @DLLName, @Version, @DllFileStream, @IsConfigured)",
                    SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);

                using (var conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // new Guid throws on malformed channelId text, and the scope is disposed
                        // without Complete, so no row is written.
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = new Guid(notificationChannel.channelId);
                        // These NVarChar parameters have no size, so the size comes from each
                        // value. A null property value counts as a parameter that was not
                        // supplied, and the command fails instead of storing NULL.
                        cmd.Parameters.Add("@ChannelName", SqlDbType.NVarChar).Value = notificationChannel.channelName;
                        cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        cmd.Parameters.Add("@LogoUrl", SqlDbType.NVarChar).Value = notificationChannel.logoUrl;
                        cmd.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        cmd.Parameters.Add("@GlobalPropertiesValues", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertyValue;
                        cmd.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;
                        cmd.Parameters.Add("@DLLName", SqlDbType.NVarChar).Value = notificationChannel.dllName;
                        cmd.Parameters.Add("@Version", SqlDbType.NVarChar).Value = notificationChannel.version;
                        // The size is set to the array length, so the whole file is sent. A null
                        // file throws here, before the command runs.
                        cmd.Parameters.Add("@DllFileStream", SqlDbType.VarBinary, file.Length).Value = file;
                        cmd.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        cmd.ExecuteNonQuery();
                    }
                }

                // Marks the scope for commit; the commit itself happens when the using block
                // disposes it. An exception before this line leaves the insert undone.
                transaction.Complete();
            }
        }

        /// <summary>
        /// This method updates the notification channel details in database
        /// </summary>
        /// <param name="notificationChannel">notification channel details</param>
        internal static void UpdateNotificationChannel(NotificationChannel notificationChannel)
        {
            // Same pattern as the insert: the connection opened inside this scope enlists in it,
            // and the change lasts only if Complete is reached.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // Updates display and file metadata only. The schemas, the global values,
                // IsConfigured and the stored DLL bytes stay as they are.
                var sql = string.Format("UPDATE {0} SET [ChannelName] = @ChannelName, [IsEnabled] = @IsEnabled, [LogoUrl] = @LogoUrl, [DLLName] = @DLLName, [Version] = @Version WHERE [ChannelId] = @ChannelId",
                                      SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (var conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // Fixed sizes here (50 or 256 characters) make SqlClient send at most that
                        // many characters. A longer name, URL, DLL name or version is cut to that
                        // length.
                        cmd.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = notificationChannel.channelName;
                        cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        cmd.Parameters.Add("@LogoUrl", SqlDbType.NVarChar, 256).Value = notificationChannel.logoUrl;
                        cmd.Parameters.Add("@DLLName", SqlDbType.NVarChar, 256).Value = notificationChannel.dllName;
                        cmd.Parameters.Add("@Version", SqlDbType.NVarChar, 50).Value = notificationChannel.version;
                        // The affected-row count is ignored, so an unknown ChannelId changes
                        // nothing and raises no error.
                        cmd.ExecuteNonQuery();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// This method update only the notification Global property set values - credentials etc. Schema is not updated.
        /// </summary>
        /// <param name="notificationChannel">notification details</param>
        internal static void UpdateGlobalPropertyValues(NotificationChannel notificationChannel)
        {
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // Touches only the stored global values and the configured flag. Both schemas are
                // left as they are.
                var sql = string.Format("UPDATE {0} SET [GlobalPropertiesValues] = @GlobalPropertiesValues, [IsConfigured] = @IsConfigured WHERE [ChannelId] = @ChannelId",
                                        SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (var conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // No size is given, so long serialized values are sent whole, unlike the
                        // sized fields in UpdateNotificationChannel.
                        cmd.Parameters.Add("@GlobalPropertiesValues", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertyValue;
                        cmd.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        cmd.ExecuteNonQuery();
                    }
                }

                // Without this call, for example after a Guid.Parse failure, disposing the scope
                // rolls the update back.
                scope.Complete();
            }
        }

        /// <summary>
        /// This method update the notification global and alarm properties only
        /// </summary>
        /// <param name="notificationChannel">notification details</param>
        internal static void UpdateGlobalAlarmProperties(NotificationChannel notificationChannel)
        {
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // Writes both schemas and the configured flag but leaves GlobalPropertiesValues
                // unchanged. Values saved against an earlier schema therefore stay in place.
                var sql = string.Format("UPDATE {0} SET [GlobalPropertiesSchema] = @GlobalPropertiesSchema, [AlarmPropertiesSchema] = @AlarmPropertiesSchema, [IsConfigured] = @IsConfigured WHERE [ChannelId] = @ChannelId",
                                      SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel);
                using (var conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        cmd.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        cmd.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;
                        cmd.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        cmd.ExecuteNonQuery();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// This method replaces old dll file and schema with new one
        /// </summary>
        /// <param name="notificationChannel">notification channel details</param>
        /// <param name="file">new dll file</param>
        /// <returns>flag success/failure</returns>
        internal static bool ReconfigureNotificationChannel(NotificationChannel notificationChannel, byte[] file)
        {
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                // Replaces the DLL bytes, metadata and both schemas of an existing row in one
                // statement. GlobalPropertiesValues is not in the SET list and keeps its current
                // content.
                var sql = string.Format("UPDATE " + SqlTableNames.selvetro_alert_notify_GlobalNotificationChannel + " SET [ChannelName] = @ChannelName, [IsEnabled] = @IsEnabled, [LogoUrl] = @LogoUrl, " +
                                        " [DLLName] = @DLLName, [Version] = @Version, [DllFileStream]= @DllFileStream, " +
                                        " [GlobalPropertiesSchema]= @GlobalPropertiesSchema, [AlarmPropertiesSchema]= @AlarmPropertiesSchema, [IsConfigured]= @IsConfigured" +
                                        " WHERE [ChannelId] = @ChannelId");
                using (var conn = new SqlConnection(RenreTroConnectionString))
                {
                    conn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, conn))
                    {
                        // Guid.Parse runs before ExecuteNonQuery, so a malformed id throws out of
                        // the method instead of returning false.
                        cmd.Parameters.Add("@ChannelId", SqlDbType.UniqueIdentifier).Value = Guid.Parse(notificationChannel.channelId);
                        // Name and version are sent with at most 50 characters, and the URL and
                        // DLL name with at most 256, matching UpdateNotificationChannel.
                        cmd.Parameters.Add("@ChannelName", SqlDbType.NVarChar, 50).Value = notificationChannel.channelName;
                        cmd.Parameters.Add("@IsEnabled", SqlDbType.Bit).Value = notificationChannel.isEnabled;
                        cmd.Parameters.Add("@IsConfigured", SqlDbType.Bit).Value = notificationChannel.isConfigured;
                        cmd.Parameters.Add("@LogoUrl", SqlDbType.NVarChar, 256).Value = notificationChannel.logoUrl;
                        cmd.Parameters.Add("@DLLName", SqlDbType.NVarChar, 256).Value = notificationChannel.dllName;
                        cmd.Parameters.Add("@Version", SqlDbType.NVarChar, 50).Value = notificationChannel.version;
                        // A null file throws here, outside the try below, so the caller sees the
                        // exception rather than false.
                        cmd.Parameters.Add("@DllFileStream", SqlDbType.VarBinary, file.Length).Value = file;
                        cmd.Parameters.Add("@GlobalPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedGlobalPropertySchema;
                        cmd.Parameters.Add("@AlarmPropertiesSchema", SqlDbType.NVarChar).Value = notificationChannel.serializedAlarmPropertiesSchema;

                        // As with the other updates, a ChannelId that matches no row updates
                        // nothing and still continues to the true return.
                        cmd.ExecuteNonQuery();
                    }
                }
                // Only an exception from Complete itself becomes false. Failures in opening the
                // connection or running the update happen outside this try and reach the caller as
                // exceptions.
                try
                {
                    scope.Complete();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion
    }
}
