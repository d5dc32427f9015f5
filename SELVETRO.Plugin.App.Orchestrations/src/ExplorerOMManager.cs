/*
 * Reads and corrects BizTalk orchestration states through the ExplorerOM catalog of the management
 * database named by an environment setting. The constructor builds a single connection string, and
 * each public call hands it to a new BtsCatalogExplorer. GetOrchestrations maps one application's
 * orchestrations to entity objects. ChangeOrchestrationStatus finds each monitored orchestration
 * across every assembly, moves it to its expected state and saves that orchestration. Only after
 * the loop does it write audit records and auto-correct counts. ConvertExplorerOMEnum is used by
 * both paths and throws on any state it does not map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using Entity = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using Microsoft.BizTalk.ExplorerOM;

namespace SELVETRO.Plugin.App.Orchestrations
{
    class ExplorerOMManager
    {
        /// <summary>
        /// Kept for its Id, which is parsed as a Guid for the database counts, and passed whole to
        /// the governance audit.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environment;

        private readonly string connectionString = string.Empty;

        internal ExplorerOMManager(BizTalkEnvironmentSetting setting)
        {
            // No catalog is opened here; the string is only stored for later calls.
            connectionString = ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);
            environment = setting;
        }
        
        internal OrchestrationCollection GetOrchestrations(string applicationName)
        {
            // A new explorer is created on each call, so nothing is cached between calls.
            var catalogExplorer = new BtsCatalogExplorer { ConnectionString = connectionString };

            Application application = catalogExplorer.Applications[applicationName];

            // The caller's applicationName is copied onto every mapped entity rather than read
            // back from the catalog.
            return MapOrchestrations(applicationName, application.Orchestrations);

        }

        /// <summary>
        /// Errors for one orchestration become Error issues and the loop continues with the next.
        /// State-change warnings are appended after every other issue.
        /// </summary>
        internal List<Issue> ChangeOrchestrationStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringOrchestrationCollection orchestrations, out bool isAutoCorrected)
        {
            var issues = new List<Issue>();
            // Kept apart from issues so that all state-change warnings end up after every other
            // issue.
            var warnings = new List<string>();
            isAutoCorrected = false;
            try
            {
                var catalog = new BtsCatalogExplorer { ConnectionString = connectionString };

                // Audits are collected here and written only after all orchestrations are
                // processed, so an exception caught by the outer catch also skips every audit and
                // count increase.
                List<OrchestrationAudit> orchAudit = new List<OrchestrationAudit>();

                foreach (var orch in orchestrations)
                {
                    BtsOrchestration btsOrch = null;

                    // Looks the name up in every assembly and keeps only the hits. The same name
                    // can exist in several assemblies, so the assembly-qualified name picks one,
                    // and if more than one matches, the last match wins.
                    foreach (var assembly in catalog.Assemblies.Cast<BtsAssembly>().Select(assembly => assembly.Orchestrations[orch.name]).Where(orch2 => orch2 != null))
                    {
                        if ((assembly != null) && (assembly.AssemblyQualifiedName == orch.assemblyQualifiedName))
                        {
                            btsOrch = assembly;
                        }
                    }

                    // A name with no match on its qualified name gives a Warning issue, and the
                    // loop goes on to the next orchestration.
                    if (btsOrch == null)
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Configured Orchestration {0}. No longer exist in the Environment. So cannot change state.", orch.assemblyQualifiedName)
                        });
                    }
                    else if (orch.setToExpectedState)
                    {
                        // Orchestrations whose setToExpectedState is false are found but left
                        // unchanged, and they produce no issue.
                        try
                        {
                            var state = btsOrch.Status;
                            // The conversion throws on any status other than Enlisted, Started or
                            // Unenlisted. The catch below then reports an Error and makes no
                            // change for this orchestration.
                            var converted = ConvertExplorerOMEnum(btsOrch.Status);
                            // btsState holds the same value as state, so the checks below compare
                            // against the status as read before any change.
                            var btsState = state;

                            // Each of the four checks tests a different expectedState, so at most
                            // one runs. For example, expected Stopped with BizTalk Started sets
                            // Enlisted, logs "X. State changed from 'Started' to 'Stopped'…" and
                            // audits Stop. The 'from' text is the converted entity value, so
                            // Enlisted appears as 'Stopped' and Unenlisted as 'Unbound'.
                            if (orch.expectedState == ExpectedMonitoringState.Started && btsState != Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started)
                            {
                                btsOrch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started;

                                warnings.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", orch.assemblyQualifiedName, converted, orch.expectedState));
                                isAutoCorrected = true;

                                orchAudit.Add(new OrchestrationAudit{ApplicationName = orch.applicationName, OrchestrationName = orch.name, AssemblyName = orch.assemblyQualifiedName, Operation = ApplicationAuditOperation.Start});
                            }

                            // Stopped and Bound both mean Enlisted in BizTalk; only the audit
                            // operation differs, Stop or Enlist.
                            if (orch.expectedState == ExpectedMonitoringState.Stopped && btsState != Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted)
                            {
                                btsOrch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted;

                                warnings.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", orch.assemblyQualifiedName, converted, orch.expectedState));
                                isAutoCorrected = true;

                                orchAudit.Add(new OrchestrationAudit { ApplicationName = orch.applicationName, OrchestrationName = orch.name, AssemblyName = orch.assemblyQualifiedName, Operation = ApplicationAuditOperation.Stop });
                            }

                            if (orch.expectedState == ExpectedMonitoringState.Bound && btsState != Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted)
                            {
                                btsOrch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted;

                                warnings.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", orch.assemblyQualifiedName, converted, orch.expectedState));
                                isAutoCorrected = true;

                                orchAudit.Add(new OrchestrationAudit { ApplicationName = orch.applicationName, OrchestrationName = orch.name, AssemblyName = orch.assemblyQualifiedName, Operation = ApplicationAuditOperation.Enlist });
                            }

                            // 0 is the unset default of ExpectedMonitoringState, so a record whose
                            // expected state was never set is unenlisted.
                            if (orch.expectedState == 0 && btsState != Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unenlisted)
                            {
                                btsOrch.Status = Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unenlisted;

                                warnings.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", orch.assemblyQualifiedName, converted, orch.expectedState));
                                isAutoCorrected = true;

                                orchAudit.Add(new OrchestrationAudit { ApplicationName = orch.applicationName, OrchestrationName = orch.name, AssemblyName = orch.assemblyQualifiedName, Operation = ApplicationAuditOperation.Unenlist });
                            }

                            // Saving after each orchestration keeps changes that already succeeded
                            // even if a later one fails. It runs even when no check matched.
                            catalog.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            // The same catalog object is reused across the loop, so the failed
                            // orchestration's pending change is discarded here. Otherwise it would
                            // be carried into the next orchestration's SaveChanges.
                            catalog.DiscardChanges();
                            issues.Add(new Issue
                            {
                                IssueType = IssueType.Error,
                                IssueDescription = string.Format("Exception raised while trying to set Orchestrations to expected state. Ex:{0}", ex)
                            });
                        }
                    }
                }

                foreach (var artifactAudit in orchAudit)
                {
                    // Each recorded change gets one governance audit and one auto-correct count
                    // increase, keyed by orchestration name and assembly-qualified name.
                    GovernanceHelper.AuditApplicationOperation(environment, artifactAudit.ApplicationName, artifactAudit.OrchestrationName, ApplicationAuditArtifactType.Orchestration, artifactAudit.Operation);

                    // environment.Id is parsed as a Guid on each pass; if it is not a valid Guid,
                    // the outer catch records an Error and the remaining audits are skipped.
                    DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, artifactAudit.OrchestrationName, artifactAudit.AssemblyName);
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers creating the catalog, the assembly lookups and the audit
                // loop. Warnings gathered before the failure are still appended below.
                issues.Add(new Issue
                {
                    IssueType = IssueType.Error,
                    IssueDescription = string.Format("Exception raised while trying to set Orchestrations to expected state. Ex:{0}", ex)
                });
            }

            issues.AddRange(warnings.Select(warningString => new Issue { IssueType = IssueType.Warning, IssueDescription = warningString }));

            return issues;
        }

        private OrchestrationCollection MapOrchestrations(string applicationName, BtsOrchestrationCollection orchestrationCollection)
        {
            var orchestrations = new OrchestrationCollection();

            // Each BizTalk orchestration becomes one entity. Status conversion throws on an
            // unmapped state, which ends the whole mapping.
            foreach (BtsOrchestration orch in orchestrationCollection)
            {
                var bizOrchestration = new BizTalkOrchestration
                {
                    name = orch.FullName,
                    applicationName = applicationName,
                    status = ConvertExplorerOMEnum(orch.Status),
                    assemblyQualifiedName = orch.AssemblyQualifiedName,
                    description = orch.Description
                };

                // An orchestration without a host leaves hostName null, and EmitDefaultValue=false
                // then leaves it out when serialized.
                if (orch.Host != null)
                    bizOrchestration.hostName = orch.Host.Name;

                orchestrations.Add(bizOrchestration);
            }

            return orchestrations;
        }

        private static Entity.OrchestrationStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.OrchestrationStatus status)
        {
            // Enlisted maps to Stopped, Started to Started and Unenlisted to Unbound. Any other
            // value throws, and callers either let it propagate or turn it into an Error issue.
            switch (status)
            {
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Enlisted:
                    return Entity.OrchestrationStatus.Stopped;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Started:
                    return Entity.OrchestrationStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.OrchestrationStatus.Unenlisted:
                    return Entity.OrchestrationStatus.Unbound;
                default:
                    throw new Exception("Unknown Orchestration state");
            }
        }

        private static string ConstructConnectionString(string dbServer, string db)
        
        {
            // Connects with Windows authentication (SSPI) and a 7-second connection timeout.
            string connectionString = string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi",
                                                    dbServer, db,
                                                    7);
            return connectionString;
        }

        /// <summary>
        /// Holds one state change until the audit loop, which runs after all orchestrations are
        /// processed.
        /// </summary>
        private class OrchestrationAudit
        {
            public string ApplicationName { get; set; }

            public string OrchestrationName { get; set; }

            public string AssemblyName { get; set; }

            public ApplicationAuditOperation Operation { get; set; }
        }
    }
}
