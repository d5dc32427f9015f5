/*
 * Reads and writes three SQL Server tables, each filtered by an environment GUID: an executions
 * table holding each run's report XML, a profiles table, and a schedule table. Every statement is
 * a parameterized SqlCommand against one connection string held in a static field. Reads go
 * through DatabaseManager, while upserts and deletes open their own SqlConnection, some of them
 * inside a TransactionScope. GetBHMProfilesAndReportList ties the tables together: it reads the
 * schedule to learn which profile ids are selected, then fetches the newest execution summaries
 * for each selected profile row. DeleteBHMProfile, DeleteBHMProfileSchedule and
 * DeleteBHMExecutions each touch one table, so removing a profile from all three tables takes all
 * three calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Transactions;
using System.Xml;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Newtonsoft.Json;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Static helpers with no shared state besides the connection string; each call builds its own
    /// command and DatabaseManager.
    /// </summary>
    class BHMDb
    {
        /// <summary>
        /// Read once, when the type is first used. If the named entry is missing from
        /// configuration, the indexer returns null, the type initializer throws, and every member
        /// of the class then fails.
        /// </summary>
        static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// Looks up one execution row by its own id within the environment and deserializes its
        /// XmlContent column into a BHMReport. A null scalar returns null. A reportId that is not a
        /// GUID makes the SqlGuid constructor throw before any query is sent.
        /// </summary>
        internal static BHMReport GetBHMReport(BizTalkEnvironmentSetting environment, string reportId)
        {
            // Only the table name is formatted into the text, and it comes from the SqlTableNames
            // constant; both values are bound as parameters.
            SqlCommand cmd = new SqlCommand(string.Format("SELECT XmlContent FROM {0} WHERE EnvironmentId = @environmentId AND Id=@id", SqlTableNames.selvetro_bhm_Executions));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@id"].Value = new SqlGuid(reportId);

            DatabaseManager dm = new DatabaseManager();
            object xmlResult = dm.ExecuteScalar(RenreTroConnectionString, cmd);
            if (xmlResult == null)
            {
                return null;
            }

            // Uses the same UTF-32 deserialization call as GetBHMLastReport, so both readers
            // expect XmlContent in one format.
            return XmlSerializerHelper.DeserializeUTF32<BHMReport>((string)xmlResult);
        }

        /// <summary>
        /// Builds the per-environment view. Only profiles whose id appears in the schedule's
        /// SelectedProfiles JSON array are included, each with up to ten of its latest execution
        /// summaries from GetReportList. With no schedule row or an empty SelectedProfiles,
        /// selectedIds stays empty, so the result is an empty list even when profiles exist.
        /// </summary>
        internal static BHMProfilesAndReportLists GetBHMProfilesAndReportList(BizTalkEnvironmentSetting environment)
        {
            List<string> selectedIds = new List<string>();
            string sqlQuery = "SELECT * FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE EnvironmentId = @environmentId";
           
            // The schedule is read first because its SelectedProfiles decides which profile rows
            // are kept below.
            BHMSchedule schedule = GetBHMSchedule(environment);
            if (schedule != null && !string.IsNullOrEmpty(schedule.selectedProfiles))
            {
                // Convert.ToString of a uniqueidentifier value gives the lowercase hyphenated Guid
                // form. Lowercasing the JSON before parsing lets the case-sensitive List.Contains
                // below match ids that were stored in upper case.
                selectedIds = JsonConvert.DeserializeObject<List<string>>(schedule.selectedProfiles.ToLower());
            }

            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            BHMProfilesAndReportLists bhmProfileAndReports = new BHMProfilesAndReportLists();

            // Each selected profile costs one more query through GetReportList, so the number of
            // round trips grows with the size of the selection.
            foreach (DataRow dr in dt.Rows)
            {
                if (selectedIds.Contains(Convert.ToString(dr["Id"])))
                {
                    // domainName comes from ProfileCollectedServerName, the column that
                    // UpdateBHMCustomProfiles fills from its domainName argument on insert.
                    bhmProfileAndReports.Add(new BHMProfileAndReports()
                    {
                        profileId = Convert.ToString(dr["Id"]),
                        profileFileName = Convert.ToString(dr["ProfileFileName"]),
                        profileName = Convert.ToString(dr["ProfileName"]),
                        domainName = Convert.ToString(dr["ProfileCollectedServerName"]),
                        bhmReportList = GetReportList(environment, Convert.ToString(dr["Id"]))
                    });
                }
            }

            return bhmProfileAndReports;
        }

        /// <summary>
        /// Returns summaries of the ten newest executions of one profile, newest first, without the
        /// report XML. The 10 is formatted into TOP() as a literal, not bound as a parameter. An
        /// unknown profile gives an empty list.
        /// </summary>
        internal static BHMReportList GetReportList(BizTalkEnvironmentSetting environment, string profileId)
        {
            SqlCommand cmd = new SqlCommand(string.Format("SELECT TOP({0}) [Id],[CreatedDateTime],[ExecutionResult],[MonitoringServer] FROM {1} WHERE EnvironmentId = @environmentId AND BhmProfileId=@profileId ORDER BY [CreatedDateTime] DESC ", 10, SqlTableNames.selvetro_bhm_Executions));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@profileId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@profileId"].Value = new SqlGuid(profileId);

            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            BHMReportList allReports = new BHMReportList();
            // CreatedDateTime is passed to Helper.ConvertToUTCDateTimeString as the raw column
            // object. Convert.ToBoolean throws InvalidCastException if ExecutionResult is NULL
            // (DBNull).
            allReports.AddRange(
                    dt.Rows
                        .Cast<DataRow>()
                       .Select(dr => new BHMExecutionResult
                       {
                           reportId = Convert.ToString(dr["Id"]),
                           createdDateTime = Helper.ConvertToUTCDateTimeString(dr["CreatedDateTime"]),
                           executionResult = Convert.ToBoolean(dr["ExecutionResult"]),
                           activeMonitoringServer = Convert.ToString(dr["MonitoringServer"])
                       })
                   );

            return allReports;
        }

        /// <summary>
        /// Returns the newest execution report for the environment, optionally narrowed to one
        /// profile. A null scalar means no matching row and returns null. Stored empty content
        /// throws instead, so "no run yet" and "run stored nothing" stay distinct for the caller.
        /// </summary>
        internal static BHMReport GetBHMLastReport(string environmentId, string profileId)
        {
            // When @bhmProfileId is DBNull, the (@bhmProfileId IS NULL OR ...) predicate turns the
            // profile filter off, so one statement serves both the filtered and the unfiltered
            // case.
            SqlCommand cmd = new SqlCommand("SELECT TOP(1) XmlContent FROM " + SqlTableNames.selvetro_bhm_Executions + " WHERE EnvironmentId = @environmentId AND (@bhmProfileId IS NULL OR BhmProfileId=@bhmProfileId) ORDER BY CreatedDateTime DESC");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);
            cmd.Parameters.Add("@bhmProfileId", SqlDbType.UniqueIdentifier);
            // Both a null and an empty profileId map to DBNull; any other value must parse as a
            // GUID.
            if (!string.IsNullOrEmpty(profileId))
            {
                cmd.Parameters["@bhmProfileId"].Value = new SqlGuid(profileId);
            }
            else
            {
                cmd.Parameters["@bhmProfileId"].Value = DBNull.Value;
            }
            DatabaseManager dm = new DatabaseManager();
            object xmlResult = dm.ExecuteScalar(RenreTroConnectionString, cmd);
            if (xmlResult == null)
            {
                return null;
            }

            string xmlcontent = (string)xmlResult;
            // Only an empty string reaches this throw, because a null result already returned
            // above.
            if (string.IsNullOrEmpty(xmlcontent))
                throw new Exception("The last report content is empty. Looks like the Message Box Viewer execution is having some problem.");

            return XmlSerializerHelper.DeserializeUTF32<BHMReport>(xmlcontent);
        }

        /// <summary>
        /// Takes the QueryReportXmlContent of the profile's newest execution and flattens it into a
        /// columns/records XElement. The flattening keeps only the root's children whose element
        /// name starts with queryReportId. queryReportId does not filter the query: the newest row
        /// is picked first and then matched by name prefix. Returns null when no row is found.
        /// </summary>
        internal static XElement GetBHMQueryReport(BizTalkEnvironmentSetting environment, string profileId, string queryReportId)
        {
            // Unlike GetBHMLastReport, this query requires profileId and has no NULL fallback, so
            // a null or non-GUID value throws in the SqlGuid constructor.
            SqlCommand cmd = new SqlCommand("SELECT TOP(1) QueryReportXmlContent FROM " + SqlTableNames.selvetro_bhm_Executions + " WHERE EnvironmentId = @environmentId AND BhmProfileId=@bhmProfileId ORDER BY CreatedDateTime DESC");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@bhmProfileId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@bhmProfileId"].Value = new SqlGuid(profileId);
            DatabaseManager db = new DatabaseManager();
            object xmlResult = db.ExecuteScalar(RenreTroConnectionString, cmd);
            if (xmlResult == null)
            {
                return null;
            }

            string xmlcontent = (string)xmlResult;
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xmlcontent);
            // ChildNodes[0] is taken as the root. If the stored XML starts with an XML declaration
            // or a comment, that node is index 0 instead of the element.
            XmlNode root = xd.ChildNodes[0];
            DataTable dt = new DataTable();

            for (int iNode = 0; iNode < root.ChildNodes.Count; iNode++)
            {
                // This is a case-sensitive prefix match. For example, with queryReportId "Q1", the
                // elements Q1, Q1_a and Q10 all become rows.
                if (root.ChildNodes[iNode].Name.StartsWith(queryReportId))
                {
                    XmlAttributeCollection attributes = root.ChildNodes[iNode].Attributes;
                    DataRow dr = dt.NewRow();
                    for (int i = 0; i < attributes.Count; i++)
                    {
                        XmlAttribute attribute = attributes[i];
                        // Columns are added as attributes first appear, so a later element with a
                        // new attribute widens the table. For example, <Q1 a='1'/> followed by <Q1
                        // a='2' b='3'/> gives columns a and b, and the first row holds DBNull in
                        // b.
                        if (!dt.Columns.Contains(attribute.Name))
                        {
                            dt.Columns.Add(attribute.Name);
                        }
                        dr[attribute.Name] = attribute.Value;
                    }

                    // Matching elements with no attributes still add a row, which becomes a record
                    // whose attributes are all empty.
                    dt.Rows.Add(dr);
                }
            }

            //Start  building XML response
            XElement columns = new XElement("columns");
            XElement items = new XElement("records");
            XElement root1 = new XElement("root", columns, items);
            // sColumns keeps the original column names for the row lookups, because the emitted
            // attribute names have spaces stripped.
            List<string> sColumns = new List<string>();
            foreach (DataColumn column in dt.Columns)
            {
                string sColumn = column.ColumnName;
                sColumns.Add(sColumn);
                columns.Add(new XElement("column", new XAttribute("name", sColumn.Replace(" ", ""))));
            }

            foreach (DataRow row in dt.Rows)
            {
                XElement item = new XElement("record");
                foreach (string sColumn in sColumns)
                {
                    string sAttributeName = sColumn.Replace(" ", "");
                    string sAttributeValue;
                    // DBNull cells, left by the column widening above, become empty strings, so
                    // every record carries the same attribute set as the columns list.
                    if (row[sColumn] is System.DBNull)
                    {
                        sAttributeValue = string.Empty;
                    }
                    else
                    {
                        sAttributeValue = row[sColumn].ToString();
                    }
                    item.Add(new XAttribute(sAttributeName, sAttributeValue));
                }
                items.Add(item);
            }
            // The result has the shape root > columns > column(name) and root > records >
            // record(one attribute per column). With no matching elements, both sections are
            // empty.
            return root1;
        }

        internal static string GetLastBHMScheduleServerName(BizTalkEnvironmentSetting environment, string profileId)
        {
            // Takes the MonitoringServer of the newest execution row of the environment, limited
            // to the profile when one is given.
            SqlCommand cmd = new SqlCommand("SELECT TOP(1) MonitoringServer FROM " + SqlTableNames.selvetro_bhm_Executions + " WHERE EnvironmentId = @environmentId AND (@bhmProfileId IS NULL OR BhmProfileId=@bhmProfileId) ORDER BY CreatedDateTime DESC");
            DatabaseManager dm = new DatabaseManager();

            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@bhmProfileId", SqlDbType.UniqueIdentifier);
            if (string.IsNullOrEmpty(profileId))
            {
                cmd.Parameters["@bhmProfileId"].Value = DBNull.Value;
            }
            else
            {
                cmd.Parameters["@bhmProfileId"].Value = new SqlGuid(profileId);
            }

            // If the scalar is DBNull, the method returns string.Empty. Otherwise the same command
            // runs a second time and that result is cast to string and returned.
            if (dm.ExecuteScalar(RenreTroConnectionString, cmd) != DBNull.Value)
            {
                string server = (string)dm.ExecuteScalar(RenreTroConnectionString, cmd);
                return server;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Reads the environment's schedule row into a BHMSchedule, expanding the stored CSV
        /// columns into one flag per weekday and one per hour from 0 to 23 through DbMethodsHelper.
        /// Returns null when no row exists; if there are several rows, only the first is used.
        /// </summary>
        internal static BHMSchedule GetBHMSchedule(BizTalkEnvironmentSetting environment)
        {
            SqlCommand cmd = new SqlCommand("SELECT SelectedProfiles, DaysOfWeek, TimesOfDay, LastModifiedDomain, LastModifiedUser, LastModifiedDateTime FROM " + SqlTableNames.selvetro_bhm_Schedule + " WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt == null || dt.Rows == null || dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = dt.Rows[0];
            // Convert.ToString turns a NULL column into an empty string, so the helpers receive ""
            // and never DBNull.
            string daysOfWeekCsv = Convert.ToString(dr["DaysOfWeek"]);
            string timesOfDayCsv = Convert.ToString(dr["TimesOfDay"]);

            DaysOfWeek daysOfWeek = new DaysOfWeek()
            {
                Mon = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Mon"),
                Tue = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Tue"),
                Wed = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Wed"),
                Thu = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Thu"),
                Fri = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Fri"),
                Sat = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Sat"),
                Sun = DbMethodsHelper.IsDayOfWeekChecked(daysOfWeekCsv, "Sun"),
            };

            // Each property gets its hour as an int that matches its name, so Thirteen is checked
            // against 13 in the CSV.
            TimeOfDays timeOfDays = new TimeOfDays()
            {
                Zero = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 0),
                One = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 1),
                Two = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 2),
                Three = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 3),
                Four = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 4),
                Five = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 5),
                Six = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 6),
                Seven = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 7),
                Eight = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 8),
                Nine = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 9),
                Ten = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 10),
                Eleven = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 11),
                Twelve = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 12),
                Thirteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 13),
                Fourteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 14),
                Fifteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 15),
                Sixteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 16),
                Seventeen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 17),
                Eighteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 18),
                Nineteen = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 19),
                Twenty = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 20),
                TwentyOne = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 21),
                TwentyTwo = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 22),
                TwentyThree = DbMethodsHelper.IsTimeOfDayChecked(timesOfDayCsv, 23),
            };

            // SelectedProfiles is kept as the raw JSON text; GetBHMProfilesAndReportList
            // lowercases and parses it.
            BHMSchedule schedule = new BHMSchedule()
            {
                selectedProfiles = Convert.ToString(dr["SelectedProfiles"]),
                daysOfWeek = daysOfWeek,
                timeOfDays = timeOfDays,
                lastModifiedDomain = Convert.ToString(dr["LastModifiedDomain"]),
                lastModifiedUser = Convert.ToString(dr["LastModifiedUser"]),
                lastModifiedDateTime = Helper.ConvertToUTCDateTimeString(dr["LastModifiedDateTime"])
            };

            return schedule;
        }

        /// <summary>
        /// Only sets RunNow on the environment's schedule row; nothing here runs or waits. With no
        /// schedule row, the update affects zero rows and nothing reports that.
        /// </summary>
        internal static void RunBHMNow(BizTalkEnvironmentSetting environment)
        {
            SqlCommand cmd = new SqlCommand("UPDATE " + SqlTableNames.selvetro_bhm_Schedule + " SET RunNow='true' WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            DatabaseManager dm = new DatabaseManager();
            dm.ExecuteNonQuery(RenreTroConnectionString, cmd);
        }

        /// <summary>
        /// Wraps the upsert in a TransactionScope. Complete is reached only after the inner call
        /// returns, so an exception there leaves the scope uncompleted and its dispose rolls the
        /// work back.
        /// </summary>
        internal static void UpdateBHMSchedule(string toolDirectory, BizTalkEnvironmentSetting environment, BHMSchedule schedule, string domainName, string userName)
        {
            using (TransactionScope storedProcTransaction = DatabaseManager.CreateTransactionScope())
            {
                UpdateBHMSchedule(environment, schedule, domainName, userName);
                storedProcTransaction.Complete();
            }
        }

        /// <summary>
        /// Upserts by count: SELECT COUNT(*) chooses between an INSERT with a fresh Guid id and an
        /// UPDATE of every schedule row of the environment. The write uses its own SqlConnection,
        /// which is opened inside the caller's TransactionScope and enlists in it by default.
        /// </summary>
        private static void UpdateBHMSchedule(BizTalkEnvironmentSetting environment, BHMSchedule schedule, string domainName, string userName)
        {
            string sqlQuery = "SELECT COUNT(*) FROM " + SqlTableNames.selvetro_bhm_Schedule + " WHERE EnvironmentId=@environmentId";

            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dm = new DatabaseManager();

            // COUNT(*) yields an int, so the unboxing cast holds. A count of 2 or more still takes
            // the UPDATE branch.
            int recordCount = (int)dm.ExecuteScalar(RenreTroConnectionString, cmd);
            // Both CSV strings are built before the branch because the INSERT and the UPDATE both
            // store them.
            string daysOfWeekCSV = DbMethodsHelper.ConvertToCSV(schedule.daysOfWeek);
            string timeOfDaysCSV = DbMethodsHelper.ConvertToCSV(schedule.timeOfDays);

            if (recordCount == 0)
            {
                sqlQuery = "INSERT INTO " + SqlTableNames.selvetro_bhm_Schedule + " ([Id],[EnvironmentId],[SelectedProfiles],[DaysOfWeek],[TimesOfDay],[LastModifiedDomain],[LastModifiedUser],[LastModifiedDateTime]) VALUES (@id, @environmentId,@selectedProfiles, @daysOfWeek, @timesOfDay, @lastModifiedDomain, @lastModifiedUser, @lastModifiedDateTime)";
            }
            else
            {
                sqlQuery = "UPDATE " + SqlTableNames.selvetro_bhm_Schedule + " SET SelectedProfiles=@selectedProfiles, DaysOfWeek=@daysOfWeek, TimesOfDay=@timesOfDay, LastModifiedDomain=@lastModifiedDomain, LastModifiedUser=@lastModifiedUser, LastModifiedDateTime=@lastModifiedDateTime WHERE EnvironmentId=@environmentId";
            }

            using (SqlConnection dbConnection = new SqlConnection(RenreTroConnectionString))
            {
                dbConnection.Open();
                using (SqlCommand dbCmd = new SqlCommand(sqlQuery))
                {
                    dbCmd.CommandType = CommandType.Text;
                    dbCmd.Connection = dbConnection;

                    // @id appears only in the INSERT text, so it is bound only on that branch.
                    if (recordCount == 0)
                    {
                        dbCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@id"].Value = Guid.NewGuid();
                    }
                    dbCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    dbCmd.Parameters.Add("@selectedProfiles", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@daysOfWeek", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@timesOfDay", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@lastModifiedDomain", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@lastModifiedUser", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);


                    // SqlGuid.Parse here and new SqlGuid elsewhere both parse the string form of
                    // environment.id.
                    dbCmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);
                    dbCmd.Parameters["@selectedProfiles"].Value = schedule.selectedProfiles;
                    dbCmd.Parameters["@daysOfWeek"].Value = daysOfWeekCSV;
                    dbCmd.Parameters["@timesOfDay"].Value = timeOfDaysCSV;
                    dbCmd.Parameters["@lastModifiedDomain"].Value = domainName;
                    dbCmd.Parameters["@lastModifiedUser"].Value = userName;
                    // LastModifiedDateTime comes from Helper.GetTimeStamp on this side, not from
                    // the database clock.
                    dbCmd.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                    dbCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the environment's schedule rows inside a TransactionScope; profiles and
        /// executions are left untouched.
        /// </summary>
        public static void DeleteBHMSchedule(string environmentId)
        {
            string query = @"DELETE FROM " + SqlTableNames.selvetro_bhm_Schedule + " WHERE [EnvironmentId] = @environmentId";

            using (TransactionScope storedProcTransaction = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection dbConnection = new SqlConnection(RenreTroConnectionString))
                {
                    dbConnection.Open();
                    using (SqlCommand dbCmd = dbConnection.CreateCommand())
                    {
                        dbCmd.CommandText = query;
                        dbCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environmentId);
                        dbCmd.ExecuteNonQuery();
                    }
                    // Complete runs only after ExecuteNonQuery succeeds. Here it is called while
                    // the connection is still open, whereas the profile and execution deletes call
                    // it after the connection is disposed; in both cases the scope commits when it
                    // is disposed.
                    storedProcTransaction.Complete();
                }
            }
        }

        /// <summary>
        /// Upserts a profile keyed by environment and ProfileFileName, not by Id. A new file name
        /// inserts a row with a fresh Guid and stores domainName as ProfileCollectedServerName. An
        /// existing file name only updates ProfileConfig, ProfileName and the timestamp, so the
        /// server name set on insert is kept. No TransactionScope is opened here.
        /// </summary>
        internal static void UpdateBHMCustomProfiles(string environmentId, string profileFileName, string profileName, string profileConfig, string domainName)
        {
            string sqlQuery = "SELECT COUNT(*) FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE EnvironmentId=@environmentId AND ProfileFileName=@profileFileName";

            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);
            cmd.Parameters.Add("@profileFileName", SqlDbType.NVarChar);
            cmd.Parameters["@profileFileName"].Value = profileFileName;

            DatabaseManager dm = new DatabaseManager();

            int recordCount = (int)dm.ExecuteScalar(RenreTroConnectionString, cmd);

            if (recordCount == 0)
            {
                sqlQuery = "INSERT INTO " + SqlTableNames.selvetro_bhm_Profiles + " ([Id],[EnvironmentId],[ProfileFileName],[ProfileName],[ProfileConfig],[ProfileCollectedServerName],[LastModifiedDateTime]) VALUES (@id,@environmentId,@profileFileName,@profileName,@profileConfig,@domainName,@lastModifiedDateTime)";
            }
            else
            {
                sqlQuery = "UPDATE " + SqlTableNames.selvetro_bhm_Profiles + " SET ProfileConfig=@profileConfig,ProfileName=@profileName, LastModifiedDateTime=@lastModifiedDateTime WHERE EnvironmentId=@environmentId AND ProfileFileName=@profileFileName";
            }

            using (SqlConnection dbConnection = new SqlConnection(RenreTroConnectionString))
            {
                dbConnection.Open();
                using (SqlCommand dbCmd = new SqlCommand(sqlQuery))
                {
                    dbCmd.CommandType = CommandType.Text;
                    dbCmd.Connection = dbConnection;

                    if (recordCount == 0)
                    {
                        dbCmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@id"].Value = Guid.NewGuid();

                        // @domainName appears only in the INSERT text, so it is bound only on that
                        // branch.
                        dbCmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
                        dbCmd.Parameters["@domainName"].Value = domainName;
                    }
                    dbCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    dbCmd.Parameters.Add("@profileFileName", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@profileName", SqlDbType.NVarChar);
                    dbCmd.Parameters.Add("@profileConfig", SqlDbType.NText);
                    dbCmd.Parameters.Add("@lastModifiedDateTime", SqlDbType.DateTime);

                    dbCmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environmentId);
                    dbCmd.Parameters["@profileFileName"].Value = profileFileName;
                    dbCmd.Parameters["@profileName"].Value = profileName;
                    dbCmd.Parameters["@profileConfig"].Value = profileConfig;
                    dbCmd.Parameters["@lastModifiedDateTime"].Value = Helper.GetTimeStamp();

                    dbCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Lists every profile of the environment, including ProfileConfig. ProfileFileName is not
        /// selected, so profileFileName keeps its default value in these results.
        /// </summary>
        internal static BHMProfileList GetBHMProfiles(string environmentId)
        {
            SqlCommand cmd = new SqlCommand("SELECT Id,EnvironmentId,ProfileName,ProfileConfig,ProfileCollectedServerName FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            BHMProfileList allProfiles = new BHMProfileList();
            // dr["environmentId"] resolves to the EnvironmentId column because DataRow column
            // lookup falls back to a case-insensitive match.
            allProfiles.AddRange(
                     dt.Rows.Cast<DataRow>().Select(dr => new BHMProfile
                     {
                         profileId = Convert.ToString(dr["Id"]),
                         environmentId = Convert.ToString(dr["environmentId"]),
                         profileName = Convert.ToString(dr["ProfileName"]),
                         profileConfig = Convert.ToString(dr["ProfileConfig"]),
                         domainName = Convert.ToString(dr["ProfileCollectedServerName"])
                     })
                    );

            return allProfiles;
        }

        /// <summary>
        /// Uses the same mapping as GetBHMProfiles but filters by ProfileCollectedServerName across
        /// all environments, and also selects ProfileFileName.
        /// </summary>
        internal static BHMProfileList GetServerBHMProfiles(string domainName)
        {
            SqlCommand cmd = new SqlCommand("SELECT Id,EnvironmentId,ProfileFileName,ProfileName,ProfileConfig,ProfileCollectedServerName FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE ProfileCollectedServerName = @domainName");
            cmd.Parameters.Add("@domainName", SqlDbType.NVarChar);
            cmd.Parameters["@domainName"].Value = domainName;

            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            BHMProfileList allProfiles = new BHMProfileList();
            allProfiles.AddRange(
                     dt.Rows.Cast<DataRow>().Select(dr => new BHMProfile
                     {
                         profileId = Convert.ToString(dr["Id"]),
                         environmentId = Convert.ToString(dr["environmentId"]),
                         profileFileName = Convert.ToString(dr["ProfileFileName"]),
                         profileName = Convert.ToString(dr["ProfileName"]),
                         profileConfig = Convert.ToString(dr["ProfileConfig"]),
                         domainName = Convert.ToString(dr["ProfileCollectedServerName"])
                     })
                    );

            return allProfiles;
        }


        /// <summary>
        /// Deletes one profile row matched by both environment and id, so an id from another
        /// environment deletes nothing. The profile's executions and its entry in SelectedProfiles
        /// remain; DeleteBHMExecutions and DeleteBHMProfileSchedule remove those.
        /// </summary>
        internal static void DeleteBHMProfile(string environmentId, string profileId)
        {
            string query = @"DELETE FROM " + SqlTableNames.selvetro_bhm_Profiles + " WHERE [EnvironmentId]=@environmentId AND [Id] = @profileId";

            using (TransactionScope storedProcTransaction = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection dbConnection = new SqlConnection(RenreTroConnectionString))
                {
                    dbConnection.Open();
                    using (SqlCommand dbCmd = dbConnection.CreateCommand())
                    {
                        dbCmd.CommandText = query;
                        dbCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);
                        dbCmd.Parameters.Add("@profileId", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@profileId"].Value = new SqlGuid(profileId);

                        dbCmd.ExecuteNonQuery();
                    }
                }
                storedProcTransaction.Complete();
            }
        }

        /// <summary>
        /// Removes profileId from the environment's SelectedProfiles JSON array and writes the
        /// array back. Nothing is written when there is no schedule row, when the array
        /// deserializes to null (for example from an empty or JSON-null column), or when the id is
        /// absent.
        /// </summary>
        internal static void DeleteBHMProfileSchedule(string environmentId, string profileId)
        {
            SqlCommand cmd = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_bhm_Schedule + " WHERE EnvironmentId = @environmentId");
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);
            DatabaseManager dm = new DatabaseManager();
            DataTable dt = dm.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
            {
                var profilesArr = JsonConvert.DeserializeObject<List<string>>(Convert.ToString(dt.Rows[0]["SelectedProfiles"]));
                // Contains and Remove compare exactly, so the id must match the stored case.
                // Remove drops only the first occurrence: ["a","b","a"] minus "a" leaves
                // ["b","a"].
                if (profilesArr != null && profilesArr.Contains(profileId))
                {
                    profilesArr.Remove(profileId);

                    // Writes the compact JSON form, such as ["b","a"], which is the text
                    // GetBHMProfilesAndReportList later lowercases and parses.
                    string serializedProfiles = JsonConvert.SerializeObject(profilesArr);
                    SqlCommand updateCmd = new SqlCommand("UPDATE " + SqlTableNames.selvetro_bhm_Schedule + " SET SelectedProfiles = @serializedProfiles WHERE EnvironmentId= @environmentId");
                    updateCmd.Parameters.Add("@serializedProfiles", SqlDbType.NVarChar).Value = serializedProfiles;
                    updateCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier).Value = new SqlGuid(environmentId);

                    // No TransactionScope spans the read above and this write; the update replaces
                    // whatever SelectedProfiles holds at the moment it runs.
                    DatabaseManager dm1 = new DatabaseManager();
                    dm1.ExecuteNonQuery(RenreTroConnectionString, updateCmd);
                }
            }
        }

        /// <summary>
        /// Deletes every execution row of one profile in the environment inside a TransactionScope.
        /// Afterwards GetReportList returns an empty list for that profile, and GetBHMLastReport
        /// with that profile id returns null.
        /// </summary>
        internal static void DeleteBHMExecutions(string environmentId, string profileId)
        {
            string query = @"DELETE FROM " + SqlTableNames.selvetro_bhm_Executions + " WHERE [EnvironmentId]=@environmentId AND [BhmProfileId]=@profileId";

            using (TransactionScope storedProcTransaction = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection dbConnection = new SqlConnection(RenreTroConnectionString))
                {
                    dbConnection.Open();
                    using (SqlCommand dbCmd = dbConnection.CreateCommand())
                    {
                        dbCmd.CommandText = query;
                        dbCmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@environmentId"].Value = new SqlGuid(environmentId);
                        dbCmd.Parameters.Add("@profileId", SqlDbType.UniqueIdentifier);
                        dbCmd.Parameters["@profileId"].Value = new SqlGuid(profileId);

                        dbCmd.ExecuteNonQuery();
                    }
                }
                storedProcTransaction.Complete();
            }
        }
    }
}
