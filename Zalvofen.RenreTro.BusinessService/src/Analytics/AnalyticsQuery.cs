/*
 * Builds SQL text for analytics charts by formatting escaped values into query templates.
 * GetDataPointsQuery reads performance counter rows. GetDTADataPointsQuery picks a tracking stored
 * procedure by counter name. GetMessageVolumeBySchemaQuery sums message counts per schema. Every
 * value passes through EscapeSqlValue before string.Format places it inside a quoted literal.
 * AnalyticsQueryExecution opens the two database wrappers for one environment setting.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Analytics
{
    public class AnalyticsQueryBuilder
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside its surrounding '...' literal, e.g.
        /// O'Neil becomes O''Neil. A null value returns null, which string.Format writes as empty
        /// text.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        #region BAM Analytics Functions

        /// <summary>
        /// Returns a two-statement batch. The first statement reads the counter's Unit; the second
        /// returns DateTime and Value rows ordered by time. Placeholders {0} to {6} are filled at
        /// the end.
        /// </summary>
        public static string GetDataPointsQuery(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            // {2} appears in both statements, and the single string.Format call fills every
            // occurrence.
            string testQuery =
                    @"SELECT TOP 1 [Unit] FROM [dbo].[selvetro_perf_CounterFriendlyNames] WHERE [CounterFriendlyName] = '{2}';";

            var queryBuilder = string.Empty;
            var groupBy = string.Empty;

            // Data is aggregated per hour when the range spans more than a day
            if ((Convert.ToDateTime(dateTimeRange.to) - Convert.ToDateTime(dateTimeRange.from)).Days > 1)
            {
                // DATEDIFF counts whole hours from the base date and DATEADD turns them back into
                // a time, so 10:47 becomes 10:00 and rows are averaged per hour. The check uses
                // whole days and needs Days > 1: a 36-hour range has Days 1, so it takes the raw
                // branch.
                queryBuilder = 
                    @"SELECT DATEADD(HOUR, 1 * (DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0) AS 'DateTime', AVG(CAST([Value] as float)) AS 'Value' ";
                groupBy =
                    @"GROUP BY DATEADD(HOUR, 1 * (DATEDIFF(HOUR, 0, [CollectedDateTime])/1), 0) ";
            }
            else
            {
                // Raw rows need no grouping, so groupBy stays empty.
                queryBuilder =
                    @"SELECT [CollectedDateTime] AS 'DateTime', CAST([Value] AS float) AS 'Value' ";
            }

            // Only the "Server" metric type joins on category and filters by ServerName. For other
            // types {1} and {3} are absent, and string.Format ignores their unused arguments.
            testQuery +=
                queryBuilder +
                @"FROM [dbo].[selvetro_perf_PerformanceData] perfData JOIN [dbo].[selvetro_perf_CounterFriendlyNames] perfCounters ON (" +
                (metric.type == "Server" ? @"perfCounters.[CategoryFriendlyName] = '{1}' AND perfData.[CategoryName] = perfCounters.[Category] AND " : string.Empty) +
                @"perfCounters.[CounterFriendlyName] = '{2}' AND perfData.[CounterName] = perfCounters.[Counter]) " +
                @"WHERE [EnvironmentId] = '{0}' " +
                (metric.type == "Server" ? @"AND [ServerName] = '{3}' " : string.Empty ) +
                @"AND [InstanceName] = '{4}'
                AND [CollectedDateTime] BETWEEN '{5}' AND '{6}' " +
                groupBy + 
                @" ORDER BY 'DateTime'";

            testQuery = string.Format(testQuery,
                EscapeSqlValue(environmentId),
                EscapeSqlValue(metric.category),
                EscapeSqlValue(metric.counter),
                EscapeSqlValue(metric.serverName),
                EscapeSqlValue(metric.instance != null ? metric.instance.name : string.Empty),
                EscapeSqlValue(dateTimeRange.from),
                EscapeSqlValue(dateTimeRange.to));

            return testQuery;
        }

        #endregion BAM Analytics Functions

        #region DTA Functions

        /// <summary>
        /// Returns an EXEC call to one of three tracking procedures, chosen by metric.counter, with
        /// eight placeholders filled from the metric and range.
        /// </summary>
        internal static string GetDTADataPointsQuery(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            var instance = string.Empty;
            // With no instance, the instance name stays empty and instanceType is the "%"
            // wildcard.
            var instanceType = "%";
            var functionName = string.Empty;
            var dateInterval = CustomTimeUnit.Hour;

            if (metric.instance != null)
            {
                // The "_Total" instance maps to a "%" instance name and a counter-specific
                // instance type. For any other counter, _Total leaves the instance name empty.
                if (metric.instance.name == "_Total")
                {
                    switch (metric.counter)
                    {
                        case "Message Count":
                            instance = "%";
                            instanceType = "Schema";
                            break;
                        case "Average Execution Time":
                            instance = "%";
                            instanceType = "MsgBox";
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    instance = metric.instance.name;
                }
            }

            // The threshold matches GetDataPointsQuery: more than one whole day gives hourly
            // intervals, otherwise minute intervals. The unit's text form is passed as
            // @dateInterval.
            dateInterval = (Convert.ToDateTime(dateTimeRange.to) - Convert.ToDateTime(dateTimeRange.from)).Days > 1
                ? CustomTimeUnit.Hour
                : CustomTimeUnit.Minute;

            // Port and Schema share the failure-rate procedure. An unmatched counter leaves
            // functionName empty, so the method returns an empty string.
            switch (metric.counter)
            {
                case "Port":
                case "Schema":
                    functionName = @"EXEC	[dbo].[sp_selvetro_dta_GetFailureRate]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}',
                                           @dateInterval = N'{7}'";
                    break;
                case "Message Count":
                    functionName = @"EXEC	[dbo].[sp_selvetro_dta_GetMessageCount]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}',
                                           @dateInterval = N'{7}'";
                    break;
                case "Average Execution Time":
                    functionName = @"EXEC	[dbo].[sp_selvetro_dta_GetAvgExecutionTime]
		                                   @environmentId = '{0}',
		                                   @categoryName = N'{1}',
		                                   @counterFriendlyName = N'{2}',
		                                   @instanceName = N'{3}',
		                                   @instanceType = N'{4}',
		                                   @fromDateTime = N'{5}',
		                                   @toDateTime = N'{6}',
                                           @dateInterval = N'{7}'";
                    break;
                default:
                    break;
            }
            functionName = string.Format(functionName,
                EscapeSqlValue(environmentId),
                EscapeSqlValue(metric.category),
                EscapeSqlValue(metric.counter),
                EscapeSqlValue(instance),
                EscapeSqlValue(instanceType),
                EscapeSqlValue(dateTimeRange.from),
                EscapeSqlValue(dateTimeRange.to),
                EscapeSqlValue(dateInterval));

            return functionName;
        }

        /// <summary>
        /// Sums Value per InstanceName for schema-level MessageCount rows within the request's date
        /// range. The environment id and both dates are escaped.
        /// </summary>
        public static string GetMessageVolumeBySchemaQuery(StaticWidgetRequest reqObject)
        {
            return string.Format(@"SELECT 
                             [InstanceName] AS 'SchemaName',
                             SUM([Value]) AS 'Count'
                             FROM [dbo].[selvetro_dta_TrackingData]
							WHERE
                             [EnvironmentId] = '{0}'
                             AND [CategoryName] = 'Messaging Performance'
                             AND [CounterName] = 'MessageCount'
                             AND InstanceType = 'schema'
                             AND CollectedDateTime  BETWEEN '{1}' AND '{2}'
                             GROUP BY [InstanceName]", EscapeSqlValue(reqObject.environmentId), EscapeSqlValue(reqObject.dateTimeRange.from), EscapeSqlValue(reqObject.dateTimeRange.to));
        }

        #endregion DTA Functions
    }
    
    /// <summary>
    /// Creates a BAM primary import wrapper and a DTA wrapper from the same environment setting.
    /// </summary>
    public class AnalyticsQueryExecution
    {
        readonly BAMPrimaryImportDb bamPrimaryImportDb;
        readonly BizTalkDTADb bizTalkDTADb;

        public AnalyticsQueryExecution(BizTalkEnvironmentSetting setting)
        {
            bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            bizTalkDTADb = new BizTalkDTADb(setting);
        }
    }
}
