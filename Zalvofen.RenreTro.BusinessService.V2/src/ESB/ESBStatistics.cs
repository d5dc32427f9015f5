/*
 * Reads fault and resubmission statistics from an environment's ESB exception database, and
 * itinerary statistics from its BAM primary import database, and turns each result set into a
 * chart-ready collection. Each public static method resolves its connection string from the
 * environment id, runs one SQL query and maps the rows. Most methods take a window from the
 * caller's start time to the current UTC time. The fault and resubmission methods keep a row only
 * when its application is in the user's access policy or the user is a super user. The "over time"
 * methods group adjacent rows into series of points whose x is milliseconds since 1970 for an hour
 * bucket.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.ESB
{
    #region References

    using System;
    using System.Configuration;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Linq;
    using System.Web;
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.BusinessService.Utility;
    using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
    using Zalvofen.RenreTro.BusinessService.Managers.Database;
    using Zalvofen.RenreTro.BusinessService.Main.Rest;

    #endregion

    /// <summary>
    /// Holds only static members and keeps no state between calls. Each method opens, uses and
    /// disposes its own connection, command and reader inside nested using blocks, so these are
    /// released even when parsing or the query throws.
    /// </summary>
    public class ESBStatistics
    {
        /// <summary>
        /// Read once, when the type is initialised. If the named entry is missing from
        /// configuration, the indexer returns null and reading ConnectionString throws, which
        /// surfaces as a TypeInitializationException on the first call to any member of this class.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        /// <summary>
        /// Exception text thrown whenever an environment has no ESB exception database connection
        /// string. It ends with the settings path a user follows to configure that connection.
        /// </summary>
        private const string ESB_NOT_CONFIGRUED_WARNING = "Connection to ESB Portal Database is not configured. Use Settings>ESB Exception Portal>";

        /// <summary>
        /// Returns up to ten applications ranked by fault count since stime. The ranking is done in
        /// SQL before the access filter runs, so a user who is not a super user can receive fewer
        /// than ten entries even when more applications had faults.
        /// </summary>
        public static FaultCountByApp GetFaultCountByApp(string stime, string environmentId)
        {
            var results = new FaultCountByApp();
            // The connection string comes from this per-environment object and is checked for null
            // or empty below, before any query runs.
            var esbExceptionDb = new EsbExceptionDb(environmentId);
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The policy's applicationList is the set of application names this user may see. It
            // is consulted for every row read below.
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);

            // This check runs after the environment setting and access policy have already been
            // resolved, so failures from those lookups surface before this configuration message.
            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Counts faults per Application whose InsertedDate lies in the inclusive range @p1 to
            // @p2, and keeps the ten largest counts. The nolock hint reads uncommitted rows, so
            // counts can include faults from transactions that are still open.
            const string queryString = @"SELECT TOP 10 COUNT(FaultID) AS ErrorCount, [Application] as ApplicationName
                                FROM dbo.Fault with(nolock)
                                WHERE InsertedDate between @p1 and @p2
                                GROUP BY [Application]
                                ORDER BY [ErrorCount] DESC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                // stime must match the format exactly: four-digit year, a literal T, 24-hour time
                // and exactly three fraction digits. A value without milliseconds throws
                // FormatException, and a null value throws ArgumentNullException, both before the
                // connection is opened.
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                // The upper bound is the current UTC time. stime is used without any time-zone
                // conversion, so the window only lines up with this bound when the caller passes a
                // UTC time.
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var appName = reader["ApplicationName"].ToString();
                        // FirstOrDefault yields null when the name is not in the policy list, and
                        // IsNullOrEmpty below treats that null as "not authorised".
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == appName);
                        // The || short-circuits, so IsSuperUser is only called for rows whose
                        // application is not in the list. A super user sees every row returned by
                        // the query.
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            var appFaultInfo = new AppFaultInfo
                            {
                                faultCount = int.Parse(reader["ErrorCount"].ToString()),
                                applicationName = appName
                            };
                            // Entries are added in the query's order, so the collection stays
                            // sorted by descending fault count. No rows yields an empty collection
                            // rather than null.
                            results.Add(appFaultInfo);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns up to ten error types ranked by fault count in the window from stime to the
        /// current UTC time, across all applications. It reads no access policy.
        /// </summary>
        public static FaultCountByErrorType GetFaultCountByErrorType(string stime, string environmentId)
        {
            var results = new FaultCountByErrorType();
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // The second ORDER BY key, ErrorType descending, fixes the order of error types whose
            // counts tie. Without it, the set chosen by TOP 10 and the order of the tied entries
            // could vary between runs.
            const string queryString = @"SELECT TOP 10 COUNT(*) AS ErrorCount, [t0].[ErrorType] as [ErrorType]
                                FROM [dbo].[Fault] AS [t0] WITH (nolock)
                                WHERE ([t0].[InsertedDate] >= @p1) AND ([t0].[InsertedDate] <= @p2)
                                GROUP BY [t0].[ErrorType]
                                ORDER BY ErrorCount DESC, [t0].[ErrorType] DESC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                // Uses the same strict start-time format as the other methods. A mismatch throws
                // FormatException before any database work.
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var errorInfo = new ErrorFaultInfo
                        {
                            errorType = reader["ErrorType"].ToString(),
                            faultCount = int.Parse(reader["ErrorCount"].ToString())
                        };
                        // Each row becomes one entry, in descending count order.
                        results.Add(errorInfo);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns up to ten error types for one application. Access is decided once, before the
        /// query, instead of row by row.
        /// </summary>
        public static FaultCountByErrorType GetFaultCountByAppError(string stime, string app, string environmentId)
        {
            var results = new FaultCountByErrorType();
            var esbExceptionDb = new EsbExceptionDb(environmentId);
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Compares app against the policy list by exact string equality. A null app never
            // matches, so it passes only for a super user.
            var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(appName => appName == app);
            // When the caller is neither authorised for app nor a super user, the query is skipped
            // and an empty collection is returned, with no exception.
            if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
            {
                // IN with a single parameter behaves as an equality test on Application. The
                // counts are grouped per ErrorType, within the window, for that one application.
                const string queryString = @"SELECT TOP 10 COUNT(*) AS [ErrorCount], [t0].[ErrorType] as [ErrorType]
	                            FROM [dbo].[Fault] AS [t0] WITH (nolock)
	                            WHERE ([t0].[Application] IN (@p0)) AND ([t0].[InsertedDate] >= @p1) AND ([t0].[InsertedDate] <= @p2)
	                            GROUP BY [t0].[ErrorType]
                                ORDER BY ErrorCount DESC";

                using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
                using (var dbCommand = new SqlCommand(queryString, dbConnection))
                {
                    // The application name is sent as a parameter, not concatenated into the SQL
                    // text.
                    dbCommand.Parameters.AddWithValue("@p0", app);
                    dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                    dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                    dbConnection.Open();
                    using (var reader = dbCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var errorInfo = new ErrorFaultInfo
                            {
                                errorType = reader["ErrorType"].ToString(),
                                faultCount = int.Parse(reader["ErrorCount"].ToString())
                            };
                            results.Add(errorInfo);
                        }
                    }
                }
            }

            // Returns the filled collection, or an empty one when access was refused or no faults
            // matched.
            return results;
        }

        /// <summary>
        /// Returns up to ten service and application pairs ranked by fault count, then keeps only
        /// those whose application the user may see. The result carries the service name and count
        /// but not the application.
        /// </summary>
        public static FaultCountByService GetFaultCountByService(string stime, string environmentId)
        {
            var results = new FaultCountByService();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Here the window is applied to the [DateTime] column, not to InsertedDate. Grouping
            // by ServiceName together with Application means one service name seen under two
            // applications produces two separate rows.
            const string queryString = @"SELECT TOP 10 ServiceName, [Application] ,count(ServiceName) ErrorCount
                                FROM [dbo].[Fault] WITH (nolock)
                                WHERE [DateTime] between @p1 and @p2
                                GROUP BY   ServiceName, [Application]
                                ORDER BY   ErrorCount  DESC, [Application] DESC ";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The application column is read only to decide access. It is not copied
                        // into the returned entry.
                        var app =reader["Application"].ToString();
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(appName => appName == app);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            var serviceInfo = new ServiceFaultInfo
                            {
                                serviceName = reader["ServiceName"].ToString(),
                                faultCount = int.Parse(reader["ErrorCount"].ToString())
                            };
                            // A service can therefore appear more than once in the result, once
                            // per application that passed the check.
                            results.Add(serviceInfo);
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Builds one series per application, each series holding hourly fault counts, limited to
        /// the ten applications with the most faults in the window. The loop relies on the query
        /// returning all rows of one application next to each other.
        /// </summary>
        public static FaultCountOverTimeByApp GetFaultCountOverTimeByApp(string stime, string environmentId)
        {
            var results = new FaultCountOverTimeByApp();
            // These starting accumulators are replaced when the first authorised row arrives. They
            // survive to the end only when no row passes the access check.
            var appFaultOverTime = new AppFaultOverTime();
            var faultOverTimeList = new FaultOverTimeList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // The IN subquery picks the ten busiest applications in the window. The outer query
            // counts faults per application per hour, where CONVERT style 120 truncated to 13
            // characters gives a "yyyy-mm-dd hh" bucket. Ordering by each application's total row
            // count in Fault puts the busiest series first, and the application and hour keys then
            // keep each application's rows adjacent and in time order.
            const string queryString = @"SELECT [Application] as ApplicationName, CONVERT(VARCHAR(13), [DateTime], 120) as  DT, SUM(1) as FaultCount
                                FROM dbo.[Fault] f WITH (nolock)
                                WHERE [DateTime] BETWEEN @p1 AND @p2 AND [Application] IN (SELECT TOP 10 [Application] FROM dbo.[Fault] WITH (nolock) WHERE [DateTime] BETWEEN @p1 AND @p2 GROUP BY [Application] ORDER BY SUM(1) DESC)
                                GROUP BY CONVERT(VARCHAR(13), [DateTime], 120), [Application]
                                ORDER BY (SELECT SUM(1) FROM dbo.[Fault] c WHERE f.[Application] = c.[Application]) DESC, [Application], CONVERT(VARCHAR(13), [DateTime], 120) ASC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Holds the name of the series currently being filled. It starts empty so that
                    // the first authorised row always opens a new series.
                    var application = String.Empty;
                    while (reader.Read())
                    {
                        var appName = reader["ApplicationName"].ToString();
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == appName);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            // Rows A/10h, A/11h, B/10h give: A opens a series and gets two points,
                            // then B flushes A into results and opens its own series. That yields
                            // two series, A with two points and B with one.
                            if (application != appName)
                            {
                                application = appName;
                                // Skips the flush on the first switch, when the starting
                                // accumulator has no points, so no empty leading series is added.
                                if (faultOverTimeList.Any())
                                {
                                    appFaultOverTime.faultOverTimeList = faultOverTimeList;
                                    results.Add(appFaultOverTime);
                                }
                                appFaultOverTime = new AppFaultOverTime();
                                faultOverTimeList = new FaultOverTimeList();
                                appFaultOverTime.applicationName = application;
                            }

                            // x is the hour bucket as milliseconds since 1970-01-01. For example
                            // "1970-01-01 01" gives 3,600,000. The parsed value has no time-zone
                            // kind, so x is taken exactly as the database hour. y is the fault
                            // count for that hour.
                            var dataPoint = new GraphDataPoints
                            {
                                x = (long)(DateTime.ParseExact(reader["DT"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                                y = int.Parse(reader["FaultCount"].ToString())
                            };

                            faultOverTimeList.Add(dataPoint);
                        }
                    }
                }
            }
            // The last open series is never flushed inside the loop, so it is added here without
            // any check. If no row passed the filter, the result holds one entry with no
            // application name and an empty point list.
            appFaultOverTime.faultOverTimeList = faultOverTimeList;
            results.Add(appFaultOverTime);
            return results;
        }

        /// <summary>
        /// Builds one series per service name, each holding hourly fault counts, over the ten
        /// applications with the most faults in the window. Access is still decided per row by the
        /// row's application.
        /// </summary>
        public static FaultCountOverTimeByService GetFaultCountOverTimeByService(string stime, string environmentId)
        {
            var results = new FaultCountOverTimeByService();
            var serviceFaultOverTime = new ServiceFaultOverTime();
            var faultOverTimeList = new FaultOverTimeList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);


            // Rows are ordered by application, then service, then hour, so the rows of one service
            // within one application are adjacent and in time order, which the series-break loop
            // below depends on.
            const string queryString = @"SELECT ServiceName, [Application] as ApplicationName, CONVERT(VARCHAR(13), [DateTime], 120) as DT, SUM(1) as FaultCount
                                FROM dbo.[Fault] WITH (nolock)
                                WHERE [DateTime] BETWEEN @p1 AND @p2 AND [Application] IN (SELECT TOP 10 [Application] FROM [Fault] WITH (nolock) WHERE [DateTime] BETWEEN @p1 AND @p2 GROUP BY [Application] ORDER BY SUM(1) DESC)
                                GROUP BY CONVERT(VARCHAR(13), [DateTime], 120), ServiceName, [Application]
                                ORDER BY [Application], ServiceName, CONVERT(VARCHAR(13), [DateTime], 120) ASC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Holds the service name of the series being filled. It starts empty so the
                    // first authorised row opens a new series.
                    var serviceName = String.Empty;
                    string application = string.Empty;
                    while (reader.Read())
                    {
                        var service = reader["ServiceName"].ToString();
                        // The application is read fresh for every row and is used only by the
                        // lambda on the next line, which runs right away, so it always sees this
                        // row's value.
                        application = reader["ApplicationName"].ToString();
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == application);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            // Series are keyed on the service name alone, so the stored series
                            // carries no application name.
                            if (serviceName != service)
                            {
                                serviceName = service;
                                if (faultOverTimeList.Any())
                                {
                                    serviceFaultOverTime.faultOverTimeList = faultOverTimeList;
                                    results.Add(serviceFaultOverTime);
                                }
                                serviceFaultOverTime = new ServiceFaultOverTime();
                                faultOverTimeList = new FaultOverTimeList();
                                serviceFaultOverTime.serviceName = serviceName;
                            }

                            // Same hour-to-epoch conversion as the other series methods. A DT
                            // value that is not "yyyy-MM-dd HH" throws FormatException and ends
                            // the whole call.
                            var dataPoint = new GraphDataPoints
                            {
                                x = (long)(DateTime.ParseExact(reader["DT"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                                y = int.Parse(reader["FaultCount"].ToString())
                            };
                            faultOverTimeList.Add(dataPoint);
                        }
                    }
                }
            }
            // Flushes the final series without any check. With no authorised rows, the result
            // holds one unnamed entry whose point list is empty.
            serviceFaultOverTime.faultOverTimeList = faultOverTimeList;
            results.Add(serviceFaultOverTime);
            return results;
        }

        /// <summary>
        /// Builds hourly fault series per service for one given application. The result type and
        /// the series-building loop are the same as in the cross-application version.
        /// </summary>
        public static FaultCountOverTimeByService GetFaultCountOverTimeByAppService(string stime, string application, string environmentId)
        {
            var results = new FaultCountOverTimeByService();
            var serviceFaultOverTime = new ServiceFaultOverTime();
            var faultOverTimeList = new FaultOverTimeList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Rows are ordered by service and then by hour, so each service's rows are adjacent
            // and the loop below starts a new series each time the service name changes from the
            // previous row.
            const string queryString = @"SELECT ServiceName, [Application] as ApplicationName, CONVERT(VARCHAR(13), [DateTime], 120) as DT, SUM(1) as FaultCount
                                FROM dbo.[Fault] WITH (nolock)
                                WHERE [DateTime] BETWEEN @p1 AND @p2 AND [Application] = @p0
                                GROUP BY CONVERT(VARCHAR(13), [DateTime], 120), ServiceName, [Application]
                                ORDER BY [Application], ServiceName, CONVERT(VARCHAR(13), [DateTime], 120) ASC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {

                // The requested application is bound as @p0, so only its rows come back. Each row
                // is still checked against the access policy using the name the database returns.
                dbCommand.Parameters.AddWithValue("@p0", application);
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    var serviceName = String.Empty;
                    string appName = string.Empty;
                    while (reader.Read())
                    {
                        var service = reader["ServiceName"].ToString();
                        appName = reader["ApplicationName"].ToString();
                        // A caller without access to this application and without super-user
                        // rights gets no points, but still receives the one empty entry added
                        // after the loop.
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == appName);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            // A series break happens on any change from the previous row's service
                            // name.
                            if (serviceName != service)
                            {
                                serviceName = service;
                                if (faultOverTimeList.Any())
                                {
                                    serviceFaultOverTime.faultOverTimeList = faultOverTimeList;
                                    results.Add(serviceFaultOverTime);
                                }
                                serviceFaultOverTime = new ServiceFaultOverTime();
                                faultOverTimeList = new FaultOverTimeList();
                                serviceFaultOverTime.serviceName = serviceName;
                            }

                            // x is the hour bucket in milliseconds since 1970, and y is that
                            // hour's fault count for the service.
                            var dataPoint = new GraphDataPoints
                            {
                                x = (long)(DateTime.ParseExact(reader["DT"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                                y = int.Parse(reader["FaultCount"].ToString())
                            };
                            faultOverTimeList.Add(dataPoint);
                        }
                    }
                }
            }
            // The final service's series is added here, because the loop only flushes a series
            // when the next one starts.
            serviceFaultOverTime.faultOverTimeList = faultOverTimeList;
            results.Add(serviceFaultOverTime);
            return results;
        }

        /// <summary>
        /// Builds hourly series of successful resubmissions per service, limited to the ten
        /// services with the most successful resubmissions in the window. Access is decided per row
        /// by the audit entry's application.
        /// </summary>
        public static ResubmissionOverTimeByService GetResubmissionOverTimeByService(string stime, string environmentId)
        {
            var results = new ResubmissionOverTimeByService();
            var serviceResubOverTime = new ServiceResubOverTime();
            var resubOverTimeList = new ResubOverTimeList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Joins AuditLog to Fault on FaultID and keeps audit entries whose AuditDate is inside
            // the window and whose ActionTypeID matches the first ActionType row named
            // SuccessfulResubmit. The same filter inside the IN subquery ranks the services.
            // Results are grouped per hour, service and application, and ordered by service then
            // hour so each service's rows are adjacent.
            const string queryString = @";SELECT A.[Application] as ApplicationName,F.ServiceName, CONVERT(VARCHAR(13), A.[AuditDate], 120) as DT, SUM(1) as Total
                                FROM AuditLog A,Fault F WITH (nolock)
                                WHERE A.[AuditDate] BETWEEN @p1 AND @p2
                                AND A.FaultID = F.FaultID AND ActionTypeID = (select top 1 ActionTypeID from ActionType where ActionName='SuccessfulResubmit')
                                AND F.ServiceName IN (
	                                SELECT TOP 10 F.ServiceName FROM AuditLog A,Fault F WITH (nolock) WHERE A.[AuditDate] BETWEEN @p1 AND @p2 AND A.FaultID = F.FaultID
                                    AND ActionTypeID = (select top 1 ActionTypeID from ActionType where ActionName='SuccessfulResubmit')
                                    GROUP BY F.ServiceName ORDER BY SUM(1) DESC
                                )
                                GROUP BY CONVERT(VARCHAR(13), A.[AuditDate], 120), F.ServiceName, A.[Application]
                                ORDER BY F.ServiceName, CONVERT(VARCHAR(13), A.[AuditDate], 120) ASC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Holds the service name of the current series. It starts empty so the first
                    // authorised row opens a series.
                    var serviceName = String.Empty;
                    string application = string.Empty;
                    while (reader.Read())
                    {
                        var service = reader["ServiceName"].ToString();
                        // This is the AuditLog application. It only decides access and is not
                        // stored in the series.
                        application = reader["ApplicationName"].ToString();
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == application);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            // A change of service name from the previous authorised row flushes
                            // the filled series and starts a new one. The Any check stops the
                            // empty starting accumulator from being added.
                            if (serviceName != service)
                            {
                                serviceName = service;
                                if (resubOverTimeList.Any())
                                {
                                    serviceResubOverTime.resubOverTimeList = resubOverTimeList;
                                    results.Add(serviceResubOverTime);
                                }
                                serviceResubOverTime = new ServiceResubOverTime();
                                resubOverTimeList = new ResubOverTimeList();
                                serviceResubOverTime.serviceName = serviceName;
                            }

                            // y comes from the Total column, the count of successful resubmissions
                            // in that hour bucket.
                            var dataPoint = new GraphDataPoints
                            {
                                x = (long)(DateTime.ParseExact(reader["DT"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                                y = int.Parse(reader["Total"].ToString())
                            };
                            resubOverTimeList.Add(dataPoint);
                        }
                    }
                }
            }
            // Adds the last series unconditionally. When nothing passed the filter, this is a
            // single unnamed entry with an empty list.
            serviceResubOverTime.resubOverTimeList = resubOverTimeList;
            results.Add(serviceResubOverTime);
            return results;
        }

        /// <summary>
        /// Builds hourly series of successful resubmissions per application, limited to the ten
        /// applications with the most successful resubmissions in the window. Unauthorised
        /// applications are skipped row by row.
        /// </summary>
        public static ResubmissionOverTimeByApplication GetResubmissionOverTimeByApplication(string stime, string environmentId)
        {
            var results = new ResubmissionOverTimeByApplication();
            var appResubOverTime = new AppResubOverTime();
            var resubOverTimeList = new ResubOverTimeList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environmentSetting);
            var esbExceptionDb = new EsbExceptionDb(environmentId);

            if (string.IsNullOrEmpty(esbExceptionDb.ESBExceptionDbConnectionString))
                throw new ArgumentNullException(ESB_NOT_CONFIGRUED_WARNING);

            // Uses the same join and SuccessfulResubmit filter as the per-service query, but ranks
            // applications in the IN subquery. Ordering by application then hour keeps each
            // application's rows adjacent for the loop.
            const string queryString = @"SELECT A.[Application] as ApplicationName,F.ServiceName, CONVERT(VARCHAR(13), A.[AuditDate], 120) as DT, SUM(1) as Total
                                FROM AuditLog A,Fault F WITH (nolock)
                                WHERE A.[AuditDate] BETWEEN @p1 AND @p2
                                AND A.FaultID = F.FaultID AND ActionTypeID = (select top 1 ActionTypeID from ActionType where ActionName='SuccessfulResubmit')
                                AND A.[Application] IN (
	                                SELECT TOP 10 A.[Application] FROM AuditLog A,Fault F WITH (nolock) WHERE A.[AuditDate] BETWEEN @p1 AND @p2 AND A.FaultID = F.FaultID
                                    AND ActionTypeID = (select top 1 ActionTypeID from ActionType where ActionName='SuccessfulResubmit')
                                    GROUP BY A.[Application] ORDER BY SUM(1) DESC
                                )
                                GROUP BY CONVERT(VARCHAR(13), A.[AuditDate], 120), F.ServiceName, A.[Application]
                                ORDER BY A.[Application], CONVERT(VARCHAR(13), A.[AuditDate], 120) ASC";

            using (var dbConnection = new SqlConnection(esbExceptionDb.ESBExceptionDbConnectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Holds the application of the series being filled. It starts empty so the
                    // first authorised row opens a new series.
                    var application = String.Empty;
                    while (reader.Read())
                    {
                        var appName = reader["ApplicationName"].ToString();
                        var authorisedApp = userAccessPolicy.applicationList.FirstOrDefault(app => app == appName);
                        if (!String.IsNullOrEmpty(authorisedApp) || IdentityHelper.IsSuperUser())
                        {
                            // Switching application flushes the previous series only if it has
                            // points, then starts a fresh series named after the new application.
                            if (application != appName)
                            {
                                application = appName;
                                if (resubOverTimeList.Any())
                                {
                                    appResubOverTime.resubOverTimeList = resubOverTimeList;
                                    results.Add(appResubOverTime);
                                }
                                appResubOverTime = new AppResubOverTime();
                                resubOverTimeList = new ResubOverTimeList();
                                appResubOverTime.applicationName = application;
                            }

                            // x is the hour bucket in milliseconds since 1970, and y is the Total
                            // for that row.
                            var dataPoint = new GraphDataPoints
                            {
                                x = (long)(DateTime.ParseExact(reader["DT"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                                y = int.Parse(reader["Total"].ToString())
                            };
                            resubOverTimeList.Add(dataPoint);
                        }
                    }
                }
            }
            // The final application's series is added here. With no authorised rows, the result is
            // one entry with no name and no points.
            appResubOverTime.resubOverTimeList = resubOverTimeList;
            results.Add(appResubOverTime);
            return results;
        }

        /// <summary>
        /// Builds one series per itinerary of average execution time per completion hour, taken
        /// from the BAM database for the environment. The arguments come in the order environmentId
        /// then stime, the reverse of the fault methods. Unlike the ESB methods, the connection
        /// string is not checked before use.
        /// </summary>
        public static ItineraryExecutionTimesList GetItineraryExecutionTimes(string environmentId, string stime)
        {
            var results = new ItineraryExecutionTimesList();
            var createItineraryList = new ExecTimeList();
            var newItinerary = new ItineraryExecution();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            // The BAM connection string is taken from the enriched environment setting, not from
            // the ESB exception database object the fault methods use.
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            var connectionString = bamPrimaryImportDb.BAMConnectionString;

            // For completed instances that began inside the window, this averages the milliseconds
            // between begin and end, per itinerary and per end-hour bucket. The IN subquery limits
            // the output to the ten itineraries with the highest average duration among completed
            // instances. DATEDIFF in milliseconds returns an int, so an instance lasting longer
            // than about 24.8 days makes the query fail with an overflow error.
            const string queryString = @"SELECT ItineraryName, AVG(DATEDIFF(millisecond,ItineraryBeginTime,ItineraryEndTime)) AS ExecutionTime, CONVERT(VARCHAR(13), ItineraryEndTime, 120) as ItineraryEndTime
                                FROM bam_ItineraryServiceActivity_CompletedInstances WITH (nolock)
                                WHERE ItineraryState = 'Complete' AND ItineraryBeginTime BETWEEN @p1 AND @p2 AND ItineraryName IN
                                (
	                                SELECT TOP 10 ItineraryName
	                                FROM bam_ItineraryServiceActivity_CompletedInstances
                                    WITH (nolock)
	                                WHERE ItineraryState = 'Complete'
	                                GROUP BY ItineraryName
	                                Order By AVG(DATEDIFF(millisecond,ItineraryBeginTime,ItineraryEndTime)) DESC
                                )
                                GROUP BY CONVERT(VARCHAR(13), ItineraryEndTime, 120), ItineraryName
                                ORDER BY ItineraryName, ItineraryEndTime ASC";

            using (var dbConnection = new SqlConnection(connectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    // Holds the itinerary name of the series being filled. This method applies no
                    // access filter, so every row takes part in grouping.
                    String temp = string.Empty;
                    while (reader.Read())
                    {
                        var itineraryName = reader["ItineraryName"].ToString();
                        // ORDER BY ItineraryName keeps each itinerary's rows adjacent, so a name
                        // change marks the end of the previous series.
                        if (temp != itineraryName)
                        {
                            temp = itineraryName;
                            if (createItineraryList.Any())
                            {
                                newItinerary.executionTimeList = createItineraryList;
                                results.Add(newItinerary);
                            }
                            newItinerary = new ItineraryExecution();
                            createItineraryList = new ExecTimeList();
                            newItinerary.itineraryName = temp;
                        }

                        var dataPoint = new GraphDataPoints
                        {
                            x = (long)(DateTime.ParseExact(reader["ItineraryEndTime"].ToString(), "yyyy-MM-dd HH", CultureInfo.InvariantCulture) - new DateTime(1970, 1, 1)).TotalMilliseconds,
                            y = int.Parse(reader["ExecutionTime"].ToString())
                        };

                        createItineraryList.Add(dataPoint);
                    }
                }
            }
            // Adds the last itinerary's series. An empty result set still yields one entry with no
            // name and no points.
            newItinerary.executionTimeList = createItineraryList;
            results.Add(newItinerary);
            return results;
        }

        /// <summary>
        /// Returns up to ten itinerary names ranked by how many instances have started but not
        /// completed, counted over the whole table with no time window.
        /// </summary>
        public static RunningItinerariesList GetRunningItineraries(string environmentId, string stime)
        {
            var results = new RunningItinerariesList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            var connectionString = bamPrimaryImportDb.BAMConnectionString;

            // A row at ServicePosition 0 counts as a started itinerary. It is counted only when no
            // row with the same InterchangeId has ItineraryState 'Complete'. Counts are per
            // ItineraryName, with the ten largest kept in descending order.
            const string cmdString = @"SELECT TOP 10 ItineraryName, COUNT(*) as Amount
                                FROM bam_ItineraryServiceActivity_CompletedInstances A
                                WITH (nolock)
                                WHERE ServicePosition = 0
                                AND NOT EXISTS (SELECT InterchangeId
                                                        FROM bam_ItineraryServiceActivity_CompletedInstances B
                                                        WITH (nolock)
                                                        WHERE ItineraryState = 'Complete' AND
						                                B.InterchangeId = A.InterchangeId)
                                GROUP BY ItineraryName
                                ORDER BY Amount DESC";

            using (var dbConnection = new SqlConnection(connectionString))
            using (var dbCommand = new SqlCommand(cmdString, dbConnection))
            {
                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The count is stored as text, taken from the column's ToString, not
                        // parsed as a number.
                        var runningItinerary = new RunningItinerary
                        {
                            itineraryName = reader["ItineraryName"].ToString(),
                            amount = reader["Amount"].ToString()
                        };
                        results.Add(runningItinerary);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns up to ten services ranked by how many unfinished itineraries currently stand at
        /// them, counted over the whole table.
        /// </summary>
        public static RunningItineraryServicesList GetRunningItineraryServices(string environmentId, string stime)
        {
            var results = new RunningItineraryServicesList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            var connectionString = bamPrimaryImportDb.BAMConnectionString;

            // For each interchange with no 'Complete' row, HAVING keeps only the rows at that
            // interchange's highest ServicePosition, which is the furthest step reached. Those
            // rows are then counted per ServiceBusinessName. For example, an unfinished
            // interchange with rows at positions 0, 1 and 2 adds one to the service at position 2.
            const string cmdString = @"SELECT TOP 10 ic1.ServiceBusinessName, count(*) as Amount
                                FROM   bam_ItineraryServiceActivity_CompletedInstances ic1
                                WITH (nolock)
                                WHERE  EXISTS (SELECT ic2.InterchangeId
                                                FROM bam_ItineraryServiceActivity_CompletedInstances ic2
                                                WITH (nolock)
                                                WHERE NOT EXISTS (SELECT ic3.InterchangeId
                                                                    FROM bam_ItineraryServiceActivity_CompletedInstances ic3
                                                                    WITH (nolock)
                                                                    WHERE ic3.ItineraryState = 'Complete' AND ic3.InterchangeId = ic2.InterchangeId)
                                                AND ic2.InterchangeId = ic1.InterchangeId
                                                GROUP BY ic2.InterchangeId
                                                HAVING max(ServicePosition) = ic1.ServicePosition)
                                GROUP BY ic1.ServiceBusinessName
                                ORDER BY Amount DESC";

            using (var dbConnection = new SqlConnection(connectionString))
            using (var dbCommand = new SqlCommand(cmdString, dbConnection))
            {
                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Amount is kept as the column's text form, as in the other itinerary
                        // lists.
                        var runningItineraryService = new RunningItineraryService
                        {
                            serviceBusinessName = reader["ServiceBusinessName"].ToString(),
                            amount = reader["Amount"].ToString()
                        };
                        results.Add(runningItineraryService);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns up to ten itinerary names ranked by the number of completed instances that began
        /// inside the window from stime to the current UTC time.
        /// </summary>
        public static ProcessedItinerariesList GetProcessedItineraries(string environmentId, string stime)
        {
            var results = new ProcessedItinerariesList();
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            BAMPrimaryImportDb bamPrimaryImportDb = new BAMPrimaryImportDb(environmentSetting);
            var connectionString = bamPrimaryImportDb.BAMConnectionString;

            // Only rows in state 'Complete' whose ItineraryBeginTime falls in the inclusive range
            // are counted. Counts are per ItineraryName, with the ten largest kept in descending
            // order.
            const string queryString = @"SELECT TOP 10 ItineraryName, count(*) AS Amount
                                FROM bam_ItineraryServiceActivity_CompletedInstances
                                WITH (nolock)
                                WHERE ItineraryState = 'Complete' AND ItineraryBeginTime BETWEEN @p1 AND @p2
                                GROUP BY ItineraryName
                                ORDER BY Amount DESC";

            using (var dbConnection = new SqlConnection(connectionString))
            using (var dbCommand = new SqlCommand(queryString, dbConnection))
            {
                // The same strict start-time format applies here. A mismatch throws before the
                // connection opens.
                dbCommand.Parameters.AddWithValue("@p1", DateTime.ParseExact(stime, "yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture));
                dbCommand.Parameters.AddWithValue("@p2", DateTime.UtcNow);

                dbConnection.Open();
                using (var reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Each row becomes one entry in descending count order, with the count
                        // held as text.
                        var processedItinerary = new ProcessedItinerary
                        {
                            itineraryName = reader["ItineraryName"].ToString(),
                            amount = reader["Amount"].ToString()
                        };
                        results.Add(processedItinerary);
                    }
                }
            }
            return results;
        }
    }
}
