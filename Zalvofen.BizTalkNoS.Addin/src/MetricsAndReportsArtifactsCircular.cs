/*
 * Builds HTML reports of the receive and send ports tied to a solution artifact and to the
 * artifacts linked to it in the solution's dependency hierarchy. loadArtifactMetricsIN walks from
 * the selected artifact to its children, and loadArtifactMetricsOUT walks to its parents. For the
 * selected artifact and for each linked one, TSQLGetInformationPorts runs a receive query and a
 * send query and stores the rows in two shared list fields. PortInterestedByThisArtifact then
 * renders those lists, so it has to be called after the query for the same artifact. Schema names
 * are matched against the SolutionHelper lists before lookups and hyperlinks, and most failures
 * are logged and swallowed, so callers get null, empty strings or fallback names instead of
 * exceptions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Zalvofen.BizTalkNoS.EntityObjects;
using System.IO;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Security.Principal;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Keeps one SolutionHelper, two SQL connections, the latest port lists, both readers and a
    /// running counter as instance state. Every report call reuses that state, so concurrent report
    /// calls on one instance would share and overwrite it.
    /// </summary>
    public class MetricsAndReportsArtifactsCircular
    {
        #region properties
        /// <summary>
        /// Receive-port command, rebuilt on every TSQLGetInformationPorts call and always run on
        /// conn1.
        /// </summary>
        SqlCommand TSQLcommandReceive=null;
        /// <summary>
        /// Send-port command, rebuilt on every TSQLGetInformationPorts call and always run on
        /// conn2.
        /// </summary>
        SqlCommand TSQLcommandSend = null;
        /// <summary>
        /// Connection for receive queries. It is kept apart from conn2 because both readers are
        /// open at the same time. This class never opens or closes either connection, so callers
        /// must pass connections that are already open.
        /// </summary>
        SqlConnection conn1 = null;
        /// <summary>
        /// Connection for send queries; the same rules as conn1 apply.
        /// </summary>
        SqlConnection conn2 = null;
        /// <summary>
        /// Supplies the solution item list and the father/child hierarchy that every lookup in this
        /// class searches.
        /// </summary>
        public SolutionHelper solh = null;
        /// <summary>
        /// Receive ports from the most recent query. Each TSQLGetInformationPorts call replaces
        /// this list rather than adding to it, and PortInterestedByThisArtifact reads it.
        /// </summary>
        Receiveports atfifatc_receiveports = null;
        /// <summary>
        /// Send ports from the most recent query, replaced and read in the same way as the receive
        /// list.
        /// </summary>
        Sendports atfifatc_sendports = null;
        /// <summary>
        /// Counts the ports rendered by PortInterestedByThisArtifact and is printed as the average
        /// complexity. It is never reset in this class, so it keeps growing across every report
        /// produced by the same instance.
        /// </summary>
        long complexity = 0;
        /// <summary>
        /// Produces the HTML fragments (titles, detail rows, images, bold text) that the report
        /// methods concatenate.
        /// </summary>
        MetricsReportsHandler reportHandler = new MetricsReportsHandler();
        /// <summary>
        /// Readers are fields rather than locals, so the finally block in TSQLGetInformationPorts
        /// can close whichever one was opened.
        /// </summary>
        SqlDataReader drReceivePorts;
        SqlDataReader drRSendPorts;
        string assemblyexecutionpath = "";
        #endregion properties
        #region Constructor
        /// <summary>
        /// Stores the helper and both connections as passed: _conn1 serves every receive-port query
        /// and _conn2 every send-port query.
        /// </summary>
        public MetricsAndReportsArtifactsCircular(string typeName, SolutionHelper _solh, SqlConnection _conn1, SqlConnection _conn2)
        {
            assemblyexecutionpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            solh = new SolutionHelper();
            solh = _solh;
            conn1 = _conn1;
            conn2 = _conn2;
        }
        #endregion Constructor
        #region functions
        //****************************IN artifacts*********************************
        public string loadArtifactMetricsIN(string typeNameSelected, ArtifactType type, string arttype, string filename)
        {
            // Builds the internal-dependency report: first the ports of the selected artifact,
            // then each artifact the hierarchy lists as its child, together with that child's
            // ports. Returns the HTML string, or null if any step throws.
            StringBuilder detail;
            StringBuilder reporttitle;
            StringBuilder endreport;
            StringBuilder statitistics;
            long filesize;
            try
            {
                logInOutputWindow("loadArtifactMetricsIN", "Circular metrics IN..." + typeNameSelected);
                detail = new StringBuilder();
                reporttitle = new StringBuilder();
                endreport = new StringBuilder();
                statitistics = new StringBuilder();
                // FileInfo.Length throws FileNotFoundException for a missing file, which makes the
                // method return null. The size printed in the statistics comes from
                // GlobalHelper.GetFileSize, not from this value.
                filesize = new System.IO.FileInfo(filename).Length;
                reporttitle.AppendLine(reportHandler.ReportTitle("Internal " + arttype + " dependencies: " + typeNameSelected));
                // The query type is taken from the file through solh rather than from the type
                // argument. This query runs on the name exactly as the caller passed it, before
                // the schema normalization below.
                TSQLGetInformationPorts(typeNameSelected, solh.getArtifactType(filename));
                PortInterestedByThisArtifact(detail,0);
                // A schema name is replaced by the matching type name in the solution list, so the
                // hierarchy match below compares against the solution's own spelling.
                if(solh.getArtifactType(filename)==ArtifactType.Schema)
                    { typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected); }
                // Selects the children: hierarchy entries whose father name equals the selected
                // name exactly. The LINQ query is deferred, so Count and the foreach each evaluate
                // it again over the current list.
                var dependency = solh.listitemHierarchy.Where(d => d.itemTNFather == typeNameSelected);
                detail.AppendLine(reportHandler.Reportblankline("Internal references:"));
                // With no children, the report gets one blank line instead of child entries.
                if (dependency.Count() > 0)
                {
                    foreach (ItemHierarchy depen in dependency)
                    {
                        var idep = depen;
                        var typeNameSelectedChild = idep.itemTNChild;
                        // Child schemas are normalized the same way before they are shown and
                        // linked.
                        if (idep.itemTNChildType == ArtifactType.Schema)
                        { typeNameSelectedChild = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelectedChild); }
                        var thisAssemblybelongToSolution = solh.listSolutionItems.Where(d =>
                             d.itemTypeName == typeNameSelectedChild
                             )
                             .Select(d => d.projectItem.FileNames[0]);
                        // One header row per child: a type icon, the name, and a link that opens
                        // the file when the name matches a solution item.
                        detail.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addImageFromType(idep.itemTNChildType, false) + " Name: " + typeNameSelectedChild + " " + HTMLGetHyperlinkFileArtifatc(typeNameSelectedChild, false)));
                        // Children of type none get only the header row; no query runs and no
                        // ports are listed for them.
                        if (idep.itemTNChildType != ArtifactType.none)
                        {
                            // Queries with the child name as stored in the hierarchy, not with the
                            // normalized name shown in the header.
                            TSQLGetInformationPorts(idep.itemTNChild, idep.itemTNChildType);
                            PortInterestedByThisArtifact(detail,0);
                        }
                    }
                }
                else
                {
                    detail.AppendLine(reportHandler.Reportblankline(""));
                }
                // The statistics are built only after every PortInterestedByThisArtifact call, so
                // the complexity value includes all ports rendered above.
                endreport = new StringBuilder(); endreport.AppendLine("</p>");
                statitistics = new StringBuilder();
                statitistics.AppendLine(reportHandler.ReportStatistic("Statistics: <br/> Average complexity: " + complexity.ToString()));
                statitistics.AppendLine(reportHandler.ReportStatistic("Statistics: <br/> File size: " + GlobalHelper.GetFileSize(filename) + " Kb"));
                // The pieces go into a full-width table in a fixed order: title, statistics,
                // detail, then the paragraph close. The StringBuilders are turned into text by
                // string concatenation.
                string _headerstatistics = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
                string _tailstatistics = "  </tr></table>";
                return _headerstatistics +
                       reporttitle +
                       statitistics +
                       detail +
                       endreport +
                       _tailstatistics;
            }
            catch (Exception ex)
            {
                // The error goes to both the metrics log and the verbose output; the null return
                // is the only failure signal the caller receives.
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifactsCircular.loadArtifactMetricsIN:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsArtifactsCircular.loadArtifactMetricsIN", ex.Message);
                return null;
            }
        }       
        //************************************OUT artifacts*****************************
        public string loadArtifactMetricsOUT(string typeNameSelected, ArtifactType type, string arttype, string filename)
        {
            // Builds the external-dependency report: a header for the selected artifact and its
            // ports, then every artifact the hierarchy lists as its father, with that father's
            // ports. Returns HTML, or null on any exception, for example when filename does not
            // exist.
            StringBuilder detail;
            StringBuilder reporttitle;
            StringBuilder endreport;
            StringBuilder statitistics;
            long filesize;
            try
            {
                logInOutputWindow("loadArtifactMetricsOUT", "Circular metrics OUT..." + typeNameSelected);
                detail = new StringBuilder();
                reporttitle = new StringBuilder();
                endreport = new StringBuilder();
                statitistics = new StringBuilder();
                filesize = new System.IO.FileInfo(filename).Length;
                // Unlike the IN report, the selected artifact gets its own header row here. Its
                // icon uses the true flag, the same flag PortInterestedByThisArtifact uses for its
                // section headings.
                detail.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addImageFromType(type, true) + " " + arttype + " name: " + typeNameSelected + " " + HTMLGetHyperlinkFileArtifatc(typeNameSelected, false)));
                reporttitle.AppendLine(reportHandler.ReportTitle("External " + arttype + " dependencies: " + typeNameSelected));
                TSQLGetInformationPorts(typeNameSelected, solh.getArtifactType(filename));
                PortInterestedByThisArtifact(detail,0);
                if (solh.getArtifactType(filename) == ArtifactType.Schema)
                    { typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected); }
                // Selects the fathers: hierarchy entries whose child name equals the selected name
                // exactly, evaluated again by Count and by the foreach.
                var dependency = solh.listitemHierarchy.Where(d => d.itemTNChild == typeNameSelected);
                detail.AppendLine(reportHandler.Reportblankline("Internal references:"));
                if (dependency.Count() > 0)
                {
                    foreach(ItemHierarchy depen in dependency)
                    {
                        var idep = depen;
                        var typeNameSelectedFather = idep.itemTNFather;
                        if (idep.itemTNChildType == ArtifactType.Schema)
                         { typeNameSelectedFather = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelectedFather); }
                        var thisAssemblybelongToSolution =solh.listSolutionItems.Where(d =>
                                                                                            d.itemTypeName == typeNameSelectedFather
                                                                                       )
                                                            .Select(d => d.projectItem.FileNames[0]);
                        detail.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addImageFromType(idep.itemTNChildType, false) + " Name: " + typeNameSelectedFather + " " + HTMLGetHyperlinkFileArtifatc(typeNameSelectedFather, false)));
                        // Fathers of type none get only the header row. Other fathers are queried
                        // under the father name computed above, and their ports are appended.
                        if (idep.itemTNFatherType != ArtifactType.none)
                        {
                            TSQLGetInformationPorts(typeNameSelectedFather, idep.itemTNFatherType);
                            PortInterestedByThisArtifact(detail,0);
                        }    
                    }
                }
                else
                {
                    detail.AppendLine(reportHandler.Reportblankline(""));
                    
                }

                endreport = new StringBuilder(); endreport.AppendLine("</p>");
                statitistics = new StringBuilder();
                // This report carries only the complexity statistic; no file-size line is added.
                statitistics.AppendLine(reportHandler.ReportStatistic("Statistics: <br/> Average complexity: " + complexity.ToString()));

                string _headerstatistics = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
                string _tailstatistics = "  </tr></table>";

                return _headerstatistics +
                       reporttitle +
                       statitistics +
                       detail +
                       endreport +
                       _tailstatistics;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifactsCircular.loadArtifactMetricsOUT:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsArtifactsCircular.loadArtifactMetricsOUT", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Appends a receive-port section and then a send-port section from the lists left by the
        /// most recent TSQLGetInformationPorts call. If no query has filled the lists yet they are
        /// null, and the resulting exception is logged while description keeps whatever was already
        /// appended.
        /// </summary>
        private void PortInterestedByThisArtifact(StringBuilder description, int innested)
        {
            try
            {
                logInOutputWindow("PortInterestedByThisArtifact", "Circular port interested---Report ports information...");

                //receiveport
            if(atfifatc_receiveports._receiveports.Count>0) 
                { description.AppendLine(reportHandler.Reportblankline(reportHandler.addImageFromType(ArtifactType.ReceivePort, true) + " Receive ports interested: ")); }
            // Each port with a non-empty name becomes one block of detail rows and adds one to
            // complexity. Ports with an empty name are skipped and not counted, but the section
            // heading above is still printed whenever the list is non-empty.
            foreach (Receiveports.Receiveport i in atfifatc_receiveports._receiveports)
            {
                if (i.ReceivePort_ReceivePortName.Length > 0)
                {
                    description.AppendLine(reportHandler.Reportblankline(""));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive port name: ", reportHandler.addBold(i.ReceivePort_ReceivePortName)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Binding type: ", reportHandler.addBold(i.Orchestration_LogicalPortBindingType)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Host: ", reportHandler.addBold(i.ReceivePort_HostName)));
                    // Document rows pass true so HTMLGetHyperlinkFileArtifatc can retry without
                    // the last dotted segment when the full document name is not a solution item.
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "IN Document: ", reportHandler.addBold(i.ReceivePort_InDoc)) + HTMLGetHyperlinkFileArtifatc(i.ReceivePort_InDoc, true));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Transformation in port: ", reportHandler.addBold(i.ReceivePort_MapName)) + HTMLGetHyperlinkFileArtifatc(i.ReceivePort_MapName, false));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "OUT Document: ", reportHandler.addBold(i.ReceivePort_OutDoc)) + HTMLGetHyperlinkFileArtifatc(i.ReceivePort_OutDoc, true));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Adpater type: ", reportHandler.addBold(i.ReceivePort_ReceiveLocationAdapter)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Adapter details: ", reportHandler.addBold(i.ReceivePort_ReceiveLocationAdapterDetail)));
                    // The address row carries a folder-image link whose href is the raw address.
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Address location: ", reportHandler.addBold(i.ReceivePort_ReceiveLocationAddress + HTMLGetHyperlinkClipboard(i.ReceivePort_ReceiveLocationAddress))));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive location name: ", reportHandler.addBold(i.ReceivePort_ReceiveLocationName)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Receive pipeline: ", reportHandler.addBold(i.ReceivePort_ReceivePipeline + HTMLGetHyperlinkFileArtifatc(i.ReceivePort_ReceivePipeline, false))));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.ReceivePort, false) + "Send pipeline: ", reportHandler.addBold(i.ReceivePort_SendPipeline + HTMLGetHyperlinkFileArtifatc(i.ReceivePort_SendPipeline, false))));
                    // One increment per rendered receive port; the send loop below adds to the
                    // same counter.
                    complexity++;
                }
            }

            //sendport
            if (atfifatc_sendports._sendportports.Count>0) 
                { description.AppendLine(reportHandler.Reportblankline(reportHandler.addImageFromType(ArtifactType.SendPort, true) + " Send ports interested: ")); }
            // Send ports follow the same rule: only ports with a name are rendered and counted.
            foreach (Sendports.Sendport i in atfifatc_sendports._sendportports)
            {
                if (i.SendPort_SendPortName.Length > 0)
                { 
                    description.AppendLine(reportHandler.Reportblankline(""));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Send port name: ", reportHandler.addBold(i.SendPort_SendPortName)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Binding type: ", reportHandler.addBold(i.Orchestration_LogicalPortBindingType)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Is Dynamic: ", reportHandler.addBold(i.SendPort_DynamicPort)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "IN Document: ", reportHandler.addBold(i.SendPort_InDoc)) + HTMLGetHyperlinkFileArtifatc(i.SendPort_InDoc, true));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Transformation direction: ", reportHandler.addBold(i.SendPort_MapDirection)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Transformation name: ", reportHandler.addBold(i.SendPort_MapName)) + HTMLGetHyperlinkFileArtifatc(i.SendPort_MapName, false));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "OUT Document: ", reportHandler.addBold(i.SendPort_OutDoc)) + HTMLGetHyperlinkFileArtifatc(i.SendPort_OutDoc, true));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Receive pipeline: ", reportHandler.addBold(i.SendPort_ReceivePipeline + HTMLGetHyperlinkFileArtifatc(i.SendPort_ReceivePipeline, false))));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Host: ", reportHandler.addBold(i.SendPort_SendHandler)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Send  pipeline: ", reportHandler.addBold(i.SendPort_SendPipeline + HTMLGetHyperlinkFileArtifatc(i.SendPort_SendPipeline, false))));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Adapter type: ", reportHandler.addBold(i.SendPort_SendPortAdapter)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Adapter details: ", reportHandler.addBold(i.SendPort_SendPortAdapterDetail)));
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.addImageFromType(ArtifactType.SendPort, false) + "Port address: ", reportHandler.addBold(i.SendPort_SendPortAddress + HTMLGetHyperlinkClipboard(i.SendPort_SendPortAddress))));
                    complexity++;
                }
            }
            logInOutputWindow("PortInterestedByThisArtifact", "Circular port interested---Report ports done...");


            }
            catch (Exception ex)
            { GlobalHelper.VerboseMessage("MetricsAndReportsArtifactsCircular.PortInterestedByThisArtifact", ex.Message);LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifactsCircular.PortInterestedByThisArtifact:" + ex.Message); }
        }
        //**************************common functions*******************************
        private void TSQLGetInformationPorts(string typename, ArtifactType type)
        {

            // Runs the receive-port and send-port queries for one artifact and replaces both
            // shared lists with the rows that pass the filter. Maps and pipelines splice a fixed
            // WHERE fragment into the generic templates and bind the name as a parameter. Schemas
            // use their own two templates, with the name written into the SQL text.
            string Receive_ArtifatcStandByReceive_T_SQL;
            string Receive_ArtifatcStandBySend_T_SQL;
            string Standby_Receive_Fill_From_Schema_Schema_T_SQL;
            string Standby_Send_Fill_From_Schema_Schema_T_SQL;
            string Receive_ArtifatcStandByReceive_T_SQL_where = "";
            string Receive_ArtifatcStandBySend_T_SQL_where = "";
            string Standby_Receive_Fill_From_Schema_Schema_T_SQL_where = "";
            string Standby_Send_Fill_From_Schema_Schema_T_SQL_where = "";
            string Receive_ArtifatcStandByReceive_T_SQLFin = "";
            string Receive_ArtifatcStandBySend_T_SQLFin = "";

            // The four templates are read from resources on every call: Map and Pipeline use the
            // first two, Schema the last two.
            Receive_ArtifatcStandByReceive_T_SQL = Resources.ReceiveArtifatc;
            Receive_ArtifatcStandBySend_T_SQL = Resources.SendArtifacts;
            Standby_Receive_Fill_From_Schema_Schema_T_SQL = Resources.SchemaReceive;
            Standby_Send_Fill_From_Schema_Schema_T_SQL = Resources.SchemaSend;

            logInOutputWindow("TSQLGetInformationPorts", "Circular metrics---Get ports information..." + typename);
            try
            {
                // A type of none returns here, before the lists are replaced, so the lists from
                // the previous call stay in place.
                if (type == ArtifactType.none) { return; }
                // Both lists start out empty, so a query that fails below leaves empty lists
                // rather than the previous results.
                atfifatc_receiveports = new Receiveports();
                atfifatc_sendports = new Sendports();
                switch (type)
                {
                    case ArtifactType.Map:
                        // For a map, the fragment replaces the @WHERE marker in each template and
                        // filters on the port's map name. The name itself is bound as the
                        // @typename parameter.
                        Receive_ArtifatcStandByReceive_T_SQL_where = " and ReceivePort.MapName = @typename";
                        Receive_ArtifatcStandBySend_T_SQL_where = " and SendPort.MapName = @typename";
                        Receive_ArtifatcStandByReceive_T_SQLFin = Receive_ArtifatcStandByReceive_T_SQL.Replace("@WHERE", Receive_ArtifatcStandByReceive_T_SQL_where);
                        Receive_ArtifatcStandBySend_T_SQLFin = Receive_ArtifatcStandBySend_T_SQL.Replace("@WHERE", Receive_ArtifatcStandBySend_T_SQL_where);
                        break;
                    case ArtifactType.Pipeline:
                        // For a pipeline, a port matches when either its receive pipeline or its
                        // send pipeline has the name.
                        Receive_ArtifatcStandByReceive_T_SQL_where = " and (ReceivePort.ReceivePipeline = @typename" + " or ReceivePort.SendPipeline = @typename)";
                        Receive_ArtifatcStandBySend_T_SQL_where = " and (SendPort.ReceivePipeline = @typename" + " or SendPort.SendPipeline = @typename)";
                        Receive_ArtifatcStandByReceive_T_SQLFin = Receive_ArtifatcStandByReceive_T_SQL.Replace("@WHERE", Receive_ArtifatcStandByReceive_T_SQL_where);
                        Receive_ArtifatcStandBySend_T_SQLFin = Receive_ArtifatcStandBySend_T_SQL.Replace("@WHERE", Receive_ArtifatcStandBySend_T_SQL_where);
                        break;
                    case ArtifactType.Schema:
                        // Schema names go straight into the SQL text, so single quotes are doubled
                        // as in an SQL string literal. @SCHEMAUND gets the name with dots turned
                        // into underscores and @SCHEMAPURE gets it unchanged: My.Ns.Order gives
                        // My_Ns_Order and My.Ns.Order.
                        var typenameSql = typename.Replace("'", "''");
                        var typenib = typenameSql.Replace('.', '_');
                        Receive_ArtifatcStandByReceive_T_SQLFin = Standby_Receive_Fill_From_Schema_Schema_T_SQL.Replace("@SCHEMAUND", typenib);
                        Receive_ArtifatcStandByReceive_T_SQLFin = Receive_ArtifatcStandByReceive_T_SQLFin.Replace("@SCHEMAPURE", typenameSql);
                        Receive_ArtifatcStandBySend_T_SQLFin = Standby_Send_Fill_From_Schema_Schema_T_SQL.Replace("@SCHEMAUND", typenib);
                        Receive_ArtifatcStandBySend_T_SQLFin = Receive_ArtifatcStandBySend_T_SQLFin.Replace("@SCHEMAPURE", typenameSql);
                        break;
                }
                // Each command gets its own connection because both readers stay open together
                // below. For any other artifact type the command texts are still empty here, so
                // Prepare throws and the catch leaves both lists empty.
                TSQLcommandReceive = new SqlCommand(Receive_ArtifatcStandByReceive_T_SQLFin, conn1);
                TSQLcommandSend = new SqlCommand(Receive_ArtifatcStandBySend_T_SQLFin, conn2);
                if (type == ArtifactType.Map || type == ArtifactType.Pipeline)
                {
                    // Only the map and pipeline fragments use @typename. A null name is sent as an
                    // empty string. Prepare needs an explicit size for variable-length parameters,
                    // and 4000 is the largest NVarChar size.
                    TSQLcommandReceive.Parameters.Add("@typename", SqlDbType.NVarChar, 4000).Value = typename ?? "";
                    TSQLcommandSend.Parameters.Add("@typename", SqlDbType.NVarChar, 4000).Value = typename ?? "";
                }
                TSQLcommandReceive.Prepare();
                TSQLcommandSend.Prepare();
                // Both readers are open from here until the finally block, which is why the
                // receive and send queries cannot share one connection.
                drReceivePorts = TSQLcommandReceive.ExecuteReader();
                drRSendPorts = TSQLcommandSend.ExecuteReader();
                atfifatc_receiveports = new Receiveports();
                while (drReceivePorts.Read())
                {
                    bool useitem = false;
                    if (type == ArtifactType.Schema)
                    {
                        // For schemas, a receive row with no orchestration is always kept. A row
                        // tied to an orchestration is kept only when the hierarchy lists that
                        // orchestration as a father of the schema. For example, a row for
                        // orchestration Ns.Process is dropped when the schema is a child of
                        // Ns.Other only.
                        var isinOrchestration = drReceivePorts["Orchestration_OrchestrationName"].ToString().Length > 0;
                        var checkifSchemaReallyisinOrchestration = false;
                        if (isinOrchestration)
                         { checkifSchemaReallyisinOrchestration = CheckIfSchemaIsReallyInOrchestration(typename, drReceivePorts["Orchestration_OrchestrationName"].ToString()); 
                                useitem = (isinOrchestration && checkifSchemaReallyisinOrchestration) || (!isinOrchestration && !checkifSchemaReallyisinOrchestration);
                         }
                        else
                            { useitem = true; }
                    }
                    else
                        { useitem = true; }
                    if (useitem)
                    {
                        // Every column is copied as text through ToString, so a database null
                        // becomes an empty string.
                        Receiveports.Receiveport reciInt = new Receiveports.Receiveport();
                        reciInt.Orchestration_OrchestrationName = drReceivePorts["Orchestration_OrchestrationName"].ToString();
                        reciInt.Orchestration_LogicalPortBindingType = drReceivePorts["Orchestration_LogicalPortBindingType"].ToString();
                        reciInt.Orchestration_LogicalPortName = drReceivePorts["Orchestration_LogicalPortName"].ToString();
                        reciInt.ReceivePort_HostName = drReceivePorts["ReceivePort_HostName"].ToString();
                        reciInt.ReceivePort_InDoc = drReceivePorts["ReceivePort_InDoc"].ToString();
                        reciInt.ReceivePort_MapName = drReceivePorts["ReceivePort_MapName"].ToString();
                        reciInt.ReceivePort_OutDoc = drReceivePorts["ReceivePort_OutDoc"].ToString();
                        reciInt.ReceivePort_ReceiveLocationAdapter = drReceivePorts["ReceivePort_ReceiveLocationAdapter"].ToString();
                        reciInt.ReceivePort_ReceiveLocationAdapterDetail = drReceivePorts["ReceivePort_ReceiveLocationAdapterDetail"].ToString();
                        reciInt.ReceivePort_ReceiveLocationAddress = drReceivePorts["ReceivePort_ReceiveLocationAddress"].ToString();
                        reciInt.ReceivePort_ReceiveLocationName = drReceivePorts["ReceivePort_ReceiveLocationName"].ToString();
                        reciInt.ReceivePort_ReceivePipeline = drReceivePorts["ReceivePort_ReceivePipeline"].ToString();
                        reciInt.ReceivePort_ReceivePortName = drReceivePorts["ReceivePort_ReceivePortName"].ToString();
                        reciInt.ReceivePort_SendPipeline = drReceivePorts["ReceivePort_SendPipeline"].ToString();
                        atfifatc_receiveports._receiveports.Add(reciInt);
                    }
                }
                atfifatc_sendports = new Sendports();
                while (drRSendPorts.Read())
                {
                    bool useitem = false;
                    if (type == ArtifactType.Schema)
                    {
                        // Send rows run the orchestration check even when the orchestration name
                        // is empty. In that case the row is kept only when the check returns
                        // false, that is, when no hierarchy father of the schema has an empty
                        // name.
                        var isinOrchestration = drRSendPorts["Orchestration_OrchestrationName"].ToString().Length > 0;
                        var checkifSchemaReallyisinOrchestration = CheckIfSchemaIsReallyInOrchestration(typename, drRSendPorts["Orchestration_OrchestrationName"].ToString());
                        useitem = (isinOrchestration && checkifSchemaReallyisinOrchestration) || (!isinOrchestration && !checkifSchemaReallyisinOrchestration);
                    }
                    else
                    { useitem = true; }
                    if (useitem)
                    {
                        // Columns are copied the same way as for receive ports; a null column
                        // becomes an empty string.
                        Sendports.Sendport sendInt = new Sendports.Sendport();
                        sendInt.Orchestration_OrchestrationName = drRSendPorts["Orchestration_OrchestrationName"].ToString();
                        sendInt.Orchestration_LogicalPortBindingType = drRSendPorts["Orchestration_LogicalPortBindingType"].ToString();
                        sendInt.Orchestration_LogicalPortName = drRSendPorts["Orchestration_LogicalPortName"].ToString();
                        sendInt.SendPort_DynamicPort = drRSendPorts["SendPort_DynamicPort"].ToString();
                        sendInt.SendPort_InDoc = drRSendPorts["SendPort_InDoc"].ToString();
                        sendInt.SendPort_MapDirection = drRSendPorts["SendPort_MapDirection"].ToString();
                        sendInt.SendPort_MapName = drRSendPorts["SendPort_MapName"].ToString();
                        sendInt.SendPort_OutDoc = drRSendPorts["SendPort_OutDoc"].ToString();
                        sendInt.SendPort_ReceivePipeline = drRSendPorts["SendPort_ReceivePipeline"].ToString();
                        sendInt.SendPort_SendHandler = drRSendPorts["SendPort_SendHandler"].ToString();
                        sendInt.SendPort_SendPipeline = drRSendPorts["SendPort_SendPipeline"].ToString();
                        sendInt.SendPort_SendPortAdapter = drRSendPorts["SendPort_SendPortAdapter"].ToString();
                        sendInt.SendPort_SendPortAdapterDetail = drRSendPorts["SendPort_SendPortAdapterDetail"].ToString();
                        sendInt.SendPort_SendPortAddress = drRSendPorts["SendPort_SendPortAddress"].ToString();
                        sendInt.SendPort_SendPortName = drRSendPorts["SendPort_SendPortName"].ToString();
                        atfifatc_sendports._sendportports.Add(sendInt);
                    }    
                }
                logInOutputWindow("TSQLGetInformationPorts", "Circular metrics---Ports information done..." + typename);

            }
            catch (Exception ex)
            { GlobalHelper.VerboseMessage("MetricsAndReportsArtifactsCircular.TSQLGetInformationPorts", ex.Message); LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsArtifactsCircular.TSQLGetInformationPorts:" + ex.Message);}
            finally
            {
                // The readers are closed whether or not an exception is thrown, so the next query
                // on the same connection can run.
                if (drReceivePorts != null && !drReceivePorts.IsClosed) drReceivePorts.Close();
                if (drRSendPorts != null && !drRSendPorts.IsClosed) drRSendPorts.Close();
            }
        }

        /// <summary>
        /// Appends the current time in 12-hour form with six fractional digits, such as
        /// 03.07.09.123456 for 3:07:09 PM. No AM or PM marker is written, so morning and afternoon
        /// times look alike.
        /// </summary>
        private void logInOutputWindow(string function, string message)
        {
             GlobalHelper.VerboseMessage(function, message + "..." + System.DateTime.Now.ToString("hh.mm.ss.ffffff"));
        }
        /// <summary>
        /// Maps a schema name, possibly with a root-node part, to a type name in the solution item
        /// list. It turns '+' into '.', tries the exact name, then tries the name without its last
        /// dotted segment. Example: Ns.Order+Root becomes Ns.Order.Root; if that is not a solution
        /// item but Ns.Order is, the result is Ns.Order. With no match, the '+'-replaced input is
        /// returned.
        /// </summary>
        string GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(string typname)
        {
            // A '+' at index zero is left unchanged, because the test needs an index above zero. A
            // null name throws here, outside the try, and the exception reaches the caller.
            if (typname.IndexOf('+') > 0)
            { typname = typname.Replace("+", "."); }
            var thisAssemblybelongToSolution ="";
            try
            {
                // An empty name skips both lookups and is returned as it is.
                if (typname.Length > 0)
                {
                    var solutionTypeNames = solh.listSolutionItems.Where(d =>
                                                                                        d.itemTypeName == typname
                               )
               .Select(d => d.itemTypeName);
                    // Only the first non-empty match is kept, so duplicate type names in the list
                    // do not change the result.
                    foreach (var i in solutionTypeNames) { thisAssemblybelongToSolution = i.ToString(); if (thisAssemblybelongToSolution.Length > 0) { break; } }
                    if (thisAssemblybelongToSolution.Length == 0)
                    {
                        // For a name with no dot, LastIndexOf returns -1 and Substring throws. The
                        // catch logs it, and the input name is returned.
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        solutionTypeNames = solh.listSolutionItems.Where(d => d.itemTypeName == newtypname).Select(d => d.itemTypeName);
                        foreach (var i in solutionTypeNames) { thisAssemblybelongToSolution = i.ToString(); if (thisAssemblybelongToSolution.Length > 0) { break; } }
                     }
                }

            }
            catch (Exception ex)
            {   LoggerHelper.Error(LoggingArea.General, "MetricsAndReportsArtifactsCircular.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList:" + ex.Message); }
            if (thisAssemblybelongToSolution.Length > 0) { return thisAssemblybelongToSolution; }
            return typname;
        }
        /// <summary>
        /// Looks for a hierarchy entry whose child name equals the input and returns that name, or
        /// the input itself when there is none. When the first lookup finds nothing and the name
        /// has no dot, Substring throws; the exception is logged and the input is returned.
        /// </summary>
        string GetRealSchemaTypeNameFromSchemaWithRootNodeInHierarchyList(string typname)
        {
            var thisAssemblybelongToSolution = "";
            try
            {
                if (typname.Length > 0)
                {
                    var hierarchyTypeNames = solh.listitemHierarchy.Where(d =>
                                                                                        d.itemTNChild == typname
                               )
                                .Select(d => d.itemTNChild);
                    foreach (var i in hierarchyTypeNames) { thisAssemblybelongToSolution = i.ToString(); if (thisAssemblybelongToSolution.Length > 0) { break; } }

                    if (thisAssemblybelongToSolution.Length == 0)
                    {
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        hierarchyTypeNames = solh.listitemHierarchy.Where(d => d.itemTNChild == typname).Select(d => d.itemTNChild);
                        foreach (var i in hierarchyTypeNames) { thisAssemblybelongToSolution = i.ToString(); if (thisAssemblybelongToSolution.Length > 0) { break; } }
                    }
                }

            }
            catch (Exception ex)
            { LoggerHelper.Error(LoggingArea.General, "MetricsAndReportsArtifactsCircular.GetRealSchemaTypeNameFromSchemaWithRootNodeInHierarchyList:" + ex.Message); }
            if (thisAssemblybelongToSolution.Length > 0) { return thisAssemblybelongToSolution; }
            return typname;
        }
        /// <summary>
        /// Returns true when any hierarchy entry whose child name contains the normalized schema
        /// name has the given orchestration as its exact father name. Errors are logged and produce
        /// false.
        /// </summary>
        bool CheckIfSchemaIsReallyInOrchestration(string _typeNameSelected, string orchestration)
        {
            var valida = false;
            var orchestrationdestiny ="";
            try
            {
                orchestrationdestiny = "";
                // Normalizing first means an input such as Ns.Order+Root is tested as Ns.Order
                // when that is the solution's type name.
                var typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(_typeNameSelected);
                // Contains is a substring test, so Ns.Order also matches a child named
                // Ns.OrderLine, and that child's father can make the result true.
                var thisAssemblybelongToSolution = solh.listitemHierarchy.Where(d => d.itemTNChild.Contains(typeNameSelected))
                                                                        .Select(d => d.itemTNFather);
                foreach (var i in thisAssemblybelongToSolution)
                {
                    orchestrationdestiny = i.ToString();
                    if (orchestration == orchestrationdestiny)
                    {
                        valida = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            { LoggerHelper.Error(LoggingArea.General, "MetricsAndReportsArtifactsCircular.CheckIfSchemaIsReallyInOrchestration:" + ex.Message); }
            return valida;
        }
        /// <summary>
        /// Wraps the folder image in a link whose href is the uri, unchanged and unescaped.
        /// </summary>
        string HTMLGetHyperlinkClipboard(string uri)
        {
            return "<a href=\"" + uri + "\">" + reportHandler.addImage("Folder") + "</a>";
        }
        /// <summary>
        /// Finds the first file path of a solution item with a matching type name and returns a
        /// link to it with the open-artifact image. Returns an empty string when nothing matches or
        /// a lookup throws.
        /// </summary>
        string HTMLGetHyperlinkFileArtifatc(string typname, bool isschema)
        {
            var basic = "";
            var hyper = "";
            try
            {
                // With isschema set, a miss is retried without the last dotted segment, so a root
                // name such as Ns.Order.Root can still link to the file of Ns.Order. Empty names
                // skip both schema lookups.
                if (isschema && typname.Length > 0)
                {
                    
                    var thisAssemblybelongToSolution = solh.listSolutionItems.Where(d =>
                                                                                        d.itemTypeName == typname
                               )
                                .Select(d => d.projectItem.FileNames[0]);
                                foreach (var i in thisAssemblybelongToSolution){ basic = i.ToString();if (basic.Length>0){break;}}
                    if (basic.Length == 0)
                    {
                        // A schema name without a dot throws here. The catch leaves the result
                        // empty, so no link is shown.
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        thisAssemblybelongToSolution = solh.listSolutionItems.Where(d => 
                                                                                            d.itemTypeName == newtypname
                               )
                                .Select(d => d.projectItem.FileNames[0]);
                                foreach (var i in thisAssemblybelongToSolution) { basic = i.ToString();if (basic.Length > 0) { break; } }
                    }
                }
                else
                {
                    var thisAssemblybelongToSolution = solh.listSolutionItems.Where(d =>
                                                                                        d.itemTypeName == typname
                               )
                                .Select(d => d.projectItem.FileNames[0]);
                    foreach (var i in thisAssemblybelongToSolution) { basic = i.ToString(); if (basic.Length > 0) { break; } }
                }
                // A '#' is appended after the file path inside the href.
                if (basic.Length > 0)
                    hyper = "<a href=\"" + basic + "#\" >" + reportHandler.addImage("OpenArt") + "</a>";
                else
                    hyper = "";
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "MetricsAndReportsArtifactsCircular.HTMLGetHyperlinkFileArtifatc:" + ex.Message);
            }
            return hyper;
        }

        /// <summary>
        /// Returns text followed by a line break, with a bullet image in front when innestednode is
        /// above zero. The image size starts at 16 and doubles once per nesting level: level 1
        /// gives 32 and level 2 gives 64.
        /// </summary>
        public string setDescription(string text, int innestednode)
        {
            var result_si = "";
            var vxx = 16;

            // Zero or negative levels skip the loop and get no bullet. In the default unchecked
            // context, level 27 gives 2 to the 31st, which wraps to a negative int.
            for (int i = 0; i < (innestednode); i++) { vxx = vxx + vxx; }

            result_si = (innestednode>0)?reportHandler.addImagebullet("bullet", vxx):result_si;

            return result_si + text + "<br />";
        }
        #endregion functions

    }
}
