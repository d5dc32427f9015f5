/*
 * Reads and changes BizTalk tracking settings for orchestrations, receive ports, send ports,
 * pipelines, schemas and business rule sets, and summarises those settings per application. The
 * artifact Set methods edit objects through one shared BtsCatalogExplorer bound to the management
 * database, and each commits with a single SaveChanges call at its end. SetGlobalTracking,
 * GetApplicationTrackingList and GetPipelinesTrackingList query the same database with plain
 * SqlClient commands, and read per-artifact tracking through BasicTracking. Rule set tracking goes
 * through a RuleSetDeploymentDriver and a SqlRuleStore, which are created only when the
 * constructor finds a rule engine database. Tracking values arrive as strings, and Enum.Parse
 * turns them into the ExplorerOM flag type that fits each artifact.
 */
#region Using Directives
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.BizTalk.Tracking.Compiler;
using Microsoft.RuleEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;
using PipelineTrackingTypes = Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes;
using TrackingTypes = Microsoft.BizTalk.ExplorerOM.TrackingTypes;
using OrchestrationTrackingTypes = Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes;
using Schema = Microsoft.BizTalk.ExplorerOM.Schema;
using SchemaType = Microsoft.BizTalk.ExplorerOM.SchemaType;
using SendPort = Microsoft.BizTalk.ExplorerOM.SendPort;
using ReceivePort = Microsoft.BizTalk.ExplorerOM.ReceivePort;
using Pipeline = Microsoft.BizTalk.ExplorerOM.Pipeline;
using CommonQueries = Zalvofen.RenreTro.BusinessService.Managers.Database.Queries.CommonQueries;
#endregion

namespace Zalvofen.RenreTro.BusinessService.V2.Tracking
{
    /// <summary>
    /// Serves one BizTalk group, chosen by the environment setting passed to the constructor.
    /// Catalog and SQL calls go to that group's management database, and rule calls go to the rule
    /// engine database found for it.
    /// </summary>
    public class TrackingManager
    {
        /// <summary>
        /// Shared by every artifact Set method and by GetSchemasTrackingList. Changes made to the
        /// artifacts it hands out stay pending until SaveChanges is called on this same instance.
        /// </summary>
        private readonly BtsCatalogExplorer explorerOM;
        /// <summary>
        /// Set only when rule engine details are found; passed with ruleEngineDbName to the driver.
        /// </summary>
        private readonly string ruleEngineDbSQLInstanceName;
        private readonly string ruleEngineDbName;
        /// <summary>
        /// True only when the constructor found rule engine database details. GetRulesTrackingList
        /// returns an empty list while this is false.
        /// </summary>
        private bool isRuleDb = false;
        /// <summary>
        /// Left null when no rule engine database is found. Callers of the rule methods depend on
        /// isRuleDb being true before they touch it.
        /// </summary>
        private readonly RuleSetDeploymentDriver driver;
        /// <summary>
        /// Used by GetRulesTrackingList and SetRulesTracking to enumerate every rule set. Like the
        /// driver, it is assigned only inside the constructor's rule engine branch.
        /// </summary>
        private SqlRuleStore store;
        /// <summary>
        /// Built once by ConstructConnectionString. The explorer and every SqlConnection opened in
        /// this class use it, so all of them read and write the same management database.
        /// </summary>
        private readonly string bizTalkMgmtConnectionString;

        /// <summary>
        /// Internal, so only code in the same assembly can create instances. Nothing in the class
        /// reconnects later, and each instance stays bound to the servers named in these settings.
        /// </summary>
        internal TrackingManager(BizTalkEnvironmentSetting settings)
        {
            // Built before the explorer because the explorer's ConnectionString is set from it.
            // The raw SQL methods reuse the same string later.
            this.bizTalkMgmtConnectionString = ConstructConnectionString(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
            this.explorerOM = new BtsCatalogExplorer { ConnectionString = this.bizTalkMgmtConnectionString };
            // Asks the management database where the rule engine database lives. A null result
            // does not fail construction: it leaves isRuleDb false and the driver and store null.
            var ruleengineDbSettings = CommonQueries.GetRuleEngineDbDetails(settings.mgmtDbSqlInstanceName,
                settings.mgmtDbName);
            if (ruleengineDbSettings != null)
            {
                this.isRuleDb = true;
                this.ruleEngineDbSQLInstanceName = ruleengineDbSettings.SqlInstanceName;
                this.ruleEngineDbName = ruleengineDbSettings.DatabaseName;

                // The driver is bound to the rule engine instance and database found above. The
                // store comes from the driver and is cast to SqlRuleStore, and both are used only
                // by the rule methods.
                this.driver = new RuleSetDeploymentDriver(this.ruleEngineDbSQLInstanceName, this.ruleEngineDbName);
                this.store = (SqlRuleStore)driver.GetRuleStore();
            }
        }

        /// <summary>
        /// Applies per-orchestration tracking from a list of name and flag pairs. Only
        /// orchestrations whose FullName matches an entry are changed, and every match is committed
        /// in one SaveChanges.
        /// </summary>
        public void SetOrchestrationTracking(ArtifactTrackingList orchestrationNameList)
        {
            // The query is lazy and runs when the loop enumerates it. Orchestrations from every
            // application are searched, so if two applications hold the same FullName, both of
            // them take that entry's flags.
            var orchToTrack = from application in explorerOM.Applications.Cast<Application>()
                              from orch in application.Orchestrations.Cast<BtsOrchestration>()
                              where orchestrationNameList.Any(list => list.name == orch.FullName)
                              select orch;
            // A LINQ query expression always yields a non-null sequence, so the loop below runs
            // and an empty match simply leaves nothing changed.
            if (orchToTrack != null)
            {
                foreach (var orch in orchToTrack)
                {
                    // First cannot fail here, because the where clause already proved that a
                    // matching entry exists. With duplicate names in the list, the earliest entry
                    // wins. Enum.Parse ignores case and accepts flag names, comma-separated names
                    // or a numeric string, and throws on anything else. A throw stops the loop
                    // before SaveChanges runs.
                    var trackingFlag = orchestrationNameList.First(r => r.name == orch.FullName).trackingTypes;
                    var parsed = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), trackingFlag, true);
                    orch.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }
            // One commit for every assignment made in the loop. It runs even when no orchestration
            // matched.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Gives one flag value to every orchestration of the listed applications. Application
        /// names are compared exactly, and names that match no application are ignored.
        /// </summary>
        public void SetOrchestrationTrackingForApplications(List<string> applications, string tracking)
        {
            // Parsed before the query, so an invalid tracking string throws even when none of the
            // named applications exist.
            var parsed = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), tracking, true);
            var orchToTrack = from application in explorerOM.Applications.Cast<Application>().Where(o => applications.Contains(o.Name))
                              from orch in application.Orchestrations.Cast<BtsOrchestration>()
                              select orch;
            if (orchToTrack != null)
            {
                foreach (var orch in orchToTrack)
                {
                    // The same parsed value goes to each orchestration. Per-orchestration
                    // differences are overwritten.
                    orch.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }
            // Commits all the assignments above at once.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Gives one flag value to every orchestration in every application of the group, then
        /// commits once.
        /// </summary>
        public void SetOrchestrationsTracking(string tracking)
        {
            // An unparsable string throws here, before any orchestration is touched.
            var parsed = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), tracking, true);
            var orchToTrack = from application in explorerOM.Applications.Cast<Application>()
                              from orch in application.Orchestrations.Cast<BtsOrchestration>()
                              select orch;
            if (orchToTrack != null)
            {
                foreach (var orch in orchToTrack)
                {
                    orch.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies per-port tracking to receive ports named in the list. Ports are matched by Name
        /// across the whole group, not per application.
        /// </summary>
        public void SetReceivePortTracking(ArtifactTrackingList receivePortNameList)
        {
            var receivePorts = from rec in explorerOM.ReceivePorts.Cast<ReceivePort>()
                               where receivePortNameList.Any(list => list.name == rec.Name)
                               select rec;
            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    // Safe for the same reason as in SetOrchestrationTracking: the where clause
                    // guarantees a match. Duplicate names take the first entry, and the string is
                    // parsed as TrackingTypes without regard to case.
                    var trackingFlag = receivePortNameList.First(r => r.name == rec.Name).trackingTypes;
                    var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), trackingFlag, true);
                    rec.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }
            // One commit covers every receive port changed above.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Sets every receive port in the group. When tracking is exactly "0", every port gets that
        /// value. Otherwise two-way ports get the parsed value and one-way ports get the fixed
        /// value parsed from "51". For example, with "0" a one-way port ends up at 0; with "255" a
        /// one-way port takes the "51" value and a two-way port takes 255.
        /// </summary>
        public void SetReceivePortsTracking(string tracking)
        {
            bool isTwoWay = false;
            // Only the literal string "0" sets the flag. "00" parses to the same enum value, but
            // it leaves the flag false, so one-way ports still receive the fixed "51" value.
            if (tracking == "0")
            {
                isTwoWay = true;
            }
            // Enum.Parse on a numeric string returns that number as the enum value, whether or not
            // it names a defined flag.
            var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            var receivePorts = explorerOM.ReceivePorts.Cast<ReceivePort>();
            // Parsed once before the loop, so every one-way port gets the same fixed value.
            var twoWayreceivePorts = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "51", true);
            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    // The local flag reflects the requested value, not the port. A port takes the
                    // requested value when the request is "0" or when the port itself is two-way.
                    if (isTwoWay || rec.IsTwoWay)
                    {
                        rec.Tracking = parsed;
                    }
                    else
                    {
                        rec.Tracking = twoWayreceivePorts;
                    }
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }
            // Commits every receive port change in one call.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Same rule as SetReceivePortsTracking, but limited to receive ports owned by the listed
        /// applications. Names that match no application are ignored.
        /// </summary>
        public void SetReceivePortTrackingForApplications(List<string> applications, string tracking)
        {
            bool isTwoWay = false;
            if (tracking == "0")
            {
                isTwoWay = true;
            }
            var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            var twoWayreceivePorts = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "51", true);
            // Receive ports are reached through each matching application, so a port belongs to at
            // most one of the listed applications.
            var receivePorts = from application in explorerOM.Applications.Cast<Application>().Where(o => applications.Contains(o.Name))
                               from receivePort in application.ReceivePorts.Cast<ReceivePort>()
                               select receivePort;
            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    // Requested value for a "0" request or a two-way port. Otherwise the fixed
                    // "51" value.
                    if (isTwoWay || rec.IsTwoWay)
                    {
                        rec.Tracking = parsed;
                    }
                    else
                    {
                        rec.Tracking = twoWayreceivePorts;
                    }
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }
            // Single commit for all ports changed above.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies per-port tracking to send ports named in the list. Matching is by Name across
        /// the whole group, and each match parses its own entry's flag string.
        /// </summary>
        public void SetSendPortTracking(ArtifactTrackingList sendPortNameList)
        {
            var sendPorts = from send in explorerOM.SendPorts.Cast<SendPort>()
                            where sendPortNameList.Any(list => list.name == send.Name)
                            select send;
            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    // The where clause guarantees a match, so First does not throw. With duplicate
                    // names the first entry is used.
                    var trackingFlag = sendPortNameList.First(s => s.name == send.Name).trackingTypes;
                    var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), trackingFlag, true);
                    send.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }
            // Commits every send port change in one call.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Sets every send port in the group. A request of exactly "0" goes to every port. For any
        /// other request, two-way ports take the requested value and one-way ports take the fixed
        /// value parsed from "204". For example, "3" leaves a one-way port at the "204" value and a
        /// two-way port at 3.
        /// </summary>
        public void SetSendPortsTracking(string tracking)
        {
            bool isTwoWay = false;
            if (tracking == "0")
            {
                isTwoWay = true;
            }
            var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            var sendPorts = explorerOM.SendPorts.Cast<SendPort>();
            // Parsed once before the loop; every one-way send port gets this same value unless the
            // request was "0".
            var twoWaySendPorts = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "204", true);
            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    // The local flag comes from the request, and send.IsTwoWay comes from the
                    // port. Either one being true selects the requested value.
                    if (isTwoWay || send.IsTwoWay)
                    {
                        send.Tracking = parsed;
                    }
                    else
                    {
                        send.Tracking = twoWaySendPorts;
                    }
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }
            // One commit for all send ports.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Same rule as SetSendPortsTracking, limited to send ports owned by the listed
        /// applications.
        /// </summary>
        public void SetSendPortTrackingForApplications(List<string> applications, string tracking)
        {
            bool isTwoWay = false;
            if (tracking == "0")
            {
                isTwoWay = true;
            }
            var parsed = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            var twoWaySendPorts = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "204", true);
            // Send ports are reached through each matching application's own collection.
            var sendPorts = from application in explorerOM.Applications.Cast<Application>().Where(o => applications.Contains(o.Name))
                            from sendPort in application.SendPorts.Cast<SendPort>()
                            select sendPort;
            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    // A "0" request or a two-way port takes the requested value. A one-way port
                    // takes the fixed "204" value.
                    if (isTwoWay || send.IsTwoWay)
                    {
                        send.Tracking = parsed;
                    }
                    else
                    {
                        send.Tracking = twoWaySendPorts;
                    }
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }
            // Commits every change made in the loop.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies per-pipeline tracking from a list of name and flag pairs. Pipelines are matched
        /// by FullName, and the flag strings are parsed as PipelineTrackingTypes.
        /// </summary>
        public void SetPipelineTracking(ArtifactTrackingList pipelineNameList)
        {
            var pipelinestoTrack = from pipe in explorerOM.Pipelines.Cast<Pipeline>()
                                   where pipelineNameList.Any(list => list.name == pipe.FullName)
                                   select pipe;
            if (pipelinestoTrack != null)
            {
                foreach (var pipe in pipelinestoTrack)
                {
                    // The where clause guarantees a match. With duplicate names the earliest entry
                    // wins, and an unparsable flag string throws before the commit.
                    var trackingFlag = pipelineNameList.First(p => p.name == pipe.FullName).trackingTypes;
                    var parsed = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), trackingFlag, true);
                    pipe.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any pipelines");
            }
            // One commit for all pipelines changed above.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Gives one flag value to every pipeline in the group. The string is parsed first, so an
        /// invalid value throws before any pipeline changes.
        /// </summary>
        public void SetPipelinesTracking(string tracking)
        {
            var parsed = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), tracking, true);
            var pipelinestoTrack = explorerOM.Pipelines.Cast<Pipeline>();
            if (pipelinestoTrack != null)
            {
                foreach (var pipe in pipelinestoTrack)
                {
                    pipe.Tracking = parsed;
                }
            }
            // Single commit for every pipeline.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Gives one flag value to every pipeline whose owning application is in the list. Each
        /// pipeline's Application.Name is compared exactly against the list.
        /// </summary>
        public void SetPipelineTrackingForApplications(List<string> applications, string tracking)
        {
            var pipelinestoTrack = explorerOM.Pipelines.Cast<Pipeline>().Where(pipe => applications.Contains(pipe.Application.Name));
            if (pipelinestoTrack != null)
            {
                foreach (var pipe in pipelinestoTrack)
                {
                    // Parsed inside the loop, so an invalid string throws on the first matching
                    // pipeline, and it is never checked when no pipeline matches.
                    PipelineTrackingTypes parsed = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), tracking, true);
                    pipe.Tracking = parsed;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }
            // Commits every pipeline change at once.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies per-property tracking from the shape produced by GetSchemasTrackingList. Each
        /// entry names a schema and carries a property list that may include the "Always Track All
        /// Properties" entry.
        /// </summary>
        public void SetSchemaTracking(SchemasTrackingList schemaNameList)
        {
            // An entry matches a schema by FullName alone or by FullName plus "+" plus RootName.
            // That is the same name GetSchemasTrackingList builds when a root name exists.
            var schematoTrack = from schema in explorerOM.Schemas.Cast<Schema>()
                                where schemaNameList.Any(list => list.schemaName == schema.FullName || list.schemaName == (schema.FullName + "+" + schema.RootName))
                                select schema;
            if (schematoTrack != null)
            {
                foreach (Schema schema in schematoTrack)
                {
                    // The where clause guarantees a match. When two entries name the same schema,
                    // only the first entry's property list is applied.
                    PropertyList propList = schemaNameList.First(s => s.schemaName == schema.FullName || s.schemaName == (schema.FullName + "+" + schema.RootName)).propertyList;
                    // A schema with no properties can only take the "Always Track All Properties"
                    // setting. First throws InvalidOperationException if the entry's list lacks
                    // that name.
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = propList.First(p => p.propertyName == "Always Track All Properties").isTracked;
                    }
                    else
                    {
                        // A property key is kept when the list names it. When the list contains
                        // "Always Track All Properties", every key is kept. For example, with keys
                        // A and B, a list holding only A visits A alone, while a list holding A
                        // and the pseudo-entry visits both.
                        var propertiesToTrack = schema.Properties.Keys.Cast<string>().Where(p => propList.Where(p2 => p2.propertyName == p || p2.propertyName == "Always Track All Properties").Any());

                        foreach (var property in propertiesToTrack)
                        {
                            // A key kept only because of the pseudo-entry has no entry of its own.
                            // FirstOrDefault then returns null, and that property's tracking is
                            // left as it was.
                            var prop = propList.FirstOrDefault(p => p.propertyName == property);
                            if (prop != null)
                                schema.TrackProperty(property, prop.isTracked);

                            // For document schemas the pseudo-entry's value is assigned again on
                            // each pass, always the same value. It is reached only when at least
                            // one property key was kept.
                            if (schema.Type == SchemaType.Document)
                            {
                                var alwaysTrackAllPropsProperty = propList.FirstOrDefault(p => p.propertyName == "Always Track All Properties");
                                if (alwaysTrackAllPropsProperty != null)
                                    schema.AlwaysTrackAllProperties = alwaysTrackAllPropsProperty.isTracked;

                            }
                        }
                    }
                }
            }

            // One commit for every schema and property change.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Switches tracking on or off for every schema in the group. Schemas without properties
        /// only get their always-track setting; schemas with properties get every property tracked
        /// or untracked.
        /// </summary>
        public void SetSchemasTracking(bool enable)
        {
            var schematoTrack = explorerOM.Schemas.Cast<Schema>();
            if (schematoTrack != null)
            {
                foreach (var schema in schematoTrack)
                {
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = enable;
                    }
                    else
                    {
                        // Properties is a dictionary; each entry's key is the property name passed
                        // to TrackProperty.
                        foreach (DictionaryEntry prop in schema.Properties)
                        {
                            schema.TrackProperty(prop.Key.ToString(), enable);
                            // Only document schemas also take the always-track setting. It is set
                            // once per property, with the same value each time.
                            if (schema.Type == SchemaType.Document)
                            {
                                schema.AlwaysTrackAllProperties = enable;
                            }
                        }
                    }
                }
            }
            // Commits all schema changes in one call.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Same behaviour as SetSchemasTracking, limited to schemas owned by the listed
        /// applications.
        /// </summary>
        public void SetSchemaTrackingForApplications(List<string> applications, bool enable)
        {
            // Schemas are reached through each matching application's Schemas collection. Names
            // that match no application add nothing.
            var schematoTrack = from application in explorerOM.Applications.Cast<Application>().Where(o => applications.Contains(o.Name))
                                from schema in application.Schemas.Cast<Schema>()
                                select schema;
            if (schematoTrack != null)
            {
                foreach (var schema in schematoTrack)
                {
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = enable;
                    }
                    else
                    {
                        // Every property of the schema gets the same enable value. Document
                        // schemas also get the always-track setting.
                        foreach (DictionaryEntry prop in schema.Properties)
                        {
                            schema.TrackProperty(prop.Key.ToString(), enable);
                            if (schema.Type == SchemaType.Document)
                            {
                                schema.AlwaysTrackAllProperties = enable;
                            }
                        }
                    }
                }
            }
            // Single commit for every schema touched.
            explorerOM.SaveChanges();
        }

        /// <summary>
        /// Writes straight to adm_Group through SQL rather than through the explorer, so no
        /// SaveChanges is involved. The UPDATE has no WHERE clause, so every row in that table
        /// takes the value. The value goes in as a parameter, and nothing here limits its range.
        /// </summary>
        public void SetGlobalTracking(int value)
        {
            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();
                using (
                    var command = new SqlCommand(
                        "UPDATE [dbo].[adm_Group] SET [GlobalTrackingOption] = @value", connection))
                {
                    command.Parameters.AddWithValue("@value", value);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Builds one summary per application the caller may see. The summary gives a tracking
        /// level for receive ports, send ports, schemas, pipelines and orchestrations. It runs
        /// three SQL passes over one open connection: per-application counts first, then a grouped
        /// walk over pipelines, then the same walk over orchestrations.
        /// </summary>
        public ApplicationTrackingList GetApplicationTrackingList(string environmentId)
        {
            ApplicationTrackingList list = new ApplicationTrackingList();

            // Enum.Parse ORs comma-separated names into one flag value. The two pipeline values
            // differ only by PipelineEvents. The pipeline and orchestration passes below count an
            // artifact as fully tracked only when its flags equal one of these exact values.
            var pipelineTwoWayOrOneway = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), "ServiceStartEnd, MessageSendReceive, InboundMessageBody, OutboundMessageBody, PipelineEvents", true);
            var pipelineTwoWayOrOneway2 = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), "ServiceStartEnd, MessageSendReceive, InboundMessageBody, OutboundMessageBody", true);
            var orchTwoWayOrOneway = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), "None, InboundMessageBody, MessageSendReceive, OrchestrationEvents, OutboundMessageBody, ServiceStartEnd, TrackPropertiesforIncomingMessages, TrackPropertiesForOutgoingMessages", true);

            // environmentId only decides which applications are visible. The counts themselves
            // come from this instance's management connection.
            BizTalkEnvironmentSetting settings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            UserAccessPolicy policy = IdentityHelper.GetUserAccessPolicy(settings);

            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();
                // GROUP BY btsApp.nID yields one row per application. Every count is a correlated
                // subquery, so the rows multiplied by the LEFT JOINs do not inflate any count.
                // Schemas are counted through bts_assembly rows whose full name equals the
                // schema's CLR assembly name. The tracked counts compare nTracking with the
                // literal values written in the query.
                using (
                    var command = new SqlCommand(
                        @"DECLARE @Temp TABLE (applicationId int,applicationName nvarchar(256), recPortCount int, recTrackedCount int,recPartialTrackedCount int, sendPortCount int, sendTrackedCount int, sendPartialTrackedCount int,schemaCount int, schemaTrackedCount int)
                                                                BEGIN
	                                                                INSERT INTO @Temp(applicationId,applicationName, recPortCount,recTrackedCount,recPartialTrackedCount,sendPortCount,sendTrackedCount,sendPartialTrackedCount,schemaCount,schemaTrackedCount )
	                                                                SELECT
		                                                                btsApp.nID,
		                                                                (SELECT nvcName FROM bts_application where nID = btsApp.nID) as applicationName,
		                                                                (SELECT COUNT(*) FROM [bts_receiveport] AS r2 WHERE r2.nApplicationID = btsApp.nID) AS recPortCount,
		                                                                (SELECT COUNT(*) FROM [bts_receiveport] AS r3 WHERE r3.nApplicationID = btsApp.nID and r3.nTracking = '51' and r3.bTwoWay = 0 or r3.nTracking = '255' and r3.nApplicationID = btsApp.nID) AS recTrackedCount,
		                                                                (SELECT COUNT(*) FROM [bts_receiveport] AS r4 WHERE r4.nApplicationID = btsApp.nID and r4.nTracking != '0') AS recPartialTrackedCount,
		                                                                (SELECT COUNT(*) FROM [bts_sendport] AS s2 WHERE s2.nApplicationID = btsApp.nID) AS sendPortCount,
		                                                                (SELECT COUNT(*) FROM [bts_sendport] AS s3 WHERE s3.nApplicationID = btsApp.nID and s3.nTracking = '204' and s3.bTwoWay = 0 or s3.nTracking = '255' and s3.nApplicationID = btsApp.nID) AS sendTrackedCount,
		                                                                (SELECT COUNT(*) FROM [bts_sendport] AS s4 WHERE s4.nApplicationID = btsApp.nID and s4.nTracking != '0') AS sendPartialTrackedCount,
		                                                                (SELECT COUNT(*) FROM [dbo].[bt_DocumentSpec] d2 WHERE EXISTS (SELECT * FROM [dbo].[bts_assembly] as btsAsem WHERE btsAsem.[nvcFullName] = d2.[clr_assemblyname] and btsAsem.nApplicationID = btsApp.nID)) AS schemaCount,
		                                                                (SELECT COUNT(*) FROM [dbo].[bt_DocumentSpec] d3 WHERE EXISTS (SELECT * FROM [dbo].[bts_assembly] as btsAsem2 WHERE btsAsem2.[nvcFullName] = d3.[clr_assemblyname] and btsAsem2.nApplicationID = btsApp.nID) and is_tracked = 1) AS schemaTrackedCount
	                                                                FROM bts_application AS btsApp
		                                                                LEFT JOIN [bts_sendport] AS s1
		                                                                ON (btsApp.nID = s1.nApplicationID)
		                                                                LEFT JOIN [bts_receiveport] AS r1
		                                                                ON (btsApp.nID = r1.nApplicationID)
	                                                                GROUP BY btsApp.nID
                                                                END

                                                                SELECT * from @Temp",
                        connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // With no rows the list stays empty, and the later passes find no
                        // application to update.
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                int appId = Convert.ToInt32(reader["applicationId"]);
                                string appName = Convert.ToString(reader["applicationName"]);
                                int recPortCount = Convert.ToInt32(reader["recPortCount"]);
                                int recTrackedCount = Convert.ToInt32(reader["recTrackedCount"]);
                                int recPartialTrackedCount = Convert.ToInt32(reader["recPartialTrackedCount"]);
                                int sendPortCount = Convert.ToInt32(reader["sendPortCount"]);
                                int sendTrackedCount = Convert.ToInt32(reader["sendTrackedCount"]);
                                int sendPartialTrackedCount = Convert.ToInt32(reader["sendPartialTrackedCount"]);
                                int schemaCount = Convert.ToInt32(reader["schemaCount"]);
                                int schemaTrackedCount = Convert.ToInt32(reader["schemaTrackedCount"]);

                                ApplicationTracking app = new ApplicationTracking();
                                app.applicationName = appName;
                                app.applicationID = appId;
                                // An application enters the list only if its exact name is in the
                                // policy's application list or the user is a super user.
                                // Applications left out are never added, so the later passes skip
                                // them through FirstOrDefault returning null.
                                string currentApp = policy.applicationList.FirstOrDefault(app1 => app1 == appName);
                                if (!string.IsNullOrEmpty(currentApp) || IdentityHelper.IsSuperUser())
                                {

                                    // Order matters: no ports comes first, then all tracked, then
                                    // partly tracked. For example, 3 ports with 3 tracked gives
                                    // FullyTracked; 3 ports with 1 tracked and 2 not at zero gives
                                    // PartiallyTracked; 3 ports with none tracked and none
                                    // non-zero gives NotTracked.
                                    if (recPortCount == 0)
                                    {
                                        app.receivePortsTracking = TrackingLevel.NoReceivePorts.ToString();
                                    }
                                    else if (recPortCount == recTrackedCount)
                                    {
                                        app.receivePortsTracking = TrackingLevel.FullyTracked.ToString();
                                    }
                                    else if (recPortCount > 0 && recPartialTrackedCount > 0)
                                    {
                                        app.receivePortsTracking = TrackingLevel.PartiallyTracked.ToString();
                                    }
                                    else if (recPortCount > 0 && recTrackedCount == 0)
                                    {
                                        app.receivePortsTracking = TrackingLevel.NotTracked.ToString();
                                    }

                                    // Same order as for receive ports, using the send port counts.
                                    // Equal totals win before the partial test is reached.
                                    if (sendPortCount == 0)
                                    {
                                        app.sendPortsTracking = TrackingLevel.NoSendPorts.ToString();
                                    }
                                    else if (sendPortCount == sendTrackedCount)
                                    {
                                        app.sendPortsTracking = TrackingLevel.FullyTracked.ToString();
                                    }
                                    else if (sendPortCount > 0 && sendPartialTrackedCount > 0)
                                    {
                                        app.sendPortsTracking = TrackingLevel.PartiallyTracked.ToString();
                                    }
                                    else if (sendPortCount > 0 && sendTrackedCount == 0)
                                    {
                                        app.sendPortsTracking = TrackingLevel.NotTracked.ToString();
                                    }

                                    // For schemas the partial branch needs at least one tracked
                                    // schema. For example, 4 schemas with 1 tracked gives
                                    // PartiallyTracked, and 4 with 0 tracked gives NotTracked.
                                    if (schemaCount == 0)
                                    {
                                        app.schemasTracking = TrackingLevel.NoSchemas.ToString();
                                    }
                                    else if (schemaCount == schemaTrackedCount)
                                    {
                                        app.schemasTracking = TrackingLevel.FullyTracked.ToString();
                                    }
                                    else if (schemaCount > 0 && schemaTrackedCount > 0)
                                    {
                                        app.schemasTracking = TrackingLevel.PartiallyTracked.ToString();
                                    }
                                    else if (schemaCount > 0 && schemaTrackedCount == 0)
                                    {
                                        app.schemasTracking = TrackingLevel.NotTracked.ToString();
                                    }
                                    list.Add(app);
                                }
                            }
                        }
                    }
                }

                // State for the grouped walk. Counts build up for currentAppId and are written to
                // that application when the next application ID appears.
                int currentAppId = 0;
                int fullTracked = 0, partialTracked = 0, noneTracked = 0;
                // ORDER BY nApplicationID is what makes the grouped walk work. Without it, one
                // application's pipelines could form several groups, and each later flush would
                // overwrite the earlier one.
                using (
                    var command = new SqlCommand(
                        @"SELECT p.PipelineID, a.nApplicationID as appID
	                                    FROM   [dbo].[bts_pipeline] p INNER JOIN [dbo].[bts_assembly] a ON (a.nID = p.nAssemblyID)
	                                    ORDER BY a.nApplicationID ASC",
                        connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string pipelineId = Convert.ToString(reader["pipelineID"]);
                                int appId = Convert.ToInt32(reader["appID"]);

                                // Zero marks that no group has started yet, so the first row
                                // adopts its application ID.
                                if (currentAppId == 0)
                                {
                                    currentAppId = appId;
                                }

                                // An ID change means the previous application's rows are done. Its
                                // level is stored if it is in the list, and the counters restart
                                // for the new ID.
                                if (currentAppId != appId)
                                {
                                    var app = list.FirstOrDefault(app1 => app1.applicationID == currentAppId);
                                    if (app != null)
                                    {
                                        app.pipelinesTracking = getTrackingLevel(fullTracked, partialTracked, noneTracked);
                                    }

                                    currentAppId = appId;
                                    fullTracked = 0;
                                    partialTracked = 0;
                                    noneTracked = 0;
                                }

                                // A new BasicTracking is created for every row, from the open
                                // connection's server and database names. GetBasicOptions returns
                                // the pipeline's tracking flags for its GUID.
                                BasicTracking basicTracking = new BasicTracking(connection.DataSource, connection.Database);
                                Guid pipelineGuid = new Guid(pipelineId);
                                int trackingValue = (int)basicTracking.GetBasicOptions(pipelineGuid);

                                // A numeric string always parses. Pipelines whose flags are
                                // exactly None or exactly PipelineEvents count as not tracked.
                                // Flags equal to either full value count as fully tracked. Any
                                // other combination counts as partially tracked.
                                PipelineTrackingTypes parsed = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), trackingValue.ToString(), true);
                                //None
                                if (parsed == PipelineTrackingTypes.None || parsed == PipelineTrackingTypes.PipelineEvents)
                                {
                                    noneTracked++;
                                }
                                //FullTracked
                                else if (parsed == pipelineTwoWayOrOneway || parsed == pipelineTwoWayOrOneway2)
                                {
                                    fullTracked++;
                                }
                                //PartiallyTraced
                                else
                                {
                                    partialTracked++;
                                }
                            }
                        }
                    }
                }
                // The last group never sees an ID change, so it is written here. For example, rows
                // (app 2, full), (app 2, none), (app 5, full) store PartiallyTracked for app 2
                // inside the loop, and FullyTracked for app 5 here.
                var lastApp = list.FirstOrDefault(app1 => app1.applicationID == currentAppId);
                if (lastApp != null)
                {
                    lastApp.pipelinesTracking = getTrackingLevel(fullTracked, partialTracked, noneTracked);
                }

                // Applications with no pipeline rows still hold null and are marked NoPipelines.
                // This must run after the final flush, or the last group would be marked as well.
                foreach (var emptyItem in list.Where(app => app.pipelinesTracking == null))
                {
                    emptyItem.pipelinesTracking = TrackingLevel.NoPipelines.ToString();
                }

                // The counters are reset so the orchestration walk starts a fresh group, reusing
                // the zero-means-unset rule.
                currentAppId = 0;
                fullTracked = 0;
                partialTracked = 0;
                noneTracked = 0;
                // Ordered by application ID for the same grouped walk used for pipelines.
                using (
                    var command = new SqlCommand(
                        @"SELECT o.uidGUID as orchestrationID, a.nApplicationID as appId
                                                FROM   [dbo].[bts_orchestration] o INNER JOIN [dbo].[bts_assembly] a ON (a.nID = o.nAssemblyID)
                                                ORDER BY a.nApplicationID ASC",
                        connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                string orchId = Convert.ToString(reader["orchestrationID"]);
                                // The query aliases the column appId. SqlDataReader's name lookup
                                // falls back to a case-insensitive match, so "appID" still finds
                                // it.
                                int appId = Convert.ToInt32(reader["appID"]);

                                if (currentAppId == 0)
                                {
                                    currentAppId = appId;
                                }

                                // Same flush on an ID change as in the pipeline pass, writing
                                // orchestrationTracking instead.
                                if (currentAppId != appId)
                                {
                                    var app = list.FirstOrDefault(app1 => app1.applicationID == currentAppId);

                                    if (app != null)
                                    {
                                        app.orchestrationTracking = getTrackingLevel(fullTracked, partialTracked, noneTracked);
                                    }

                                    currentAppId = appId;
                                    fullTracked = 0;
                                    partialTracked = 0;
                                    noneTracked = 0;
                                }

                                BasicTracking basicTracking = new BasicTracking(connection.DataSource, connection.Database);
                                Guid pipelineGuid = new Guid(orchId);
                                // The orchestration's uidGUID is passed to GetBasicOptions to read
                                // its current flags.
                                int trackingValue = (int)basicTracking.GetBasicOptions(pipelineGuid);
                                // Only exactly None counts as not tracked. Only flags exactly
                                // equal to orchTwoWayOrOneway count as fully tracked. Any other
                                // set of flags, with fewer or different bits, counts as partially
                                // tracked.
                                OrchestrationTrackingTypes parsed = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), trackingValue.ToString(), true);
                                //None
                                if (parsed == OrchestrationTrackingTypes.None)
                                {
                                    noneTracked++;
                                }
                                //FullTracked
                                else if (parsed == orchTwoWayOrOneway)
                                {
                                    fullTracked++;
                                }
                                //PartiallyTraced
                                else
                                {
                                    partialTracked++;
                                }
                            }
                        }
                    }
                }
                // Flushes the final orchestration group, which the loop never closes.
                var lastApp2 = list.FirstOrDefault(app1 => app1.applicationID == currentAppId);
                if (lastApp2 != null)
                {
                    lastApp2.orchestrationTracking = getTrackingLevel(fullTracked, partialTracked, noneTracked);
                }

                // Applications with no orchestration rows are marked NoOrchestrations.
                foreach (var emptyItem in list.Where(app => app.orchestrationTracking == null))
                {
                    emptyItem.orchestrationTracking = TrackingLevel.NoOrchestrations.ToString();
                }
            }
            return list;
        }

        /// <summary>
        /// Turns a group's counts into a level. All not tracked gives NotTracked, all fully tracked
        /// gives FullyTracked, and anything else gives PartiallyTracked. For example, full 2,
        /// partial 0, none 1 falls past the first three tests and also returns PartiallyTracked.
        /// </summary>
        private string getTrackingLevel(int fullTracked, int partialTracked, int noneTracked)
        {
            if (fullTracked == 0 && partialTracked == 0 && noneTracked > 0)
            {
                return TrackingLevel.NotTracked.ToString();
            }
            else if (fullTracked > 0 && partialTracked == 0 && noneTracked == 0)
            {
                return TrackingLevel.FullyTracked.ToString();
            }
            else if (partialTracked > 0)
            {
                return TrackingLevel.PartiallyTracked.ToString();
            }
            else
            {
                return TrackingLevel.PartiallyTracked.ToString();
            }
        }

        /// <summary>
        /// Lists every rule set in the rule store with its revision and four tracking settings.
        /// Without a rule engine database it returns an empty list.
        /// </summary>
        public RulesTrackingList GetRulesTrackingList()
        {
            RulesTrackingList list = new RulesTrackingList();
            if (isRuleDb)
            {
                // Filter.All asks the store for every rule set, published or not.
                RuleSetInfoCollection ruleSets = store.GetRuleSets(RuleStore.Filter.All);

                foreach (RuleSetInfo ruleset in ruleSets)
                {
                    RuleTracking tracking = new RuleTracking();
                    tracking.ruleName = ruleset.Name;
                    tracking.ruleMajorVerison = ruleset.MajorRevision.ToString();
                    tracking.ruleMinorVersion = ruleset.MinorRevision.ToString();
                    // Published or Unpublished comes from the rule set's flag. A deployed rule set
                    // is then reported as Applied, whatever the flag said.
                    BREPolicyStatus status = ruleset.Published ? BREPolicyStatus.Published : BREPolicyStatus.Unpublished;
                    bool appliedStatusCheck = driver.IsRuleSetDeployed(ruleset);
                    if (appliedStatusCheck)
                        status = BREPolicyStatus.Applied;
                    // Tracking settings are read only for applied or published rule sets. Each
                    // boolean becomes Tracked or NotTracked.
                    if (status == BREPolicyStatus.Applied || status == BREPolicyStatus.Published)
                    {
                        // only in case of published, applied policies have tracking options.
                        TrackingConfiguration config = driver.GetTrackingConfigForRuleSet(ruleset);
                        tracking.agendaUpdatesTracking = config.TrackAgendaUpdates ? TrackingLevel.Tracked.ToString() : TrackingLevel.NotTracked.ToString();
                        tracking.factActivityTracking = config.TrackFactActivity ? TrackingLevel.Tracked.ToString() : TrackingLevel.NotTracked.ToString();
                        tracking.conditionEvaluationTracking = config.TrackConditionEvaluation ? TrackingLevel.Tracked.ToString() : TrackingLevel.NotTracked.ToString();
                        tracking.ruleFiringsTracking = config.TrackRuleFirings ? TrackingLevel.Tracked.ToString() : TrackingLevel.NotTracked.ToString();
                    }
                    else
                    {
                        // Unpublished rule sets get NoRules in all four fields instead of real
                        // settings.
                        tracking.agendaUpdatesTracking = TrackingLevel.NoRules.ToString();
                        tracking.factActivityTracking = TrackingLevel.NoRules.ToString();
                        tracking.conditionEvaluationTracking = TrackingLevel.NoRules.ToString();
                        tracking.ruleFiringsTracking = TrackingLevel.NoRules.ToString();

                    }
                    list.Add(tracking);
                }
            }
            return list;
        }

        /// <summary>
        /// Writes the four tracking settings for each listed rule set. It needs the store and
        /// driver, which exist only when the constructor found a rule engine database.
        /// </summary>
        public void SetRulesTracking(RulesTrackingList rulesList)
        {
            RuleSetInfoCollection ruleSets = store.GetRuleSets(RuleStore.Filter.All);
            // The collection is copied into an array so LINQ can search it for each requested
            // rule.
            RuleSetInfo[] arrRules = new RuleSetInfo[ruleSets.Count];
            ruleSets.CopyTo(arrRules, 0);

            foreach (RuleTracking rule in rulesList)
            {
                // A rule set matches on exact name plus both revision numbers. int.Parse runs only
                // after the name matches, and throws FormatException on a non-numeric version.
                RuleSetInfo ruleSetinfo = arrRules.FirstOrDefault(ruleSet => ruleSet.Name == rule.ruleName && ruleSet.MajorRevision == int.Parse(rule.ruleMajorVerison) && ruleSet.MinorRevision == int.Parse(rule.ruleMinorVersion));
                if (ruleSetinfo != null)
                {
                    // Each setting adds its own bit when it is exactly "on": fact activity 1, rule
                    // firings 2, condition evaluation 4, agenda updates 8. For example, fact
                    // activity and agenda updates on gives 1 + 8 = 9. Any other value, null
                    // included, adds nothing.
                    int trackingOption = 0;
                    trackingOption += rule.factActivityTracking == "on" ? 1 : 0;
                    trackingOption += rule.ruleFiringsTracking == "on" ? 2 : 0;
                    trackingOption += rule.conditionEvaluationTracking == "on" ? 4 : 0;
                    trackingOption += rule.agendaUpdatesTracking == "on" ? 8 : 0;

                    // The current configuration is read only for its RuleSetGuid, so the new
                    // configuration is tied to the same rule set.
                    TrackingConfiguration c1 = driver.GetTrackingConfigForRuleSet(ruleSetinfo);
                    RuleSetTrackingConfiguration newTrackingConfig = new RuleSetTrackingConfiguration(c1.RuleSetGuid, trackingOption);

                    // Applied per rule, so entries handled before a later failure have already
                    // been passed to the driver.
                    driver.SetTrackingConfigForRuleSet(ruleSetinfo, newTrackingConfig);
                }
                else
                {
                    // The first unmatched entry stops the loop, and later entries are not
                    // processed.
                    throw new NullReferenceException(string.Format("The Policy: {0} Version: {1}.{2} could not be found", rule.ruleName, rule.ruleMajorVerison, rule.ruleMinorVersion));
                }

            }


        }

        /// <summary>
        /// Get the tracking of all the schemas within an application
        /// </summary>
        /// <param name="applicationName">Name of the application</param>
        /// <returns>List of schemas with the name and tracking of each schema</returns>
        public SchemasTrackingList GetSchemasTrackingList(string applicationName)
        {
            // Application names are compared exactly. An unknown name throws before any schema is
            // read.
            SchemasTrackingList schemas = new SchemasTrackingList();
            Application application = explorerOM.Applications.Cast<Application>().Where(o => o.Name == applicationName).FirstOrDefault();
            if (application == null)
            {
                throw new NullReferenceException("Could not find an application " + applicationName);
            }
            var schematoTrack = application.Schemas.Cast<Schema>();
            // An application without schemas returns an empty list.
            if (schematoTrack.Count() > 0)
            {
                foreach (var schema in schematoTrack)
                {
                    SchemaTracking schemaTracking = new SchemaTracking();
                    PropertyList propList = new PropertyList();
                    schemaTracking.schemaName = schema.FullName;
                    // The "+RootName" suffix is added only when a root name exists.
                    // SetSchemaTracking accepts both forms when it matches names.
                    if (!String.IsNullOrEmpty(schema.RootName))
                    {
                        schemaTracking.schemaName = schemaTracking.schemaName + "+" + schema.RootName;
                    }
                    // A schema without properties is reported only through the "Always Track All
                    // Properties" entry.
                    if (schema.Properties.Count == 0)
                    {
                        propList.Add(new SchemaTrackingProperty
                        {
                            propertyName = "Always Track All Properties",
                            isTracked = schema.AlwaysTrackAllProperties,
                        });
                    }
                    else
                    {
                        // Each property is marked tracked when its name appears in
                        // TrackedPropertyNames. That collection is turned into a list again for
                        // every property.
                        foreach (DictionaryEntry prop in schema.Properties)
                        {
                            propList.Add(new SchemaTrackingProperty
                            {
                                propertyName = prop.Key.ToString(),
                                isTracked = schema.TrackedPropertyNames.Cast<string>().ToList().Contains(prop.Key.ToString())
                            });
                        }
                        //Only include if it's a document schema
                        if (schema.Type == SchemaType.Document)
                        {
                            // The pseudo-entry is listed after the real properties.
                            // SetSchemaTracking reads it back by name.
                            propList.Add(new SchemaTrackingProperty
                            {
                                propertyName = "Always Track All Properties",
                                isTracked = schema.AlwaysTrackAllProperties
                            });
                        }
                    }

                    schemaTracking.propertyList = propList;
                    // One entry per schema, in the order the application's collection returns
                    // them.
                    schemas.Add(schemaTracking);
                }
            }
            return schemas;
        }
        /// <summary>
        /// Get the pipleines present within an application
        /// </summary>
        /// <param name="applicationName">Name of the application</param>
        /// <returns>List of pipelines</returns>
        public PipelinesTrackingList GetPipelinesTrackingList(string applicationName)
        {
            // Reports six tracking fields for each pipeline of one application. The flags are read
            // through BasicTracking, the same way the pipeline pass in GetApplicationTrackingList
            // reads them.
            PipelinesTrackingList pipelines = new PipelinesTrackingList();
            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();
                // The application's ID is looked up by name inside the query. An unknown name
                // makes that subquery null, so no rows come back and the list is empty.
                using (
                    var command = new SqlCommand(
                        @"SELECT PipelineID, Name
                                        FROM   [dbo].[bts_pipeline]
                                        WHERE  EXISTS (SELECT *
                                        FROM   [dbo].[bts_assembly]
                                        WHERE  [dbo].[bts_assembly].nID = [dbo].[bts_pipeline].nAssemblyID and [dbo].[bts_assembly].nApplicationID = (Select nID from bts_application where nvcName = @appName))",
                        connection))
                {
                    // The name goes in as a parameter rather than being built into the SQL text.
                    command.Parameters.AddWithValue("@appName", applicationName);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                PipelineTracking pipelineTrack = new PipelineTracking();
                                string pipelineId = Convert.ToString(reader["PipelineID"]);
                                string pipelineName = Convert.ToString(reader["Name"]);
                                pipelineTrack.pipelineName = pipelineName;
                                // A new BasicTracking is created for each pipeline, from the open
                                // connection's server and database names.
                                BasicTracking basicTracking = new BasicTracking(connection.DataSource, connection.Database);
                                Guid pipelineGuid = new Guid(pipelineId);
                                int trackingValue = (int)basicTracking.GetBasicOptions(pipelineGuid);
                                // Each field below tests one bit of the flags: 1 service start or
                                // end, 2 message send or receive, 4 inbound body, 8 outbound body,
                                // 16 pipeline events. The none field is Tracked only when no flag
                                // is set. For example, a value of 6 marks message send or receive
                                // and inbound body as Tracked, and the rest as NotTracked.
                                PipelineTrackingTypes parsed = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes),
                                    trackingValue.ToString(), true);
                                // None Value = 0
                                if (parsed == PipelineTrackingTypes.None)
                                {
                                    pipelineTrack.none = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.none = TrackingLevel.NotTracked.ToString();
                                }
                                // Inbound Message Body - Recevie Pipeline
                                if (((int)parsed & 4) == 4)
                                {
                                    pipelineTrack.inboundMessageBody = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.inboundMessageBody = TrackingLevel.NotTracked.ToString();
                                }
                                // Message Send/Receive - Recevie Pipeline
                                if (((int)parsed & 2) == 2)
                                {
                                    pipelineTrack.messageSendReceive = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.messageSendReceive = TrackingLevel.NotTracked.ToString();
                                }
                                // Outbound Message Body - Send Pipeline
                                if (((int)parsed & 8) == 8)
                                {
                                    pipelineTrack.outboundMessageBody = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.outboundMessageBody = TrackingLevel.NotTracked.ToString();
                                }
                                // Pipeline Events
                                if (((int)parsed & 16) == 16)
                                {
                                    pipelineTrack.pipelineEvents = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.pipelineEvents = TrackingLevel.NotTracked.ToString();
                                }
                                // Service Start or End
                                if (((int)parsed & 1) == 1)
                                {
                                    pipelineTrack.serviceStartEnd = TrackingLevel.Tracked.ToString();
                                }
                                else
                                {
                                    pipelineTrack.serviceStartEnd = TrackingLevel.NotTracked.ToString();
                                }
                                // One entry per pipeline row, in the order SQL returns them, which
                                // the query does not fix.
                                pipelines.Add(pipelineTrack);
                            }
                        }

                    }
                }
            }
            return pipelines;
        }

        /// <summary>
        /// Builds a Windows-authentication connection string with a 7-second connect timeout. For
        /// example, server "SQL1" and database "MgmtDb" give "Data
        /// Source=SQL1;Database=MgmtDb;Connection Timeout=7;INTEGRATED SECURITY=sspi".
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            var result = string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi",
                dbServer, db, 7);
            return result;
        }
    }
}
