/*
 * Provides recursive multi-level grouping for analytics results and builds SQL text for
 * performance, DTA tracking and message volume queries. Each query is assembled with
 * String.Format, and every inserted value first passes through SqlLiteral, which doubles single
 * quotes so the value stays inside its quoted literal. AnalyticsQueryExecution only creates a BAM
 * and a DTA database manager for one environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.V2.Analytics
{
    public static class AnalyticsEnumerableExtensions
    {
        /// <summary>
        /// Provides grouping overloads for IEnumerable
        /// source: http://stackoverflow.com/a/5838592
        /// usage: array.GroupByMany(i => i.FirstC, i => i.Total1, ...)
        /// or if you have them in a list, array.GroupByMany(aggregationCoulumnsList.ToArray())
        /// </summary>
        public static IEnumerable<GroupResult> GroupByMany<TElement>(this IEnumerable<TElement> elements, params Func<TElement, object>[] groupSelectors)
        {

            // Each level groups by the first selector and recurses with the rest. With selectors
            // (a, b), top groups by a hold SubGroups grouped by b, whose SubGroups are null. Zero
            // selectors returns null, not an empty sequence, and SubGroups are built only when
            // enumerated.
            if (groupSelectors.Length > 0)
            {
                var selector = groupSelectors.First();

                var nextSelectors = groupSelectors.Skip(1).ToArray();

                return
                    elements.GroupBy(selector).Select(
                        g => new GroupResult
                        {
                            Key = g.Key,
                            Count = g.Count(),
                            Items = g.AsEnumerable(),
                            SubGroups = g.GroupByMany(nextSelectors)
                        });
            }
            else
                return null;
        }
    }
    public class AnalyticsQueryExecution
    {
        BusinessService.Managers.Database.BAMPrimaryImportDb bamPrimaryImportDb;
        Managers.Database.BizTalkDTADb bizTalkDTADb;

        /// <summary>
        /// Creates both database managers for the given environment when constructed.
        /// </summary>
        public AnalyticsQueryExecution(EntityObjects.BizTalkEnvironmentSetting setting)
        {
            this.bamPrimaryImportDb = new BusinessService.Managers.Database.BAMPrimaryImportDb(setting);
            this.bizTalkDTADb = new Managers.Database.BizTalkDTADb(setting);
        }
    }

    public class AnalyticsQueryBuilder
    {
        private static string SqlLiteral(object value)
        {
            // Convert.ToString turns null into an empty string; for example it's becomes it''s.
            return Convert.ToString(value).Replace("'", "''");
        }

        #region Server Performance - Analytics Query Builder
        public static string GetDataPointsQuery(string environmentId, EntityObjects.DateTimeRange dateTimeRange, EntityObjects.Metric metric)
        {
            // The unit lookup is a separate statement before the data select, so the batch returns
            // the unit first and then the data rows; it reuses placeholder {2}.
            string unitQuery = @"SELECT TOP 1 [Unit] FROM [dbo].[selvetro_perf_CounterFriendlyNames] WHERE [CounterFriendlyName] = '{2}';";
            string dataClause = String.Empty;
            string groupBy = String.Empty;
            // TimeSpan.Days counts whole days only, so a range of one day and 23 hours still
            // returns raw points, while two or more days return hourly averages.
            if (Convert.ToDateTime(dateTimeRange.to).Subtract(Convert.ToDateTime(dateTimeRange.from)).Days > 1)
            {
                // DATEADD and DATEDIFF from 0 truncate each timestamp to its hour, for example
                // 10:47 to 10:00, for grouping.
                dataClause = "SELECT DATEADD(HOUR, 1 * (DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0) AS 'DateTime', AVG(CAST([Value] as float)) AS 'Value' ";
                groupBy = "GROUP BY DATEADD(HOUR, 1 * (DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0) ";
            }
            else
            {
                dataClause = "SELECT [CollectedDateTime] AS 'DateTime', CAST([Value] AS float) AS 'Value' ";
            }
            // Only "Server" metrics add the category join and the server filter; for other metrics
            // placeholders {1} and {3} go unused. The instance filter is always applied, with an
            // empty name when the metric has no instance.
            string query = unitQuery + dataClause +
            @"FROM [dbo].[selvetro_perf_PerformanceData] perfData JOIN [dbo].[selvetro_perf_CounterFriendlyNames] perfCounters ON (" +
            (metric.type == "Server" ? @"perfCounters.[CategoryFriendlyName] = '{1}' AND perfData.[CategoryName] = perfCounters.[Category] AND " : String.Empty) +
            @"perfCounters.[CounterFriendlyName] = '{2}' AND perfData.[CounterName] = perfCounters.[Counter]) " +
            @"WHERE [EnvironmentId] = '{0}' " +
            (metric.type == "Server" ? @"AND [ServerName] = '{3}' " : String.Empty) +
            @"AND [InstanceName] = '{4}'
                AND [CollectedDateTime] BETWEEN '{5}' AND '{6}' " + groupBy + " ORDER BY 'DateTime'";
            return String.Format(query, SqlLiteral(environmentId), SqlLiteral(metric.category), SqlLiteral(metric.counter), SqlLiteral(metric.serverName), SqlLiteral(metric.instance != null ? metric.instance.name : String.Empty), SqlLiteral(dateTimeRange.from), SqlLiteral(dateTimeRange.to));
        }

        #endregion
        #region DTA  - Analytics Query Builder
        internal static string GetDTADataPointsQuery(string environmentId, EntityObjects.DateTimeRange dateTimeRange, EntityObjects.Metric metric)
        {
            string instanceName = string.Empty;
            string instanceType = "%";
            string query = string.Empty;

            // A "_Total" instance becomes the "%" name with type "Schema" for Message Count or
            // "MsgBox" for Average Execution Time. Other counters keep an empty name and type "%",
            // and a null instance leaves both defaults.
            if (metric.instance != null)
            {
                if (metric.instance.name == "_Total")
                {
                    switch (metric.counter)
                    {

                        case "Message Count":
                            instanceName = "%";
                            instanceType = "Schema";
                            break;
                        case "Average Execution Time":
                            instanceName = "%";
                            instanceType = "MsgBox";
                            break;
                    }
                }
                else
                {
                    instanceName = metric.instance.name;
                }
            }

            // The counter picks the stored procedure, with "Port" and "Schema" sharing the
            // failure-rate one. An unmatched counter leaves the query empty, so an empty string is
            // returned.
            switch (metric.counter)
            {
                case"Port":
                case"Schema":
                    query =
                       @"EXEC	[dbo].[sp_selvetro_dta_GetFailureRate]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}'";
                    break;
                case "Message Count":
                     query =
                       @"EXEC	[dbo].[sp_selvetro_dta_GetMessageCount]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}'";
                        break;
                case "Average Execution Time":
                    query =
                       @"EXEC	[dbo].[sp_selvetro_dta_GetAvgExecutionTime]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}'";
                    break;

            }

            query = String.Format(query, SqlLiteral(environmentId), SqlLiteral(metric.category), SqlLiteral(metric.counter), SqlLiteral(instanceName), SqlLiteral(instanceType), SqlLiteral(dateTimeRange.from), SqlLiteral(dateTimeRange.to));
            
            return query;
        }
        #endregion
        internal static string GetMessageVolumeBySchemaQuery(EntityObjects.StaticWidgetRequest reqObject)
        {
            // Sums the MessageCount values for schema instances per InstanceName within the
            // environment and date range.
            string query = @"SELECT 
                             [InstanceName] AS 'SchemaName',
                             SUM([Value]) AS 'Count'
                             FROM [dbo].[selvetro_dta_TrackingData]
							WHERE
                             [EnvironmentId] = '{0}'
                             AND [CategoryName] = 'Messaging Performance'
                             AND [CounterName] = 'MessageCount'
                             AND InstanceType = 'schema'
                             AND CollectedDateTime  BETWEEN '{1}' AND '{2}'
                             GROUP BY [InstanceName]";
            query = String.Format(query, SqlLiteral(reqObject.environmentId), SqlLiteral(reqObject.dateTimeRange.from), SqlLiteral(reqObject.dateTimeRange.to));
            return query;
        }
    }
}
