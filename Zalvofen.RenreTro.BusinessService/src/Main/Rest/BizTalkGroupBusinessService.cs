/*
 * Exposes BizTalk group operations as static entry points: servers, SQL jobs and instances, hosts
 * and host instances, adapters, applications, ports, orchestrations, NT services, governance audit
 * data, BHM reports, custom SQL queries, backup settings and statistics. Every method first hands
 * either an environment id or the request's settings object to
 * RestHelper.EnrichBizTalkEnvironmentSetting. It then either builds a fresh
 * Main.BizTalkGroupBusinessService around the result and calls one instance method, or calls a
 * static method of that class with the settings. The class has no fields, so no state is shared
 * between calls, and each instance serves exactly one call. Methods taking a request object differ
 * in whether they write the enriched settings back onto request.context before delegating.
 */
namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    using System.ComponentModel;
    using EntityObjects;
    using License;
    using System.Runtime.InteropServices;
    /// <summary>
    /// The attribute ties this type to RenreTroLicenseProvider. System.ComponentModel's
    /// LicenseManager reads it when a license is validated or created for the type, so the
    /// attribute alone performs no check when these static methods run.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkGroupBusinessService
    {
        /// <summary>
        /// Uses the overload that takes an environment id string. The enriched settings go only to
        /// the constructor, so the new service instance carries the environment for this single
        /// call and is then discarded.
        /// </summary>
        public static GetBizTalkServerListResponse GetBizTalkServerList(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetServerList();
        }

        /// <summary>
        /// The server name is forwarded unchanged, so how an empty, null or differently cased name
        /// is matched is decided by the Main service, not here.
        /// </summary>
        public static GetBizTalkServerResponse GetBizTalkServer(string environmentId, string biztalkServerName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkServer(biztalkServerName);
        }

        /// <summary>
        /// The SQL instance name picks an instance within the resolved environment; it does not
        /// select the environment, which comes only from environmentId.
        /// </summary>
        public static GetSqlJobsResponse GetSqlJobs(string environmentId, string sqlInstanceName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSqlJobs(sqlInstanceName);
        }

        /// <summary>
        /// jobId carries [Optional] from System.Runtime.InteropServices, so callers may omit it.
        /// maxMatches is forwarded without any range check, so zero or negative values reach
        /// GetSqlJobsHistory as given.
        /// </summary>
        public static GetSqlJobsHistoryResponse GetSqlJobsHistory(string environmentId, string sqlInstanceName, int maxMatches, [Optional] string jobId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSqlJobsHistory(sqlInstanceName, maxMatches, jobId);
        }

        /// <summary>
        /// Re-resolves settings from request.context.environmentSettings.id and gives them only to
        /// the constructor. The request itself goes to ManageSqlJobs unchanged, so its
        /// environmentSettings still holds the object the caller sent. A null request, context or
        /// environmentSettings throws NullReferenceException before any work starts.
        /// </summary>
        public static ManageSqlJobsResponse ManageSqlJobs(ManageSqlJobsRequest request)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id)).ManageSqlJobs(request);
        }

        /// <summary>
        /// Physical names, physical servers and instances are three separate calls on the Main
        /// service, each on its own freshly built instance.
        /// </summary>
        public static GetSqlServerPhysicalNamesResponse GetSqlServerPhysicalNames(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSqlServerPhysicalNames();
        }

        public static GetPhysicalSqlServersResponse GetPhysicalSqlServers(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPhysicalSqlServers();
        }

        /// <summary>
        /// Single physical server looked up by name within the resolved environment.
        /// </summary>
        public static GetPhysicalSqlServerResponse GetPhysicalSqlServer(string environmentId, string sqlPhysicalServerName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPhysicalSqlServer(sqlPhysicalServerName);
        }

        public static GetSqlServerInstancesResponse GetSqlServerInstances(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSqlServerInstances();
        }

        /// <summary>
        /// Single SQL Server instance looked up by name, following the same pattern as the list
        /// call above it.
        /// </summary>
        public static GetSqlServerInstanceResponse GetSqlServerInstance(string environmentId, string sqlServerInstanceName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSqlServerInstance(sqlServerInstanceName);
        }

        /// <summary>
        /// Shares GetBizTalkHostsResponse with GetBizTalkHosts below. The only difference is the
        /// boolean argument: false here, true there.
        /// </summary>
        public static GetBizTalkHostsResponse GetBizTalkHostsMinimal(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkHostsResponse(false);
        }

        public static GetBizTalkHostsResponse GetBizTalkHosts(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkHostsResponse(true);
        }

        /// <summary>
        /// Single host by name. The response type differs from the list call, so callers get
        /// GetBizTalkHostResponse rather than a one-item list.
        /// </summary>
        public static GetBizTalkHostResponse GetBizTalkHost(string environmentId, string hostName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkHostResponse(hostName);
        }

        /// <summary>
        /// Uses the overload that takes the settings object. Its result overwrites
        /// request.context.environmentSettings, so the caller's request object is changed in place.
        /// </summary>
        public static ExecuteBizTalkHostOperationResponse ExecuteBizTalkHostOperation(ExecuteBizTalkHostOperationRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            // The same enriched object is read back for the constructor. The assignment above must
            // come first; otherwise the constructor would get the settings as the caller sent
            // them.
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).ExecuteBizTalkHostOperation(request.hostNames, request.operation);
        }

        /// <summary>
        /// Both filterName and the BizTalkHostInstanceFilter value are forwarded as given; how they
        /// combine is up to GetBizTalkHostInstanceByFilter.
        /// </summary>
        public static GetBizTalkHostInstancesResponse GetBizTalkHostInstanceByFilter(string environmentId, string filterName, BizTalkHostInstanceFilter filter)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkHostInstanceByFilter(filterName, filter);
        }

        /// <summary>
        /// A single host instance is addressed by the pair of BizTalk server name and host name,
        /// both taken from the request after its settings are written back.
        /// </summary>
        public static ExecuteBizTalkHostInstanceOperationResponse ExecuteBizTalkHostInstanceOperation(ExecuteBizTalkHostInstanceOperationRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).ExecuteBizTalkHostInstanceOperation(request.biztalkServerName, request.hostName, request.operation);
        }

        /// <summary>
        /// Bulk variant: one operation is applied to the whole request.hostInstances collection in
        /// a single call instead of one call per instance.
        /// </summary>
        public static ExecuteBizTalkHostInstanceOperationBulkResponse ExecuteBizTalkHostInstanceOperationBulk(ExecuteBizTalkHostInstanceOperationBulkRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).ExecuteBizTalkHostInstanceOperationBulk(request.hostInstances, request.operation);
        }

        /// <summary>
        /// Adapter settings for the whole environment; the method below narrows this to one adapter
        /// by name.
        /// </summary>
        public static GetBizTalkAdapterSettingsResponse GetBizTalkAdapterSettings(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkAdapterSettings();
        }

        public static GetBizTalkAdapterSettingResponse GetBizTalkAdapterSetting(string environmentId, string adapterName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkAdapterSetting(adapterName);
        }

        /// <summary>
        /// Names only; GetBizTalkApplication below returns one application's details by name.
        /// </summary>
        public static GetBizTalkApplicationNamesResponse GetBizTalkApplicationNames(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkApplicationNames();
        }

        public static GetBizTalkApplicationResponse GetBizTalkApplication(string environmentId, string applicationName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkApplication(applicationName);
        }

        /// <summary>
        /// The plain list and the monitoring list return the same response type,
        /// GetBizTalkApplicationsListResponse, but call different methods on the Main service.
        /// </summary>
        public static GetBizTalkApplicationsListResponse GetBizTalkApplicationsList(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkApplicationsList();
        }

        public static GetBizTalkApplicationsListResponse GetBizTalkApplicationsListForMonitoring(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkApplicationsListForMonitoring();
        }

        public static GetMessageBoxDatabasesResponse GetMessageBoxDatabases(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetMessageBoxDatabases();
        }

        /// <summary>
        /// Uses the per-environment instance path like the surrounding methods, with no arguments
        /// besides the resolved settings.
        /// </summary>
        public static GetPlatformSettingsStatisticsResponse GetPlatformSettingsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetPlatformSettingsStatistics();
        }

        /// <summary>
        /// NT services are listed per server name inside the environment.
        /// </summary>
        public static GetNTServicesResponse GetNTServices(string environmentId, string serverName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetNTServices(serverName);
        }

        /// <summary>
        /// Although it fetches one named service, it returns the list-shaped GetNTServicesResponse,
        /// the same type as GetNTServices.
        /// </summary>
        public static GetNTServicesResponse GetNTService(string environmentId, string serverName, string ntServiceName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetNTService(serverName, ntServiceName);
        }

        /// <summary>
        /// Same pattern as ManageSqlJobs: settings are re-resolved from the id for the constructor
        /// only. The request passes through with its original environmentSettings left in place.
        /// </summary>
        public static ManageNTServicesResponse ManageNTServices(ManageNTServicesRequest request)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id)).ManageNTServices(request);
        }

        /// <summary>
        /// Send ports, receive ports and orchestrations come in two forms each: filtered by
        /// hostName here and below, or the Basic variants that take only the environment.
        /// </summary>
        public static GetSendPortsResponse GetSendPorts(string environmentId, string hostName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSendPorts(hostName);
        }

        public static GetReceivePortsResponse GetReceivePorts(string environmentId, string hostName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetReceivePorts(hostName);
        }

        public static GetOrchestrationsResponse GetOrchestrations(string environmentId, string hostName)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetOrchestrations(hostName);
        }

        /// <summary>
        /// Basic variant with no host filter; its response type matches GetSendPorts.
        /// </summary>
        public static GetSendPortsResponse GetSendPortsBasic(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSendPortsBasic();
        }

        public static GetReceivePortsResponse GetReceivePortsBasic(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetReceivePortsBasic();
        }

        public static GetOrchestrationsResponse GetOrchestrationsBasic(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetOrchestrationsBasic();
        }

        /// <summary>
        /// Topology, group statistics, general data, databases and NT groups each take only the
        /// environment id and follow the same instance pattern.
        /// </summary>
        public static GetTopologyResponse GetTopology(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetTopology();
        }

        public static GetBizTalkGroupStatisticsResponse GetBizTalkGroupStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkGroupStatistics();
        }

        public static GetBizTalkGroupGeneralResponse GetBizTalkGeneral(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkGeneral();
        }

        public static GetBizTalkGroupDatabasesResponse GetBizTalkDatabases(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkDatabases();
        }

        public static GetUserNTGroupsResponse GetUserNTGroups(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetUserNTGroups();
        }

        /// <summary>
        /// Static path: no Main instance is created. The enriched settings are passed as the first
        /// argument together with applicationName and level.
        /// </summary>
        public static GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(string environmentId, string applicationName, SuspendedInstancesLevel level)
        {
            return Main.BizTalkGroupBusinessService.GetSuspendedInstancesCount(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), applicationName, level);
        }

        /// <summary>
        /// Static call with the enriched settings as the only argument.
        /// </summary>
        public static GetDocSpecPropertyNamesResponse GetDocSpecPropertyNames(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetDocSpecPropertyNames(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// Governance audit methods write the enriched settings back onto the request first. They
        /// then forward filter, rowPerPage and pageNumber unvalidated, so paging limits and zero or
        /// negative values are handled by the Main service.
        /// </summary>
        public static GetHostInstanceAuditDataResponse GetHostInstanceAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetHostInstanceAuditData(request.filter, request.rowPerPage, request.pageNumber);
        }

        /// <summary>
        /// Server audit data, with the same write-back and paging forwarding as the host instance
        /// audit method above.
        /// </summary>
        public static GetServerAuditDataResponse GetServerAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetServerAuditData(request.filter, request.rowPerPage, request.pageNumber);
        }

        public static GetApplicationAuditDataResponse GetApplicationAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetApplicationAuditData(request.filter, request.rowPerPage, request.pageNumber);
        }

        /// <summary>
        /// Tracking manager audit data, same write-back and paging pattern.
        /// </summary>
        public static GetTrackingManagerAuditDataResponse GetTrackingManagerAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetTrackingManagerAuditData(request.filter, request.rowPerPage, request.pageNumber);
        }

        /// <summary>
        /// Despite the Audit in its name, this returns GetLogicAppsDataResponse from
        /// GetLogicAppsAuditData, using the same paging arguments.
        /// </summary>
        public static GetLogicAppsDataResponse GetLogicAppsAuditData(GetGovernanceAuditDataRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetLogicAppsAuditData(request.filter, request.rowPerPage, request.pageNumber);
        }
        /// <summary>
        /// Resolves settings from the id into a local variable instead of writing them back.
        /// request.context.environmentSettings keeps the caller's original value.
        /// </summary>
        public static GetAuditArtifactsCountResponse GetAuditArtifactsCount(GetAuditArtifactsCountRequest request)
        {
            var environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings.id);
            // The same enriched object is passed both to the constructor and as the first
            // argument, along with auditType and filter.
            return new Main.BizTalkGroupBusinessService(environmentSettings).GetAuditArtifactsCount(environmentSettings, request.auditType, request.filter);
        }
        /// <summary>
        /// The method is named GetGovernanceAuditData but delegates to
        /// GetGovernanceAuditActivityHistoryData.
        /// </summary>
        public static GetGovernanceAuditActivityHistoryResponse GetGovernanceAuditData(GetGovernanceAuditActivityHistoryRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            // Because the write-back happens first, the environment id passed here comes from the
            // enriched settings, not from the caller's original object. activityId, auditGroup and
            // fromDateTime are forwarded unchanged.
            return new Main.BizTalkGroupBusinessService(request.context.environmentSettings).GetGovernanceAuditActivityHistoryData(request.context.environmentSettings.id, request.activityId, request.auditGroup, request.fromDateTime);
        }

        /// <summary>
        /// BHM report methods all use static calls on the Main service with the enriched settings
        /// as the first argument.
        /// </summary>
        public static GetBHMReportResponse GetBHMReport(string environmentId, string reportId)
        {
            return Main.BizTalkGroupBusinessService.GetBHMReport(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), reportId);
        }

        public static GetBHMReportListResponse GetBHMProfilesAndReportList(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetBHMProfilesAndReportList(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetBHMLastReportResponse GetBHMLastReport(string environmentId, string profileId)
        {
            return Main.BizTalkGroupBusinessService.GetBHMLastReport(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), profileId);
        }

        /// <summary>
        /// Needs both a profile id and a query report id; both are forwarded as strings without
        /// checks.
        /// </summary>
        public static GetBHMQueryReportResponse GetBHMQueryReport(string environmentId, string profileId, string queryReportId)
        {
            return Main.BizTalkGroupBusinessService.GetBHMQueryReport(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), profileId, queryReportId);
        }

        /// <summary>
        /// Returns the general BizTalkGroupServiceResponse rather than a dedicated response type.
        /// </summary>
        public static BizTalkGroupServiceResponse RunBHMNow(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.RunBHMNow(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// The response type name GetAllScheduledBHMProfilesReponse is used exactly as declared.
        /// </summary>
        public static GetAllScheduledBHMProfilesReponse GetScheduledBHMProfiles(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetScheduledBHMProfiles(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetCustomSQLQueryNamesResponse GetCustomSQLQueryNames(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetCustomSQLQueryNames(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// Custom SQL methods pass the whole request as the only argument. The write-back onto
        /// request.context is therefore how the enriched settings reach the static method; dropping
        /// it would leave the settings as the caller sent them.
        /// </summary>
        public static ExecuteCustomSQLQueryResponse ExecuteCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.ExecuteCustomSQLQuery(request);
        }

        /// <summary>
        /// Validation takes the same ExecuteCustomSQLQueryRequest as execution, but returns the
        /// general BizTalkGroupServiceResponse.
        /// </summary>
        public static BizTalkGroupServiceResponse ValidateCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.ValidateCustomSQLQuery(request);
        }
        /// <summary>
        /// Same write-back-then-pass-request pattern as the execute and validate methods.
        /// </summary>
        public static ManageCustomSQLQueryResponse ManageCustomSQLQuery(ManageCustomSQLQueryRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.ManageCustomSQLQuery(request);
        }

        /// <summary>
        /// Deletes custom SQL queries. The whole request, with its enriched settings written back,
        /// is passed on.
        /// </summary>
        public static DeleteCustomSQLQueryResponse DeleteCustomSQLQueries(DeleteCustomSQLQueryRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.DeleteCustomSQLQueries(request);
        }

        /// <summary>
        /// Standby SQL instance and backup health reads are static calls that take only the
        /// enriched settings.
        /// </summary>
        public static GetConfiguredStandbySQLInstanceResponse GetConfiguredStandbySQLInstance(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetConfiguredStandbySQLInstance(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetLiveBackupHealthDetailsResponse GetLiveBackupHealthDetails(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetLiveBackupHealthDetails(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        public static GetStandByBackupHealthDetailsResponse GetStandByBackupHealthDetails(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetStandByBackupHealthDetails(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// Reads the backup job configuration; the matching update method further below takes the
        /// whole request.
        /// </summary>
        public static GetBackupJobConfigurationResponse GetBackupJobConfiguration(string environmentId)
        {
            return Main.BizTalkGroupBusinessService.GetBackupJobConfiguration(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
        }

        /// <summary>
        /// After the write-back, the settings and standbySqlInstanceName are passed as separate
        /// arguments rather than as the whole request. The instance name is forwarded without
        /// checks.
        /// </summary>
        public static BizTalkGroupServiceResponse UpdateConfiguredStandbySQLInstance(UpdateConfiguredStandbySQLInstanceRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.UpdateConfiguredStandbySQLInstance(request.context.environmentSettings, request.standbySqlInstanceName);
        }

        /// <summary>
        /// Unlike the standby update, this passes the whole request after the write-back, so the
        /// enriched settings travel inside it.
        /// </summary>
        public static UpdateBackupJobConfigurationResponse UpdateBackupJobConfiguration(UpdateBackupJobConfigurationRequest request)
        {
            request.context.environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            return Main.BizTalkGroupBusinessService.UpdateBackupJobConfiguration(request);
        }

        /// <summary>
        /// Statistics endpoints for send ports, receive locations, orchestrations, applications and
        /// hosts each build a fresh Main instance from the environment id.
        /// </summary>
        public static GetSendPortsStatisticsResponse GetSendPortsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetSendPortsStatistics();
        }

        public static GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetReceiveLocationsStatistics();
        }

        public static GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetOrchestrationsStatistics();
        }

        public static GetBizTalkApplicationsStatisticsResponse GetBizTalkApplicationsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkApplicationsStatistics();
        }

        /// <summary>
        /// Last statistics endpoint; like the rest, it returns whatever the Main service produces
        /// without changing it.
        /// </summary>
        public static GetBizTalkHostsStatisticsResponse GetBizTalkHostsStatistics(string environmentId)
        {
            return new Main.BizTalkGroupBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBizTalkHostsStatistics();
        }
    }
}
