/*
 * Exposes the read and management operations of one BizTalk group to callers. Every public method
 * first passes its settings and an operation code to
 * ApiSecurityHelper.ValidateApiOperationAuthorization, and only then reads or changes anything, so
 * a failed check stops the call before any side effect. Instance methods work on the settings
 * given to the constructor, while the static methods take settings, or a request carrying them in
 * its context, on each call. Reads go out to the WMI, ExplorerOM, registry and database managers,
 * and results are wrapped in response objects whose success is always set to true, so failures
 * reach the caller only as exceptions. The private helpers at the end build the server, SQL
 * instance, statistics and host details that several public methods share, and they run host
 * instance operations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.Managers.Wmi;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using DbEnvironment = Zalvofen.RenreTro.BusinessService.Managers.Database.Environment;
using WmiEnvironment = Zalvofen.RenreTro.BusinessService.Managers.Wmi.Environment;
using RegistryEnvironment = Zalvofen.RenreTro.BusinessService.Managers.Registry.Environment;
using OrchestrationStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus;
using PortStatus = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The BizTalk group of one environment: servers, SQL instances and jobs, hosts and host
    /// instances, adapters, message boxes, NT services, statistics, audit data, BizTalk Health
    /// Monitor reports, custom SQL queries and backup/DR. Every operation checks the caller's
    /// roles and licence first (ApiSecurityHelper) and then reads the group through the
    /// WMI, ExplorerOM and database managers.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class BizTalkGroupBusinessService
    {
        /// <summary>
        /// Database named for the instance-level queries, such as physical server name, product
        /// info and cluster state, which are read per SQL instance rather than from a BizTalk
        /// database.
        /// </summary>
        private const string MasterDb = "master";
        /// <summary>
        /// Database of the connection string used for job updates. The update statement itself
        /// names msdb.dbo in full, so this only sets the connection's context.
        /// </summary>
        private const string MsdbDb = "msdb";

        /// <summary>
        /// Environment of the instance methods, fixed at construction. The static methods ignore it
        /// and use the settings they are handed, so an instance call and a static call can act on
        /// different environments.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        /// <summary>
        /// Constructor for executing the methods coresponding to the environment selected in UI
        /// </summary>
        public BizTalkGroupBusinessService(BizTalkEnvironmentSetting settings)
        {
            // Stored as given and never replaced, so one service object always serves the
            // environment it was built with.
            this.settings = settings;
        }

        #region Servers and SQL

        /// <summary>
        /// Builds two lists: BizTalk server names from the group settings, and SQL servers built
        /// from every instance the management database names, with one entry per physical or
        /// virtual server.
        /// </summary>
        public GetBizTalkServerListResponse GetServerList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkServerList);

            // A clustered instance is listed by its virtual server name, with the node it runs on as
            // active and the other possible owners as passive nodes.
            var sqlServers = new SQLServerNodeNames();
            foreach (var instance in new BizTalkMgmtDb(settings).GetSqlServerInstanceNames())
            {
                // Name of the machine the instance runs on, read through master. For a clustered
                // instance this becomes activeServerName, the node it is on now.
                var physicalName = DbEnvironment.GetPhysicalServerName(instance, MasterDb);
                // Strips the instance part and any port. "SQLCLUS\INST1,1433" splits at the
                // backslash to "SQLCLUS", and "SQLCLUS,1433" splits at the comma to "SQLCLUS".
                var virtualName = instance.Split('\\')[0].Split(',')[0];
                var isClustered = DbEnvironment.GetIsClustered(instance, MasterDb) == ChoiceYesNoUnknown.YES;
                var node = new SQLServerNodeName { serverName = isClustered ? virtualName : physicalName, isClustered = isClustered, activeServerName = physicalName };
                // Two instances on the same server or cluster give the same serverName, so only
                // the first is kept, compared case-insensitively. The check comes before the node
                // lookup, so a duplicate costs no WMI call.
                if (sqlServers.Any(s => string.Equals(s.serverName, node.serverName, StringComparison.OrdinalIgnoreCase))) continue;
                if (isClustered)
                {
                    // Asks WMI for the cluster's nodes through the active node and the virtual
                    // name. A null result leaves passiveServerName unset.
                    var nodes = WmiEnvironment.GetPhysicalNodes(physicalName, virtualName);
                    if (nodes != null)
                    {
                        // Joins every node except the active one with commas. Nodes NODE1, NODE2
                        // and NODE3 with NODE1 active give "NODE2,NODE3"; the comparison ignores
                        // case.
                        node.passiveServerName = string.Join(",", nodes.Where(n => !string.Equals(n, physicalName, StringComparison.OrdinalIgnoreCase)));
                    }
                }
                sqlServers.Add(node);
            }

            // BizTalk servers carry only their names here; GetBizTalkServer and GetTopology fill
            // in the details.
            return new GetBizTalkServerListResponse
            {
                success = true,
                biztalkServers = new BizTalkServers { servers = new BizTalkGroupSettings(settings).GetBizTalkServerNames().Select(name => new BizTalkServer { name = name }).ToList() },
                sqlServers = sqlServers
            };
        }

        /// <summary>
        /// The name is not checked against the group. The result holds whatever the WMI and
        /// registry reads return for that name, and only the host instances whose serverName
        /// matches it.
        /// </summary>
        public GetBizTalkServerResponse GetBizTalkServer(string biztalkServerName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkServer);

            return new GetBizTalkServerResponse { success = true, biztalkServer = ReadBizTalkServer(biztalkServerName) };
        }

        public GetSqlJobsResponse GetSqlJobs(string sqlInstanceName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSqlJobs);

            // Jobs are read from the instance the caller names, not from one taken from the
            // settings.
            return new GetSqlJobsResponse { success = true, sqlJobs = DbEnvironment.GetSqlJobs(sqlInstanceName) };
        }

        /// <summary>
        /// A null jobId lists the history of every job.
        /// </summary>
        public GetSqlJobsHistoryResponse GetSqlJobsHistory(string sqlInstanceName, int maxMatches, string jobId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSqlJobsHistory);

            // maxMatches and jobId pass unchanged to the history query.
            return new GetSqlJobsHistoryResponse { success = true, sqlJobsHistory = DbEnvironment.GetSqlJobsHistory(sqlInstanceName, maxMatches, jobId) };
        }

        /// <summary>
        /// Enables or disables each job of the request as its enabled flag says, then returns the
        /// jobs as they are now.
        /// </summary>
        public ManageSqlJobsResponse ManageSqlJobs(ManageSqlJobsRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ManageSQLJobs);

            // One manager and one connection string serve every job update in the loop.
            var dbManager = new DatabaseManager();
            var connectionString = dbManager.ConstructConnectionString(request.sqlInstanceName, MsdbDb);
            // A null job list updates nothing but still returns the instance's current jobs.
            foreach (var job in request.sqlJobs ?? new SqlJobs())
            {
                // Each job is a separate statement. If one throws, the jobs before it stay changed
                // and the rest are not attempted.
                var command = new SqlCommand("EXEC msdb.dbo.sp_update_job @job_id = @jobId, @enabled = @enabled");
                // jobId must be GUID text. For any other text, new Guid throws a FormatException
                // before that job's statement runs.
                command.Parameters.AddWithValue("@jobId", new Guid(job.jobId));
                // The boolean flag becomes 1 or 0 for the procedure's @enabled parameter.
                command.Parameters.AddWithValue("@enabled", job.enabled ? 1 : 0);
                dbManager.ExecuteNonQuery(connectionString, command);
            }

            // Reads the jobs again after all updates, so the response shows what the server now
            // reports rather than echoing the request.
            return new ManageSqlJobsResponse { success = true, sqlJobs = DbEnvironment.GetSqlJobs(request.sqlInstanceName) };
        }

        public GetSqlServerPhysicalNamesResponse GetSqlServerPhysicalNames()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSqlServerPhysicalNames);

            var names = new StringList();
            // Names only, taken from the group settings; unlike GetPhysicalSqlServers, no WMI or
            // instance query is made.
            names.AddRange(new BizTalkGroupSettings(settings).GetSqlServerPhysicalNames());
            return new GetSqlServerPhysicalNamesResponse { success = true, sqlServerPhysicalNames = names };
        }

        public GetPhysicalSqlServersResponse GetPhysicalSqlServers()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetPhysicalSqlServers);

            // Each physical server comes with its OS, hardware and SQL instances, grouped as
            // ReadPhysicalSqlServers describes.
            return new GetPhysicalSqlServersResponse { success = true, physicalSqlServers = ReadPhysicalSqlServers() };
        }

        public GetPhysicalSqlServerResponse GetPhysicalSqlServer(string sqlPhysicalServerName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetPhysicalSqlServer);

            var instances = new SqlServerInstances();
            // Reads every SQL instance of the group, each with its own queries, and keeps those
            // whose physical server matches case-insensitively. An unknown name yields an empty
            // instance list, while the OS and hardware reads still target that name.
            instances.AddRange(ReadSqlServerInstances().Where(i => string.Equals(i.physicalServerName, sqlPhysicalServerName, StringComparison.OrdinalIgnoreCase)));
            return new GetPhysicalSqlServerResponse { success = true, physicalSqlServer = ReadPhysicalSqlServer(sqlPhysicalServerName, instances) };
        }

        public GetSqlServerInstancesResponse GetSqlServerInstances()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSqlServerInstances);

            // Every instance named by the management database, each read in full through
            // ReadSqlServerInstance.
            return new GetSqlServerInstancesResponse { success = true, sqlServerInstances = ReadSqlServerInstances() };
        }

        public GetSqlServerInstanceResponse GetSqlServerInstance(string sqlServerInstanceName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSqlServerInstance);

            // The instance name is used as given and need not belong to the group.
            return new GetSqlServerInstanceResponse { success = true, sqlServerInstance = ReadSqlServerInstance(sqlServerInstanceName) };
        }

        #endregion

        #region Hosts and host instances

        /// <summary>
        /// includeDetails adds each host's instances and whether it runs orchestrations, receive
        /// handlers and send handlers; without it only the host settings are read.
        /// </summary>
        public GetBizTalkHostsResponse GetBizTalkHostsResponse(bool includeDetails)
        {
            // The detailed and minimal reads are authorized as different operations, so a caller
            // may be allowed only the minimal list.
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, includeDetails ? BizTalkGroupServiceOperation.GetBizTalkHosts : BizTalkGroupServiceOperation.GetBizTalkHostsMinimal);

            var hosts = new BizTalkGroupSettings(settings).GetBizTalkHosts();
            if (includeDetails)
            {
                // Sets instances and handler and orchestration flags in place on the host objects
                // just read.
                AddHostDetails(hosts);
            }
            return new GetBizTalkHostsResponse { success = true, biztalkHosts = hosts };
        }

        public GetBizTalkHostResponse GetBizTalkHostResponse(string hostName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkHost);

            var hosts = new BizTalkHosts();
            // Filters the full host list rather than asking for a single host. No match leaves the
            // list empty, AddHostDetails returns at once, and the response holds a null host.
            hosts.AddRange(new BizTalkGroupSettings(settings).GetBizTalkHosts().Where(h => string.Equals(h.name, hostName, StringComparison.OrdinalIgnoreCase)));
            AddHostDetails(hosts);
            return new GetBizTalkHostResponse { success = true, biztalkHost = hosts.FirstOrDefault() };
        }

        public ExecuteBizTalkHostOperationResponse ExecuteBizTalkHostOperation(StringList hostNames, BizTalkHostOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ExecuteBizTalkHostOperation);

            var wmiBizTalkHost = new WmiBizTalkHost(settings);
            // Any operation other than Stop starts the hosts.
            if (operation == BizTalkHostOperation.Stop)
            {
                wmiBizTalkHost.StopHosts(hostNames);
            }
            else
            {
                wmiBizTalkHost.StartHosts(hostNames);
            }
            // The response repeats the requested names and operation; it does not report what each
            // host did.
            return new ExecuteBizTalkHostOperationResponse { success = true, hostNames = hostNames, bizTalkHostOperation = operation };
        }

        /// <summary>
        /// filterName is the server, host or application name that the filter kind asks for; All
        /// ignores it.
        /// </summary>
        public GetBizTalkHostInstancesResponse GetBizTalkHostInstanceByFilter(string filterName, BizTalkHostInstanceFilter filter)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkHostInstanceByFilter);

            // Starts from every host instance of the group. Each case narrows it lazily, and
            // AddRange below runs the filter.
            IEnumerable<BizTalkHostInstance> hostInstances = BizTalkGeneral.GetBizTalkHostInstances(settings);
            switch (filter)
            {
                case BizTalkHostInstanceFilter.ByServer:
                    // Server and host names compare case-insensitively.
                    hostInstances = hostInstances.Where(h => string.Equals(h.serverName, filterName, StringComparison.OrdinalIgnoreCase));
                    break;
                case BizTalkHostInstanceFilter.ByHost:
                    hostInstances = hostInstances.Where(h => string.Equals(h.hostName, filterName, StringComparison.OrdinalIgnoreCase));
                    break;
                case BizTalkHostInstanceFilter.ByApplication:
                    // Maps the application to the names of the hosts its artifacts use, then keeps
                    // the instances of those hosts. A filter value with no case, such as All,
                    // falls through the switch and leaves the list unfiltered.
                    var hostNames = new ExplorerOMManager(settings).GetHostNames(filterName);
                    hostInstances = hostInstances.Where(h => hostNames.Contains(h.hostName, StringComparer.OrdinalIgnoreCase));
                    break;
            }
            var result = new BizTalkHostInstances();
            result.AddRange(hostInstances);
            return new GetBizTalkHostInstancesResponse { success = true, hostInstances = result };
        }

        public ExecuteBizTalkHostInstanceOperationResponse ExecuteBizTalkHostInstanceOperation(string biztalkServerName, string hostName, BizTalkHostInstanceOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ExecuteBizTalkHostInstanceOperation);

            // Does the WMI work and the audit for one server and host pair, as the helper
            // describes.
            ExecuteHostInstanceOperation(biztalkServerName, hostName, operation);
            return new ExecuteBizTalkHostInstanceOperationResponse { success = true, serverName = biztalkServerName, hostName = hostName, bizTalkHostInstanceOperation = operation };
        }

        public ExecuteBizTalkHostInstanceOperationBulkResponse ExecuteBizTalkHostInstanceOperationBulk(BizTalkHostInstances hostInstances, BizTalkHostInstanceOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ExecuteBizTalkHostInstanceOperationBulk);

            // Instances are handled one after another. An exception stops the loop, leaving
            // earlier instances changed and audited and later ones untouched.
            foreach (var hostInstance in hostInstances)
            {
                ExecuteHostInstanceOperation(hostInstance.serverName, hostInstance.hostName, operation);
            }
            return new ExecuteBizTalkHostInstanceOperationBulkResponse { success = true, hostInstances = hostInstances, bizTalkHostInstanceOperation = operation };
        }

        #endregion

        #region Adapters, applications, message boxes

        public GetBizTalkAdapterSettingsResponse GetBizTalkAdapterSettings()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkAdapterSettings);

            // Every adapter with its settings, read through WMI.
            return new GetBizTalkAdapterSettingsResponse { success = true, adapterSettings = new Managers.Wmi.BizTalkAdapterSetting(settings).GetBizTalkAdapterSettings() };
        }

        public GetBizTalkAdapterSettingResponse GetBizTalkAdapterSetting(string adapterName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkAdapterSetting);

            // Reads all adapter settings and picks the first whose name matches
            // case-insensitively. No match gives a null adapterSetting with success still true.
            var adapterSetting = new Managers.Wmi.BizTalkAdapterSetting(settings).GetBizTalkAdapterSettings()
                .FirstOrDefault(a => string.Equals(a.name, adapterName, StringComparison.OrdinalIgnoreCase));
            return new GetBizTalkAdapterSettingResponse { success = true, adapterSetting = adapterSetting };
        }

        /// <summary>
        /// Only the applications the caller's user access policy grants (all for a super user).
        /// </summary>
        public GetBizTalkApplicationNamesResponse GetBizTalkApplicationNames()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkApplicationNames);

            // Null means no restriction, so every name passes the filter below.
            var accessibleApplicationNames = GetAccessibleApplicationNames();
            var names = new StringList();
            // List.Contains compares names exactly and case-sensitively, unlike the host and
            // adapter lookups in this class.
            names.AddRange(new ExplorerOMManager(settings).GetBizTalkApplicationNames().Where(name => accessibleApplicationNames == null || accessibleApplicationNames.Contains(name)));
            return new GetBizTalkApplicationNamesResponse { success = true, applicationNames = names };
        }

        public GetBizTalkApplicationResponse GetBizTalkApplication(string applicationName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkApplication);

            var accessibleApplicationNames = GetAccessibleApplicationNames();
            // Checked before any ExplorerOM read, so a denied application is never loaded.
            if (accessibleApplicationNames != null && !accessibleApplicationNames.Contains(applicationName))
            {
                throw new UnauthorizedAccessException(string.Format("The user access policy does not grant the application {0}.", applicationName));
            }
            return new GetBizTalkApplicationResponse { success = true, application = new ExplorerOMManager(settings).GetBizTalkApplication(applicationName) };
        }

        /// <summary>
        /// Only the applications the caller's user access policy grants (all for a super user).
        /// </summary>
        public GetBizTalkApplicationsListResponse GetBizTalkApplicationsList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkApplicationsList);

            var accessibleApplicationNames = GetAccessibleApplicationNames();
            var applications = new BizTalkApplicationCollection();
            // Uses the same policy filter as GetBizTalkApplicationNames, but applied to the full
            // application objects from the group settings.
            applications.AddRange(new BizTalkGroupSettings(settings).GetBizTalkApplicationsList().Where(a => accessibleApplicationNames == null || accessibleApplicationNames.Contains(a.name)));
            return new GetBizTalkApplicationsListResponse { success = true, applications = applications };
        }

        /// <summary>
        /// Every application of the group, whatever the caller's user access policy, for choosing
        /// what to monitor.
        /// </summary>
        public GetBizTalkApplicationsListResponse GetBizTalkApplicationsListForMonitoring()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkApplicationsListForMonitoring);

            // Does not call GetAccessibleApplicationNames, so no user access policy is read.
            return new GetBizTalkApplicationsListResponse { success = true, applications = new BizTalkGroupSettings(settings).GetBizTalkApplicationsList() };
        }

        public GetMessageBoxDatabasesResponse GetMessageBoxDatabases()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetMessageBoxDatabases);

            // Every message box database of the group, the same list
            // ReadPlatformSettingsStatistics counts.
            return new GetMessageBoxDatabasesResponse { success = true, messageBoxDatabases = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings) };
        }

        public GetPlatformSettingsStatisticsResponse GetPlatformSettingsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetPlatformSettingsStatistics);

            // The same statistics GetBizTalkGroupStatistics embeds, on their own.
            return new GetPlatformSettingsStatisticsResponse { success = true, platformSettingsStatistics = ReadPlatformSettingsStatistics() };
        }

        #endregion

        #region NT services

        public GetNTServicesResponse GetNTServices(string serverName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetNTServices);

            // Services are read from the server the caller names.
            return new GetNTServicesResponse { success = true, ntServices = NTServicesHandler.GetNTServices(serverName) };
        }

        public GetNTServicesResponse GetNTService(string serverName, string ntServiceName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetNTService);

            // Returns the one service in the same list type that GetNTServices uses.
            return new GetNTServicesResponse { success = true, ntServices = NTServicesHandler.GetNTService(serverName, ntServiceName) };
        }

        /// <summary>
        /// Brings each service of the request to the state it names, audits each change and returns
        /// the services of the server as they are now.
        /// </summary>
        public ManageNTServicesResponse ManageNTServices(ManageNTServicesRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ManageNTServices);

            // Services are changed before any audit is written, so if the change throws, nothing
            // is audited.
            NTServicesHandler.ManageNTServices(request.ntServices, request.serverType, request.serverName, settings);
            var governanceHelper = new GovernanceHelper(settings);
            foreach (var ntService in request.ntServices)
            {
                // Writes one audit entry per requested service under the kind "NTService",
                // recording as text the state it was asked to reach.
                governanceHelper.AuditServerOperation(request.serverType, request.serverName, "NTService", ntService.name, ntService.state.ToString());
            }
            // Reads the server's services again, so the response shows their states after the
            // change.
            return new ManageNTServicesResponse { success = true, ntServices = NTServicesHandler.GetNTServices(request.serverName) };
        }

        #endregion

        #region Artifacts by host

        /// <summary>
        /// A null or empty hostName returns the send ports of every host.
        /// </summary>
        public GetSendPortsResponse GetSendPorts(string hostName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSendPorts);

            var sendPorts = new SendPortCollection();
            // A port matches when the send handler of either its primary or its secondary
            // transport runs in the host. A missing transport or handler yields a null host, which
            // IsHost rejects.
            sendPorts.AddRange(new BizTalkGroupSettings(settings).GetSendPorts().Where(sendPort => string.IsNullOrEmpty(hostName)
                || IsHost(sendPort.primaryTransport?.sendHandler?.host, hostName) || IsHost(sendPort.secondaryTransport?.sendHandler?.host, hostName)));
            return new GetSendPortsResponse { success = true, sendPorts = sendPorts };
        }

        /// <summary>
        /// A null or empty hostName returns the receive ports of every host; otherwise the ports with
        /// a receive location handled by that host.
        /// </summary>
        public GetReceivePortsResponse GetReceivePorts(string hostName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetReceivePorts);

            var receivePorts = new ReceivePortCollection();
            // A port with no receive locations never matches a named host.
            receivePorts.AddRange(new BizTalkGroupSettings(settings).GetReceivePorts().Where(receivePort => string.IsNullOrEmpty(hostName)
                || (receivePort.receiveLocations != null && receivePort.receiveLocations.Any(location => IsHost(location.receiveHandler?.host, hostName)))));
            return new GetReceivePortsResponse { success = true, receivePorts = receivePorts };
        }

        /// <summary>
        /// A null or empty hostName returns the orchestrations of every host.
        /// </summary>
        public GetOrchestrationsResponse GetOrchestrations(string hostName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetOrchestrations);

            var orchestrations = new OrchestrationCollection();
            // An orchestration with no host never matches a named host.
            orchestrations.AddRange(new BizTalkGroupSettings(settings).GetOrchestrations().Where(orchestration => string.IsNullOrEmpty(hostName) || IsHost(orchestration.host, hostName)));
            return new GetOrchestrationsResponse { success = true, orchestrations = orchestrations };
        }

        /// <summary>
        /// The basic variants apply no host filter. Send and receive ports come from the group
        /// settings, while basic orchestrations come from ExplorerOM.
        /// </summary>
        public GetSendPortsResponse GetSendPortsBasic()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSendPortsBasic);

            return new GetSendPortsResponse { success = true, sendPorts = new BizTalkGroupSettings(settings).GetSendPortsBasic() };
        }

        public GetReceivePortsResponse GetReceivePortsBasic()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetReceivePortsBasic);

            return new GetReceivePortsResponse { success = true, receivePorts = new BizTalkGroupSettings(settings).GetReceivePortsBasic() };
        }

        public GetOrchestrationsResponse GetOrchestrationsBasic()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetOrchestrationsBasic);

            return new GetOrchestrationsResponse { success = true, orchestrations = new ExplorerOMManager(settings).GetOrchestrationsBasic() };
        }

        #endregion

        #region Group

        public GetTopologyResponse GetTopology()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetTopology);

            // Each server is read in full through ReadBizTalkServer, which reads the group's host
            // instances again for every server, and SQL servers come through
            // ReadPhysicalSqlServers.
            var topology = new Topology
            {
                general = ReadBizTalkGeneral(),
                biztalkServers = new BizTalkServers { servers = new BizTalkGroupSettings(settings).GetBizTalkServerNames().Select(ReadBizTalkServer).ToList() },
                sqlServers = ReadPhysicalSqlServers()
            };
            return new GetTopologyResponse { success = true, topology = topology };
        }

        public GetBizTalkGroupStatisticsResponse GetBizTalkGroupStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkGroupStatistics);

            // The application list feeds both the count and the overall status below.
            var applications = new BizTalkGroupSettings(settings).GetBizTalkApplicationsList();
            string timeLastInstanceSuspended;
            // An empty application name counts suspended instances of every application across all
            // message boxes. The time of the last suspension comes back through the out parameter.
            var suspendedInstances = new BizTalkMgmtDb(settings).GetSuspendedInstancesCountInAllMessageBoxes(string.Empty, out timeLastInstanceSuspended);
            // overallBizTalkApplicationsStatus is true only when every application is Started or
            // NotApplicable. With no applications, All returns true.
            var statistics = new BizTalkGroupStatistics
            {
                numberOfBizTalkApplications = applications.Count,
                overallBizTalkApplicationsStatus = applications.All(a => a.status == ApplicationStatus.Started || a.status == ApplicationStatus.NotApplicable),
                numberOfSuspendedInstances = suspendedInstances,
                timeLastInstanceSuspended = timeLastInstanceSuspended,
                platformSettingsStatistics = ReadPlatformSettingsStatistics()
            };
            return new GetBizTalkGroupStatisticsResponse { success = true, statistics = statistics };
        }

        public GetBizTalkGroupGeneralResponse GetBizTalkGeneral()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkGeneral);

            // Same group facts that GetTopology puts in its general part.
            return new GetBizTalkGroupGeneralResponse { success = true, general = ReadBizTalkGeneral() };
        }

        /// <summary>
        /// Each database as "SQL instance\database name".
        /// </summary>
        public GetBizTalkGroupDatabasesResponse GetBizTalkDatabases()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkDatabases);

            // Every group database except the message boxes, each with its type and SQL instance.
            var databases = new BizTalkMgmtDb(settings).GetAllDatbasesExceptMsgBox();
            // Names the first database of a type as instance, backslash, database. Instance
            // "SQL01\BTS" with database "BizTalkMgmtDb" gives "SQL01\BTS\BizTalkMgmtDb"; a type
            // with no database gives null.
            Func<BizTalkDatabaseType, string> nameOf = type => databases.Where(d => d.biztalkDatabaseType == type).Select(d => d.sqlInstanceName + "\\" + d.name).FirstOrDefault();
            // Message boxes come from a separate read. The one flagged isMaster is kept, and if
            // none is flagged, masterMessageBox is null.
            var masterMessageBox = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings).FirstOrDefault(m => m.isMaster);

            var groupDatabases = new BizTalkGroupDatabases
            {
                management = nameOf(BizTalkDatabaseType.BizTalkMgmtDb),
                masterMessageBox = masterMessageBox == null ? null : masterMessageBox.sqlInstanceName + "\\" + masterMessageBox.name,
                tracking = nameOf(BizTalkDatabaseType.BizTalkDTADb),
                rulesEngine = nameOf(BizTalkDatabaseType.BizTalkRulesEngineDb),
                bamPrimaryImport = nameOf(BizTalkDatabaseType.BAMPrimaryImportDb),
                sso = nameOf(BizTalkDatabaseType.SSODb)
            };
            return new GetBizTalkGroupDatabasesResponse { success = true, databases = groupDatabases };
        }

        public GetUserNTGroupsResponse GetUserNTGroups()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetUserNTGroups);

            // Groups are resolved through IdentityHelper for this environment.
            return new GetUserNTGroupsResponse { success = true, userNTGroups = IdentityHelper.GetUserNTGroups(settings) };
        }

        /// <summary>
        /// Suspended instances of the request's application in all message boxes; a null or empty
        /// application name counts those of every application.
        /// </summary>
        public GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(GetSuspendedInstancesCountRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSuspendedInstancesCount);

            string timeLastInstanceSuspended;
            // Null becomes the empty string, the same value GetBizTalkGroupStatistics passes to
            // count across all applications.
            var applicationName = request.applicationName ?? string.Empty;
            var count = new BizTalkMgmtDb(settings).GetSuspendedInstancesCountInAllMessageBoxes(applicationName, out timeLastInstanceSuspended);
            return new GetSuspendedInstancesCountResponse { success = true, suspendedInstancesCount = count, timeLastInstanceSuspended = timeLastInstanceSuspended };
        }

        public static GetSuspendedInstancesCountResponse GetSuspendedInstancesCount(BizTalkEnvironmentSetting settings, string applicationName, SuspendedInstancesLevel level)
        {
            // Builds a short-lived service for the given settings, so this static entry goes
            // through the same authorization check as the instance method.
            return new BizTalkGroupBusinessService(settings).GetSuspendedInstancesCount(new GetSuspendedInstancesCountRequest { applicationName = applicationName, level = level });
        }

        /// <summary>
        /// The message types of the document specifications deployed in the group.
        /// </summary>
        public static GetDocSpecPropertyNamesResponse GetDocSpecPropertyNames(BizTalkEnvironmentSetting settings)
        {
            // Static, so it authorizes and queries with the settings argument.
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetDocSpecPropertyNames);

            var names = new StringList();
            // Queries the management database named in the settings. DISTINCT collapses message
            // types shared by several specifications; NOLOCK reads without waiting on locks, so
            // rows being changed at that moment may be seen.
            names.AddRange(new DatabaseManager().ExecuteSQLQueryToList(settings.mgmtDbSqlInstanceName, settings.mgmtDbName,
                "SELECT DISTINCT msgtype AS Name FROM bt_DocumentSpec WITH (NOLOCK) ORDER BY msgtype", "Name"));
            return new GetDocSpecPropertyNamesResponse { success = true, docSpecPropertyNames = names };
        }

        #endregion

        #region Audit

        public GetHostInstanceAuditDataResponse GetHostInstanceAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetHostInstanceAuditData);

            // Filter and paging values are passed through unchanged; rowPerPage and pageNumber are
            // not checked here.
            return new GetHostInstanceAuditDataResponse { success = true, hostInstanceAuditCollection = B360Database.GovernanceAuditDb.GetHostInstanceAuditData(settings, filter, rowPerPage, pageNumber) };
        }

        public GetServerAuditDataResponse GetServerAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetServerAuditData);

            // Same pass-through of filter and paging as the host instance audit, for server
            // operations.
            return new GetServerAuditDataResponse { success = true, serverAuditCollection = B360Database.GovernanceAuditDb.GetServerAuditData(settings, filter, rowPerPage, pageNumber) };
        }

        public GetApplicationAuditDataResponse GetApplicationAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetApplicationAuditData);

            // Same pass-through for application audit records.
            return new GetApplicationAuditDataResponse { success = true, applicationAuditCollection = B360Database.GovernanceAuditDb.GetApplicationAuditData(settings, filter, rowPerPage, pageNumber) };
        }

        public GetTrackingManagerAuditDataResponse GetTrackingManagerAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetTrackingManagerAuditData);

            // Same pass-through for tracking manager audit records.
            return new GetTrackingManagerAuditDataResponse { success = true, trackingManagerAuditCollection = B360Database.GovernanceAuditDb.GetTrackingManagerAuditData(settings, filter, rowPerPage, pageNumber) };
        }

        public GetLogicAppsDataResponse GetLogicAppsAuditData(CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetLogicAppsAuditData);

            // Same pass-through for logic apps audit records.
            return new GetLogicAppsDataResponse { success = true, logicAppsAuditCollection = B360Database.GovernanceAuditDb.GetLogicAppsAuditData(settings, filter, rowPerPage, pageNumber) };
        }

        public GetAuditArtifactsCountResponse GetAuditArtifactsCount(BizTalkEnvironmentSetting environmentSettings, GovernanceAuditType auditType, CompositeFilter filter)
        {
            // Authorizes and counts against the environmentSettings argument, not the service's
            // own settings.
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, BizTalkGroupServiceOperation.GetAuditArtifactsCount);

            return new GetAuditArtifactsCountResponse { success = true, artifactsCount = B360Database.GovernanceAuditDb.GetAuditArtifactsCount(auditType, environmentSettings, filter) };
        }

        public GetGovernanceAuditActivityHistoryResponse GetGovernanceAuditActivityHistoryData(string environmentId, string activityId, AuditGroup auditGroup, string fromDateTime)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetGovernanceAuditActivityHistoryData);

            // environmentId is used as given and is not taken from the service's settings; those
            // settings serve only the authorization check.
            return new GetGovernanceAuditActivityHistoryResponse
            {
                success = true,
                governanceAuditActivityCollection = B360Database.GovernanceAuditDb.GetGovernanceAuditActivityHistoryData(environmentId, activityId, auditGroup, fromDateTime)
            };
        }

        #endregion

        #region BizTalk Health Monitor

        public static GetBHMReportResponse GetBHMReport(BizTalkEnvironmentSetting settings, string reportId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBHMReport);

            // The report is looked up by its id within the given environment.
            return new GetBHMReportResponse { success = true, bhmReport = B360Database.BHMDb.GetBHMReport(settings, reportId) };
        }

        public static GetBHMReportListResponse GetBHMProfilesAndReportList(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBHMProfilesAndReportList);

            // isBHMScheduleExist is true exactly when GetBHMSchedule returns an object; the tool
            // directory comes from the admin store and does not depend on the environment.
            return new GetBHMReportListResponse
            {
                success = true,
                bhmToolDirectory = B360Database.AdminDb.GetMBVToolDirectory(),
                bhmProfilesAndReportList = B360Database.BHMDb.GetBHMProfilesAndReportList(settings),
                isBHMScheduleExist = B360Database.BHMDb.GetBHMSchedule(settings) != null
            };
        }

        public static GetBHMLastReportResponse GetBHMLastReport(BizTalkEnvironmentSetting settings, string profileId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBHMLastReport);

            // The last report is found by environment id and profile, and the server name comes
            // from GetLastBHMScheduleServerName for the same profile.
            return new GetBHMLastReportResponse
            {
                success = true,
                bhmReport = B360Database.BHMDb.GetBHMLastReport(settings.id, profileId),
                serverName = B360Database.BHMDb.GetLastBHMScheduleServerName(settings, profileId)
            };
        }

        public static GetBHMQueryReportResponse GetBHMQueryReport(BizTalkEnvironmentSetting settings, string profileId, string queryReportId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBHMQueryReport);

            var queryReport = B360Database.BHMDb.GetBHMQueryReport(settings, profileId, queryReportId);
            // A missing query report gives null; otherwise the response carries its ToString text.
            return new GetBHMQueryReportResponse
            {
                success = true,
                queryReport = queryReport == null ? null : queryReport.ToString(),
                serverName = B360Database.BHMDb.GetLastBHMScheduleServerName(settings, profileId)
            };
        }

        public static BizTalkGroupServiceResponse RunBHMNow(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.RunBHMNow);

            // The response says only that the run request was made without an exception; reports
            // are read later through the report methods.
            B360Database.BHMDb.RunBHMNow(settings);
            return new BizTalkGroupServiceResponse { success = true };
        }

        /// <summary>
        /// The profiles the environment's BHM schedule runs, each with the time of its last report.
        /// </summary>
        public static GetAllScheduledBHMProfilesReponse GetScheduledBHMProfiles(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetScheduledBHMProfiles);

            var scheduledProfiles = new ScheduledBHMProfileList();
            // One entry per stored profile. lastRunTime is the createdDateTime of the first report
            // in the order the store returns; a null report list gives null and an empty one the
            // default value.
            scheduledProfiles.AddRange(B360Database.BHMDb.GetBHMProfilesAndReportList(settings).Select(profile => new ScheduledBHMProfile
            {
                profileId = profile.profileId,
                environmentId = settings.id,
                profileName = profile.profileName,
                domainName = profile.domainName,
                lastRunTime = profile.bhmReportList == null ? null : profile.bhmReportList.Select(report => report.createdDateTime).FirstOrDefault()
            }));

            return new GetAllScheduledBHMProfilesReponse
            {
                success = true,
                bhmToolDirectory = B360Database.AdminDb.GetMBVToolDirectory(),
                scheduledBHMProfileList = scheduledProfiles,
                isBHMScheduleExist = B360Database.BHMDb.GetBHMSchedule(settings) != null
            };
        }

        #endregion

        #region Custom SQL queries

        public static GetCustomSQLQueryNamesResponse GetCustomSQLQueryNames(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetCustomSQLQueryNames);

            // Lists the stored queries of the given environment.
            return new GetCustomSQLQueryNamesResponse { success = true, customSQLQueryLists = B360Database.CustomSqlDb.GetCustomSQLQueryList(settings) };
        }

        /// <summary>
        /// A query given by id only is read from the store first. The result is the XML of its
        /// columns and records.
        /// </summary>
        public static ExecuteCustomSQLQueryResponse ExecuteCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            // These static methods take the environment from the request's context.
            var settings = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ExecuteCustomSQLQuery);

            // A request holding only an id runs that query's stored text; any other query runs as
            // sent, and its result is returned as text.
            var result = B360Database.CustomSqlDb.ExecuteCustomSQLQuery(GetStoredQueryIfIdOnly(settings, request.query));
            return new ExecuteCustomSQLQueryResponse { success = true, queryResult = result.ToString() };
        }

        /// <summary>
        /// Runs the query as ExecuteCustomSQLQuery does (its injection check included) and reports
        /// only whether it succeeded.
        /// </summary>
        public static BizTalkGroupServiceResponse ValidateCustomSQLQuery(ExecuteCustomSQLQueryRequest request)
        {
            var settings = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ValidateCustomSQLQuery);

            // The result is discarded. Failure surfaces only as an exception, so success true
            // means the query ran.
            B360Database.CustomSqlDb.ExecuteCustomSQLQuery(GetStoredQueryIfIdOnly(settings, request.query));
            return new BizTalkGroupServiceResponse { success = true };
        }

        /// <summary>
        /// A query without an id is added; one with an id is updated.
        /// </summary>
        public static ManageCustomSQLQueryResponse ManageCustomSQLQuery(ManageCustomSQLQueryRequest request)
        {
            var settings = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.ManageCustomSQLQuery);

            // The executing user's domain and name are recorded with the query on both insert and
            // update.
            var loggedInUser = IdentityHelper.GetExecutingUser();
            var domainName = IdentityHelper.GetDomainName(loggedInUser);
            var userName = IdentityHelper.GetUserName(loggedInUser);
            var query = request.query;
            // The new id is written into the request's own query object, so the response returns
            // that same object carrying the generated GUID.
            if (string.IsNullOrEmpty(query.id))
            {
                query.id = Guid.NewGuid().ToString();
                // Only inserts record whether the creator is a super user.
                B360Database.CustomSqlDb.InsertCustomSQLQuery(settings, query, domainName, userName, IdentityHelper.IsSuperUser());
            }
            else
            {
                B360Database.CustomSqlDb.UpdateCustomSQLQuery(settings, query, domainName, userName);
            }
            return new ManageCustomSQLQueryResponse { success = true, query = query };
        }

        public static DeleteCustomSQLQueryResponse DeleteCustomSQLQueries(DeleteCustomSQLQueryRequest request)
        {
            var settings = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.DeleteCustomSQLQueries);

            // Deletes by id one at a time. An exception stops the loop, and the deletions already
            // done are kept.
            foreach (var query in request.queries)
            {
                B360Database.CustomSqlDb.DeleteCustomSQLQuery(settings, query.id);
            }
            return new DeleteCustomSQLQueryResponse { success = true };
        }

        #endregion

        #region Backup and DR

        public static GetConfiguredStandbySQLInstanceResponse GetConfiguredStandbySQLInstance(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetConfiguredStandbySQLInstance);

            // The standby instance name is read from the stored environment configuration.
            return new GetConfiguredStandbySQLInstanceResponse { success = true, standbySqlInstanceName = RenreTroDb.GetStandbySqlInstanceName(settings) };
        }

        public static BizTalkGroupServiceResponse UpdateConfiguredStandbySQLInstance(BizTalkEnvironmentSetting settings, string standbySqlInstanceName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.UpdateConfiguredStandbySQLInstance);

            // Stores the name as given; it is not checked against a reachable instance here.
            RenreTroDb.UpdateStandbySqlInstanceName(settings, standbySqlInstanceName);
            return new BizTalkGroupServiceResponse { success = true };
        }

        public static GetLiveBackupHealthDetailsResponse GetLiveBackupHealthDetails(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetLiveBackupHealthDetails);

            BaseWarnings warnings;
            // Warnings found while reading come back through the out parameter and go into the
            // response beside the detail.
            var detail = BackupJobHelper.GetLiveBackupHealthDetail(settings, out warnings);
            return new GetLiveBackupHealthDetailsResponse { success = true, backupHealthDetails = detail, warnings = warnings };
        }

        /// <summary>
        /// Without a configured standby SQL instance only isStandbyEnvironmentConfigured (NO) is set.
        /// </summary>
        public static GetStandByBackupHealthDetailsResponse GetStandByBackupHealthDetails(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetStandByBackupHealthDetails);

            var standbySqlInstanceName = RenreTroDb.GetStandbySqlInstanceName(settings);
            // A null or empty name means no standby is configured, and the early return skips the
            // standby backup read.
            if (string.IsNullOrEmpty(standbySqlInstanceName))
            {
                return new GetStandByBackupHealthDetailsResponse { success = true, isStandbyEnvironmentConfigured = ChoiceYesNoUnknown.NO };
            }

            BaseWarnings warnings;
            // Read only when a standby name exists, and checked against that instance.
            var detail = BackupJobHelper.GetStandByBackupHealthDetail(settings, standbySqlInstanceName, out warnings);
            return new GetStandByBackupHealthDetailsResponse { success = true, isStandbyEnvironmentConfigured = ChoiceYesNoUnknown.YES, restoreHealthDetails = detail, warnings = warnings };
        }

        public static GetBackupJobConfigurationResponse GetBackupJobConfiguration(BizTalkEnvironmentSetting settings)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBackupJobConfiguration);

            // Current backup job settings of the environment.
            return new GetBackupJobConfigurationResponse { success = true, backupJobConfiguration = BackupJobHelper.GetBackupJobConfig(settings) };
        }

        public static UpdateBackupJobConfigurationResponse UpdateBackupJobConfiguration(UpdateBackupJobConfigurationRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings, BizTalkGroupServiceOperation.UpdateBackupJobConfiguration);

            // Authorized with the request's context settings. Only the configuration is passed on,
            // and the response carries what UpdateBackupConfig returns.
            return new UpdateBackupJobConfigurationResponse { success = true, backupJobConfiguration = BackupJobHelper.UpdateBackupConfig(request.backupJobConfiguration) };
        }

        #endregion

        #region Statistics

        public GetSendPortsStatisticsResponse GetSendPortsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetSendPortsStatistics);

            // Ports are counted by status, with Bound counted as unenlisted; total is the size of
            // the whole list.
            var sendPorts = new BizTalkGroupSettings(settings).GetSendPortsBasic();
            var statistics = new SendPortsStatistics
            {
                started = sendPorts.LongCount(p => p.status == PortStatus.Started),
                stopped = sendPorts.LongCount(p => p.status == PortStatus.Stopped),
                unenlisted = sendPorts.LongCount(p => p.status == PortStatus.Bound),
                total = sendPorts.Count
            };
            return new GetSendPortsStatisticsResponse { success = true, sendPortsStatistics = statistics };
        }

        public GetReceiveLocationsStatisticsResponse GetReceiveLocationsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetReceiveLocationsStatistics);

            // Every location is either enabled or disabled, so enabled plus disabled always equals
            // total.
            var receiveLocations = new BizTalkMgmtDb(settings).SearchReceiveLocations(null, null, null, null, null, null, null, int.MaxValue);
            var statistics = new ReceiveLocationsStatistics
            {
                enabled = receiveLocations.LongCount(l => l.isEnabled),
                disabled = receiveLocations.LongCount(l => !l.isEnabled),
                total = receiveLocations.Count
            };
            return new GetReceiveLocationsStatisticsResponse { success = true, receiveLocationsStatistics = statistics };
        }

        public GetOrchestrationsStatisticsResponse GetOrchestrationsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetOrchestrationsStatistics);

            // Both Bound and Unbound orchestrations count as unenlisted.
            var orchestrations = new ExplorerOMManager(settings).GetOrchestrationsBasic();
            var statistics = new OrchestrationsStatistics
            {
                started = orchestrations.LongCount(o => o.status == OrchestrationStatus.Started),
                stopped = orchestrations.LongCount(o => o.status == OrchestrationStatus.Stopped),
                unenlisted = orchestrations.LongCount(o => o.status == OrchestrationStatus.Bound || o.status == OrchestrationStatus.Unbound),
                total = orchestrations.Count
            };
            return new GetOrchestrationsStatisticsResponse { success = true, orchestrationsStatistics = statistics };
        }

        public GetBizTalkApplicationsStatisticsResponse GetBizTalkApplicationsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkApplicationsStatistics);

            // Each of the four statuses is counted on its own; total counts every application.
            var applications = new BizTalkGroupSettings(settings).GetBizTalkApplicationsList();
            var statistics = new BizTalkApplicationsStatistics
            {
                started = applications.LongCount(a => a.status == ApplicationStatus.Started),
                stopped = applications.LongCount(a => a.status == ApplicationStatus.Stopped),
                partiallyStarted = applications.LongCount(a => a.status == ApplicationStatus.PartiallyStarted),
                notApplicable = applications.LongCount(a => a.status == ApplicationStatus.NotApplicable),
                total = applications.Count
            };
            return new GetBizTalkApplicationsStatisticsResponse { success = true, biztalkApplicationsStatistics = statistics };
        }

        /// <summary>
        /// Clustered counts the hosts whose setting names a cluster resource group.
        /// </summary>
        public GetBizTalkHostsStatisticsResponse GetBizTalkHostsStatistics()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, BizTalkGroupServiceOperation.GetBizTalkHostsStatistics);

            // Queries MSBTS_HostSetting through a provider built from the management database's
            // instance and name.
            var wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            var statistics = new BizTalkHostsStatistics();
            foreach (ManagementObject managementObject in wmiProvider.SelectRemote("MSBTS_HostSetting"))
            {
                // A HostType of 2 counts as isolated and any other value as in-process, so the two
                // always add up to total. A null HostType converts to 0 and counts as in-process.
                if (Convert.ToInt32(managementObject["HostType"]) == 2) statistics.isolated++;
                else statistics.inprocess++;
                // Clustered is counted separately and overlaps the isolated and in-process counts.
                if (!string.IsNullOrEmpty(Convert.ToString(managementObject["ClusterResourceGroupName"]))) statistics.clustered++;
                statistics.total++;
            }
            return new GetBizTalkHostsStatisticsResponse { success = true, biztalkHostsStatistics = statistics };
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Builds one server from OS and hardware reads, product info from its registry, and the
        /// group's host instances filtered to that server by name, case-insensitively.
        /// </summary>
        private BizTalkServer ReadBizTalkServer(string serverName)
        {
            var hostInstances = new BizTalkHostInstances();
            hostInstances.AddRange(BizTalkGeneral.GetBizTalkHostInstances(settings).Where(h => string.Equals(h.serverName, serverName, StringComparison.OrdinalIgnoreCase)));
            return new BizTalkServer
            {
                name = serverName,
                operatingSystem = WmiEnvironment.GetOperatingSystemDetails(serverName),
                hardware = WmiEnvironment.GetHardwareDetails(serverName),
                productInfo = RegistryEnvironment.GetBizTalkServerProductInfo(serverName),
                hostInstances = hostInstances
            };
        }

        /// <summary>
        /// Each property is a separate call against the instance: three through master plus the
        /// agent check. Reading many instances therefore costs several calls for each one.
        /// </summary>
        private SqlServerInstance ReadSqlServerInstance(string sqlServerInstanceName)
        {
            return new SqlServerInstance
            {
                name = sqlServerInstanceName,
                physicalServerName = DbEnvironment.GetPhysicalServerName(sqlServerInstanceName, MasterDb),
                productInfo = DbEnvironment.GetSqlServerProductInfo(sqlServerInstanceName, MasterDb),
                isClustered = DbEnvironment.GetIsClustered(sqlServerInstanceName, MasterDb),
                isSQLAgentRunning = DbEnvironment.IsSQLAgentServiceRunning(sqlServerInstanceName)
            };
        }

        private SqlServerInstances ReadSqlServerInstances()
        {
            var instances = new SqlServerInstances();
            // One ReadSqlServerInstance per name, in the order the management database returns
            // them.
            instances.AddRange(new BizTalkMgmtDb(settings).GetSqlServerInstanceNames().Select(ReadSqlServerInstance));
            return instances;
        }

        /// <summary>
        /// Takes instances already read and filtered by the caller and adds only the OS and
        /// hardware reads for the machine.
        /// </summary>
        private static PhysicalSqlServer ReadPhysicalSqlServer(string physicalServerName, SqlServerInstances instances)
        {
            return new PhysicalSqlServer
            {
                name = physicalServerName,
                operatingSystem = WmiEnvironment.GetOperatingSystemDetails(physicalServerName),
                hardware = WmiEnvironment.GetHardwareDetails(physicalServerName),
                sqlServerInstances = instances
            };
        }

        private PhysicalSqlServers ReadPhysicalSqlServers()
        {
            var instances = ReadSqlServerInstances();
            var servers = new List<PhysicalSqlServer>();
            // Instances whose physical name is empty or "UNKNOWN" are left out, and the rest are
            // grouped case-insensitively. "SQL01" and "sql01" become one server, named with the
            // spelling of the group's first instance.
            foreach (var group in instances.Where(i => !string.IsNullOrEmpty(i.physicalServerName) && i.physicalServerName != "UNKNOWN")
                                           .GroupBy(i => i.physicalServerName, StringComparer.OrdinalIgnoreCase))
            {
                var groupInstances = new SqlServerInstances();
                groupInstances.AddRange(group);
                servers.Add(ReadPhysicalSqlServer(group.Key, groupInstances));
            }
            return new PhysicalSqlServers { servers = servers };
        }

        /// <summary>
        /// Gathers group-wide counts from several sources. Host instances are read once and used
        /// for both the count and the overall status.
        /// </summary>
        private PlatformSettingsStatistics ReadPlatformSettingsStatistics()
        {
            var groupSettings = new BizTalkGroupSettings(settings);
            var hostInstances = BizTalkGeneral.GetBizTalkHostInstances(settings);
            // overallHostInstancesStatus ignores disabled instances and is true only when every
            // other one is Started or NotApplicable; with no host instances it is true.
            return new PlatformSettingsStatistics
            {
                numberOfMsgBoxes = BizTalkGeneral.GetAllMsgboxDatabasesInfo(settings).Count,
                numberOfHosts = groupSettings.GetBizTalkHosts().Count,
                numberOfHostInstances = hostInstances.Count,
                overallHostInstancesStatus = hostInstances.All(h => h.isDisabled || h.status == BizTalkHostInstanceStatus.Started || h.status == BizTalkHostInstanceStatus.NotApplicable),
                numberOfBizTalkServers = groupSettings.GetBizTalkServerNames().Count,
                numberOfSqlServers = groupSettings.GetSqlServerPhysicalNames().Count,
                numberOfAdapters = new BizTalkMgmtDb(settings).GetAdapterNames().Count
            };
        }

        private BizTalkGroupGeneral ReadBizTalkGeneral()
        {
            // Shared by GetTopology and GetBizTalkGeneral so both report the same group facts.
            return new BizTalkGroupGeneral(settings).GetBizTalkGroupGeneral();
        }

        /// <summary>
        /// Adds the host instances of each host and whether orchestrations, receive handlers and
        /// send handlers run in it.
        /// </summary>
        private void AddHostDetails(BizTalkHosts hosts)
        {
            // An empty list returns before the three group-wide reads below.
            if (hosts.Count == 0) return;
            // Host instances, adapter settings and orchestrations are each read once and reused
            // for every host.
            var hostInstances = BizTalkGeneral.GetBizTalkHostInstances(settings);
            var adapterSettings = new Managers.Wmi.BizTalkAdapterSetting(settings).GetBizTalkAdapterSettings();
            var orchestrations = new ExplorerOMManager(settings).GetOrchestrations();
            foreach (var host in hosts)
            {
                var instances = new BizTalkHostInstances();
                instances.AddRange(hostInstances.Where(h => string.Equals(h.hostName, host.name, StringComparison.OrdinalIgnoreCase)));
                host.hostInstances = instances;
                // A host has receive or send handlers when any adapter lists a handler running in
                // it; adapters with null handler lists are skipped.
                host.isReceiveHandlersPresent = adapterSettings.Any(a => a.receiveHandlers != null && a.receiveHandlers.Any(r => IsHost(r.host, host.name)));
                host.isSendHandlersPresent = adapterSettings.Any(a => a.sendHandlers != null && a.sendHandlers.Any(s => IsHost(s.host, host.name)));
                host.isOrchestrationsPresent = orchestrations.Any(o => IsHost(o.host, host.name));
            }
        }

        /// <summary>
        /// Null-safe and case-insensitive, so ports, handlers and orchestrations without a host
        /// never match.
        /// </summary>
        private static bool IsHost(BizTalkHost host, string hostName)
        {
            return host != null && string.Equals(host.name, hostName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Null when the caller may see every application (super user, or a policy that grants
        /// all); otherwise the applications the caller's user access policy lists.
        /// </summary>
        private List<string> GetAccessibleApplicationNames()
        {
            // Super users see every application, so no policy is read.
            if (IdentityHelper.IsSuperUser()) return null;
            var userAccessPolicy = IdentityHelper.GetUserAccessPolicy(settings);
            // A GrantAll policy means no restriction, whatever list it also holds.
            if (userAccessPolicy.applicationRuleMethod == ApplicationUserAccessPolicyRuleMethod.GrantAll) return null;
            // A policy with a null list becomes an empty list, so such a caller sees no
            // application rather than all.
            return userAccessPolicy.applicationList ?? new List<string>();
        }

        /// <summary>
        /// Runs the operation on the host instance of the host on the server through the WMI
        /// provider (MSBTS_HostInstance) and audits it. Ignore-monitoring changes only the audit trail,
        /// as for the application artifacts.
        /// </summary>
        private void ExecuteHostInstanceOperation(string serverName, string hostName, BizTalkHostInstanceOperation operation)
        {
            // Ignore-monitoring operations skip WMI entirely; only the audit below is written for
            // them.
            if (operation != BizTalkHostInstanceOperation.SetIgnoreMonitoring && operation != BizTalkHostInstanceOperation.ReleaseIgnoreMonitoring)
            {
                var wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
                // Selects the instances of the host on that server. Both values are escaped by
                // EscapeWqlValue before they go into the WQL text.
                var filter = string.Format("HostName='{0}' and RunningServer='{1}'", EscapeWqlValue(hostName), EscapeWqlValue(serverName));
                // If no instance matches, no WMI method is called, but the operation is still
                // audited.
                foreach (ManagementObject hostInstance in wmiProvider.SelectRemote("MSBTS_HostInstance", filter))
                {
                    switch (operation)
                    {
                        case BizTalkHostInstanceOperation.Start:
                            hostInstance.InvokeMethod("Start", null);
                            break;
                        case BizTalkHostInstanceOperation.Stop:
                            hostInstance.InvokeMethod("Stop", null);
                            break;
                        // Restart invokes Stop and then Start on the same object; if Stop throws,
                        // Start is not attempted.
                        case BizTalkHostInstanceOperation.Restart:
                            hostInstance.InvokeMethod("Stop", null);
                            hostInstance.InvokeMethod("Start", null);
                            break;
                        case BizTalkHostInstanceOperation.Disable:
                        case BizTalkHostInstanceOperation.Enable:
                            // Enable and Disable only set IsDisabled, and Put writes it back
                            // through WMI; the instance is neither started nor stopped.
                            hostInstance["IsDisabled"] = operation == BizTalkHostInstanceOperation.Disable;
                            hostInstance.Put();
                            break;
                    }
                }
            }
            // Audited after the WMI work, so an exception above leaves no audit entry.
            new GovernanceHelper(settings).AuditHostInstanceOperation(hostName, serverName, operation);
        }

        private static string EscapeWqlValue(string value)
        {
            // Null becomes empty. Backslashes are doubled first so the backslashes added for
            // quotes are not doubled again: "A'B\C" becomes "A\'B\\C".
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }

        private static CustomSQLQuery GetStoredQueryIfIdOnly(BizTalkEnvironmentSetting settings, CustomSQLQuery query)
        {
            // Only a query with an id but no text is replaced by the stored one. A null query, or
            // one that has text, is returned as given.
            if (query != null && !string.IsNullOrEmpty(query.id) && string.IsNullOrEmpty(query.sqlQuery))
            {
                return B360Database.CustomSqlDb.GetCustomSQLQueryDetails(settings, query.id);
            }
            return query;
        }

        #endregion
    }
}
