/*
 * Serves analytics, performance, throttling, reporting and configuration requests as static
 * methods that mostly follow one path: resolve the environment settings through RestHelper,
 * authorize the matching AnalyticsServiceOperation through ApiSecurityHelper, then delegate to
 * EnvironmentDb, ReportingBusiness, ThrottlingDb, BizTalkMgmtDb or AdminManagement and wrap the
 * result in a response with success set. Operations that are not tied to one environment pass null
 * settings to the authorization check. Some methods reshape data on the way out: they join hourly
 * tables into chart series, prune and fill the performance metric tree with sub-filters, and build
 * a host-by-server throttling matrix. Errors are thrown as exceptions, not returned as failed
 * responses, except in UploadFile, which reports a bad name or type through warnings. The class
 * holds no fields, so calls share no state; UploadFile is the only method here that writes to
 * disk, under the application base directory.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Provider;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Reporting;
using Zalvofen.RenreTro.BusinessService.Utility;
using Constants = Zalvofen.RenreTro.BusinessService.Utility.Constants;
using IdentityHelper = Zalvofen.RenreTro.BusinessService.Utility.IdentityHelper;


namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// Ties the class to the named license provider type through System.ComponentModel licensing;
    /// the attribute only records that association, and any licence check happens wherever
    /// LicenseManager is asked to validate this type.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Zalvofen.RenreTro.BusinessService.License.RenreTroLicenseProvider))]
    public class AnalyticsDataBusinessService
    {     
        /// <summary>
        /// Returns message volume grouped by schema. A null result from
        /// EnrichBizTalkEnvironmentSetting means the id is unknown, and the method throws before
        /// authorization runs. Authorization must succeed before the database is touched, because
        /// ValidateApiOperationAuthorization is the only gate shown here.
        /// </summary>
        public static GetMessageVolumeBySchemaResponse GetMessageVolumeBySchema(StaticWidgetRequest reqObject)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetMessageVolumeBySchema);
            BizTalkDTADb bizTalkDTAB = new BizTalkDTADb(environmentSetting);
            // The whole request object is handed to EnvironmentDb, so any time range or filters it
            // carries are applied there, not in this method.
            var messageValumeBySchemaResponse = EnvironmentDb.GetMessageVolumeBySchema(reqObject);
            var getMessageValueBySchemaResponse = new GetMessageVolumeBySchemaResponse { success = true, data = messageValumeBySchemaResponse };
            return getMessageValueBySchemaResponse;
        }

        /// <summary>
        /// Same preamble as GetMessageVolumeBySchema: resolve the settings, throw on an unknown id,
        /// authorize GetFailureRateByPort, then return the port failure rates from EnvironmentDb
        /// unchanged inside a successful response.
        /// </summary>
        public static GetFailureRateByPortResponse GetFailureRateByPort(StaticWidgetRequest reqObject)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetFailureRateByPort);
            var failureRateByPortResponse = EnvironmentDb.GetFailureRateByPort(reqObject);
            var getFailureRateByPortResponse = new GetFailureRateByPortResponse { success = true, data = failureRateByPortResponse };
            return getFailureRateByPortResponse;
        }

        /// <summary>
        /// Returns failure rates grouped by schema. It follows the same resolve, throw-if-null and
        /// authorize order, and passes the request to EnvironmentDb.GetFailureRateBySchema.
        /// </summary>
        public static GetFailureRateBySchemaResponse GetFailureRateBySchema(StaticWidgetRequest reqObject)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetFailureRateBySchema);
            BizTalkDTADb bizTalkDTAB = new BizTalkDTADb(environmentSetting);

            var failureRateBySchemaResponse = EnvironmentDb.GetFailureRateBySchema(reqObject);
            var getFailureRateBySchemaResponse = new GetFailureRateBySchemaResponse { success = true, data = failureRateBySchemaResponse };
            return getFailureRateBySchemaResponse;
        }

        /// <summary>
        /// Builds three chart series from two hourly result tables: DTA performance, which supplies
        /// Count and AverageDuration, and messaging performance, which supplies MessageDelay. Both
        /// queries receive the same request, so they cover the same period.
        /// </summary>
        public static GetBizTalkMessagingPerformanceResponse GetBizTalkMessagingPerformance(StaticWidgetRequest reqObject)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetBizTalkMessagingPerformance);
            var chartData = new MessagePerformanceList();
            var dtaPerformance = EnvironmentDb.GetBizTalkDTAPerformance(reqObject);
            var messagingPerformance = EnvironmentDb.GetBizTalkMessagingPerformance(reqObject);

            // Inner join on the Hour column. An hour that appears in only one table produces no
            // point in any series, so all three series always have the same length and the same x
            // values. The join compares the boxed column values with default equality, so both
            // Hour columns must hold the same type for rows to match.
            var data = from table1 in dtaPerformance.AsEnumerable()
                       join table2 in messagingPerformance.AsEnumerable()
                       on table1["Hour"] equals table2["Hour"]
                       select new
                       {
                           // Each joined row is converted field by field. For example, a row with
                           // Hour 10:00, Count 120, AverageDuration 45 and MessageDelay 1.5
                           // becomes one point in each series: y = 120, y = 45 and y = 1.5, all at
                           // the same x.
                           Hour = Convert.ToDateTime(table1["Hour"]),
                           Count = Convert.ToInt64(table1["Count"]),
                           AverageDuration = Convert.ToInt64(table1["AverageDuration"]),
                           MessageDelay = Convert.ToDouble(table2["MessageDelay"])
                       };

            // The three series names are the legend labels sent back in the response. Each series
            // starts with an empty AverageDataPoints list that the loop below fills.
            var messageCountResult = new MessagePerformance
            {
                name = "Message Count",
                dataPoints = new AverageDataPoints()
            };

            var averageExecution = new MessagePerformance
            {
                name = "Average Execution Time (ms)",
                dataPoints = new AverageDataPoints()
            };

            var messageDelay = new MessagePerformance
            {
                name = "Message Delay",
                dataPoints = new AverageDataPoints()
            };
            // The deferred join query runs here, once. Every joined hour adds one point to each
            // series, with x set to the hour as converted by GetMilliSeconds.
            foreach (var performance in data)
            {
                messageCountResult.dataPoints.Add(new AverageDataPoint { x = performance.Hour.GetMilliSeconds(), y = performance.Count });
                averageExecution.dataPoints.Add(new AverageDataPoint { x = performance.Hour.GetMilliSeconds(), y = performance.AverageDuration });
                messageDelay.dataPoints.Add(new AverageDataPoint { x = performance.Hour.GetMilliSeconds(), y = performance.MessageDelay });
            }
            // The series are added in a fixed order: count, execution time, delay. Callers that
            // read them by position depend on this order.
            chartData.Add(messageCountResult);
            chartData.Add(averageExecution);
            chartData.Add(messageDelay);
            var getBizTalkMessagingPerformanceResponse = new GetBizTalkMessagingPerformanceResponse { success = true, data = chartData };
            return getBizTalkMessagingPerformanceResponse;

        }

        /// <summary>
        /// Returns one metric's time series. GetBizTalkHostsPerformance also calls this for each
        /// host instance, so every such call repeats the environment lookup and the authorization.
        /// </summary>
        public static GetPerformanceMetricDataResponse GetPerformanceMetricData(PerformanceMetricDataRequest reqObject)
        {
            var environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetPerformanceMetricData);
            MetricDataPoints dataPoints;
            // The metric type chooses the source. "BizTalkDTA" metrics are read as DTA data, and
            // their unit is looked up separately by counter name. Every other type goes to the
            // general performance store, which is expected to set its own unit.
            if (reqObject.metric.type == "BizTalkDTA")
            {
                dataPoints = EnvironmentDb.GetDtaMetricData(reqObject.environmentId, reqObject.dateTimeRange, reqObject.metric);
                // The unit is written onto the returned object after the query, so
                // GetDtaMetricData must return a non-null MetricDataPoints.
                dataPoints.unit = EnvironmentDb.GetPerformanceMetricUnit(reqObject.metric.counter);
            }
            else
                dataPoints = EnvironmentDb.GetPerformanceMetricData(reqObject.environmentId, reqObject.dateTimeRange, reqObject.metric);
            var getPerformanceMetricDataResponse = new GetPerformanceMetricDataResponse { success = true, data = dataPoints };

            return getPerformanceMetricDataResponse;
        }

        /// <summary>
        /// Delegates the per-server performance figures for the requested date range to
        /// ReportingBusiness after the usual resolve and authorize steps.
        /// </summary>
        public static GetBizTalkServersPerformanceResponse GetBizTalkServersPerformance(PerformanceDataRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetBizTalkServersPerformance);
            var serverPerforamnceData = ReportingBusiness.GetBizTalkServersPerformance(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkServersPerformanceResponse { success = true, data = serverPerforamnceData };
            return response;
        }

        /// <summary>
        /// Returns CPU and memory series for the top host instances on each chosen server. It first
        /// reads one table of top-performing host instances for the date range, limited by topCount
        /// and ordered by sortType. It then matches the table's rows to server names.
        /// </summary>
        public static GetBizTalkHostsPerformanceResponse GetBizTalkHostsPerformance(BizTalkHostsPerformanceRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetBizTalkHostsPerformance);
            // The host table is not restricted to a server here. Rows are split by their
            // ServerName column in the loop below.
            var hosts = EnvironmentDb.GetTopPerformingHosts(reqObject.dateTimeRange, reqObject.hostsRequestObject.topCount, reqObject.hostsRequestObject.sortType);

            var hostsPerformanceData = new MetricDataPointsList();

            // A null or empty serversList in the request means every server that is monitored as
            // type "BizTalk" in this environment.
            var serversList = reqObject.hostsRequestObject.serversList?.ToList() ?? new List<string>();
            if (serversList.Count == 0)
            {
                var servers = EnvironmentDb.GetMoniteredServers(reqObject.environmentId, "BizTalk");
                foreach (MoniteredServer server in servers)
                {
                    serversList.Add(server.serverName);
                }
            }

            foreach (var serverName in serversList)
            {
                // Exact, case-sensitive match on ServerName. A server with no rows in the
                // top-hosts table adds nothing to the result.
                var filteredHosts = hosts.AsEnumerable().Where(table => table.Field<string>("ServerName") == serverName);

                var cpuReqObject = new PerformanceMetricDataRequest();

                // Two metric templates per server, one for "CPU %" and one for "Memory". Only
                // their instance changes per host row, and it is set to the row's InstanceName.
                var metric = new Metric
                {
                    category = "Processes",
                    counter = "CPU %",
                    type = "Server",
                    instance = new MetricItem(),
                    serverName = serverName,
                    legendEnabled = true
                };
                var memoryMetric = new Metric
                {
                    category = "Processes",
                    counter = "Memory",
                    type = "Server",
                    instance = new MetricItem(),
                    serverName = serverName,
                    legendEnabled = true
                };

                // One request object is reused for both calls on every row. This works because
                // each GetPerformanceMetricData call finishes before the metric on the request is
                // replaced.
                cpuReqObject.environmentId = reqObject.environmentId;
                cpuReqObject.dateTimeRange = reqObject.dateTimeRange;
                foreach (var item in filteredHosts)
                {
                    metric.instance = new MetricItem()
                    {
                        name = Convert.ToString(item["InstanceName"]),
                        type = "Instance"
                    };
                    cpuReqObject.metric = metric;

                    // Goes through the public GetPerformanceMetricData, so a type of "Server"
                    // takes the non-DTA branch.
                    var cpuData = GetPerformanceMetricData(cpuReqObject);

                    memoryMetric.instance = new MetricItem()
                    {
                        name = Convert.ToString(item["InstanceName"]),
                        type = "Instance"
                    };
                    cpuReqObject.metric = memoryMetric;

                    var metricData = GetPerformanceMetricData(cpuReqObject);
                    // Results are appended in pairs, CPU then memory, per host row. For example,
                    // two servers with three matching rows and zero matching rows give six
                    // entries.
                    hostsPerformanceData.Add(cpuData.data);
                    hostsPerformanceData.Add(metricData.data);
                }

            }
            var response = new GetBizTalkHostsPerformanceResponse { success = true, data = hostsPerformanceData };
            return response;
        }

        /// <summary>
        /// Returns the environment's performance metric tree after fitting its DTA branch to the
        /// sub-filters that actually exist. The tree from EnvironmentDb is changed in place and
        /// then returned. A null tree throws instead of returning an empty response.
        /// </summary>
        public static GetPerformanceMetricsResponse GetPerformanceMetrics(string environmentId)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetPerformanceMetrics);
            var metrics = EnvironmentDb.GetPerformanceMetrics(environmentId);
            if (metrics != null)
            {
                // Walks the tree by fixed names. The DTA metric has children "Messaging
                // Performance" and "Failure Rate", and "Messaging Performance" has children
                // "Message Count" and "Average Execution Time". Any missing level yields null
                // through the ?. operators.
                var dtaMetric = metrics.FirstOrDefault(metric => metric.type == "BizTalkDTA");

                //Get messagingperformanceMetric
                var messagingPerformanceMetric = dtaMetric?.metricItems.FirstOrDefault(metric => metric.name == "Messaging Performance");
                var failureRateMetric = dtaMetric?.metricItems.FirstOrDefault(metric => metric.name == "Failure Rate");
                var messageCountMetric = messagingPerformanceMetric?.metricItems.FirstOrDefault(metric => metric.name == "Message Count");
                var averageExecutionTime = messagingPerformanceMetric?.metricItems.FirstOrDefault(metric => metric.name == "Average Execution Time");


                // Sub-filters are merged only when both the Failure Rate and Messaging Performance
                // nodes exist; otherwise the tree is returned as stored.
                if (failureRateMetric != null && messagingPerformanceMetric != null)
                {
                    var portMetric = failureRateMetric.metricItems.FirstOrDefault(metric => metric.name == "Port");
                    var schemaMetric = failureRateMetric.metricItems.FirstOrDefault(metric => metric.name == "Schema");

                    // The sub-filters are split by their type. Adapter, Port and Schema items form
                    // one group; Host, MsgBox, Pipeline and Orchestration form another; Port-only
                    // and Schema-only groups feed the Failure Rate children.
                    var dtaFilters = EnvironmentDb.GetSubFiltersForDTACounter(environmentId);
                    var failureRateItems = dtaFilters.Where(item => item.type == "Adapter" || item.type == "Port" || item.type == "Schema");
                    var messageCountItems = dtaFilters.Where(item => item.type == "Host" ||
                                                                               item.type == "MsgBox" ||
                                                                               item.type == "Pipeline" ||
                                                                               item.type == "Orchestration");
                    var messagingPerformanceItems = dtaFilters.Where(item => item.type == "Port");
                    var averageExecutionTimeItems = dtaFilters.Where(item => item.type == "Schema");
                    // Message Count gets a "_Total" entry first, followed by the Adapter, Port and
                    // Schema filters.
                    if (messageCountMetric != null)
                    {
                        messageCountMetric.metricItems.Add(new MetricItem { name = "_Total" });
                        messageCountMetric.metricItems.AddRange(failureRateItems);
                    }
                    // Average Execution Time gets a "_Total" entry first, followed by the Host,
                    // MsgBox, Pipeline and Orchestration filters.
                    if (averageExecutionTime != null)
                    {
                        averageExecutionTime.metricItems.Add(new MetricItem { name = "_Total" });
                        averageExecutionTime.metricItems.AddRange(messageCountItems);
                    }
                    // A Port child with no Port filters is removed from Failure Rate, so the
                    // client never sees an empty Port selector. Otherwise the Port filters become
                    // its items.
                    if (messagingPerformanceItems.Count() != 0)
                        portMetric.metricItems.AddRange(messagingPerformanceItems);
                    else
                        failureRateMetric.metricItems.Remove(portMetric);
                    // The Schema child follows the same rule: fill it with the Schema filters, or
                    // remove it when there are none.
                    if (averageExecutionTimeItems.Count() != 0)
                        schemaMetric.metricItems.AddRange(averageExecutionTimeItems);
                    else
                        failureRateMetric.metricItems.Remove(schemaMetric);
                    // When both children have been removed, Failure Rate is left empty and is
                    // dropped from the DTA metric as well.
                    if (failureRateMetric.metricItems.Count == 0)
                        dtaMetric.metricItems.Remove(failureRateMetric);
                }
                return new GetPerformanceMetricsResponse { success = true, performanceMetrics = metrics };
            }
            throw new Exception("No Performance Metrics found for environment " + environmentId);
        }

        /// <summary>
        /// Collects one time series per counter configured for the requested message box server.
        /// The server is found among the environment's metrics by type "Message Box" and a name
        /// equal to messageBoxServer. If no metrics or no matching server exist, the result is an
        /// empty list with success still true.
        /// </summary>
        public static GetMessageBoxKPIResponse GetMessageBoxKPI(GetMessageBoxKPIRequest requestObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(requestObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + requestObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetMessageBoxKPI);
            MetricDataPointsList dataPointList = new MetricDataPointsList();
            var metrics = EnvironmentDb.GetPerformanceMetrics(requestObject.environmentId);
            if (metrics != null)
            {
                //Get Message Box Configured Server
                var messageBoxMetrics = metrics.FirstOrDefault(metric => metric.type == "Message Box" && metric.name == requestObject.messageBoxServer);
                if (messageBoxMetrics != null)
                {
                    // The counter names are copied to a list first, so the parallel loop works
                    // over a fixed collection.
                    var counterList = messageBoxMetrics.metricItems.Select(counter => counter.name).ToList();
                    // Each counter is queried on its own worker thread with a fresh Metric. The
                    // instance names the message box server, so the queries do not share mutable
                    // state.
                    Parallel.ForEach(counterList, counter =>
                    {
                        Metric metric = new Metric()
                        {
                            counter = "",
                            instance = new MetricItem() { name = requestObject.messageBoxServer, type = "Message Box" },
                            legendEnabled = true,
                            type = "Message Box"
                        };
                        metric.counter = counter;
                        var result = EnvironmentDb.GetPerformanceMetricData(
                            requestObject.environmentId,
                            requestObject.dateTimeRange, metric);
                        // The lock makes the parallel Add calls run one at a time. The list order
                        // follows completion order, not counter order, and can change between
                        // calls.
                        lock (dataPointList)
                        {
                            dataPointList.Add(result);
                        }
                    });


                }
            }
            var getMessageBoxKPIResponse = new GetMessageBoxKPIResponse { success = true, data = dataPointList };
            return getMessageBoxKPIResponse;

        }

        /// <summary>
        /// Returns the flow links stored for one analytics id. The environment settings are
        /// resolved only to authorize GetFlowLinks, and the links come from an EnvironmentDb
        /// instance.
        /// </summary>
        public static GetFlowLinksResponse ExportFlowLinks(string environmentId, string analyticsId)
        {
            var enbironmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                    AnalyticsServiceOperation.GetFlowLinks);
            var getLinkResponser = new GetFlowLinksResponse
            {
                success = true,
                flowLinkList = enbironmentDb.GetFlowLinks(environmentId, analyticsId)
            };
            return getLinkResponser;
        }

        /// <summary>
        /// Returns every flow defined for the environment after authorizing GetFlowList.
        /// </summary>
        public static GetFlowListResponse ExportFlowList(string environmentId)
        {
            var enbironmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                    AnalyticsServiceOperation.GetFlowList);
            var getFlowListResponse = new GetFlowListResponse
            {
                success = true,
                flowList = enbironmentDb.GetFlowList(environmentId)
            };
            return getFlowListResponse;
        }

        /// <summary>
        /// Returns the nodes of one analytics flow after authorizing GetFlowNodes. The environment
        /// id and analytics id are passed through unchanged.
        /// </summary>
        public static GetFlowNodeResponse ExportFlowNodes(string environmentId, string analyticsId)
        {
            var enbironmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                     AnalyticsServiceOperation.GetFlowNodes);
            var getFlowNodeResponse = new GetFlowNodeResponse
            {
                success = true,
                flowNodeList = enbironmentDb.GetFlowNodes(environmentId, analyticsId)
            };
            return getFlowNodeResponse;
        }

        /// <summary>
        /// Stores a flow's uid, name and description through SetFlowList. The response reports the
        /// affected row count that call returns, and success is always set to true.
        /// </summary>
        public static GetFlowModifyResponse ImportFlowList(string environmentId, string flowUId,string name, string description)
        {
            var environmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                    AnalyticsServiceOperation.SetFlowList);

            var getFlowModifyResponse = new GetFlowModifyResponse
            {
                success = true,
                affectedRows = environmentDb.SetFlowList(environmentId, flowUId, name, description)
            };
            return getFlowModifyResponse;
        }

        /// <summary>
        /// Sets the hidden flag of one flow to manageFlows.isHidden after authorizing ManageFlow.
        /// </summary>
        public static ManageFlowResponse ManageFlow(string environmentId, ManageFLows manageFlows)
        {
            var enbironmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                     AnalyticsServiceOperation.ManageFlow);
            enbironmentDb.ManageFlow(environmentId, manageFlows.flowUid, manageFlows.isHidden);
            var manageFlowResponse = new ManageFlowResponse
            {
                success = true
            };
            return manageFlowResponse;
        }

        /// <summary>
        /// Deletes every listed flow uid in one call. It uses the ManageFlow operation for
        /// authorization, so any caller allowed to hide flows may also delete them.
        /// </summary>
        public static DeleteFlowResponse DeleteFlows(string environmentId, List<string> flowUIds)
        {
            var environmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                     AnalyticsServiceOperation.ManageFlow);
            environmentDb.DeleteFlows(environmentId, flowUIds);
            var deletFlowResponse = new DeleteFlowResponse
            {
                success = true
            };
            return deletFlowResponse;
        }

        /// <summary>
        /// Looks up a flow uid by name alone. The environment id only selects the settings for
        /// authorization; it is not passed to the lookup.
        /// </summary>
        public static GetFlowUidResponse GetFlowUid(string name, string environmentId)
        {
            var environmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                     AnalyticsServiceOperation.GetFlowUid);
            var getFlowUidResponse = new GetFlowUidResponse
            {
                success = true,
                flowUid = environmentDb.GetFlowUid(name)
            };
            return getFlowUidResponse;
        }

        /// <summary>
        /// Reports whether the environment uses the dynamic message pattern, as read by
        /// EnvironmentDb.
        /// </summary>
        public static IsDynamicMessagePatternResponse IsDynamicMessagePattern(string environmentId)
        {
            var environmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                                    AnalyticsServiceOperation.IsDynamicMessagePattern);
            var dynamicMessageResponse = new IsDynamicMessagePatternResponse
            {
                success = true,
                isDynamicPattern = environmentDb.IsDynamicMessagePattern(environmentId)
            };
            return dynamicMessageResponse;
        }

        /// <summary>
        /// Switches the dynamic message pattern setting on or off. The executing user's identity is
        /// stored with the change.
        /// </summary>
        public static ManageDynamicMessagePatternResponse ManageDynamicMessagePattern(ManageDynamicMessagePatternRequest manageDynamicMessagePatternRequest)
        {
            var environmentDb = new EnvironmentDb();
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(manageDynamicMessagePatternRequest.environmentId),
                                      AnalyticsServiceOperation.ManageDynamicMessagePattern);
            environmentDb.ManageDynamicMessagePattern(manageDynamicMessagePatternRequest.environmentId,
                manageDynamicMessagePatternRequest.isDynamicPattern, IdentityHelper.GetExecutingUser());
            var dynamicMessagePatternResponse = new ManageDynamicMessagePatternResponse
            {
                success = true
            };
            return dynamicMessagePatternResponse;
        }


        /// <summary>
        /// Saves an uploaded stream into a folder chosen by the upload section and returns the
        /// file's name and byte length. The extension must suit the section. The combined path must
        /// stay inside the upload folder, or the call returns success false with a warning instead
        /// of throwing.
        /// </summary>
        public static FileUploadResponse UploadFile(Stream fileStream, string fileName, FileUpload fileUploadSection)
        {

            UploadedFile file = new UploadedFile();
            int fileLength = 0;
            string physicalFilePath = string.Empty;
            string filedir = string.Empty;
            // Profile settings accept only the four icon types; notification logos and custom
            // widget images also accept gif, tiff and bmp. Array Contains compares exactly, so
            // ".PNG" does not match ".png".
            string[] iconFileTypes = { ".jpg", ".png", ".jpeg", ".svg" };
            string[] fileTypes = { ".jpg", ".png", ".jpeg", ".svg", ".gif", ".tiff", ".bmp" };
            bool isValidFileType = false;
            // FileInfo is used only to read the extension, including its dot. For "logo.png" that
            // is ".png", and a name with no dot gives an empty extension, which no section
            // accepts.
            FileInfo fi = new FileInfo(fileName);
            var fileExtension = fi.Extension;
            // An upload section not listed here leaves filedir empty and isValidFileType false, so
            // the call ends with the invalid-type warning and nothing is written.
            switch (fileUploadSection)
            {
                case FileUpload.ProfileSettings:
                    filedir = Constants.ProfileSettingsFilePath;
                    isValidFileType = iconFileTypes.Contains(fileExtension);
                    break;
                case FileUpload.NotificationChannelDll:
                    filedir = Constants.NotificationChannelsFilePath;
                    // Substring test on the extension, so ".dll" passes and so does any other
                    // extension containing "dll".
                    isValidFileType = fileExtension.Contains("dll");
                    break;
                case FileUpload.NotificationChannelLogo:
                    filedir = Constants.NotificationChannelsLogoFilePath;
                    isValidFileType = fileTypes.Contains(fileExtension); ;
                    break;
                case FileUpload.CustomWidgets:
                    filedir = Constants.CustomWidgetsLogoFilePath;
                    isValidFileType = fileTypes.Contains(fileExtension);
                    break;
            }

            var path = string.Empty;
            var uploadDirectory = string.Empty;

            // Notification channel and custom widget files go to an existing folder found under
            // the base directory. All other sections use filedir as a path relative to the base
            // directory.
            if (filedir.Contains("notification-channels") || filedir.Contains("custom-widgets"))
            {
                // Searches recursively for directories named "notification-channels" or
                // "custom-widgets" and takes the first one whose full path contains "images".
                // Because each result ends with the searched name, "images" has to appear earlier
                // in its path.
                var imagesDirectory = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory,
                       filedir.Contains("notification-channels") ? "notification-channels" : "custom-widgets", SearchOption.AllDirectories).FirstOrDefault(x => x.Contains("images"));
                // No matching folder gives success false with an empty file and no warning,
                // whatever the file type.
                if (imagesDirectory == null)
                {
                    return new FileUploadResponse()
                    {
                        success = false,
                        file = new UploadedFile()
                    };
                }
                uploadDirectory = imagesDirectory;
                path = Path.Combine(imagesDirectory, fileName);
            }
            else
            {
                // uploadDirectory and path are built from the same base and filedir, so
                // IsPathInsideFolder compares the file against that folder.
                uploadDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filedir);
                path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, filedir, fileName);
            }

            FileUploadResponse fileUploadResponse = new FileUploadResponse();
            // The containment check runs only for an accepted type, so a bad type reports the type
            // warning even when the name is also bad. Path.Combine returns a rooted fileName as it
            // is, and ".." segments are resolved later, so either can point outside the folder;
            // this check rejects both.
            if (isValidFileType && !IsPathInsideFolder(path, uploadDirectory))
            {
                fileUploadResponse.success = false;
                fileUploadResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings("File name is invalid, Please provide a valid name");
                return fileUploadResponse;
            }
            if (isValidFileType)
            {
                // FileMode.Create replaces any existing file of the same name without a warning.
                using (FileStream targetStream = new FileStream(path, FileMode.Create))
                {
                    //read from the input stream in 8K chunks
                    //and save to output stream
                    const int bufferSize = 8192;
                    int nRead;
                    byte[] buffer = new byte[bufferSize];
                    // Copies until Read returns 0 and counts the bytes written. A 20000-byte
                    // stream is read as 8192 + 8192 + 3616, so fileLength ends at 20000. An empty
                    // stream still creates a zero-length file.
                    while ((nRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        targetStream.Write(buffer, 0, nRead);
                        fileLength += nRead;
                    }
                }
                // The response echoes the section and the name as given, and the length as a
                // decimal string.
                fileUploadResponse.success = true;
                fileUploadResponse.file = new UploadedFile()
                {
                    fileUploadSection = fileUploadSection,
                    fileName = fileName,
                    fileLength = Convert.ToString(fileLength)
                };
            }
            else
            {
                fileUploadResponse.success = false;
                fileUploadResponse.warnings = ErrorsWarningsHelper.CreateBaseWarnings("File type is invalid, Please provide a valid type");
            }
            return fileUploadResponse;

        }

        /// <summary>
        /// Returns true only when path resolves to a location below folder. Both paths are made
        /// absolute, and the folder gets exactly one trailing separator, so a sibling such as
        /// "C:\app\images2\x" does not match "C:\app\images\". A name like "..\web.config" under
        /// "C:\app\images" resolves to "C:\app\web.config" and fails.
        /// </summary>
        private static bool IsPathInsideFolder(string path, string folder)
        {
            var fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(path);
            // Ordinal, case-insensitive comparison, so "C:\App\Images\a.png" counts as inside
            // "c:\app\images".
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lists the analytics services and adds a health summary computed from them. The
        /// authorization is global, with null settings, because the services are not tied to one
        /// environment.
        /// </summary>
        public static GetAnalyticsServicesResponse GetAnalyticsServices()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetAnalyticsServices);
            var analyticsServices = EnvironmentDb.GetAnalyticsServices();
            var analyticsServiceHealth = GetAnalyticsMonitoringServiceHealth(analyticsServices);
            var getNotificationChannelsResponse = new GetAnalyticsServicesResponse()
            {
                success = true,
                analyticsServiceHealth = analyticsServiceHealth,
                analyticsServices = analyticsServices
            };
            return getNotificationChannelsResponse;
        }


        /// <summary>
        /// Builds the health summary from the services' latest execution time and the state of the
        /// analytics NT service on one analytics server. An empty service list returns null, which
        /// leaves analyticsServiceHealth null in the response.
        /// </summary>
        private static AnalyticsServiceHealth GetAnalyticsMonitoringServiceHealth(AnalyticsServices analyticsServices)
        {
            var isAnalyticsServiceRunning = false;
            var isLastExecutionOver5Minutes = false;
            var analyticsServers = new AnalyticsServers();
            var analyticsOperationServer = new AnalyticsServer();
            var ntServices = new NTServices();
            if (analyticsServices.Any())
            {
                // The newest lastExecutiongDateTime across all services decides staleness, so one
                // recently run service is enough to count as current.
                var lastExecutionDateTime = analyticsServices
                    .Select(d =>
                    {
                        return d.lastExecutiongDateTime.ConvertToDateTime();
                    })
                    .Max();
                // Staleness is a strict comparison against the UTC clock. A latest run at 10:00
                // checked at 10:07 gives 7 minutes and sets the flag, while exactly 5 minutes does
                // not.
                if ((DateTime.UtcNow.Subtract(lastExecutionDateTime).TotalMinutes) > 5)
                {
                    isLastExecutionOver5Minutes = true;
                }
                analyticsServers = EnvironmentDb.GetAnalyticsServers();
                if (analyticsServers.Count != 0)
                {
                    // The server marked currentlyActive is checked; if none is marked, the first
                    // registered server is checked instead.
                    analyticsOperationServer = analyticsServers.FirstOrDefault(p => p.currentlyActive) ?? analyticsServers.First();
                    var ntServicesList = NTServicesHandler.GetNTService(analyticsOperationServer.registeredServerName, Constants.RenreTroAnalyticsService);
                    // Only the first entry returned by GetNTService decides whether the service
                    // counts as running. Any state other than Running leaves the flag false.
                    if (ntServicesList[0].state == NTServiceState.Running)
                    {
                        isAnalyticsServiceRunning = true;
                    }
                }
                else
                    isAnalyticsServiceRunning = false;
                var analyticsHealth = new AnalyticsServiceHealth
                {
                    isLastExecutionOver5Minutes = isLastExecutionOver5Minutes,
                    isAnalyticsServiceRunning = isAnalyticsServiceRunning,
                    lastExecutionTime = lastExecutionDateTime.ConvertToUTCDateTimeString()
                };
                return analyticsHealth;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Returns the monitored servers of the requested server type after the usual resolve,
        /// throw-if-null and authorize steps.
        /// </summary>
        public static GetMoniteredServersResponse GetMonitoredServers(MoniteredServerRequest reqObject)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetMoniteredServers);
            var moniteredServers = EnvironmentDb.GetMoniteredServers(reqObject.environmentId, reqObject.serverType);
            var getMonitoredServersResponse = new GetMoniteredServersResponse { success = true, data = moniteredServers };
            return getMonitoredServersResponse;
        }

        /// <summary>
        /// Stores the monitored server list supplied in the request for the environment.
        /// </summary>
        public static SetMoniteredServersResponse SetMoniteredServers(SetMoniteredServersRequest request)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(request.environmentId);
            if (environmentSetting == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + request.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.SetMoniteredServers);
            // The stored list is the one passed in. ManageConfiguredServers also calls
            // SetMoniteredServers with the whole list after removing entries, which is consistent
            // with this call storing the complete set.
            EnvironmentDb.SetMoniteredServers(request.data, request.environmentId);
            var setMonitoredServersResponse = new SetMoniteredServersResponse { success = true };
            return setMonitoredServersResponse;
        }

        /// <summary>
        /// Sets the global paused flag for the analytics sub-service; no environment is involved,
        /// so the authorization receives null settings.
        /// </summary>
        public static SetAnalyticsSubServiceResponse SetAnalyticsSubServiceStatus(SetAnalyticsSubServiceRequest request)
        {
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(null, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.SetAnalyticsSubServiceStatus);
            EnvironmentDb.SetAnalyticsSubServiceStatus(request.isPaused);
            var response = new SetAnalyticsSubServiceResponse { success = true };
            return response;
        }

        /// <summary>
        /// Returns every registered analytics server, as used for choosing which server is active.
        /// </summary>
        public static GetAnalyticsServersHAResponse GetAnalyticsServers()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetAnalyticsServers);
            var analyticsServers = EnvironmentDb.GetAnalyticsServers();
            var getNotificationChannelsResponse = new GetAnalyticsServersHAResponse()
            {
                success = true,
                analyticsServers = analyticsServers
            };
            return getNotificationChannelsResponse;
        }

        /// <summary>
        /// Marks the given analytics server active, then reads the server list again so the
        /// response shows the state after the change.
        /// </summary>
        public static BringAnalyticsServerActiveResponse BringAnalyticsServerActive(AnalyticsServer analyticsServer)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.BringAnalyticsServerActive);
            EnvironmentDb.BringAnalyticsServerActive(analyticsServer);
            var analyticsServers = EnvironmentDb.GetAnalyticsServers();
            var response = new BringAnalyticsServerActiveResponse
            {
                success = true,
                analyticsServers = analyticsServers
            };
            return response;
        }

        /// <summary>
        /// Applies Start or Stop to the listed services in the database, then builds the response
        /// from the request's own service objects instead of reading them back.
        /// </summary>
        public static ManageAnalyticsServicesResponse ManageAnalyticsServices(ManageAnalyticsServicesRequest requestObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.ManageAnalyticsServices);
            EnvironmentDb.ManageAnalyticsServices(requestObject.services, requestObject.operation);
            var analyticsServices = new AnalyticsServices();
            // Each echoed service is changed in place. Start clears isPaused, Stop sets it, and
            // any other operation leaves the flag as it came in.
            foreach (var analyticsService in requestObject.services)
            {
                switch (requestObject.operation)
                {
                    case AnalyticsServiceLevelOperation.Start:
                        analyticsService.isPaused = ChoiceYesNoUnknown.NO;
                        break;
                    case AnalyticsServiceLevelOperation.Stop:
                        analyticsService.isPaused = ChoiceYesNoUnknown.YES;
                        break;
                }
                // All three timestamps receive the value of Helper.GetBaseUTCDateTimeString, not
                // the time of this call.
                analyticsService.lastExecutiongDateTime = Helper.GetBaseUTCDateTimeString();
                analyticsService.startedDateTime = Helper.GetBaseUTCDateTimeString();
                analyticsService.stoppedDateTime = Helper.GetBaseUTCDateTimeString();
                analyticsServices.Add(analyticsService);
            }
            var response = new ManageAnalyticsServicesResponse
            {
                success = true,
                analyticsServices = analyticsServices
            };
            return response;
        }

        /// <summary>
        /// Returns the DTA counters monitored for the environment; the authorization is global, so
        /// the environment id is used only in the query.
        /// </summary>
        public static GetMonitoredDtaCounterResponse GetMonitoredDtaCounters(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetMonitoredDtaCounter);
            var monitoredDtaCounters = EnvironmentDb.GetMonitoredDtaCounters(environmentId);
            var response = new GetMonitoredDtaCounterResponse
            {
                success = true,
                monitoredDtaCounters = monitoredDtaCounters
            };
            return response;
        }

        /// <summary>
        /// Stores the monitored DTA counters for the environment from the request data.
        /// </summary>
        public static UpdateMonitoredDtaCountersResponse UpdateMonitoredDtaCounters(UpdateMonitoredDtaCountersRequest requestObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.UpdateMonitoredDtaCounters);
            EnvironmentDb.UpdateMonitoredDtaCounters(requestObject.data, requestObject.environmentId);
            var response = new UpdateMonitoredDtaCountersResponse
            {
                success = true
            };
            return response;

        }

        /// <summary>
        /// Returns the full list of DTA counters that can be chosen, independent of any
        /// environment.
        /// </summary>
        public static GetDtaMasterListResponse GetDtaMasterCounters()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetDtaMasterCounters);
            var dtaCounters = EnvironmentDb.GetDtaCounters();
            var response = new GetDtaMasterListResponse
            {
                dtaCounters = dtaCounters,
                success = true
            };
            return response;
        }
        /// <summary>
        /// Reads the tracking database size through a BizTalkDTADb built from the resolved
        /// settings. Authorization uses the GetMessageVolumeBySchema operation, so access follows
        /// that operation's permissions.
        /// </summary>
        public static GetTrackingDatabaseSizeResponse GetTrackingDatabaseSize(string environmentId)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetMessageVolumeBySchema);
            BizTalkDTADb bizTalkDTAB = new BizTalkDTADb(serverDetail);
            var dtaDbInfo = bizTalkDTAB.GetTrackingDatabaseSize(environmentId);
            var response = new GetTrackingDatabaseSizeResponse
            {
                dtaDbInfo = dtaDbInfo,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Reports the current state of a named NT service as the text of its status value.
        /// </summary>
        public static GetNTServiceStatusResponse GetNTServiceStatus(string serviceName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
              AnalyticsServiceOperation.GetNTServiceStatus);
            var serviceStatus = NTServicesHandler.GetNTServiceStatus(serviceName);
            var response = new GetNTServiceStatusResponse
            {
                serviceStatus = serviceStatus.ToString(),
                success = true
            };
            return response;
        }

        /// <summary>
        /// Returns the throttling graph points and throttling errors for one server and host of the
        /// given throttling type over the UTC range. Both queries receive identical arguments, so
        /// the points and errors cover the same window.
        /// </summary>
        public static GetThrottlingDataResponse GetThrottlingData(string environmentId, string serverName,
            string hostName, DateTime startUTCDateTime, DateTime endUTCDateTime, ThrottlingType throttlingType)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail,
                AnalyticsServiceOperation.GetThrottlingData);
            var graphPoints = Managers.B360Database.ThrottlingDb.GetThrottlingDataNew(serverDetail, serverName, hostName,
                throttlingType, startUTCDateTime, endUTCDateTime);
            var throttlingErrors = Managers.B360Database.ThrottlingDb.GetThrottlingErrorsNew(serverDetail, serverName, hostName,
                throttlingType, startUTCDateTime, endUTCDateTime);
            var response = new GetThrottlingDataResponse
            {
                success = true,
                serverName = serverName,
                hostName = hostName,
                throttlingType = throttlingType,
                throttlingErrors = throttlingErrors,
                graphPoints = graphPoints
            };
            return response;
        }

        /// <summary>
        /// Returns a list of throttling errors together with their total count for one host on one
        /// server over the given range.
        /// </summary>
        public static GetThrottlingErrorsResponse GetThrottlingErrors(string environmentId,
            string hostName, string serverName, DateTime from, DateTime to)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail,
                AnalyticsServiceOperation.GetThrottlingErrors);
            // The parameters arrive host first, but ThrottlingDb takes the server first, so the
            // two names are passed in swapped order on purpose. The list and the count come from
            // two separate queries.
            return new GetThrottlingErrorsResponse()
            {
                success = true,
                errorList = Managers.B360Database.ThrottlingDb.GetThrottlingErrors(serverDetail, serverName, hostName, from, to),
                totalErrors = Managers.B360Database.ThrottlingDb.GetThrottlingErrorsCount(serverDetail, serverName, hostName, from,
                    to)
            };
        }

        /// <summary>
        /// Returns a rate throttling record by its id. The environment id serves only the
        /// authorization, and the lookup uses throttlingId alone.
        /// </summary>
        public static GetRateThrottlingResponse GetRateThrottling(string environmentId, string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetRateThrottling);
            return new GetRateThrottlingResponse
            {
                success = true,
                rateThrottling = Managers.B360Database.ThrottlingDb.GetRateThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns a process memory throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetProcessMemoryThrottlingResponse GetProcessMemoryThrottling(string environmentId,
            string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetProcessMemoryThrottling);
            return new GetProcessMemoryThrottlingResponse()
            {
                success = true,
                processMemoryThrottling = Managers.B360Database.ThrottlingDb.GetProcessMemoryThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns a system memory throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetSystemMemoryThrottlingResponse GetSystemMemoryThrottling(string environmentId,
            string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetSystemMemoryThrottling);
            return new GetSystemMemoryThrottlingResponse()
            {
                success = true,
                systemMemoryThrottling = Managers.B360Database.ThrottlingDb.GetSystemMemoryThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns a database session throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetDatabaseSessionThrottlingResponse GetDatabaseSessionThrottling(string environmentId,
             string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetDatabaseSessionThrottling);
            return new GetDatabaseSessionThrottlingResponse()
            {
                success = true,
                databaseSessionThrottling = Managers.B360Database.ThrottlingDb.GetDatabaseSessionThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns a database size throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetDatabaseSizeThrottlingResponse GetDatabaseSizeThrottling(string environmentId,
             string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetDatabaseSizeThrottling);
            return new GetDatabaseSizeThrottlingResponse()
            {
                success = true,
                databaseSizeThrottling = Managers.B360Database.ThrottlingDb.GetDatabaseSizeThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns a thread count throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetThreadCountThrottlingResponse GetThreadCountThrottling(string environmentId,
             string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetThreadCountThrottling);
            return new GetThreadCountThrottlingResponse()
            {
                success = true,
                threadCountThrottling = Managers.B360Database.ThrottlingDb.GetThreadCountThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Returns an unprocessed message throttling record by throttlingId, authorized against the
        /// environment.
        /// </summary>
        public static GetUnprocessedMessageThrottlingResponse GetUnprocessedMessageThrottling(string environmentId,
             string throttlingId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId),
                AnalyticsServiceOperation.GetUnprocessedMessageThrottling);
            return new GetUnprocessedMessageThrottlingResponse()
            {
                success = true,
                unprocessedMessageThrottling = Managers.B360Database.ThrottlingDb.GetUnprocessedMessageThrottling(throttlingId)
            };
        }

        /// <summary>
        /// Builds a host-by-server matrix for one throttling type and UTC range. It combines host
        /// instances from the environment, the hosts and servers that have throttling data, and
        /// aggregated throttling errors. The result has three parts: hosts with their servers,
        /// servers with their hosts, and one data point per host and server pair.
        /// </summary>
        public static GetThrottlingEnvironmentMatrixResponse GetThrottlingEnvironmentMatrix(string environmentId,
            DateTime startUTCDateTime,
            DateTime endUTCDateTime, ThrottlingType throttlingType)

        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail,
                AnalyticsServiceOperation.GetThrottlingEnvironmentMatrix);
            var throttlingEnvironmentMatrix = new ThrottlingEnvironmentMatrix();
            // The host instances are read once and serve as the source of every host-to-server
            // link below.
            var hostInstances = BizTalkGeneral.GetBizTalkHostInstances(serverDetail);
            var hostsWithThrottlingData =
                Managers.B360Database.ThrottlingDb.GetHostsWithThrottlingData(serverDetail, startUTCDateTime, endUTCDateTime, throttlingType);
            var serversWithThrottlingData =
                Managers.B360Database.ThrottlingDb.GetServersWithThrottlingData(serverDetail, startUTCDateTime, endUTCDateTime, throttlingType);

            var aggregatedThrottlingHosts = Managers.B360Database.ThrottlingDb.GetAggregatedThrottlingErrors(serverDetail);

            var bizTalkMgmtDb = new BizTalkMgmtDb(serverDetail);
            // Isolated hosts are left out of the host list, the server lists and the matrix.
            var allBizTalkHosts = bizTalkMgmtDb.GetBizTalkHosts().Where(c => c.hostType != BizTalkHostType.Isolated).Select(c => c.name).ToList();

            var allHostsData = new ThrottlingHosts();
            foreach (var hostName in allBizTalkHosts)
            {
                // Names are compared in lower case, so host instances still attach to their host
                // when the names differ only in case.
                var hostInstance = hostInstances.Where(c => c.hostName.ToLower() == hostName.ToLower()).Select(c => c.serverName).ToList();
                var biztalkServers = new StringList();
                biztalkServers.AddRange(hostInstance);
                // Marks hosts that appear among those with throttling data in the range, ignoring
                // case.
                var isThrottlingDataAvailable = hostsWithThrottlingData.Contains(hostName, StringComparer.OrdinalIgnoreCase);


                var hostInstanceData = new ThrottlingHost()
                {
                    name = hostName,
                    isThrottlingDataAvailable = isThrottlingDataAvailable,
                    biztalkServers = biztalkServers
                };
                allHostsData.Add(hostInstanceData);
            }

            throttlingEnvironmentMatrix.hosts = allHostsData;


            var allServerData = new ThrottlingServers();

            // The server axis comes from the management database, not from the host instances, so
            // a server with no instances still appears, with an empty host list.
            var allServers = bizTalkMgmtDb.GetBizTalkServerNames();
            foreach (var serverName in allServers)
            {
                // The reverse link: each server lists the host names of its instances, matched
                // ignoring case.
                var hostInstancesOfServer = hostInstances.Where(c => c.serverName.ToLower() == serverName.ToLower()).Select(c => c.hostName).ToList();
                var biztalkHosts = new StringList();
                biztalkHosts.AddRange(hostInstancesOfServer);
                var isThrottlingDataAvailable = serversWithThrottlingData.Contains(serverName, StringComparer.OrdinalIgnoreCase);
                allServerData.Add(new ThrottlingServer()
                {
                    name = serverName,
                    isThrottlingDataAvailable = isThrottlingDataAvailable,
                    biztalkHosts = biztalkHosts
                });

            }
            throttlingEnvironmentMatrix.servers = allServerData;

            // Every non-isolated host is paired with every server. For example, 3 hosts and 2
            // servers give 6 data points, whether or not an instance exists for each pair.
            var allDataPoints = new ThrottlingHostInstanceDataPoints();
            foreach (var host in allBizTalkHosts)
            {
                foreach (var server in allServers)
                {
                    var dataPointStatus = ThrottlingHostInstanceDataPointStatus.Unknown;
                    var hostInstanceServer = server;
                    var hostInstanceName = host;
                    // A pair with no host instance is marked HostInstanceNotPresent and is not
                    // queried. Only existing instances cost one database call to decide
                    // DataAvailable or DataNotAvailable.
                    if (!hostInstances.Where(c => c.serverName.ToLower() == hostInstanceServer.ToLower() && c.hostName.ToLower() == hostInstanceName.ToLower()).Any())
                    {
                        dataPointStatus = ThrottlingHostInstanceDataPointStatus.HostInstanceNotPresent;
                    }
                    else
                    {
                        dataPointStatus = Managers.B360Database.ThrottlingDb.IsThrottlindDataAvailable(serverDetail, host, server,
                                        startUTCDateTime, endUTCDateTime, throttlingType) ? ThrottlingHostInstanceDataPointStatus.DataAvailable : ThrottlingHostInstanceDataPointStatus.DataNotAvailable;
                    }

                    ThrottlingErrors errors = null;
                    if (aggregatedThrottlingHosts != null)
                    {
                        foreach (var aggregatedThrottlingHost in aggregatedThrottlingHosts)
                        {
                            // An aggregated entry matches when PropKey equals the server and
                            // PropValue equals the host, ignoring case. Each match fetches the
                            // pair's errors again, and the last match wins.
                            if (aggregatedThrottlingHost.PropKey.ToLower() == hostInstanceServer.ToLower() && aggregatedThrottlingHost.PropValue.ToLower() == hostInstanceName.ToLower())
                            {
                                errors = Managers.B360Database.ThrottlingDb.GetThrottlingErrorsNew(serverDetail, hostInstanceServer,
                                    hostInstanceName);
                            }
                        }

                    }
                    var throttlingHostServerPair = new ThrottlingHostInstanceDataPoint()
                    {
                        hostName = hostInstanceName,
                        serverName = hostInstanceServer,
                        instanceDataPointStatus = dataPointStatus
                    };
                    if (errors != null)
                        throttlingHostServerPair.errors = errors;
                    // Pairs without aggregated errors keep errors unset on the data point.
                    allDataPoints.Add(throttlingHostServerPair);
                }
            }


            throttlingEnvironmentMatrix.hostInstanceDataMatrix = allDataPoints;
            return new GetThrottlingEnvironmentMatrixResponse
            {
                success = true,
                matrix = throttlingEnvironmentMatrix
            };
        }

        /// <summary>
        /// Returns the reporting dashboards defined for the environment.
        /// </summary>
        public static GetRPDashboardResponse GetRPDashboards(string environmentId)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, AnalyticsServiceOperation.GetRPDashboards);
            var reportingDashboard = ReportingBusiness.GetRPDashboards(environmentId);
            var response = new GetRPDashboardResponse()
            {
                success = true,
                dashboards = reportingDashboard
            };
            return response;

        }
        /// <summary>
        /// Returns one reporting dashboard by environment and name, as ReportingBusiness finds it.
        /// </summary>
        public static GetRPDashboardDataResponse GetRPDashboardData(string environmentId, string dashboardName)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, AnalyticsServiceOperation.GetRPDashboardData);
            var reportingDashboard = ReportingBusiness.GetRPDashboardData(environmentId, dashboardName);
            var response = new GetRPDashboardDataResponse()
            {
                success = true,
                dashboard = reportingDashboard
            };
            return response;
        }

        /// <summary>
        /// Creates a reporting dashboard only when no dashboard of that name exists in the
        /// environment. An existing name throws "Report already exists", and a create that affects
        /// no rows throws "Error creating Dashboard".
        /// </summary>
        public static CreateRPDashboardResponse CreateRPDashboard(RPDashboardRequest rpDashboardRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(rpDashboardRequest.dashboard.environmentId), AnalyticsServiceOperation.CreateRPDashboard);
            var currentDashboardDetail = ReportingBusiness.GetRPDashboardData(rpDashboardRequest.dashboard.environmentId, rpDashboardRequest.dashboard.name);
            ReportingDashboard affectedRowId = rpDashboardRequest.dashboard;
            if (currentDashboardDetail == null)
            {
                // After the insert, the dashboard is read back by environment and name, so the
                // response carries the stored values, including any fields the store fills in.
                if (ReportingBusiness.CreateRPDashboard(rpDashboardRequest.dashboard) > 0)
                    return new CreateRPDashboardResponse()
                    {
                        success = true,
                        dashboard = ReportingBusiness.GetRPDashboardData(affectedRowId.environmentId, affectedRowId.name)
                    };
                else
                    throw new Exception("Error creating Dashboard");
            }
            else
                throw new Exception("Report already exists");
        }

        /// <summary>
        /// Updates a dashboard and returns it as read back by name; when no row is affected it
        /// throws instead of returning success false.
        /// </summary>
        public static UpdateRPDashboardResponse UpdateRPDashboard(RPDashboardRequest rpDashboardRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(rpDashboardRequest.dashboard.environmentId), AnalyticsServiceOperation.UpdateRPDashboard);
            if (ReportingBusiness.UpdateRPDashboard(rpDashboardRequest.dashboard) > 0)
                return new UpdateRPDashboardResponse()
                {
                    success = true,
                    dashboard = ReportingBusiness.GetRPDashboardData(rpDashboardRequest.dashboard.environmentId, rpDashboardRequest.dashboard.name)
                };
            else
                throw new Exception("Error updating Dashboard");
        }

        /// <summary>
        /// Updates a dashboard's schedule. The request's name must be unused, or used by this same
        /// dashboard id.
        /// </summary>
        public static UpdateRPDashboardResponse UpdateRPDashboardSchedule(RPDashboardRequest rpDashboardRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(rpDashboardRequest.dashboard.environmentId), AnalyticsServiceOperation.UpdateRPDashboardSchedule);
            var currentDashboardDetail = ReportingBusiness.GetRPDashboardData(rpDashboardRequest.dashboard.environmentId, rpDashboardRequest.dashboard.name);
            // For example, a stored dashboard "Ops" with id 7 accepts a request with id 7 named
            // "Ops", but a request with id 9 named "Ops" throws "Report already exists".
            if (currentDashboardDetail == null || currentDashboardDetail.id.Equals(rpDashboardRequest.dashboard.id))
            {
                if (ReportingBusiness.UpdateRPDashboardSchedule(rpDashboardRequest.dashboard) > 0)
                    return new UpdateRPDashboardResponse()
                    {
                        success = true,
                        dashboard = ReportingBusiness.GetRPDashboardData(rpDashboardRequest.dashboard.environmentId, rpDashboardRequest.dashboard.name)
                    };
                else
                    throw new Exception("Error updating Dashboard");
            }
            else
                throw new Exception("Report already exists");

        }

        /// <summary>
        /// Deletes a dashboard by name. Unlike the other dashboard methods it does not throw when
        /// nothing is deleted; success is simply false when no row is affected.
        /// </summary>
        public static DeleteRPDashboardResponse DeleteRPDashboard(string environmentId, string dashboardName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AnalyticsServiceOperation.DeleteRPDashboard);
            return new DeleteRPDashboardResponse()
            {
                success = ReportingBusiness.DeleteRPDashboard(environmentId, dashboardName) > 0
            };

        }
        /// <summary>
        /// Returns the report schedules of the environment.
        /// </summary>
        public static GetRPSchedulesResponse GetRPSchedules(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AnalyticsServiceOperation.GetRPSchedules);
            return new GetRPSchedulesResponse()
            {
                success = true,
                rpSchedules = ReportingBusiness.GetRPSchedules(environmentId)
            };
        }

        /// <summary>
        /// Creates a schedule; the response holds what CreateRPSchedule returns, placed in
        /// rpSchedules.
        /// </summary>
        public static CreateRPScheduleResponse CreateRPSchedule(RPScheduleRequest rpScheduleRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(rpScheduleRequest.rpSchedule.environmentId), AnalyticsServiceOperation.CreateRPSchedule);
            return new CreateRPScheduleResponse()
            {
                success = true,
                rpSchedules = ReportingBusiness.CreateRPSchedule(rpScheduleRequest.rpSchedule)
            };
        }

        /// <summary>
        /// Deletes a schedule by id and returns the environment's remaining schedules. success
        /// reports whether a row was removed, and the list is read even when none was.
        /// </summary>
        public static DeleteRPScheduleResponse DeleteRPSchedule(string environmentId, string rpScheduleId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AnalyticsServiceOperation.DeleteRPSchedule);
            return new DeleteRPScheduleResponse()
            {
                success = ReportingBusiness.DeleteRPSchedule(rpScheduleId) > 0,
                rpSchedules = ReportingBusiness.GetRPSchedules(environmentId)
            };
        }

        /// <summary>
        /// Updates a schedule and returns the environment's refreshed schedule list, or throws when
        /// no row is affected.
        /// </summary>
        public static UpdateRPScheduleResponse UpdateRPSchedule(RPScheduleRequest rpScheduleRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(rpScheduleRequest.rpSchedule.environmentId), AnalyticsServiceOperation.UpdateRPSchedule);
            if (ReportingBusiness.UpdateRPSchedule(rpScheduleRequest.rpSchedule) > 0)
                return new UpdateRPScheduleResponse()
                {
                    success = true,
                    rpSchedules = ReportingBusiness.GetRPSchedules(rpScheduleRequest.rpSchedule.environmentId)
                };
            else
                throw new Exception("Error creating new schedule");
        }

        /// <summary>
        /// Returns the report history of one dashboard in the environment.
        /// </summary>
        public static GetReportHistoryResponse GetReportHistory(string environmentId, string dashboardName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AnalyticsServiceOperation.GetReportHistory);
            return new GetReportHistoryResponse()
            {
                success = true,
                rpHistory = ReportingBusiness.GetReportHistory(environmentId, dashboardName)
            };
        }

        /// <summary>
        /// Returns report notification history for the environment, passing maxMatches through to
        /// bound the number of entries.
        /// </summary>
        public static GetReportNotificationHistoryResponse GetReportNotifictionHistory(string environmentId, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AnalyticsServiceOperation.GetReportNotifictionHistory);
            return new GetReportNotificationHistoryResponse()
            {
                success = true,
                rpNotificationHistory = ReportingBusiness.GetReportNotificationHistory(environmentId, maxMatches)
            };
        }

        /// <summary>
        /// Returns the host report ranked by CPU for the date range, after the resolve,
        /// throw-if-null and authorize steps.
        /// </summary>
        public static GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByCpu(BizTalkHostsReportRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetBizTalkHostsReportByCpu);
            var serverPerforamnceData = ReportingBusiness.GetBizTalkHostsReportByCpu(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkHostsPerformanceResponse { success = true, data = serverPerforamnceData };
            return response;
        }

        /// <summary>
        /// Returns the host report ranked by memory for the date range; it uses the same response
        /// type as the CPU report.
        /// </summary>
        public static GetBizTalkHostsPerformanceResponse GetBizTalkHostsReportByMemory(BizTalkHostsReportRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetBizTalkHostsReportByMemory);
            var serverPerforamnceData = ReportingBusiness.GetBizTalkHostsReportByMemory(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkHostsPerformanceResponse { success = true, data = serverPerforamnceData };
            return response;
        }

        /// <summary>
        /// Returns SQL server performance for the date range, packaged in the hosts performance
        /// response type.
        /// </summary>
        public static GetBizTalkHostsPerformanceResponse GetSQLServersPerformance(BizTalkHostsReportRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetSQLServersPerformance);
            var serverPerforamnceData = ReportingBusiness.GetSQLServersPerformance(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkHostsPerformanceResponse { success = true, data = serverPerforamnceData };
            return response;
        }

        /// <summary>
        /// Returns IIS server performance for the date range, packaged in the hosts performance
        /// response type.
        /// </summary>
        public static GetBizTalkHostsPerformanceResponse GetIISServersPerformance(BizTalkHostsReportRequest reqObject)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId);
            if (serverDetail == null)
            {
                throw new Exception("Environment Detail cannot be retrieved with the id " + reqObject.environmentId);
            }
            Zalvofen.RenreTro.BusinessService.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail, Zalvofen.RenreTro.BusinessService.Utility.AnalyticsServiceOperation.GetIISServersPerformance);
            var serverPerforamnceData = ReportingBusiness.GetIISServersPerformance(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkHostsPerformanceResponse { success = true, data = serverPerforamnceData };
            return response;
        }

        /// <summary>
        /// Returns message database disk usage for the date range; there is no null check before
        /// authorization.
        /// </summary>
        public static GetBizTalkDataBaseDiskUsageResponse GetMessageDatabaseDiskUsages(BizTalkHostsReportRequest reqObject)
        {

            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId),
                AnalyticsServiceOperation.GetMessageDatabaseDiskUsages);
            var dbDiskUsages = ReportingBusiness.GetMessageDatabaseDiskUsages(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkDataBaseDiskUsageResponse { success = true, data = dbDiskUsages };
            return response;
        }

        /// <summary>
        /// Returns tracking database disk usage for the date range.
        /// </summary>
        public static GetBizTalkDataBaseDiskUsageResponse GetTrackingDatabaseDiskUsages(BizTalkHostsReportRequest reqObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId),
                AnalyticsServiceOperation.GetTrackingDatabaseDiskUsages);
            var dbDiskUsages = ReportingBusiness.GetTrackingDatabaseDiskUsages(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkDataBaseDiskUsageResponse { success = true, data = dbDiskUsages };
            return response;
        }

        /// <summary>
        /// Returns the message database's top tables for the date range.
        /// </summary>
        public static GetBizTalkDataBaseTopTablesResponse GetMessageDatabaseTopTables(BizTalkHostsReportRequest reqObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId),
                AnalyticsServiceOperation.GetMessageDatabaseTopTables);
            var dbTopTables = ReportingBusiness.GetMessageDatabaseTopTables(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkDataBaseTopTablesResponse { success = true, data = dbTopTables };
            return response;
        }

        /// <summary>
        /// Returns the tracking database's top tables for the date range.
        /// </summary>
        public static GetBizTalkDataBaseTopTablesResponse GetTrackingDatabaseTopTables(BizTalkHostsReportRequest reqObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId),
                AnalyticsServiceOperation.GetTrackingDatabaseTopTables);
            var dbTopTables = ReportingBusiness.GetTrackingDatabaseTopTables(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetBizTalkDataBaseTopTablesResponse { success = true, data = dbTopTables };
            return response;
        }

        /// <summary>
        /// Returns event log counts for the date range.
        /// </summary>
        public static GetEventLogsCountResponse GetEventsLogDataCount(BizTalkHostsReportRequest reqObject)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(reqObject.environmentId),
                AnalyticsServiceOperation.GetEventsLogDataCount);
            var eventsCount = ReportingBusiness.GetEventLogsDataCount(reqObject.environmentId, reqObject.dateTimeRange);
            var response = new GetEventLogsCountResponse { success = true, data = eventsCount };
            return response;
        }
        /// <summary>
        /// Runs a stored query by its id against the environment named in the request context and
        /// returns the result as text.
        /// </summary>
        public static ExecuteCustomSQLQueryResponse GetSecureSQLQueryResult(GetSQLQueryResultRequest request)
        {
            var serverDetail = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(serverDetail,
                AnalyticsServiceOperation.GetSecureSQLQueryResult);
            // The id of the resolved settings, not the raw request id, goes to the query, so the
            // query runs against the environment that passed authorization.
            var sqlResult = ReportingBusiness.GetSecureSQLQueryResult(serverDetail.id, request.queryId);
            var response = new ExecuteCustomSQLQueryResponse()
            {
                success = true,
                queryResult = sqlResult.ToString()
            };
            return response;
        }

        /// <summary>
        /// Returns the stored monitoring integration configuration, with its apiKey encrypted for
        /// the client before it leaves the service.
        /// </summary>
        public static DynatraceConfigurationResponse GetDynatraceConfiguration()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetDynatraceConfiguration);
            var dynatrace = AdminManagement.GetDynatraceConfiguration();
            // A null configuration or an empty key is returned unchanged; only a non-empty key is
            // passed to EncryptToClient.
            if (!string.IsNullOrEmpty(dynatrace?.apiKey))
            {
                dynatrace.apiKey = RenreTroCryptoGraphyHandler.EncryptToClient(dynatrace.apiKey);
            }
            return new DynatraceConfigurationResponse
            {
                success = true,
                dynatraceConfiguration = dynatrace
            };
        }

        /// <summary>
        /// Stores the integration configuration. A non-empty apiKey is replaced with its
        /// EncryptToServer form before saving, so the stored key is never the value the client
        /// sent.
        /// </summary>
        public static DynatraceConfigurationResponse UpdateDynatraceConfiguration(DynatraceConfigurationRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.UpdateDynatraceConfiguration);
            if (!string.IsNullOrEmpty(request.dynatraceConfiguration.apiKey))
            {
                request.dynatraceConfiguration.apiKey = RenreTroCryptoGraphyHandler.EncryptToServer(request.dynatraceConfiguration.apiKey);
            }
            AdminManagement.UpdateDynatraceConfiguration(request.dynatraceConfiguration);
            return new DynatraceConfigurationResponse
            {
                success = true
            };
        }

        /// <summary>
        /// Returns the performance counters configured for one server, or an empty
        /// PerformanceMetrics when none are stored, so the client never receives null.
        /// </summary>
        public static GetPerformanceMetricsConfigurationResponse GetPerformanceMetricsConfiguration(string environmentId, string serverName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.GetPerformanceMetricsConfiguration);
            var performanceMetricsCounters = EnvironmentDb.GetPerformanceMetricsConfiguration(environmentId, serverName);
            if (performanceMetricsCounters == null)
            {
                performanceMetricsCounters = new PerformanceMetrics();
            }
            return new GetPerformanceMetricsConfigurationResponse()
            {
                success = true,
                performanceMetricCounters = performanceMetricsCounters
            };
        }

        /// <summary>
        /// Saves the server's counter configuration, then drops monitored-server entries whose type
        /// no longer has any active counter.
        /// </summary>
        public static ManagePerformanceMetricsConfigurationResponse ManagePerformanceMetricsConfiguration(
            ManagePerformanceMetricsConfigurationRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
                AnalyticsServiceOperation.ManagePerformanceMetricsConfiguration);
            EnvironmentDb.ManagePerformanceMetricsConfiguration(request?.environmentId, request?.serverName, request?.performanceMetricCounters);
            // This must follow the save, because ManageConfiguredServers reads the configuration
            // back and decides from the counters just written.
            ManageConfiguredServers(request?.environmentId, request?.serverName);
            return new ManagePerformanceMetricsConfigurationResponse()
            {
                success = true
            };
        }

        /// <summary>
        /// Rewrites the environment's monitored-server list so that a server stays registered under
        /// a type only while it has at least one active counter of that type. The four types,
        /// BizTalk, IIS, Sql and Windows, are checked independently against this one server name.
        /// </summary>
        private static void ManageConfiguredServers(string environmentId, string serverName)
        {
            var performaceCounters = EnvironmentDb.GetPerformanceMetricsConfiguration(environmentId, serverName);
            var servers = EnvironmentDb.GetMoniteredServers(environmentId, string.Empty);
            // Each flag is true only when some counter of that type has isActiveCounter set;
            // inactive counters do not keep a server registered.
            var biztalkCountersConfigured = performaceCounters.Any(bizTalkCounter =>
                bizTalkCounter.isActiveCounter && bizTalkCounter.type == PerformanceMetricTypes.BizTalk);
            var iisCountersConfigured = performaceCounters.Any(bizTalkCounter =>
                bizTalkCounter.isActiveCounter && bizTalkCounter.type == PerformanceMetricTypes.IIS);
            var sqlCountersConfigured = performaceCounters.Any(bizTalkCounter =>
                bizTalkCounter.isActiveCounter && bizTalkCounter.type == PerformanceMetricTypes.Sql);
            var windowsCountersConfigured = performaceCounters.Any(bizTalkCounter =>
                bizTalkCounter.isActiveCounter && bizTalkCounter.type == PerformanceMetricTypes.Windows);
            // A registration counts only when type, server name and environment id all match, so
            // another server's entries and other types are never touched.
            var bizTalkServerConfgiured = servers.Any(server =>
                server?.type == PerformanceMetricTypes.BizTalk && server?.serverName == serverName &&
                server?.environmentId == environmentId);
            var iisServerConfgiured = servers.Any(server =>
                server?.type == PerformanceMetricTypes.IIS && server?.serverName == serverName &&
                server?.environmentId == environmentId);
            var sqlServerConfgiured = servers.Any(server =>
                server?.type == PerformanceMetricTypes.Sql && server?.serverName == serverName &&
                server?.environmentId == environmentId);
            var windowsServerConfgiured = servers.Any(server =>
                server?.type == PerformanceMetricTypes.Windows && server?.serverName == serverName &&
                server?.environmentId == environmentId);
            // For example, server S registered as BizTalk and IIS with only an active BizTalk
            // counter loses its IIS entry and keeps its BizTalk entry. Only the first matching
            // entry of each type is removed.
            if (bizTalkServerConfgiured && !biztalkCountersConfigured)
            {
                servers.Remove(servers.FirstOrDefault(server =>
                    server?.type == PerformanceMetricTypes.BizTalk && server?.serverName == serverName &&
                    server?.environmentId == environmentId));
            }
            if (iisServerConfgiured && !iisCountersConfigured)
            {
                servers.Remove(servers.FirstOrDefault(server =>
                    server?.type == PerformanceMetricTypes.IIS && server?.serverName == serverName &&
                    server?.environmentId == environmentId));
            }
            if (sqlServerConfgiured && !sqlCountersConfigured)
            {
                servers.Remove(servers.FirstOrDefault(server =>
                    server?.type == PerformanceMetricTypes.Sql && server?.serverName == serverName &&
                    server?.environmentId == environmentId));
            }
            if (windowsServerConfgiured && !windowsCountersConfigured)
            {
                servers.Remove(servers.FirstOrDefault(server =>
                    server?.type == PerformanceMetricTypes.Windows && server?.serverName == serverName &&
                    server?.environmentId == environmentId));
            }
            // The whole list is written back every time, even when no entry was removed.
            EnvironmentDb.SetMoniteredServers(servers, environmentId);
        }

        /// <summary>
        /// Returns the tracking metric counters of the environment, or an empty TrackingMetrics
        /// when none are stored.
        /// </summary>
        public static GetTrackingMetricsConfigurationResponse GetTrackingMetricsConfiguration(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
               AnalyticsServiceOperation.GetTrackingMetricsConfiguration);
            var trackingMetricsCounters = EnvironmentDb.GetTrackingMetricCounters(environmentId);
            if (trackingMetricsCounters == null)
            {
                trackingMetricsCounters = new TrackingMetrics();
            }
            return new GetTrackingMetricsConfigurationResponse()
            {
                success = true,
                trackingMetricCounters = trackingMetricsCounters
            };
        }

        /// <summary>
        /// Stores the tracking metric counters of the environment. A null request passes nulls
        /// through to EnvironmentDb through the ?. operators.
        /// </summary>
        public static ManageTrackingMetricsConfigurationResponse ManageTrackingMetricsConfiguration(
            ManageTrackingMetricsConfigurationRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null,
               AnalyticsServiceOperation.ManageTrackingMetricsConfiguration);
            EnvironmentDb.ManageTrackingMetricsConfiguration(request?.environmentId, request?.trackingMetricCounters);
            return new ManageTrackingMetricsConfigurationResponse()
            {
                success = true
            };
        }
    }
}
