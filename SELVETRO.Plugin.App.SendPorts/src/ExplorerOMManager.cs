/*
 * Reads and changes BizTalk send ports through the ExplorerOM catalog API against a management
 * database. The constructor builds a connection string from the environment setting. GetSendPorts
 * opens a catalog explorer on that string and maps an application's ports into the plugin's
 * serializable SendPort objects. ChangeSendportStatus moves monitored ports to their expected
 * state, commits every change in one save, and then audits each change and raises its auto-correct
 * count. Each call creates its own explorer, so only the connection string and the environment
 * setting are shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SELVETRO.Plugin.App.SendPorts.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using ExplorerOM = Microsoft.BizTalk.ExplorerOM;

namespace SELVETRO.Plugin.App.SendPorts
{
    internal class ExplorerOMManager
    {
        /// <summary>
        /// Passed whole to the audit helper, and its Id is parsed as a Guid when the auto-correct
        /// count is increased.
        /// </summary>
        private readonly BizTalkEnvironmentSetting environment;
        private readonly string connectionString = string.Empty;
        /// <summary>
        /// Records each port whose status was changed, so that auditing and counting can run only
        /// after SaveChanges has committed the whole batch.
        /// </summary>
        private class SendPortAudit
        {
            public string ApplicationName { get; set; }
            public string SendPortName { get; set; }

            public ApplicationAuditOperation Operation { get; set; }
        }

        internal ExplorerOMManager(BizTalkEnvironmentSetting setting)
        {
            this.connectionString = ConstructConnectionString(setting.MgmtDbSqlInstanceName, setting.MgmtDbName);
            this.environment = setting;
        }

        /// <summary>
        /// Looks the application up by name in a fresh catalog and maps every send port it owns;
        /// each mapped port is labelled with the requested applicationName rather than with a value
        /// read from the port.
        /// </summary>
        internal SendPortCollection GetSendPorts(string applicationName)
        {
            ExplorerOM.BtsCatalogExplorer explorer = new ExplorerOM.BtsCatalogExplorer();
            explorer.ConnectionString = connectionString;
            ExplorerOM.Application application = explorer.Applications[applicationName];
            return MapSendPorts(applicationName, application.SendPorts);
        }

        /// <summary>
        /// Returns, in this order, a warning for each configured port missing from the catalog, an
        /// error if any step throws, and then one warning for each state change. isAutoCorrected
        /// becomes true as soon as any port's status is assigned, before the save.
        /// </summary>
        internal List<Issue> ChangeSendportStatus(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, MonitoringSendPortCollection sendPorts, out bool isAutoCorrected)
        {
            List<Issue> lstIssue = new List<Issue>();
            List<string> warningMessages = new List<string>();
            isAutoCorrected = false;
            try
            {
                ExplorerOM.BtsCatalogExplorer explorer = new ExplorerOM.BtsCatalogExplorer();
                explorer.ConnectionString = this.connectionString;
                List<SendPortAudit> autoCorrectedSendports = new List<SendPortAudit>();
                foreach (MonitoringSendPort sendport in sendPorts)
                {
                    // The lookup is by name across the whole catalog, not within
                    // sendport.applicationName.
                    ExplorerOM.SendPort orch = explorer.SendPorts[sendport.name];

                    if (orch == null)
                    {
                        lstIssue.Add(new Issue() { IssueType = IssueType.Warning, IssueDescription = string.Format("Configured Sendport {0}. No longer exist in the Environment. So cannot change state.", sendport.name) });
                        continue;
                    }

                    if (sendport.setToExpectedState == false)// Monitorign but no auto-correct 
                    {
                        continue;
                    }

                    ExplorerOM.PortStatus currentOrchStatus = orch.Status;
                    // Bound is shown as "Unenlisted" in messages; starting a bound port named X
                    // yields "X. State changed from 'Unenlisted' to 'Started' by monitoring
                    // service".
                    string currentOrchStatusString = currentOrchStatus == ExplorerOM.PortStatus.Bound ? "Unenlisted" : currentOrchStatus.ToString();

                    // Because expectedState holds a single value, at most one of the three
                    // branches can match; if the port already has that status, none runs and
                    // nothing is recorded.
                    if (sendport.expectedState == ExpectedMonitoringState.Started && orch.Status != ExplorerOM.PortStatus.Started)
                    {

                        // Assigning Status only stages the change on this explorer; nothing
                        // reaches the database until SaveChanges runs.
                        orch.Status = ExplorerOM.PortStatus.Started;
                        warningMessages.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", sendport.name, currentOrchStatusString, sendport.expectedState));
                        isAutoCorrected = true;
                        autoCorrectedSendports.Add(new SendPortAudit() { ApplicationName = sendport.applicationName, Operation = ApplicationAuditOperation.Start, SendPortName = sendport.name });
                    }
                    if (sendport.expectedState == ExpectedMonitoringState.Stopped && orch.Status != ExplorerOM.PortStatus.Stopped)
                    {
                        orch.Status = ExplorerOM.PortStatus.Stopped;

                        warningMessages.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", sendport.name, currentOrchStatusString, sendport.expectedState));
                        isAutoCorrected = true;
                        autoCorrectedSendports.Add(new SendPortAudit() { ApplicationName = sendport.applicationName, Operation = ApplicationAuditOperation.Stop, SendPortName = sendport.name });
                    }

                    if (sendport.expectedState == ExpectedMonitoringState.Bound && orch.Status != ExplorerOM.PortStatus.Bound)
                    {

                        orch.Status = ExplorerOM.PortStatus.Bound;
                        // Inside this branch the expected state is always Bound (unenlisted), so
                        // stateString is always "Unenlisted".
                        string stateString = sendport.expectedState == ExpectedMonitoringState.Bound ? "Unenlisted" : sendport.expectedState.ToString();
                        warningMessages.Add(string.Format("{0}. State changed from '{1}' to '{2}' by monitoring service", sendport.name, currentOrchStatusString, stateString));
                        isAutoCorrected = true;
                        autoCorrectedSendports.Add(new SendPortAudit() { ApplicationName = sendport.applicationName, Operation = ApplicationAuditOperation.Unenlist, SendPortName = sendport.name });
                    }
                }

                // A single save commits every staged change. If it throws, control jumps to the
                // catch, so no port is audited or counted, yet the state-change warnings gathered
                // above are still returned.
                explorer.SaveChanges();

                foreach (SendPortAudit sendportAudit in autoCorrectedSendports)
                {
                    GovernanceHelper.AuditApplicationOperation(this.environment, sendportAudit.ApplicationName, sendportAudit.SendPortName, ApplicationAuditArtifactType.SendPort, sendportAudit.Operation);

                    // environment.Id must be a Guid string; if the Guid constructor throws here,
                    // the save has already been committed and only the error issue reports the
                    // failure.
                    DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(this.environment.Id), monitorGroupType, monitorGroupName, monitorName, sendportAudit.SendPortName, string.Empty);
                }
            }
            catch (Exception ex)
            {
                // The exception is passed to string.Format as an argument, so braces in its
                // message are kept as plain text.
                lstIssue.Add(new Issue() { IssueType = IssueType.Error, IssueDescription = string.Format("Exception raised while trying to set Orchestrations to expected state. Ex:{0}", ex) });
            }

            // State-change warnings are added after everything else, so they always follow the
            // missing-port warnings and any error.
            lstIssue.AddRange(warningMessages.Select(warningString => new Issue() { IssueType = IssueType.Warning, IssueDescription = warningString }));
            return lstIssue;
        }

        /// <summary>
        /// Keeps the catalog's enumeration order and maps each port through MapSendPort, tagging
        /// all of them with the same application name.
        /// </summary>
        private SendPortCollection MapSendPorts(string applicationName, ExplorerOM.SendPortCollection sendPortCollection)
        {
            SendPortCollection bktSendPorts = new SendPortCollection();
            foreach (ExplorerOM.SendPort sp in sendPortCollection)
            {
                SendPort bktSendPort = MapSendPort(applicationName, sp);
                bktSendPorts.Add(bktSendPort);
            }
            return bktSendPorts;
        }

        /// <summary>
        /// Copies the name, flags and status into a new SendPort. It sets primaryTransport,
        /// carrying the transport's address, only when the catalog port has a primary transport;
        /// otherwise primaryTransport stays null.
        /// </summary>
        private static SendPort MapSendPort(string applicationName, ExplorerOM.SendPort sp)
        {
            SendPort bktSp = new SendPort
            {
                name = sp.Name,
                applicationName = applicationName,
                isDynamic = sp.IsDynamic,
                isTwoWay = sp.IsTwoWay,
                status = ConvertExplorerOMEnum(sp.Status),
            };
            if (sp.PrimaryTransport != null)
            {
                ExplorerOM.TransportInfo primaryTransport = sp.PrimaryTransport;
                TransportInfo t = new TransportInfo()
                {
                    address = primaryTransport.Address,
                };


                if (primaryTransport.SendHandler != null)
                {
                    SendHandler sendHandler = new SendHandler();
                    if (primaryTransport.SendHandler.Host != null)
                    {
                        sendHandler.hostName = sp.PrimaryTransport.SendHandler.Host.Name;
                    }
                    if (primaryTransport.TransportType != null)
                    {
                        ProtocolType transportType = new ProtocolType { name = primaryTransport.TransportType.Name };
                        sendHandler.transportType = transportType;
                    }
                }
                bktSp.primaryTransport = t;
            }

            return bktSp;
        }

        /// <summary>
        /// Maps the three known statuses one to one; any other value throws, and because
        /// GetSendPorts has no catch, that exception reaches its caller.
        /// </summary>
        private static PortStatus ConvertExplorerOMEnum(Microsoft.BizTalk.ExplorerOM.PortStatus status)
        {
            var actStatus = status;
            switch (actStatus)
            {
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Bound:
                    return PortStatus.Bound;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Started:
                    return PortStatus.Started;
                case Microsoft.BizTalk.ExplorerOM.PortStatus.Stopped:
                    return PortStatus.Stopped;
                default:
                    throw new Exception("Unknown port status");
            }
        }

        /// <summary>
        /// With dbServer "srv" and db "mgmt", this yields "Data Source=srv;Database=mgmt;Connection
        /// Timeout=7;INTEGRATED SECURITY=sspi". The timeout limits how long opening a connection
        /// may take, and SSPI signs in with the process's Windows identity.
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            int timeoutInSeconds = 7; //hard-coded as 7
            string constr = string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, timeoutInSeconds);

            return constr;
        }
    }
}
