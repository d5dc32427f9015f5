/*
 * Serves reporting requests for one environment: dashboard, schedule and history reads and writes
 * go straight to a new ReportingDB per call, and GetWidgetData turns a widget's function name into
 * one data-building method. The metric widgets pair monitored servers with instance rows and
 * request one CPU series and one memory series per instance through GetPerformanceMetricData,
 * which picks the DTA or the general performance store by metric type. The database and analytics
 * widgets first resolve the environment and throw if it cannot be found, and some then check
 * authorization, license or user access before any data is read. No state is kept between calls,
 * apart from locals shared inside a method.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.V2.Managers;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.V2.Reporting
{
    /// <summary>
    /// Static entry points only, with no fields, so each call builds its own ReportingDB and the
    /// methods can be called in any order.
    /// </summary>
    public class ReportingBusiness
    {
        /// <summary>
        /// Returns whatever the data layer returns for the environment, with no filtering or checks
        /// here.
        /// </summary>
        public static ReportingDashboards GetRPDashboards(string environmentId)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.GetRPDashboards(environmentId);
        }
        /// <summary>
        /// Looks up a single dashboard by environment and name.
        /// </summary>
        public static ReportingDashboard GetRPDashboardData(string environmentId, string dashboardName)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.GetRPDashboardData(environmentId, dashboardName);
        }
        /// <summary>
        /// Passes the dashboard through and returns the data layer's integer result unchanged, so
        /// callers read success from that number.
        /// </summary>
        public static int CreateRPDashboard(ReportingDashboard dashboard)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.CreateRPDashboard(dashboard);
        }

        /// <summary>
        /// Updates the dashboard as given, with no duplicate or existence check here.
        /// </summary>
        public static int UpdateRPDashboard(ReportingDashboard dashboard)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.UpdateRPDashboard(dashboard);
        }

        /// <summary>
        /// Writes only the schedule part of the dashboard, kept apart from UpdateRPDashboard.
        /// </summary>
        public static int UpdateRPDashboardSchedule(ReportingDashboard dashboard)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.UpdateRPDashboardSchedule(dashboard);
        }

        /// <summary>
        /// Deletes by environment and dashboard name, returning the data layer's integer result.
        /// </summary>
        public static int DeleteRPDashboard(string environmentId, string dashboardName)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.DeleteRPDashboard(environmentId, dashboardName);
        }


        /// <summary>
        /// Lists the schedules of one environment, which CreateRPSchedule also returns after a
        /// successful insert.
        /// </summary>
        public static ReportingSchedules GetRPSchedules(string environmentId)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.GetRPSchedules(environmentId);
        }

        /// <summary>
        /// Rejects a schedule whose trimmed name already exists in the environment, then inserts it
        /// and returns the refreshed schedule list for that environment rather than the new row
        /// alone. Two distinct messages separate a name clash from a failed insert.
        /// </summary>
        public static ReportingSchedules CreateRPSchedule(ReportingSchedule schedule)
        {
            var reportingDB = new ReportingDB();
            // TrimStart().TrimEnd() strips both ends, so " Daily " is checked as "Daily"; a null
            // name stays null through the ?. operator. Only a result above zero counts as a
            // duplicate here.
            var IsScheduleDuplicate = reportingDB.isScheduleDuplicate(schedule.environmentId, schedule.name?.TrimStart().TrimEnd()) > 0;
            if (!IsScheduleDuplicate)
            {
                // A result of zero or below from the insert is treated as failure and raised as an
                // exception.
                int result = reportingDB.CreateRPSchedule(schedule);
                if (result > 0)
                {
                    // Reads the list again after the insert so the caller gets the stored state,
                    // including the new schedule.
                    return reportingDB.GetRPSchedules(schedule.environmentId);
                }
                else
                {
                    throw new Exception("Error creating new schedule");
                }
            }
            else
            {
                throw new Exception("Schedule name already exists");
            }
        }
        /// <summary>
        /// Deletes by schedule id alone, with no environment check here.
        /// </summary>
        public static int DeleteRPSchedule(string rpScheduleId)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.DeleteRPSchedule(rpScheduleId);
        }
        /// <summary>
        /// Allows the update when no schedule uses the trimmed name, or when the value from the
        /// duplicate check equals this schedule's own id, so saving a schedule under its current
        /// name does not count as a clash. Any other value throws, and the message shows the
        /// untrimmed name.
        /// </summary>
        public static int UpdateRPSchedule(ReportingSchedule schedule)
        {
            var reportingDB = new ReportingDB();
            var result = reportingDB.isScheduleDuplicate(schedule.environmentId, schedule.name?.TrimStart().TrimEnd());
            if (result == 0 || result == schedule.id)
                return reportingDB.UpdateRPSchedule(schedule);
            else
                throw new Exception($"Schedule name {schedule.name} already exists");
        }

        /// <summary>
        /// Report history is keyed by environment and dashboard name.
        /// </summary>
        public static ReportingHistories GetReportHistory(string environmentId, string dashboardName)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.GetReportHistory(environmentId, dashboardName);
        }

        /// <summary>
        /// maxMatches is passed on unchanged, so limiting the number of rows is left to the data
        /// layer.
        /// </summary>
        public static ReportNotificationHistoryCollection GetReportNotificationHistory(string environmentId, int maxMatches)
        {
            var reportingDB = new ReportingDB();
            return reportingDB.GetReportNotificationHistory(environmentId, maxMatches);
        }
        /// <summary>
        /// Dispatches a widget by its function name. messageBoxServer is used only by
        /// GetMessageBoxKPI and queryId only by GetSecureSQLQueryResult; the other branches ignore
        /// them. The return type is object because each branch yields a different collection type.
        /// </summary>
        public static object GetWidgetData(string environmentId, DateTimeRange dateTimeRange, string functionName, string messageBoxServer, string queryId)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for an unknown name. A
            // numeric string parses even when no member has that value, and such a value falls
            // through to the default branch.
            ReportWidgets result = (ReportWidgets)Enum.Parse(typeof(ReportWidgets), functionName);
            switch (result)
            {
                case ReportWidgets.GetBizTalkHostsReportByCpu:
                    return GetBizTalkHostsReportByCpu(environmentId, dateTimeRange);
                case ReportWidgets.GetBizTalkHostsReportByMemory:
                    return GetBizTalkHostsReportByMemory(environmentId, dateTimeRange);
                case ReportWidgets.GetBizTalkServersPerformance:
                    return GetBizTalkServersPerformance(environmentId, dateTimeRange);
                case ReportWidgets.GetSQLServersPerformance:
                    return GetSQLServersPerformance(environmentId, dateTimeRange);
                case ReportWidgets.GetIISServersPerformance:
                    return GetIISServersPerformance(environmentId, dateTimeRange);
                case ReportWidgets.GetMessageDatabaseDiskUsages:
                    return GetMessageDatabaseDiskUsages(environmentId, dateTimeRange);
                case ReportWidgets.GetTrackingDatabaseDiskUsages:
                    return GetTrackingDatabaseDiskUsages(environmentId, dateTimeRange);
                case ReportWidgets.GetMessageDatabaseTopTables:
                    return GetMessageDatabaseTopTables(environmentId, dateTimeRange);
                case ReportWidgets.GetTrackingDatabaseTopTables:
                    return GetTrackingDatabaseTopTables(environmentId, dateTimeRange);
                case ReportWidgets.GetMessageVolumeBySchema:
                    return GetMessageVolumeBySchema(environmentId, dateTimeRange);
                case ReportWidgets.GetBizTalkMessagingPerformance:
                    return GetBizTalkMessagingPerformance(environmentId, dateTimeRange);
                case ReportWidgets.GetFailureRateByPort:
                    return GetFailureRateByPort(environmentId, dateTimeRange);
                case ReportWidgets.GetFailureRateBySchema:
                    return GetFailureRateBySchema(environmentId, dateTimeRange);
                case ReportWidgets.GetEventLogsDataCount:
                    return GetEventLogsDataCount(environmentId, dateTimeRange);
                case ReportWidgets.GetMessageBoxKPI:
                    return GetMessageBoxKPI(environmentId, messageBoxServer, dateTimeRange);
                case ReportWidgets.GetSecureSQLQueryResult:
                    return GetSecureSQLQueryResult(environmentId, queryId);
                // Reached only by parsed values that match none of the cases above; the name given
                // by the caller becomes the exception message.
                default:
                    throw new InvalidOperationException(functionName);
            }
        }
        /// <summary>
        /// Chooses the store by metric type. "BizTalkDTA" metrics read DTA data and then take their
        /// unit from a separate lookup by counter name; every other type comes back from
        /// GetPerformanceMetricData with nothing added here.
        /// </summary>
        public static MetricDataPoints GetPerformanceMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            var reportingDB = new ReportingDB();

            MetricDataPoints result;
            if (metric.type == "BizTalkDTA")
            {
                result = reportingDB.GetDtaMetricData(environmentId, dateTimeRange, metric);
                // Set after the data call so it overwrites whatever unit that call left on the
                // result.
                result.unit = reportingDB.GetPerformanceMetricUnit(metric.counter);
            }
            else
            {
                result = reportingDB.GetPerformanceMetricData(environmentId, dateTimeRange, metric);
            }
            return result;
        }

        /// <summary>
        /// Builds host CPU and memory series for the top hosts. The top-host rows come from one
        /// call (count 5, third argument 0) and are grouped by ServerName under each monitored
        /// BizTalk server. Each matching row adds a CPU series followed by a memory series, so two
        /// servers with 3 and 0 matching rows give 6 series. Rows for servers not in the monitored
        /// list are dropped.
        /// </summary>
        public static MetricDataPointsList GetBizTalkHostsReportByCpu(string environmentId, DateTimeRange dtObject)
        {
            var value = 5;
            string type = "BizTalk";
            ReportingDB reportingDB = new ReportingDB();
            MetricDataPointsList list = new MetricDataPointsList();

            // The third argument is the only difference from GetBizTalkHostsReportByMemory, which
            // passes 1 to the same call.
            var dtOutput = reportingDB.GetTopPerformingHosts(dtObject, value, 0);

            MoniteredServersList moniteredServer = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetMoniteredServers(environmentId, type);

            foreach (MoniteredServer _server in moniteredServer)
            {
                // A deferred query over the same table, filtered by exact ServerName match; it
                // runs when the inner foreach enumerates it.
                var hostNames = from table in dtOutput.AsEnumerable()
                                where table.Field<string>("ServerName") == _server.serverName
                                select table;

                // Created once per server with an empty instance; the loop below replaces the
                // instance for each host before every request.
                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };

                foreach (var hostName in hostNames)
                {
                    cpu.instance = new MetricItem() { name = Convert.ToString(hostName["InstanceName"]), type = "Instance" };
                    // The series for the host is fetched before memory.instance is changed, so
                    // each call sees the instance name meant for it.
                    MetricDataPoints cpuResult = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem() { name = Convert.ToString(hostName["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryResult = GetPerformanceMetricData(environmentId, dtObject, memory);

                    // Added in CPU-then-memory pairs, so the list alternates between the two
                    // counters for each host.
                    list.Add(cpuResult);
                    list.Add(memoryResult);
                }
            }
            return list;
        }

        /// <summary>
        /// Same flow as GetBizTalkHostsReportByCpu (top 5 hosts, one CPU and one memory series per
        /// host row, grouped by monitored server), but the top-host query is called with 1 as its
        /// third argument.
        /// </summary>
        public static MetricDataPointsList GetBizTalkHostsReportByMemory(string environmentId, DateTimeRange dtObject)
        {
            var value = 5;
            string type = "BizTalk";
            ReportingDB reportingDB = new ReportingDB();
            MetricDataPointsList list = new MetricDataPointsList();
            // Passes 1 where GetBizTalkHostsReportByCpu passes 0.
            var dtOutput = reportingDB.GetTopPerformingHosts(dtObject, value, 1);

            MoniteredServersList moniteredServer = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetMoniteredServers(environmentId, type);

            foreach (MoniteredServer _server in moniteredServer)
            {
                var hostNames = from table in dtOutput.AsEnumerable()
                                where table.Field<string>("ServerName") == _server.serverName
                                select table;

                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };

                foreach (var hostName in hostNames)
                {
                    cpu.instance = new MetricItem() { name = Convert.ToString(hostName["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuResult = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem() { name = Convert.ToString(hostName["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryResult = GetPerformanceMetricData(environmentId, dtObject, memory);

                    list.Add(cpuResult);
                    list.Add(memoryResult);
                }
            }
            return list;
        }
        /// <summary>
        /// Builds server-wide series. The CPU metric reads the "_Total" instance of the CPU
        /// category, while the memory metric has no instance, so each monitored BizTalk server adds
        /// exactly two series, CPU then available memory.
        /// </summary>
        public static MetricDataPointsList GetBizTalkServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            string type = "BizTalk";
            // serverName starts empty and is set for each server in the loop; the same two Metric
            // objects are reused for every server.
            Metric cpu = new Metric { category = "CPU", counter = "CPU %", type = "Server", instance = new MetricItem { name = "_Total", type = "Instance" }, serverName = "", legendEnabled = true };
            Metric memory = new Metric { category = "Memory", counter = "Available Memory", type = "Server", serverName = "", legendEnabled = true };
            MoniteredServersList moniteredServer = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetMoniteredServers(environmentId, type);
            MetricDataPointsList list = new MetricDataPointsList();
            foreach (MoniteredServer server in moniteredServer)
            {
                // Both metrics are pointed at the current server before either request, so each
                // pair of series belongs to one server.
                cpu.serverName = server.serverName;
                memory.serverName = server.serverName;
                MetricDataPoints cpuResult = GetPerformanceMetricData(environmentId, dtObject, cpu);
                MetricDataPoints memoryResult = GetPerformanceMetricData(environmentId, dtObject, memory);
                list.Add(cpuResult);
                list.Add(memoryResult);
            }
            return list;
        }
        /// <summary>
        /// Same per-instance pattern as the host reports, but the instance rows come from
        /// GetServerInstances for "SQL" servers rather than a top-N query. Every instance of each
        /// monitored SQL server therefore adds a Processes CPU series and a memory series.
        /// </summary>
        public static MetricDataPointsList GetSQLServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            string type = "SQL";
            ReportingDB reportingDB = new ReportingDB();
            MetricDataPointsList list = new MetricDataPointsList();
            MoniteredServersList moniteredServer = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetMoniteredServers(environmentId, type);

            // Loaded once for the environment and filtered per server below, not queried again for
            // each server.
            var dtOutput = reportingDB.GetServerInstances(environmentId, type);

            foreach (MoniteredServer _server in moniteredServer)
            {
                var sqlInstanceNames = from table in dtOutput.AsEnumerable()
                                       where table.Field<string>("ServerName") == _server.serverName
                                       select table;

                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };

                foreach (var sqlInstanceName in sqlInstanceNames)
                {
                    cpu.instance = new MetricItem() { name = Convert.ToString(sqlInstanceName["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuResult = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem() { name = Convert.ToString(sqlInstanceName["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryResult = GetPerformanceMetricData(environmentId, dtObject, memory);

                    list.Add(cpuResult);
                    list.Add(memoryResult);
                }
            }
            return list;
        }
        /// <summary>
        /// Identical in shape to GetSQLServersPerformance, using "IIS" both for the monitored
        /// server list and for the instance rows, so each IIS instance row adds a CPU series and a
        /// memory series.
        /// </summary>
        public static MetricDataPointsList GetIISServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            string type = "IIS";
            ReportingDB reportingDB = new ReportingDB();
            MetricDataPointsList list = new MetricDataPointsList();
            MoniteredServersList moniteredServer = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetMoniteredServers(environmentId, type);

            var dtOutput = reportingDB.GetServerInstances(environmentId, type);

            foreach (MoniteredServer _server in moniteredServer)
            {
                var iisAppInstanceName = from table in dtOutput.AsEnumerable()
                                         where table.Field<string>("ServerName") == _server.serverName
                                         select table;

                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };

                foreach (var iisApp in iisAppInstanceName)
                {
                    cpu.instance = new MetricItem() { name = Convert.ToString(iisApp["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuResult = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem() { name = Convert.ToString(iisApp["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryResult = GetPerformanceMetricData(environmentId, dtObject, memory);

                    list.Add(cpuResult);
                    list.Add(memoryResult);
                }
            }
            return list;
        }
        /// <summary>
        /// Resolves the environment first and throws if it is missing, then adds one disk-usage
        /// entry per message box database row, in row order, using that row's ServerName and
        /// DBName.
        /// </summary>
        public static BizTalkDatabaseServerUsagesCollection GetMessageDatabaseDiskUsages(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            var dbList = new BizTalkDatabaseServerUsagesCollection();
            var reportingDB = new ReportingDB();
            var dtOutput = reportingDB.GetAllMsgBoxDatabases(selectedEnvironment);

            foreach (DataRow dbName in dtOutput.Rows)
            {
                // Convert.ToString turns a DBNull column into an empty string, so a row with a
                // missing value is still queried with an empty server or database name.
                dbList.Add(reportingDB.GetDataBaseDiskUsages(Convert.ToString(dbName["ServerName"]), Convert.ToString(dbName["DBName"]), dateTimeRange));
            }

            return dbList;
        }

        /// <summary>
        /// Same as GetMessageDatabaseDiskUsages, but the database rows come from the tracking
        /// database lookup instead of the message box lookup.
        /// </summary>
        public static BizTalkDatabaseServerUsagesCollection GetTrackingDatabaseDiskUsages(string environmentId, DateTimeRange dateTimeRange)
        {
            var dbList = new BizTalkDatabaseServerUsagesCollection();
            var reportingDB = new ReportingDB();

            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            var dtOutput = reportingDB.GetTrackingDatabases(selectedEnvironment);

            foreach (DataRow dbName in dtOutput.Rows)
            {
                dbList.Add(reportingDB.GetDataBaseDiskUsages(Convert.ToString(dbName["ServerName"]), Convert.ToString(dbName["DBName"]), dateTimeRange));
            }

            return dbList;
        }

        /// <summary>
        /// Resolves the environment or throws, then collects top-table data for each message box
        /// database row, one entry per row.
        /// </summary>
        public static BizTalkDatabaseTopTablesCollection GetMessageDatabaseTopTables(string environmentId, DateTimeRange dateTimeRange)
        {
            var dbList = new BizTalkDatabaseTopTablesCollection();
            var reportingDB = new ReportingDB();
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            var dtOutput = reportingDB.GetAllMsgBoxDatabases(selectedEnvironment);

            foreach (DataRow dbName in dtOutput.Rows)
            {
                dbList.Add(reportingDB.GetDatabaseTopTables(Convert.ToString(dbName["ServerName"]), Convert.ToString(dbName["DBName"]), dateTimeRange));
            }

            return dbList;
        }
        /// <summary>
        /// Tracking-database counterpart of GetMessageDatabaseTopTables, built from the same
        /// ServerName and DBName columns.
        /// </summary>
        public static BizTalkDatabaseTopTablesCollection GetTrackingDatabaseTopTables(string environmentId, DateTimeRange dateTimeRange)
        {
            var dbList = new BizTalkDatabaseTopTablesCollection();
            var reportingDB = new ReportingDB();
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            var dtOutput = reportingDB.GetTrackingDatabases(selectedEnvironment);

            foreach (DataRow dbName in dtOutput.Rows)
            {
                dbList.Add(reportingDB.GetDatabaseTopTables(Convert.ToString(dbName["ServerName"]), Convert.ToString(dbName["DBName"]), dateTimeRange));
            }

            return dbList;
        }
        /// <summary>
        /// Merges two hourly tables into three series that share their x values: message count and
        /// average duration from the DTA table, and message delay from the messaging table. The
        /// environment lookup here only guards against an unknown id before either query runs.
        /// </summary>
        private static MessagePerformanceList GetBizTalkMessagingPerformance(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            MessagePerformanceList messagePerformanceList = new MessagePerformanceList();
            var staticWidgetRequest = new StaticWidgetRequest { environmentId = environmentId, dateTimeRange = dateTimeRange };
            DataTable messagePerformance1 = Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetBizTalkDTAPerformance(staticWidgetRequest);
            DataTable messagePerformance2 =
                 Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetBizTalkMessagingPerformance(staticWidgetRequest);
            // An inner join on the Hour column, so an hour found in only one table produces no
            // point in any of the three series. Boxed DateTime values compare equal by value, so
            // the same hour in both tables joins.
            var result = from table1 in messagePerformance1.AsEnumerable()
                         join table2 in messagePerformance2.AsEnumerable() on table1["Hour"] equals table2["Hour"]
                         select new
                         {
                             Hour = Convert.ToDateTime(table1["Hour"]),
                             Count = Convert.ToInt64(table1["Count"]),
                             AverageDuration = Convert.ToInt64(table1["AverageDuration"]),
                             MessageDelay = Convert.ToDouble(table2["MessageDelay"])
                         };
            var messageCount = new MessagePerformance { name = "Message Count", dataPoints = new AverageDataPoints() };
            var executionTime = new MessagePerformance { name = "Average Execution Time (ms)", dataPoints = new AverageDataPoints() };
            var messageDelay = new MessagePerformance { name = "Message Delay", dataPoints = new AverageDataPoints() };
            // Enumerating the join runs it; each joined hour adds one point to all three series at
            // the same x, computed from the hour by Helper.GetMilliSeconds.
            foreach (var item in result)
            {
                messageCount.dataPoints.Add(new AverageDataPoint() { x = Helper.GetMilliSeconds(item.Hour), y = item.Count });
                executionTime.dataPoints.Add(new AverageDataPoint() { x = Helper.GetMilliSeconds(item.Hour), y = item.AverageDuration });
                messageDelay.dataPoints.Add(new AverageDataPoint() { x = Helper.GetMilliSeconds(item.Hour), y = item.MessageDelay });
            }
            // Always added in this order (count, execution time, delay), even when the join is
            // empty and all three series have no points.
            messagePerformanceList.Add(messageCount);
            messagePerformanceList.Add(executionTime);
            messagePerformanceList.Add(messageDelay);
            return messagePerformanceList;
        }
        /// <summary>
        /// Resolves the environment, checks the schema throughput operation against it, and only
        /// then reads the volume data. Resolving must come first because the authorization call
        /// takes the resolved environment.
        /// </summary>
        private static MessageVolumeList GetMessageVolumeBySchema(string environmentId, DateTimeRange dateTimeRange)
        {
            var staticWidgetRequest = new StaticWidgetRequest { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (selectedEnvironment == null) throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(selectedEnvironment, AnalyticsServiceOperation.GetSchemaThroughputDashboard);
            MessageVolumeList messageVolume = Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetMessageVolumeBySchema(staticWidgetRequest);
            return messageVolume;
        }
        /// <summary>
        /// Same guard order as GetMessageVolumeBySchema (resolve, then authorize the
        /// failure-rate-by-port operation), then returns the query result unchanged.
        /// </summary>
        public static FailureRateByPortList GetFailureRateByPort(string environmentId, DateTimeRange dateTimeRange)
        {
            var staticWidgetRequest = new StaticWidgetRequest { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (selectedEnvironment == null) throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(selectedEnvironment, AnalyticsServiceOperation.GetFailureRateByPortDashboard);
            return Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetFailureRateByPort(staticWidgetRequest);
        }
        /// <summary>
        /// Authorizes the failure-rate-by-schema operation for the resolved environment before
        /// returning the query result unchanged.
        /// </summary>
        public static FailureRateBySchemaList GetFailureRateBySchema(string environmentId, DateTimeRange dateTimeRange)
        {
            var staticWidgetRequest = new StaticWidgetRequest { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (selectedEnvironment == null) throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(selectedEnvironment, AnalyticsServiceOperation.GetFailureRateBySchemaDashboard);
            return Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetFailureRateBySchema(staticWidgetRequest);
        }
        /// <summary>
        /// Looks the environment up in the full configured list rather than through
        /// EnrichBizTalkEnvironmentSetting, then applies four checks in order: found, available and
        /// licensed, user allowed, viewer enabled. Only after all four does it build one entry per
        /// active event viewer server, each holding that server's count data for the range.
        /// </summary>
        public static EventLogDataServers GetEventLogsDataCount(string environmentId, DateTimeRange dateTimeRange)
        {
            EventLogDataServers widgets = new EventLogDataServers();
            var environmentResource = AdminBusinessService.GetAllConfiguredEnvironments();
            var selectedEnvironment = environmentResource?.biztalkEnvironments?.FirstOrDefault(env => env.id == environmentId);
            if (selectedEnvironment == null) throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            // An unavailable environment fails with the license message as well, because both
            // conditions share one InvalidOperationException.
            if (!selectedEnvironment.isEnvironmentAvailable || !selectedEnvironment.licensePolicy.canAccessAEV) throw new InvalidOperationException("Your License does not support Advance Event Viewer feature");
            // A plain Exception, unlike the license check above, so callers can tell a
            // user-permission failure from a license failure by exception type.
            if (!selectedEnvironment.userAccessPolicy.canAccessAEV) throw new Exception("User does not have permissions to access the Advance Event Viewer.please contact your Admin");

            var result = AdvancedEventViewerBusinessService.IsAdvancedEventViewerEnabled(environmentId);
            if (!result.IsEnabled) throw new Exception($"Advance Event Viewer is not enabled fo the environment {selectedEnvironment.name}");
            // The active server list is read only after every check has passed, so a refused
            // request never reaches the event viewer data.
            var activeServers = Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.AdminDb.GetActiveEventViewerServers(environmentId);
            ReportingDB reportingDB = new ReportingDB();
            // One ReportingDB is shared by all servers; entries are added in the order of the
            // active server list.
            activeServers.ForEach(server =>
            {
                EventLogDataServer serverDetail = new EventLogDataServer
                {
                    serverName = server,
                    widgetData = reportingDB.GetEventLogsDataCount(dateTimeRange, server)
                };
                widgets.Add(serverDetail);
            });
            return widgets;
        }

        /// <summary>
        /// Finds the "Message Box" metric whose name equals messageBoxServer and requests one
        /// series per counter it lists. No match gives an empty list rather than an error.
        /// </summary>
        public static MetricDataPointsList GetMessageBoxKPI(string environmentId, string messageBoxServer, DateTimeRange dateTimeRange)
        {
            var selectedEnvironment = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (selectedEnvironment == null) throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(selectedEnvironment, AnalyticsServiceOperation.GetMsgBoxPerfMetrics);
            var dataPointList = new MetricDataPointsList();
            var allMetrics = Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetPerformanceMetrics(environmentId);
            var msgBoxServer = allMetrics?.FirstOrDefault(metric => metric.type == "Message Box" && metric.name == messageBoxServer);
            if (msgBoxServer != null)
            {
                // Collects the counter names first so each parallel iteration gets one plain name
                // to work with.
                var performanceCounters = msgBoxServer.metricItems.Select(counter => counter.name).ToList();
                // Counters are fetched in parallel, so the order of series in the result does not
                // follow the counter order.
                Parallel.ForEach(performanceCounters, counter =>
                {
                    // Built inside the loop body so each parallel iteration has its own Metric;
                    // sharing one object would let iterations overwrite each other's counter
                    // before the request is made.
                    var metric = new Metric
                    {
                        counter = "",
                        instance = new MetricItem { name = messageBoxServer, type = "Message Box" },
                        legendEnabled = true,
                        type = "Message Box"
                    };
                    metric.counter = counter;
                    var result = Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database.EnvironmentDb.GetPerformanceMetricData(environmentId, dateTimeRange, metric);
                    // The lock lets only one iteration add at a time, so concurrent finishes
                    // cannot interleave inside the list.
                    lock (dataPointList)
                    {
                        dataPointList.Add(result);
                    }
                });
            }
            return dataPointList;
        }

        /// <summary>
        /// Runs a stored custom SQL query only after the environment is found, is available and
        /// licensed for it, and the user's query list contains queryId. The query text is looked up
        /// by id, so the caller supplies an id and never SQL.
        /// </summary>
        public static XElement GetSecureSQLQueryResult(string environmentId, string queryId)
        {
            var reportingDB = new ReportingDB();
            var environmentResource = AdminBusinessService.GetAllConfiguredEnvironments();
            var selectedEnvironment = environmentResource?.biztalkEnvironments?.FirstOrDefault(env => env.id == environmentId);
            if (selectedEnvironment == null)
            {
                throw new Exception($"Environment Detail cannot be retrieved with the id {environmentId}");
            }

            // As in GetEventLogsDataCount, an unavailable environment is reported with the license
            // message.
            if (!selectedEnvironment.isEnvironmentAvailable || !selectedEnvironment.licensePolicy.canAccessCusomSQLQuery) throw new InvalidOperationException("Your License does not support Secure SQL Queries");

            // The ?. chain yields null when the access policy or its custom SQL part is missing,
            // and that case is handled the same as an empty list.
            var queryList = selectedEnvironment.userAccessPolicy?.customSQLAdvancedUserAccessPolicy?.queryList;
            if (queryList == null || queryList.Count == 0)
            {
                throw new Exception("User does not have enough rights to access the Secure SQL Queries.Please contact your Administrator");
            }
            else if (queryList.IndexOf(queryId) <= -1)
            {
                throw new Exception("User does not have enough rights to access the Secure SQL Query.Please contact your Administrator");
            }

            // Fetched by id only after both access checks, so a query the user may not run is
            // never loaded.
            var customSQLQuery = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.CustomSqlDb.GetCustomSQLQueryById(selectedEnvironment, queryId);

            return reportingDB.GetSecureSQLQueryResult(customSQLQuery);
        }

    }
}
