/*
 * Reads and corrects the state of BizTalk send port groups through the ExplorerOM catalog of a
 * management database. The constructor turns an environment setting into a connection string, and
 * each call hands that string to a fresh BtsCatalogExplorer. Reading maps one application's groups
 * into plugin entities. Correcting walks the configured groups, changes any group whose status
 * differs from the expected one, and saves each group on its own. It then writes an audit entry
 * and an auto-correct count for every change and returns warnings and errors as Issue objects.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELVETRO.Plugin.App.SendPortGroups
{
    class ExplorerOMManager
    {
       
        /// <summary>
        /// Kept for the audit and auto-correct calls made after corrections; its Id must parse as a
        /// Guid there.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environment;
        private readonly string connectionString = string.Empty;
       
        internal ExplorerOMManager(BizTalkEnvironmentSetting setting)
        {
            // Built once, so every catalog this instance creates points at the same management
            // database.
            connectionString = ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);
            environment = setting;
        }

        internal SendPortGroupCollection GetSendPortGroups(string applicationName)
        {
            // A new catalog per call, so the groups read reflect the database at this moment.
            Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer catalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer() { ConnectionString = connectionString };
            Microsoft.BizTalk.ExplorerOM.Application app = catalog.Applications[applicationName];
            return MapSendPortGroups(applicationName,app.SendPortGroups);
        }

        /// <summary>
        /// Problems are returned as Issues rather than thrown. isAutoCorrected becomes true as soon
        /// as any group's status is assigned.
        /// </summary>
        internal List<Issue> ChangeSendPortGroupStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringSendPortGroupCollection sendPortGroups, out bool isAutoCorrected)
        {
            List<Issue> issues = new List<Issue>();
            List<string> warningCollection = new List<string>();

            isAutoCorrected = false;

            try
            {
                Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer catalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer() { ConnectionString = connectionString };
                List<SendPortGroupAudit> ActualAuditTrackings = new List<SendPortGroupAudit>();

                foreach (MonitoringSendPortGroup monitoringSendPortGroup in sendPortGroups)
                {
                    // The lookup is by name across the whole catalog, not only within the group's
                    // own application.
                    Microsoft.BizTalk.ExplorerOM.SendPortGroup sendPortGroup = catalog.SendPortGroups[monitoringSendPortGroup.name];

                    if (sendPortGroup == null)
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Configured Send Port Group {0}. No longer exist in the Environment. So cannot change state.", monitoringSendPortGroup.name)
                        });
                        // A missing group gives a warning and does not stop the remaining groups.
                        continue;
                    }

                    // Groups not flagged for correction are only checked for existence.
                    if (monitoringSendPortGroup.setToExpectedState)
                    {
                        try
                        {
                            Microsoft.BizTalk.ExplorerOM.PortStatus status = sendPortGroup.Status;

                            // ExplorerOM's Bound is reported as "Unenlisted". For example, a Bound
                            // group expected Started yields "X. State changed from 'Unenlisted' to
                            // 'Started' by monitoring service" and a Start audit.
                            string stateFrom = status == Microsoft.BizTalk.ExplorerOM.PortStatus.Bound ? "Unenlisted" : status.ToString();

                            // expectedState holds one value, so at most one of these three
                            // branches runs for a group.
                            if (monitoringSendPortGroup.expectedState == ExpectedMonitoringState.Started && sendPortGroup.Status != Microsoft.BizTalk.ExplorerOM.PortStatus.Started)
                            {
                                sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Started;
                                warningCollection.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", monitoringSendPortGroup.name, stateFrom, monitoringSendPortGroup.expectedState));
                                isAutoCorrected = true;
                                ActualAuditTrackings.Add(new SendPortGroupAudit
                                {
                                    ApplicationName = monitoringSendPortGroup.applicationName,
                                    Operation = ApplicationAuditOperation.Start,
                                    SendPortGroupName = monitoringSendPortGroup.name
                                });
                            }

                            if (monitoringSendPortGroup.expectedState == ExpectedMonitoringState.Stopped && sendPortGroup.Status != Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped)
                            {
                                sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped;
                                warningCollection.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", monitoringSendPortGroup.name, stateFrom, monitoringSendPortGroup.expectedState));
                                isAutoCorrected = true;
                                ActualAuditTrackings.Add(new SendPortGroupAudit
                                {
                                    ApplicationName = monitoringSendPortGroup.applicationName,
                                    Operation = ApplicationAuditOperation.Stop,
                                    SendPortGroupName = monitoringSendPortGroup.name
                                });
                            }

                            if (monitoringSendPortGroup.expectedState == ExpectedMonitoringState.Bound && sendPortGroup.Status != Microsoft.BizTalk.ExplorerOM.PortStatus.Bound)
                            {
                                sendPortGroup.Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Bound;
                                // Inside this branch expectedState is always Bound, so the target
                                // text is "Unenlisted", matching how stateFrom is worded.
                                string stateToCorrect = monitoringSendPortGroup.expectedState == ExpectedMonitoringState.Bound ? "Unenlisted" : monitoringSendPortGroup.expectedState.ToString();
                                warningCollection.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", monitoringSendPortGroup.name, stateFrom, stateToCorrect));
                                isAutoCorrected = true;
                                ActualAuditTrackings.Add(new SendPortGroupAudit
                                {
                                    ApplicationName = monitoringSendPortGroup.applicationName,
                                    Operation = ApplicationAuditOperation.Unenlist,
                                    SendPortGroupName = monitoringSendPortGroup.name
                                });
                            }

                            // Saving happens per group, even when nothing changed, so a failure
                            // here affects only this group's pending change.
                            catalog.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            // Drops the unsaved change so it is not carried into the next group's
                            // SaveChanges on the same catalog.
                            catalog.DiscardChanges();
                            issues.Add(new Issue
                            {
                                IssueType = IssueType.Error,
                                IssueDescription = "Exception raised while trying to set send Port Group to expected state. Ex:" + ex
                            });
                        }
                    }
                }

                // Audits and counters are written only after every group has been processed, one
                // pair per recorded change.
                foreach (SendPortGroupAudit audit in ActualAuditTrackings)
                {
                    GovernanceHelper.AuditApplicationOperation(environment, audit.ApplicationName, audit.SendPortGroupName, ApplicationAuditArtifactType.SendPortGroup, audit.Operation);
                    
                    DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, audit.SendPortGroupName, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-group handling, such as the catalog, the lookup
                // or the audit writes. Any warnings gathered before the failure are still
                // returned.
                issues.Add(new Issue
                {
                    IssueType = IssueType.Error,
                    IssueDescription = "Exception raised while trying to set Send Port Group to expected state. Ex:" + ex
                });
            }

            // State-change warnings come after all errors and missing-group warnings in the
            // returned list.
            issues.AddRange(warningCollection.Select(warningString => new Issue {IssueType = IssueType.Warning, IssueDescription = warningString}));
        
            return issues;
        }

        private SendPortGroupCollection MapSendPortGroups(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPortGroupCollection sendPortGroupCollection)
        {
            SendPortGroupCollection sendPortGroups = new SendPortGroupCollection();
            // Keeps the catalog's order. An unmappable status throws from here and no partial
            // collection is returned.
            foreach (Microsoft.BizTalk.ExplorerOM.SendPortGroup spg in sendPortGroupCollection)
            {
                SendPortGroup sendpOrtGroup = MapSendPortGroup(applicationName, spg);
                sendPortGroups.Add(sendpOrtGroup);
            }

            return sendPortGroups;
        }

        private static SendPortGroup MapSendPortGroup(string applicationName, Microsoft.BizTalk.ExplorerOM.SendPortGroup spg)
        {
            return new SendPortGroup
            {
                name = spg.Name,
                applicationName = applicationName,
                status = ConvertExplorerOMEnum(spg.Status),
            };
        }

        /// <summary>
        /// Maps ExplorerOM's Bound to the plugin's Bound. Any other status throws, which stops
        /// the whole mapping of the collection.
        /// </summary>
        private static PortStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.PortStatus status)
        {
            // Started, Bound and Stopped map to the plugin values of the same name. Every other
            // ExplorerOM status throws.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Started:
                    return PortStatus.Started;

                case Microsoft.BizTalk.ExplorerOM.PortStatus.Bound:
                    return PortStatus.Bound;

                case Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped:
                    return PortStatus.Stopped;

                default:
                    throw new Exception("Unknown port status");
            }
        }

        static string ConstructConnectionString(string dbServer, string db)
        {
            // Uses a 7-second connection timeout and Windows authentication, so the process
            // identity needs access to the management database.
            return string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, 7);
        }
        #region private class
        /// <summary>
        /// Holds a pending audit record so that governance and counter writes can run after all
        /// status changes.
        /// </summary>
        class SendPortGroupAudit
        {
            public string ApplicationName { get; set; }
            public string SendPortGroupName { get; set; }
            public ApplicationAuditOperation Operation { get; set; }
        }
        #endregion
    }
}
