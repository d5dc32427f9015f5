/*
 * Reads and changes receive locations in a BizTalk group through ExplorerOM. Each public call
 * opens a new BtsCatalogExplorer on the management database, whose connection string the
 * constructor builds with integrated security and a 7-second timeout. GetReceiveLocations walks an
 * application's receive ports and turns each location into a data contract through
 * MapReceiveLocations. ChangeReceiveLocationStatus toggles monitored locations to their expected
 * state and saves all changes at once. After the save it writes a governance audit and raises the
 * auto-correct count for each change. Failures are returned as Issue entries rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using Microsoft.BizTalk.ExplorerOM;
using BtsApplication = Microsoft.BizTalk.ExplorerOM.Application;
using BtsReceiveLocation = Microsoft.BizTalk.ExplorerOM.ReceiveLocation;
using ReceiveLocation = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveLocation;
using ReceiveHandler = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ReceiveHandler;
using ProtocolType = SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects.ProtocolType;

namespace SELVETRO.Plugin.App.ReceiveLocations
{
    internal class ExplorerOMManager
    {
        private readonly string connectionString = string.Empty;
        private readonly BizTalkEnvironmentSetting environment;

        internal ExplorerOMManager(BizTalkEnvironmentSetting setting)
        {
            // setting must not be null; its management database instance and name are captured
            // once, and later calls reuse them.
            this.connectionString = ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);
            this.environment = setting;
        }

        internal ReceiveLocationCollection GetReceiveLocations(string applicationName)
        {
            // A new catalog is used for every call, so no ExplorerOM state is shared between
            // calls.
            BtsCatalogExplorer catalog = new BtsCatalogExplorer { ConnectionString = this.connectionString };

            // applicationName must name an application in the group, because its ReceivePorts
            // collection is read directly.
            BtsApplication application = catalog.Applications[applicationName];

            ReceiveLocationCollection receiveLocations = new ReceiveLocationCollection();

            foreach (ReceivePort receivePort in application.ReceivePorts)
            {
                // MapReceiveLocations returns null for a port without a ReceiveLocations
                // collection. Skipping that case keeps null out of AddRange.
                var receiveLocationCollection = MapReceiveLocations(receivePort);
                if (receiveLocationCollection != null)
                {
                    receiveLocations.AddRange(receiveLocationCollection);
                }
            }

            return receiveLocations;
        }

        /// <summary>
        /// Returns warnings and errors as Issue items. isAutoCorrected is set as soon as any
        /// location's Enable flag is changed in memory, which happens before SaveChanges runs.
        /// </summary>
        internal List<Issue> ChangeReceiveLocationStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName,
            MonitoringReceiveLocationCollection receiveLocations, out bool isAutoCorrected)
        {
            List<Issue> issues = new List<Issue>();
            List<string> warnings = new List<string>();
            isAutoCorrected = false;
            try
            {
                BtsCatalogExplorer catalog = new BtsCatalogExplorer { ConnectionString = this.connectionString };
                List<ReceiveLocationAudit> audits = new List<ReceiveLocationAudit>();
                foreach (var monitoringReceiveLocation in receiveLocations)
                {
                    // Searches every receive port in the catalog, not just one application's
                    // ports, and takes the first port whose lookup by name gives a location.
                    // Example: with ports A and B and location "X" only on B, A yields null and B
                    // yields X.
                    BtsReceiveLocation receiveLocation =
                        catalog.ReceivePorts.Cast<ReceivePort>().Select(
                            receivePort => receivePort.ReceiveLocations[monitoringReceiveLocation.name])
                            .FirstOrDefault(r => r != null);

                    // A name that no longer exists becomes a warning, and the loop moves on to the
                    // next location.
                    if (receiveLocation == null)
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription =
                                string.Format(
                                    "Configured Receive Location {0}. No longer exist in the Environment. . So cannot change state.",
                                    monitoringReceiveLocation.name)
                        });
                        continue;
                    }

                    // The state is changed only when the current Enable flag differs from
                    // expectedState; a location that already matches records nothing.
                    if (monitoringReceiveLocation.setToExpectedState)
                    {
                        if (monitoringReceiveLocation.expectedState == ExpectedMonitoringState.Enabled && receiveLocation.Enable == false)
                        {
                            receiveLocation.Enable = true;
                            warnings.Add(string.Format("{0}. State changed from 'Disabled' to 'Enabled' by monitoring service", receiveLocation.Name));
                            isAutoCorrected = true;
                            // The audit is only collected here. It is written after SaveChanges
                            // succeeds, so no audit or count is recorded for changes that were
                            // never saved.
                            audits.Add(new ReceiveLocationAudit
                            {
                                ApplicationName = receiveLocation.ReceivePort.Application.Name,
                                Operation = ApplicationAuditOperation.Enable,
                                ReceiveLocationName = receiveLocation.Name
                            });
                        }
                        if (monitoringReceiveLocation.expectedState == ExpectedMonitoringState.Disabled && receiveLocation.Enable)
                        {
                            receiveLocation.Enable = false;
                            warnings.Add(string.Format("{0}. State changed from 'Enabled' to 'Disabled' by monitoring service", receiveLocation.Name));
                            isAutoCorrected = true;
                            audits.Add(new ReceiveLocationAudit
                            {
                                ApplicationName = receiveLocation.ReceivePort.Application.Name,
                                Operation = ApplicationAuditOperation.Disable,
                                ReceiveLocationName = receiveLocation.Name
                            });
                        }
                    }
                }
                // A single SaveChanges commits every toggle together. If it throws, the catch
                // records an error and the audit loop below is skipped.
                catalog.SaveChanges();

                foreach (var receiveLocationAudit in audits)
                {
                    GovernanceHelper.AuditApplicationOperation(this.environment,
                   receiveLocationAudit.ApplicationName,
                   receiveLocationAudit.ReceiveLocationName,
                   ApplicationAuditArtifactType.ReceiveLocation,
                   receiveLocationAudit.Operation);

                    // environment.Id must be a GUID string. Otherwise the constructor throws, and
                    // the catch below reports the error.
                    DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(this.environment.Id), monitorGroupType, monitorGroupName, monitorName,
                        receiveLocationAudit.ReceiveLocationName, String.Empty);
                }
            }
            catch (Exception e)
            {
                // The whole exception text, including the stack, goes into the error description.
                issues.Add(new Issue
                {
                    IssueType = IssueType.Error,
                    IssueDescription =
                        string.Format(@"Exception raised while trying to set receive locations to expected state. Ex:{0}", e)
                });
            }

            // Warnings are appended after the catch, so state-change warnings gathered before an
            // exception are still returned, listed after the other issues.
            issues.AddRange(warnings.Select(warningString => new Issue { IssueType = IssueType.Warning, IssueDescription = warningString }));
            return issues;
        }

        /// <summary>
        /// Copies only the listed BizTalk values; description and isOrphaned are left unset. The
        /// port's name and two-way flag are copied onto each of its locations.
        /// </summary>
        private static IEnumerable<ReceiveLocation> MapReceiveLocations(ReceivePort receivePortB)
        {
            if (receivePortB.ReceiveLocations == null)
                return null;

            ReceiveLocationCollection receiveLocationColl = new ReceiveLocationCollection();
            foreach (BtsReceiveLocation receiveLocationLoadDTO in receivePortB.ReceiveLocations)
            {
                ReceiveLocation receiveLocation = new ReceiveLocation
                {
                    name = receiveLocationLoadDTO.Name,
                    address = receiveLocationLoadDTO.Address,
                    isPrimary = receiveLocationLoadDTO.IsPrimary,
                    receivePortName = receivePortB.Name,
                    isTwoWay = receivePortB.IsTwoWay,
                    isEnabled = receiveLocationLoadDTO.Enable
                };
                // The handler is built only when BizTalk reports one. transportType or hostName
                // stays null when the matching BizTalk value is null.
                if (receiveLocationLoadDTO.ReceiveHandler != null)
                {
                    var receiveHandlerDTO = receiveLocationLoadDTO.ReceiveHandler;
                    var receiveHandler = new ReceiveHandler();
                    if (receiveHandlerDTO.TransportType != null)
                    {
                        var transportTypeConfig = new ProtocolType();
                        transportTypeConfig.name = receiveHandlerDTO.TransportType.Name;
                        receiveHandler.transportType = transportTypeConfig;
                    }
                    if (receiveHandlerDTO.Host != null)
                    {
                        receiveHandler.hostName = receiveHandlerDTO.Host.Name;
                    }
                    receiveLocation.receiveHandler = receiveHandler;
                }

                receiveLocationColl.Add(receiveLocation);
            }
            return receiveLocationColl;
        }

        /// <summary>
        /// Uses a 7-second connection timeout with Windows integrated security against the given
        /// server and database.
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            String connectionString = String.Format(
                @"Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db,
                7);
            return connectionString;
        }

        /// <summary>
        /// Captures the names and the operation while the catalog objects are in hand, so auditing
        /// can happen after SaveChanges.
        /// </summary>
        private class ReceiveLocationAudit
        {
            public string ApplicationName { get; set; }
            public string ReceiveLocationName { get; set; }
            public ApplicationAuditOperation Operation { get; set; }
        }
    }
}
