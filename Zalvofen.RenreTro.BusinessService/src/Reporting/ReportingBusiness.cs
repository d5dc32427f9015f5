/*
 * Serves reporting requests for dashboards, schedules, report histories and dashboard widgets. It
 * either passes straight through to ReportingDB or builds results from ReportingDB, B360Database
 * and the environment settings. GetWidgetData turns a widget name into a call to one of the
 * per-widget builders. The server, host and instance performance widgets all build Metric
 * descriptors and send them through GetPerformanceMetricData, which picks the data source from the
 * metric's type. The class keeps no state: every method creates its own ReportingDB, so calls can
 * be made in any order and do not affect one another.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Threading.Tasks;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using AdminBusinessService = Zalvofen.RenreTro.BusinessService.Main.AdminBusinessService;

namespace Zalvofen.RenreTro.BusinessService.Reporting
{
    /// <summary>
    /// Static entry points only; no instance members exist, and nothing is cached between calls, so
    /// each result reflects the database at the moment of the call.
    /// </summary>
    public class ReportingBusiness
    {
        /// <summary>
        /// Returns whatever ReportingDB produces for the environment, with no filtering or
        /// validation in this layer.
        /// </summary>
        public static Reports GetRPDashboards(string environmentId)
        {
            ReportingDB database = new ReportingDB();
            return database.GetRPDashboards(environmentId);
        }

        /// <summary>
        /// A dashboard is identified by the pair of environment id and dashboard name, the same key
        /// DeleteRPDashboard and GetReportHistory take.
        /// </summary>
        public static ReportingDashboard GetRPDashboardData(string environmentId, string dashboardName)
        {
            ReportingDB database = new ReportingDB();
            return database.GetRPDashboardData(environmentId, dashboardName);
        }

        /// <summary>
        /// The integer returned by ReportingDB is passed back unchanged; unlike CreateRPSchedule,
        /// no duplicate-name check is made here.
        /// </summary>
        public static int CreateRPDashboard(ReportingDashboard dashboard)
        {
            ReportingDB database = new ReportingDB();
            return database.CreateRPDashboard(dashboard);
        }

        public static int UpdateRPDashboard(ReportingDashboard dashboard)
        {
            ReportingDB database = new ReportingDB();
            return database.UpdateRPDashboard(dashboard);
        }

        /// <summary>
        /// Kept separate from UpdateRPDashboard so that callers can change the schedule link
        /// through its own ReportingDB operation.
        /// </summary>
        public static int UpdateRPDashboardSchedule(ReportingDashboard dashboard)
        {
            ReportingDB database = new ReportingDB();
            return database.UpdateRPDashboardSchedule(dashboard);
        }

        public static int DeleteRPDashboard(string environmentId, string dashboardName)
        {
            ReportingDB database = new ReportingDB();
            return database.DeleteRPDashboard(environmentId, dashboardName);
        }

        public static ReportingSchedules GetRPSchedules(string environmentId)
        {
            ReportingDB database = new ReportingDB();
            return database.GetRPSchedules(environmentId);
        }

        /// <summary>
        /// Checks for a duplicate, inserts, then re-reads, so the caller receives the whole
        /// refreshed schedule list for the environment rather than the single new schedule.
        /// </summary>
        public static ReportingSchedules CreateRPSchedule(ReportingSchedule schedule)
        {
            ReportingDB database = new ReportingDB();
            // The name is trimmed before the lookup, so "Nightly " and "Nightly" count as the same
            // name; a null name stays null through the ?. operator.
            if (database.isScheduleDuplicate(schedule.environmentId, schedule.name?.Trim()) > 0)
            {
                throw new Exception("Schedule name already exists");
            }
            // A non-positive result from the insert is treated as failure, so the re-read below
            // only runs after a successful create.
            if (database.CreateRPSchedule(schedule) <= 0)
            {
                throw new Exception("Error creating new schedule");
            }
            // Reads back with the schedule's own environmentId, so the list returned covers the
            // environment the schedule was created in.
            return database.GetRPSchedules(schedule.environmentId);
        }

        public static int DeleteRPSchedule(string rpScheduleId)
        {
            ReportingDB database = new ReportingDB();
            return database.DeleteRPSchedule(rpScheduleId);
        }

        /// <summary>
        /// isScheduleDuplicate is read here as the id of the schedule already holding the trimmed
        /// name, with 0 meaning no match.
        /// </summary>
        public static int UpdateRPSchedule(ReportingSchedule schedule)
        {
            ReportingDB database = new ReportingDB();
            int duplicateScheduleId = database.isScheduleDuplicate(schedule.environmentId, schedule.name?.Trim());
            // Zero means the name is free. A match equal to the schedule's own id means it is
            // keeping its current name. For example, schedule 7 saved as "Nightly" finds 7 and is
            // updated, while finding 3 means another schedule owns the name and the update is
            // refused.
            if (duplicateScheduleId == 0 || duplicateScheduleId == schedule.id)
            {
                return database.UpdateRPSchedule(schedule);
            }
            // The message uses the untrimmed name, while the check above used the trimmed one.
            throw new Exception("Schedule name " + schedule.name + " already exists");
        }

        public static ReportingHistories GetReportHistory(string environmentId, string dashboardName)
        {
            ReportingDB database = new ReportingDB();
            return database.GetReportHistory(environmentId, dashboardName);
        }

        /// <summary>
        /// maxMatches is passed through unchanged; any limit it imposes is applied inside
        /// ReportingDB.
        /// </summary>
        public static ReportNotificationHistoryCollection GetReportNotificationHistory(string environmentId, int maxMatches)
        {
            ReportingDB database = new ReportingDB();
            return database.GetReportNotificationHistory(environmentId, maxMatches);
        }

        /// <summary>
        /// Routes one widget request by name. Only some parameters matter for each widget:
        /// messageBoxServer for the Message Box KPI, queryId for secure SQL, and metrics with
        /// dataRange for GetPerformanceData. Every other widget uses environmentId and
        /// dateTimeRange.
        /// </summary>
        public static object GetWidgetData(string environmentId, DateTimeRange dateTimeRange, string functionName, string messageBoxServer, string queryId, Metric metrics, DateTimeRange dataRange)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException when functionName
            // matches no ReportWidgets member. A numeric string parses even when no member has
            // that value, and such a value falls to the default branch.
            ReportWidgets reportWidget = (ReportWidgets)Enum.Parse(typeof(ReportWidgets), functionName);
            switch (reportWidget)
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
                // The only case that reads dataRange and metrics; dateTimeRange is ignored for it.
                case ReportWidgets.GetPerformanceData:
                    return GetPerformanceMetricData(environmentId, dataRange, metrics);
                // Reached by any ReportWidgets value without a case above; the exception message
                // is the requested name.
                default:
                    throw new InvalidOperationException(functionName);
            }
        }

        /// <summary>
        /// Picks the source by metric.type. "BizTalkDTA" metrics are read through the DTA query,
        /// and their unit is looked up separately from the counter name. All other types go to the
        /// general performance query, and the returned points are passed on as that call built
        /// them.
        /// </summary>
        public static MetricDataPoints GetPerformanceMetricData(string environmentId, DateTimeRange dateTimeRange, Metric metric)
        {
            MetricDataPoints dataPoints;
            ReportingDB database = new ReportingDB();
            if (metric.type == "BizTalkDTA")
            {
                dataPoints = database.GetDtaMetricData(environmentId, dateTimeRange, metric);
                // The unit is set only in this branch; the other branch relies on
                // GetPerformanceMetricData to fill it.
                dataPoints.unit = database.GetPerformanceMetricUnit(metric.counter);
            }
            else
            {
                dataPoints = database.GetPerformanceMetricData(environmentId, dateTimeRange, metric);
            }
            return dataPoints;
        }

        /// <summary>
        /// Builds CPU and memory series for the top-performing host instances on each monitored
        /// BizTalk server. Rows of the top-hosts table are matched to servers by the exact
        /// ServerName string. Each matched instance adds two entries, CPU first, then memory. So
        /// the list is ordered by server, then by host row. A server with no matching rows adds
        /// nothing.
        /// </summary>
        public static MetricDataPointsList GetBizTalkHostsReportByCpu(string environmentId, DateTimeRange dtObject)
        {
            int metricPeriod = 5;
            string moniteredServerName = "BizTalk";
            ReportingDB database = new ReportingDB();
            MetricDataPointsList cpuList = new MetricDataPointsList();
            // metricPeriod and the third argument are passed straight through to the top-hosts
            // query; this method and GetBizTalkHostsReportByMemory differ only in that third
            // argument (0 here, 1 there).
            DataTable topPerfomingHosts = database.GetTopPerformingHosts(dtObject, metricPeriod, 0);

            var servers = B360Database.EnvironmentDb.GetMoniteredServers(environmentId, moniteredServerName);
            foreach (var _server in servers)
            {
                // The filter is deferred and runs once per server against the single table read
                // above, so the database is queried for top hosts only once per call.
                var hostList = topPerfomingHosts.AsEnumerable().Where(table => table.Field<string>("ServerName") == _server.serverName);
                // The two Metric objects are created once per server and reused for every host.
                // Only their instance is replaced before each query, so each
                // GetPerformanceMetricData call sees the instance set just before it.
                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                foreach (var host in hostList)
                {
                    cpu.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuDataPoint = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryDataPoint = GetPerformanceMetricData(environmentId, dtObject, memory);

                    cpuList.Add(cpuDataPoint);
                    cpuList.Add(memoryDataPoint);
                }

            }
            return cpuList;
        }

        /// <summary>
        /// Same steps and output shape as GetBizTalkHostsReportByCpu, including CPU-then-memory
        /// pairs per instance; only the third argument to GetTopPerformingHosts differs.
        /// </summary>
        public static MetricDataPointsList GetBizTalkHostsReportByMemory(string environmentId, DateTimeRange dtObject)
        {
            int metricPeriod = 5;
            const string moniteredServerName = "BizTalk";
            ReportingDB database = new ReportingDB();
            MetricDataPointsList cpuList = new MetricDataPointsList();
            DataTable topPerfomingHosts = database.GetTopPerformingHosts(dtObject, metricPeriod, 1);

            var servers = B360Database.EnvironmentDb.GetMoniteredServers(environmentId, moniteredServerName);
            foreach (var _server in servers)
            {
                // String equality on ServerName is case-sensitive, so a host row whose server name
                // differs only in case from the monitored server is not included.
                var hostList = topPerfomingHosts.AsEnumerable().Where(table => table.Field<string>("ServerName") == _server.serverName);
                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                foreach (var host in hostList)
                {
                    cpu.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuDataPoint = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryDataPoint = GetPerformanceMetricData(environmentId, dtObject, memory);

                    cpuList.Add(cpuDataPoint);
                    cpuList.Add(memoryDataPoint);
                }
            }
            return cpuList;
        }

        /// <summary>
        /// Reports whole-server CPU (the "_Total" instance) and available memory for each monitored
        /// BizTalk server, as one CPU entry followed by one memory entry per server.
        /// </summary>
        public static MetricDataPointsList GetBizTalkServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            string moniteredServerName = "BizTalk";
            // Both descriptors are built once before the loop with an empty serverName and are
            // given each server's name inside the loop. The memory metric has no instance in its
            // initializer, unlike the CPU one.
            Metric cpu = new Metric { category = "CPU", counter = "CPU %", type = "Server", instance = new MetricItem { name = "_Total", type = "Instance" }, serverName = "", legendEnabled = true };
            Metric memory = new Metric { category = "Memory", counter = "Available Memory", type = "Server", serverName = "", legendEnabled = true };
            MoniteredServersList servers = B360Database.EnvironmentDb.GetMoniteredServers(environmentId, moniteredServerName);
            MetricDataPointsList dataPointList = new MetricDataPointsList();
            foreach (var server in servers)
            {
                cpu.serverName = server.serverName;
                memory.serverName = server.serverName;

                // Each query must run before the next iteration overwrites serverName on the
                // shared descriptors.
                MetricDataPoints cpuDataPoint = GetPerformanceMetricData(environmentId, dtObject, cpu);
                MetricDataPoints memoryDataPoint = GetPerformanceMetricData(environmentId, dtObject, memory);

                dataPointList.Add(cpuDataPoint);
                dataPointList.Add(memoryDataPoint);
            }
            return dataPointList;
        }

        /// <summary>
        /// Same per-instance CPU and memory pattern as the host reports, but the instances come
        /// from GetServerInstances for "SQL" servers, not from a top-performers ranking, so every
        /// instance recorded for a server is included.
        /// </summary>
        public static MetricDataPointsList GetSQLServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            const string moniteredServerName = "SQL";
            ReportingDB database = new ReportingDB();
            MetricDataPointsList cpuList = new MetricDataPointsList();
            MoniteredServersList servers = B360Database.EnvironmentDb.GetMoniteredServers(environmentId, moniteredServerName);
            // Read once for the environment and filtered per server below by the ServerName
            // column.
            DataTable instanceList = database.GetServerInstances(environmentId, moniteredServerName);

            foreach (var _server in servers)
            {
                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                // Servers with no instance rows contribute nothing to the list.
                var hostList = instanceList.AsEnumerable().Where(table => table.Field<string>("ServerName") == _server.serverName);
                foreach (var host in hostList)
                {
                    cpu.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuDataPoint = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryDataPoint = GetPerformanceMetricData(environmentId, dtObject, memory);

                    cpuList.Add(cpuDataPoint);
                    cpuList.Add(memoryDataPoint);
                }
            }
            return cpuList;
        }
        
        /// <summary>
        /// Identical to GetSQLServersPerformance except that the server type passed to both lookups
        /// is "IIS".
        /// </summary>
        public static MetricDataPointsList GetIISServersPerformance(string environmentId, DateTimeRange dtObject)
        {
            const string moniteredServerName = "IIS";
            ReportingDB database = new ReportingDB();
            MetricDataPointsList cpuList = new MetricDataPointsList();
            MoniteredServersList servers = B360Database.EnvironmentDb.GetMoniteredServers(environmentId, moniteredServerName);
            // Instances are read once and matched to servers by exact ServerName, so the output is
            // CPU and memory pairs grouped by server and then by instance row.
            DataTable instanceList = database.GetServerInstances(environmentId, moniteredServerName);

            foreach (var _server in servers)
            {
                Metric cpu = new Metric { category = "Processes", counter = "CPU %", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                Metric memory = new Metric { category = "Processes", counter = "Memory", type = "Server", instance = new MetricItem(), serverName = _server.serverName, legendEnabled = true };
                var hostList = instanceList.AsEnumerable().Where(table => table.Field<string>("ServerName") == _server.serverName);
                foreach (var host in hostList)
                {
                    cpu.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints cpuDataPoint = GetPerformanceMetricData(environmentId, dtObject, cpu);

                    memory.instance = new MetricItem { name = Convert.ToString(host["InstanceName"]), type = "Instance" };
                    MetricDataPoints memoryDataPoint = GetPerformanceMetricData(environmentId, dtObject, memory);

                    cpuList.Add(cpuDataPoint);
                    cpuList.Add(memoryDataPoint);
                }
            }
            return cpuList;
        }

        /// <summary>
        /// Resolves the environment first, since the message box database list is derived from its
        /// settings. It then adds one disk-usage result per database row, in the order the rows are
        /// returned.
        /// </summary>
        public static BizTalkDatabaseServerUsagesCollection GetMessageDatabaseDiskUsages(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                // Raised before any database is read, so an unknown environment id never produces
                // a partial collection.
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            BizTalkDatabaseServerUsagesCollection dbServerUsages = new BizTalkDatabaseServerUsagesCollection();
            ReportingDB database = new ReportingDB();
            foreach (DataRow row in database.GetAllMsgBoxDatabases(bizTalkEnvironmentSetting).Rows)
            {
                // Each row is expected to have ServerName and DBName columns; Convert.ToString
                // turns the cell values into the strings the usage query takes.
                dbServerUsages.Add(database.GetDataBaseDiskUsages(
                    Convert.ToString(row["ServerName"]), Convert.ToString(row["DBName"]),
                    dateTimeRange));
            }
            return dbServerUsages;
        }

        /// <summary>
        /// Same as GetMessageDatabaseDiskUsages but over the tracking databases that
        /// GetTrackingDatabases lists for the environment.
        /// </summary>
        public static BizTalkDatabaseServerUsagesCollection GetTrackingDatabaseDiskUsages(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkDatabaseServerUsagesCollection dbServerUsages = new BizTalkDatabaseServerUsagesCollection();
            ReportingDB database = new ReportingDB();
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            foreach (DataRow row in database.GetTrackingDatabases(bizTalkEnvironmentSetting).Rows)
            {
                dbServerUsages.Add(database.GetDataBaseDiskUsages(
                    Convert.ToString(row["ServerName"]), Convert.ToString(row["DBName"]),
                    dateTimeRange));
            }
            return dbServerUsages;
        }

        /// <summary>
        /// Collects the top-tables result for each message box database of the environment, one
        /// entry per row from GetAllMsgBoxDatabases.
        /// </summary>
        public static BizTalkDatabaseTopTablesCollection GetMessageDatabaseTopTables(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkDatabaseTopTablesCollection dbServerTopTables = new BizTalkDatabaseTopTablesCollection();
            ReportingDB database = new ReportingDB();
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            foreach (DataRow row in database.GetAllMsgBoxDatabases(bizTalkEnvironmentSetting).Rows)
            {
                dbServerTopTables.Add(database.GetDatabaseTopTables(
                    Convert.ToString(row["ServerName"]), Convert.ToString(row["DBName"]),
                    dateTimeRange));
            }
            return dbServerTopTables;
        }

        /// <summary>
        /// Tracking-database counterpart of GetMessageDatabaseTopTables, with one entry per row
        /// from GetTrackingDatabases.
        /// </summary>
        public static BizTalkDatabaseTopTablesCollection GetTrackingDatabaseTopTables(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkDatabaseTopTablesCollection dbServerTopTables = new BizTalkDatabaseTopTablesCollection();
            ReportingDB database = new ReportingDB();
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            foreach (DataRow row in database.GetTrackingDatabases(bizTalkEnvironmentSetting).Rows)
            {
                dbServerTopTables.Add(database.GetDatabaseTopTables(
                    Convert.ToString(row["ServerName"]), Convert.ToString(row["DBName"]),
                    dateTimeRange));
            }
            return dbServerTopTables;
        }

        /// <summary>
        /// Merges hourly DTA performance with hourly messaging performance into three series:
        /// message count, average execution time and message delay. The output order is always
        /// count, execution time, delay. Each point's x is the hour converted with GetMilliSeconds.
        /// </summary>
        private static MessagePerformanceList GetBizTalkMessagingPerformance(string environmentId, DateTimeRange dateTimeRange)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            MessagePerformanceList messagePerformances = new MessagePerformanceList();
            StaticWidgetRequest staticWidgetRequest = new StaticWidgetRequest() { environmentId = environmentId, dateTimeRange = dateTimeRange };
            var dtaPerformance = B360Database.EnvironmentDb.GetBizTalkDTAPerformance(staticWidgetRequest);
            var messagePerformance = B360Database.EnvironmentDb.GetBizTalkMessagingPerformance(staticWidgetRequest);
            // An inner join on the Hour cell, so an hour present in only one of the two tables is
            // dropped from all three series. If an hour repeats in either table, every matching
            // pair yields a point at the same x. Count and AverageDuration come from the DTA table
            // and MessageDelay from the messaging table.
            var performance = (from table1 in dtaPerformance.AsEnumerable() join table2 in messagePerformance.AsEnumerable() on table1["Hour"] equals table2["Hour"] select new { Hour = Convert.ToDateTime(table1["Hour"]), Count = Convert.ToInt64(table1["Count"]), AverageDuration = Convert.ToInt64(table1["AverageDuration"]), MessageDelay = Convert.ToDouble(table2["MessageDelay"]) });
            MessagePerformance messageCount = new MessagePerformance { name = "Message Count", dataPoints = new AverageDataPoints() };
            MessagePerformance executionTime = new MessagePerformance { name = "Average Execution Time (ms)", dataPoints = new AverageDataPoints() };
            MessagePerformance messageDelay = new MessagePerformance { name = "Message Delay", dataPoints = new AverageDataPoints() };
            // Points are added in the join's output order, which follows the DTA table's row
            // order.
            foreach (var data in performance)
            {
                messageCount.dataPoints.Add(new AverageDataPoint { x = data.Hour.GetMilliSeconds(), y = data.Count });
                executionTime.dataPoints.Add(new AverageDataPoint { x = data.Hour.GetMilliSeconds(), y = data.AverageDuration });
                messageDelay.dataPoints.Add(new AverageDataPoint { x = data.Hour.GetMilliSeconds(), y = data.MessageDelay });
            }
            messagePerformances.Add(messageCount);
            messagePerformances.Add(executionTime);
            messagePerformances.Add(messageDelay);
            return messagePerformances;
        }

        /// <summary>
        /// Resolves the environment, runs the operation's authorization check, and only then
        /// queries volumes, so the query is reached only after ValidateApiOperationAuthorization
        /// returns.
        /// </summary>
        private static MessageVolumeList GetMessageVolumeBySchema(string environmentId, DateTimeRange dateTimeRange)
        {
            // The request object is built first and its environmentId is used for the lookup, so
            // both steps use the same id.
            StaticWidgetRequest staticWidgetRequest = new StaticWidgetRequest() { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, AnalyticsServiceOperation.GetMessageVolumeBySchema);
            MessageVolumeList volumeList = B360Database.EnvironmentDb.GetMessageVolumeBySchema(staticWidgetRequest);
            return volumeList;
        }

        /// <summary>
        /// Same resolve, authorize, query sequence as GetMessageVolumeBySchema, with the
        /// GetFailureRateByPort operation passed to the authorization check.
        /// </summary>
        public static FailureRateByPortList GetFailureRateByPort(string environmentId, DateTimeRange dateTimeRange)
        {
            StaticWidgetRequest staticWidgetRequest = new StaticWidgetRequest() { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, AnalyticsServiceOperation.GetFailureRateByPort);
            var failureRate = B360Database.EnvironmentDb.GetFailureRateByPort(staticWidgetRequest);
            return failureRate;
        }

        /// <summary>
        /// Same sequence again, authorizing GetFailureRateBySchema before reading failure rates by
        /// schema.
        /// </summary>
        public static FailureRateBySchemaList GetFailureRateBySchema(string environmentId, DateTimeRange dateTimeRange)
        {
            StaticWidgetRequest staticWidgetRequest = new StaticWidgetRequest() { environmentId = environmentId, dateTimeRange = dateTimeRange };
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(staticWidgetRequest.environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + staticWidgetRequest.environmentId);
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, AnalyticsServiceOperation.GetFailureRateBySchema);
            var failureRate = B360Database.EnvironmentDb.GetFailureRateBySchema(staticWidgetRequest);
            return failureRate;
        }

        /// <summary>
        /// Counts event log data for every active event viewer server of the environment. The
        /// environment comes from the configured environments list, not from RestHelper. The checks
        /// run in a fixed order: the environment must exist, then be available and licensed for the
        /// feature, then the user must have access, then the feature must be enabled. Only after
        /// all four does any data read happen.
        /// </summary>
        public static EventLogDataServers GetEventLogsDataCount(string environmentId, DateTimeRange dateTimeRange)
        {
            EventLogDataServers widgets = new EventLogDataServers();
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = AdminBusinessService.GetAllConfiguredEnvironments()?.biztalkEnvironments?.FirstOrDefault(env => env.id == environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            // An unavailable environment and a license without the feature both raise
            // InvalidOperationException, while the other checks raise a plain Exception, so
            // callers can tell licensing failures apart by type.
            if (bizTalkEnvironmentSetting.isEnvironmentAvailable == false || bizTalkEnvironmentSetting.licensePolicy.canAccessAEV == false)
            {
                throw new InvalidOperationException("Your License does not support Advance Event Viewer feature");
            }
            if (bizTalkEnvironmentSetting.userAccessPolicy.canAccessAEV == false)
            {
                throw new Exception("User does not have permissions to access the Advance Event Viewer.please contact your Admin");
            }
            // The enabled flag is checked last, after the settings-based checks, and is read
            // through AdvancedEventViewerBusinessService rather than from the environment
            // settings.
            var isEventViewerEnabled = AdvancedEventViewerBusinessService.IsAdvancedEventViewerEnabled(environmentId);
            if (!isEventViewerEnabled.IsEnabled)
            {
                throw new Exception("Advance Event Viewer is not enabled fo the environment " + bizTalkEnvironmentSetting.name);
            }
            // One ReportingDB is shared across all servers. The result holds one entry per server
            // in the list's order, each carrying the server name and its count data.
            List<string> eventViewerlist = B360Database.AdminDb.GetActiveEventViewerServers(environmentId);
            var reportingDatabase = new ReportingDB();
            eventViewerlist.ForEach(server =>
            {
                EventLogDataServer widget = new EventLogDataServer()
                {
                    serverName = server,
                    widgetData = reportingDatabase.GetEventLogsDataCount(dateTimeRange, server)
                }; widgets.Add(widget);
            });
            return widgets;
        }

        /// <summary>
        /// Builds one series per counter configured for the named Message Box in the environment's
        /// performance metrics. If there are no metrics, or no group has type "Message Box" with a
        /// name equal to messageBoxServer, the list is returned empty. The authorization check runs
        /// before any metric is read.
        /// </summary>
        public static MetricDataPointsList GetMessageBoxKPI(string environmentId, string messageBoxServer, DateTimeRange dateTimeRange)
        {
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            ApiSecurityHelper.ValidateApiOperationAuthorization(bizTalkEnvironmentSetting, AnalyticsServiceOperation.GetMessageBoxKPI);
            MetricDataPointsList dataPointList = new MetricDataPointsList();
            var metrics = B360Database.EnvironmentDb.GetPerformanceMetrics(environmentId);
            if (metrics != null)
            {
                var group = metrics.FirstOrDefault(metric => metric.type == "Message Box" && metric.name == messageBoxServer);
                if (group != null)
                {
                    // Counter names are copied to a list first, so the parallel loop works over a
                    // fixed snapshot of the group's items.
                    var counters = group.metricItems.Select(counter => counter.name).ToList();
                    // Counters are queried in parallel, so the order of series in the result is
                    // not guaranteed to match the order of the counters. Each iteration builds its
                    // own Metric, so no descriptor is shared between threads.
                    Parallel.ForEach(counters, counter =>
                    {
                        Metric metric = new Metric
                        {
                            counter = "",
                            instance = new MetricItem { name = messageBoxServer, type = "Message Box" },
                            legendEnabled = true,
                            type = "Message Box"
                        };
                        metric.counter = counter;
                        // Reads through B360Database.EnvironmentDb directly rather than through
                        // GetPerformanceMetricData, so the "BizTalkDTA" branch and its unit lookup
                        // are not involved here.
                        MetricDataPoints dataPoint = B360Database.EnvironmentDb.GetPerformanceMetricData(environmentId, dateTimeRange, metric);
                        // Additions from concurrent workers are serialized on the list itself, so
                        // each result is added under the lock one at a time.
                        lock (dataPointList)
                        {
                            dataPointList.Add(dataPoint);
                        }
                    });
                }
            }
            return dataPointList;
        }

        /// <summary>
        /// Runs a configured secure SQL query for the environment once the environment, license and
        /// per-query user rights have been checked. The query's details are loaded by id and their
        /// result is returned as XML.
        /// </summary>
        public static XElement GetSecureSQLQueryResult(string environmentId, string queryId)
        {
            var reportingDatabase = new ReportingDB();
            BizTalkEnvironmentSetting bizTalkEnvironmentSetting = AdminBusinessService.GetAllConfiguredEnvironments()?.biztalkEnvironments?.FirstOrDefault(env => env.id == environmentId);
            if (bizTalkEnvironmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            // An unavailable environment or a license without custom SQL queries raises
            // InvalidOperationException before any rights check.
            if (bizTalkEnvironmentSetting.isEnvironmentAvailable == false || bizTalkEnvironmentSetting.licensePolicy.canAccessCusomSQLQuery == false)
            {
                throw new InvalidOperationException("Your License does not support Secure SQL Queries");
            }
            // An empty query list denies every query. A non-empty list must contain queryId:
            // IndexOf returns -1 when it is absent, which fails the "<= -1" test and raises the
            // second exception.
            if (bizTalkEnvironmentSetting.userAccessPolicy?.customSQLAdvancedUserAccessPolicy?.queryList?.Count == 0)
            {
                throw new Exception("User does not have enough rights to access the Secure SQL Queries.Please contact your Administrator");
            }
            else if (bizTalkEnvironmentSetting.userAccessPolicy?.customSQLAdvancedUserAccessPolicy?.queryList?.Count > 0 && bizTalkEnvironmentSetting.userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList.IndexOf(queryId) <= -1)
            {
                throw new Exception("User does not have enough rights to access the Secure SQL Query.Please contact your Administrator");
            }
            // Details are fetched with the resolved environment settings and the requested id, and
            // then passed whole to ReportingDB to run.
            var customSQLQuery = B360Database.CustomSqlDb.GetCustomSQLQueryDetails(bizTalkEnvironmentSetting, queryId);
            return reportingDatabase.GetSecureSQLQueryResult(customSQLQuery);
        }
    }
}
