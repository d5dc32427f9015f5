/*
 * Builds an HTML report for one BizTalk project from the solution item and hierarchy lists held by
 * SolutionHelper. loadProjectMetrics lists the project's orchestrations, maps, schemas and
 * pipelines as dependency trees, using the recursive getAllArtifactInternalProjectDependencies. It
 * can then append per-artifact detail reports produced by MetricsAndReportsOrchestration and
 * MetricsAndReportsArtifacts, passing them the two SQL connections given to the constructor. HTML
 * is gathered in shared StringBuilder fields, while complexity and file-size totals build up in
 * instance fields as the helper methods run. The header, statistics, body and footer are joined
 * into one string at the end.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.IO;
using System.Text;
using System.Reflection;
using Zalvofen.BizTalkNoS.EntityObjects;

namespace Zalvofen.BizTalkNoS.Addin
{ 
    public class MetricsAndReportsProject
    {
        /// <summary>
        /// Supplies listSolutionItems and listitemHierarchy, which every lookup here reads, plus
        /// GetHTMLMapMetrics; it is also handed to each artifact loader.
        /// </summary>
        public SolutionHelper solh;
        /// <summary>
        /// Running total, fed by HTMLGetHyperlinkFileArtifatc and by the detail loaders. It is
        /// printed as "Average complexity" and is not cleared at the start of loadProjectMetrics,
        /// so repeated calls on one instance add to it.
        /// </summary>
        private long complexity = 0;
        private string assemblyexecutionpath = "";
        /// <summary>
        /// Sum of the file sizes in Kb of every artifact linked in the trees; like complexity, it
        /// carries over between calls on the same instance.
        /// </summary>
        private long globalCost = 0;
        /// <summary>
        /// Body of the report; getAllArtifactInternalProjectDependencies appends to it directly, so
        /// it must be created before that method runs.
        /// </summary>
        private StringBuilder description;
        private StringBuilder descriptionHeader;
        private StringBuilder descriptionFooter;
        private StringBuilder descriptionHeaderStatiistic;
        /// <summary>
        /// Connections are not opened or closed here; they are only passed on to the orchestration
        /// and artifact loaders.
        /// </summary>
        private SqlConnection conn1;
        private SqlConnection conn2;
        /// <summary>
        /// Passed by ref to each orchestration loader so it can record solution-wide figures across
        /// calls.
        /// </summary>
        private SolutionMetrics solutionMetrics = new SolutionMetrics();
        MetricsReportsHandler reportHandler = new MetricsReportsHandler();
        
        /// <summary>
        /// Stores the connections and the caller's SolutionHelper; the helper's lists should
        /// already be filled before loadProjectMetrics is called.
        /// </summary>
        public MetricsAndReportsProject(string typeName, SolutionHelper _solh, SqlConnection _conn1, SqlConnection _conn2)
        {
            conn1 = _conn1;
            conn2 = _conn2;
            assemblyexecutionpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            solh = new SolutionHelper();
            solh = _solh;
        }

        /// <summary>
        /// Returns the whole project report as HTML, or null if any step throws. filename is the
        /// project file, whose size is shown in the statistics. When fromSolutionReport is true,
        /// only the dependency trees are built and the per-artifact detail reports are skipped.
        /// </summary>
        public string loadProjectMetrics(string typeNameSelected, string filename, bool fromSolutionReport)
        {
            try
            {
                logInOutputWindow("loadProjectMetrics", "Load internal project metrics..." + typeNameSelected);
                // The builders are recreated on each call so that HTML from an earlier report does
                // not leak into this one.
                description = new StringBuilder();
                descriptionHeader = new StringBuilder();
                descriptionFooter = new StringBuilder();
                descriptionHeaderStatiistic = new StringBuilder();
                // Records whether a section was already written, so later sections open a new
                // table first.
                bool hasentry = false;
                var divstart1 = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
                var divend1 = "  </tr></table>";
                descriptionHeader.AppendLine(reportHandler.ReportTitle(reportHandler.addImageFromType(ArtifactType.Project ,true) + " Project: " + typeNameSelected));
                // FileInfo.Length throws for a missing file, which sends control to the catch and
                // makes the method return null.
                var fileLen = new System.IO.FileInfo(filename).Length;
                description.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addImageFromType(ArtifactType.Project, true) + "Project name: " + typeNameSelected));
                logInOutputWindow("loadProjectMetrics", "Load project metrics---Orchestration..." + "Project..." + typeNameSelected);
                // Items are selected by the project's short Name; each selected orchestration
                // becomes the top node of its own tree.
                var listSolutionItemsOrch = solh.listSolutionItems
                                           .Where(d => d.containProject.Name == typeNameSelected
                                                        && d.artType == ArtifactType.Orchestration).Distinct();
                if (listSolutionItemsOrch.Count() > 0)
                {
                    description.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addBold("Orchestrations: ")));
                    description.AppendLine("</table>");
                    hasentry = true;
                }
                foreach (ItemSolution itOrch in listSolutionItemsOrch)
                {
                    var item = itOrch;
                    var itemname = item.itemTypeName;
                    if (item.artType == ArtifactType.Schema)
                    {
                        itemname = item.itemTypeName;
                        itemname = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemname);
                    }
                    var newprojectname = item.containProject.Name;
                    description.AppendLine("<ul class=\"tree\">");
                    getAllArtifactInternalProjectDependencies(itemname, typeNameSelected, newprojectname, item.artType, true);
                    description.AppendLine("</li></ul>");
                }
                logInOutputWindow("loadProjectMetrics", "Load project metrics---Transformations..." + "Project..." + typeNameSelected);
                // Maps get a tree entry, but getAllArtifactInternalProjectDependencies does not
                // expand the children of a Map, so each map shows as a single node.
                var listSolutionItemsMap = solh.listSolutionItems
                                           .Where(d => d.containProject.Name == typeNameSelected
                                                       && d.artType == ArtifactType.Map).Distinct();
                if (listSolutionItemsMap.Count() > 0)
                {
                    if (hasentry)
                        description.AppendLine(divstart1);
                    description.AppendLine(reportHandler.ReportDetail(reportHandler.ReportHeaderDetail("Transformations: ")));
                    description.AppendLine("</table>");
                    hasentry = true;
                    foreach (ItemSolution itMap in listSolutionItemsMap)
                    {
                        var item = itMap;
                        var itemname = item.itemTypeName;
                        if (item.artType == ArtifactType.Schema)
                        {
                            itemname = item.itemTypeName;
                            itemname = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemname);
                        }
                        var newprojectname = item.containProject.Name;
                        description.AppendLine("<ul class=\"tree\">");
                        // The recursive call closes its own <li>, so only the outer <ul> is closed
                        // here.
                        getAllArtifactInternalProjectDependencies(itemname, typeNameSelected, newprojectname, item.artType, true);
                        description.AppendLine("</ul>");
                    }
                }
                logInOutputWindow("loadProjectMetrics", "Load project metrics---Schemas..." + "Project..." + typeNameSelected);
                // Schema names go through
                // GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList before the tree is
                // built, so a root-node name such as A.B+Root can be matched to the solution item
                // A.B.
                var listSolutionItemsSche = solh.listSolutionItems
                                            .Where(d => d.containProject.Name == typeNameSelected
                                                        && d.artType == ArtifactType.Schema).Distinct();
                if (listSolutionItemsSche.Count() > 0)
                {
                    if (hasentry)
                        description.AppendLine(divstart1);
                    description.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addBold("Schemas: ")));
                    description.AppendLine("</table>");
                    hasentry = true;
                }
                foreach (ItemSolution itSche in listSolutionItemsSche)
                {
                    var item = itSche;
                    var itemname = item.itemTypeName;
                    if (item.artType == ArtifactType.Schema)
                    {
                        itemname = item.itemTypeName;
                        itemname = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemname);
                    }
                    var newprojectname = item.containProject.Name;
                    description.AppendLine("<ul class=\"tree\">");
                    getAllArtifactInternalProjectDependencies(itemname, typeNameSelected, newprojectname, item.artType, true);
                    description.AppendLine("</ul>");
                }
                logInOutputWindow("loadProjectMetrics", "Load project metrics---Pipelines..." + "Project..." + typeNameSelected);
                // Like maps, pipelines are not expanded by the recursive method and appear as
                // single nodes.
                var listSolutionItemsPipe = solh.listSolutionItems
                                            .Where(d => d.containProject.Name == typeNameSelected
                                                        && d.artType == ArtifactType.Pipeline).Distinct();
                if (listSolutionItemsPipe.Count() > 0)
                {
                    if (hasentry)
                        description.AppendLine(divstart1);
                    description.AppendLine(reportHandler.ReportHeaderDetail(reportHandler.addBold("Pipelines: ")));
                    description.AppendLine("</table>");
                }
                foreach (ItemSolution itPipe in listSolutionItemsPipe)
                {
                    var item = itPipe;
                    var itemname = item.itemTypeName;
                    if (item.artType == ArtifactType.Schema)
                    {
                        itemname = item.itemTypeName;
                        itemname = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemname);
                    }
                    var newprojectname = item.containProject.Name;
                    description.AppendLine("<ul class=\"tree\">");
                    getAllArtifactInternalProjectDependencies(itemname, typeNameSelected, newprojectname, item.artType, true);
                    description.AppendLine("</ul>");
                }
                description.AppendLine(divstart1);
                description.AppendLine(reportHandler.ReportDetail("&nbsp"));
                description.AppendLine(reportHandler.ReportTitle("Details:"));
                description.AppendLine(reportHandler.ReportDetail("&nbsp"));
                var tmppipereport = "";
                
                // The detail pass builds one loader per artifact, reads the artifact's first file
                // name, and appends that loader's HTML in the order orchestrations, maps, schemas,
                // pipelines.
                if (!fromSolutionReport)
                {
                    logInOutputWindow("loadProjectMetrics", "Load project report details---Orchestrations..." + "Project..." + typeNameSelected);
                    var listSolutionItemsOrchMetrics = solh.listSolutionItems
                                                      .Where(d => d.artType == ArtifactType.Orchestration && d.containProject.Name == typeNameSelected).Distinct();
                    foreach (var itOrchMetrics in listSolutionItemsOrchMetrics)
                    {
                        var item = itOrchMetrics;
                        var orchestration = new MetricsAndReportsOrchestration(item.projectItem.FileNames[0], conn1, conn2);
                        orchestration.solh = solh;
                        // The orchestration loader returns both its HTML and its complexity; the
                        // complexity is added to the project total.
                        var oss = orchestration.loadOrchestrationMetrics(item.itemTypeName, ref solutionMetrics);
                        complexity = complexity + oss.complexity;
                        description.AppendLine(oss.Htmlreport + "<br/>");
                    }
                    logInOutputWindow("loadProjectMetrics", "Load project report details---Transformations..." + "Project..." + typeNameSelected);
                    // A single by-ref accumulator is reused by the map, schema and pipeline
                    // loaders. After each call its current value is added to complexity, so the
                    // total depends on how loadArtifactMetrics updates it.
                    long xcomplexity = 0;
                    var listSolutionItemsMapMetrics = solh.listSolutionItems
                                                      .Where(d => d.artType == ArtifactType.Map && d.containProject.Name == typeNameSelected).Distinct();
                    foreach (var item in listSolutionItemsMapMetrics)
                    {
                        var maps = new MetricsAndReportsArtifacts(item.projectItem.FileNames[0], solh, conn1, conn2);
                        tmppipereport = maps.loadArtifactMetrics(item.itemTypeName, ArtifactType.Map, "Transform ", item.projectItem.FileNames[0], ref xcomplexity);
                        complexity = complexity + xcomplexity;
                        description.AppendLine(tmppipereport + "<br/>");
                    }
                    logInOutputWindow("loadProjectMetrics", "Load project report details---Schemas..." + "Project..." + typeNameSelected);
                    var listSolutionItemsScheMetrics = solh.listSolutionItems
                                                      .Where(d => d.artType == ArtifactType.Schema && d.containProject.Name == typeNameSelected).Distinct();
                    foreach (var item in listSolutionItemsScheMetrics)
                    {
                        var schemas = new MetricsAndReportsArtifacts(item.projectItem.FileNames[0], solh, conn1, conn2);
                        tmppipereport = schemas.loadArtifactMetrics(item.itemTypeName, ArtifactType.Schema, "Schema ", item.projectItem.FileNames[0], ref xcomplexity);
                        complexity = complexity + xcomplexity;
                        description.AppendLine(tmppipereport + "<br/>");
                    }
                    logInOutputWindow("loadProjectMetrics", "Load project report details---Pipelines..." + "Project..." + typeNameSelected);
                    var listSolutionItemsPipeMetrics = solh.listSolutionItems
                                                       .Where(d => d.artType == ArtifactType.Pipeline && d.containProject.Name == typeNameSelected).Distinct();
                    foreach (var item in listSolutionItemsPipeMetrics)
                    {
                        var pipeline = new MetricsAndReportsArtifacts(item.projectItem.FileNames[0], solh, conn1, conn2);
                        tmppipereport = pipeline.loadArtifactMetrics(item.itemTypeName, ArtifactType.Pipeline, "Pipeline ", item.projectItem.FileNames[0], ref xcomplexity);
                        complexity = complexity + xcomplexity;
                        description.AppendLine(tmppipereport + "<br/>");
                    }
                }
                descriptionFooter = new StringBuilder();
                descriptionFooter.AppendLine("</p>");
                descriptionHeaderStatiistic = new StringBuilder();
                // complexity and globalCost already include what HTMLGetHyperlinkFileArtifatc
                // added while the trees were built, as well as the detail loaders' figures.
                descriptionHeaderStatiistic.AppendLine(reportHandler.ReportStatistic("Statistics: <br/> Average complexity: " + complexity.ToString()));
                descriptionHeaderStatiistic.AppendLine(reportHandler.ReportStatistic("<br/>File size: " + GlobalHelper.GetFileSize(filename).ToString() + " Kb"));
                descriptionHeaderStatiistic.AppendLine(reportHandler.ReportStatistic("<br/>(AGC )Average global cost: " + globalCost.ToString() + " Kb"));
                // Removes empty <ul> pairs. AppendLine ends lines with Environment.NewLine, so
                // both the CRLF and the LF form are matched.
                description = description.Replace("<ul>\r\n</ul>", "").Replace("<ul>\n</ul>", "");
                // Final order: opening table, title, statistics, body, footer, closing table.
                string t = divstart1 + descriptionHeader?.ToString() + descriptionHeaderStatiistic?.ToString() + description?.ToString() + descriptionFooter?.ToString() + divend1;
                return t;
            }
            catch (Exception ex)
            {
                // The error is both logged and sent to the verbose output; callers must handle the
                // null return.
                LoggerHelper.Error(LoggingArea.Metrics,"MetricsAndReportsProject.loadProjectMetrics:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsProject.loadProjectMetrics", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Adds a 12-hour time stamp with microsecond fractions, for example 03.14.07.123456, so
        /// the steps of a long report can be timed from the output.
        /// </summary>
        private void logInOutputWindow(string function, string message)
        {
             GlobalHelper.VerboseMessage(function , message + "..." + System.DateTime.Now.ToString("hh.mm.ss.ffffff"));
        }

        /// <summary>
        /// Writes one node of a dependency tree into description, then recurses into the node's
        /// children from listitemHierarchy, matching on itemTNFather. projectname is the project of
        /// the parent node. When newprojectname is a different, non-empty name, a project header
        /// line is written first, and projectname takes the new value for the children below. Any
        /// exception is logged and ends only this branch; tags that were already opened stay open.
        /// </summary>
        private void getAllArtifactInternalProjectDependencies(string itemname, string projectname, string newprojectname, ArtifactType itemtype, bool isTopNode)
        {
            try
            {
                if (projectname != newprojectname && newprojectname.Length > 0)
                {
                    projectname = newprojectname;
                    // Project items are matched on FullName here, and the first non-empty FullName
                    // becomes the link target of the project header.
                    var projectItemSolution = solh.listSolutionItems.Where(d => d.containProject.FullName == newprojectname).Distinct();
                    string projectPath = "";
                    foreach (ItemSolution projitem in projectItemSolution)
                    {
                        var k = projitem;
                        projectPath = k.containProject.FullName;
                        if (projectPath.Length > 0)
                            break;
                    }
                    var overflowurlorch = "<a href=\"" + projectPath + "#\">" + reportHandler.addImage("OpenArt") + "</a>";
                    // Nesting level 0 means setDescription adds no bullet image.
                    description.AppendLine(reportHandler.ReportDetail(setDescription(reportHandler.addImageFromType(ArtifactType.Project, false) + "Project:  " + newprojectname + overflowurlorch, 0)));
                }
                string itemtypen = itemname;
                if (itemtype == ArtifactType.Schema)
                {
                    itemtypen = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemtypen);
                }
                // Children are looked up by the resolved schema name, so a root-node form of the
                // name still finds the entries recorded under the schema item.
                var listofitems = solh.listitemHierarchy
                                  .Where(d => d.itemTNFather == itemtypen).Distinct();
                if (isTopNode)
                {
                    description.AppendLine("<li>");
                    description.AppendLine(itemname + " " + HTMLGetHyperlinkFileArtifatc(itemname, false));
                    if (listofitems.Count() > 0)
                    {
                        description.AppendLine("<ul>");
                    }
                }
                else
                {
                    description.AppendLine("<li>");
                    description.AppendLine(itemname + " " + HTMLGetHyperlinkFileArtifatc(itemname, false));
                    description.AppendLine("</li>");
                }
                // Children of a Map or Pipeline are never visited, which keeps those nodes as
                // leaves.
                if (itemtype != ArtifactType.Map && itemtype != ArtifactType.Pipeline)
                {
                    foreach (ItemHierarchy item in listofitems)
                    {
                        var it = item;
                        var itemname2 = it.itemTNChild;
                        if (it.itemTNChildType == ArtifactType.Schema)
                        {
                            itemname2 = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemname2);
                        }
                        // A child's project is taken from the first solution item with the same
                        // type name. If no item matches, the name stays empty and no project
                        // header is written for that child.
                        var sol = solh.listSolutionItems
                           .Where(d => d.itemTypeName == itemname2).Distinct();
                        string peoojectname2 = "";
                        foreach (ItemSolution lk in sol)
                        {
                            var kk = lk;
                            peoojectname2 = kk.containProject.Name;
                            if (peoojectname2.Length > 0)
                                break;
                        }
                        // A child of the same artifact type as its parent recurses as a top node,
                        // nesting its own children inside its <li>. A child of another type is
                        // written as a closed <li>. Its own children are still visited, but they
                        // are appended after that </li> without a <ul>, so they show as siblings.
                        if (it.itemTNChildType == itemtype)
                        {
                            getAllArtifactInternalProjectDependencies(itemname2, projectname, peoojectname2, it.itemTNChildType, true);
                        }
                        else
                            getAllArtifactInternalProjectDependencies(itemname2, projectname, peoojectname2, it.itemTNChildType, false);
                    }
                }
                if (isTopNode)
                {
                    if (listofitems.Count() > 0)
                    {
                        description.AppendLine("</ul>");
                    }
                    description.AppendLine("</li>");
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsProject.getAllArtifactInternalProjectDependencies:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsProject.getAllArtifactInternalProjectDependencies", ex.Message);
            }
        }
        /// <summary>
        /// Maps a schema type name to the type name of a solution item. First '+' becomes '.'. If
        /// an item has exactly that name, the name is returned unchanged. Otherwise the last dotted
        /// segment is dropped and tried again, for example A.B.Root becomes A.B. If neither
        /// matches, the converted input is returned. typname must not be null, because the '+'
        /// check runs outside the try.
        /// </summary>
        private string GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(string typname)
        {
            // The > 0 test means a '+' at position 0 is left in place.
            if (typname.IndexOf('+') > 0) typname = typname.Replace("+", ".");
            string tmptypname = "";
            try
            {
                if (typname.Length > 0)
                {
                    var sol = solh.listSolutionItems
                              .Where(d => d.itemTypeName == typname)
                              .Select(d => d.itemTypeName);
                    foreach (string typ in sol)
                    {
                        tmptypname = typ.ToString();
                        if (tmptypname.Length > 0)
                            break;
                    }
                    if (tmptypname.Length == 0)
                    {
                        // A name with no '.' gives LastIndexOf -1, so Substring throws. The catch
                        // logs it, and the converted input is returned.
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        var solnew = solh.listSolutionItems
                              .Where(d => d.itemTypeName == newtypname)
                              .Select(d => d.itemTypeName);
                        foreach (string typ in solnew)
                        {
                            tmptypname = typ.ToString();
                            if (tmptypname.Length > 0)
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsProject.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList:" + ex.Message);
            }
            return tmptypname.Length > 0 ? tmptypname : typname;
        }
        /// <summary>
        /// Same lookup as the solution-list version, but it matches itemTNChild in the hierarchy
        /// list and does not convert '+'.
        /// </summary>
        private string GetRealSchemaTypeNameFromSchemaWithRootNodeInHierarchyList(string typname)
        {
             string tmptypname = "";
             try
             {
                 if (typname.Length > 0)
                 {
                     var sol = solh.listitemHierarchy
                               .Where(d => d.itemTNChild == typname)
                               .Select(d => d.itemTNChild);
                     foreach (string typ in sol)
                     {
                         tmptypname = typ.ToString();
                         if (tmptypname.Length > 0)
                             break;
                     }
                     if (tmptypname.Length == 0)
                     {
                         var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                         var solnew = solh.listitemHierarchy
                               .Where(d => d.itemTNChild == newtypname)
                               .Select(d => d.itemTNChild);
                         foreach (string typ in solnew)
                         {
                             tmptypname = typ.ToString();
                             if (tmptypname.Length > 0)
                                 break;
                         }
                     }
                 }
             }
             catch (Exception ex)
             {
                 LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsProject.GetRealSchemaTypeNameFromSchemaWithRootNodeInHierarchyList:" + ex.Message);
             }
             return (tmptypname.Length > 0) ? tmptypname : typname;
         }
        
        /// <summary>
        /// True when any hierarchy entry whose child name contains the resolved schema name, as a
        /// substring, has orchestration as its father. It returns false on no match or on an
        /// exception.
        /// </summary>
        private bool CheckIfSchemaIsReallyInOrchestration(string _typeNameSelected, string orchestration)
        {
            bool retv = false;
            string typeNameSelected;
            try
            {
                typeNameSelected = GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(_typeNameSelected);
                var sol = solh.listitemHierarchy
                          .Where(d => d.itemTNChild.Contains(typeNameSelected))
                          .Select(d => d.itemTNFather);
                string tmpschname = "";
                foreach (string typ in sol)
                {
                    tmpschname = typ.ToString();
                    if (orchestration == tmpschname)
                    {
                       retv = true;
                       break;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsProject.CheckIfSchemaIsReallyInOrchestration:" + ex.Message);
            }
            return retv;
        }

        /// <summary>
        /// Wraps uri in a link shown as the "Folder" image.
        /// </summary>
        private string HTMLGetHyperlinkClipboard(string uri)
        {
            var clipboard = "<a href=\"" + uri + "\">" + reportHandler.addImage("Folder") + "</a>";
            return clipboard;
        }
        /// <summary>
        /// Builds the "open" link, size and map metrics for the artifact named typname. It takes
        /// the artifact's file from the second entry of FileNames on the first matching solution
        /// item. It returns an empty string for an empty name, when no file is found, or when
        /// something throws. Each successful call adds the file size to globalCost and the metrics
        /// complexity to complexity, so every node rendered in a tree raises both totals.
        /// </summary>
        private string HTMLGetHyperlinkFileArtifatc(string typname, bool isschema)
        {
            try
            {
                string tmpprojfilename = "";
                string overflowurl = "";
                long complexity2;
                if (typname.Length == 0)
                    return "";
                // For schemas, a failed exact match falls back to the name without its last dotted
                // segment, in the same way as
                // GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList.
                if (isschema && typname.Length > 0)
                {
                    var sol = solh.listSolutionItems
                              .Where(d => d.itemTypeName == typname)
                              .Select(d => d.projectItem.FileNames[1]);
                    foreach (string proj in sol)
                    {
                        tmpprojfilename = proj.ToString();
                        if (tmpprojfilename.Length > 0)
                            break;
                    }
                    if (tmpprojfilename.Length == 0)
                    {
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        var sol2 = solh.listSolutionItems
                                   .Where(d => d.itemTypeName == newtypname)
                                   .Select(d => d.projectItem.FileNames[1]);
                        foreach (string proj in sol2)
                        {
                            tmpprojfilename = proj.ToString();
                            if (tmpprojfilename.Length > 0)
                                break;
                        }
                    }
                }
                else
                {
                    var sol = solh.listSolutionItems
                              .Where(d => d.itemTypeName == typname)
                              .Select(d => d.projectItem.FileNames[1]);
                    foreach (string proj in sol)
                    {
                        tmpprojfilename = proj.ToString();
                        if (tmpprojfilename.Length > 0)
                            break;
                    }
                }
                if (tmpprojfilename.Length > 0)
                    overflowurl = "<a href=\"" + tmpprojfilename + "#\">" + reportHandler.addImage("OpenArt") + "</a>";
                else
                    return "";
                globalCost = globalCost + GlobalHelper.GetFileSize(tmpprojfilename);
                // complexity2 is reset before the by-ref call, so only this file's metrics are
                // added to complexity.
                complexity2 = 0;
                overflowurl = overflowurl + " Size: " + reportHandler.addBold(GlobalHelper.GetFileSize(tmpprojfilename).ToString() + " Kb " + solh.GetHTMLMapMetrics(tmpprojfilename, ref complexity2));
                complexity = complexity + complexity2;
                return overflowurl;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "MetricsAndReportsProject.HTMLGetHyperlinkFileArtifatc:" + ex.Message);
                GlobalHelper.VerboseMessage("MetricsAndReportsProject.HTMLGetHyperlinkFileArtifatc", ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns text with a line break. When innestednode is above 0, it is prefixed by a bullet
        /// image whose indent starts at 8 and doubles once per level: level 1 gives 16, level 2
        /// gives 32, level 3 gives 64. A large level overflows int.
        /// </summary>
        public string setDescription(string text, int innestednode)
        {
            string bullet="";
            int tabs=8;
            for (var i=0;i<innestednode;i++)
                tabs=tabs+tabs;
            bullet = innestednode> 0 ? reportHandler.addImagebullet("bullet",tabs): bullet;
            return bullet + text + "<br />";
        }
    }
}
