/*
 * Declares the HTTP and JSON surface of a WCF service through the web programming model. Reads are
 * GET operations whose arguments are bound from the query string. Changes and structured queries
 * are POST operations whose single argument is deserialized from the JSON request body. Every GET
 * apart from the parameterless sample operations takes an environmentId, so a client first chooses
 * an environment and then names a server, host, SQL instance, application, profile or report
 * inside it. Many response and request types are shared by several operations, so editing one DTO
 * changes every operation that uses it.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{ 
    /// <summary>
    /// The Namespace value becomes the XML namespace of the contract and of the metadata generated
    /// from it. Proxy clients built from that metadata bind to it, so changing it changes the
    /// contract identity they were generated against.
    /// </summary>
    [ServiceContractAttribute(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public interface IBizTalkGroupService
    {
        #region BizTalkServer

        /// <summary>
        /// Each operation pairs OperationContract with WebGet or WebInvoke. Every variable in
        /// braces in a UriTemplate must match a parameter name of its method, or WCF throws when
        /// the host opens. Query string values are bound by name, and a query variable left out of
        /// the URL arrives as null for a string parameter. Operation names must also be unique
        /// within the contract, so a C# overload would need a distinct Name on its
        /// OperationContract.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkServerList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkServerListResponse GetBizTalkServerList(string environmentId);

        /// <summary>
        /// Both query variables are matched by name, so a client can put biztalkServerName before
        /// environmentId in the URL. The server is looked up inside the given environment, not
        /// across all environments.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkServer?environmentId={environmentId}&biztalkServerName={biztalkServerName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkServerResponse GetBizTalkServer(string environmentId, string biztalkServerName);
        #endregion

        #region SQLJobs

        /// <summary>
        /// The job list is scoped by two keys, the environment and the SQL instance name within it.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSqlJobs?environmentId={environmentId}&sqlInstanceName={sqlInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        GetSqlJobsResponse GetSqlJobs(string environmentId, string sqlInstanceName);

        /// <summary>
        /// maxMatches is an int, so WCF's query string converter parses its text before the method
        /// runs. For example, maxMatches=50 arrives as 50, and text that is not an integer fails
        /// conversion, so the call never reaches the implementation. jobId stays a string and is
        /// null when omitted.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSqlJobsHistory?environmentId={environmentId}&sqlInstanceName={sqlInstanceName}&maxMatches={maxMatches}&jobId={jobId}", ResponseFormat = WebMessageFormat.Json)]
        GetSqlJobsHistoryResponse GetSqlJobsHistory(string environmentId, string sqlInstanceName, int maxMatches, string jobId);

        /// <summary>
        /// With the default Bare body style, the top-level JSON object in the POST body maps
        /// directly onto ManageSqlJobsRequest. It is not wrapped in a property named after the
        /// parameter.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageSqlJobs", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageSqlJobsResponse ManageSqlJobs(ManageSqlJobsRequest request);

        #endregion

        #region SQLServer

        /// <summary>
        /// GetSqlServerPhysicalNames and GetPhysicalSqlServers both take only the environment but
        /// return different response types, so they are separate payloads rather than two views of
        /// one DTO.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSqlServerPhysicalNames?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSqlServerPhysicalNamesResponse GetSqlServerPhysicalNames(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetPhysicalSqlServers?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetPhysicalSqlServersResponse GetPhysicalSqlServers(string environmentId);

        /// <summary>
        /// This is the single-item form of GetPhysicalSqlServers, keyed by the physical server name
        /// within the environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPhysicalSqlServer?environmentId={environmentId}&sqlPhysicalServerName={sqlPhysicalServerName}", ResponseFormat = WebMessageFormat.Json)]
        GetPhysicalSqlServerResponse GetPhysicalSqlServer(string environmentId, string sqlPhysicalServerName);

        /// <summary>
        /// The instance list is scoped only by environment. GetSqlServerInstance below adds the
        /// instance name as a second key.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSqlServerInstances?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSqlServerInstancesResponse GetSqlServerInstances(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetSqlServerInstance?environmentId={environmentId}&sqlServerInstanceName={sqlServerInstanceName}", ResponseFormat = WebMessageFormat.Json)]
        GetSqlServerInstanceResponse GetSqlServerInstance(string environmentId, string sqlServerInstanceName);
        
        #endregion

        #region BizTalkHost
        
        /// <summary>
        /// GetBizTalkHostsMinimal and GetBizTalkHosts return the same GetBizTalkHostsResponse type.
        /// A caller cannot tell from the type which one produced a payload, and a change to that
        /// DTO affects both.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkHostsMinimal?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsResponse GetBizTalkHostsMinimal(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkHosts?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsResponse GetBizTalkHosts(string environmentId);

        /// <summary>
        /// A single host is addressed by hostName within the environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkHost?environmentId={environmentId}&hostName={hostName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostResponse GetBizTalkHost(string environmentId, string hostName);

        /// <summary>
        /// The host operation request arrives as the JSON body.
        /// ExecuteBizTalkHostOperationRequestSample returns an instance of the same request type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteBizTalkHostOperation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostOperationResponse ExecuteBizTalkHostOperation(ExecuteBizTalkHostOperationRequest request);

        #endregion

        #region BizTalkHostInstances
        /// <summary>
        /// filter is typed as BizTalkHostInstanceFilter rather than string. Its query text must
        /// therefore be convertible by WCF's query string converter, which handles primitives,
        /// enums and types carrying a TypeConverter. Changing the parameter to a type the converter
        /// cannot handle makes the host fail when it opens.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkHostInstanceByFilter?environmentId={environmentId}&filterName={filterName}&filter={filter}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostInstancesResponse GetBizTalkHostInstanceByFilter(string environmentId, string filterName, BizTalkHostInstanceFilter filter);

        /// <summary>
        /// The single-instance and bulk operations use distinct request and response types. A body
        /// built for one cannot be posted to the other unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteBizTalkHostInstanceOperation", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostInstanceOperationResponse ExecuteBizTalkHostInstanceOperation(ExecuteBizTalkHostInstanceOperationRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteBizTalkHostInstanceOperationBulk", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostInstanceOperationBulkResponse ExecuteBizTalkHostInstanceOperationBulk(ExecuteBizTalkHostInstanceOperationBulkRequest request);

        #endregion

        #region Adapter

        /// <summary>
        /// The settings list takes only the environment. GetBizTalkAdapterSetting below selects one
        /// entry by adapterName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkAdapterSettings?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkAdapterSettingsResponse GetBizTalkAdapterSettings(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkAdapterSetting?environmentId={environmentId}&adapterName={adapterName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkAdapterSettingResponse GetBizTalkAdapterSetting(string environmentId, string adapterName);

        #endregion

        #region BizTalkApplication
        
        /// <summary>
        /// Returns only names in its own response type. GetBizTalkApplication then needs one of
        /// those names as applicationName.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplicationNames?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationNamesResponse GetBizTalkApplicationNames(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplication?environmentId={environmentId}&applicationName={applicationName}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName);

        /// <summary>
        /// GetBizTalkApplicationsList and GetBizTalkApplicationsListForMonitoring share
        /// GetBizTalkApplicationsListResponse. They differ only in the operation the implementation
        /// runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplicationsList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationsListResponse GetBizTalkApplicationsList(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplicationsListForMonitoring?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationsListResponse GetBizTalkApplicationsListForMonitoring(string environmentId);
        #endregion

        #region MessageBoxDatabases

        /// <summary>
        /// Scoped only by environment, with no database name parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetMessageBoxDatabases?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetMessageBoxDatabasesResponse GetMessageBoxDatabases(string environmentId);
        #endregion

        #region PlatformSettingsStatistics
        /// <summary>
        /// Scoped only by environment, and returned in its own response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetPlatformSettingsStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetPlatformSettingsStatisticsResponse GetPlatformSettingsStatistics(string environmentId);
        #endregion

        #region BizTalkGroup
        #region SendPort

        /// <summary>
        /// hostName narrows the send ports to those of one host. GetSendPortsBasic, which takes no
        /// host, returns the same GetSendPortsResponse type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPorts?environmentId={environmentId}&hostName={hostName}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortsResponse GetSendPorts(string environmentId, string hostName);
        #endregion

        #region ReceivePort

        /// <summary>
        /// Uses the same host-scoped shape as GetSendPorts. GetReceivePortsBasic later in the
        /// contract shares its response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceivePorts?environmentId={environmentId}&hostName={hostName}", ResponseFormat = WebMessageFormat.Json)]
        GetReceivePortsResponse GetReceivePorts(string environmentId, string hostName); 
        #endregion

        #region Orchestration

        /// <summary>
        /// Host-scoped like the two port queries. GetOrchestrationsBasic shares
        /// GetOrchestrationsResponse.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestrations?environmentId={environmentId}&hostName={hostName}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationsResponse GetOrchestrations(string environmentId, string hostName);

        #endregion

        #region SendPort
        /// <summary>
        /// Takes only the environment, unlike GetSendPorts, yet returns the same
        /// GetSendPortsResponse type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortsBasic?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortsResponse GetSendPortsBasic(string environmentId); 
        #endregion
        #region ReceivePort
        /// <summary>
        /// Environment-wide counterpart of GetReceivePorts, returning the same response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceivePortsBasic?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetReceivePortsResponse GetReceivePortsBasic(string environmentId); 
        #endregion
        #region Orchestration

        /// <summary>
        /// Environment-wide counterpart of GetOrchestrations, returning the same response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestrationsBasic?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationsResponse GetOrchestrationsBasic(string environmentId);
        #endregion
        #region Topology
        /// <summary>
        /// The whole topology is requested with environmentId alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetTopology?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetTopologyResponse GetTopology(string environmentId); 
        #endregion

        #region BizTalkGroupStatistics
        /// <summary>
        /// Group-level statistics are separate from the per-artifact statistics operations near the
        /// end of the contract.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkGroupStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkGroupStatisticsResponse GetBizTalkGroupStatistics(string environmentId); 
        #endregion

        #region BizTalkGroupGeneral
        /// <summary>
        /// The URL path follows the method name GetBizTalkGeneral, not the
        /// GetBizTalkGroupGeneralResponse type name.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkGeneral?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkGroupGeneralResponse GetBizTalkGeneral(string environmentId); 
        #endregion

        #region BizTalkDatabase
        /// <summary>
        /// The path uses GetBizTalkDatabases while the response type is
        /// GetBizTalkGroupDatabasesResponse. Clients call the path as written.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkDatabases?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkGroupDatabasesResponse GetBizTalkDatabases(string environmentId); 
        #endregion


        #region UserNTGroups
        /// <summary>
        /// Scoped by environment only, with no user name parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetUserNTGroups?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetUserNTGroupsResponse GetUserNTGroups(string environmentId); 
        #endregion
        #endregion

        #region Suspended Message

        /// <summary>
        /// A GET carries no body, so all three arguments come from the query string and
        /// RequestFormat has no effect here. level is the SuspendedInstancesLevel type, so its text
        /// must be convertible by the query string converter before the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSuspendedInstancesCount?environmentId={environmentId}&applicationName={applicationName}&level={level}", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(string environmentId, string applicationName, SuspendedInstancesLevel level);

        #endregion

        #region Governance

        /// <summary>
        /// This operation and the next four audit operations all take
        /// GetGovernanceAuditDataRequest, each returning its own response type. Changing that
        /// request type changes all five bodies, as well as the two sample operations that return
        /// it.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetHostInstanceAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetHostInstanceAuditDataResponse GetHostInstanceAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetApplicationAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetApplicationAuditDataResponse GetApplicationAuditData(GetGovernanceAuditDataRequest request);

        /// <summary>
        /// The path and method name say LogicAppsAuditData while the response type is
        /// GetLogicAppsDataResponse.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetLogicAppsAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetLogicAppsDataResponse GetLogicAppsAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetTrackingManagerAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetTrackingManagerAuditDataResponse GetTrackingManagerAuditData(GetGovernanceAuditDataRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/GetServerAuditData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetServerAuditDataResponse GetServerAuditData(GetGovernanceAuditDataRequest request);

        /// <summary>
        /// Activity history has its own request type, GetGovernanceAuditActivityHistoryRequest,
        /// rather than the shared audit request.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetGovernanceAuditActivityHistoryData", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetGovernanceAuditActivityHistoryResponse GetGovernanceAuditActivityHistoryData(GetGovernanceAuditActivityHistoryRequest request);

        /// <summary>
        /// Posts its own request type, GetAuditArtifactsCountRequest, and returns a count response.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/GetAuditArtifactsCount", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        GetAuditArtifactsCountResponse GetAuditArtifactsCount(GetAuditArtifactsCountRequest request);

        #endregion

        #region BHM Reports

        #region GET

        /// <summary>
        /// reportId is passed as a string, so any identifier format in it reaches the
        /// implementation unparsed.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBHMReport?environmentId={environmentId}&reportId={reportId}", ResponseFormat = WebMessageFormat.Json)]
        GetBHMReportResponse GetBHMReport(string environmentId, string reportId);

        /// <summary>
        /// Returns profiles and the report list together in one response, so a client can get
        /// profileId values here for the next two calls.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBHMProfilesAndReportList?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBHMReportListResponse GetBHMProfilesAndReportList(string environmentId);

        /// <summary>
        /// Takes a profileId but no reportId, selecting the report through the profile.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBHMLastReport?environmentId={environmentId}&profileId={profileId}", ResponseFormat = WebMessageFormat.Json)]
        GetBHMLastReportResponse GetBHMLastReport(string environmentId, string profileId);

        /// <summary>
        /// Needs both profileId and queryReportId within the environment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBHMQueryReport?environmentId={environmentId}&profileId={profileId}&queryReportId={queryReportId}", ResponseFormat = WebMessageFormat.Json)]
        GetBHMQueryReportResponse GetBHMQueryReport(string environmentId, string profileId, string queryReportId);

        /// <summary>
        /// Takes only the environment and returns the base BizTalkGroupServiceResponse.
        /// ValidateCustomSQLQuery and UpdateConfiguredStandbySQLInstance return the same type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/RunBHMNow?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        BizTalkGroupServiceResponse RunBHMNow(string environmentId);

        #endregion

        #region ProcessCommunication

        /// <summary>
        /// Scoped by environment and returned in its own response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetScheduledBHMProfiles?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetAllScheduledBHMProfilesReponse GetScheduledBHMProfiles(string environmentId);

        #endregion

        #endregion

        #region OperationReports
        #region CustomSQLQueries
        /// <summary>
        /// Returns query names that a client then supplies in requests to the execute, validate and
        /// manage operations.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetCustomSQLQueryNames?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetCustomSQLQueryNamesResponse GetCustomSQLQueryNames(string environmentId);

        /// <summary>
        /// ExecuteCustomSQLQuery and ValidateCustomSQLQuery take the same
        /// ExecuteCustomSQLQueryRequest. A body built for execution can be posted to validation
        /// unchanged.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ExecuteCustomSQLQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ExecuteCustomSQLQueryResponse ExecuteCustomSQLQuery(ExecuteCustomSQLQueryRequest request);

        /// <summary>
        /// Returns only the base response type, so the outcome is carried in whatever members
        /// BizTalkGroupServiceResponse holds.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ValidateCustomSQLQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        BizTalkGroupServiceResponse ValidateCustomSQLQuery(ExecuteCustomSQLQueryRequest request);

        /// <summary>
        /// Saving a query uses ManageCustomSQLQueryRequest, and ManageCustomSQLQueryRequestSample
        /// returns an instance of that same type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageCustomSQLQuery", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageCustomSQLQueryResponse ManageCustomSQLQuery(ManageCustomSQLQueryRequest request);

        /// <summary>
        /// Deletion is a POST with a body, so the names or identifiers travel in JSON rather than
        /// in the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/DeleteCustomSQLQueries", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        DeleteCustomSQLQueryResponse DeleteCustomSQLQueries(DeleteCustomSQLQueryRequest request);
        #endregion
        #endregion

        #region SqlBackup

        /// <summary>
        /// Reads the configured standby instance for the environment.
        /// UpdateConfiguredStandbySQLInstance is its POST counterpart.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetConfiguredStandbySQLInstance?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetConfiguredStandbySQLInstanceResponse GetConfiguredStandbySQLInstance(string environmentId);

        /// <summary>
        /// Live and standby backup health are separate GETs with separate response types.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetLiveBackupHealthDetails?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetLiveBackupHealthDetailsResponse GetLiveBackupHealthDetails(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetStandByBackupHealthDetails?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetStandByBackupHealthDetailsResponse GetStandByBackupHealthDetails(string environmentId);

        /// <summary>
        /// Reads the configuration that UpdateBackupJobConfiguration changes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetBackupJobConfiguration?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBackupJobConfigurationResponse GetBackupJobConfiguration(string environmentId);

        /// <summary>
        /// Returns the base response type, while UpdateBackupJobConfiguration returns its own
        /// response type.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateConfiguredStandbySQLInstance", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        BizTalkGroupServiceResponse UpdateConfiguredStandbySQLInstance(UpdateConfiguredStandbySQLInstanceRequest request);

        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateBackupJobConfiguration", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        UpdateBackupJobConfigurationResponse UpdateBackupJobConfiguration(UpdateBackupJobConfigurationRequest request);

        #endregion

        #region SampleRequests for POST methods

        /// <summary>
        /// Each sample operation is a parameterless GET that returns, as JSON, an instance of the
        /// request type taken by one of the POST operations above. A client can fetch it, edit it
        /// and post it back as a body.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteBizTalkHostOperationRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostOperationRequest ExecuteBizTalkHostOperationRequestSample();
        
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteBizTalkHostInstanceOperationRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostInstanceOperationRequest ExecuteBizTalkHostInstanceOperationRequestSample();
       
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteBizTalkHostInstanceOperationBulkRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ExecuteBizTalkHostInstanceOperationBulkRequest ExecuteBizTalkHostInstanceOperationBulkRequestSample();

        /// <summary>
        /// GetHostInstanceAuditDataRequestSample and GetApplicationAuditDataRequestSample both
        /// return GetGovernanceAuditDataRequest. That is the same type posted to all five
        /// governance audit operations.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetHostInstanceAuditDataRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetGovernanceAuditDataRequest GetHostInstanceAuditDataRequestSample();

        [OperationContract]
        [WebGet(UriTemplate = "/GetApplicationAuditDataRequestSample", ResponseFormat = WebMessageFormat.Json)]
        GetGovernanceAuditDataRequest GetApplicationAuditDataRequestSample();

        /// <summary>
        /// Returns the request type shared by ExecuteCustomSQLQuery and ValidateCustomSQLQuery.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/ExecuteCustomSQLQueryRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ExecuteCustomSQLQueryRequest ExecuteCustomSQLQueryRequestSample();
        
        [OperationContract]
        [WebGet(UriTemplate = "/ManageCustomSQLQueryRequestSample", ResponseFormat = WebMessageFormat.Json)]
        ManageCustomSQLQueryRequest ManageCustomSQLQueryRequestSample();

        /// <summary>
        /// Returns the body type posted to UpdateConfiguredStandbySQLInstance.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateConfiguredStandbySQLInstanceRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateConfiguredStandbySQLInstanceRequest UpdateConfiguredStandbySQLInstanceRequestSample();

        /// <summary>
        /// Returns the body type posted to UpdateBackupJobConfiguration.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/UpdateBackupJobConfigurationRequestSample", ResponseFormat = WebMessageFormat.Json)]
        UpdateBackupJobConfigurationRequest UpdateBackupJobConfigurationRequestSample();

        #endregion
        /// <summary>
        /// The URL path is /GetSendPortStatistics while the method is GetSendPortsStatistics.
        /// Clients call the path, and renaming the method leaves the URL unchanged.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetSendPortStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId);

        /// <summary>
        /// This statistics GET and the ones that follow take only environmentId, each with its own
        /// response type.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetReceiveLocationsStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetOrchestrationsStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkApplicationsStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkApplicationsStatisticsResponse GetBizTalkApplicationsStatistics(string environmentId);

        [OperationContract]
        [WebGet(UriTemplate = "/GetBizTalkHostsStatistics?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetBizTalkHostsStatisticsResponse GetBizTalkHostsStatistics(string environmentId);

        /// <summary>
        /// Returns property names for the whole environment, with no application or schema
        /// parameter.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetDocSpecPropertyNames?environmentId={environmentId}", ResponseFormat = WebMessageFormat.Json)]
        GetDocSpecPropertyNamesResponse GetDocSpecPropertyNames(string environmentId);

         #region WindowsServices
        /// <summary>
        /// serverName picks the machine within the environment whose services are listed.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetNTServices?environmentId={environmentId}&serverName={serverName}", ResponseFormat = WebMessageFormat.Json)]
        GetNTServicesResponse GetNTServices(string environmentId, string serverName);

        /// <summary>
        /// A single-service lookup returns the plural GetNTServicesResponse, the same type as
        /// GetNTServices. Callers read the one service out of a list-shaped response.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/GetNTService?environmentId={environmentId}&serverName={serverName}&ntServiceName={ntServiceName}", ResponseFormat = WebMessageFormat.Json)]
        GetNTServicesResponse GetNTService(string environmentId,string serverName, string ntServiceName);

        /// <summary>
        /// Service changes arrive as a ManageNTServicesRequest JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ManageNTServices", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        ManageNTServicesResponse ManageNTServices(ManageNTServicesRequest request);

        #endregion


    }
}
