/*
 * Builds an HTML report for one solution artifact: the receive and send ports that a database
 * query links to it, the artifacts it references, and totals for complexity and size.
 * loadArtifactMetrics drives the flow. For the artifact, and then for each child found in the
 * solution helper's hierarchy, TSQLGetInformationPorts refills the shared port lists using two
 * readers on two separate connections. PortInterestedByThisArtifact then renders whatever those
 * lists hold, so each query must run before its render and before the next query. The link helpers
 * find files through the solution helper's item list and, as a side effect, add to the complexity
 * and globalCost fields that the statistics block prints. Those two totals live on the instance
 * and are not reset between reports.
 */
using EnvDTE;
using Zalvofen.BizTalkNoS.EntityObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.Resources;
namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Each instance holds one pair of commands over the caller's two connections and keeps running
    /// totals, so reports built with the same instance share their complexity and cost figures.
    /// </summary>
    public class MetricsAndReportsArtifacts
    {
        //Db components
        private SqlCommand TSQLcommandReceive;
        /// <summary>
        /// Bound to the second connection in the constructor, so send-port rows can be read while
        /// the receive-port reader on the first connection is still open.
        /// </summary>
        private SqlCommand TSQLcommandSend;
        /// <summary>
        /// The caller supplies both connections and nothing here opens them, so they must already
        /// be open; if not, executing the readers throws and the query leaves both port lists
        /// empty.
        /// </summary>
        private SqlConnection conn1;
        private SqlConnection conn2;
        /// <summary>
        /// Readers are kept in fields only between execution and the finally block of
        /// TSQLGetInformationPorts, which closes them so the connections are free for the next
        /// query.
        /// </summary>
        private SqlDataReader drReceivePorts;
        private SqlDataReader drRSendPorts;
        /// <summary>
        /// Supplies the artifact type lookup by file name, the solution item list used to turn type
        /// names into files, and the parent-child hierarchy of artifacts.
        /// </summary>
        public SolutionHelper solh; //helper

        //Orchestration and schemas
        private Receiveports atfifatc_receiveports;
        /// <summary>
        /// Together with the receive-port list, replaced on every TSQLGetInformationPorts call and
        /// read by PortInterestedByThisArtifact, so each holds only the ports of the most recent
        /// query.
        /// </summary>
        private Sendports atfifatc_sendports;
        /// <summary>
        /// Running total: one point per rendered port, plus the map-metrics complexity of every
        /// linked file. No shown method resets it, so a second report on the same instance starts
        /// from the previous total.
        /// </summary>
        private long complexity = 0;
        /// <summary>
        /// Sum of GlobalHelper.GetFileSize over every file linked so far, printed with a Kb label.
        /// Like complexity, it carries over between reports.
        /// </summary>
        private long globalCost = 0;
        /// <summary>
        /// Produces the HTML fragments (title, header, rows, images, bold text) that this class
        /// concatenates into the report.
        /// </summary>
        private MetricsReportsHandler reportHandler = new MetricsReportsHandler();
        private string assemblyexecutionpath = "";
        /// <summary>
        /// Each command is tied to its own connection here; later calls only change its
        /// CommandText.
        /// </summary>
        public MetricsAndReportsArtifacts(string typeName, SolutionHelper _solh, SqlConnection _conn1, SqlConnection _conn2)
        {
            assemblyexecutionpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            solh = new SolutionHelper();
            solh = _solh;
            conn1 = _conn1;
            conn2 = _conn2;
            TSQLcommandReceive = new SqlCommand();
            TSQLcommandSend = new SqlCommand();
            TSQLcommandReceive.Connection = conn1;
            TSQLcommandSend.Connection = conn2;
        }

        #region Artifacts Metrics
        /// <summary>
        /// Load all metrics from artifacts and artifacts subsequent
        /// </summary>
        /// <param name="typeNameSelected"></param>
        /// <param name="fileName"></param>
        internal string loadArtifactMetrics(string typeNameSelected, ArtifactType type, string arttype, string filename, ref long incomplexity)
        {
            // Returns the full HTML table for one artifact and writes the complexity total into
            // incomplexity. On any exception it logs and returns null, and incomplexity is left
            // unchanged. The type and arttype arguments only choose the header icon and label; the
            // port query uses the type derived from the file name.
            try
            {
                logInOutputWindow("loadArtifactMetrics", "Artifact metrics..." + typeNameSelected);
                StringBuilder title = new StringBuilder();
                StringBuilder description = new StringBuilder();
                StringBuilder closeTag = new StringBuilder();
                StringBuilder statistics = new StringBuilder();

                //Build report
                title.AppendLine(reportHandler.ReportTitle(typeNameSelected));

                // Reading Length throws if the file does not exist, which sends control to the
                // catch block and a null result before any query runs.
                long fileLength = new FileInfo(filename).Length;

                // The link helper also adds the artifact's own file size and map complexity to the
                // totals, so the artifact is counted here before any child or port.
                description.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addImageFromType(type, true) + " " + arttype + " name: " + typeNameSelected + " " + HTMLGetHyperlinkFileArtifatc(typeNameSelected, false)));

                //recovery components
                TSQLGetInformationPorts(typeNameSelected, solh.getArtifactType(filename));

                ///Show all port linked with this artifact
                PortInterestedByThisArtifact(description, 0);

                // Schema names are resolved only after the port query, which used the name as
                // passed. The resolved name is then the key for finding children: for example,
                // Ns.Schema.Root, when only Ns.Schema is in the solution, becomes Ns.Schema.
                if (solh.getArtifactType(filename) == ArtifactType.SchemaAny)
                {
                    typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected);
                }

                // Children are hierarchy entries whose parent equals the selected name exactly.
                // The query is lazy, so Count and the loop each enumerate the hierarchy.
                IEnumerable<ItemHierarchy> listitem = solh.listitemHierarchy.Where(d => d.itemTNFather == typeNameSelected);
                description.AppendLine(reportHandler.Reportblankline("Internal references:"));
                if (listitem.Count() > 0)
                {
                    foreach (ItemHierarchy item in listitem)
                    {
                        string itemTypeName = item.itemTNChild;
                        // Schema children get the same name resolution, so the link and the port
                        // query both use the solution's spelling of the type.
                        if (item.itemTNChildType == ArtifactType.SchemaAny)
                        {
                            itemTypeName = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemTypeName);
                        }
                        // Nesting level 1 makes setDescription prefix a bullet of width 32. The
                        // link call adds this child's file size and complexity to the totals.
                        description.AppendLine(reportHandler.ReportDetail(setDescription(reportHandler.addImageFromType(item.itemTNChildType, false) + " Name: " + itemTypeName + " " + HTMLGetHyperlinkFileArtifatc(itemTypeName, false), 1), ""));


                        // Overwrites the shared port lists with this child's ports. The render
                        // just below must run before the next iteration's query replaces them.
                        TSQLGetInformationPorts(itemTypeName, item.itemTNChildType);

                        ///Show all port linked with this artifact
                        PortInterestedByThisArtifact(description, 0);
                    }
                }
                else
                {
                    // A blank line keeps the section in place when the artifact has no children.
                    description.AppendLine(reportHandler.Reportblankline(""));
                }
                //Close tags
                closeTag = new StringBuilder();
                // Closes the paragraph opened by the report fragments before the table is ended.
                closeTag.AppendLine("</p>");

                //Finalize the report
                statistics = new StringBuilder();
                // Statistics are built after the description, so they include everything the port
                // rendering and link helpers added during this call. The printed figures are the
                // raw running totals and are not divided by any count.
                statistics.AppendLine(reportHandler.ReportStatistic("Statistics: <br/> Average complexity: " + complexity.ToString()));
                statistics.AppendLine(reportHandler.ReportStatistic("<br/> Average global cost: " + globalCost.ToString() + " Kb"));

                // The opening table markup is concatenated with the fragments; the string at the
                // next line closes the last row and the table.
                string tablestart = @"<table style=""width:100%;"" cellspacing=""0"" cellpadding=""0"">";
                string rowtablestart = @"  </tr></table>";

                // In the output, statistics come before the description, even though they were
                // computed after it.
                string textout = tablestart
                                + title.ToString()
                                + statistics.ToString()
                                + description
                                + closeTag
                    + rowtablestart;


                // Copies the instance total, which includes counts from earlier reports built on
                // the same instance.
                incomplexity = complexity;


                return textout;
            }
            catch (Exception ex)
            {
                // The caller must treat a null return as no report; the message text is logged and
                // also shown verbosely.
                LoggerHelper.Info(LoggingArea.Metrics, "MetricsAndReportsArtifacts.loadArtifactMetrics:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsArtifacts.loadArtifactMetrics", ex.Message, null);
                return null;
            }
        }
        /// <summary>
        /// Renders the two port lists left by the last TSQLGetInformationPorts call into
        /// description, receive ports first. Each port with a non-empty name adds one to
        /// complexity, and each file it links adds its own size and complexity through
        /// HTMLGetHyperlinkFileArtifatc.
        /// </summary>
        private void PortInterestedByThisArtifact(StringBuilder description, int innested)
        {
            logInOutputWindow("PortInterestedByThisArtifact", "Report metrics port interested---Report ports information...");
            try
            {
                // The heading depends on the raw count, so a list whose entries all have empty
                // names still gets a heading with no rows under it.
                if (atfifatc_receiveports._receiveports.Count > 0)
                    description.AppendLine(reportHandler.Reportblankline(reportHandler.addImageFromType(ArtifactType.ReceivePorts, true) + " Receive ports interested: "));

                foreach (Receiveports.Receiveport pr1 in atfifatc_receiveports._receiveports)
                {
                    // Rows with an empty port name are skipped entirely and do not count toward
                    // complexity.
                    if (pr1.ReceivePort_ReceivePortName.Length > 0)
                    {
                        description.AppendLine(reportHandler.Reportblankline(""));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Receive port name: ", reportHandler.addBold(pr1.ReceivePort_ReceivePortName)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Binding type: ", reportHandler.addBold(pr1.Orchestration_LogicalPortBindingType)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Host: ", reportHandler.addBold(pr1.ReceivePort_HostName)));
                        // Document and map links are appended after the detail fragment, while the
                        // pipeline and address links below are placed inside the bold value.
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "IN Document: ", reportHandler.addBold(pr1.ReceivePort_InDoc)) + HTMLGetHyperlinkFileArtifatc(pr1.ReceivePort_InDoc, true));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Transformation in port: ", reportHandler.addBold(pr1.ReceivePort_MapName)) + HTMLGetHyperlinkFileArtifatc(pr1.ReceivePort_MapName, false));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "OUT Document: ", reportHandler.addBold(pr1.ReceivePort_OutDoc)) + HTMLGetHyperlinkFileArtifatc(pr1.ReceivePort_OutDoc, true));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Adpater type: ", reportHandler.addBold(pr1.ReceivePort_ReceiveLocationAdapter)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Adapter details: ", reportHandler.addBold(pr1.ReceivePort_ReceiveLocationAdapterDetail)));
                        // The address is shown as text and is also used as the href of a
                        // folder-icon link.
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Address location: ", reportHandler.addBold(pr1.ReceivePort_ReceiveLocationAddress + HTMLGetHyperlinkClipboard(pr1.ReceivePort_ReceiveLocationAddress))));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Receive location name: ", reportHandler.addBold(pr1.ReceivePort_ReceiveLocationName)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Receive pipeline: ", reportHandler.addBold(pr1.ReceivePort_ReceivePipeline + HTMLGetHyperlinkFileArtifatc(pr1.ReceivePort_ReceivePipeline, false))));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePorts, false) + "Send pipeline: ", reportHandler.addBold(pr1.ReceivePort_SendPipeline + HTMLGetHyperlinkFileArtifatc(pr1.ReceivePort_SendPipeline, false))));



                        // One point per rendered receive port, on top of whatever the link helpers
                        // added for its files.
                        complexity++;
                    }
                }
                // Same rule as for receive ports: the heading follows the raw count, and rows with
                // empty names are skipped.
                if (atfifatc_sendports._sendportports.Count > 0)
                    description.AppendLine(reportHandler.Reportblankline(reportHandler.addImageFromType(ArtifactType.SendPorts, true) + " Send ports interested: "));
                foreach (Sendports.Sendport sr1 in atfifatc_sendports._sendportports)
                {
                    if (sr1.SendPort_SendPortName.Length > 0)
                    {
                        description.AppendLine(reportHandler.Reportblankline(""));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Send port name: ", reportHandler.addBold(sr1.SendPort_SendPortName)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Binding type: ", reportHandler.addBold(sr1.Orchestration_LogicalPortBindingType)));
                        // The dynamic flag is printed exactly as the text the query returned for
                        // that column.
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Is Dynamic: ", reportHandler.addBold(sr1.SendPort_DynamicPort)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "IN Document: ", reportHandler.addBold(sr1.SendPort_InDoc)) + HTMLGetHyperlinkFileArtifatc(sr1.SendPort_InDoc, true));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Transformation direction: ", reportHandler.addBold(sr1.SendPort_MapDirection)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Transformation name: ", reportHandler.addBold(sr1.SendPort_MapName)) + HTMLGetHyperlinkFileArtifatc(sr1.SendPort_MapName, false));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "OUT Document: ", reportHandler.addBold(sr1.SendPort_OutDoc)) + HTMLGetHyperlinkFileArtifatc(sr1.SendPort_OutDoc, true));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Receive pipeline: ", reportHandler.addBold(sr1.SendPort_ReceivePipeline + HTMLGetHyperlinkFileArtifatc(sr1.SendPort_ReceivePipeline, false))));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Host: ", reportHandler.addBold(sr1.SendPort_SendHandler)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Send  pipeline: ", reportHandler.addBold(sr1.SendPort_SendPipeline + HTMLGetHyperlinkFileArtifatc(sr1.SendPort_SendPipeline, false))));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Adapter type: ", reportHandler.addBold(sr1.SendPort_SendPortAdapter)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Adapter details: ", reportHandler.addBold(sr1.SendPort_SendPortAdapterDetail)));
                        description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPorts, false) + "Port address: ", reportHandler.addBold(sr1.SendPort_SendPortAddress + HTMLGetHyperlinkClipboard(sr1.SendPort_SendPortAddress))));
                        // One point per rendered send port.
                        complexity++;
                    }
                }


                logInOutputWindow("PortInterestedByThisArtifact", "Report metrics port interested---Report ports information done...");
            }
            catch (Exception ex)
            {
                // An exception part way through leaves description holding the rows appended so
                // far.
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifacts.PortInterestedByThisArtifact:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsArtifacts.PortInterestedByThisArtifact", ex.Message, null);
            }
        }

        /// <summary>
        /// Get information about artifacts from database
        /// First Receive port and then Send port
        /// </summary>
        /// <param name="typename"></param>
        /// <param name="type"></param>
        private void TSQLGetInformationPorts(string typename, ArtifactType type)
        {
            // Fills both port lists from a receive query and a send query built from resource
            // templates, with the artifact name spliced into the SQL text. The generic templates
            // carry an @WHERE placeholder; the schema templates carry @SCHEMAUND and @SCHEMAPURE
            // instead.
            string tsql_ReceivePorts = Resources.ReceiveArtifatc;
            string tsql_SendPorts = Resources.SendArtifacts;
            string SchemaReceive = Resources.SchemaReceive;
            string SchemaSend = Resources.SchemaSend;

            string Msql_RWHERE = "";
            string Msql_SWHERE = "";
            string Msql_R = "";
            string Msql_S = "";

            try
            {
                // Single quotes are doubled so the name stays inside the quoted SQL literal; for
                // example, O'Map becomes O''Map.
                string sqltypename = typename.Replace("'", "''");
                // Any other artifact type leaves both command texts empty. Executing them then
                // throws, so the catch block leaves both lists empty.
                switch (type)
                {
                    // These artifacts are matched by map name on both receive and send ports.
                    case ArtifactType.ADF:
                        Msql_RWHERE = " and ReceivePort.MapName = '" + sqltypename + "'";
                        Msql_SWHERE = " and SendPort.MapName = '" + sqltypename + "'";
                        Msql_R = tsql_ReceivePorts.Replace("@WHERE", Msql_RWHERE);
                        Msql_S = tsql_SendPorts.Replace("@WHERE", Msql_SWHERE);
                        break;
                    // A pipeline matches if the port uses it as either its receive or its send
                    // pipeline.
                    case ArtifactType.Pipeline:
                        Msql_RWHERE = " and (ReceivePort.ReceivePipeline = '" + sqltypename + "' or ReceivePort.SendPipeline = '" + sqltypename + "')";
                        Msql_SWHERE = " and (SendPort.ReceivePipeline = '" + sqltypename + "' or SendPort.SendPipeline = '" + sqltypename + "')";
                        Msql_R = tsql_ReceivePorts.Replace("@WHERE", Msql_RWHERE);
                        Msql_S = tsql_SendPorts.Replace("@WHERE", Msql_SWHERE);
                        break;
                    case ArtifactType.SchemaAny:
                        //Special case, schema need to be search in puree format too
                        string typenameund = sqltypename.Replace('.', '_');
                        // The schema is searched in two spellings: with dots turned into
                        // underscores, and as written. For example, Ns.Schema.Root gives
                        // Ns_Schema_Root and Ns.Schema.Root.
                        Msql_R = SchemaReceive.Replace("@SCHEMAUND", typenameund);
                        Msql_R = Msql_R.Replace("@SCHEMAPURE", sqltypename);
                        Msql_S = SchemaSend.Replace("@SCHEMAUND", typenameund);
                        Msql_S = Msql_S.Replace("@SCHEMAPURE", sqltypename);
                        break;
                }

                logInOutputWindow("TSQLGetInformationPorts", "Report metrics artifacts---Get ports information..." + typename);

                TSQLcommandReceive.CommandText = Msql_R;
                TSQLcommandSend.CommandText = Msql_S;
                TSQLcommandReceive.Prepare();
                TSQLcommandSend.Prepare();
                // The receive reader stays open while the send query runs, which is why each
                // command has its own connection: a connection can hold only one open reader
                // unless multiple active result sets are enabled.
                drReceivePorts = TSQLcommandReceive.ExecuteReader();
                drRSendPorts = TSQLcommandSend.ExecuteReader();

                // Both lists are rebuilt for every call. If any step throws, both lists are left
                // empty.
                atfifatc_receiveports = new Receiveports();
                while (drReceivePorts.Read())
                {
                    bool add = false;

                    // For schemas, a receive row that names an orchestration is kept only if the
                    // hierarchy shows the schema under that orchestration. Rows with no
                    // orchestration are kept. In the branch where it is evaluated, the add
                    // expression reduces to isreallyInOrchestration.
                    if (type == ArtifactType.SchemaAny)
                    {
                        bool hasortOrchestration = (drReceivePorts["Orchestration_OrchestrationName"].ToString().Length > 0);
                        bool isreallyInOrchestration = false;
                        if (hasortOrchestration)
                        {
                            isreallyInOrchestration = CheckIfSchemaIsReallyInOrchestration(typename, drReceivePorts["Orchestration_OrchestrationName"].ToString());
                            add = (hasortOrchestration && isreallyInOrchestration) || (!hasortOrchestration && !isreallyInOrchestration);
                        }
                        else
                            add = true;
                    }
                    else
                        add = true;
                    if (add)
                    {
                        // Every column is read by name and converted with ToString, so a database
                        // null becomes an empty string; the name-length checks in
                        // PortInterestedByThisArtifact depend on this.
                        Receiveports.Receiveport _receiveport = new Receiveports.Receiveport();
                        _receiveport.Orchestration_OrchestrationName = drReceivePorts["Orchestration_OrchestrationName"].ToString();
                        _receiveport.Orchestration_LogicalPortBindingType = drReceivePorts["Orchestration_LogicalPortBindingType"].ToString();
                        _receiveport.Orchestration_LogicalPortName = drReceivePorts["Orchestration_LogicalPortName"].ToString();
                        _receiveport.ReceivePort_HostName = drReceivePorts["ReceivePort_HostName"].ToString();
                        _receiveport.ReceivePort_InDoc = drReceivePorts["ReceivePort_InDoc"].ToString();
                        _receiveport.ReceivePort_MapName = drReceivePorts["ReceivePort_MapName"].ToString();
                        _receiveport.ReceivePort_OutDoc = drReceivePorts["ReceivePort_OutDoc"].ToString();
                        _receiveport.ReceivePort_ReceiveLocationAdapter = drReceivePorts["ReceivePort_ReceiveLocationAdapter"].ToString();
                        _receiveport.ReceivePort_ReceiveLocationAdapterDetail = drReceivePorts["ReceivePort_ReceiveLocationAdapterDetail"].ToString();
                        _receiveport.ReceivePort_ReceiveLocationAddress = drReceivePorts["ReceivePort_ReceiveLocationAddress"].ToString();
                        _receiveport.ReceivePort_ReceiveLocationName = drReceivePorts["ReceivePort_ReceiveLocationName"].ToString();
                        _receiveport.ReceivePort_ReceivePipeline = drReceivePorts["ReceivePort_ReceivePipeline"].ToString();
                        _receiveport.ReceivePort_ReceivePortName = drReceivePorts["ReceivePort_ReceivePortName"].ToString();
                        _receiveport.ReceivePort_SendPipeline = drReceivePorts["ReceivePort_SendPipeline"].ToString();
                        atfifatc_receiveports._receiveports.Add(_receiveport);
                    }
                }

                atfifatc_sendports = new Sendports();
                while (drRSendPorts.Read())
                {
                    bool add = false;

                    if (type == ArtifactType.SchemaAny)
                    {
                        bool hasortOrchestration = (drRSendPorts["Orchestration_OrchestrationName"].ToString().Length > 0);
                        // Unlike the receive loop, the check runs even when the orchestration name
                        // is empty. In that case the row is kept unless some hierarchy parent
                        // equals the empty name.
                        bool isreallyInOrchestration = CheckIfSchemaIsReallyInOrchestration(typename, drRSendPorts["Orchestration_OrchestrationName"].ToString());

                        add = (hasortOrchestration && isreallyInOrchestration) || (!hasortOrchestration && !isreallyInOrchestration);
                    }
                    else
                        add = true;

                    if (add)
                    {
                        // Columns are copied the same way as receive rows, so nulls become empty
                        // strings here too.
                        Sendports.Sendport _sendport = new Sendports.Sendport();
                        _sendport.Orchestration_OrchestrationName = drRSendPorts["Orchestration_OrchestrationName"].ToString();
                        _sendport.Orchestration_LogicalPortBindingType = drRSendPorts["Orchestration_LogicalPortBindingType"].ToString();
                        _sendport.Orchestration_LogicalPortName = drRSendPorts["Orchestration_LogicalPortName"].ToString();
                        _sendport.SendPort_DynamicPort = drRSendPorts["SendPort_DynamicPort"].ToString();
                        _sendport.SendPort_InDoc = drRSendPorts["SendPort_InDoc"].ToString();
                        _sendport.SendPort_MapDirection = drRSendPorts["SendPort_MapDirection"].ToString();
                        _sendport.SendPort_MapName = drRSendPorts["SendPort_MapName"].ToString();
                        _sendport.SendPort_OutDoc = drRSendPorts["SendPort_OutDoc"].ToString();
                        _sendport.SendPort_ReceivePipeline = drRSendPorts["SendPort_ReceivePipeline"].ToString();
                        _sendport.SendPort_SendHandler = drRSendPorts["SendPort_SendHandler"].ToString();
                        _sendport.SendPort_SendPipeline = drRSendPorts["SendPort_SendPipeline"].ToString();
                        _sendport.SendPort_SendPortAdapter = drRSendPorts["SendPort_SendPortAdapter"].ToString();
                        _sendport.SendPort_SendPortAdapterDetail = drRSendPorts["SendPort_SendPortAdapterDetail"].ToString();
                        _sendport.SendPort_SendPortAddress = drRSendPorts["SendPort_SendPortAddress"].ToString();
                        _sendport.SendPort_SendPortName = drRSendPorts["SendPort_SendPortName"].ToString();
                        atfifatc_sendports._sendportports.Add(_sendport);
                    }
                }

                logInOutputWindow("TSQLGetInformationPorts", "Report metrics artifacts---Get ports information done..." + typename);
                // Closed here on success. The finally block repeats the check, so readers opened
                // before a failure are also closed.
                if (!drReceivePorts.IsClosed)
                    drReceivePorts.Close();
                if (!drRSendPorts.IsClosed)
                    drRSendPorts.Close();
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifacts.TSQGetInformationPorts:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsArtifacts.TSQGetInformationPorts", ex.Message, null);
                // Replaced even if they had been partly filled, so no partial result reaches the
                // renderer.
                atfifatc_receiveports = new Receiveports();
                atfifatc_sendports = new Sendports();
            }
            finally
            {
                // The null checks cover the first call on a new instance, where execution can fail
                // before a reader field has ever been set.
                if (drReceivePorts != null && !drReceivePorts.IsClosed)
                    drReceivePorts.Close();
                if (drRSendPorts != null && !drRSendPorts.IsClosed)
                    drRSendPorts.Close();
            }
        }

        #endregion
        private void logInOutputWindow(string function, string message)
        {
            // Tags the message with the caller's name and a 12-hour time stamp such as
            // 03.41.07.125000, so the steps of a report can be timed against each other.
            GlobalHelper.VerboseMessage(function, message + "..." + DateTime.Now.ToString("hh.mm.ss.ffffff"), null);
        }

        #region Helpers

        /// <summary>
        /// Ichecked in the SQL not provide real Schema name because the root schema has a different namespace. 
        /// This checks if schema in Orchestration exists in the solution. Problems with schema root were found.
        /// </summary>
        /// <param name="typname"></param>
        /// <returns></returns>
        private string GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(string typname)
        {
            // A '+', the separator reflection uses for nested types, is turned into '.', but only
            // when the first '+' is past index 0. For example, Ns.Schema+Root becomes
            // Ns.Schema.Root.
            if (typname.IndexOf('+') > 0)
                typname = typname.Replace("+", ".");
            string outschematypename = "";
            if (typname.Length > 0)
            {
                // The match selects the same itemTypeName it compared against, so the loop yields
                // either the input or nothing. It only tests whether the solution has that name.
                IEnumerable<string> _listSolutionItems = solh.listSolutionItems.Where(d => d.itemTypeName == typname).Select(d => d.itemTypeName);
                foreach (string schemala in _listSolutionItems)
                {
                    outschematypename = schemala.ToString();
                    if (outschematypename.Length > 0)
                    {
                        break;
                    }
                }

                //In case of schemas which are root node the solution needs to find the type name without the root part
                //Using last '.' to identify 

                if (outschematypename.Length == 0)
                {
                    // Drops the last dotted segment to try the parent name; for example,
                    // Ns.Schema.Root becomes Ns.Schema. For a name with no '.', LastIndexOf
                    // returns -1, and Substring then throws, which this method does not catch.
                    string newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                    _listSolutionItems = solh.listSolutionItems.Where(d => d.itemTypeName == newtypname).Select(d => d.itemTypeName);
                    foreach (string schemala in _listSolutionItems)
                    {
                        outschematypename = schemala.ToString();
                        if (outschematypename.Length > 0)
                        {
                            break;
                        }
                    }
                }
            }
            // Falls back to the input, with any '+' already replaced, when neither spelling is
            // found. An empty input returns empty.
            return outschematypename.Length > 0 ? outschematypename : typname;
        }
        /// <summary>
        /// Ichecked in the SQL not provide real Schema name because the root schema has a different namespace. 
        /// This checks if schema in Orchestration exists in the solution. Problems with schema root were found.
        /// </summary>
        /// <param name="typname"></param>
        /// <returns></returns>
        private string GetRealSchemaTypeNameFromSchemaWithRootNodeInHierarchyList(string typname)
        {
            string outschematypename = "";
            if (typname.Length > 0)
            {
                // Same two-step lookup as the solution-list version, but against hierarchy child
                // names and without '+' replacement. The no-'.' case throws the same way.
                IEnumerable<string> _listitemHierarchy = solh.listitemHierarchy.Where(d => d.itemTNChild == typname).Select(d => d.itemTNChild);
                foreach (string schemala in _listitemHierarchy)
                {
                    outschematypename = schemala.ToString();
                    if (outschematypename.Length > 0)
                    {
                        break;
                    }
                }

                //In case of schemas which are root node the solution needs to find the type name without the root part
                //Using last '.' to identify 
                if (outschematypename.Length == 0)
                {
                    // Tries the name without its last segment, for the root-node case, e.g.
                    // Ns.Schema.Root becomes Ns.Schema.
                    string newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                    _listitemHierarchy = solh.listitemHierarchy.Where(d => d.itemTNChild == newtypname).Select(d => d.itemTNChild);
                    foreach (string schemala in _listitemHierarchy)
                    {
                        outschematypename = schemala.ToString();
                        if (outschematypename.Length > 0)
                        {
                            break;
                        }
                    }
                }

            }
            return outschematypename.Length > 0 ? outschematypename : typname;
        }
        /// <summary>
        /// Check if the schema is used directly in the Orchestration.
        /// </summary>
        /// <param name="_typeNameSelected"></param>
        /// <param name="orchestration"></param>
        /// <returns></returns>
        private bool CheckIfSchemaIsReallyInOrchestration(string _typeNameSelected, string orchestration)
        {
            // Resolves the name first so it matches the spelling used in the solution's hierarchy.
            string typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(_typeNameSelected);


            // Matches by ordinal substring, not equality, so Ns.Schema also matches children such
            // as Ns.Schema.Root or Ns.SchemaOther. The result is true as soon as any matching
            // child has a parent exactly equal to the orchestration name.
            IEnumerable<string> _listitemHierarchy = solh.listitemHierarchy.Where(d => d.itemTNChild.Contains(typeNameSelected)).Select(d => d.itemTNFather);

            bool isInOrchestration = false;
            string orchestrationinmemory = "";
            foreach (string schemala in _listitemHierarchy)
            {
                orchestrationinmemory = schemala.ToString();
                if (orchestration == orchestrationinmemory)
                {
                    isInOrchestration = true;
                    break;
                }
            }
            return isInOrchestration;
        }
        //Pa BizTalk it is better to open the file explore in a clipboard link
        private string HTMLGetHyperlinkClipboard(string uri)
        {
            // The uri goes into the href as given, with a folder image as the link content.
            return @"<a href=""" + uri + @"""" + ">" + reportHandler.addImage("Folder") + "</a>";
        }

        /// <summary>
        /// Returns an anchor to the file behind a type name, followed by its size and map metrics.
        /// It returns an empty string when the name is empty or no solution item with a file
        /// matches. Each successful call adds to globalCost and complexity, so linking the same
        /// file twice counts it twice.
        /// </summary>
        private string HTMLGetHyperlinkFileArtifatc(string typname, bool isschema)
        {
            string schematypname = "";
            string link = "";
            if (typname.Length == 0)
                return "";
            else
            {
                if (isschema && typname.Length > 0)
                {
                    // get_FileNames(1) takes the project item's first file name, since EnvDTE file
                    // name indexes start at 1.
                    IEnumerable<string> _listSolutionItems = solh.listSolutionItems.Where(d => d.itemTypeName == typname).Select(d => d.projectItem.get_FileNames((short)1)).Select(d => d);
                    foreach (string schemala in _listSolutionItems)
                    {
                        schematypname = schemala.ToString();
                        if (schematypname.Length > 0)
                        {
                            break;
                        }
                    }

                    //In case of schemas which are root node the solution needs to find the type name without the root part
                    //Using last '.' to identify 
                    if (schematypname.Length == 0)
                    {
                        // Only schema names get this parent-name retry, for the same root-node
                        // case as the name resolver. A name without '.' throws here, and
                        // PortInterestedByThisArtifact or loadArtifactMetrics catches it.
                        string newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        _listSolutionItems = solh.listSolutionItems.Where(d => d.itemTypeName == newtypname).Select(d => d.projectItem.get_FileNames((short)1)).Select(d => d);
                        foreach (string schemala in _listSolutionItems)
                        {
                            schematypname = schemala.ToString();
                            if (schematypname.Length > 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Non-schema names such as maps and pipelines need an exact match, with no
                    // retry.
                    IEnumerable<string> _listSolutionItems = solh.listSolutionItems.Where(d => d.itemTypeName == typname)
                                                           .Select(d => d.projectItem.get_FileNames((short)1)).Select(d => d);
                    foreach (string schemala in _listSolutionItems)
                    {
                        schematypname = schemala.ToString();
                        if (schematypname.Length > 0)
                        {
                            break;
                        }
                    }
                }

                if (schematypname.Length > 0)
                    link = "<a href='" + schematypname + "#'  >" + reportHandler.addImage("OpenArt") + "</a>";
                else
                    return "";

                // GetFileSize is called twice for the same file: once for the running total and
                // once for the displayed size.
                globalCost = globalCost + GlobalHelper.GetFileSize(schematypname);
                long localcomplexity = 0;
                // GetHTMLMapMetrics returns HTML for the file and reports its complexity through
                // localcomplexity, which the next line adds to the running total.
                link = link + " Size: " + reportHandler.addBold(GlobalHelper.GetFileSize(schematypname).ToString() + " Kb " + solh.GetHTMLMapMetrics(schematypname, ref localcomplexity));
                complexity = complexity + localcomplexity;
                return link;
            }
        }

        /// <summary>
        /// Prefixes text with a bullet whose width doubles for each nesting level and ends it with
        /// a line break. Level 0 gives no bullet, level 1 gives width 32, and level 2 gives 64.
        /// </summary>
        internal string setDescription(string text, int innestednode)
        {
            string enterprise_tab = "";
            int w = 16;
            for (int i = 0; i < innestednode; i++)
                w += w;
            enterprise_tab = innestednode > 0 ? reportHandler.addImagebullet("bullet", w) : enterprise_tab;
            return enterprise_tab + text + @"<br />";
        }

        #endregion
    }
}
