/*
 * Reads and writes admin records in the RenreTro database: business holiday calendars (stored as
 * XML), the links from environments to those calendars, a Dynatrace setting kept in the global
 * properties table, per-environment polling intervals, and dependency records stored as JSON. It
 * also builds the list of databases that belong to a BizTalk environment. That list starts from
 * BizTalk management and message box data, adds the RenreTro database named by its own connection
 * string, adds BAM databases found through the BAM primary import database's metadata, and adds
 * ESB databases on the instance named by a stored connection string. Reads mostly go through
 * DatabaseManager.ExecuteSQLQuery or ExecuteScalar, while writes open their own SqlConnection.
 * Several writes choose between INSERT and UPDATE, either from the entity's id or from a prior
 * read of the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public partial class AdminDb
    {
        /// <summary>
        /// Returns every row of the admin calendar table as a BusinessHolidayCalendarList, turning
        /// the stored XML column back into a BusinessHolidayCalendarConfig through
        /// XmlSerializerHelper.DeserializeUTF32.
        /// </summary>
        public static BusinessHolidayCalendarList GetBusinessHolidayCalendars()
        {
            string strQuery = "SELECT [Id],[CalendarName],[Description],[SerializedBusinessHolidayCalendar],[IsActive] FROM " +
                              SqlTableNames.selvetro_admin_BusinessHolidayCalendar;

            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, strQuery);
            // An empty table yields null rather than an empty list, so callers must check for null
            // before enumerating.
            if (dt.Rows == null || dt.Rows.Count == 0)
                return null;

            var businessHolidayCalendars = new BusinessHolidayCalendarList();
            foreach (DataRow dataRow in dt.Rows)
            {
                // Convert.ToString turns a DBNull CalendarName or Description into an empty
                // string, but Convert.ToInt32 and Convert.ToBoolean throw on a DBNull Id or
                // IsActive.
                BusinessHolidayCalendar businessHolidayCalendar = new BusinessHolidayCalendar
                {
                    id = Convert.ToInt32(dataRow["Id"]),
                    calendarName = Convert.ToString(dataRow["CalendarName"]),
                    description = Convert.ToString(dataRow["Description"]),
                    serializedBusinessHolidayCalendar =
                        XmlSerializerHelper.DeserializeUTF32<BusinessHolidayCalendarConfig>(
                            Convert.ToString(dataRow["SerializedBusinessHolidayCalendar"])),
                    isActive = Convert.ToBoolean(dataRow["IsActive"])
                };
                businessHolidayCalendars.Add(businessHolidayCalendar);
            }

            return businessHolidayCalendars;
        }

        /// <summary>
        /// Fetches one calendar by its numeric id, which is formatted straight into the WHERE
        /// clause; the query does not select Id, so the id on the result is copied from the
        /// argument.
        /// </summary>
        public static BusinessHolidayCalendar GetBusinessHolidayCalendar(int calendarId)
        {
            string strQuery = string.Format(
                "SELECT [CalendarName],[Description],[SerializedBusinessHolidayCalendar],[IsActive] FROM {0} WHERE Id={1}",
                SqlTableNames.selvetro_admin_BusinessHolidayCalendar, calendarId);

            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, strQuery);
            // No matching row yields null; if several rows matched, only the first would be used.
            if (dt.Rows == null || dt.Rows.Count == 0)
                return null;

            DataRow dataRow = dt.Rows[0];
            BusinessHolidayCalendar businessHolidayCalendar = new BusinessHolidayCalendar
            {
                id = calendarId,
                calendarName = Convert.ToString(dataRow["CalendarName"]),
                description = Convert.ToString(dataRow["Description"]),
                serializedBusinessHolidayCalendar =
                    XmlSerializerHelper.DeserializeUTF32<BusinessHolidayCalendarConfig>(
                        Convert.ToString(dataRow["SerializedBusinessHolidayCalendar"])),
                isActive = Convert.ToBoolean(dataRow["IsActive"])
            };

            return businessHolidayCalendar;
        }

        /// <summary>
        /// Looks up which calendar is assigned to an environment in the alert-side calendar table,
        /// which is a different table from the admin table that holds the calendars themselves.
        /// </summary>
        public static int GetCalendarId(string environmentId)
        {
            var sqlCmd = new SqlCommand(
                "SELECT [CalendarId] FROM " + SqlTableNames.selvetro_alert_BusinessHolidayCalendar + " WHERE EnvironmentId=@environmentId");
            sqlCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // Guid.Parse throws FormatException when environmentId is not a GUID string, before
            // any database call is made.
            sqlCmd.Parameters["@environmentId"].Value = new SqlGuid(Guid.Parse(environmentId));

            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);
            // A return of 0 means no assignment, whether the row is missing or its CalendarId is
            // NULL; real ids are expected to be positive, as ManageBusinessHolidayCalendar treats
            // id > 0 as an existing record.
            if (dt.Rows == null || dt.Rows.Count == 0)
                return 0;

            DataRow dataRow = dt.Rows[0];
            if (dataRow["CalendarId"] != DBNull.Value)
            {
                // The value passes through Convert.ToInt16, so an id above 32767 throws
                // OverflowException instead of being returned.
                return Convert.ToInt16(dataRow["CalendarId"]);
            }

            return 0;
        }

        /// <summary>
        /// Saves a calendar: an id greater than 0 updates the row with that id, and any other id
        /// inserts a new row. Returns true once ExecuteNonQuery completes, even if the UPDATE
        /// matched no row; connection or SQL errors are not caught and reach the caller as
        /// exceptions.
        /// </summary>
        public static bool ManageBusinessHolidayCalendar(BusinessHolidayCalendar businessHolidayCalendar, string domainName, string userName)
        {
            var userAlias = $@"{domainName}\{userName}";
            string strInsert =
                "INSERT INTO " + SqlTableNames.selvetro_admin_BusinessHolidayCalendar +
                " ([CalendarName],[Description],[SerializedBusinessHolidayCalendar],[IsActive],[CreatedBy],[CreatedDate]) VALUES (@calendarName,@description,@serializedBusinessHolidayCalendar, @isActive, @createdBy, @createdDate)";

            // The UPDATE also overwrites CreatedBy and CreatedDate, so after an edit these columns
            // hold the last editor and edit time.
            string strUpdate = "UPDATE " + SqlTableNames.selvetro_admin_BusinessHolidayCalendar +
                               " SET  CalendarName=@calendarName, Description=@description, SerializedBusinessHolidayCalendar=@serializedBusinessHolidayCalendar, IsActive=@isActive,CreatedBy = @createdBy, CreatedDate=@createdDate WHERE Id=@calendarId";
            string strQuery = businessHolidayCalendar.id > 0 ? strUpdate : strInsert;

            using (SqlConnection sqlConn = new SqlConnection(RenreTroConnectionString))
            {
                sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand(strQuery))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConn;

                    sqlCmd.Parameters.Add("@calendarName", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@calendarName"].Value = businessHolidayCalendar.calendarName;

                    sqlCmd.Parameters.Add("@description", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@description"].Value = businessHolidayCalendar.description;

                    // The config object is serialized with XmlSerializerHelper.Serialize and
                    // stored as the OuterXml text; the Get methods read it back with
                    // DeserializeUTF32.
                    sqlCmd.Parameters.Add("@serializedBusinessHolidayCalendar", SqlDbType.NText);
                    sqlCmd.Parameters["@serializedBusinessHolidayCalendar"].Value =
                        XmlSerializerHelper.Serialize(businessHolidayCalendar.serializedBusinessHolidayCalendar).OuterXml;

                    sqlCmd.Parameters.Add("@isActive", SqlDbType.Bit);
                    sqlCmd.Parameters["@isActive"].Value = businessHolidayCalendar.isActive;

                    sqlCmd.Parameters.Add("@createdBy", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@createdBy"].Value = userAlias;

                    sqlCmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    // The timestamp comes from Helper.GetTimeStamp, unlike MaintainDependencies,
                    // which uses DateTime.UtcNow.
                    sqlCmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    // @calendarId is added only for the UPDATE, because the INSERT text has no
                    // such placeholder and the identity column supplies the new id.
                    if (businessHolidayCalendar.id > 0)
                    {
                        sqlCmd.Parameters.Add("@calendarId", SqlDbType.Int);
                        sqlCmd.Parameters["@calendarId"].Value = businessHolidayCalendar.id;
                    }

                    sqlCmd.ExecuteNonQuery();
                    return true;
                }
            }
        }

        /// <summary>
        /// Deletes a calendar row by id and returns true when the statement runs, including when no
        /// row had that id; any exception, such as a failed connection, is swallowed and reported
        /// as false.
        /// </summary>
        public static bool DeleteBusinessHolidayCalendar(int calendarId)
        {
            // The delete does not look at environment assignments;
            // IsBusinessHolidayCalendarAssociated is the method that lists them.
            string query = $"DELETE FROM {SqlTableNames.selvetro_admin_BusinessHolidayCalendar} where Id={calendarId}";
            try
            {
                using (SqlConnection sqlConn = new SqlConnection(RenreTroConnectionString))
                {
                    sqlConn.Open();
                    using (SqlCommand sqlCmd = new SqlCommand(query))
                    {
                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.Connection = sqlConn;

                        sqlCmd.ExecuteNonQuery();
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Despite its name, this returns the names of the environments whose alert-side calendar
        /// row points at calendarId, found by joining that table to the environment table on
        /// EnvironmentId. An empty list, not null, means no environment uses the calendar.
        /// </summary>
        public static List<string> IsBusinessHolidayCalendarAssociated(int calendarId)
        {
            var environmentNames = new List<string>();
            string query =
                $"SELECT  ENV.Name as EnvironmentName FROM {SqlTableNames.selvetro_alert_BusinessHolidayCalendar} APC INNER JOIN {SqlTableNames.selvetro_admin_BizTalkEnvironment} ENV ON APC.EnvironmentId = ENV.EnvironmentId WHERE CalendarId ={calendarId}";
            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, query);
            if (dt.Rows == null || dt.Rows.Count == 0)
                return environmentNames;

            foreach (DataRow dataRow in dt.Rows)
            {
                // Rows with a NULL or empty environment name are skipped, so the count of names
                // can be lower than the number of joined rows.
                if (dataRow["EnvironmentName"] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(dataRow["EnvironmentName"])))
                {
                    environmentNames.Add(Convert.ToString(dataRow["EnvironmentName"]));
                }
            }

            return environmentNames;
        }

        /// <summary>
        /// Reads the first SettingValue stored under the Dynatrace global property key and
        /// deserializes it from XML.
        /// </summary>
        public static DynatraceConfiguration GetDynatraceConfiguration()
        {
            string query = string.Format("SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'",
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DYNATRACE_LICENSE);

            var dbManager = new DatabaseManager();
            var result = dbManager.ExecuteScalar(RenreTroConnectionString, query);
            // When ExecuteScalar gives null, which is taken to mean that the setting has never
            // been saved, the method returns null. UpdateDynatraceConfiguration relies on this to
            // choose between INSERT and UPDATE.
            if (result == null)
                return null;

            return XmlSerializerHelper.Deserialize<DynatraceConfiguration>((string)result);
        }

        /// <summary>
        /// Stores the configuration as XML under the Dynatrace key, keeping one row per key by
        /// updating when a row already exists.
        /// </summary>
        public static void UpdateDynatraceConfiguration(DynatraceConfiguration dynatraceConfiguration)
        {
            string strDynatraceConfiguration =
                XmlSerializerHelper.Serialize(dynatraceConfiguration).OuterXml;

            // Existence is tested by a full read and deserialize through
            // GetDynatraceConfiguration, so the stored XML must still deserialize for this check
            // to succeed.
            bool isRecordExists = GetDynatraceConfiguration() != null;

            // The key and table name are formatted into the text, while the XML value goes in as a
            // parameter; the INSERT branch writes only SettingKey and SettingValue.
            string query = string.Format(isRecordExists
                ? "UPDATE {0} SET  SettingValue=@dynatraceConfiguration WHERE [SettingKey] = '{1}'"
                : "INSERT INTO {0} ([SettingKey],[SettingValue]) VALUES ('{1}',@dynatraceConfiguration)",
                SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.DYNATRACE_LICENSE);

            using (var con = new SqlConnection(RenreTroConnectionString))
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = query;
                    // The parameter is declared VarChar, unlike the NVarChar and NText types the
                    // calendar methods use.
                    cmd.Parameters.Add("@dynatraceConfiguration", SqlDbType.VarChar);
                    cmd.Parameters["@dynatraceConfiguration"].Value = strDynatraceConfiguration;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Builds the database inventory for one BizTalk environment. The message box databases are
        /// kept in a separate list. All other databases start from
        /// BizTalkMgmtDb.GetAllDatbasesExceptMsgBox, and the RenreTro, BAM archive, BAM analysis,
        /// BAM star schema and ESB databases are appended to that same list in that order. Failures
        /// in the BAM and ESB sections are logged and the section is skipped, so the method still
        /// returns what it collected.
        /// </summary>
        public static Databases GetBizTalkRelatedDatabases(BizTalkEnvironmentSetting setting)
        {
            var mgmtDb = new BizTalkGroupSettings(setting);
            var databases = new Databases();
            var dbManager = new DatabaseManager();
            var mgmtDbSqlInstanceName = setting.mgmtDbSqlInstanceName;
            var mgmtDbName = setting.mgmtDbName;

            // BizTalk Databases
            var bizTalkMgmtDb = new BizTalkMgmtDb(setting);
            var otherDatabases = bizTalkMgmtDb.GetAllDatbasesExceptMsgBox();

            // MessageBox
            var msgboxDatabases = BizTalkGeneral.GetAllMsgboxDatabasesInfo(setting);

            // RenreTro Database & ESB Databases
            SqlConnectionStringBuilder sqlConnStringBuilder = new SqlConnectionStringBuilder(RenreTroConnectionString);
            // The RenreTro database's name and instance come from parsing
            // RenreTroConnectionString. Its DataSource is used both as the instance name and as
            // the physical server name, with no GetPhysicalServerName lookup.
            string renretroDbName = sqlConnStringBuilder.InitialCatalog;
            string renretroDbSqlInstanceName = sqlConnStringBuilder.DataSource;

            #region RenreTro Database

            var database = new EntityObjects.Database
            {
                name = renretroDbName,
                sqlInstanceName = renretroDbSqlInstanceName,
                sqlPhysicalServerName = renretroDbSqlInstanceName,
                biztalkDatabaseType = BizTalkDatabaseType.RenreTro
            };
            // These out variables are reused by every later GetDatabaseFileSizes call for the BAM
            // and ESB databases, so each call overwrites the values of the one before it.
            Environment.GetDatabaseFileSizes(renretroDbSqlInstanceName, renretroDbName,
                out var dataFileIsAutoGrowthEnabled, out var logFileIsAutoGrowthEnabled, out var dataFileSize,
                out var logFileSize);
            // A database is listed only when both file sizes are positive; for example, a data
            // size of 120 with a log size of 0 leaves the RenreTro entry out. The same rule
            // applies to each database added below.
            if (dataFileSize > 0 && logFileSize > 0)
            {
                database.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                database.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                database.dataFileSize = dataFileSize;
                database.logFileSize = logFileSize;
                otherDatabases.Add(database);
            }

            #endregion

            // BAM Databases
            var primaryImportDbs = otherDatabases.Where(item => item.biztalkDatabaseType == BizTalkDatabaseType.BAMPrimaryImportDb);
            // primaryImportDbs is a deferred Where over otherDatabases, so Any and the later
            // FirstOrDefault each re-scan the list, including any entries added in between.
            if (primaryImportDbs.Any())
            {
                // One try block covers all BAM work, so a failure partway through logs the message
                // but keeps entries already added, such as the archive database.
                try
                {
                    var bamDb = new BAMPrimaryImportDb(setting);

                    var objBAMArchiveDatabase = bamDb.GetBAMArchiveDatabaseInfo();

                    // The archive database is added only when the lookup returns an object with
                    // both an instance name and a database name; it is added without the file-size
                    // check used for the other databases.
                    if (objBAMArchiveDatabase != null && !string.IsNullOrEmpty(objBAMArchiveDatabase.sqlInstanceName) &&
                        !string.IsNullOrEmpty(objBAMArchiveDatabase.name))
                    {
                        otherDatabases.Add(objBAMArchiveDatabase);
                    }

                    // Only the first BAM primary import database is queried, and its instance and
                    // name build the connection string for the metadata reads.
                    EntityObjects.Database objDatabase = primaryImportDbs.FirstOrDefault();
                    if (objDatabase != null)
                    {
                        string dbConnectionString =
                            dbManager.ConstructConnectionString(objDatabase.sqlInstanceName, objDatabase.name);
                        // Each row of bam_Metadata_Properties for this scope is read by position:
                        // column 1 is PropertyName and column 2 is PropertyValue; if a property
                        // appears twice, the last row read wins.
                        string strQuery =
                            $"SELECT Scope,PropertyName,PropertyValue FROM dbo.bam_Metadata_Properties WHERE Scope='AnalysisDatabase'";
                        string bamAnalysisDbName = string.Empty;
                        string bamAnalysisDbSqlInstanceName = string.Empty;

                        // BAM Analysis Database
                        using (SqlConnection sqlConn = new SqlConnection(dbConnectionString))
                        {
                            sqlConn.Open();
                            using (SqlCommand sqlCmd = new SqlCommand(strQuery, sqlConn))
                            {
                                var reader = sqlCmd.ExecuteReader();
                                while (reader.Read())
                                {
                                    if (reader.GetValue(1).ToString() == "DatabaseName")
                                        bamAnalysisDbName = reader.GetValue(2).ToString();

                                    if (reader.GetValue(1).ToString() == "ServerName")
                                        bamAnalysisDbSqlInstanceName = reader.GetValue(2).ToString();
                                }

                                // The analysis database is considered only when both DatabaseName
                                // and ServerName were found; otherwise it is skipped without
                                // logging.
                                if (!string.IsNullOrEmpty(bamAnalysisDbName) && !string.IsNullOrEmpty(bamAnalysisDbSqlInstanceName))
                                {
                                    database = new EntityObjects.Database
                                    {
                                        name = bamAnalysisDbName,
                                        sqlInstanceName = bamAnalysisDbSqlInstanceName,
                                        sqlPhysicalServerName =
                                            Environment.GetPhysicalServerName(bamAnalysisDbSqlInstanceName, bamAnalysisDbName),
                                        biztalkDatabaseType = BizTalkDatabaseType.BAMAnalysis
                                    };
                                    Environment.GetDatabaseFileSizes(bamAnalysisDbSqlInstanceName, bamAnalysisDbName,
                                        out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize,
                                        out logFileSize);
                                    if (dataFileSize > 0 && logFileSize > 0)
                                    {
                                        database.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                                        database.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                                        database.dataFileSize = dataFileSize;
                                        database.logFileSize = logFileSize;
                                        otherDatabases.Add(database);
                                    }
                                }
                            }
                            sqlConn.Close();
                        }

                        // The star schema lookup repeats the analysis pattern on a fresh
                        // connection, filtering the same metadata table by the StarSchemaDatabase
                        // scope.
                        strQuery =
                            $"SELECT Scope,PropertyName,PropertyValue FROM dbo.bam_Metadata_Properties WHERE Scope='StarSchemaDatabase'";
                        string bamStarSchemaDbName = string.Empty;
                        string bamStarSchemaDbSqlInstanceName = string.Empty;

                        // BAM Star Schema Database
                        using (SqlConnection sqlConn = new SqlConnection(dbConnectionString))
                        {
                            sqlConn.Open();
                            using (SqlCommand sqlCmd = new SqlCommand(strQuery, sqlConn))
                            {
                                var reader = sqlCmd.ExecuteReader();
                                while (reader.Read())
                                {
                                    if (reader.GetValue(1).ToString() == "DatabaseName")
                                        bamStarSchemaDbName = reader.GetValue(2).ToString();

                                    if (reader.GetValue(1).ToString() == "ServerName")
                                        bamStarSchemaDbSqlInstanceName = reader.GetValue(2).ToString();
                                }

                                // As with the analysis database, both the name and the server must
                                // be present before the entry is built and size-checked.
                                if (!string.IsNullOrEmpty(bamStarSchemaDbName) && !string.IsNullOrEmpty(bamStarSchemaDbSqlInstanceName))
                                {
                                    database = new EntityObjects.Database
                                    {
                                        name = bamStarSchemaDbName,
                                        sqlInstanceName = bamStarSchemaDbSqlInstanceName,
                                        sqlPhysicalServerName =
                                            Environment.GetPhysicalServerName(bamStarSchemaDbSqlInstanceName, bamStarSchemaDbName),
                                        biztalkDatabaseType = BizTalkDatabaseType.BAMStarSchema
                                    };
                                    Environment.GetDatabaseFileSizes(bamStarSchemaDbSqlInstanceName, bamStarSchemaDbName,
                                        out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize,
                                        out logFileSize);
                                    if (dataFileSize > 0 && logFileSize > 0)
                                    {
                                        database.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                                        database.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                                        database.dataFileSize = dataFileSize;
                                        database.logFileSize = logFileSize;
                                        otherDatabases.Add(database);
                                    }
                                }
                            }
                            sqlConn.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, $"Exception: {ex.Message}");
                }
            }

            #region ESB Databases

            // ESB databases are listed only when an ESB exception database connection string is
            // stored for this environment id; null or empty skips the whole section.
            string esbExceptionDbConnString = GetEsbExceptionDBConnString(setting.id);
            if (!string.IsNullOrEmpty(esbExceptionDbConnString))
            {
                try
                {
                    SqlConnectionStringBuilder builder =
                        new SqlConnectionStringBuilder(esbExceptionDbConnString);
                    // Only the instance (DataSource) is taken from the stored connection string;
                    // the database names are the fixed names EsbExceptionDb and EsbItineraryDb,
                    // both looked up on that same instance.
                    var esbDbSqlInstanceName = builder.DataSource;

                    var esbExceptionDbName = "EsbExceptionDb";
                    database = new EntityObjects.Database
                    {
                        name = esbExceptionDbName,
                        sqlInstanceName = esbDbSqlInstanceName,
                        sqlPhysicalServerName =
                            Environment.GetPhysicalServerName(esbDbSqlInstanceName, esbExceptionDbName),
                        biztalkDatabaseType = BizTalkDatabaseType.EsbExceptionDb
                    };
                    // The exception and itinerary databases are checked independently, so either
                    // can be listed without the other when only one reports positive file sizes.
                    Environment.GetDatabaseFileSizes(esbDbSqlInstanceName, esbExceptionDbName,
                        out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize,
                        out logFileSize);
                    if (dataFileSize > 0 && logFileSize > 0)
                    {
                        database.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                        database.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                        database.dataFileSize = dataFileSize;
                        database.logFileSize = logFileSize;
                        otherDatabases.Add(database);
                    }

                    // Any exception here is caught by the surrounding block, which leaves the
                    // exception database in the list if it was already added.
                    var esbItineraryDbName = "EsbItineraryDb";
                    database = new EntityObjects.Database
                    {
                        name = esbItineraryDbName,
                        sqlInstanceName = esbDbSqlInstanceName,
                        sqlPhysicalServerName =
                            Environment.GetPhysicalServerName(esbDbSqlInstanceName, esbItineraryDbName),
                        biztalkDatabaseType = BizTalkDatabaseType.EsbItineraryDb
                    };
                    Environment.GetDatabaseFileSizes(esbDbSqlInstanceName, esbItineraryDbName,
                        out dataFileIsAutoGrowthEnabled, out logFileIsAutoGrowthEnabled, out dataFileSize,
                        out logFileSize);
                    if (dataFileSize > 0 && logFileSize > 0)
                    {
                        database.dataFileIsAutoGrowthEnabled = dataFileIsAutoGrowthEnabled;
                        database.logFileIsAutoGrowthEnabled = logFileIsAutoGrowthEnabled;
                        database.dataFileSize = dataFileSize;
                        database.logFileSize = logFileSize;
                        otherDatabases.Add(database);
                    }
                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, $"Exception: {ex.Message}");
                }
            }

            #endregion

            // The result pairs the message box list from BizTalkGeneral with the assembled list of
            // other databases.
            return new Databases
            {
                msgboxDatabases = msgboxDatabases,
                otherDatabases = otherDatabases
            };
        }

        /// <summary>
        /// Returns the stored ESB exception database connection string for an environment, or null
        /// when there is no row or the column is NULL. environmentId is converted through the
        /// SqlGuid constructor and must be a GUID string.
        /// </summary>
        internal static string GetEsbExceptionDBConnString(string environmentId)
        {
            SqlCommand cmd = new SqlCommand(
                $"SELECT EsbExceptionDbConnString FROM {SqlTableNames.selvetro_admin_EsbExceptionDb} WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            var dbManager = new DatabaseManager();
            var result = dbManager.ExecuteScalar(RenreTroConnectionString, cmd);
            if (result == null || result == DBNull.Value)
                return null;

            return (string)result;
        }

        /// <summary>
        /// Loads an environment's polling intervals; no matching rows yields an empty collection
        /// rather than null.
        /// </summary>
        internal static PollingIntervals GetPollingInterval(BizTalkEnvironmentSetting environment)
        {
            var sqlCmd =
                new SqlCommand(
                    $"SELECT [MonitoringModule],[PollingInterval] FROM {SqlTableNames.selvetro_admin_PollingInterval} Where [EnvironmentId] = @environmentId");

            sqlCmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            // The environment id is compared as upper-case text, matching the upper-cased value
            // that ManagePollingInterval writes.
            sqlCmd.Parameters["@environmentId"].Value = Convert.ToString(environment.id).ToUpper();

            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCmd);

            var pollingIntervals = new PollingIntervals();
            foreach (DataRow row in dt.Rows)
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException for a
                // MonitoringModule value that matches no PollingMonitoringModule member, which
                // aborts the whole load.
                var pollingInterval = new PollingInterval
                {
                    pollingMonitoringModule =
                        (PollingMonitoringModule)Enum.Parse(typeof(PollingMonitoringModule),
                            Convert.ToString(row["MonitoringModule"])),
                    timeLength = Convert.ToInt32(row["PollingInterval"])
                };
                pollingIntervals.Add(pollingInterval);
            }

            return pollingIntervals;
        }

        /// <summary>
        /// Upserts one module's interval for an environment: a COUNT(*) on module plus upper-cased
        /// environment id picks INSERT when 0 and UPDATE otherwise. The count and the write are
        /// separate commands on separate connections.
        /// </summary>
        public static void ManagePollingInterval(BizTalkEnvironmentSetting environment, PollingInterval pollingInterval)
        {
            var query =
                $"SELECT Count(*) FROM {SqlTableNames.selvetro_admin_PollingInterval} WHERE MonitoringModule = @monitoringModule AND EnvironmentId = @environmentId";

            var countCmd = new SqlCommand(query);

            countCmd.Parameters.Add("@monitoringModule", SqlDbType.NVarChar);
            countCmd.Parameters["@monitoringModule"].Value = pollingInterval.pollingMonitoringModule;

            countCmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            countCmd.Parameters["@environmentId"].Value = environment.id.ToUpper();

            var dbManager = new DatabaseManager();
            var count = dbManager.ExecuteScalar(RenreTroConnectionString, countCmd);

            // COUNT(*) comes back as a boxed int, so the direct cast unboxes it.
            if ((int)count == 0)
            {
                query =
                    $"INSERT INTO {SqlTableNames.selvetro_admin_PollingInterval} ([EnvironmentId],[MonitoringModule],[PollingInterval]) VALUES (@environmentId,@monitoringModule,@pollingInterval)";
            }
            else
            {
                query =
                    $"UPDATE {SqlTableNames.selvetro_admin_PollingInterval} SET [PollingInterval]= @pollingInterval WHERE [MonitoringModule]=@monitoringModule AND [EnvironmentId] = @environmentId ";
            }
            // The write command re-adds all three parameters because the INSERT and UPDATE texts
            // both use @environmentId, @monitoringModule and @pollingInterval.
            using (SqlConnection sqlConn = new SqlConnection(RenreTroConnectionString))
            {
                sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand(query))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConn;

                    sqlCmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@environmentId"].Value = environment.id.ToUpper();

                    sqlCmd.Parameters.Add("@monitoringModule", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@monitoringModule"].Value = pollingInterval.pollingMonitoringModule;

                    sqlCmd.Parameters.Add("@pollingInterval", SqlDbType.Int);
                    sqlCmd.Parameters["@pollingInterval"].Value = Convert.ToInt32(pollingInterval.timeLength);

                    sqlCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Updates an existing dependency row in place: the destination list is always rewritten as
        /// JSON, and the source list only when canUpdateSource is true. Returns true only when at
        /// least one row was affected, so an id with no matching row returns false.
        /// </summary>
        public static bool MaintainDependencies(DependentFile dependentFile, string domainName, string userName, bool canUpdateSource = false)
        {
            var userAlias = $@"{domainName}\{userName}";
            string strUpdate =
                $"UPDATE {SqlTableNames.selvetro_admin_ManageDependencies} SET  SerializedDestinationInfo=@serializedDestinationInfo, LastUpdatedUser = @lastUpdatedUser, LastUpdatedDateTime=@lastUpdatedDateTime";

            if (canUpdateSource)
            {
                // The source clause must be appended before WHERE is added; with canUpdateSource
                // set, the text ends with ", SerializedSourceInfo=@serializedSourceInfo WHERE
                // Id=@dependentId".
                strUpdate = $"{strUpdate} ,SerializedSourceInfo=@serializedSourceInfo";
            }

            // The WHERE clause always references @dependentId, so dependentFile.id must be
            // positive. Otherwise the parameter below is never added and executing the command
            // fails.
            strUpdate = $"{strUpdate} WHERE Id=@dependentId";

            using (SqlConnection sqlConn = new SqlConnection(RenreTroConnectionString))
            {
                sqlConn.Open();
                using (SqlCommand sqlCmd = new SqlCommand(strUpdate))
                {
                    sqlCmd.CommandType = CommandType.Text;
                    sqlCmd.Connection = sqlConn;

                    // The stamp is UTC; GetManageDependenciesRecord later turns it into a string
                    // with Helper.ConvertToUTCDateTimeString.
                    var updatedTime = DateTime.UtcNow;

                    sqlCmd.Parameters.Add("@serializedDestinationInfo", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@serializedDestinationInfo"].Value = JsonConvert.SerializeObject(dependentFile.destinationDependencyFileInfoList);

                    if (canUpdateSource)
                    {
                        sqlCmd.Parameters.Add("@serializedSourceInfo", SqlDbType.NVarChar);
                        sqlCmd.Parameters["@serializedSourceInfo"].Value = JsonConvert.SerializeObject(dependentFile.sourceDependencyFileInfoList);
                    }

                    sqlCmd.Parameters.Add("@lastUpdatedUser", SqlDbType.NVarChar);
                    sqlCmd.Parameters["@lastUpdatedUser"].Value = userAlias;

                    sqlCmd.Parameters.Add("@lastUpdatedDateTime", SqlDbType.DateTime);
                    sqlCmd.Parameters["@lastUpdatedDateTime"].Value = updatedTime;

                    if (dependentFile.id > 0)
                    {
                        sqlCmd.Parameters.Add("@dependentId", SqlDbType.Int);
                        sqlCmd.Parameters["@dependentId"].Value = dependentFile.id;
                    }

                    if (sqlCmd.ExecuteNonQuery() > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every dependency row mapped through GetManageDependenciesRecord, or null when
        /// the table is empty. The flag defaults to true, which lets each record's source entries
        /// feed into its destination list.
        /// </summary>
        public static DependentFileList GetDependentFileList(bool canGetDependenciesfromSource = true)
        {
            string strQuery =
                "SELECT [Id],[Section],[FeatureName],[SerializedSourceInfo],[SerializedDestinationInfo],[LastUpdatedUser],[LastUpdatedDateTime] FROM " +
                SqlTableNames.selvetro_admin_ManageDependencies;

            var dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, strQuery);
            if (dt.Rows == null || dt.Rows.Count == 0)
                return null;

            var dependentFiles = new DependentFileList();
            foreach (DataRow rowDependent in dt.Rows)
            {
                var row = GetManageDependenciesRecord(rowDependent, canGetDependenciesfromSource);
                dependentFiles.Add(row);
            }

            return dependentFiles;
        }

        /// <summary>
        /// Maps one ManageDependencies row to a DependentFile, deserializing the JSON source and
        /// destination lists and converting the last-updated time into a string.
        /// </summary>
        private static DependentFile GetManageDependenciesRecord(DataRow rowDependent, bool canGetDependenciesfromSource)
        {
            DependentFile dependentFile = new DependentFile();
            dependentFile.id = Convert.ToInt32(rowDependent["Id"]);
            dependentFile.section = Convert.ToString(rowDependent["Section"]);
            dependentFile.featureName = Convert.ToString(rowDependent["FeatureName"]);
            // A null SerializedSourceInfo becomes an empty string, which JsonConvert deserializes
            // to null, and a null result starts as an empty list.
            dependentFile.sourceDependencyFileInfoList = JsonConvert.DeserializeObject<SourceDependencyFileInfoList>(Convert.ToString(rowDependent["SerializedSourceInfo"])) ?? new SourceDependencyFileInfoList();
            // A NULL destination column becomes an empty list. Unlike the source column, a
            // non-null destination value is deserialized without a fallback for a null result.
            dependentFile.destinationDependencyFileInfoList = rowDependent["SerializedDestinationInfo"] != DBNull.Value ? JsonConvert.DeserializeObject<DestinationDependencyFileInfoList>(Convert.ToString(rowDependent["SerializedDestinationInfo"])) : new DestinationDependencyFileInfoList();
            // The source and destination lists are passed to AddDestinationDependencyIfNotExists
            // only when the caller asks for it, after both lists exist.
            if (canGetDependenciesfromSource)
            {
                AddDestinationDependencyIfNotExists(dependentFile.sourceDependencyFileInfoList, dependentFile.destinationDependencyFileInfoList);
            }
            dependentFile.lastUpdatedUser = Convert.ToString(rowDependent["LastUpdatedUser"]);
            // A NULL timestamp is replaced with Helper.GetBaseUTCDateTimeString, so
            // lastUpdatedDateTime is set on every record.
            dependentFile.lastUpdatedDateTime = rowDependent["LastUpdatedDateTime"] != DBNull.Value ? Helper.ConvertToUTCDateTimeString(rowDependent["LastUpdatedDateTime"]) : Helper.GetBaseUTCDateTimeString();
            return dependentFile;
        }

    }
}
