/*
 * Writes governance audit records for operations on BizTalk artifacts, service and host instances,
 * servers, rule policies and Logic Apps, and turns changes in tracking settings into readable
 * audit entries. The constructor resolves the executing user once, and every write goes through
 * B360Database.GovernanceAuditDb with that domain and user name. The audit overloads translate an
 * operation enum into ApplicationAuditOperation and pick a fixed artifact type. The per-artifact
 * tracking loggers XOR the current and new flag values, turn the differing flags into labels
 * through getTrackingEvents and the label maps, prefix a category, and choose Enable or Disable by
 * comparing the two numbers. The overall and per-application loggers instead compare a value
 * against the sum from GetOverallTrackingValue.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.RuleEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using ReceivePort = Microsoft.BizTalk.ExplorerOM.ReceivePort;
using SendPort = Microsoft.BizTalk.ExplorerOM.SendPort;
using Pipeline = Microsoft.BizTalk.ExplorerOM.Pipeline;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using TrackingTypes = Microsoft.BizTalk.ExplorerOM.TrackingTypes;
using OrchestrationTrackingTypes = Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes;
using PipelineTrackingTypes = Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// After construction no field changes, and each method writes at most one row, except
    /// LogSchemaTracking, which writes one per property. The mapping overloads can throw before any
    /// write.
    /// </summary>
    internal class GovernanceHelper
    {
        /// <summary>
        /// Identity string from IdentityHelper. The constructor splits domainName and userName from
        /// it, and those two go into every audit row; this field does not.
        /// </summary>
        private readonly string executingUser;
        private readonly string domainName;
        private readonly string userName;
        /// <summary>
        /// Environment passed to the audit overloads and to AuditLogicAppsOperation. The Log
        /// tracking methods take their own setting parameter, which hides this field inside them.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        /// <summary>
        /// Artifact-type keys for the switches in GetOverallTrackingValue, getTrackingEvents and
        /// the Log methods. In type positions, such as the ReceivePort parameter of
        /// LogReceivePortTracking, the same names still resolve to the ExplorerOM aliases, because
        /// type lookup skips fields. In expressions they mean these strings. A value matching none
        /// of the four keys falls through every switch.
        /// </summary>
        private const string ReceivePort = "Receive Ports";
        private const string SendPort = "Send Ports";
        private const string Orchestration = "Orchestrations";
        private const string Pipeline = "Pipelines";
        /// <summary>
        /// Category prefixes placed before the joined labels in per-artifact tracking entries.
        /// Which one is used depends on the size of the changed flag value.
        /// </summary>
        private const string MessageBodies = "Message Bodies";
        private const string MessageProperties = "Message Properties";
        private const string Events = "Events";
        /// <summary>
        /// Written alone, with no labels after it, when an orchestration's changed flags total
        /// exactly 127.
        /// </summary>
        private const string AllTrackingTypeForOrchestrations = "Orchestration,Message Bodies,Message Properties";
        private const string OrchestrationEvents = "Orchestration Events";
        /// <summary>
        /// Fixed event texts for the overall and global tracking entries, which carry no per-flag
        /// labels.
        /// </summary>
        private const string OverallTracking = "Overall Tracking";
        private const string GlobalTracking = "Global Tracking";

        /// <summary>
        /// Labels for receive-port tracking flags, keyed by the member name that Enum.ToString
        /// yields. On a receive port the request passes the receive pipeline, so receive-pipeline
        /// flags are Request and send-pipeline flags are Response. A body flag and its
        /// TrackProperties counterpart share a label, and the category prefix tells them apart.
        /// </summary>
        private static readonly Dictionary<string, string> receivePortTrackingEventValues = new Dictionary<string, string>()
            {
                { TrackingTypes.BeforeReceivePipeline.ToString(), "Request Before" },
                { TrackingTypes.AfterReceivePipeline.ToString(), "Request After" },
                { TrackingTypes.BeforeSendPipeline.ToString(), "Response Before" },
                { TrackingTypes.AfterSendPipeline.ToString(), "Response After" },
                { TrackingTypes.TrackPropertiesBeforeReceivePipeline.ToString(), "Request Before" },
                { TrackingTypes.TrackPropertiesAfterReceivePipeline.ToString(), "Request After" },
                { TrackingTypes.TrackPropertiesBeforeSendPipeline.ToString(), "Response Before" },
                { TrackingTypes.TrackPropertiesAfterSendPipeline.ToString(), "Response After" }
            };

        /// <summary>
        /// Mirror of the receive-port map. On a send port the request passes the send pipeline, so
        /// the Request and Response labels are swapped relative to receivePortTrackingEventValues.
        /// </summary>
        private static readonly Dictionary<string, string> sendPortTrackingEventValues = new Dictionary<string, string>()
            {
                { TrackingTypes.BeforeSendPipeline.ToString(), "Request Before" },
                { TrackingTypes.AfterSendPipeline.ToString(), "Request After" },
                { TrackingTypes.BeforeReceivePipeline.ToString(), "Response Before" },
                { TrackingTypes.AfterReceivePipeline.ToString(), "Response After" },
                { TrackingTypes.TrackPropertiesBeforeSendPipeline.ToString(), "Request Before" },
                { TrackingTypes.TrackPropertiesAfterSendPipeline.ToString(), "Request After" },
                { TrackingTypes.TrackPropertiesBeforeReceivePipeline.ToString(), "Response Before" },
                { TrackingTypes.TrackPropertiesAfterReceivePipeline.ToString(), "Response After" }
            };

        /// <summary>
        /// Pipeline flag labels. PipelineEvents has no entry here, and getTrackingEvents skips that
        /// name instead of looking it up.
        /// </summary>
        private static readonly Dictionary<string, string> pipeLineTrackingEventValues = new Dictionary<string, string>()
            {
                { PipelineTrackingTypes.ServiceStartEnd.ToString(), "Port Start & End" },
                { PipelineTrackingTypes.MessageSendReceive.ToString(), "Message Send & Receive" },
                { PipelineTrackingTypes.InboundMessageBody.ToString(), "Before Pipeline" },
                { PipelineTrackingTypes.OutboundMessageBody.ToString(), "After Pipeline" }
            };

        /// <summary>
        /// Orchestration flag labels used by getTrackingEvents. A changed flag whose name is absent
        /// here makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> orchestrationTrackingEventValues = new Dictionary<string, string>()
            {
                { OrchestrationTrackingTypes.ServiceStartEnd.ToString(), "Orchestration" },
                { OrchestrationTrackingTypes.MessageSendReceive.ToString(), "Message" },
                { OrchestrationTrackingTypes.OrchestrationEvents.ToString(), "Events" },
                { OrchestrationTrackingTypes.InboundMessageBody.ToString(), "Before Orchestration" },
                { OrchestrationTrackingTypes.OutboundMessageBody.ToString(), "After Orchestration" },
                { OrchestrationTrackingTypes.TrackPropertiesForIncomingMessages.ToString(), "Incoming" },
                { OrchestrationTrackingTypes.TrackPropertiesForOutgoingMessages.ToString(), "Outgoing" }
            };

        /// <summary>
        /// Rule-engine activity flags keyed by bit value. LogRuleActivityTracking looks up keys by
        /// label to rebuild the current value, then looks up one label by the difference. Only a
        /// difference of exactly 1, 2, 4 or 8 has an entry.
        /// </summary>
        private static readonly Dictionary<int, string> rulesActivityTrackingEventValues = new Dictionary<int, string>()
        {
            { 1, "Fact Activity" },
            { 2, "Rule Firings" },
            { 4, "Condition Evaluation" },
            { 8, "Agenda Updates" }
        };

        internal GovernanceHelper(BizTalkEnvironmentSetting environment)
        {
            this.setting = environment;
            // IdentityHelper is called once here. The domain and user parts derived below are
            // attached to every row this instance writes for as long as it lives.
            this.executingUser = IdentityHelper.GetExecutingUser();
            this.domainName = IdentityHelper.GetDomainName(this.executingUser);
            this.userName = IdentityHelper.GetUserName(this.executingUser);
        }

        /// <summary>
        /// Passes the artifact type and operation straight through. Unlike the overloads below,
        /// nothing is translated or validated here.
        /// </summary>
        internal void AuditApplicationOperation(string applicationName, string artifactName,
            ApplicationAuditArtifactType artifactType, ApplicationAuditOperation operation)
        {
            B360Database.GovernanceAuditDb.ManageAuditApplicationOperation(this.setting, this.domainName, this.userName,
                applicationName, artifactName, artifactType, operation);
        }

        /// <summary>
        /// Receive locations accept only Enable, Disable and the two monitoring operations. Any
        /// other value throws ArgumentOutOfRangeException before anything is written, and the row
        /// is always filed as ReceiveLocation.
        /// </summary>
        internal void AuditApplicationOperation(string applicationName, string artifactName,
            ReceiveLocationOperation operation)
        {
            ApplicationAuditOperation auditOperation;
            switch (operation)
            {
                case ReceiveLocationOperation.Enable:
                    auditOperation = ApplicationAuditOperation.Enable;
                    break;
                case ReceiveLocationOperation.Disable:
                    auditOperation = ApplicationAuditOperation.Disable;
                    break;
                case ReceiveLocationOperation.SetIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.SetIgnoreMonitoring;
                    break;
                case ReceiveLocationOperation.ReleaseIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.ReleaseIgnoreMonitoring;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

            B360Database.GovernanceAuditDb.ManageAuditApplicationOperation(this.setting, this.domainName, this.userName,
                applicationName, artifactName, ApplicationAuditArtifactType.ReceiveLocation, auditOperation);
        }

        /// <summary>
        /// Same mapping pattern for orchestrations. Seven operations are accepted, each mapped to
        /// the ApplicationAuditOperation of the same name, and unlisted values throw before the
        /// database call.
        /// </summary>
        internal void AuditApplicationOperation(string applicationName, string artifactName,
            OrchestrationOperation operation)
        {
            ApplicationAuditOperation auditOperation;
            switch (operation)
            {
                case OrchestrationOperation.Start:
                    auditOperation = ApplicationAuditOperation.Start;
                    break;
                case OrchestrationOperation.Stop:
                    auditOperation = ApplicationAuditOperation.Stop;
                    break;
                case OrchestrationOperation.Enlist:
                    auditOperation = ApplicationAuditOperation.Enlist;
                    break;
                case OrchestrationOperation.Unenlist:
                    auditOperation = ApplicationAuditOperation.Unenlist;
                    break;
                case OrchestrationOperation.Delete:
                    auditOperation = ApplicationAuditOperation.Delete;
                    break;
                case OrchestrationOperation.SetIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.SetIgnoreMonitoring;
                    break;
                case OrchestrationOperation.ReleaseIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.ReleaseIgnoreMonitoring;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

            B360Database.GovernanceAuditDb.ManageAuditApplicationOperation(this.setting, this.domainName, this.userName,
                applicationName, artifactName, ApplicationAuditArtifactType.Orchestration, auditOperation);
        }

        /// <summary>
        /// Same mapping as the orchestration overload. Only the recorded artifact type, SendPort,
        /// differs.
        /// </summary>
        internal void AuditApplicationOperation(string applicationName, string artifactName,
            SendPortOperation operation)
        {
            ApplicationAuditOperation auditOperation;
            switch (operation)
            {
                case SendPortOperation.Start:
                    auditOperation = ApplicationAuditOperation.Start;
                    break;
                case SendPortOperation.Stop:
                    auditOperation = ApplicationAuditOperation.Stop;
                    break;
                case SendPortOperation.Enlist:
                    auditOperation = ApplicationAuditOperation.Enlist;
                    break;
                case SendPortOperation.Unenlist:
                    auditOperation = ApplicationAuditOperation.Unenlist;
                    break;
                case SendPortOperation.Delete:
                    auditOperation = ApplicationAuditOperation.Delete;
                    break;
                case SendPortOperation.SetIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.SetIgnoreMonitoring;
                    break;
                case SendPortOperation.ReleaseIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.ReleaseIgnoreMonitoring;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

            B360Database.GovernanceAuditDb.ManageAuditApplicationOperation(this.setting, this.domainName, this.userName,
                applicationName, artifactName, ApplicationAuditArtifactType.SendPort, auditOperation);
        }

        /// <summary>
        /// Same mapping again, filed as SendPortGroup. Overload resolution uses the operation's
        /// enum type, so the argument's type alone decides which artifact type is recorded.
        /// </summary>
        internal void AuditApplicationOperation(string applicationName, string artifactName,
            SendPortGroupOperation operation)
        {
            ApplicationAuditOperation auditOperation;
            switch (operation)
            {
                case SendPortGroupOperation.Start:
                    auditOperation = ApplicationAuditOperation.Start;
                    break;
                case SendPortGroupOperation.Stop:
                    auditOperation = ApplicationAuditOperation.Stop;
                    break;
                case SendPortGroupOperation.Enlist:
                    auditOperation = ApplicationAuditOperation.Enlist;
                    break;
                case SendPortGroupOperation.Unenlist:
                    auditOperation = ApplicationAuditOperation.Unenlist;
                    break;
                case SendPortGroupOperation.Delete:
                    auditOperation = ApplicationAuditOperation.Delete;
                    break;
                case SendPortGroupOperation.SetIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.SetIgnoreMonitoring;
                    break;
                case SendPortGroupOperation.ReleaseIgnoreMonitoring:
                    auditOperation = ApplicationAuditOperation.ReleaseIgnoreMonitoring;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("operation");
            }

            B360Database.GovernanceAuditDb.ManageAuditApplicationOperation(this.setting, this.domainName, this.userName,
                applicationName, artifactName, ApplicationAuditArtifactType.SendPortGroup, auditOperation);
        }

        /// <summary>
        /// Forwards every field unchanged. The database call takes applicationName before
        /// operation, so its argument order differs from this method's parameter order.
        /// </summary>
        internal void AuditServiceInstanceOperation(string serviceName, string serviceClass, string serviceStatus,
            string serviceInstanceId, ServiceInstanceOperation operation, string applicationName,
            string comment, string dataAccessPart)
        {
            B360Database.GovernanceAuditDb.ManageAuditServiceInstanceOperation(this.setting, this.domainName,
                this.userName, serviceName, serviceClass, serviceStatus, serviceInstanceId, applicationName,
                operation, comment, dataAccessPart);
        }

        /// <summary>
        /// Host instance operations are forwarded with this helper's setting and identity. No
        /// mapping is done.
        /// </summary>
        internal void AuditHostInstanceOperation(string hostName, string serverName, BizTalkHostInstanceOperation operation)
        {
            B360Database.GovernanceAuditDb.ManageAuditHostInstanceOperation(this.setting, this.domainName,
                this.userName, hostName, serverName, operation);
        }

        /// <summary>
        /// serverType, serviceType and operation are free text here, not enums, so nothing is
        /// checked before the write.
        /// </summary>
        internal void AuditServerOperation(string serverType, string serverName, string serviceType,
            string serviceName, string operation)
        {
            B360Database.GovernanceAuditDb.ManageAuditServerOperation(this.setting, this.domainName, this.userName,
                serverType, serverName, serviceType, serviceName, operation);
        }

        /// <summary>
        /// Records a rule policy operation together with the policy's name and version.
        /// </summary>
        internal void AuditRuleOperation(string policyName, string policyVersion, RuleAuditOperation operation)
        {
            B360Database.GovernanceAuditDb.ManageAuditRulesOperation(this.setting, this.domainName, this.userName, policyName, policyVersion, operation);
        }

        /// <summary>
        /// Sums every value declared in the artifact's tracking enum through Enum.GetValues.
        /// Receive and send ports share TrackingTypes, so both return the same total, and an
        /// unrecognised artifactType returns 0. Callers count a tracking value equal to this total
        /// as fully enabled and anything else as disabled.
        /// </summary>
        internal int GetOverallTrackingValue(string artifactType)
        {
            int trackingValue = 0;
            switch (artifactType)
            {
                case ReceivePort:
                    // The foreach unboxes each enum value to int. This works because an enum value
                    // unboxes to its underlying type; an underlying type other than int would
                    // throw InvalidCastException.
                    foreach (int value in Enum.GetValues(typeof(TrackingTypes)))
                    {
                        trackingValue = trackingValue + value;
                    }
                    break;
                case SendPort:
                    foreach (int value in Enum.GetValues(typeof(TrackingTypes)))
                    {
                        trackingValue = trackingValue + value;
                    }
                    break;
                case Orchestration:
                    foreach (int value in Enum.GetValues(typeof(OrchestrationTrackingTypes)))
                    {
                        trackingValue = trackingValue + value;
                    }
                    break;
                case Pipeline:
                    foreach (int value in Enum.GetValues(typeof(PipelineTrackingTypes)))
                    {
                        trackingValue = trackingValue + value;
                    }
                    break;
            }
            return trackingValue;
        }

        /// <summary>
        /// Returns the flags that differ between two flag values as a numeric string, so Enum.Parse
        /// can turn it into flag names. The result holds every flag added or removed: 3 and 7 give
        /// "4", and 7 and 3 give "4" as well. Equal inputs
        /// give "0".
        /// </summary>
        internal string GetTrackingEventValue(int trackingEvent, int newTrackingEvent)
        {
            int max = Math.Max(trackingEvent, newTrackingEvent);
            int min = Math.Min(trackingEvent, newTrackingEvent);
            // The result carries no direction. Callers compare the raw values themselves to choose
            // Enable or Disable.
            int maxStateValue = max ^ min;
            return maxStateValue.ToString();
        }

        /// <summary>
        /// Turns the XOR of the old and new values into display labels for artifactType. Enum.Parse
        /// accepts the numeric string, and the parsed flags value's ToString gives its member names
        /// separated by ", ", which are mapped through the label dictionaries. Equal inputs give an
        /// empty list. Duplicate labels can appear: if both BeforeReceivePipeline and
        /// TrackPropertiesBeforeReceivePipeline change on a receive port, "Request Before" is
        /// listed twice.
        /// </summary>
        internal List<string> getTrackingEvents(int artifactTrackingEvent, int newTrackingEventValue, string artifactType)
        {
            // Stays empty when artifactType matches none of the four keys.
            string trackingEvents = string.Empty;
            string maxStateValue;
            List<string> trackingEventList = new List<string>();
            // Computed once before the switch, so every branch parses the same XOR string.
            maxStateValue = GetTrackingEventValue(artifactTrackingEvent, newTrackingEventValue);

            switch (artifactType)
            {
                case ReceivePort:
                    TrackingTypes receivePortTracking;
                    // A numeric string always parses. A value with bits that match no member comes
                    // back from ToString as a plain number, and that number has no label to map
                    // to.
                    receivePortTracking = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), maxStateValue, true);
                    trackingEvents = receivePortTracking.ToString();
                    break;
                case SendPort:
                    trackingEvents = ((TrackingTypes)Enum.Parse(typeof(TrackingTypes), maxStateValue, ignoreCase: true)).ToString();
                    break;
                case Orchestration:
                    trackingEvents = ((OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), maxStateValue, ignoreCase: true)).ToString();
                    break;
                case Pipeline:
                    PipelineTrackingTypes pipeLineTrackingTypes;
                    pipeLineTrackingTypes = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), maxStateValue, true);
                    trackingEvents = pipeLineTrackingTypes.ToString();
                    break;
            }

            // Mapping is skipped when nothing changed, so the zero value produced above is never
            // looked up.
            if (artifactTrackingEvent != newTrackingEventValue)
            {
                // Splitting on ',' and calling TrimStart below strips the space that Enum.ToString
                // places after each comma.
                var trackingEvent = trackingEvents?.Split(',');
                foreach (var trackingEventValue in trackingEvent)
                {
                    string trackEvent = string.Empty;
                    switch (artifactType)
                    {
                        case ReceivePort:
                            // The dictionary indexer throws KeyNotFoundException for any name
                            // absent from the map.
                            trackEvent = receivePortTrackingEventValues[trackingEventValue.TrimStart()];
                            break;
                        case SendPort:
                            trackEvent = sendPortTrackingEventValues[trackingEventValue.TrimStart()];
                            break;
                        case Orchestration:
                            trackEvent = orchestrationTrackingEventValues[trackingEventValue.TrimStart()];
                            break;
                        case Pipeline:
                            // PipelineEvents has no label. For it, trackEvent stays empty and an
                            // empty string is still added to the list.
                            if (trackingEventValue.TrimStart() != PipelineTrackingTypes.PipelineEvents.ToString())
                            {
                                trackEvent = pipeLineTrackingEventValues[trackingEventValue.TrimStart()];
                            }
                            break;
                    }
                    // Each split item adds exactly one entry. An artifactType outside the four
                    // keys leaves trackingEvents empty, so differing values then yield a single
                    // empty string.
                    trackingEventList.Add(trackEvent);
                }
            }
            return trackingEventList;
        }

        /// <summary>
        /// Audits a receive port's change from its current Tracking to the requested
        /// artifactTracking.trackingTypes. The XOR and the label list are computed before the
        /// equality check, so equal values still pass through getTrackingEvents but write nothing.
        /// </summary>
        internal void LogReceivePortTracking(ReceivePort receiveport, ArtifactTracking artifactTracking, BizTalkEnvironmentSetting setting)
        {
            List<string> trackingEvent = new List<string>();
            string result = GetTrackingEventValue((int)receiveport.Tracking, Convert.ToInt32(artifactTracking.trackingTypes));
            trackingEvent = getTrackingEvents((int)receiveport.Tracking, Convert.ToInt32(artifactTracking.trackingTypes), ReceivePort);
            TrackingManagerAuditOperation trackingOperation;
            // A threshold on the XOR total, not a count of flags.
            int trackingCount = 16;
            // One category covers the whole change and is chosen from the total XOR: below 16
            // gives Message Bodies, and 16 or more gives Message Properties. Example: current 1
            // and new 3 give XOR 2, so the text is "Message Bodies - " followed by the label for
            // flag 2. A change from 1 to 17 gives XOR 16, so it is filed as Message Properties.
            string trackingEvents = ((int.Parse(result) < trackingCount ? MessageBodies : MessageProperties).ToString() + " - " + String.Join(",", trackingEvent));
            // Direction comes from the numeric comparison alone. A change that removes one flag
            // and adds a higher one, such as 5 to 6, is recorded as Enable.
            trackingOperation = ((int)receiveport.Tracking < Convert.ToInt32(artifactTracking.trackingTypes)) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            // Only a real difference reaches the database. The row names the port's application
            // and the port itself.
            if ((int)receiveport.Tracking != Convert.ToInt32(artifactTracking.trackingTypes))
            {
                B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, trackingEvents, receiveport.Application.Name, TrackingManagerAuditCategory.Application, receiveport.Name, TrackingManagerAuditArtifactType.ReceivePort);
            }
        }

        /// <summary>
        /// Same steps as LogReceivePortTracking, using the send-port label map, the same threshold
        /// of 16, and SendPort as the recorded artifact type.
        /// </summary>
        internal void LogSendPortTracking(SendPort sendPort, ArtifactTracking sendPortTracking, BizTalkEnvironmentSetting setting)
        {
            List<string> trackingEvent = new List<string>();
            TrackingManagerAuditOperation trackingOperation;
            string result = GetTrackingEventValue((int)sendPort.Tracking, Convert.ToInt32(sendPortTracking.trackingTypes));
            trackingEvent = getTrackingEvents((int)sendPort.Tracking, Convert.ToInt32(sendPortTracking.trackingTypes), SendPort);
            int trackingCount = 16;
            // Below 16 the change is Message Bodies; 16 and above it is Message Properties. For
            // example, 0 to 24 gives XOR 24 and Message Properties.
            string trackingEvents = ((int.Parse(result) < trackingCount ? MessageBodies : MessageProperties) + " - " + String.Join(",", trackingEvent));
            trackingOperation = ((int)sendPort.Tracking < Convert.ToInt32(sendPortTracking.trackingTypes)) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            if ((int)sendPort.Tracking != Convert.ToInt32(sendPortTracking.trackingTypes))
            {
                B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, trackingEvents, sendPort.Application.Name, TrackingManagerAuditCategory.Application, sendPort.Name, TrackingManagerAuditArtifactType.SendPort);
            }
        }

        /// <summary>
        /// Same flow for pipelines. The pipeline's FullName, not a short name, is recorded as the
        /// artifact.
        /// </summary>
        internal void LogPipeLineTracking(Pipeline pipeLine, ArtifactTracking pipelineTracking, BizTalkEnvironmentSetting setting)
        {
            List<string> trackingEvent = new List<string>();
            TrackingManagerAuditOperation trackingOperation;
            string result = GetTrackingEventValue((int)pipeLine.Tracking, Convert.ToInt32(pipelineTracking.trackingTypes));
            trackingEvent = getTrackingEvents((int)pipeLine.Tracking, Convert.ToInt32(pipelineTracking.trackingTypes), Pipeline);
            PipelineTrackingTypes pipelineTrackingTypes;
            pipelineTrackingTypes = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), result, true);
            int trackingCount = 4;
            // Pipelines use a threshold of 4. A total XOR below 4 is filed under Events, and 4 or
            // more under Message Bodies. For example, 1 to 3 gives XOR 2 and "Events - " plus its
            // label; 0 to 12 gives XOR 12 and Message Bodies.
            string trackingEvents = ((int.Parse(result) < trackingCount ? Events : MessageBodies) + " - " + String.Join(",", trackingEvent));
            trackingOperation = ((int)pipeLine.Tracking < Convert.ToInt32(pipelineTracking.trackingTypes)) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            if ((int)pipeLine.Tracking != Convert.ToInt32(pipelineTracking.trackingTypes))
            {
                B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, trackingEvents, pipeLine.Application.Name, TrackingManagerAuditCategory.Application, pipeLine.FullName, TrackingManagerAuditArtifactType.Pipeline);
            }
        }

        /// <summary>
        /// Audits an orchestration's tracking change. The category is chosen by a three-way rule
        /// instead of a single threshold.
        /// </summary>
        internal void LogOrchestrationTracking(BtsOrchestration orchestration, ArtifactTracking orchestrationTracking, BizTalkEnvironmentSetting setting)
        {
            List<string> trackingEvent = new List<string>();
            TrackingManagerAuditOperation trackingOperation;
            int trackingCount = 127;
            string result = GetTrackingEventValue((int)orchestration.Tracking, Convert.ToInt32(orchestrationTracking.trackingTypes));
            trackingEvent = getTrackingEvents((int)orchestration.Tracking, Convert.ToInt32(orchestrationTracking.trackingTypes), Orchestration);
            OrchestrationTrackingTypes orchestrationTrackingTypes;
            orchestrationTrackingTypes = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), result, true);
            // Categories are checked in this order. A XOR of exactly 127 takes the fixed combined
            // text. Otherwise, any changed flag whose name contains "MessageBody" makes the change
            // Message Bodies, even when property flags changed too. Otherwise, a total of 32 or
            // more gives Message Properties, and anything smaller gives Orchestration Events.
            string events = (int.Parse(result) == trackingCount) ? AllTrackingTypeForOrchestrations :
                (orchestrationTrackingTypes.ToString().Contains("MessageBody") ? MessageBodies : ((int.Parse(result) >= 32) ? MessageProperties : OrchestrationEvents));
            // With the combined text no labels are appended, so the entry names categories rather
            // than individual flags.
            string trackingEvents = (events == AllTrackingTypeForOrchestrations ? AllTrackingTypeForOrchestrations : (events + " - " + String.Join(",", trackingEvent)));
            trackingOperation = ((int)orchestration.Tracking < Convert.ToInt32(orchestrationTracking.trackingTypes)) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            // Nothing is written when the stored and requested values are equal. The
            // orchestration's FullName is recorded as the artifact.
            if ((int)orchestration.Tracking != Convert.ToInt32(orchestrationTracking.trackingTypes))
            {
                B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, trackingEvents, orchestration.Application.Name, TrackingManagerAuditCategory.Application, orchestration.FullName, TrackingManagerAuditArtifactType.Orchestration);
            }
        }

        /// <summary>
        /// Writes one entry per property in propList. Each entry has an empty event text and names
        /// the artifact "&lt;property&gt; in the schema &lt;schema&gt;". Enable or Disable follows
        /// each property's isTracked flag; no earlier state is consulted, so every listed property
        /// gets a row. An empty list writes nothing.
        /// </summary>
        internal void LogSchemaTracking(
            BizTalkEnvironmentSetting setting,
            PropertyList propList,
            string applicationName,
            string schemaName)
        {
            // The foreach casts each item to SchemaTrackingProperty, so an item of any other type
            // throws InvalidCastException.
            foreach (SchemaTrackingProperty property in propList)
            {
                TrackingManagerAuditOperation trackingOperation = property.isTracked ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
                string artifactName = property.propertyName + " in the schema " + schemaName;
                B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName, trackingOperation,
                        string.Empty , applicationName, TrackingManagerAuditCategory.Application, artifactName,
                        TrackingManagerAuditArtifactType.Schema);
            }
        }

        /// <summary>
        /// Records a bulk receive-port tracking change for several applications in one row. The
        /// names are joined with commas into the application field, and the artifact and event
        /// fields stay empty. Only a value equal to GetOverallTrackingValue(ReceivePort) counts as
        /// Enable; any partial value, or 0, counts as Disable.
        /// </summary>
        internal void LogReceivePortTrackingForApplications(
            BizTalkEnvironmentSetting setting,
            string tracking,
            List<string> applications)
        {
            TrackingManagerAuditOperation trackingOperation;
            string applicationsList = string.Join(",", applications);
            int overAllReceiveTracking = GetOverallTrackingValue(ReceivePort);
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for
            // non-numeric text. An empty applications list produces an empty application field.
            trackingOperation = (Convert.ToInt32(tracking) == overAllReceiveTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, string.Empty, applicationsList, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.ReceivePort);
        }

        /// <summary>
        /// Same rule as the receive-port version, compared against the orchestration total.
        /// </summary>
        internal void LogOrchestrationTrackingForApplications(
            BizTalkEnvironmentSetting setting,
            string tracking,
            List<string> applications)
        {
            TrackingManagerAuditOperation trackingOperation;
            string applicationsList = string.Join(",", applications);
            int overAllOrcTracking = GetOverallTrackingValue(Orchestration);
            trackingOperation = (Convert.ToInt32(tracking) == overAllOrcTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, string.Empty, applicationsList, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Orchestration);
        }

        /// <summary>
        /// Schema tracking is a plain on/off setting, so the bool decides the operation directly
        /// without any total.
        /// </summary>
        internal void LogSchemaTrackingForApplications(
            BizTalkEnvironmentSetting setting,
            bool tracking,
            List<string> applications)
        {
            TrackingManagerAuditOperation trackingOperation;
            string applicationsList = string.Join(",", applications);
            trackingOperation = (tracking == true) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, string.Empty, applicationsList, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Schema);
        }

        /// <summary>
        /// Same rule compared against the pipeline total. The row is filed under the Pipeline
        /// artifact type.
        /// </summary>
        internal void LogPipeLineTrackingForApplication(
            BizTalkEnvironmentSetting setting,
            string tracking,
            List<string> applications)
        {
            TrackingManagerAuditOperation trackingOperation;
            string applicationsList = string.Join(",", applications);
            int overAllPipeLineTracking = GetOverallTrackingValue(Pipeline);
            trackingOperation = (Convert.ToInt32(tracking) == overAllPipeLineTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, string.Empty, applicationsList, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Pipeline);
        }

        /// <summary>
        /// Same rule compared against the send-port total. Because send and receive ports share
        /// TrackingTypes, this total equals the receive-port one.
        /// </summary>
        internal void LogSendPortTrackingForApplications(
            BizTalkEnvironmentSetting setting,
            string tracking,
            List<string> applications)
        {
            TrackingManagerAuditOperation trackingOperation;
            string applicationsList = string.Join(",", applications);
            int overAllSendTracking = GetOverallTrackingValue(SendPort);
            trackingOperation = (Convert.ToInt32(tracking) == overAllSendTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, string.Empty, applicationsList, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.SendPort);
        }

        /// <summary>
        /// Only operation == 1 means Enable; 0 and every other value record Disable. The row
        /// carries "Global Tracking" as its event text and artifact type None.
        /// </summary>
        internal void LogGlobalTracking(BizTalkEnvironmentSetting setting, int operation)
        {
            string globalTracking = GlobalTracking;
            int globalTrackingEnable = 1;
            TrackingManagerAuditOperation trackingOperation = ((operation == globalTrackingEnable) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable);
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, globalTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.None);
        }

        /// <summary>
        /// Environment-wide counterpart of LogReceivePortTrackingForApplications. The Enable rule
        /// is the same, but the event text is "Overall Tracking" and no application is named.
        /// </summary>
        internal void LogOverallReceivePortTracking(
            BizTalkEnvironmentSetting setting,
            string tracking)
        {
            TrackingManagerAuditOperation trackingOperation;
            string overAllTracking = OverallTracking;
            int overAllReceiveTracking = GetOverallTrackingValue(ReceivePort);
            trackingOperation = (Convert.ToInt32(tracking) == overAllReceiveTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, overAllTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.ReceivePort);
        }

        /// <summary>
        /// Environment-wide orchestration entry. Enable only when the value equals the
        /// orchestration total.
        /// </summary>
        internal void LogOverallOrchestrationTracking(
            BizTalkEnvironmentSetting setting,
            string tracking)
        {
            TrackingManagerAuditOperation trackingOperation;
            string overAllTracking = OverallTracking;
            int overAllOrcTracking = GetOverallTrackingValue(Orchestration);
            trackingOperation = (Convert.ToInt32(tracking) == overAllOrcTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, overAllTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Orchestration);
        }

        /// <summary>
        /// Environment-wide schema entry. The bool maps directly to Enable or Disable.
        /// </summary>
        internal void LogOverallSchemaTracking(
            BizTalkEnvironmentSetting setting,
            bool tracking)
        {
            TrackingManagerAuditOperation trackingOperation;
            string overAllTracking = OverallTracking;
            trackingOperation = (tracking == true) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, overAllTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Schema);
        }

        /// <summary>
        /// Environment-wide pipeline entry. Enable only when the value equals the pipeline total.
        /// </summary>
        internal void LogOverallPipeLineTracking(
            BizTalkEnvironmentSetting setting,
            string tracking)
        {
            TrackingManagerAuditOperation trackingOperation;
            string overAllTracking = OverallTracking;
            int overAllPipeLineTracking = GetOverallTrackingValue(Pipeline);
            trackingOperation = (Convert.ToInt32(tracking) == overAllPipeLineTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, overAllTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.Pipeline);
        }

        /// <summary>
        /// Environment-wide send-port entry. Enable only when the value equals the TrackingTypes
        /// total.
        /// </summary>
        internal void LogOverallSendPortTracking(
            BizTalkEnvironmentSetting setting,
            string tracking)
        {
            TrackingManagerAuditOperation trackingOperation;
            string overAllTracking = OverallTracking;
            int overAllSendTracking = GetOverallTrackingValue(SendPort);
            trackingOperation = (Convert.ToInt32(tracking) == overAllSendTracking) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(setting, this.domainName, this.userName,
                    trackingOperation, overAllTracking, string.Empty, TrackingManagerAuditCategory.Application, string.Empty, TrackingManagerAuditArtifactType.SendPort);
        }

        /// <summary>
        /// Rebuilds the current rule-activity value by adding the key of each label whose flag is
        /// set in config. For example, TrackFactActivity plus TrackConditionEvaluation gives 1 + 4
        /// = 5. The difference is taken by subtraction, not XOR, and must be a key of
        /// rulesActivityTrackingEventValues: 5 to 7 gives 2, "Rule Firings", recorded as Enable.
        /// Equal values give 0, and a change of two flags, such as 0 to 3, gives 3. Neither is a
        /// key, so the indexer throws KeyNotFoundException.
        /// </summary>
        internal void LogRuleActivityTracking(BizTalkEnvironmentSetting setting, TrackingConfiguration config, int newTrackingEvent, string ruleName)
        {
            // Each key is found by a case-insensitive match on its label. If a label in the map
            // stops matching these strings, FirstOrDefault returns the default key 0 and that flag
            // drops out of the sum.
            int artifactTrackingEvent = (config.TrackFactActivity ? rulesActivityTrackingEventValues.FirstOrDefault(dict => dict.Value.Equals("Fact Activity", StringComparison.OrdinalIgnoreCase)).Key : 0) + (config.TrackRuleFirings ? rulesActivityTrackingEventValues.FirstOrDefault(dict => dict.Value.Equals("Rule Firings", StringComparison.OrdinalIgnoreCase)).Key : 0) + (config.TrackConditionEvaluation ? rulesActivityTrackingEventValues.FirstOrDefault(dict => dict.Value.Equals("Condition Evaluation", StringComparison.OrdinalIgnoreCase)).Key : 0) + (config.TrackAgendaUpdates ? rulesActivityTrackingEventValues.FirstOrDefault(dict => dict.Value.Equals("Agenda Updates", StringComparison.OrdinalIgnoreCase)).Key : 0);
            int max = Math.Max(artifactTrackingEvent, newTrackingEvent);
            int min = Math.Min(artifactTrackingEvent, newTrackingEvent);
            int maxStateValue = max - min;
            // Direction again comes from the numeric comparison. A swap such as 5 to 6 gives
            // difference 1, labelled "Fact Activity" and recorded as Enable.
            TrackingManagerAuditOperation trackingOperation = (artifactTrackingEvent < newTrackingEvent) ? TrackingManagerAuditOperation.Enable : TrackingManagerAuditOperation.Disable;
            string trackingEvent = rulesActivityTrackingEventValues[maxStateValue];
            // The rule name goes into the application field under the Rule category, with an empty
            // artifact name.
            B360Database.GovernanceAuditDb.ManageTrackingManagerOperation(
                setting,
                this.domainName,
                this.userName,
                trackingOperation,
                trackingEvent,
                ruleName,
                TrackingManagerAuditCategory.Rule,
                string.Empty,
                TrackingManagerAuditArtifactType.None);
        }

        /// <summary>
        /// The int is cast straight to LogicAppsOperation. Enum casts do not check range, so an
        /// undefined number is passed on to the database call unchanged.
        /// </summary>
        internal void AuditLogicAppsOperation(string logicAppName, string resourceGroup, string subscriptionName, int operation)
        {
            LogicAppsOperation configurationGoalStatus = (LogicAppsOperation)operation;
            B360Database.GovernanceAuditDb.ManageAuditLogicAppsOperation(this.setting, this.domainName, this.userName,
                                                                         logicAppName, resourceGroup, subscriptionName, configurationGoalStatus);
        }
    }
}
