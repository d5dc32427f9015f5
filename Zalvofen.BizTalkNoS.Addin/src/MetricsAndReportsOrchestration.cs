/*
 * Reads one orchestration designer file, parses the XML block embedded in it, and walks its shape
 * tree to produce both counters and an HTML report for a single orchestration. The constructor
 * loads the file and the XML. loadOrchestrationMetrics then fills the receive and send port lists
 * from two SQL queries, visits every shape under the service body in document order, and joins
 * header, statistics, body and footer into one HTML string. Each visited shape adds to the
 * caller's SolutionMetrics, and adds to the orch object's complexity, persistent points and
 * warnings. Each file link that is resolved also adds to globalCost and complexity. Most steps log
 * and swallow their own exceptions, so a failing step leaves a partial report instead of aborting
 * the whole run.
 */
namespace Zalvofen.BizTalkNoS.Addin
{
    using EnvDTE80;
    using Zalvofen.BizTalkNoS.EntityObjects;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml;
    using Validations;

    using EnvDTE;


    /// <summary>
    /// One instance is tied to one file and is reused across calls. orch is replaced on every
    /// loadOrchestrationMetrics call, but globalCost is only ever added to, so a second call on the
    /// same instance reports the sum over both calls.
    /// </summary>
    public class MetricsAndReportsOrchestration
    {

        /// <summary>
        /// Binds the "om" prefix used by every XPath query in this class. It is only set after
        /// LoadXml succeeds, so a parse failure leaves it null and later queries fail into their
        /// own catch blocks.
        /// </summary>
        private XmlNamespaceManager mgr;
        /// <summary>
        /// Path of the designer file. It is read once in the constructor and later used for the
        /// report's file size figures.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Result object under construction. The helper methods write into it directly (description
        /// lines, complexity, warnings), so it must be created before any of them run.
        /// </summary>
        private Orchestration orch;
        /// <summary>
        /// Holds only the XML text cut out of the file, not the code that follows the designer-data
        /// marker.
        /// </summary>
        readonly XmlDocument xmldoc = new XmlDocument();

        /// <summary>
        /// Built fresh on each loadOrchestrationMetrics call from the resource query text with the
        /// orchestration name spliced in. It runs on conn1.
        /// </summary>
        SqlCommand TSQLcommandReceive;
        /// <summary>
        /// Runs on conn2. Both readers are open at the same time in TSQLGetInformationPorts, and a
        /// SqlConnection without multiple active result sets allows only one open reader, which is
        /// why two connections are used.
        /// </summary>
        SqlCommand TSQLcommandSend;

        /// <summary>
        /// Starts as the whole file text and is then narrowed in the constructor to the part
        /// between the XML declaration end and the designer-data marker.
        /// </summary>
        private string artifactData = "";
        /// <summary>
        /// Text from the designer-data marker onward. omxmlGetMessagesUsedByTransform searches it
        /// for transform statements to learn which messages a map reads and writes.
        /// </summary>
        private string artifactCode = "";
        SqlConnection conn1;
        SqlConnection conn2;

        /// <summary>
        /// Gives access to the solution's items. HTMLGetHyperlinkFileArtifatc uses it to map a type
        /// name to a file path and to fetch per-file metrics.
        /// </summary>
        public SolutionHelper solh;

        /// <summary>
        /// Readers are kept as fields so the finally block in TSQLGetInformationPorts can close
        /// whichever of them was opened.
        /// </summary>
        SqlDataReader drReceivePorts;
        SqlDataReader drRSendPorts;

        /// <summary>
        /// Directory of the running assembly. It is passed to addPeristentPoint each time a
        /// persistence marker is rendered.
        /// </summary>
        private string assemblyexecutionpath = "";
        /// <summary>
        /// Set true by a While shape and reset to false whenever a top-level shape (depth 0) is
        /// visited. Because shapes are visited in document order, it stays true for every nested
        /// shape that follows a While until the walk returns to the top level.
        /// </summary>
        private bool lastwaswhile = false;
        /// <summary>
        /// Running total of GetFileSize results for every artifact link rendered. A schema linked
        /// three times is added three times.
        /// </summary>
        private long globalCost = 0;
        private MetricsReportsHandler reportHandler = new MetricsReportsHandler();

        /// <summary>
        /// The caller supplies both open connections and keeps ownership of them; this class never
        /// closes them. If anything here throws, the error is only logged, and fields set after the
        /// failing line, including mgr and the connections, stay unset.
        /// </summary>
        public MetricsAndReportsOrchestration(string infileName, SqlConnection _conn1, SqlConnection _conn2)
        {
            try
            {
                solh = new SolutionHelper();
                this.assemblyexecutionpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                this.fileName = infileName;
                this.artifactData = File.ReadAllText(this.fileName);
                // If the marker is missing, IndexOf gives -1 and the +1 makes this Substring(0),
                // so artifactCode becomes the whole file. Otherwise it starts one character after
                // where the marker begins.
                this.artifactCode = this.artifactData.Substring(this.artifactData.IndexOf("#endif // __DESIGNER_DATA") + 1);
                int spos = this.artifactData.IndexOf("?>");
                int epos = this.artifactData.IndexOf("#endif // __DESIGNER_DATA");

                // Both markers must be found at an index above 0, or the whole file text goes to
                // LoadXml unchanged. Example: "?>" at 20 and the marker at 500 give a substring
                // starting at 22 with length 500 - 22 = 478.
                if (spos > 0 && epos > 0)
                {
                    this.artifactData = this.artifactData.Substring(spos + 2, epos - (spos + 2));
                }
                // Throws on malformed XML, which lands in the catch below and leaves the namespace
                // manager and the connections unset.
                this.xmldoc.LoadXml(this.artifactData);
                this.mgr = new XmlNamespaceManager(this.xmldoc.NameTable);
                // Every query in this class uses the "om" prefix, so it must be bound before the
                // first SelectNodes call.
                this.mgr.AddNamespace("om", "http://schemas.microsoft.com/BizTalk/2003/DesignerData");
                this.conn1 = _conn1;
                this.conn2 = _conn2;


            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.MetricsAndReportsOrchestration:" + ex.Message);
            }
        }

        /// <summary>
        /// Produces the metrics and HTML report for one orchestration type. The steps run in order:
        /// build the commands, load the ports, write the header, walk the shapes, write the end
        /// line, build the statistics, and assemble the HTML. solutionMetrics receives per-shape
        /// counts as a side effect. The method returns null if any step not guarded by its own
        /// catch throws, so callers must handle null.
        /// </summary>
        public Orchestration loadOrchestrationMetrics(string typeNameSelected, ref SolutionMetrics solutionMetrics)
        {
            try
            {

                this.orch = new Orchestration();

                string strCommandReceive = Resources.ReceivePorts;
                string strCommandSend = Resources.SendPorts;


                // The name replaces the @NAME token in the query text, with each single quote
                // doubled as T-SQL string literals require. A null name makes Replace remove the
                // token, because a null replacement deletes matches.
                strCommandReceive = strCommandReceive.Replace("@NAME", typeNameSelected?.Replace("'", "''"));
                strCommandSend = strCommandSend.Replace("@NAME", typeNameSelected?.Replace("'", "''"));

                this.TSQLcommandReceive = new SqlCommand(strCommandReceive, this.conn1);
                this.TSQLcommandSend = new SqlCommand(strCommandSend, this.conn2);

                this.TSQLcommandReceive.Prepare();
                this.TSQLcommandSend.Prepare();


                this.orch.typename = typeNameSelected;

                // Must run after orch and both commands exist, and before the walk. The Receive
                // and Send cases iterate the port lists it fills. If it fails before the lists are
                // created, those cases throw and each such shape is logged rather than recorded.
                this.TSQLGetInformationPorts(typeNameSelected);

                // Every shape visit appends to this builder, so it has to exist before the loop
                // below.
                this.orch.description = new StringBuilder();

                this.orch.descriptionHeader = new StringBuilder();
                this.orch.descriptionHeader.AppendLine(this.reportHandler.ReportTitle(this.reportHandler.addImageFromType(ArtifactType.Orchestration, true) + " " + this.orch.typename));
                // The start line is rendered at depth 0, so it carries no indent bullets. Its
                // hyperlink lookup already adds to globalCost and complexity before any shape is
                // visited.
                this.orch.description.AppendLine(this.reportHandler.ReportHeaderDetail(this.setDescription(this.reportHandler.addImage("StartOrch") + "Start Orchestration: " + this.reportHandler.addImageFromType(ArtifactType.Orchestration, false) + " " + this.reportHandler.addBold(this.orch.typename) + " " + this.HTMLGetHyperlinkFileArtifatc(this.orch.typename, false), 0)));

                // Only the direct children of the ServiceBody element are taken here. Deeper
                // shapes are reached by the recursion in SetOrchestrationMetrics, and each child
                // starts at depth 0.
                XmlNodeList xnodeList = xmldoc.SelectNodes(".//om:Element[@Type='ServiceBody']/om:Element", this.mgr);

                // Raw byte length of the designer file. The statistics block uses
                // GlobalHelper.GetFileSize instead.
                this.orch.size = new FileInfo(this.fileName).Length;
                this.orch.persistentpoints = 0;
                this.orch.complexity = 0;
                this.orch.errorhandling = false;
                this.orch.errorhandling = false;
                this.orch.orchflow = new List<orchestrationShapeDoes>();
                // Visits each top-level shape and its whole subtree, accumulating complexity,
                // persistent points and report lines in orch.
                foreach (XmlNode xnode in xnodeList)
                {
                    this.SetOrchestrationMetrics(xnode, 0, ref solutionMetrics);
                }
                this.orch.descriptionFooter = new StringBuilder();
                this.orch.description.AppendLine(this.reportHandler.ReportHeaderDetail(this.setDescription(this.reportHandler.addImage("EndOrch") + "End Orchestration: " + this.reportHandler.addBold(this.orch.typename) + " " + this.HTMLGetHyperlinkFileArtifatc(this.orch.typename, false) + " " + this.reportHandler.addImage("Persistent"), 0)));
                // The end of the orchestration counts as one more persistent point. Example: a
                // body with one Send and one Exec ends with 2 + 1 = 3.
                this.orch.persistentpoints++;


                this.orch.descriptionHeaderStatistic = new StringBuilder();

                // Built after the walk so that persistent points, complexity, error handling and
                // warnings hold their final values.
                this.orch.descriptionHeaderStatistic.AppendLine(this.reportHandler.ReportStatistic("Statistics:" +
                    "<br/>Average Internal persistent points: "+ this.reportHandler.addBold(this.orch.persistentpoints.ToString()) +
                    "<br/>Average complexity: " + this.reportHandler.addBold(this.orch.complexity.ToString()+
                    "<br/>Error handling present: "+ this.reportHandler.addBold(this.orch.errorhandling.ToString()+
                    "<br/>Number of warnings: "+ this.reportHandler.addBold(this.orch.warnings.ToString())))));


                // globalCost here includes every link rendered so far, including those in the
                // start and end lines.
                this.orch.descriptionHeaderStatistic.AppendLine(this.reportHandler.ReportStatistic("<br/>(AGC) Average global cost: " + this.reportHandler.addBold(this.globalCost.ToString()) + " Kb <br/>File Size: " + this.reportHandler.addBold(GlobalHelper.GetFileSize(this.fileName).ToString()) +
                         " Kb<br/>Average complexity: " + this.reportHandler.addBold(this.orch.complexity.ToString()+
                         "<br/>Error handling present: "+ this.reportHandler.addBold(this.orch.errorhandling.ToString()+
                         "<br/>Number of warnings: "+ this.reportHandler.addBold(this.orch.warnings.ToString())))));



                string htmlHeaderTable = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
                string htmlFooterTable = "  </tr></table>";

                // The pieces are joined in the order header, statistics, body, footer. The footer
                // builder is created empty, so only the closing table markup follows the body.
                string htmlReport = htmlHeaderTable + this.orch.descriptionHeader?.ToString() + this.orch.descriptionHeaderStatistic?.ToString()+ this.orch.description?.ToString() + this.orch.descriptionFooter?.ToString() + htmlFooterTable;

                this.orch.Htmlreport = htmlReport;
                return this.orch;
            }
            catch (Exception ex)
            {
                // Any exception not caught deeper ends the whole report, and null is returned
                // instead of a partial object.
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.loadOrchestrationMetrics", ex.Message, null);
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.loadOrchestrationMetrics:" + ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Pre-order walk: the node itself is described first, then each child element. The depth
        /// passed down grows by one for a child with no children of its own and by two for a child
        /// that has children. Example: a top-level Scope with a leaf Send and a Decision holding
        /// children visits Scope at 0, Send at 1 and Decision at 2. Exceptions are logged here, so
        /// one bad subtree does not stop the siblings.
        /// </summary>
        private void SetOrchestrationMetrics(XmlNode xnode, int innested, ref SolutionMetrics solutionMetrics)
        {
            try
            {
                string attribname = this.omxmlGetPropertyValue(xnode, "Name");
                this.SetWahtOrchestrationBodyShapeDoes(xnode, innested, ref solutionMetrics);
                XmlNodeList xnodeList = xnode.SelectNodes("./om:Element", this.mgr);
                // Raises the local depth once for all children of this node. It is not undone, but
                // the variable is a by-value parameter, so the caller's depth is unaffected.
                if (xnodeList.Count > 0) innested++;
                foreach (XmlNode msgSubNodes in xnodeList)
                {
                    string attribnameinner = this.omxmlGetPropertyValue(msgSubNodes, "Name");
                    XmlNodeList xnodeList2 = msgSubNodes.SelectNodes("./om:Element", this.mgr);
                    // Adds a second level only while visiting a child that has its own children,
                    // and the decrement after the call restores the level for the next sibling.
                    if (xnodeList2.Count > 0) innested++;
                    this.SetOrchestrationMetrics(msgSubNodes, innested, ref solutionMetrics);
                    if (xnodeList2.Count > 0) innested--;
                }
            }
            catch (Exception ex)
            {
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.SetOrchestrationMetrics", ex.Message, null);
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.SetOrchestrationMetrics:" + ex.Message);
            }
        }



        /// <summary>
        /// Handles one shape. It bumps the matching SolutionMetrics counter and GBTotalShapes, adds
        /// the shape's complexity weight to orch, appends report lines at the given depth, and
        /// records the shape in orchflow. A Type value not listed in the switch gets no counter and
        /// no lines but is still recorded. If anything throws, the shape is not recorded, but
        /// counters already bumped in that case stay bumped.
        /// </summary>
        private void SetWahtOrchestrationBodyShapeDoes(XmlNode msgMainNode, int innested, ref SolutionMetrics solutionMetrics)
        {
           


            try
            {
                orchestrationShapeDoes obj = new orchestrationShapeDoes();
                // A node without a Type attribute makes GetNamedItem return null, and the
                // resulting exception skips this shape.
                string attribValue = msgMainNode.Attributes.GetNamedItem("Type").Value;
                obj.name = this.omxmlGetPropertyValue(msgMainNode, "Name");
                // Only nested or not is kept for the flow entry; the exact depth is used only for
                // indentation.
                obj.innested = innested > 0;
                string mess = "";
                string gschematype = "";
                string porname = "";
                string schematype = "";
                // Clears the "after a While" flag whenever the walk reaches a top-level shape, so
                // a While affects only the persistence markers rendered inside its own top-level
                // subtree.
                if (innested == 0) this.lastwaswhile = false;

                // Complexity weights per shape: Receive and Send 1; Construct, Call, CallRules,
                // Delay and Catch 3; Transform, MessageAssignment, Decision, DecisionBranch,
                // ListenBranch, ParallelBranch and Scope 5; Exec 7; Listen, Parallel,
                // LongRunningTransaction, AtomicTransaction, Compensation, Throw and Terminate 10;
                // VariableAssignment 15; While and Compensate 20; Suspend 30. Task and
                // TransactionAttribute add none. Example: Receive, Transform, Send gives 1 + 5 + 1
                // = 7, plus whatever the rendered file links contribute.
                switch (attribValue)
                {
                    case "Task":
                        solutionMetrics.Task++;
                        solutionMetrics.GBTotalShapes++;

                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Start group named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;

                    case "Receive":
                        solutionMetrics.Receive++;
                        solutionMetrics.GBTotalShapes++;

                        mess = this.omxmlGetPropertyValue(msgMainNode, "MessageName");
                        porname = this.omxmlGetPropertyValue(msgMainNode, "PortName");
                        // An unknown message name makes omxmlGetSchemaType raise the warning count
                        // and return a red placeholder, which is then shown as the type.
                        gschematype = this.omxmlGetSchemaType(mess);
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute Receive shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Object message: " + this.reportHandler.addBold(mess) + " Receive message type: " + this.reportHandler.addBold(gschematype) + this.HTMLGetHyperlinkFileArtifatc(gschematype, true) + " from port name: " + this.reportHandler.addBold(porname), innested)));
                        // Every port row whose logical port name equals this shape's port name is
                        // described, and each one adds to the port total and to GBTotalShapes
                        // again. Example: a Receive bound to two matching rows adds 1 + 2 = 3 to
                        // GBTotalShapes.
                        foreach (Receiveports.Receiveport port in this.orch._receiveports._receiveports)
                        {
                            if (port.Orchestration_LogicalPortName == porname)
                            {

                                solutionMetrics.GBTotalReceivetPorts++;
                                
                                solutionMetrics.GBTotalShapes++;

                                // Port details use the two-argument ReportDetail and depth 0, so
                                // they are not indented with the shape that uses the port.
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive port name: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceivePortName)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive location name: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceiveLocationName)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Adpater type: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceiveLocationAdapter)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Host: ", 0), this.reportHandler.addBold(port.ReceivePort_HostName)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Transformation in port: ", 0), this.reportHandler.addBold(port.ReceivePort_MapName) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_MapName, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "IN Document: ", 0), this.reportHandler.addBold(port.ReceivePort_InDoc) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_InDoc, true)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "OUT Document: ", 0), this.reportHandler.addBold(port.ReceivePort_OutDoc) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_OutDoc, true)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive pipeline: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceivePipeline) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_ReceivePipeline, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Send pipeline: ", 0), this.reportHandler.addBold(port.ReceivePort_SendPipeline) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_SendPipeline, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Binding type: ", 0), this.reportHandler.addBold(port.Orchestration_LogicalPortBindingType)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Address location: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceiveLocationAddress) + this.HTMLGetHyperlinkFileArtifatc(port.ReceivePort_ReceiveLocationAddress, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Adapter details: ", 0), this.reportHandler.addBold(port.ReceivePort_ReceiveLocationAdapterDetail)));

                            }
                        }

                        this.orch.complexity++;
                        break;
                    case "Send":
                        solutionMetrics.Send++;
                        solutionMetrics.GBTotalShapes++;
                        mess = this.omxmlGetPropertyValue(msgMainNode, "MessageName");
                        porname = this.omxmlGetPropertyValue(msgMainNode, "PortName");
                        gschematype = this.omxmlGetSchemaType(mess);
                        // The persistence marker depends on the current depth and on whether a
                        // While was seen earlier in this top-level subtree.
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute Send shape named: " + this.reportHandler.addBold(obj.name) + " " + this.reportHandler.addPeristentPoint(innested, this.assemblyexecutionpath, this.lastwaswhile), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Object message: " + this.reportHandler.addBold(mess) + " Send message type: " + this.reportHandler.addBold(gschematype) + this.HTMLGetHyperlinkFileArtifatc(gschematype, true) + " to port name: " + this.reportHandler.addBold(porname), innested)));
                        // Same matching rule as the receive case: each matching row adds to
                        // GBTotalSendPorts and GBTotalShapes.
                        foreach (Sendports.Sendport port in this.orch._sendports._sendportports)
                        {
                            if (port.Orchestration_LogicalPortName == porname)
                            {
                                solutionMetrics.GBTotalSendPorts++;
                      
                                solutionMetrics.GBTotalShapes++;

                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Send port name: ", 0), this.reportHandler.addBold(port.SendPort_SendPortName)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Adapter type: ", 0), this.reportHandler.addBold(port.SendPort_SendPortAdapter)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Host: ", 0), this.reportHandler.addBold(port.SendPort_SendHandler)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Transformation name: ", 0), this.reportHandler.addBold(port.SendPort_MapName) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_MapName, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Transformation direction: ", 0), this.reportHandler.addBold(port.SendPort_MapDirection)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "IN Document: ", 0), this.reportHandler.addBold(port.SendPort_InDoc) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_InDoc, true)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "OUT Document: ", 0), this.reportHandler.addBold(port.SendPort_OutDoc) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_OutDoc, true)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Receive pipeline: ", 0), this.reportHandler.addBold(port.SendPort_ReceivePipeline) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_ReceivePipeline, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Send pipeline: ", 0), this.reportHandler.addBold(port.SendPort_SendPipeline) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_SendPipeline, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Binding type: ", 0), this.reportHandler.addBold(port.Orchestration_LogicalPortBindingType)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Is Dynamic: ", 0), this.reportHandler.addBold(port.SendPort_DynamicPort)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Port address: ", 0), this.reportHandler.addBold(port.SendPort_SendPortAddress) + this.HTMLGetHyperlinkFileArtifatc(port.SendPort_SendPortAddress, false)));
                                this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Adapter details: ", 0), this.reportHandler.addBold(port.SendPort_SendPortAdapterDetail)));

                            }
                        }
                        // A Send counts as a persistent point once, no matter how many port rows
                        // matched.
                        this.orch.persistentpoints++;
                        this.orch.complexity++;
                        break;
                    case "Construct":
                        solutionMetrics.Construct++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 3;
                        // The search uses descendant axes, so MessageRef elements at any depth
                        // below the Construct are found, including those inside its nested shapes.
                        // The recursion visits those nested shapes separately as well.
                        XmlNodeList xnodeList = this.omxmlGetNodelist(msgMainNode, "Type", "MessageRef");
                        string plural = "Message";
                        if (xnodeList.Count > 1) plural = "Messages";
                        string allxmlMess = "";
                        foreach (XmlNode msgSubNodes in xnodeList)
                        {

                            schematype = this.omxmlGetSchemaType(this.omxmlGetPropertyValue(msgSubNodes, "Ref"));
                            // Each entry is prefixed with a comma. Example: types A and B give ",A
                            // linkA,B linkB", which the Substring(1) below turns into " A linkA,B
                            // linkB ".
                            allxmlMess = allxmlMess + "," + schematype + " " + this.HTMLGetHyperlinkFileArtifatc(schematype, true);
                        }
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute Construct message named: " + this.reportHandler.addBold(obj.name), innested)));
                        // An empty string means no MessageRef was found, and the shape is reported
                        // as an empty construct.
                        if (allxmlMess.Length > 0)
                        {
                            allxmlMess = " " + allxmlMess.Substring(1) + " ";
                            this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage("Schema") + "Construct " + plural + " " + this.reportHandler.addBold(allxmlMess), innested)));
                        }
                        else this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + this.reportHandler.addBold("Construct empty"), innested)));
                        break;
                    case "Transform":
                        solutionMetrics.Transform++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        string outMessagesTypeName = "";
                        string inMessagesTypeName = "";
                        string mapname = this.omxmlGetPropertyValue(msgMainNode, "ClassName");
                        // The out variables receive the joined type names and links for the map's
                        // target messages and for its source messages. Both stay empty if the
                        // transform text is not found in artifactCode.
                        this.omxmlGetMessagesUsedByTransform(mapname, out outMessagesTypeName, out inMessagesTypeName);
                        XmlNodeList xnodeListT = this.omxmlGetNodelist(msgMainNode, "Type", "MessagePartRef");
                        plural = "Message";
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute Transform (Map) named: " + this.reportHandler.addBold(obj.name) + " Map name: " + mapname + " " + this.HTMLGetHyperlinkFileArtifatc(mapname, false), innested)));
                        if (xnodeListT.Count > 1) plural = "Messages";
                        // The number of MessagePartRef descendants decides the layout. None means
                        // the map is shown as empty even if the code search found messages, and
                        // more than one only switches the label to plural.
                        if (xnodeListT.Count > 0)
                        {
                            this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage("Schema") + "Transform (Map) input " + plural + " " + this.reportHandler.addBold(inMessagesTypeName), innested)));
                            this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage("Schema") + "Transform (Map) output " + plural + " " + this.reportHandler.addBold(outMessagesTypeName), innested)));
                        }
                        else
                        {
                            this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Transform (Map) empty", innested)));
                        }

                        break;
                    case "MessageAssignment":
                        solutionMetrics.MessageAssignment++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute MessageAssignment named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + this.reportHandler.addBold("Internal code: "), innested)));
                        string textCode = this.omxmlGetPropertyValue(msgMainNode, "Expression");
                        // The CRLF replacement runs first so a Windows line break becomes one
                        // break tag, not two. Example: "a;\r\nb;" becomes "a;<br />b;".
                        textCode = textCode.Replace("\r\n" , "<br />");
                        textCode = textCode.Replace("\n", "<br />");
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(textCode, innested)));
                        break;
                    case "Call":
                        solutionMetrics.Call++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 3;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute synchronous Orchestration named: " + this.reportHandler.addBold(obj.name), innested)));
                        // The called orchestration's type name is read from the Invokee property
                        // and linked as a non-schema artifact.
                        gschematype = this.omxmlGetPropertyValue(msgMainNode, "Invokee");
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage("Orchestration") + "Orchestration called: " + this.reportHandler.addBold(gschematype) + " " + this.HTMLGetHyperlinkFileArtifatc(gschematype, false), innested)));
                        break;
                    case "Exec":
                        solutionMetrics.Exec++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 7;
                        // An Exec, unlike a Call, renders a persistence marker and counts one
                        // persistent point below.
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute asynchronous Orchestration named: " + this.reportHandler.addBold(obj.name) + " " + this.reportHandler.addPeristentPoint(innested, this.assemblyexecutionpath, this.lastwaswhile), innested)));
                        gschematype = this.omxmlGetPropertyValue(msgMainNode, "Invokee");
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage("Orchestration") + "Orchestration called: " + this.reportHandler.addBold(gschematype) + " " + this.HTMLGetHyperlinkFileArtifatc(gschematype, false), innested)));
                        this.orch.persistentpoints++;
                        break;
                    case "CallRules":
                        solutionMetrics.CallRules++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 3;
                        StringBuilder parameters = new StringBuilder();
                        // Parameter lines are separated by AppendLine's line breaks, not by break
                        // tags, and the whole block is bolded as one piece.
                        XmlNodeList xnodeListCR = this.omxmlGetNodelist(msgMainNode, "Type", "RulesParameterRef");
                        parameters.AppendLine("Parameters used");
                        foreach (XmlNode par in xnodeListCR)
                        {
                            parameters.AppendLine("Parameter name: " + this.omxmlGetPropertyValue(par, "Reference") + " Parameter Type: " + this.omxmlGetPropertyValue(par, "Alias"));
                        }
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute BRE rule named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "PolicyName called: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "PolicyName")), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + this.reportHandler.addBold(parameters.ToString()), innested)));
                        break;
                    case "VariableAssignment":
                        solutionMetrics.VariableAssignment++;
                        solutionMetrics.GBTotalShapes++;
                        // An Expression shape carries the highest weight of the code shapes at 15,
                        // three times a MessageAssignment.
                        this.orch.complexity = this.orch.complexity + 15;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute C# code, Expression shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + this.reportHandler.addBold("Internal code: "), innested)));
                        string inCode = this.omxmlGetPropertyValue(msgMainNode, "Expression");
                        inCode = inCode.Replace("\r\n", "<br />");
                        inCode = inCode.Replace("\n", "<br />");
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription( inCode, innested)));
                        break;
                    case "Decision":
                        solutionMetrics.Decision++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Execute Decision shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;
                    case "DecisionBranch":
                        solutionMetrics.DecisionBranch++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        string content = "";
                        // The branch condition is taken from the Expression property unless the
                        // comparison matches "Else", in which case the literal text is shown.
                        if (this.reportHandler.addBold(obj.name) != "Else") content = this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "Expression"));
                        else content = this.reportHandler.addBold("Else");
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Decision Branch named: " + this.reportHandler.addBold(obj.name) + " [Decision codintion: " + content + "]", innested)));
                        break;
                    case "Delay":
                        solutionMetrics.Delay++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 3;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Delay shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Timeout set: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "Timeout")), innested)));
                        break;
                    case "Listen":
                        solutionMetrics.Listen++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Listen shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;
                    case "ListenBranch":
                        solutionMetrics.ListenBranch++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Listen Branch shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;
                    case "Parallel":
                        solutionMetrics.Parallel++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Parallel shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;
                    case "ParallelBranch":
                        solutionMetrics.ParallelBranch++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Parallel Branch shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        break;
                    case "While":
                        solutionMetrics.While++;
                        solutionMetrics.GBTotalShapes++;
                        // Marks that later shapes in this top-level subtree follow a While, and
                        // that state reaches addPeristentPoint.
                        this.lastwaswhile = true;
                        this.orch.complexity = this.orch.complexity + 20;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "While shape named: " + this.reportHandler.addBold(obj.name) + " [" + this.reportHandler.addBold("While condition: ") + this.omxmlGetPropertyValue(msgMainNode, "Expression") + "]", innested)));
                        break;
                    case "Scope":
                        solutionMetrics.Scope++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 5;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Scope shape named: " + this.reportHandler.addBold(obj.name) + ", [Synchronized: " + this.omxmlGetPropertyValue(msgMainNode, "IsSynchronized") + "] [Start a transaction: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "InitializedTransactionType") + "]"), innested)));
                        break;
                    case "LongRunningTransaction":
                        solutionMetrics.LongRunningTransaction++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        // Both transaction kinds render a persistence marker and add one
                        // persistent point.
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Start  LongRunningTransaction named: " + this.reportHandler.addBold(obj.name) + " " + this.reportHandler.addPeristentPoint(innested, this.assemblyexecutionpath, this.lastwaswhile), innested)));
                        this.orch.persistentpoints++;
                        break;
                    case "AtomicTransaction":
                        solutionMetrics.AtomicTransaction++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Start  AtomicTransaction named: " + this.reportHandler.addBold(obj.name) + " " + this.reportHandler.addPeristentPoint(innested, this.assemblyexecutionpath, this.lastwaswhile), innested)));
                        this.orch.persistentpoints++;
                        break;
                    case "TransactionAttribute":
                        solutionMetrics.TransactionAttribute++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Actual Isolation Level: " + this.omxmlGetPropertyValue(msgMainNode, "Isolation"), innested)));
                        break;
                    case "Compensation":
                        solutionMetrics.Compensation++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Compensation scope named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "IsCustom: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "Isolation")), innested)));
                        break;
                    case "Compensate":
                        solutionMetrics.Compensate++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 20;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Compensate shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Transaction invokeed: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "Invokee")), innested)));
                        break;
                    case "Catch":
                        solutionMetrics.Catch++;
                        solutionMetrics.GBTotalShapes++;
                        // One Catch anywhere in the tree is enough to report error handling as
                        // present.
                        this.orch.errorhandling = true;
                        this.orch.complexity = this.orch.complexity + 3;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Catch block named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Is Fault Message: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "IsFaultMessage")), innested)));
                        break;
                    case "Throw":
                        solutionMetrics.Throw++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Throw shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Thrown Reference: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "ThrownReference")), innested)));
                        break;
                    case "Suspend":
                        solutionMetrics.Suspend++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 30;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Suspend shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "ErrorMessage: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "ErrorMessage")), innested)));
                        break;
                    case "Terminate":
                        solutionMetrics.Terminate++;
                        solutionMetrics.GBTotalShapes++;
                        this.orch.complexity = this.orch.complexity + 10;
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "Terminate shape named: " + this.reportHandler.addBold(obj.name), innested)));
                        this.orch.description.AppendLine(this.reportHandler.ReportDetail(this.setDescription(this.reportHandler.addImage(attribValue) + "ErrorMessage: " + this.reportHandler.addBold(this.omxmlGetPropertyValue(msgMainNode, "ErrorMessage")), innested)));
                        break;
                }

                // Recorded after the switch, so shapes that threw above are missing from orchflow
                // while counted shapes of unknown types are present.
                this.orch.orchflow.Add(obj);


            }
            catch (Exception ex)
            {
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.SetWahtOrchestrationBodyShapeDoes", ex.Message, null);
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.SetWahtOrchestrationBodyShapeDoes:" + ex.Message);
            }
        }



        /// <summary>
        /// Retrieve an HTML copy to Clipboard link
        /// </summary>
        private string HTMLGetHyperlinkClipboard(string uri)
        {
            // The uri is placed into the href attribute as given, with no encoding, around the
            // folder image.
            return "<a href=\"" + uri + "\">" + this.reportHandler.addImage("Folder") + "</a>";
        }

        /// <summary>
        /// Retrieve an HTML file path link from a type name input description
        /// </summary>
        private string HTMLGetHyperlinkFileArtifatc(string typname, bool isschema)
        {
            string uri = "";
            string HTMLUriReturn = "";
            if (typname.Length == 0) return "";
            try
            {
                if (isschema && typname.Length > 0)
                {
                    // get_FileNames(1) asks for the item's first file name; EnvDTE numbers these
                    // from 1.
                    var filelistforschemas = from d in this.solh.listSolutionItems where (d.itemTypeName == typname) select d.projectItem.get_FileNames(1).ToString();

                    // Stops at the first non-empty path, so when several items share the type name
                    // only the first one in list order is linked.
                    foreach (var file in filelistforschemas)
                    {
                        uri = file.ToString();
                        if (uri.Length > 0)
                        {
                            break;
                        }
                    }

                    if (uri.Length == 0)
                    {
                        string newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        var filelistforschemasAlOrch = from d in this.solh.listSolutionItems where (d.itemTypeName == newtypname) select d.projectItem.get_FileNames(1).ToString();
                        foreach (var file in filelistforschemasAlOrch)
                        {
                            uri = file.ToString();
                            if (uri.Length > 0)
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    var filelist = from d in this.solh.listSolutionItems where (d.itemTypeName == typname) select d.projectItem.get_FileNames(1).ToString();
                    foreach (var file in filelist)
                    {
                        uri = file.ToString();
                        if (uri.Length > 0)
                        {
                            break;
                        }
                    }
                }
                // No matching file means no link, no cost and no complexity are added.
                if (uri.Length > 0) HTMLUriReturn = "<a href=\"" + uri + "#\" >" + this.reportHandler.addImage("OpenArt") + "</a>";
                else return "";
                // Cost is added on every call that finds a file, even for a file already counted.
                this.globalCost = this.globalCost + GlobalHelper.GetFileSize(uri);
                long complextForSourceCode = 0;
                // GetHTMLMapMetrics returns its HTML and also hands back a complexity figure
                // through the ref argument, which is added to the orchestration total.
                HTMLUriReturn = HTMLUriReturn + " Size: " + this.reportHandler.addBold(GlobalHelper.GetFileSize(uri).ToString() + " Kb " + this.solh.GetHTMLMapMetrics(uri, ref complextForSourceCode));
                this.orch.complexity = this.orch.complexity + complextForSourceCode;
                return HTMLUriReturn;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.HTMLGetHyperlinkFileArtifatc:" + ex.Message);
            }
            return HTMLUriReturn;
        }

        /// <summary>
        /// Get the shema type of a message in schema
        /// </summary>
        private string omxmlGetSchemaType(string messageobjname)
        {
            try
            {
                XmlNodeList xnodeList = xmldoc.SelectNodes(".//om:Element[@Type='MessageDeclaration']//om:Property[@Value='" + messageobjname.Replace(" ", "") + "']", mgr);
                string schematype = xnodeList[0].ParentNode.SelectSingleNode("om:Property[@Name='Type']", mgr).Attributes.GetNamedItem("Value").Value;
                return schematype;
            }
            catch (Exception ex)
            {
                this.orch.warnings++;
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.omxmlGetSchemaType:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.omxmlGetSchemaType", ex.Message, null);
            }
            return "<font color=red>[EMPTY OR DEFV]</font>";
        }

        /// <summary>
        /// Get the antrubute value from and existing node with a particular name
        /// assing to this node
        /// </summary> 
        private string omxmlGetPropertyValue(XmlNode msgNode, string propvalue)
        {
            try
            {
                string returnValue = string.Empty;
                XmlNode rootNode = msgNode.SelectSingleNode("om:Property[@Name='" + propvalue + "']", mgr);
                if (rootNode != null)
                {

                    returnValue = rootNode.Attributes.GetNamedItem("Value")?.Value;
                }

                return returnValue;


            }
            catch (Exception ex)
            {
                this.orch.warnings++;
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.omxmlGetPropertyValue:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.omxmlGetPropertyValue", ex.Message, null);
            }
            return "<font color=red>[EMPTY OR DEFV]</font>";
        }

        /// <summary>
        /// Get an element xml list with a particular attrivbute name
        /// </summary>
        private XmlNodeList omxmlGetNodelist(XmlNode msgNode, string elemenAttribtname, string elemenAttribvalue)
        {
            try
            {
                XmlNodeList xnodeList = msgNode.SelectNodes(".//om:Element[@" + elemenAttribtname + "='" + elemenAttribvalue + "']", mgr);
                return xnodeList;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.omxmlGetNodelist:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.omxmlGetNodelist", ex.Message, null);
            }
            return null;
        }

        /// <summary>
        /// Get messages used with an external transform
        /// </summary>
        private void omxmlGetMessagesUsedByTransform(string classname, out string outOUTMessagesTypeName, out string outINMessagesTypeName)
        {
            outOUTMessagesTypeName = "";
            outINMessagesTypeName = "";
            try
            {
                string mapCode = "";
                string mapCodeInput = "";
                // For example, "transform (a, b) = M.Map" gives "a, b". If the text is missing,
                // IndexOf gives -1 and LastIndexOf throws, leaving both outputs empty.
                int mapInputEnd = this.artifactCode.IndexOf(") = " + classname);
                int mapInputStart = this.artifactCode.LastIndexOf("transform (", mapInputEnd) + "transform (".Length;
                mapCodeInput = this.artifactCode.Substring(mapInputStart, mapInputEnd - mapInputStart);
                // Example: in "transform (msgOut) = Ns.MyMap (msgIn1, msgIn2);" the start lands
                // just after "Ns.MyMap (" and the end at the next ");", giving "msgIn1, msgIn2".
                int startPos = this.artifactCode.IndexOf(classname + " (") + classname.Length + " (".Length;
                int endPos = this.artifactCode.IndexOf(");", startPos + 1);
                mapCode = this.artifactCode.Substring(startPos, endPos - startPos);
                // Splitting on commas keeps the blank before each later name, as in " msgIn2".
                // omxmlGetSchemaType strips that blank before it looks the name up.
                string[] arrMessageinputNames = mapCodeInput.Split(',');
                string[] arrMessageoutpuupuNames = mapCode.Split(',');
                string schematype = "";
                foreach (string messname in arrMessageinputNames)
                {
                    schematype = this.omxmlGetSchemaType(messname);
                    outOUTMessagesTypeName = outOUTMessagesTypeName + ", " + schematype + this.HTMLGetHyperlinkFileArtifatc(schematype, true);
                }

                foreach (string messname in arrMessageoutpuupuNames)
                {
                    schematype = this.omxmlGetSchemaType(messname);
                    outINMessagesTypeName = outINMessagesTypeName + ", " + schematype + this.HTMLGetHyperlinkFileArtifatc(schematype, true);
                }

                // Split always yields at least one element, so both strings start with ", ".
                // Example: ", T1 link, T2 link" becomes " T1 link, T2 link ".
                outOUTMessagesTypeName = " " + outOUTMessagesTypeName.Substring(2) + " ";
                outINMessagesTypeName = " " + outINMessagesTypeName.Substring(2) + " ";

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.omxmlGetMessagesUsedByTransform:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.omxmlGetMessagesUsedByTransform", ex.Message, null);
            }
        }

        /// <summary>
        /// TSQL Command to Get list of all Orchestrations endpoint recive location info
        /// </summary>
        private void TSQLGetInformationPorts(string orchestrationame)
        {
            this.logInOutputWindow("TSQLGetInformationPorts", "Orchestration metrics---Get ports information..." + orchestrationame);
            try
            {
                // Both readers are opened before either is read, which needs the two separate
                // connections. If either call throws, no port list is created in this run.
                this.drReceivePorts = this.TSQLcommandReceive.ExecuteReader();
                this.drRSendPorts = this.TSQLcommandSend.ExecuteReader();
                // A new list on every call, so rows from a previous orchestration never mix with
                // this one's.
                this.orch._receiveports = new Receiveports();
                while (this.drReceivePorts.Read())
                {
                    Receiveports.Receiveport receiveport = new Receiveports.Receiveport();
                    receiveport.Orchestration_LogicalPortBindingType = this.drReceivePorts["Orchestration_LogicalPortBindingType"].ToString();
                    receiveport.Orchestration_LogicalPortName = this.drReceivePorts["Orchestration_LogicalPortName"].ToString();
                    receiveport.ReceivePort_HostName = this.drReceivePorts["ReceivePort_HostName"].ToString();
                    receiveport.ReceivePort_InDoc = this.drReceivePorts["ReceivePort_InDoc"].ToString();
                    receiveport.ReceivePort_MapName = this.drReceivePorts["ReceivePort_MapName"].ToString();
                    receiveport.ReceivePort_OutDoc = this.drReceivePorts["ReceivePort_OutDoc"].ToString();
                    receiveport.ReceivePort_ReceiveLocationAdapter = this.drReceivePorts["ReceivePort_ReceiveLocationAdapter"].ToString();
                    receiveport.ReceivePort_ReceiveLocationAdapterDetail = this.drReceivePorts["ReceivePort_ReceiveLocationAdapterDetail"].ToString();
                    receiveport.ReceivePort_ReceiveLocationAddress = this.drReceivePorts["ReceivePort_ReceiveLocationAddress"].ToString();
                    receiveport.ReceivePort_ReceiveLocationName = this.drReceivePorts["ReceivePort_ReceiveLocationName"].ToString();
                    receiveport.ReceivePort_ReceivePipeline = this.drReceivePorts["ReceivePort_ReceivePipeline"].ToString();
                    receiveport.ReceivePort_ReceivePortName = this.drReceivePorts["ReceivePort_ReceivePortName"].ToString();
                    receiveport.ReceivePort_SendPipeline = this.drReceivePorts["ReceivePort_SendPipeline"].ToString();
                    this.orch._receiveports._receiveports.Add(receiveport);
                }

                // read send ports
                this.orch._sendports = new Sendports();
                while (this.drRSendPorts.Read())
                {
                    Sendports.Sendport sendPort = new Sendports.Sendport();
                    sendPort.Orchestration_LogicalPortBindingType = this.drRSendPorts["Orchestration_LogicalPortBindingType"].ToString();
                    sendPort.Orchestration_LogicalPortName = this.drRSendPorts["Orchestration_LogicalPortName"].ToString();
                    sendPort.SendPort_DynamicPort = this.drRSendPorts["SendPort_DynamicPort"].ToString();
                    sendPort.SendPort_InDoc = this.drRSendPorts["SendPort_InDoc"].ToString();
                    sendPort.SendPort_MapDirection = this.drRSendPorts["SendPort_MapDirection"].ToString();
                    sendPort.SendPort_MapName = this.drRSendPorts["SendPort_MapName"].ToString();
                    sendPort.SendPort_OutDoc = this.drRSendPorts["SendPort_OutDoc"].ToString();
                    sendPort.SendPort_ReceivePipeline = this.drRSendPorts["SendPort_ReceivePipeline"].ToString();
                    sendPort.SendPort_SendHandler = this.drRSendPorts["SendPort_SendHandler"].ToString();
                    sendPort.SendPort_SendPipeline = this.drRSendPorts["SendPort_SendPipeline"].ToString();
                    sendPort.SendPort_SendPortAdapter = this.drRSendPorts["SendPort_SendPortAdapter"].ToString();
                    sendPort.SendPort_SendPortAdapterDetail = this.drRSendPorts["SendPort_SendPortAdapterDetail"].ToString();
                    sendPort.SendPort_SendPortAddress = this.drRSendPorts["SendPort_SendPortAddress"].ToString();
                    sendPort.SendPort_SendPortName = this.drRSendPorts["SendPort_SendPortName"].ToString();
                    this.orch._sendports._sendportports.Add(sendPort);
                }

                this.logInOutputWindow("TSQLGetInformationPorts", "Orchestration metrics---Ports information done..." + orchestrationame);
            }
           
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsOrchestration.TSQLGetInformationPorts:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsOrchestration.TSQLGetInformationPorts", ex.Message, null);
            }
            finally
            {
                // The readers are closed on success and on failure alike, so the caller's
                // connections stay usable for the next report.
                if (this.drReceivePorts != null && !this.drReceivePorts.IsClosed) this.drReceivePorts.Close();
                if (this.drRSendPorts != null && !this.drRSendPorts.IsClosed) this.drRSendPorts.Close();
            }
        }

        private void logInOutputWindow(string function, string message)
        {

            // The "hh" format is the 12-hour clock. Example: 14:05:09.123456 is written as
            // "02.05.09.123456".
            GlobalHelper.VerboseMessage(function, message + "..." + DateTime.Now.ToString("hh.mm.ss.ffffff"), null);
        }

        /// <summary>
        /// Prefixes a line with indent images and ends it with a break tag. Depth 0 gets no images.
        /// Depth n gets a width-10 bullet followed by an underline image of width 10 times n.
        /// Example: depth 3 gives widths 10 and 30.
        /// </summary>
        public string setDescription(string text, int innestednode)
        {
            string initialtxt = "";
            int count = 0;
            for (int i = 0; i < innestednode; i++) count = count + 10;
            initialtxt = innestednode > 0 ? this.reportHandler.addImagebullet("bullet1", 10) + this.reportHandler.addImagebullet("bulletund", count) : initialtxt;
            return initialtxt + text + "<br />";
        }
    }
}
