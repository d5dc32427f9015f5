/*
 * Queries a message-box SQL database for suspended instances and the module names that own them,
 * returning counts, a latest suspend time or name lists. Each method builds T-SQL with a
 * StringBuilder and puts the two suspended-state constants into the text with string.Format.
 * Application names are bound as NVarChar parameters, and the command or text goes to a new
 * DatabaseManager with the server and database stored by the constructor. The shorter overloads
 * pass an empty name to a fuller one, and an empty name means no name filter. Apart from those two
 * readonly connection targets, nothing is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    internal class BizTalkMsgBoxDb
    {
        /// <summary>
        /// Both values are put into the query text as numbers rather than bound. The first three
        /// count queries test them as bit flags with &amp;, while the grouped method compares
        /// nState for equality with each.
        /// </summary>
        private const int SuspendedResumableState = 4;
        private const int SuspendedNonResumableState = 32;

        /// <summary>
        /// Server and database handed to DatabaseManager for every query; they are set once in the
        /// constructor, so an instance always targets the same database.
        /// </summary>
        private readonly string _msgboxDbSQLInstanceName = string.Empty;
        private readonly string _msgboxDbName = string.Empty;

        internal BizTalkMsgBoxDb(string msgboxDbSQLInstanceName, string msgboxDbName)
        {
            _msgboxDbSQLInstanceName = msgboxDbSQLInstanceName;
            _msgboxDbName = msgboxDbName;
        }

        /// <summary>
        /// Returns the suspended count and, through lastSuspendedTime, the newest
        /// dtSuspendTimeStamp passed through Helper.ConvertToLocalTime. An empty applicationName
        /// counts across all modules.
        /// </summary>
        internal int GetSuspendedInstancesCount(string applicationName, out DateTime? lastSuspendedTime)
        {
            lastSuspendedTime = null;
            int result = 0;

            DatabaseManager databaseManager = new DatabaseManager();

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT count(*), max(dtSuspendTimeStamp) ");
            stringBuilder.Append("FROM InstancesSuspended AS ist WITH (ROWLOCK READPAST)  JOIN Applications AS a WITH (ROWLOCK) ");
            stringBuilder.Append("ON a.uidAppID = ist.uidAppOwnerID LEFT JOIN Services AS s WITH (ROWLOCK) LEFT JOIN Modules AS m WITH (ROWLOCK) ");
            stringBuilder.Append("ON m.nModuleID = s.nModuleID ");
            stringBuilder.Append("ON s.uidServiceID = ist.uidServiceID ");
            // The {0} and {1} placeholders are filled by string.Format below, so any literal brace
            // added to this text must be doubled. Services and Modules are LEFT JOINed, so
            // instances without a module are counted only when no name filter is appended.
            stringBuilder.Append("WHERE (((ist.nState & {0}) > 0)  OR ((ist.nState & {1}) > 0))");
            // Only the exact empty string skips the filter; the parameter is added below either
            // way and is simply unused when the clause is absent.
            if (applicationName != string.Empty)
            {
                stringBuilder.Append("AND  m.nvcName = @applicationName ");
            }

            SqlCommand cmd = new SqlCommand(string.Format(stringBuilder.ToString(), SuspendedResumableState, SuspendedNonResumableState));
            cmd.Parameters.Add("@applicationName", SqlDbType.NVarChar);
            cmd.Parameters["@applicationName"].Value = applicationName;

            DataTable datatable = databaseManager.ExecuteSQLQuery(_msgboxDbSQLInstanceName, _msgboxDbName, cmd);

            // An aggregate without GROUP BY returns one row even when nothing matches, with count
            // 0 and a NULL max, so result stays 0 and lastSuspendedTime stays null.
            if (datatable.Rows != null && datatable.Rows.Count > 0)
            {
                DataRow row = datatable.Rows[0];

                if (!(row[0] is DBNull))
                {
                    result = Convert.ToInt32(row[0]);
                }

                if (!(row[1] is DBNull))
                {
                    lastSuspendedTime = Helper.ConvertToLocalTime(Convert.ToDateTime(row[1]));
                }
            }
            return result;
        }

        internal int GetSuspendedInstancesCount(out DateTime? lastSuspendedTime)
        {
            return GetSuspendedInstancesCount(string.Empty, out lastSuspendedTime);
        }

        /// <summary>
        /// Same filter as the out overload, but runs ExecuteScalar on count(*) alone, so no
        /// timestamp is read.
        /// </summary>
        internal int GetSuspendedInstancesCount(string applicationName)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT count(*) ");
            stringBuilder.Append("FROM InstancesSuspended AS ist WITH (ROWLOCK READPAST)  JOIN Applications AS a WITH (ROWLOCK) ");
            stringBuilder.Append("ON a.uidAppID = ist.uidAppOwnerID LEFT JOIN Services AS s WITH (ROWLOCK) LEFT JOIN Modules AS m WITH (ROWLOCK) ");
            stringBuilder.Append("ON m.nModuleID = s.nModuleID ");
            stringBuilder.Append("ON s.uidServiceID = ist.uidServiceID ");
            stringBuilder.Append("WHERE (((ist.nState & {0}) > 0)  OR ((ist.nState & {1}) > 0))");
            if (applicationName != string.Empty)
            {
                stringBuilder.Append("AND  m.nvcName = @applicationName ");
            }

            SqlCommand cmd = new SqlCommand(string.Format(stringBuilder.ToString(), SuspendedResumableState, SuspendedNonResumableState));
            cmd.Parameters.Add("@applicationName", SqlDbType.NVarChar);
            cmd.Parameters["@applicationName"].Value = applicationName;

            DatabaseManager databaseManager = new DatabaseManager();
            object o = databaseManager.ExecuteScalar(_msgboxDbSQLInstanceName, _msgboxDbName, cmd);

            // SQL Server returns count(*) as int, so the boxed value unboxes with a direct cast.
            if (o != DBNull.Value)
            {
                return (int)o;
            }

            return 0;
        }

        internal int GetSuspendedInstancesCount()
        {
            return GetSuspendedInstancesCount(string.Empty);
        }

        /// <summary>
        /// Counts suspended instances whose module name is in applicationNames. An empty list
        /// appends no IN clause and counts every module, and the extra format argument is then
        /// ignored.
        /// </summary>
        internal int GetSuspendedInstancesCount(List<string> applicationNames)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT count(*) ");
            stringBuilder.Append("FROM InstancesSuspended AS ist WITH (ROWLOCK READPAST)  JOIN Applications AS a WITH (ROWLOCK) ");
            stringBuilder.Append("ON a.uidAppID = ist.uidAppOwnerID LEFT JOIN Services AS s WITH (ROWLOCK) LEFT JOIN Modules AS m WITH (ROWLOCK) ");
            stringBuilder.Append("ON m.nModuleID = s.nModuleID ");
            stringBuilder.Append("ON s.uidServiceID = ist.uidServiceID ");
            stringBuilder.Append("WHERE (((ist.nState & {0}) > 0)  OR ((ist.nState & {1}) > 0))");
            if (applicationNames.Count > 0)
            {
                stringBuilder.Append("AND  m.nvcName in ({2}) ");
            }

            SqlCommand cmd = new SqlCommand();
            var strApplicationNames = "";
            int parameterIndex = 0;
            // Each name gets its own numbered parameter. For example, ["A", "B"] binds
            // @applicationName0 = A and @applicationName1 = B, and the trimmed list becomes
            // "@applicationName0,@applicationName1". Null entries are bound as empty strings.
            foreach (string applicationName in applicationNames)
            {
                string parameterName = "@applicationName" + parameterIndex++;
                strApplicationNames += parameterName + ",";
                cmd.Parameters.Add(parameterName, SqlDbType.NVarChar).Value = applicationName ?? string.Empty;
            }
            strApplicationNames = strApplicationNames.TrimEnd(',');
            string finalQuery = string.Format(stringBuilder.ToString(), SuspendedResumableState, SuspendedNonResumableState, strApplicationNames);
            cmd.CommandText = finalQuery;

            DatabaseManager databaseManager = new DatabaseManager();
            object o = databaseManager.ExecuteScalar(_msgboxDbSQLInstanceName, _msgboxDbName, cmd);
            if (o != DBNull.Value)
            {
                return (int)o;
            }
            return 0;
        }

        /// <summary>
        /// Returns those names from applicationNames that appear as a module name on at least one
        /// Instances row, suspended or not. The joins to InstancesPendingOperations and
        /// InstancesSuspended add no condition, and DISTINCT collapses the duplicate rows they can
        /// produce.
        /// </summary>
        internal List<string> GetApplicationNamesWithInstances(List<string> applicationNames)
        {
            SqlCommand cmd = new SqlCommand();
            List<string> parameterNames = new List<string>();
            foreach (string applicationName in applicationNames)
            {
                string parameterName = "@applicationName" + parameterNames.Count;
                parameterNames.Add(parameterName);
                cmd.Parameters.Add(parameterName, SqlDbType.NVarChar).Value = applicationName ?? string.Empty;
            }
            // SQL rejects an empty IN () list, so an empty input gets one placeholder bound to an
            // empty string; the query still parses, and only a module with an empty name could
            // match.
            if (parameterNames.Count == 0)
            {
                parameterNames.Add("@applicationName0");
                cmd.Parameters.Add("@applicationName0", SqlDbType.NVarChar).Value = string.Empty;
            }
            string applicationNamesLike = string.Join(",", parameterNames);

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("SELECT DISTINCT m.nvcName as DistinctAppName FROM Instances AS i WITH (ROWLOCK READPAST) ");
            stringBuilder.AppendLine("JOIN Applications AS a WITH (ROWLOCK) ON i.uidAppOwnerID = a.uidAppID ");
            stringBuilder.AppendLine("LEFT JOIN InstancesPendingOperations AS ipo WITH (ROWLOCK READPAST) ON ipo.uidInstanceID = i.uidInstanceID ");
            stringBuilder.AppendLine("LEFT JOIN InstancesSuspended AS ist WITH (ROWLOCK READPAST) ON ist.uidInstanceID = i.uidInstanceID ");
            stringBuilder.AppendLine("LEFT JOIN [Services] AS s WITH (ROWLOCK) JOIN Modules AS m WITH (ROWLOCK) ON s.nModuleID = m.nModuleID ON i.uidServiceID = s.uidServiceID ");
            stringBuilder.AppendLine("WHERE m.nvcName in ({0})");

            string finalQuery = String.Format(stringBuilder.ToString(), applicationNamesLike);
            cmd.CommandText = finalQuery;

            DatabaseManager databaseManager = new DatabaseManager();
            // Goes through the connection-string overload of ExecuteSQLQueryToList, which reads
            // the DistinctAppName alias of each row into a string.
            string connString = databaseManager.ConstructConnectionString(_msgboxDbSQLInstanceName, _msgboxDbName);
            return databaseManager.ExecuteSQLQueryToList(connString, cmd, "DistinctAppName");
        }

        /// <summary>
        /// Returns suspended-instance counts keyed by module name, summed across both suspended
        /// states; null is returned only when the table or its Rows is null.
        /// </summary>
        internal Dictionary<string, int> GetSuspendedInstancesCountGroupedByApplication()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("SELECT count(*), i.nState, m.nvcName FROM Instances as i WITH (NOLOCK) ");
            stringBuilder.Append("        JOIN Applications as a WITH (NOLOCK) ON a.uidAppID = i.uidAppOwnerID ");
            stringBuilder.Append("LEFT	JOIN [Services] AS s WITH (NOLOCK) ");
            stringBuilder.Append("LEFT	JOIN Modules AS m WITH (NOLOCK) ON m.nModuleID = s.nModuleID ON s.uidServiceID = i.uidServiceID ");
            stringBuilder.Append("LEFT	JOIN InstancesPendingOperations as ipo WITH (NOLOCK) ON i.uidInstanceID = ipo.uidInstanceID ");
            // Grouping by state and name lets one module produce two rows, one per suspended
            // state, which the loop below merges.
            stringBuilder.Append("group by i.nState,m.nvcName ");
            stringBuilder.Append("having nState={0} or nState={1}");

            string finalQuery = string.Format(stringBuilder.ToString(), SuspendedResumableState, SuspendedNonResumableState);

            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dt = databaseManager.ExecuteSQLQuery(_msgboxDbSQLInstanceName, _msgboxDbName, finalQuery);
            if (dt != null && dt.Rows != null)
            {
                Dictionary<string, int> appCounts = new Dictionary<string, int>();
                foreach (DataRow row in dt.Rows)
                {
                    int count = Convert.ToInt32(row[0]);
                    // A NULL module name, from an instance without a matching service or module,
                    // converts to an empty string and is counted under that key.
                    string appName = Convert.ToString(row[2]);

                    // For example, rows (3, 4, "App") and (2, 32, "App") give App = 5.
                    if (!appCounts.ContainsKey(appName))
                    {
                        appCounts.Add(appName, count);
                    }
                    else
                    {
                        appCounts[appName] = appCounts[appName] + count;
                    }
                }
                return appCounts;
            }

            return null;
        }

    }
}
