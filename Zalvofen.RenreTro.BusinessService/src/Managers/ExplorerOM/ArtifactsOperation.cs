/*
 * Applies requested status changes to BizTalk artifacts (send ports, orchestrations, receive
 * locations and send port groups) through the ExplorerOM catalog of the management database. The
 * constructor builds the connection string once, and each Change...Status method opens its own
 * BtsCatalogExplorer with it. Each of those methods finds every entity by name, sets the catalog
 * status, mirrors that status onto the passed entity, and commits with one SaveChanges after the
 * loop. The IgnoreMonitoring methods never touch the catalog; they only set a flag on each entity.
 * Private converters map between the ExplorerOM status enums and the entity enums.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM
{
    using Zalvofen.RenreTro.BusinessService.Managers.Database;
    using Zalvofen.RenreTro.BusinessService.Utility;
    internal class ArtifactsOperation
    {
        private readonly BizTalkEnvironmentSetting settings;
        /// <summary>
        /// Points at the management database, built from settings.mgmtDbSqlInstanceName and
        /// settings.mgmtDbName; every catalog method reads it, so it must be set before any of them
        /// runs.
        /// </summary>
        private readonly string connectionString = string.Empty;

        /// <summary>
        /// settings must be non-null, because its database fields are read here to build the
        /// connection string.
        /// </summary>
        public ArtifactsOperation(BizTalkEnvironmentSetting settings)
        {
            var databaseManager = new DatabaseManager();
            this.connectionString = databaseManager.ConstructConnectionString(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            this.settings = settings;
        }

        /// <summary>
        /// Mutates and returns the same collection instance, so the caller sees the new status on
        /// its own entities. Operation values other than the four handled ones leave each port
        /// unchanged, but SaveChanges still runs.
        /// </summary>
        internal SendPortCollection ChangeSendPortStatus(SendPortCollection sendPorts, SendPortOperation operation)
        {
            var btsCatalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = this.connectionString };
            foreach (var sendPort in sendPorts)
            {
                // The lookup is by name only, so the entity's name must match the deployed send
                // port name exactly.
                Microsoft.BizTalk.ExplorerOM.SendPort port = btsCatalog.SendPorts[sendPort.name];
                // The four checks are independent ifs; since operation holds one value, at most
                // one of them applies per port.
                if (operation == SendPortOperation.Start)
                {
                    port.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Started;
                    sendPort.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Started;
                }

                if (operation == SendPortOperation.Stop)
                {
                    port.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                    sendPort.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Stopped;
                }

                // Enlisting sets Stopped, not Started: in BizTalk a stopped send port is enlisted
                // but does not process messages.
                if (operation == SendPortOperation.Enlist)
                {
                    port.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                    sendPort.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Stopped;
                }

                // Bound is the unenlisted state of a send port, so unenlisting maps to it on both
                // sides.
                if (operation == SendPortOperation.Unenlist)
                {
                    port.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Bound;
                    sendPort.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Bound;
                }
            }
            // All port changes are held in the catalog object and committed together here; an
            // exception inside the loop skips this call, so nothing is saved.
            btsCatalog.SaveChanges();

            return sendPorts;
        }

        /// <summary>
        /// Like the send port method, this mutates the passed entities and returns the same
        /// collection, then commits all changes in one SaveChanges.
        /// </summary>
        internal OrchestrationCollection ChangeOrchestrationStatus(OrchestrationCollection orchestrations, OrchestrationOperation operation)
        {
            var btsCatalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = this.connectionString };

            foreach (var orchestration in orchestrations)
            {
                // The same orchestration name can exist in several deployed assemblies or
                // versions, so this gathers every non-null match across all assemblies instead of
                // taking the first.
                var orche = btsCatalog.Assemblies.Cast<Microsoft.BizTalk.ExplorerOM.BtsAssembly>().Select(assembly => assembly.Orchestrations[orchestration.name]).Where(orch => orch != null);

                // Example: if versions 1.0 and 2.0 of an assembly both contain ProcessOrder, both
                // matches are visited. Only the one whose AssemblyQualifiedName equals the
                // entity's is changed.
                foreach (var orch in orche)
                {
                    //Need to check if the assembly is having multiple versions exist
                    if (orch != null && (orch.AssemblyQualifiedName == orchestration.assemblyQualifiedName))
                    {
                        // The catalog has no separate stopped state here, so Stop and Enlist both
                        // set Enlisted in the catalog while the entity records Stopped. Start sets
                        // Started, and Unenlist pairs Unenlisted with the entity's Unbound.
                        if (operation == OrchestrationOperation.Start)
                        {
                            orch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started;
                            orchestration.status = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus.Started;
                        }

                        if (operation == OrchestrationOperation.Stop)
                        {
                            orch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted;
                            orchestration.status = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus.Stopped;
                        }

                        if (operation == OrchestrationOperation.Enlist)
                        {
                            orch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted;
                            orchestration.status = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus.Stopped;
                        }

                        if (operation == OrchestrationOperation.Unenlist)
                        {
                            orch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unenlisted;
                            orchestration.status = Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus.Unbound;
                        }
                    }
                }
            }
            btsCatalog.SaveChanges();

            return orchestrations;
        }

        internal ReceiveLocationCollection ChangeReceiveLocationStatus(ReceiveLocationCollection receiveLocations, ReceiveLocationOperation operation)
        {
            var btsCatalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = this.connectionString };

            // The flag is resolved before any location is touched, so an operation other than
            // Enable or Disable throws before anything is changed or saved.
            bool isEnabled;
            switch (operation)
            {
                case ReceiveLocationOperation.Enable:
                    isEnabled = true;
                    break;
                case ReceiveLocationOperation.Disable:
                    isEnabled = false;
                    break;
                default:
                    throw new Exception("Unknown ReceiveLocation Operation");
            }

            // ReceiveLocation here is the entity type; the ExplorerOM types are always written
            // fully qualified in this file.
            foreach (ReceiveLocation rl in receiveLocations)
            {
                // Receive locations are reached only through their receive ports, so every port is
                // searched and the first location with that name wins. If no port has one, the
                // result is null and the assignment below throws before SaveChanges.
                var receiveLocation = btsCatalog.ReceivePorts.Cast<Microsoft.BizTalk.ExplorerOM.ReceivePort>().Select(receivePort => receivePort.ReceiveLocations[rl.name])
                    .FirstOrDefault(orch => orch != null);

                receiveLocation.Enable = isEnabled;
                // The entity's flag is mirrored so the returned collection reflects what is about
                // to be committed.
                rl.isEnabled = isEnabled;
            }

            btsCatalog.SaveChanges();

            return receiveLocations;
        }

        /// <summary>
        /// Uses the same status mapping as send ports: Enlist gives Stopped and Unenlist gives
        /// Bound. All groups are committed together by the single SaveChanges after the loop.
        /// </summary>
        internal SendPortGroupCollection ChangeSendPortGroupStatus(SendPortGroupCollection sendPortGroups, SendPortGroupOperation operation)
        {
            var btsCatalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = this.connectionString };
            foreach (var spGroup in sendPortGroups)
            {
                // Groups are looked up by name in the catalog's SendPortGroups collection, so
                // names must match the deployed groups.
                var sendPortGroup = btsCatalog.SendPortGroups[spGroup.name];

                if (operation == SendPortGroupOperation.Start)
                {
                    sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Started;
                    spGroup.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Started;
                }
                if (operation == SendPortGroupOperation.Stop)
                {
                    sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                    spGroup.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Stopped;
                }
                if (operation == SendPortGroupOperation.Enlist)
                {
                    sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                    spGroup.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Stopped;
                }
                if (operation == SendPortGroupOperation.Unenlist)
                {
                    sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Bound;
                    spGroup.status = Zalvofen.RenreTro.BusinessService.EntityObjects.PortStatus.Bound;
                }
            }
            btsCatalog.SaveChanges();
            return sendPortGroups;
        }

        /// <summary>
        /// Sets or clears isIgnoreMonitoring on each send port without touching the catalog. Each
        /// entity is added to a new collection that is returned, so the result is a different
        /// collection object from the input. With any other operation the flag is left as it was,
        /// but the entity is still added.
        /// </summary>
        internal SendPortCollection ChangeSendPortIgnoreMonitoring(SendPortCollection sendPorts, SendPortOperation operation)
        {
            // Resolves the executing user and splits it into domain and user name.
            var loggedInUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(loggedInUser);
            string userName = IdentityHelper.GetUserName(loggedInUser);

            var activityLogCollection = new SendPortCollection();

            foreach (var sendPort in sendPorts)
            {
                if (operation == SendPortOperation.SetIgnoreMonitoring)
                    sendPort.isIgnoreMonitoring = true;

                if (operation == SendPortOperation.ReleaseIgnoreMonitoring)
                    sendPort.isIgnoreMonitoring = false;

                activityLogCollection.Add(sendPort);
            }
            return activityLogCollection;

        }

        /// <summary>
        /// Follows the same pattern as the send port version: the flag is set or cleared per
        /// orchestration, and all entities are gathered into a new collection.
        /// </summary>
        internal OrchestrationCollection ChangeOrchestrationIgnoreMonitoring(OrchestrationCollection orchestrations, OrchestrationOperation operation)
        {
            var loggedInUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(loggedInUser);
            string userName = IdentityHelper.GetUserName(loggedInUser);

            var activityLogCollection = new OrchestrationCollection();

            foreach (var orchestration in orchestrations)
            {
                if (operation == OrchestrationOperation.SetIgnoreMonitoring)
                    orchestration.isIgnoreMonitoring = true;

                if (operation == OrchestrationOperation.ReleaseIgnoreMonitoring)
                    orchestration.isIgnoreMonitoring = false;


                activityLogCollection.Add(orchestration);
            }
            return activityLogCollection;

        }

        /// <summary>
        /// Works like the other IgnoreMonitoring methods for receive locations. Unlike
        /// ChangeReceiveLocationStatus, it does not throw on operations it does not handle.
        /// </summary>
        internal ReceiveLocationCollection ChangeReceiveLocationIgnoreMonitoring(ReceiveLocationCollection receiveLocations, ReceiveLocationOperation operation)
        {
            var loggedInUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(loggedInUser);
            string userName = IdentityHelper.GetUserName(loggedInUser);

            var activityLogCollection = new ReceiveLocationCollection();

            foreach (var receiveLocation in receiveLocations)
            {
                if (operation == ReceiveLocationOperation.SetIgnoreMonitoring)
                    receiveLocation.isIgnoreMonitoring = true;

                if (operation == ReceiveLocationOperation.ReleaseIgnoreMonitoring)
                    receiveLocation.isIgnoreMonitoring = false;


                activityLogCollection.Add(receiveLocation);
            }
            return activityLogCollection;

        }

        /// <summary>
        /// Works like the other IgnoreMonitoring methods for send port groups; entities are
        /// gathered into a new SendPortGroupCollection.
        /// </summary>
        internal SendPortGroupCollection ChangeSendPortGroupIgnoreMonitoring(SendPortGroupCollection sendPortGroups, SendPortGroupOperation operation)
        {
            var loggedInUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(loggedInUser);
            string userName = IdentityHelper.GetUserName(loggedInUser);

            var activityLogCollection = new SendPortGroupCollection();

            foreach (var sendPortGroup in sendPortGroups)
            {
                if (operation == SendPortGroupOperation.SetIgnoreMonitoring)
                    sendPortGroup.isIgnoreMonitoring = true;

                if (operation == SendPortGroupOperation.ReleaseIgnoreMonitoring)
                    sendPortGroup.isIgnoreMonitoring = false;


                activityLogCollection.Add(sendPortGroup);
            }
            return activityLogCollection;

        }

        /// <summary>
        /// Maps catalog status to entity status. Bound becomes Started, so a round trip is not
        /// symmetric: Bound becomes Started, and converting back gives Started. Any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private static PortStatus ConvertPortStatus(Microsoft.BizTalk.ExplorerOM.PortStatus status)
        {
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Bound:
                    return PortStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped:
                    return PortStatus.Stopped;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Started:
                    return PortStatus.Started;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }

        /// <summary>
        /// One-to-one reverse mapping from the entity's Bound, Started and Stopped to the catalog
        /// values of the same name; any other value throws.
        /// </summary>
        private static Microsoft.BizTalk.ExplorerOM.PortStatus ConvertPortStatus(PortStatus status)
        {
            switch (status)
            {
                case PortStatus.Bound:
                    return Microsoft.BizTalk.ExplorerOM.PortStatus.Bound;
                case PortStatus.Started:
                    return Microsoft.BizTalk.ExplorerOM.PortStatus.Started;
                case PortStatus.Stopped:
                    return Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }

        /// <summary>
        /// Maps Unenlisted to Unbound, Enlisted to Bound and Started to Started. Any other catalog
        /// status throws ArgumentOutOfRangeException.
        /// </summary>
        private static OrchestrationStatus ConvertOrchestrationStatus(Microsoft.BizTalk.ExplorerOM.OrchestrationStatus status)
        {
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unenlisted:
                    return OrchestrationStatus.Unbound;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted:
                    return OrchestrationStatus.Bound;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started:
                    return OrchestrationStatus.Started;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }
    }
}
