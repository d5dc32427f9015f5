/*
 * Records XML binding snapshots of BizTalk artifacts (receive locations, receive ports, send
 * ports, send port groups and orchestrations) in the analytics database. Execute goes through the
 * environments in the analytics admin table and skips any whose licence checks fail. For each of
 * the five artifact types it compares the newest modification time in the environment's management
 * database with the newest time already archived. If any type is newer, or either side has no
 * timestamp, it exports the application bindings once through BindingInfo. It then passes them to
 * the matching archive method, which serializes each returned artifact and inserts or updates its
 * analytics row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Database.Databases;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Microsoft.BizTalk.Deployment.Binding;
using System.Xml.Serialization;
using System.IO;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.License;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

using ReceiveLocation = Microsoft.BizTalk.Deployment.Binding.ReceiveLocation;
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.ArtifactTrackerActivity
{
    [Utility.ConfigurationRequired(false, true)]
    class ArtifactTrackerActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Environment settings reloaded at the start of every Execute; IsLicenseActive reads them,
        /// so it only works after Execute has filled this field.
        /// </summary>
        private BizTalkEnvironmentSettings _environments;
        /// <summary>
        /// Prefix written before the method name in every log message from this class.
        /// </summary>
        string className = "ArtifactTrackerActivityImpl";

        /// <summary>
        /// Nothing to prepare here, because Execute opens its own database context and reloads the
        /// environment settings on each run.
        /// </summary>
        public void Initialize()
        {
        }

        public void Execute()
        {
            // Loaded once per run and used only for the licence lookup; the environments actually
            // walked come from the analytics admin table below.
            _environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            // One data context serves the whole run: the timestamp queries, the in-memory row
            // lists and every InsertOnSubmit and SubmitChanges in the archive methods all go
            // through it.
            using (var analitycsdb = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                foreach (var environment in analitycsdb.selvetro_admin_BizTalkEnvironments)
                {
                    // An environment missing from the loaded settings makes IsLicenseActive throw,
                    // and Execute does not catch it, so the remaining environments of that run are
                    // not processed.
                    if (IsLicenseActive(environment.EnvironmentId))
                    {
                        LogInfo("Execute", "Starting to process ArtifactTracker information.");

                        // Windows integrated authentication to the management database named on
                        // the environment row; this string is used only for the BindingInfo export
                        // further down.
                        var sqlconnection = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True;Persist Security Info=False", environment.BizTalkMgmtSqlInstance, environment.BizTalkMgmtDb);
                        // Wrapper over the same management database that supplies the per-type
                        // last-modified times, the changed artifacts and the application names.
                        var mgmtdb = new BizTalkMgmtDB(environment);

                        // Each of the five pairs below compares the newest modification time in
                        // the management database with the newest DateModified archived for this
                        // environment and artifact type.
                        DateTime? receiveLocationLastDateModified = mgmtdb.GetReceiveLocationLastDateModified();
                        DateTime? selvetro_receiveLocationLastDateModified = (from a in analitycsdb.selvetro_analytics_artifact_versions
                                                                          where a.artifactType == "Receive Location"
                                                                          && a.EnvironmentId == environment.EnvironmentId
                                                                          select a.DateModified).Max();

                        DateTime? receivePortsLastDateModified = mgmtdb.GetReceivePortsLastDateModified();
                        DateTime? selvetro_receivePortsLastDateModified = (from a in analitycsdb.selvetro_analytics_artifact_versions
                                                                       where a.artifactType == "Receive Port"
                                                                       && a.EnvironmentId == environment.EnvironmentId
                                                                       select a.DateModified).Max();

                        DateTime? sendPortsLastDateModified = mgmtdb.GetSendPortsLastDateModified();
                        DateTime? selvetro_sendPortsLastDateModified = (from a in analitycsdb.selvetro_analytics_artifact_versions
                                                                    where a.artifactType == "Send Port"
                                                                    && a.EnvironmentId == environment.EnvironmentId
                                                                    select a.DateModified).Max();

                        DateTime? sendPortGroupsLastDateModified = mgmtdb.GetSendPortGroupsLastDateModified();
                        DateTime? selvetro_sendPortGroupsLastDateModified = (from a in analitycsdb.selvetro_analytics_artifact_versions
                                                                         where a.artifactType == "Send Port Group"
                                                                         && a.EnvironmentId == environment.EnvironmentId
                                                                         select a.DateModified).Max();

                        DateTime? orchestrationsLastDateModified = mgmtdb.GetOrchestrationsLastDateModified();
                        DateTime? selvetro_orchestrationsLastDateModified = (from a in analitycsdb.selvetro_analytics_artifact_versions
                                                                         where a.artifactType == "Orchestration"
                                                                         && a.EnvironmentId == environment.EnvironmentId
                                                                         select a.DateModified).Max();


                        // Lifted comparisons on nullable DateTime return false when either side is
                        // null, so the HasValue tests are needed to still archive when a timestamp
                        // is missing. Example: a send port changed at 10:05 with 10:00 archived
                        // gives true; with nothing archived the send-port max is null, the
                        // comparison is false, but the HasValue test is true.
                        if (receiveLocationLastDateModified > selvetro_receiveLocationLastDateModified || receivePortsLastDateModified > selvetro_receivePortsLastDateModified || sendPortsLastDateModified > selvetro_sendPortsLastDateModified ||
                            sendPortGroupsLastDateModified > selvetro_sendPortGroupsLastDateModified || orchestrationsLastDateModified > selvetro_orchestrationsLastDateModified ||
                            !receiveLocationLastDateModified.HasValue || !selvetro_receiveLocationLastDateModified.HasValue || !receivePortsLastDateModified.HasValue || !selvetro_receivePortsLastDateModified.HasValue ||
                            !sendPortsLastDateModified.HasValue || !selvetro_sendPortsLastDateModified.HasValue || !sendPortGroupsLastDateModified.HasValue || !selvetro_sendPortGroupsLastDateModified.HasValue ||
                            !orchestrationsLastDateModified.HasValue || !selvetro_orchestrationsLastDateModified.HasValue)
                        {
                            // A single connection and a single BindingInfo are shared by all five
                            // archive calls, so the bindings are read from the management database
                            // once per environment.
                            using (var bizTalkConnection = new SqlConnection(sqlconnection))
                            using (var bindingInfo = new BindingInfo())
                            {

                                LogInfo("Execute", "Changes detected in the artifacts and started archiving.");

                                // The binding parameters take their version from the BindingInfo
                                // itself and ask for every binding item at application scope.
                                BindingParameters bindingParameters = new BindingParameters(new Version(bindingInfo.Version));
                                bindingParameters.BindingScope = BindingParameters.BindingScopeType.Application;
                                bindingParameters.BindingItems = BindingParameters.BindingItemTypes.All;

                                bindingInfo.BindingParameters = bindingParameters;
                                // Select fills the receive port, send port, distribution list and
                                // module ref collections that the GetBindingInformation helpers
                                // search, so it must run before any archive call.
                                bindingInfo.Select(bizTalkConnection, bindingParameters);
                                //receive locations
                                if (receiveLocationLastDateModified > selvetro_receiveLocationLastDateModified || !receiveLocationLastDateModified.HasValue || !selvetro_receiveLocationLastDateModified.HasValue)
                                {
                                    // Each type repeats its own part of the combined test, so only
                                    // the types whose timestamps differ or are missing are
                                    // archived; the archived maximum is passed on as the cutoff.
                                    ArchiveModifiedReceiveLocations(environment, bindingInfo, mgmtdb, analitycsdb, selvetro_receiveLocationLastDateModified);
                                }
                                //receive ports
                                if (receivePortsLastDateModified > selvetro_receivePortsLastDateModified || !receivePortsLastDateModified.HasValue || !selvetro_receivePortsLastDateModified.HasValue)
                                {
                                    ArchiveModifiedReceivePorts(environment, bindingInfo, mgmtdb, analitycsdb, selvetro_receivePortsLastDateModified);
                                }
                                //send ports
                                if (sendPortsLastDateModified > selvetro_sendPortsLastDateModified || !sendPortsLastDateModified.HasValue || !selvetro_sendPortsLastDateModified.HasValue)
                                {
                                    ArchiveModifiedSendPorts(environment, bindingInfo, mgmtdb, analitycsdb, selvetro_sendPortsLastDateModified);
                                }
                                //send port groups
                                if (sendPortGroupsLastDateModified > selvetro_sendPortGroupsLastDateModified || !sendPortGroupsLastDateModified.HasValue || !selvetro_sendPortGroupsLastDateModified.HasValue)
                                {
                                    ArchiveModifiedSendPortGroups(environment, bindingInfo, mgmtdb, analitycsdb, selvetro_sendPortGroupsLastDateModified);
                                }
                                //orchestrations
                                if (orchestrationsLastDateModified > selvetro_orchestrationsLastDateModified || !orchestrationsLastDateModified.HasValue || !selvetro_orchestrationsLastDateModified.HasValue)
                                {
                                    ArchiveModifiedOrchestrations(environment, bindingInfo, mgmtdb, analitycsdb, selvetro_orchestrationsLastDateModified);
                                }
                            }

                        }
                        else
                        {
                            // Logged when all five types have both timestamps present and no
                            // management time is later than its archived one.
                            LogInfo("Execute", "No changes detected in artifacts");
                        }

                        LogInfo("Execute", "Finish to process ArtifactTracker information.");
                    }
                }
            }
        }

        /// <summary>
        /// Empty because every connection, data context and BindingInfo is disposed by its using
        /// block inside Execute.
        /// </summary>
        public void Dispose()
        {
        }

        #region Physical artifacts

        //
        // Method: ArchiveModifiedReceiveLocations
        // Description: Iterates through all the Receive locations in the environment, and check if a version change occured, if so, archive action will be performed
        //

        private void ArchiveModifiedReceiveLocations(selvetro_admin_BizTalkEnvironment environment, Microsoft.BizTalk.Deployment.Binding.BindingInfo bindingInfo, BizTalkMgmtDB mgmtDB, AnalyticsDatabaseDataContext analitycsdb, DateTime? selvetro_receiveLocationLastDateModified)
        {

            // Log entries from this method are tagged "Execute" rather than with this method's own
            // name.
            LogInfo("Execute", "Staring to process ArtifactTracker Receive Locations.");
            
            // Fetches the receive locations for the archived cutoff; the loop below handles
            // exactly what this list contains.
            List<bt_ReceiveLocation> receiveLocationList = mgmtDB.GetReceiveLocations(selvetro_receiveLocationLastDateModified);

            // Loads every archived receive-location row, across all environments, into memory
            // once. The per-location match below then filters this list instead of querying the
            // database again, and LINQ to SQL still tracks these entities, so edits to them are
            // saved by SubmitChanges.
            List<selvetro_analytics_artifact_version> analitycsRLList = analitycsdb.selvetro_analytics_artifact_versions.Where(x => x.artifactType == "Receive Location").ToList<selvetro_analytics_artifact_version>();

            foreach (var rl in receiveLocationList)
            {
                var receiveLocation = GetBindingInformationReceiveLocation(rl, bindingInfo, mgmtDB);

                // Application name resolved through the location's receive port id and used for
                // updated rows.
                var applicationName = mgmtDB.GetApplicationNameByRP(rl.ReceivePortId.ToString());

                // Matches rows of this environment whose artifactId equals the location's Id as
                // text (Id 42 matches "42"). The Where is lazy, so the filter runs again for Count
                // and for OrderByDescending.
                var query = analitycsRLList.Where(x =>
                {

                    if (x.EnvironmentId == environment.EnvironmentId && x.artifactId == rl.Id.ToString())
                    {

                        return x.artifactType == "Receive Location";

                    }

                    return false;

                });

                // No archived row for this location yet, so a first row with a new Guid and
                // version 1 is queued for insertion.
                if (query.Count() == 0)
                {
                    //Archive

                    selvetro_analytics_artifact_version rlVersion = new selvetro_analytics_artifact_version();

                    rlVersion.Id = Guid.NewGuid();
                    rlVersion.EnvironmentId = environment.EnvironmentId;
                    rlVersion.artifactId = rl.Id.ToString();
                    rlVersion.artifactName = rl.Name;
                    rlVersion.artifactType = "Receive Location";
                    rlVersion.bindingInformation = receiveLocation;
                    rlVersion.DateModified = rl.DateModified;
                    rlVersion.appName = mgmtDB.GetApplicationNameByRP(rl.ReceivePortId.ToString());
                    rlVersion.version = 1;

                    analitycsdb.selvetro_analytics_artifact_versions.InsertOnSubmit(rlVersion);
                }
                else
                {

                    // An existing location is updated in place on its row with the latest
                    // DateModified; the version number stays unchanged and no new row is added.
                    // The port and send-port methods pick the row by version instead.
                    var exitingVersion = query.OrderByDescending(x => x.DateModified).First<selvetro_analytics_artifact_version>();
                    exitingVersion.artifactName = rl.Name;
                    exitingVersion.bindingInformation = receiveLocation;
                    exitingVersion.DateModified = rl.DateModified;
                    exitingVersion.appName = applicationName;
                    //Archive
                }


            }

            // Commits the queued inserts and the tracked in-place updates for receive locations
            // together, before the next artifact type is processed.
            analitycsdb.SubmitChanges();

        }


        /// <summary>
        /// Builds the XML for one receive location by finding its parent port's binding by name and
        /// then the location with the same name inside it.
        /// </summary>
        private string GetBindingInformationReceiveLocation(bt_ReceiveLocation rl, BindingInfo bindingInfo, BizTalkMgmtDB mgmtdb)
        {
            var receivePortsDetails = new List<bt_ReceivePort>();
            // Passes null rather than a cutoff date, then takes the port whose nID equals the
            // location's ReceivePortId; First throws if no port matches.
            var receivePorts = mgmtdb.GetReceivePorts(null);
            var receivePort = receivePorts.Where(rp => rp.nID == rl.ReceivePortId).First();

            // Names are compared exactly; the first location with the same name is serialized and
            // the rest are not checked.
            foreach (ReceiveLocation rlocation in bindingInfo.ReceivePortCollection.Find(receivePort.nvcName).ReceiveLocations)
            {
                if (rlocation.Name == rl.Name)
                {
                    return SerializeBinding(rlocation);
                }
            }
            // An empty string is stored as the binding when no location in the exported port has
            // this name.
            return string.Empty;
        }

        //
        // Method: ArchiveModifiedReceivePorts
        // Description: Iterates through all the Receive ports in the environment, and check if a version change occured, if so, archive action will be performed
        //

        private void ArchiveModifiedReceivePorts(selvetro_admin_BizTalkEnvironment environment, Microsoft.BizTalk.Deployment.Binding.BindingInfo bindingInfo, BizTalkMgmtDB mgmtDB, AnalyticsDatabaseDataContext analitycsdb, DateTime? selvetro_receivePortsLastDateModified)
        {

            LogInfo("Execute", "Staring to process ArtifactTracker Receive Ports.");
            // The cutoff passed in is the newest receive-port DateModified already archived for
            // this environment.
            var receivePortsDetails = new List<bt_ReceivePort>();
            var receivePorts = mgmtDB.GetReceivePorts(selvetro_receivePortsLastDateModified);

            // All archived receive-port rows of every environment are loaded once; the per-port
            // match narrows them to this environment.
            List<selvetro_analytics_artifact_version> analitycsRpList = analitycsdb.selvetro_analytics_artifact_versions.Where(x => x.artifactType == "Receive Port").ToList<selvetro_analytics_artifact_version>();

            foreach (var rp in receivePorts)
            {
                var receivePort = GetBindingInformationReceivePort(rp, bindingInfo);

                // Application name looked up by the port's own nID.
                var applicationName = mgmtDB.GetApplicationNameByRP(rp.nID.ToString());

                // Matches rows by environment and the port's nID as text, with the same lazy
                // re-evaluation as the receive-location match.
                var query = analitycsRpList.Where(x =>
                {

                    if (x.EnvironmentId == environment.EnvironmentId && x.artifactId == rp.nID.ToString())
                    {

                        return x.artifactType == "Receive Port";

                    }

                    return false;


                });

                // First sighting of this port in this environment creates a row at version 1.
                if (query.Count() == 0)
                {
                    //Archive

                    selvetro_analytics_artifact_version rpVersion = new selvetro_analytics_artifact_version();

                    rpVersion.Id = Guid.NewGuid();
                    rpVersion.EnvironmentId = environment.EnvironmentId;
                    rpVersion.artifactId = rp.nID.ToString();
                    rpVersion.artifactName = rp.nvcName;
                    rpVersion.artifactType = "Receive Port";
                    rpVersion.bindingInformation = receivePort;
                    rpVersion.DateModified = rp.DateModified;
                    rpVersion.appName = applicationName;
                    rpVersion.version = 1;

                    analitycsdb.selvetro_analytics_artifact_versions.InsertOnSubmit(rpVersion);
                }
                else
                {

                    // The row with the highest version is overwritten with the current name,
                    // binding XML, date and application; the version itself is not incremented.
                    var exitingVersion = query.OrderByDescending(x => x.version).First<selvetro_analytics_artifact_version>();
                    exitingVersion.artifactName = rp.nvcName;
                    exitingVersion.bindingInformation = receivePort;
                    exitingVersion.DateModified = rp.DateModified;
                    exitingVersion.appName = applicationName;
                    //Archive
                }


            }

            // Saves the receive-port inserts and updates in one call.
            analitycsdb.SubmitChanges();

        }


        /// <summary>
        /// Serializes the whole exported receive port found by its nvcName in the binding
        /// collection.
        /// </summary>
        private string GetBindingInformationReceivePort(bt_ReceivePort receivePort, BindingInfo bindingInfo)
        {
            var rp = bindingInfo.ReceivePortCollection.Find(receivePort.nvcName);

            var receiveLocation = SerializeBinding(rp);

            return receiveLocation;
        }


        //
        // Method: ArchiveModifiedSendPorts
        // Description: Iterates through all the send ports in the environment, and check if a version change occured, if so, archive action will be performed
        //

        private void ArchiveModifiedSendPorts(selvetro_admin_BizTalkEnvironment environment, BindingInfo bindingInfo, BizTalkMgmtDB mgmtDB, AnalyticsDatabaseDataContext analitycsdb, DateTime? selvetro_sendPortsLastDateModified)
        {

            LogInfo("Execute", "Staring to process ArtifactTracker Send Ports.");
            // Send ports are fetched against the newest send-port DateModified already archived
            // for this environment.
            var sendPorts = mgmtDB.GetSendPorts(selvetro_sendPortsLastDateModified);

            // All archived send-port rows are held in memory and filtered per port below.
            List<selvetro_analytics_artifact_version> analitycsSPList = analitycsdb.selvetro_analytics_artifact_versions.Where(x => x.artifactType == "Send Port").ToList<selvetro_analytics_artifact_version>();

            foreach (var sp in sendPorts)
            {
                var sendPort = GetBindingInformationSendPort(sp, bindingInfo);

                // Application name comes from a lookup keyed by the send port's nID.
                var applicationName = mgmtDB.GetApplicationNameBySP(sp.nID.ToString());


                // Selects archived rows of this environment whose artifactId is the send port's
                // nID as text.
                var query = analitycsSPList.Where(x =>
                {

                    if (x.EnvironmentId == environment.EnvironmentId && x.artifactId == sp.nID.ToString())
                    {

                        return x.artifactType == "Send Port";

                    }

                    return false;
                });

                // A send port with no archived row in this environment gets a new row at version
                // 1.
                if (query.Count() == 0)
                {
                    //Archive

                    selvetro_analytics_artifact_version spVersion = new selvetro_analytics_artifact_version();

                    spVersion.Id = Guid.NewGuid();
                    spVersion.EnvironmentId = environment.EnvironmentId;
                    spVersion.artifactId = sp.nID.ToString();
                    spVersion.artifactName = sp.nvcName;
                    spVersion.artifactType = "Send Port";
                    spVersion.bindingInformation = sendPort;
                    spVersion.DateModified = sp.DateModified;
                    spVersion.appName = applicationName;
                    spVersion.version = 1;
                    analitycsdb.selvetro_analytics_artifact_versions.InsertOnSubmit(spVersion);
                }
                else
                {

                    // The highest-version row is refreshed in place; no new version row is added.
                    var exitingVersion = query.OrderByDescending(x => x.version).First<selvetro_analytics_artifact_version>();
                    exitingVersion.artifactName = sp.nvcName;
                    exitingVersion.bindingInformation = sendPort;
                    exitingVersion.DateModified = sp.DateModified;
                    exitingVersion.appName = applicationName;
                    //Archive

                }

            }
            // One SubmitChanges covers all send-port inserts and updates from the loop.
            analitycsdb.SubmitChanges();
        }

        /// <summary>
        /// Finds the exported send port by its nvcName and returns its XML serialization.
        /// </summary>
        private string GetBindingInformationSendPort(bt_SendPort sendPort, BindingInfo bindingInfo)
        {
            var sp = bindingInfo.SendPortCollection.Find(sendPort.nvcName);
            var sendPortDetails = SerializeBinding(sp);

            return sendPortDetails;
        }

        //
        // Method: ArchiveModifiedSendPortGroups
        // Description: Iterates through all the Send Port Groups in the environment, and check if a version change occured, if so, archive action will be performed
        //

        private void ArchiveModifiedSendPortGroups(selvetro_admin_BizTalkEnvironment environment, BindingInfo bindingInfo, BizTalkMgmtDB mgmtDB, AnalyticsDatabaseDataContext analitycsdb, DateTime? selvetro_sendPortGroupsLastDateModified)
        {

            LogInfo("Execute", "Staring to process ArtifactTracker Send Port Groups.");
            var sendPortGroups = new List<bt_SendPortGroup>();
            // The empty list created just above is replaced by the result fetched for the archived
            // cutoff.
            sendPortGroups = mgmtDB.GetSendPortGroups(selvetro_sendPortGroupsLastDateModified);

            List<selvetro_analytics_artifact_version> analitycsSPGList = analitycsdb.selvetro_analytics_artifact_versions.Where(x => x.artifactType == "Send Port Group").ToList<selvetro_analytics_artifact_version>();

            foreach (var spg in sendPortGroups)
            {
                var sendPortGroup = GetBindingInformationSendPortGroup(spg, bindingInfo);

                // Send port groups resolve their application from nApplicationID directly instead
                // of through a port lookup.
                var applicationName = mgmtDB.GetApplicationNameById(spg.nApplicationID.ToString());

                // Rows match on environment and the group's nID as text.
                var query = analitycsSPGList.Where(x =>
                {

                    if (x.EnvironmentId == environment.EnvironmentId && x.artifactId == spg.nID.ToString())
                    {

                        return x.artifactType == "Send Port Group";

                    }

                    return false;
                });

                // A group with no archived row in this environment gets a new row at version 1.
                if (query.Count() == 0)
                {
                    //Archive

                    selvetro_analytics_artifact_version spgVersion = new selvetro_analytics_artifact_version();

                    spgVersion.Id = Guid.NewGuid();
                    spgVersion.EnvironmentId = environment.EnvironmentId;
                    spgVersion.artifactId = spg.nID.ToString();
                    spgVersion.artifactName = spg.nvcName;
                    spgVersion.artifactType = "Send Port Group";
                    spgVersion.bindingInformation = sendPortGroup;
                    spgVersion.DateModified = spg.DateModified;
                    spgVersion.appName = applicationName;
                    spgVersion.version = 1;
                    analitycsdb.selvetro_analytics_artifact_versions.InsertOnSubmit(spgVersion);
                }
                else
                {

                    // Like receive locations, the row with the latest DateModified is the one
                    // overwritten, and its version stays the same.
                    var exitingVersion = query.OrderByDescending(x => x.DateModified).First<selvetro_analytics_artifact_version>();
                    exitingVersion.artifactName = spg.nvcName;
                    exitingVersion.bindingInformation = sendPortGroup;
                    exitingVersion.DateModified = spg.DateModified;
                    exitingVersion.appName = applicationName;

                    //Archive
                }


            }

            // Saves the send-port-group changes together.
            analitycsdb.SubmitChanges();
        }

        /// <summary>
        /// Send port groups are found by nvcName in the binding's distribution list collection.
        /// </summary>
        private string GetBindingInformationSendPortGroup(bt_SendPortGroup sendPortGroup, BindingInfo bindingInfo)
        {
            var spg = bindingInfo.DistributionListCollection.Find(sendPortGroup.nvcName);

            var sendPortGroupDetails = SerializeBinding(spg);

            return sendPortGroupDetails;

        }

        //
        // Method: ArchiveModifiedOrchestrations
        // Description: Iterates through all the orchestrations in the environment, and check if a version change occured, if so, archive action will be performed
        //

        private void ArchiveModifiedOrchestrations(selvetro_admin_BizTalkEnvironment environment, BindingInfo bindingInfo, BizTalkMgmtDB mgmtDB, AnalyticsDatabaseDataContext analitycsdb, DateTime? selvetro_orchestrationsLastDateModified)
        {

            LogInfo("Execute", "Staring to process ArtifactTracker Orchestrations.");
            var orchestrations = new List<bt_Orchestration>();
            // Orchestrations are fetched for the newest orchestration DateModified already
            // archived in this environment.
            orchestrations = mgmtDB.GetOrchestrations(selvetro_orchestrationsLastDateModified);

            List<selvetro_analytics_artifact_version> analitycsOrchestrationList = analitycsdb.selvetro_analytics_artifact_versions.Where(x => x.artifactType == "Orchestration").ToList<selvetro_analytics_artifact_version>();

            foreach (var orch in orchestrations)
            {
                var orchestration = GetBindingInformationOrchestration(orch, bindingInfo, mgmtDB);

                // The application is found through the orchestration's assembly id.
                var applicationName = mgmtDB.GetApplicationNameByAsmblyId(orch.nAssemblyID.ToString());

                // Rows match on environment and the orchestration's nID as text.
                var query = analitycsOrchestrationList.Where(x =>
                {

                    if (x.EnvironmentId == environment.EnvironmentId && x.artifactId == orch.nID.ToString())
                    {

                        return x.artifactType == "Orchestration";

                    }

                    return false;
                });

                // A new orchestration row stores nvcFullName as its name and dtModified as its
                // date, at version 1.
                if (query.Count() == 0)
                {
                    //Archive

                    selvetro_analytics_artifact_version orchestrationversion = new selvetro_analytics_artifact_version();

                    orchestrationversion.Id = Guid.NewGuid();
                    orchestrationversion.EnvironmentId = environment.EnvironmentId;
                    orchestrationversion.artifactId = orch.nID.ToString();
                    orchestrationversion.artifactName = orch.nvcFullName;
                    orchestrationversion.artifactType = "Orchestration";
                    orchestrationversion.bindingInformation = orchestration;
                    orchestrationversion.DateModified = orch.dtModified;
                    orchestrationversion.appName = applicationName;
                    orchestrationversion.version = 1;

                    analitycsdb.selvetro_analytics_artifact_versions.InsertOnSubmit(orchestrationversion);
                }
                else
                {

                    // The existing row with the latest DateModified is updated in place without a
                    // new version number.
                    var exitingVersion = query.OrderByDescending(x => x.DateModified).First<selvetro_analytics_artifact_version>();
                    exitingVersion.artifactName = orch.nvcFullName;
                    exitingVersion.bindingInformation = orchestration;
                    exitingVersion.DateModified = orch.dtModified;
                    exitingVersion.appName = applicationName;

                    //Archive
                }


            }
            // Commits the orchestration inserts and updates, the last of the five types in this
            // run.
            analitycsdb.SubmitChanges();
        }

        /// <summary>
        /// Finds the orchestration's module in the exported bindings by full assembly identity
        /// (name, version, culture and public key token), then the service inside it by the
        /// orchestration's full name.
        /// </summary>
        private string GetBindingInformationOrchestration(bt_Orchestration Orchestration, BindingInfo bindingInfo, BizTalkMgmtDB mgmtdb)
        {
            var assembly = mgmtdb.GetAssembly(Orchestration.nAssemblyID);
            var orchs = bindingInfo.ModuleRefCollection.Find(assembly.nvcName, assembly.nvcVersion, assembly.nvcCulture, assembly.nvcPublicKeyToken);
            var orch = orchs.Services.Find(Orchestration.nvcFullName, true);

            var orchDetails = SerializeBinding(orch);

            return orchDetails;


        }

        #endregion

        #region Binding XML
        /// <summary>
        /// Serializes with an XmlSerializer built for the object's runtime type, so the same helper
        /// handles ports, locations, groups and services. A null argument throws at GetType.
        /// </summary>
        private string SerializeBinding(object obj)
        {
            XmlSerializer serializer1 = new XmlSerializer(obj.GetType()); ;
            //Serializing the binding
            using (MemoryStream ms = new MemoryStream())
            {
                serializer1.Serialize(ms, obj);
                // Rewinds the stream after writing; without this, ReadToEnd would start at the end
                // and return an empty string.
                ms.Position = 0; //Reset the Stream position

                using (StreamReader sr = new StreamReader(ms))
                {
                    // Disposing the reader here also closes the memory stream, before the outer
                    // using block runs.
                    return sr.ReadToEnd();
                }
            }

        }
        #endregion

        #region Logger

        /// <summary>
        /// Info messages have the form "ArtifactTrackerActivityImpl:Method. message".
        /// </summary>
        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.ArtifactTrackerActivity, $"{className}:{methodName}. {message}");
        }
        /// <summary>
        /// Warnings are prefixed with a UTC timestamp in 12-hour month/day/year form with
        /// milliseconds and AM/PM, followed by the class and method names.
        /// </summary>
        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.ArtifactTrackerActivity, $"{DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt")} - {className}:{methodName}. {message}");
        }

        #endregion

        private bool IsLicenseActive(Guid environmentId)
        {
            // Compares the stored id text with Guid.ToString(), which is lowercase and hyphenated
            // without braces, so ids stored in another format never match.
            var envConfig = _environments.Where(c => c.id == environmentId.ToString()).ToList();
            if (!envConfig.Any())
            {
                var exMessage = $"Cannot get Environment details for environment id {environmentId.ToString()}";

                // Thrown rather than returning false, so an unknown environment stops the rest of
                // Execute's loop instead of being skipped.
                throw new Exception(exMessage);
            }
            // Delegates to the static check and passes this class's warning logger, so its
            // messages carry this class's name.
            return IsLicenseActive(envConfig.First(), LogWarning);
        }

        /// <summary>
        /// The licence and message-flow policy checks of an environment (also the mapping job's), warning through the
        /// caller's log.
        /// </summary>
        internal static bool IsLicenseActive(BizTalkEnvironmentSetting environment, Action<string, string> LogWarning)
        {
            // The checks run in order: licence flag, then policy retrieval, then message-flow
            // access. The first one that fails logs a warning and returns false, and later checks
            // are not run.
            if (!environment.isLicenseActive)
            {
                LogWarning("IsLicenseActive", $"Environment({environment.name}) do not have a valid license. Hence no message pattern analysis performed");
                return false;
            }
            // The policy is requested only after the licence flag passes, and a null result counts
            // as no access.
            var policy = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            if (policy == null)
            {
                LogWarning("IsLicenseActive", $"Environment({environment.name}) license policy cannot be retrieved. Hence no message pattern analysis performed");
                return false;
            }
            if (!policy.canAccessAnalyticMessageFlow)
            {
                LogWarning("IsLicenseActive", $"Environment({environment.name}) do not have a valid license to collect message flow. Hence no message pattern analysis is done.");
                return false;
            }
            return true;
        }
    }
}
