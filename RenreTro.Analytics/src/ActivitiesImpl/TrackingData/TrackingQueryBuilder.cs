/*
 * Builds the T-SQL text for one tracking counter over one time window, reading the message in/out
 * events and service instance tables. GetTrackingQuery picks a category builder, which picks a
 * query by counter name and then by instance type. TimeBoxQueries then puts a prelude in front
 * that declares and sets @minDateTime and @maxDateTime, which every query body reads. Each query
 * groups rows into one-minute buckets per entity id, so a caller gets one result row per minute
 * per entity.
 */
using System;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.TrackingData
{
    internal static class TrackingQueryBuilder
    {
        /// <summary>
        /// Category, counter and instance type are matched as exact, case-sensitive strings, and
        /// null matches no case. Any combination that is not handled leaves the body empty, so the
        /// result is then only the variable prelude with no SELECT after it.
        /// </summary>
        internal static string GetTrackingQuery(string categoryName, string counterName, string instanceType, DateTime previousRunDate, DateTime currentRunDate)
        {
            string query = string.Empty;
            switch (categoryName)
            {
                case "Failure Rate":
                    query = GetFailureRateQuery(counterName, instanceType);
                    break;
                case "Messaging Performance":
                    query = GetMessagingPerformanceQuery(counterName, instanceType);
                    break;
            }
            // The window is always added here, after the body is chosen, because no body declares
            // the @minDateTime and @maxDateTime variables it uses.
            return TimeBoxQueries(query, previousRunDate, currentRunDate);
        }

        /// <summary>
        /// Failure rate is returned as two sums, not as a ratio. Rows with nStatus 5 add 1.0 to
        /// FailureCount and rows with nStatus 1 add 1.0 to SuccessCount, and the WHERE clause drops
        /// every other status. The 1.0 literals make both sums decimal, so dividing them later is
        /// not integer division.
        /// </summary>
        private static string GetFailureRateQuery(string counterName, string instanceType)
        {
            var query = string.Empty;
            switch (instanceType)
            {
                case "Port":
                    // The bucket expression takes whole minutes since SQL Server's base date
                    // (DATEDIFF with 0), and DATEADD turns them back into a datetime. For example
                    // 10:37:45 becomes 10:37:00, so all events in that minute share one DateTime
                    // key.
                    query =
                        @"SELECT
                              	DATEADD(MINUTE, 1 * (DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp]) / 1), 0) AS 'DateTime',
                              	[nPortId],
                      			SUM(CASE WHEN [nStatus] IN (5) THEN 1.0 ELSE 0.0 END) as 'FailureCount',
								SUM(CASE WHEN [nStatus] IN (1) THEN 1.0 ELSE 0.0 END) as 'SuccessCount'
                              FROM [dbo].[dta_MessageInOutEvents] WITH(NOLOCK)
                              WHERE
                              	[dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
								AND [nStatus] in (1,5)
                              GROUP BY 
                              	[nPortId],
                              	DATEADD(MINUTE, 1 * (DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp]) / 1), 0)";
                    break;
                case "Schema":
                    // This is the same as the Port query, but the counts are keyed by nSchemaId
                    // instead of nPortId.
                    query =
                        @"SELECT
                              	DATEADD(MINUTE, 1 * (DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp]) / 1), 0) AS 'DateTime',
                              	[nSchemaId],
                              	SUM(CASE WHEN [nStatus] IN (5) THEN 1.0 ELSE 0.0 END) as 'FailureCount',
								SUM(CASE WHEN [nStatus] IN (1) THEN 1.0 ELSE 0.0 END) as 'SuccessCount'
                              FROM [dbo].[dta_MessageInOutEvents] WITH(NOLOCK)
                              WHERE
                              	[dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
								AND [nStatus] in (1,5)
                              GROUP BY 
                              	[nSchemaId],
                              	DATEADD(MINUTE, 1 * (DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp]) / 1), 0)";
                    break;
            }
            return query;
        }

        /// <summary>
        /// Only "Message Count" and "Average Execution Time" produce a body here, and any other
        /// counter name returns an empty string.
        /// </summary>
        private static string GetMessagingPerformanceQuery(string counterName, string instanceType)
        {
            string query = string.Empty;
            if (counterName == "Message Count")
            {
                query = MessageCount(counterName, instanceType);
            }
            else if (counterName == "Average Execution Time")
            {
                query = AvgExecutionTime(counterName, instanceType);
            }
            return query;
        }

        /// <summary>
        /// The inner query reduces each message instance to one row per entity, with its earliest
        /// insertion time. A message logged three times on one port is therefore counted once, in
        /// the minute of its first event. The outer query then counts those rows per minute.
        /// </summary>
        private static string MessageCount(string counterName, string instanceType)
        {
            string query = string.Empty;
            switch (instanceType)
            {
                case "Port":
                    query = @"  SELECT  
								DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0) AS 'DateTime',
								[nPortId],
								COUNT(*) AS 'MessageCount'                               
                                 FROM 
                                (
                                	SELECT 
                                			[uidMessageInstanceId],
                                			MIN(dtInsertionTimeStamp) AS 'DateTimeStamp',
                                			[nPortId]
                                			FROM [dbo].[dta_MessageInOutEvents] mio WITH(NOLOCK)
                                			WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                			GROUP BY 
                                			[uidMessageInstanceId],
                                			[nPortId]
                                ) AS mio
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0),
                                [nPortId]";
                    break;
                case "Schema":
                    // This is the Schema variant of the deduplicated count. A message instance
                    // seen under two schemas still counts once under each schema.
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0) AS 'DateTime',
                                [nSchemaId],
								COUNT(*) AS 'MessageCount'
                                 FROM 
                                (
                                	SELECT 
                                			[uidMessageInstanceId],
                                			MIN([dtInsertionTimeStamp]) AS 'DateTimeStamp',
                                			[nSchemaId]
                                			FROM [dbo].[dta_MessageInOutEvents] mio WITH(NOLOCK)
                                			WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                			GROUP BY 
                                			[uidMessageInstanceId],
                                			[nSchemaId]
                                ) AS mio
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0),
                                [nSchemaId]";
                    break;
                case "Adapter":
                    // This is the Adapter variant, grouping the first-seen message instances by
                    // nAdapterId.
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0) AS 'DateTime',
                                [nAdapterId],
								COUNT(*) AS 'MessageCount'
                                 FROM 
                                (
                                	SELECT 
                                			[uidMessageInstanceId],
                                			MIN([dtInsertionTimeStamp]) AS 'DateTimeStamp',
                                			[nAdapterId]
                                			FROM [dbo].[dta_MessageInOutEvents] mio WITH(NOLOCK)
                                			WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                			GROUP BY 
                                			[uidMessageInstanceId],
                                			[nAdapterId]
                                ) AS mio
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [DateTimeStamp])/1), 0),
                                [nAdapterId]";
                    break;
            }
            return query;
        }

        /// <summary>
        /// This reads service instances instead of message events. It returns the total
        /// milliseconds (ExecutionTime) and the number of instances (InstanceCount) per minute, so
        /// an average is ExecutionTime / InstanceCount. For example, 3 instances taking 200, 300
        /// and 400 ms give 900 and 3, which is 300 ms.
        /// </summary>
        private static string AvgExecutionTime(string counterName, string instanceType)
        {
            string query = string.Empty;
            switch (instanceType)
            {
                case "Host":
                    // Rows with a null dtEndTime are left out, so only instances that have ended
                    // add to the sum and the count. The CAST to BIGINT makes the SUM add up in
                    // 64-bit values rather than int. Buckets use insertion time, not start or end
                    // time.
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, dtInsertionTimeStamp)/1), 0) AS 'DateTime',
                                [nHostId],
								SUM (CONVERT(BIGINT, CAST ( DATEDIFF ( MILLISECOND, dtStartTime, dtEndTime) AS  BIGINT ))) AS 'ExecutionTime',
								COUNT(*) AS 'InstanceCount'
                                FROM [dbo].[dta_ServiceInstances] WITH(NOLOCK)
                                WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                AND [dtEndTime] IS NOT NULL
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0),
                                [nHostId]";
                    break;
                case "MsgBox":
                    // This is keyed by nMessageBoxId, with the same finished-instance filter and
                    // millisecond sum as the Host query.
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0) AS 'DateTime',
                                [nMessageBoxId],
								SUM (CONVERT(BIGINT, CAST ( DATEDIFF ( MILLISECOND, dtStartTime, dtEndTime) AS  BIGINT ))) AS 'ExecutionTime',
								COUNT(*) AS 'InstanceCount'
                                FROM [dbo].[dta_ServiceInstances] WITH(NOLOCK)
                                WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                AND [dtEndTime] IS NOT NULL
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0),
                                [nMessageBoxId]";
                    break;
                case "Orchestration":
                    // Orchestration and Pipeline produce the same query text, both grouped by
                    // uidServiceId with no filter on service type.
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0) AS 'DateTime',
                                [uidServiceId],
								SUM (CONVERT(BIGINT, CAST ( DATEDIFF ( MILLISECOND, dtStartTime, dtEndTime) AS  BIGINT ))) AS 'ExecutionTime',
								COUNT(*) AS 'InstanceCount'
                                FROM [dbo].[dta_ServiceInstances] WITH(NOLOCK)
                                WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                AND [dtEndTime] IS NOT NULL
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0),
                                [uidServiceId]";
                    break;
                case "Pipeline":
                    query = @"  SELECT  
                                DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0) AS 'DateTime',
                                [uidServiceId],
								SUM (CONVERT(BIGINT, CAST ( DATEDIFF ( MILLISECOND, dtStartTime, dtEndTime) AS  BIGINT ))) AS 'ExecutionTime',
								COUNT(*) AS 'InstanceCount'
                                FROM [dbo].[dta_ServiceInstances] WITH(NOLOCK)
                                WHERE [dtInsertionTimeStamp] BETWEEN @minDateTime AND @maxDateTime
                                AND [dtEndTime] IS NOT NULL
                                GROUP BY DATEADD(MINUTE, 1*(DATEDIFF(MINUTE, 0, [dtInsertionTimeStamp])/1), 0),
                                [uidServiceId]";
                    break;
            }
            return query;
        }

        /// <summary>
        /// The "s" format writes the DateTime as yyyy-MM-ddTHH:mm:ss, with no fractional seconds
        /// and no time zone offset. SQL Server reads that ISO 8601 form the same way under any
        /// language or date format setting. Because the queries use BETWEEN, both bounds are
        /// inclusive. A row stamped exactly at currentRunDate therefore also matches a later window
        /// that starts at that same value.
        /// </summary>
        private static string TimeBoxQueries(string query, DateTime previousRunDate, DateTime currentRunDate)
        {
            // The prelude has to come before the query body because T-SQL variables must be
            // declared before the statements that read them. Both statements go to the server as
            // one batch, so the variables are still in scope for the SELECT.
            return $@"
                                            DECLARE @minDateTime AS DATETIME;
                                            DECLARE @maxDateTime AS DATETIME;
                                            
                                            SET @minDateTime = '{previousRunDate.ToString("s")}';
                                            SET @maxDateTime = '{currentRunDate.ToString("s")}';
                                            " + query;
        }
    }
}
