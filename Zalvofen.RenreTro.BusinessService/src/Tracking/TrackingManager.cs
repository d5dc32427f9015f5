/*
 * Reads and changes BizTalk tracking settings for orchestrations, receive and send ports,
 * pipelines, schemas, business rule policies and the global tracking option. Setters work through
 * one shared BtsCatalogExplorer: they log the request through GovernanceHelper, assign the parsed
 * tracking value to each matching artifact, then call SaveChanges once, so all edits in a call are
 * committed together. Getters query the management database directly, read each pipeline's and
 * orchestration's option by GUID through BasicTracking, and fold counts into full, partial, off or
 * not-applicable levels per application. Rule policy tracking goes through a
 * RuleSetDeploymentDriver and SqlRuleStore, which exist only when the constructor finds a rule
 * engine database.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.BizTalk.Tracking.Compiler;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.Queries;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.RuleEngine;
using PipelineTrackingTypes = Microsoft.BizTalk.ExplorerOM.PipelineTrackingTypes;
using TrackingTypes = Microsoft.BizTalk.ExplorerOM.TrackingTypes;
using OrchestrationTrackingTypes = Microsoft.BizTalk.ExplorerOM.OrchestrationTrackingTypes;
using Schema = Microsoft.BizTalk.ExplorerOM.Schema;
using SchemaType = Microsoft.BizTalk.ExplorerOM.SchemaType;
using SendPort = Microsoft.BizTalk.ExplorerOM.SendPort;
using ReceivePort = Microsoft.BizTalk.ExplorerOM.ReceivePort;
using Pipeline = Microsoft.BizTalk.ExplorerOM.Pipeline;
namespace Zalvofen.RenreTro.BusinessService.Tracking
{
    /// <summary>
    /// Each instance owns one catalog explorer, so artifact edits stay pending on it until a setter
    /// calls SaveChanges; the rule driver and store are fixed at construction.
    /// </summary>
    public class TrackingManager
    {
        /// <summary>
        /// Used by every setter and by GetSchemasTrackingList; artifact assignments stay pending on
        /// it until SaveChanges, which is why each setter ends with a single save.
        /// </summary>
        private readonly BtsCatalogExplorer explorerOM;
        private readonly string ruleEngineDbSQLInstanceName;
        private readonly string ruleEngineDbName;
        /// <summary>
        /// Set only when the constructor finds rule engine database details; otherwise it stays
        /// null.
        /// </summary>
        readonly RuleSetDeploymentDriver driver;
        /// <summary>
        /// Taken from the driver; GetRulesTrackingList and SetRulesTracking use it to list every
        /// policy version with RuleStore.Filter.All.
        /// </summary>
        private SqlRuleStore store;
        /// <summary>
        /// Built once from the management instance and database names; both the explorer and every
        /// direct SQL query here use it.
        /// </summary>
        private readonly string bizTalkMgmtConnectionString;
        /// <summary>
        /// True only when rule engine details were found; GetRulesTrackingList checks it and
        /// returns an empty list when it is false.
        /// </summary>
        bool isRuleDb = false;
        #region Constructor
        /// <summary>
        /// Connects the explorer to the management database. When the management database reports a
        /// rule engine database, it also builds the rule deployment driver and store for that
        /// database.
        /// </summary>
        internal TrackingManager(BizTalkEnvironmentSetting settings)
        {
            this.bizTalkMgmtConnectionString = ConstructConnectionString(settings.mgmtDbSqlInstanceName,
                                                                             settings.mgmtDbName);
            this.explorerOM = new BtsCatalogExplorer { ConnectionString = this.bizTalkMgmtConnectionString };
            // A null result means no rule engine database is known, and the rule fields stay
            // unset.
            var ruleEngineDbDetails = CommonQueries.GetRuleEngineDbDetails(settings.mgmtDbSqlInstanceName,
                                                                               settings.mgmtDbName);
            if (ruleEngineDbDetails != null)
            {
                this.isRuleDb = true;
                this.ruleEngineDbSQLInstanceName = ruleEngineDbDetails.SqlInstanceName;
                this.ruleEngineDbName = ruleEngineDbDetails.DatabaseName;
                driver = new RuleSetDeploymentDriver(ruleEngineDbSQLInstanceName, ruleEngineDbName);
                // The cast to SqlRuleStore gives the typed store that the rule methods later query
                // with GetRuleSets.
                store = (SqlRuleStore)driver.GetRuleStore();
            }
        #endregion
        }
        /// <summary>
        /// Applies per-orchestration tracking from a list of entries, each with a name and a
        /// tracking-type string. It selects the orchestrations, across all applications, whose
        /// FullName exactly equals an entry name. For each one it logs the change and then assigns
        /// the parsed value. An unknown name in a trackingTypes string makes Enum.Parse throw
        /// before SaveChanges runs.
        /// </summary>
        public void SetOrchestrationTracking(ArtifactTrackingList orchestrationNameList, BizTalkEnvironmentSetting setting)
        {
            // The query is deferred, so the Any filter runs during the foreach below, once for
            // each orchestration in the catalog.
            var orchestrations = from application in explorerOM.Applications.Cast<Application>()
                                 from o in application.Orchestrations.Cast<BtsOrchestration>()
                                 where orchestrationNameList.Any(list => list.name == o.FullName)
                                 select o;
           
            if (orchestrations != null)
            {
                foreach (var orch in orchestrations)
                {
                    // The where clause already required an exact-case match, so First always finds
                    // an entry here. Because it compares ignoring case, it returns the earliest
                    // entry that equals the name ignoring case.
                    var orchestrationItem = orchestrationNameList.First(orchestration => orchestration.name.Equals(orch.FullName, StringComparison.OrdinalIgnoreCase));
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogOrchestrationTracking(orch, orchestrationItem, setting);
                    // Repeats the lookup above to read the entry's tracking string.
                    var str = orchestrationNameList.First(orchestration => orchestration.name.Equals(orch.FullName, StringComparison.OrdinalIgnoreCase)).trackingTypes;
                    // With ignoreCase set, Enum.Parse accepts comma-separated flag names such as
                    // "ServiceStartEnd, OrchestrationEvents" and ORs them together; it also
                    // accepts a numeric string such as "0".
                    OrchestrationTrackingTypes updatedTrackingOption = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), str, true);
                    orch.Tracking = updatedTrackingOption;

                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }

            // One save commits every assignment made in the loop. An exception thrown earlier
            // means this call never reaches the save.
            this.explorerOM.SaveChanges();
        }
       
        /// <summary>
        /// Sets one tracking value on every orchestration of the named applications. The request is
        /// logged before the string is parsed, so an unparsable value is logged and then Enum.Parse
        /// throws before anything is assigned. Application names are matched with List.Contains,
        /// which is exact and case-sensitive.
        /// </summary>
        public void SetOrchestrationTrackingForApplications(List<string> applications, string tracking, BizTalkEnvironmentSetting setting)
        {
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOrchestrationTrackingForApplications(setting, tracking,applications);
            OrchestrationTrackingTypes updatedTrackingOption = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), tracking, true);

            // Applications are filtered before their orchestrations are expanded, so only
            // orchestrations of listed applications are touched. An empty list selects nothing,
            // but SaveChanges still runs.
            var orchestrations = from application in explorerOM.Applications.Cast<Application>()
                                 where applications.Contains(application.Name)
                                 from o in application.Orchestrations.Cast<BtsOrchestration>()
                                 select o;
            if (orchestrations != null)
            {
                foreach (var orch in orchestrations)
                {
                    orch.Tracking = updatedTrackingOption;

                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Works like the per-application version, except that every orchestration in every
        /// application receives the parsed value.
        /// </summary>
        public void SetOrchestrationsTracking(string tracking, BizTalkEnvironmentSetting setting)
        {
           
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOverallOrchestrationTracking(setting, tracking);
            OrchestrationTrackingTypes updatedTrackingOption = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), tracking, true);

            // Flattens the orchestrations of all applications into one sequence that is enumerated
            // once by the loop.
            var orchestrations = from application in explorerOM.Applications.Cast<Application>()
                                 from o in application.Orchestrations.Cast<BtsOrchestration>()                                 
                                 select o;
            if (orchestrations != null)
            {
                foreach (var orch in orchestrations)
                {
                    orch.Tracking = updatedTrackingOption;

                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The receive-port counterpart of SetOrchestrationTracking. Ports are matched on Name
        /// exactly, the change is logged, and the entry's trackingTypes string is parsed as
        /// TrackingTypes and assigned.
        /// </summary>
        public void SetReceivePortTracking(ArtifactTrackingList receivePortNameList, BizTalkEnvironmentSetting setting)
        {
            // Reads the explorer's top-level ReceivePorts collection, so ports from every
            // application are candidates.
            var receivePorts = from rec in explorerOM.ReceivePorts.Cast<ReceivePort>()
                               where receivePortNameList.Any(list => list.name == rec.Name)
                               select rec;
           
                       
            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    var receivePortItem = receivePortNameList.First(receivePort => receivePort.name.Equals(rec.Name, StringComparison.OrdinalIgnoreCase));
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogReceivePortTracking(rec, receivePortItem, setting);
                    // An entry always exists here, because the where clause matched its name
                    // exactly.
                    var str = receivePortItem?.trackingTypes;
                    TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), str, true);
                    rec.Tracking = updatedTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies a tracking value to every receive port. Two-way ports get the parsed value, and
        /// so does every port when the request is exactly "0"; all other ports get the fixed value
        /// 51. For example, tracking "255" gives two-way ports 255 and one-way ports 51, while "0"
        /// gives every port 0.
        /// </summary>
        public void SetReceivePortsTracking(string tracking, BizTalkEnvironmentSetting setting)
        {
            
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOverallReceivePortTracking(setting, tracking);
            // This is a raw string comparison, so only the literal "0" triggers the override. A
            // different string that parses to zero still sends one-way ports down the 51 branch.
            bool isTrackingOption0 = false;
            if(tracking == "0")
            {
                isTrackingOption0 = true;
            }
            TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            // 51 is the nTracking value that GetApplicationTrackingList counts as fully tracked
            // for one-way receive ports.
            TrackingTypes twoWayDefaultTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "51", true);
            var receivePorts = from rec in explorerOM.ReceivePorts.Cast<ReceivePort>()
                               select rec;

            
            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    // Decided per port: a two-way port, or a "0" request, takes the requested
                    // value.
                    if(isTrackingOption0 || rec.IsTwoWay)
                        rec.Tracking = updatedTrackingOption;
                    else
                        rec.Tracking = twoWayDefaultTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }


            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The per-application variant of SetReceivePortsTracking, with the same rule: two-way
        /// ports, or every port when tracking is "0", get the requested value, and the others get
        /// 51.
        /// </summary>
        public void SetReceivePortTrackingForApplications(List<string> applications, string tracking, BizTalkEnvironmentSetting setting)
        {
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogReceivePortTrackingForApplications(setting, tracking, applications);
            bool isTrackingOption0 = false;
            if (tracking == "0")
            {
                isTrackingOption0 = true;
            }
            TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            TrackingTypes twoWayDefaultTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "51", true);

            // Ports come from each listed application's ReceivePorts collection; application names
            // match exactly and case-sensitively.
            var receivePorts = from application in explorerOM.Applications.Cast<Application>()
                               where applications.Contains(application.Name)
                               from o in application.ReceivePorts.Cast<ReceivePort>()
                               select o;


            if (receivePorts != null)
            {
                foreach (var rec in receivePorts)
                {
                    if (isTrackingOption0 || rec.IsTwoWay)
                        rec.Tracking = updatedTrackingOption;
                    else
                        rec.Tracking = twoWayDefaultTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any receive ports");
            }


            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The send-port counterpart of SetOrchestrationTracking: it matches on Name exactly and
        /// parses each entry's trackingTypes as TrackingTypes.
        /// </summary>
        public void SetSendPortTracking(ArtifactTrackingList sendPortNameList, BizTalkEnvironmentSetting setting)
        {
            var sendPorts = from send in explorerOM.SendPorts.Cast<SendPort>()
                            where sendPortNameList.Any(list => list.name == send.Name)
                            select send;
            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    // This lookup is for logging, and the line below repeats it to read the
                    // string. Both compare ignoring case, while the filter compared exactly, so a
                    // matching entry is guaranteed to exist.
                    var sendPortItem = sendPortNameList.First(sendPort => sendPort.name.Equals(send.Name, StringComparison.OrdinalIgnoreCase));
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogSendPortTracking(send, sendPortItem, setting);
                    var str = sendPortNameList.First(s => s.name.Equals(send.Name, StringComparison.OrdinalIgnoreCase)).trackingTypes;
                    TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), str, true);
                    send.Tracking = updatedTrackingOption;                   
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Applies a tracking value to every send port. Two-way ports get the parsed value, and so
        /// does every port when the request is exactly "0"; all other ports get the fixed value
        /// 204. For example, "255" yields 255 on two-way ports and 204 on one-way ones.
        /// </summary>
        public void SetSendPortsTracking(string tracking, BizTalkEnvironmentSetting setting)
        {
         
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOverallSendPortTracking(setting, tracking);
            bool isTrackingOption0 = false;
            if(tracking == "0")
            {
                isTrackingOption0 = true;
            }
            TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            // 204 is the value GetApplicationTrackingList counts as fully tracked for one-way send
            // ports, just as 51 is for receive ports.
            TrackingTypes twoWayDefaultTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "204", true);
            var sendPorts = from send in explorerOM.SendPorts.Cast<SendPort>()
                            select send;
            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    // Only the literal "0" request or a two-way port takes the requested value
                    // here.
                    if (isTrackingOption0 || send.IsTwoWay)
                        send.Tracking = updatedTrackingOption;
                    else
                        send.Tracking = twoWayDefaultTrackingOption;                   
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The per-application variant of SetSendPortsTracking, with the same two-way and "0" rule
        /// and the same 204 value for the other ports.
        /// </summary>
        public void SetSendPortTrackingForApplications(List<string> applications, string tracking, BizTalkEnvironmentSetting setting)
        {
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogSendPortTrackingForApplications(setting, tracking, applications);
            bool isTrackingOption0 = false;
            if (tracking == "0")
            {
                isTrackingOption0 = true;
            }
            TrackingTypes updatedTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), tracking, true);
            TrackingTypes twoWayDefaultTrackingOption = (TrackingTypes)Enum.Parse(typeof(TrackingTypes), "204", true);
            // Send ports are read from each listed application's SendPorts collection, so ports of
            // unlisted applications are untouched.
            var sendPorts = from application in explorerOM.Applications.Cast<Application>()
                                 where applications.Contains(application.Name)
                                 from o in application.SendPorts.Cast<SendPort>()
                                 select o;


            if (sendPorts != null)
            {
                foreach (var send in sendPorts)
                {
                    if (isTrackingOption0 || send.IsTwoWay)
                        send.Tracking = updatedTrackingOption;
                    else
                        send.Tracking = twoWayDefaultTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any send ports");
            }


            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The pipeline counterpart of SetOrchestrationTracking. Pipelines are matched on FullName
        /// exactly, the change is logged, and each pipeline gets its entry's trackingTypes parsed
        /// as PipelineTrackingTypes.
        /// </summary>
        public void SetPipelineTracking(ArtifactTrackingList pipelineNameList, BizTalkEnvironmentSetting setting)
        {
            var pipelines = from pipe in explorerOM.Pipelines.Cast<Pipeline>()
                            where pipelineNameList.Any(list => list.name == pipe.FullName)
                            select pipe;
            
            if (pipelines != null)
            {
              
                foreach (var pipe in pipelines)
                {
                    var pipeline = pipelineNameList.First(p => p.name.Equals(pipe.FullName, StringComparison.OrdinalIgnoreCase));
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogPipeLineTracking(pipe, pipeline, setting);
                    var str = pipelineNameList.First(p => p.name.Equals(pipe.FullName, StringComparison.OrdinalIgnoreCase)).trackingTypes;
                    // Accepts flag names such as "ServiceStartEnd, PipelineEvents" or a number,
                    // ignoring case.
                    PipelineTrackingTypes updatedTrackingOption = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), str, true);
                    pipe.Tracking = updatedTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any pipelines");
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Logs the request, then gives every pipeline in the catalog the same parsed
        /// PipelineTrackingTypes value.
        /// </summary>
        public void SetPipelinesTracking(string tracking, BizTalkEnvironmentSetting setting)
        {
           
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOverallPipeLineTracking(setting, tracking);
            // Parsed before the query runs, so a bad value throws before any pipeline is changed.
            PipelineTrackingTypes updatedTrackingOption = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), tracking, true);
            var pipelines = from pipe in explorerOM.Pipelines.Cast<Pipeline>()
                                select pipe;
            if (pipelines != null)
            {
                foreach (var pipe in pipelines)
                {
                    pipe.Tracking = updatedTrackingOption;
                    
                }
            }
            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Logs the request, then gives every pipeline that belongs to one of the named
        /// applications the parsed tracking value.
        /// </summary>
        public void SetPipelineTrackingForApplications(List<string> applications, string tracking, BizTalkEnvironmentSetting setting)
        {
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogPipeLineTrackingForApplication(setting, tracking, applications);
            // Filters the top-level Pipelines collection by each pipeline's Application name,
            // rather than expanding the applications.
            var pipelines = from pipe in explorerOM.Pipelines.Cast<Pipeline>()
                            where applications.Contains(pipe.Application.Name)
                            select pipe;

            if (pipelines != null)
            {
                foreach (var pipe in pipelines)
                {
                    // Because parsing happens inside the loop, a bad value throws only when at
                    // least one pipeline matches. With no matching pipelines, the string is never
                    // checked.
                    PipelineTrackingTypes updatedTrackingOption = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), tracking, true);
                    pipe.Tracking = updatedTrackingOption;
                }
            }
            else
            {
                throw new NullReferenceException("RenreTro could not find any orchestrations");
            }

            this.explorerOM.SaveChanges();
        }
        /// <summary>
        /// Applies per-property schema tracking. Each entry names a schema as FullName or
        /// FullName+"+"+RootName, which is the form GetSchemasTrackingList produces, and carries a
        /// property list. The pseudo-property "Always Track All Properties" sets
        /// AlwaysTrackAllProperties, and real property names drive TrackProperty.
        /// </summary>
        public void SetSchemaTracking(SchemasTrackingList schemaNameList, BizTalkEnvironmentSetting setting)
        {
            // A schema matches on either name form, so entries from GetSchemasTrackingList find
            // their schema whether or not a root name was appended.
            var schemas = from schema in explorerOM.Schemas.Cast<Schema>()
                          where
                              schemaNameList.Any(list => ((list.schemaName == schema.FullName) || (list.schemaName == (schema.FullName + "+" + schema.RootName))))
                          select schema;
            if (schemas != null)
            {
                foreach (Schema schema in schemas)
                {
                    // Returns the earliest entry matching either name form; the where clause
                    // guarantees that one exists.
                    PropertyList propList = schemaNameList.First(s => (s.schemaName == schema.FullName) || (s.schemaName == (schema.FullName + "+" + schema.RootName))).propertyList;
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogSchemaTracking(setting, propList, schema.Application.Name, schema.FullName);
                    // A schema with no properties can only carry the flag. First throws
                    // InvalidOperationException if the entry has no "Always Track All Properties"
                    // item, so such schemas require that item.
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = propList.First(p => p.propertyName == "Always Track All Properties").isTracked;
                    }
                    else
                    {
                        // Selects the schema properties named in the list. If the list contains
                        // the "Always Track All Properties" item, every property of the schema is
                        // selected, because the second test is true for all of them.
                        IEnumerable<string> properties =
                            from p in schema.Properties.Keys.Cast<string>()
                            where propList.Any(p2 => ((p2.propertyName == p) || (p2.propertyName == "Always Track All Properties")))
                            select p;
                        foreach (string property in properties)
                        {
                            // A property selected only because of the pseudo item has no entry of
                            // its own, so it keeps its current setting.
                            SchemaTrackingProperty propertyListItem = propList.FirstOrDefault(p => p.propertyName == property);
                            if (propertyListItem != null)
                            {
                                schema.TrackProperty(property, propertyListItem.isTracked);
                            }
                            // For document schemas the flag is set inside the loop, so it changes
                            // only when at least one property was selected. With none selected,
                            // the flag stays as it was.
                            if (schema.Type == SchemaType.Document)
                            {
                                SchemaTrackingProperty alwaysTrackProperty = propList.FirstOrDefault(p => p.propertyName == "Always Track All Properties");
                                if (alwaysTrackProperty != null)
                                {
                                    schema.AlwaysTrackAllProperties = alwaysTrackProperty.isTracked;
                                }
                            }
                        }
                    }
                }
            }
            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Turns tracking on or off for every schema. A schema without properties gets only the
        /// flag; otherwise each property is set, and document schemas also get the flag.
        /// </summary>
        public void SetSchemasTracking(bool enable, BizTalkEnvironmentSetting setting)
        {
            var schemas = from schema in explorerOM.Schemas.Cast<Schema>() select schema;
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogOverallSchemaTracking(setting, enable);
            if (schemas != null)
            {
                foreach (var schema in schemas)
                {
                    // Schemas without properties cannot take TrackProperty calls, so only the flag
                    // is set for them.
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = enable;
                    }
                    else
                    {

                        // The flag is assigned once per property, but the repeated assignments
                        // leave the same final value as assigning it once.
                        foreach (System.Collections.DictionaryEntry entry in schema.Properties)
                        {
                            schema.TrackProperty(entry.Key.ToString(), enable);
                            if (schema.Type == SchemaType.Document)
                            {
                                schema.AlwaysTrackAllProperties = enable;
                            }
                        }
                    }
                }
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// The per-application variant of SetSchemasTracking. It reads schemas from each listed
        /// application's Schemas collection and applies the same property and flag rules.
        /// </summary>
        public void SetSchemaTrackingForApplications(List<string> applications, bool enable, BizTalkEnvironmentSetting setting)
        {
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogSchemaTrackingForApplications(setting, enable, applications);
            // Application names are matched exactly; schemas of unlisted applications are
            // untouched.
            var schemas = from application in explorerOM.Applications.Cast<Application>()
                            where applications.Contains(application.Name)
                            from o in application.Schemas.Cast<Schema>()
                            select o;
            if (schemas != null)
            {
                foreach (var schema in schemas)
                {
                    if (schema.Properties.Count == 0)
                    {
                        schema.AlwaysTrackAllProperties = enable;
                    }
                    else
                    {

                        foreach (System.Collections.DictionaryEntry entry in schema.Properties)
                        {
                            schema.TrackProperty(entry.Key.ToString(), enable);
                            if (schema.Type == SchemaType.Document)
                            {
                                schema.AlwaysTrackAllProperties = enable;
                            }
                        }
                    }
                }
            }

            this.explorerOM.SaveChanges();
        }

        /// <summary>
        /// Writes a value to GlobalTrackingOption in the management database's adm_Group table
        /// directly, bypassing the explorer, so SaveChanges plays no part. The UPDATE has no WHERE
        /// clause, so every row of adm_Group receives the value. The change is logged before the
        /// write.
        /// </summary>
        public void SetGlobalTracking(int value, BizTalkEnvironmentSetting setting )
        {           
            GovernanceHelper governanceHelper = new GovernanceHelper(setting);
            governanceHelper.LogGlobalTracking(setting, value);
            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();
                using (var command = new SqlCommand("UPDATE [dbo].[adm_Group] SET [GlobalTrackingOption] = @value", connection))
                {
                    // The value is passed as a parameter rather than spliced into the SQL text.
                    command.Parameters.AddWithValue("@value", value);
                    command.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Builds a per-application summary of tracking levels for receive ports, send ports,
        /// schemas, pipelines and orchestrations, limited to applications the current user may see.
        /// One SQL batch returns the port and schema counts. Two further queries list pipelines and
        /// orchestrations ordered by application; each one's option is read through BasicTracking
        /// and counted per application. Applications with no pipelines or orchestrations get
        /// notApplicable for those levels.
        /// </summary>
        public ApplicationTrackingList GetApplicationTrackingList(string environmentId)
        {
            // Enum.Parse ORs the listed flag names into one value, and None adds nothing. An
            // orchestration counts as fully tracked only when its option equals this exact
            // combination.
            OrchestrationTrackingTypes fullyTrackedType = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes),
                                                                                                     "None, InboundMessageBody, MessageSendReceive, OrchestrationEvents, OutboundMessageBody, ServiceStartEnd, TrackPropertiesforIncomingMessages, TrackPropertiesForOutgoingMessages",
                                                                                                     true);
            // A pipeline whose option equals this exact combination counts as fully tracked.
            PipelineTrackingTypes pipelineFullyTrackedType = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes),
                                                                                      "ServiceStartEnd, MessageSendReceive, InboundMessageBody, OutboundMessageBody, PipelineEvents",
                                                                                      true);
            // Pipelines equal to this combination, which is the set above without PipelineEvents,
            // are also counted as fully tracked below.
            PipelineTrackingTypes partiallyTrackType = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes),
                                                                                    "ServiceStartEnd, MessageSendReceive, InboundMessageBody, OutboundMessageBody",
                                                                                    true);
            ApplicationTrackingList appList = new ApplicationTrackingList();
            // The user's access policy for the environment decides which applications enter the
            // result list.
            var userPolicy = IdentityHelper.GetUserAccessPolicy(Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId));
            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();               
                // Returns one row per application. The counts come from correlated subqueries
                // keyed on btsApp.nID, so the LEFT JOINs and GROUP BY shape the rows but do not
                // change the counts. A port counts as tracked when its nTracking is 255, or when
                // it is one-way and its nTracking is 51 for receive or 204 for send, matching what
                // the bulk setters assign. Partial counts include any non-zero value. Schemas
                // belong to an application through their assembly.
                using (var command = new SqlCommand(@"DECLARE @Temp TABLE (applicationId int,applicationName nvarchar(256), recPortCount int, recTrackedCount int,recPartialTrackedCount int, sendPortCount int, sendTrackedCount int, sendPartialTrackedCount int,schemaCount int, schemaTrackedCount int)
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

                                                                SELECT * from @Temp", connection))
                {
                    using (var reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var appID = Convert.ToInt32(reader["applicationId"]);
                                var appName = Convert.ToString(reader["applicationName"]);
                                var recPortsCount = Convert.ToInt32(reader["recPortCount"]);
                                var recTrackedCount = Convert.ToInt32(reader["recTrackedCount"]);
                                var recPartialTrackedCount = Convert.ToInt32(reader["recPartialTrackedCount"]);
                                var sendPortsCount = Convert.ToInt32(reader["sendPortCount"]);
                                var sendTrackedCount = Convert.ToInt32(reader["sendTrackedCount"]);
                                var sendPartialTrackedCount = Convert.ToInt32(reader["sendPartialTrackedCount"]);
                                var schemasCount = Convert.ToInt32(reader["schemaCount"]);
                                var schemasTrackedCount = Convert.ToInt32(reader["schemaTrackedCount"]);
                                ApplicationTracking appListItem = new ApplicationTracking();
                                appListItem.applicationName = appName;
                                appListItem.applicationID = appID;
                                // An application is listed only if its name is in the user's
                                // policy list or the user is a super user. Otherwise the row is
                                // dropped, and later pipeline or orchestration counts for that
                                // application find no entry.
                                if (!String.IsNullOrEmpty(userPolicy.applicationList.FirstOrDefault(app => app == appName)) || IdentityHelper.IsSuperUser() == true)
                                {
                                    // The checks run in order. For example, 4 ports with 4 tracked
                                    // gives full, and 4 ports with 1 tracked and 2 non-zero gives
                                    // partial. If all 4 ports are at 0, both counts are 0, so the
                                    // result is off. A tracked port always has a non-zero value,
                                    // so any tracked count above zero also makes the partial count
                                    // above zero.
                                    if (recPortsCount == 0)
                                    {
                                        appListItem.receivePortsTracking = TrackingLevel.notApplicable.ToString();
                                    }
                                    else if (recPortsCount == recTrackedCount)
                                    {
                                        appListItem.receivePortsTracking = TrackingLevel.full.ToString();
                                    }
                                    else if ((recPortsCount > 0) && (recPartialTrackedCount > 0))
                                    {
                                        appListItem.receivePortsTracking = TrackingLevel.partial.ToString();
                                    }
                                    else if ((recPortsCount > 0) && (recTrackedCount == 0))
                                    {
                                        appListItem.receivePortsTracking = TrackingLevel.off.ToString();
                                    }
                                    // Follows the same order as the receive ports, with 204 as the
                                    // one-way full value in the counts.
                                    if (sendPortsCount == 0)
                                    {
                                        appListItem.sendPortsTracking = TrackingLevel.notApplicable.ToString();
                                    }
                                    else if (sendPortsCount == sendTrackedCount)
                                    {
                                        appListItem.sendPortsTracking = TrackingLevel.full.ToString();
                                    }
                                    else if ((sendPortsCount > 0) && (sendPartialTrackedCount > 0))
                                    {
                                        appListItem.sendPortsTracking = TrackingLevel.partial.ToString();
                                    }
                                    else if ((sendPortsCount > 0) && (sendTrackedCount == 0))
                                    {
                                        appListItem.sendPortsTracking = TrackingLevel.off.ToString();
                                    }
                                    // Schemas have no separate partial count, so a tracked count
                                    // between zero and the total gives partial; for example, 5
                                    // schemas with 2 tracked.
                                    if (schemasCount == 0)
                                    {
                                        appListItem.schemasTracking = TrackingLevel.notApplicable.ToString();
                                    }
                                    else if (schemasCount == schemasTrackedCount)
                                    {
                                        appListItem.schemasTracking = TrackingLevel.full.ToString();
                                    }
                                    else if ((schemasCount > 0) && (schemasTrackedCount > 0))
                                    {
                                        appListItem.schemasTracking = TrackingLevel.partial.ToString();
                                    }
                                    else if ((schemasCount > 0) && (schemasTrackedCount == 0))
                                    {
                                        appListItem.schemasTracking = TrackingLevel.off.ToString();
                                    }
                                    appList.Add(appListItem);


                                }
                            }
                        }
                    }
                }

                // Both loops below depend on rows ordered by application ID. Counts build up for
                // currentAppId and are written into that application's entry when the ID changes.
                // Zero marks that no group has started yet.
                int currentAppId = 0;
                int pipelineFullyTracked = 0;
                int pipelinePartiallyTracked = 0;
                int noneTracked = 0;
                // The ORDER BY lets grouping happen in one pass; each application's rows arrive
                // together, so its counts are flushed once.
                using (var cmd = new SqlCommand(@"SELECT p.PipelineID, a.nApplicationID as appID
	                                    FROM   [dbo].[bts_pipeline] p INNER JOIN [dbo].[bts_assembly] a ON (a.nID = p.nAssemblyID)
	                                    ORDER BY a.nApplicationID ASC", connection))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var pipelineID = Convert.ToString(reader["pipelineID"]);
                                var appID = Convert.ToInt32(reader["appID"]);
                                if (currentAppId == 0)
                                {
                                    currentAppId = appID;
                                }
                                // For example, rows for apps 3, 3, 5 count two pipelines for app
                                // 3, flush app 3 on reaching 5, and reset the counters. App 5 is
                                // flushed after the loop.
                                if (currentAppId != appID)
                                {
                                    var lastApp = appList.FirstOrDefault(app => app.applicationID == currentAppId);
                                    if (lastApp != null)
                                    {
                                        lastApp.pipelinesTracking = getTrackingLevel(pipelineFullyTracked, pipelinePartiallyTracked, noneTracked);
                                    }
                                    currentAppId = appID;
                                    pipelineFullyTracked = 0;
                                    pipelinePartiallyTracked = 0;
                                    noneTracked = 0;
                                }
                                // Reads the pipeline's tracking option by GUID from the same
                                // server and database as this connection.
                                var basictracking = new BasicTracking(connection.DataSource, connection.Database);
                                var guid = new Guid(pipelineID);
                                // The option is cast to int and its decimal string parsed back,
                                // which gives the same numeric value typed as
                                // PipelineTrackingTypes.
                                int i = (int)basictracking.GetBasicOptions(guid);
                                PipelineTrackingTypes trackingTypes = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), i.ToString(), true);
                                // A pipeline with no option, or with only PipelineEvents, counts
                                // as not tracked.
                                if (trackingTypes == 0 || trackingTypes == PipelineTrackingTypes.PipelineEvents)
                                {
                                    noneTracked++;
                                }
                                else if (trackingTypes == pipelineFullyTrackedType || trackingTypes == partiallyTrackType)
                                {
                                    pipelineFullyTracked++;
                                }
                                else
                                {
                                    pipelinePartiallyTracked++;
                                }
                            }
                        }
                    }
                }
                // Flushes the final group, which the in-loop check never reaches because no later
                // ID follows it.
                var lastAppOfPipelines = appList.FirstOrDefault(app => app.applicationID == currentAppId);
                if (lastAppOfPipelines != null)
                {
                    lastAppOfPipelines.pipelinesTracking = getTrackingLevel(pipelineFullyTracked, pipelinePartiallyTracked, noneTracked);
                }
                // Applications that never received a pipeline group still have a null level and
                // are marked notApplicable here.
                foreach (ApplicationTracking app in appList.Where(app => app.pipelinesTracking == null))
                {
                    app.pipelinesTracking = TrackingLevel.notApplicable.ToString();
                }

                // Resets state for the orchestration pass, including the shared noneTracked
                // counter.
                currentAppId = 0;
                int orchestrationFullyTracked = 0;
                int orchestrationPartiallyTracked = 0;
                noneTracked = 0;
                using (SqlCommand cmd = new SqlCommand(@"SELECT o.uidGUID as orchestrationID, a.nApplicationID as appId
                                                FROM   [dbo].[bts_orchestration] o INNER JOIN [dbo].[bts_assembly] a ON (a.nID = o.nAssemblyID)
                                                ORDER BY a.nApplicationID ASC", connection))
                {
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                var orchestrationID = Convert.ToString(reader["orchestrationID"]);
                                // The query aliases this column as appId. SqlDataReader's name
                                // lookup falls back to a case-insensitive match, so "appID" finds
                                // it.
                                var appID = Convert.ToInt32(reader["appID"]);
                                if (currentAppId == 0)
                                {
                                    currentAppId = appID;
                                }
                                if (currentAppId != appID)
                                {
                                    var lastApp = appList.FirstOrDefault(app => app.applicationID == currentAppId);
                                    if (lastApp != null)
                                    {
                                        lastApp.orchestrationTracking = getTrackingLevel(orchestrationFullyTracked, orchestrationPartiallyTracked, noneTracked);
                                    }
                                    currentAppId = appID;
                                    orchestrationFullyTracked = 0;
                                    orchestrationPartiallyTracked = 0;
                                    noneTracked = 0;
                                }
                                var basictracking = new BasicTracking(connection.DataSource, connection.Database);
                                var guid = new Guid(orchestrationID);
                                int i = (int)basictracking.GetBasicOptions(guid);
                                OrchestrationTrackingTypes trackingTypes = (OrchestrationTrackingTypes)Enum.Parse(typeof(OrchestrationTrackingTypes), i.ToString(), true);
                                // Zero means untracked. Only an exact match with fullyTrackedType
                                // counts as full, and any other combination counts as partial.
                                if (trackingTypes == 0)
                                {
                                    noneTracked++;
                                }
                                else if (trackingTypes == fullyTrackedType)
                                {
                                    orchestrationFullyTracked++;
                                }
                                else
                                {
                                    orchestrationPartiallyTracked++;
                                }
                            }
                        }
                    }
                }
                // Flushes the last orchestration group, as the pipeline pass does.
                var lastAppofOrchestrations = appList.FirstOrDefault(app => app.applicationID == currentAppId);
                if (lastAppofOrchestrations != null)
                {
                    lastAppofOrchestrations.orchestrationTracking = getTrackingLevel(orchestrationFullyTracked, orchestrationPartiallyTracked, noneTracked);
                }
                // Applications without orchestrations are marked notApplicable.
                foreach (ApplicationTracking app in appList.Where(app => app.orchestrationTracking == null))
                {
                    app.orchestrationTracking = TrackingLevel.notApplicable.ToString();
                }
                return appList;
            }
        }

        /// <summary>
        /// Folds per-application counts into a level. It returns off when only untracked items were
        /// seen, full when only fully tracked ones were, and partial otherwise. For example,
        /// (0,0,3) gives off, (2,0,0) gives full, and (2,0,1) or (1,1,0) give partial. All-zero
        /// counts also fall through to partial.
        /// </summary>
        private string getTrackingLevel(int fullTracked, int partialTracked, int noneTracked)
        {
            if ((fullTracked == 0) && (partialTracked == 0) && (noneTracked > 0))
            {
                return TrackingLevel.off.ToString();
            }
            if ((fullTracked > 0) && (partialTracked == 0) && (noneTracked == 0))
            {
                return TrackingLevel.full.ToString();
            }
            return TrackingLevel.partial.ToString();
        }

        /// <summary>
        /// Lists every version of every rule policy with its tracking flags. Deployed or published
        /// versions report each of the four flags as on or off from the driver's tracking
        /// configuration. Versions that are only saved report notApplicable for all four. Returns
        /// an empty list when no rule engine database was found.
        /// </summary>
        public RulesTrackingList GetRulesTrackingList()
        {
            RulesTrackingList rulesList = new RulesTrackingList();
            if (this.isRuleDb)
            {
                var rulesets = this.store.GetRuleSets(RuleStore.Filter.All);
                foreach (RuleSetInfo ruleset in rulesets)
                {                   
                        RuleTracking rule = new RuleTracking();
                        rule.ruleName = ruleset.Name;
                        rule.ruleMajorVerison = ruleset.MajorRevision.ToString();
                        rule.ruleMinorVersion = ruleset.MinorRevision.ToString();
                        // Starts from Published or Saved and upgrades to Deployed when the driver
                        // reports the version as deployed, so a deployed version is never reported
                        // as only published.
                        BREPolicyStatus policyStatus = ruleset.Published ? BREPolicyStatus.Published : BREPolicyStatus.Saved;
                        if (driver.IsRuleSetDeployed(ruleset))
                        {
                            policyStatus = BREPolicyStatus.Deployed;
                        }
                        // Deployed and published versions have their tracking configuration read
                        // here; saved versions skip the driver call.
                        if (policyStatus == BREPolicyStatus.Deployed || policyStatus == BREPolicyStatus.Published)
                        {
                            TrackingConfiguration ruleTracing = driver.GetTrackingConfigForRuleSet(ruleset); 
                            rule.agendaUpdatesTracking = ruleTracing.TrackAgendaUpdates ? TrackingLevel.on.ToString() : TrackingLevel.off.ToString();
                            rule.factActivityTracking = ruleTracing.TrackFactActivity ? TrackingLevel.on.ToString() : TrackingLevel.off.ToString();
                            rule.conditionEvaluationTracking = ruleTracing.TrackConditionEvaluation ? TrackingLevel.on.ToString() : TrackingLevel.off.ToString();
                            rule.ruleFiringsTracking = ruleTracing.TrackRuleFirings ? TrackingLevel.on.ToString() : TrackingLevel.off.ToString();
                        }
                        else
                        {
                            rule.agendaUpdatesTracking = TrackingLevel.notApplicable.ToString();
                            rule.factActivityTracking = TrackingLevel.notApplicable.ToString();
                            rule.conditionEvaluationTracking = TrackingLevel.notApplicable.ToString();
                            rule.ruleFiringsTracking = TrackingLevel.notApplicable.ToString();
                        }
                        rulesList.Add(rule);
                }
            }
            return rulesList;
        }

        /// <summary>
        /// Writes rule tracking flags for each listed policy version. Each entry is matched by name
        /// plus major and minor revision, and its four on/off strings are packed into a bit value.
        /// The change is logged against the current configuration, and the new configuration is set
        /// through the driver. The first entry with no matching version throws and stops the loop,
        /// leaving earlier entries already applied.
        /// </summary>
        public void SetRulesTracking(RulesTrackingList rulesList, BizTalkEnvironmentSetting setting)
        {
            // Copied into an array so that LINQ can search it for each entry.
            RuleSetInfoCollection Rulesets = this.store.GetRuleSets(RuleStore.Filter.All);
            RuleSetInfo[] arrRuleSets = new RuleSetInfo[Rulesets.Count];
            Rulesets.CopyTo(arrRuleSets, 0);
            foreach (RuleTracking rule in rulesList)
            {
                // The revision strings are parsed inside the predicate, so a non-numeric revision
                // makes int.Parse throw FormatException.
                var RuleSet = arrRuleSets.FirstOrDefault(ruleSet => ruleSet.Name == rule.ruleName && ruleSet.MajorRevision == int.Parse(rule.ruleMajorVerison) && ruleSet.MinorRevision == int.Parse(rule.ruleMinorVersion));
                if (RuleSet != null)
                {
                    // Bit values are fact activity 1, rule firings 2, condition evaluation 4 and
                    // agenda updates 8. For example, fact activity and agenda updates set to "on"
                    // give 1 + 8 = 9. Only the exact lowercase "on" produced by TrackingLevel.on
                    // counts, which matches what GetRulesTrackingList emits.
                    int trackingOption = 0;
                    trackingOption += rule.factActivityTracking == "on" ? 1 : 0;
                    trackingOption += rule.ruleFiringsTracking == "on" ? 2 : 0;
                    trackingOption += rule.conditionEvaluationTracking == "on" ? 4 : 0;
                    trackingOption += rule.agendaUpdatesTracking == "on" ? 8 : 0;
                    TrackingConfiguration ruleTrackingConfig = driver.GetTrackingConfigForRuleSet(RuleSet);
                    GovernanceHelper governanceHelper = new GovernanceHelper(setting);
                    governanceHelper.LogRuleActivityTracking(setting, ruleTrackingConfig, trackingOption, rule.ruleName);
                    // The rule set GUID comes from the existing configuration, so the new
                    // configuration targets the same policy version.
                    RuleSetTrackingConfiguration trackingConfig = new RuleSetTrackingConfiguration(ruleTrackingConfig.RuleSetGuid, trackingOption);
                    driver.SetTrackingConfigForRuleSet(RuleSet, trackingConfig);
                }
                else
                {
                    // The message includes the policy name and its version written as major.minor,
                    // for example "Version: 1.0".
                    throw new NullReferenceException(string.Format("The Policy: {0} Version: {1}.{2} could not be found", rule.ruleName, rule.ruleMajorVerison, rule.ruleMinorVersion));
                }
            }
        }

        /// <summary>
        /// Describes every schema of one application as a name plus a property list, in the form
        /// SetSchemaTracking accepts back. Names are FullName, with "+RootName" appended when a
        /// root name exists. Each real property reports whether it is among the tracked names. The
        /// "Always Track All Properties" pseudo-property reports the flag for document schemas and
        /// for schemas without properties.
        /// </summary>
        public SchemasTrackingList GetSchemasTrackingList(string applicationName)
        {
            SchemasTrackingList schemaTrackingList = new SchemasTrackingList();
          
            // Names are compared exactly; a missing application throws NullReferenceException with
            // its name.
            Application app = explorerOM.Applications.Cast<Application>().Where(o => o.Name == applicationName).FirstOrDefault();
            if (app is null)
            {
                throw new NullReferenceException("Could not find an application " + applicationName);
            }
            var schemasCollection =  app.Schemas.Cast<Schema>();
            if (schemasCollection.Count() > 0)
            {
                foreach (var schema in schemasCollection)
                {
                    SchemaTracking schemaItem = new SchemaTracking();
                    PropertyList propList = new PropertyList();
                    schemaItem.schemaName = schema.FullName;
                    // An empty or null root name leaves FullName alone, and SetSchemaTracking
                    // matches both forms.
                    if (!string.IsNullOrEmpty(schema.RootName))
                    {
                        schemaItem.schemaName = schemaItem.schemaName + "+" + schema.RootName;
                    }
                    // Schemas without properties get only the pseudo item, which matches the
                    // branch in SetSchemaTracking that requires it.
                    if (schema.Properties.Count == 0)
                    {
                        propList.Add(new SchemaTrackingProperty
                        {
                            propertyName = "Always Track All Properties",
                            isTracked = schema.AlwaysTrackAllProperties
                        });
                    }
                    else
                    {
                        foreach (System.Collections.DictionaryEntry entry in schema.Properties)
                        {
                            // TrackedPropertyNames is copied to a list once per property, and
                            // membership in it decides isTracked.
                            propList.Add(new SchemaTrackingProperty
                            {
                                propertyName = entry.Key.ToString(),
                                isTracked = schema.TrackedPropertyNames.Cast<string>().ToList().Contains(entry.Key.ToString())
                            });
                        }
                        // Only document schemas with properties also report the flag as a pseudo
                        // item after their real properties.
                        if (schema.Type == SchemaType.Document)
                        {
                            propList.Add(new SchemaTrackingProperty
                            {
                                propertyName = "Always Track All Properties",
                                isTracked = schema.AlwaysTrackAllProperties
                            });
                        }
                    }
                    schemaItem.propertyList = propList;
                    schemaTrackingList.Add(schemaItem);
                }
            }
            return schemaTrackingList;
        }

        /// <summary>
        /// Lists every pipeline of one application with an on/off value for each tracking option.
        /// Pipelines are found in the management database through their assembly's application.
        /// Each pipeline's option is read by GUID through BasicTracking and tested flag by flag.
        /// </summary>
        public PipelinesTrackingList GetPipelinesTrackingList(string applicationName)
        {
            PipelinesTrackingList pipelineTrackingList = new PipelinesTrackingList();         
            using (var connection = new SqlConnection(bizTalkMgmtConnectionString))
            {
                connection.Open();
                // The subquery turns the application name into its nID. An unknown name gives a
                // null ID, matches no rows, and returns an empty list.
                using (var cmd = new SqlCommand(@"SELECT PipelineID, Name
                                        FROM   [dbo].[bts_pipeline]
                                        WHERE  EXISTS (SELECT *
                                        FROM   [dbo].[bts_assembly]
                                        WHERE  [dbo].[bts_assembly].nID = [dbo].[bts_pipeline].nAssemblyID and [dbo].[bts_assembly].nApplicationID = (Select nID from bts_application where nvcName = @appName))", connection))
                {
                    cmd.Parameters.AddWithValue("@appName", applicationName);
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {                                
                                PipelineTracking pipelineTrackingItem = new PipelineTracking();
                                string pipelineID = Convert.ToString(reader["PipelineID"]);
                                string pipelineName = Convert.ToString(reader["Name"]);
                                pipelineTrackingItem.pipelineName = pipelineName;
                                // A BasicTracking instance is created for each pipeline against
                                // this connection's server and database.
                                var basictracking = new BasicTracking(connection.DataSource, connection.Database);
                                Guid guid = new Guid(pipelineID);
                                int i = (int)basictracking.GetBasicOptions(guid);
                                // "none" is on only when the value is exactly zero, and each other
                                // field is on when its flag bit is set. For example,
                                // ServiceStartEnd plus PipelineEvents turns those two on and
                                // leaves none off.
                                PipelineTrackingTypes trackingTypes = (PipelineTrackingTypes)Enum.Parse(typeof(PipelineTrackingTypes), i.ToString(), true);
                                //None
                                if (trackingTypes == PipelineTrackingTypes.None)
                                { pipelineTrackingItem.none = TrackingLevel.on.ToString(); }
                                else { pipelineTrackingItem.none = TrackingLevel.off.ToString(); }
                                //InboundMessageBody
                                if ((trackingTypes & PipelineTrackingTypes.InboundMessageBody) == PipelineTrackingTypes.InboundMessageBody)
                                {
                                    pipelineTrackingItem.inboundMessageBody = TrackingLevel.on.ToString();
                                }
                                else { pipelineTrackingItem.inboundMessageBody = TrackingLevel.off.ToString(); }
                                //MessageSendReceive
                                if ((trackingTypes & PipelineTrackingTypes.MessageSendReceive) == PipelineTrackingTypes.MessageSendReceive)
                                { pipelineTrackingItem.messageSendReceive = TrackingLevel.on.ToString(); }
                                else { pipelineTrackingItem.messageSendReceive = TrackingLevel.off.ToString(); }
                                //OutboundMessageBody
                                if ((trackingTypes & PipelineTrackingTypes.OutboundMessageBody) == PipelineTrackingTypes.OutboundMessageBody)
                                {
                                    pipelineTrackingItem.outboundMessageBody = TrackingLevel.on.ToString();
                                }
                                else { pipelineTrackingItem.outboundMessageBody = TrackingLevel.off.ToString(); }
                                //PipelineEvents
                                if ((trackingTypes & PipelineTrackingTypes.PipelineEvents) == PipelineTrackingTypes.PipelineEvents)
                                {
                                    pipelineTrackingItem.pipelineEvents = TrackingLevel.on.ToString();
                                }
                                else { pipelineTrackingItem.pipelineEvents = TrackingLevel.off.ToString(); }
                                //ServiceStartEnd
                                if ((trackingTypes & PipelineTrackingTypes.ServiceStartEnd) == PipelineTrackingTypes.ServiceStartEnd)
                                {
                                    pipelineTrackingItem.serviceStartEnd = TrackingLevel.on.ToString();
                                }
                                else { pipelineTrackingItem.serviceStartEnd = TrackingLevel.off.ToString(); }


                                pipelineTrackingList.Add(pipelineTrackingItem);
                            }
                        }
                    }
                }
            }
            return pipelineTrackingList;
        }
        /// <summary>
        /// Builds an integrated-security connection string with a Connection Timeout of 7 seconds,
        /// which the explorer and every direct query here use.
        /// </summary>
        private static string ConstructConnectionString(string dbServer, string db)
        {
            return string.Format("Data Source={0};Database={1};Connection Timeout={2};INTEGRATED SECURITY=sspi", dbServer, db, 7);
        }
    }
}
