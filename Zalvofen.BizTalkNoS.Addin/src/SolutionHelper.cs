/*
 * Walks a Visual Studio solution explorer tree of EnvDTE UIHierarchyItem nodes and, for each
 * project file whose extension marks it as an orchestration, schema, map or pipeline, uses
 * ArtifactsHelper to read the artifact's type name and the type names it depends on. Type names
 * are collected in listSolutionItems and parent-child pairs in listitemHierarchy, and wirtefile
 * can dump both lists to CSV files. Collapsed nodes are expanded while they are read and collapsed
 * again afterwards. Other members expand, collapse or select tree nodes, open artifact files
 * through the DTE object passed in via appObject, and count functoids and links in map files. Most
 * methods log exceptions through LoggerHelper and swallow them, so callers get an empty string,
 * false, or ref values left unchanged instead of an error.
 */
using EnvDTE;
using EnvDTE80;
using Zalvofen.BizTalkNoS.EntityObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class SolutionHelper
    {
        /// <summary>
        /// One entry per item passed to LoadArtifactTypeName. The methods here only append to it,
        /// so loading the same tree twice leaves duplicate entries.
        /// </summary>
        public List<ItemSolution> listSolutionItems;
        /// <summary>
        /// Edges from a parent artifact's type name to each type name found inside its file, filled
        /// by LoadInternalArtifactTypeNameDependencies.
        /// </summary>
        public List<ItemHierarchy> listitemHierarchy;
        /// <summary>
        /// Tree nodes whose artifact returned a non-blank type name during LoadSolutionProject;
        /// nodes with a blank name are left out.
        /// </summary>
        public List<UIHierarchyItem> listProjectItems = new List<UIHierarchyItem>();
        public List<UIHierarchyItem> itemExpanded = new List<UIHierarchyItem>();
        private EnvDTE80.DTE2 applicationObject;

        /// <summary>
        /// Write-only. It must be set before openartifact is called, because that method reaches
        /// the IDE only through this object; while it is unset, the call is caught, logged and
        /// returns false.
        /// </summary>
        public EnvDTE80.DTE2 appObject
        {
            set { this.applicationObject = value; }
        }
        private ArtifactsHelper artifactsHelper;

        public SolutionHelper()
        {
            listSolutionItems = new List<ItemSolution>();
            listitemHierarchy = new List<ItemHierarchy>();
            artifactsHelper = new ArtifactsHelper();
        }

        /// <summary>
        /// Recursive depth-first walk. Each child that is collapsed is expanded before it is read,
        /// its subtree is processed, and then it is collapsed again, so the visible tree ends up as
        /// it was before the call. Failures on one item are logged and the walk moves on to the
        /// next sibling and to the item's children.
        /// </summary>
        public void LoadSolutionProject(UIHierarchyItem uIHierarchyItem, ref bool probablynnedtobecompiled)
        {
            foreach (UIHierarchyItem innerItem in uIHierarchyItem.UIHierarchyItems)
            {
                // Remembers whether the node must be collapsed again at the end of this iteration;
                // it is set to false only when this loop expanded the node itself.
                Boolean isexpandedbeforereading = true;
                if (innerItem.UIHierarchyItems.Expanded == false) { expandItems(innerItem); isexpandedbeforereading = false; }
                ProjectItem projItem = innerItem.Object as ProjectItem;
                if (projItem != null)
                {
                    try
                    {
                        // EnvDTE file-name indexes start at 1, so this reads the item's first
                        // (usually only) file path.
                        string filename = projItem.get_FileNames(1);
                        if (filename != null)
                        {
                            ArtifactType type = getArtifactType(filename);
                            if (type == ArtifactType.orch
                                || type == ArtifactType.schema
                                || type == ArtifactType.map
                                || type == ArtifactType.pipeline)
                            {
                                // Records an ItemSolution for the file and returns its type name,
                                // or an empty string if reading failed.
                                string typename = LoadArtifactTypeName(projItem, innerItem, filename);
                                // Dependencies are only read for artifacts whose type name was
                                // found; a blank result still leaves the ItemSolution entry that
                                // LoadArtifactTypeName already added.
                                if (typename.Trim().Length > 0)
                                {
                                    LoadInternalArtifactTypeNameDependencies(projItem, getArtifactType(filename), typename, filename);
                                    listProjectItems.Add(innerItem);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Info(LoggingArea.General, "SolutionHelper.LoadSolutionProject : " + ex.Message);
                    }
                }
                // Recursion happens while this node is still expanded, before it is collapsed
                // again just below.
                if (innerItem.UIHierarchyItems.Count > 0)
                    LoadSolutionProject(innerItem, ref probablynnedtobecompiled);
                // Collapsing only after the subtree has been walked keeps every child visible
                // while it is being read.
                if (isexpandedbeforereading == false) { collapsedItems(innerItem); }
            }
        }

        /// <summary>
        /// Expands the given node and every descendant that has children, and leaves them all
        /// expanded. Each recursive call has its own catch, so a failure deep in the tree is logged
        /// there and the parent keeps looping over its remaining children.
        /// </summary>
        public void ExpandSolutionProject(UIHierarchyItem uIHierarchyItem)
        {
            try
            {
                if (uIHierarchyItem.UIHierarchyItems.Expanded == false)
                {
                    uIHierarchyItem.UIHierarchyItems.Expanded = true;
                }

                foreach (UIHierarchyItem innerItem in uIHierarchyItem.UIHierarchyItems)
                {
                    if (innerItem.UIHierarchyItems.Expanded == false)
                    {
                        innerItem.UIHierarchyItems.Expanded = true;
                    }

                    if (innerItem.UIHierarchyItems.Count > 0)
                        ExpandSolutionProject(innerItem);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "SolutionHelper.ExpandSolutionProject : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the type name for a file path without recording anything. For an extension
        /// outside the four artifact kinds, or when ArtifactsHelper throws, the result is the empty
        /// string set at the start.
        /// </summary>
        public string LoadArtifactTypeNameFromFile(string filename)
        {
            string typename = "";
            try
            {
                ArtifactType type = getArtifactType(filename);
                switch (type)
                {
                    case ArtifactType.orch:
                        typename = artifactsHelper.LoadOrchTypeName(filename);

                        break;
                    case ArtifactType.map:
                        typename = artifactsHelper.LoadTypeNameForMap(filename);
                        break;
                    case ArtifactType.pipeline:
                        typename = artifactsHelper.LoadTypeNameForPipeline(filename);
                        break;
                    case ArtifactType.schema:
                        typename = artifactsHelper.LoadTypeNameForSchema(filename);
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Artifact, "SolutionHelper.LoadArtifactTypeNameFromFile:" + ex.Message);
            }
            return typename;
        }

        /// <summary>
        /// Wraps the item and its tree node in an ItemSolution, fills in the type name, artifact
        /// kind and containing project for the file's kind, and appends it to listSolutionItems. If
        /// the extension matches no case, the entry is still appended with only the item and node
        /// set.
        /// </summary>
        public string LoadArtifactTypeName(ProjectItem prjitem, UIHierarchyItem uIHierarchyItem, string filename)
        {
            try
            {
                ItemSolution itemsol = new ItemSolution();
                itemsol.projectItem = prjitem;
                itemsol.uIHierarchyItem = uIHierarchyItem;

                ArtifactType type = getArtifactType(filename);
                switch (type)
                {
                    case ArtifactType.orch:
                        itemsol.itemTypeName = artifactsHelper.LoadOrchTypeName(filename);
                        itemsol.artType = type;
                        itemsol.containProject = prjitem.ContainingProject;

                        break;
                    case ArtifactType.map:
                        itemsol.itemTypeName = artifactsHelper.LoadTypeNameForMap(filename);
                        itemsol.artType = type;
                        itemsol.containProject = prjitem.ContainingProject;
                        break;
                    case ArtifactType.pipeline:
                        itemsol.itemTypeName = artifactsHelper.LoadTypeNameForPipeline(filename);
                        itemsol.artType = type;
                        itemsol.containProject = prjitem.ContainingProject;
                        break;
                    case ArtifactType.schema:
                        itemsol.itemTypeName = artifactsHelper.LoadTypeNameForSchema(filename);
                        itemsol.artType = type;
                        itemsol.containProject = prjitem.ContainingProject;
                        break;
                }

                // The entry is added only after reading succeeded; an exception in ArtifactsHelper
                // skips this line, so nothing is recorded and the catch returns an empty string.
                listSolutionItems.Add(itemsol);

                return itemsol.itemTypeName;

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Artifact, "SolutionHelper.LoadArtifactTypeName:" + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Parses the artifact file for the type names it refers to and adds one ItemHierarchy edge
        /// per finding, from typeNameFather to the found name. Orchestrations produce schema, map
        /// and orchestration children. Maps and schemas both use
        /// LoadInternalTypeNamesFromSchemaAndMap, and pipelines use their own reader; for all
        /// three, every child is tagged as a schema.
        /// </summary>
        private void LoadInternalArtifactTypeNameDependencies(ProjectItem prjitem, ArtifactType artifactTypeFather, string typeNameFather, string filename)
        {
            try
            {
                List<string> findings = new List<string>();
                // The switch is driven by the file's extension again, while artifactTypeFather is
                // copied unchanged into each edge as the parent's kind.
                switch (getArtifactType(filename))
                {
                    case ArtifactType.orch:
                        findings = artifactsHelper.LoadInternaSchemasTypeNameFromOrch(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.schema;
                            ih.itemHierarchyobj = ih;
                            listitemHierarchy.Add(ih);
                        }

                        // findings is replaced by each lookup in turn, so the three loops each see
                        // only their own result list.
                        findings = artifactsHelper.LoadInternaMapsTypeNameFromOrch(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.map;
                            listitemHierarchy.Add(ih);
                        }

                        findings = artifactsHelper.LoadInternaOrchestrationTypeNameFromOrch(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.orch;
                            listitemHierarchy.Add(ih);
                        }
                        break;
                    case ArtifactType.map:
                        findings = artifactsHelper.LoadInternalTypeNamesFromSchemaAndMap(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.schema;
                            listitemHierarchy.Add(ih);
                        }
                        break;
                    case ArtifactType.pipeline:
                        findings = artifactsHelper.LoadInternalTypeNamesFromPipeline(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.schema;
                            listitemHierarchy.Add(ih);
                        }
                        break;
                    case ArtifactType.schema:
                        findings = artifactsHelper.LoadInternalTypeNamesFromSchemaAndMap(filename);
                        foreach (string tn in findings)
                        {
                            ItemHierarchy ih = new ItemHierarchy();
                            ih.itemTNFather = typeNameFather;
                            ih.itemTNFatherType = artifactTypeFather;
                            ih.itemTNChild = tn;
                            ih.itemTNChildType = ArtifactType.schema;
                            listitemHierarchy.Add(ih);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception part-way through leaves the edges already added in
                // listitemHierarchy; the remaining lookups for this file are skipped.
                LoggerHelper.Error(LoggingArea.Artifact, "SolutionHelper.LoadInternalArtifactTypeNameDependencies:" + ex.Message);
            }
        }

        /// <summary>
        /// Maps a file extension to an artifact kind regardless of case. For example, "Order.Btm"
        /// gives ".Btm", then "Btm", then "BTM", which is a map. A name with no extension gives an
        /// empty string and undef. A null name makes Path.GetExtension return null, so Replace
        /// throws; the callers here check for null first.
        /// </summary>
        public ArtifactType getArtifactType(string filename)
        {
            ArtifactType type = ArtifactType.undef;
            string sType = Path.GetExtension(filename).Replace(".", "").ToUpper();
            switch (sType)
            {
                case "ODX":
                    type = ArtifactType.orch;
                    break;
                case "XSD":
                    type = ArtifactType.schema;
                    break;
                case "BTM":
                    type = ArtifactType.map;
                    break;
                case "BTP":
                    type = ArtifactType.pipeline;
                    break;
                default:
                    type = ArtifactType.undef;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Alternative extension mapping: .xslt counts as a map, both .btp and .xml count as
        /// pipelines, and .btm is not recognised, so for example "Flow.xml" gives pipeline and
        /// "Order.btm" gives undef.
        /// </summary>
        public ArtifactType getReportsArtifactType(string filename)
        {
            ArtifactType type = ArtifactType.undef;
            string sType = Path.GetExtension(filename).Replace(".", "").ToUpper();
            switch (sType)
            {
                case "ODX":
                    type = ArtifactType.orch;
                    break;
                case "XSD":
                    type = ArtifactType.schema;
                    break;
                case "XSLT":
                    type = ArtifactType.map;
                    break;
                case "BTP":
                    type = ArtifactType.pipeline;
                    break;
                case "XML":
                    type = ArtifactType.pipeline;
                    break;
                default:
                    type = ArtifactType.undef;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Opens the file in its primary view in the IDE for any of the four artifact kinds and
        /// returns true. For undef, nothing is opened and the result stays false; it is also false
        /// when OpenFile throws.
        /// </summary>
        public bool openartifact(string filename, ArtifactType type)
        {
            bool result = false;
            try
            {
                switch (type)
                {
                    case ArtifactType.orch:
                        applicationObject.DTE.ItemOperations.OpenFile(filename , EnvDTE.Constants.vsViewKindPrimary);
                        result = true;
                        break;
                    case ArtifactType.map:
                        applicationObject.DTE.ItemOperations.OpenFile(filename, EnvDTE.Constants.vsViewKindPrimary);
                        result = true;
                        break;
                    case ArtifactType.schema:
                        applicationObject.DTE.ItemOperations.OpenFile(filename, EnvDTE.Constants.vsViewKindPrimary);
                        result = true;
                        break;
                    case ArtifactType.pipeline:
                        applicationObject.DTE.ItemOperations.OpenFile(filename, EnvDTE.Constants.vsViewKindPrimary);
                        result = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.openartifact : " + ex.Message);
            }

            return result;
        }



        /// <summary>
        /// Writes two comma-separated files into the folder of the running assembly, overwriting
        /// them. The first has one line per item (project name, artifact kind, type name, project
        /// item name, tree node name); the second has one parent,child line per edge.
        /// </summary>
        public void wirtefile(List<ItemSolution> sol, List<ItemHierarchy> uieh)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                StringBuilder sb1 = new StringBuilder();

                foreach (ItemSolution iSol in sol)
                {
                    sb.AppendLine(iSol.containProject.Name + "," + iSol.artType.ToString() + "," + iSol.itemTypeName + "," + iSol.projectItem.Name + "," + iSol.uIHierarchyItem.Name);
                }

                // The output goes next to the assembly's own DLL instead of into the solution
                // folder.
                string stdllpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                File.WriteAllText(stdllpath + "\\solutionitems.csv", sb.ToString());

                foreach (ItemHierarchy ihier in uieh)
                {
                    sb1.AppendLine(ihier.itemTNFather + "," + ihier.itemTNChild);
                }

                // The hierarchy file is written only after the items file. An exception while
                // building the first file writes neither file, while one during the second loop
                // leaves only the items file updated.
                File.WriteAllText(stdllpath + "\\solutionitemsHierarchy.csv", sb1.ToString());
            }
            catch (Exception e)
            {
                LoggerHelper.Error(LoggingArea.General, "SolutionHelper.wirtefile:" + e.Message);
            }
        }

        /// <summary>
        /// Returns null when the node wraps something other than a Project, such as a file or the
        /// solution.
        /// </summary>
        public Project GetRealProject(UIHierarchyItem uIHierarchyItem)
        {
            Project project = uIHierarchyItem.Object as Project;
            return project;
        }

        /// <summary>
        /// Returns null when the node wraps something other than a ProjectItem, for example a
        /// project node.
        /// </summary>
        public ProjectItem GetRealProjectItem(UIHierarchyItem uIHierarchyItem)
        {
            ProjectItem projectItem = uIHierarchyItem.Object as ProjectItem;
            return projectItem;
        }

        /// <summary>
        /// Expands every descendant and, once per visited child, runs the solution explorer's
        /// default action, which acts on the current selection and not on the child itself. A
        /// failure is logged and stops the loop only at the level where it happened.
        /// </summary>
        public void ExpandSol(UIHierarchyItem item, ref UIHierarchy solutionExplorer)
        {
            try
            {
                foreach (UIHierarchyItem childItem in item.UIHierarchyItems)
                {
                    childItem.UIHierarchyItems.Expanded = true;
                    solutionExplorer.DoDefaultAction();
                    if (childItem.UIHierarchyItems.Count > 0)
                    {
                        ExpandSol(childItem, ref solutionExplorer);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "SolutionHelper.ExpandSol:" + ex.Message);
            }
        }

        /// <summary>
        /// Pre-order walk that toggles the selection of each node, the given root included, and
        /// then expands it. Each node is visited once, so every node in the subtree ends up with
        /// its selection state reversed.
        /// </summary>
        public void newExpandSol(UIHierarchyItem item, ref UIHierarchy solutionExplorer)
        {
            try
            {
                item.Select(vsUISelectionType.vsUISelectionTypeToggle);
                item.UIHierarchyItems.Expanded = true;
                if (item.UIHierarchyItems.Count > 0)
                {
                    foreach (UIHierarchyItem childItem in item.UIHierarchyItems)
                    {
                        newExpandSol(childItem, ref solutionExplorer);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "SolutionHelper.newExpandSol:" + ex.Message);
            }
        }

        /// <summary>
        /// Makes sure the node is expanded and selected. Because the first block leaves the node
        /// expanded, the second block also runs: a collapsed node is expanded, selected, then
        /// collapsed, expanded and selected again, and an expanded node goes through only the
        /// collapse, re-expand and select steps.
        /// </summary>
        public void newExpandNode(ref UIHierarchyItem innerIt, ref UIHierarchy solutionExplorer)
        {
            try
            {
                if (innerIt.UIHierarchyItems.Expanded == false)
                {
                    innerIt.UIHierarchyItems.Expanded = true;
                    innerIt.Select(vsUISelectionType.vsUISelectionTypeSelect);
                }
                if (innerIt.UIHierarchyItems.Expanded)
                {
                    innerIt.UIHierarchyItems.Expanded = false;
                    innerIt.UIHierarchyItems.Expanded = true;
                    innerIt.Select(vsUISelectionType.vsUISelectionTypeSelect);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "SolutionHelper.newExpandNode:" + ex.Message);
            }
        }

        /// <summary>
        /// Post-order collapse: the deepest nodes with children are collapsed first, then their
        /// parents. Leaf nodes and the item passed in are left as they are. A node that still
        /// reports itself as expanded after the collapse is selected.
        /// </summary>
        public void CollapseSol(UIHierarchyItem item, ref UIHierarchy solutionExplorer)
        {
            try
            {
                foreach (UIHierarchyItem childItem in item.UIHierarchyItems)
                {
                    if (childItem.UIHierarchyItems.Count > 0)
                    {
                        CollapseSol(childItem, ref solutionExplorer);

                        if (childItem.UIHierarchyItems.Count > 0)
                        {
                            childItem.UIHierarchyItems.Expanded = false;
                            if (childItem.UIHierarchyItems.Expanded)
                            {
                                childItem.Select(vsUISelectionType.vsUISelectionTypeSelect);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "SolutionHelper.CollapseSol:" + ex.Message);
            }
        }

        /// <summary>
        /// Expands the node only when it wraps a project file of one of the four artifact kinds;
        /// other nodes, and items with no file name, are left untouched.
        /// </summary>
        public void expandItemsIfPrjfile(UIHierarchyItem uIHierarchyItem)
        {
            ProjectItem projItem = uIHierarchyItem.Object as ProjectItem;

            if (projItem != null)
            {
                try
                {
                    string filename = projItem.get_FileNames(1);
                    if (filename != null)
                    {
                        ArtifactType type = getArtifactType(filename);
                        if (type == ArtifactType.orch
                            || type == ArtifactType.schema
                            || type == ArtifactType.map
                            || type == ArtifactType.pipeline)
                        {
                            uIHierarchyItem.UIHierarchyItems.Expanded = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoggerHelper.Error(LoggingArea.General, "SolutionHelper.expandItemsIfPrjfile:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Does nothing if the node is already expanded, so repeated calls are harmless.
        /// </summary>
        public void expandItems(UIHierarchyItem uIHierarchyItem)
        {
            // Check if the project is not expanded then 
            // expand the project
            if (uIHierarchyItem.UIHierarchyItems.Expanded == false)
            {
                uIHierarchyItem.UIHierarchyItems.Expanded = true;
            }
        }

        /// <summary>
        /// Does nothing if the node is already collapsed, so it can be called on any node.
        /// </summary>
        public void collapsedItems(UIHierarchyItem uIHierarchyItem)
        {
            // Check if the project is expanded then 
            // collapse the project
            if (uIHierarchyItem.UIHierarchyItems.Expanded == true)
            {
                uIHierarchyItem.UIHierarchyItems.Expanded = false;
            }
        }

        /// <summary>
        /// Expands and selects the node and runs the explorer's default action on the selection,
        /// then repeats this for each child that has children. There is no catch here, so
        /// exceptions reach the caller.
        /// </summary>
        public void ExpandSolution(UIHierarchyItem uIHierarchyItem, ref UIHierarchy solutionExplorer)
        {
            uIHierarchyItem.UIHierarchyItems.Expanded = true;
            uIHierarchyItem.Select(vsUISelectionType.vsUISelectionTypeSelect);
            solutionExplorer.DoDefaultAction();

            //  Iterate through the items in the project
            foreach (UIHierarchyItem innerItem in uIHierarchyItem.UIHierarchyItems)
            {
                if (innerItem.UIHierarchyItems.Count > 0)
                {
                    uIHierarchyItem.UIHierarchyItems.Expanded = true;
                    ExpandSolution(innerItem, ref solutionExplorer);
                }
            }
        }

        /// <summary>
        /// Collapses the node before walking its children, then recurses into each child that has
        /// children of its own.
        /// </summary>
        public void CollapseSolution(UIHierarchyItem uIHierarchyItem)
        {
            collapsedItems(uIHierarchyItem);



            foreach (UIHierarchyItem innerItem in uIHierarchyItem.UIHierarchyItems)
            {
                if (innerItem.UIHierarchyItems.Count > 0)
                    CollapseSolution(innerItem);
                else
                    collapsedItems(uIHierarchyItem);
            }
        }

        /// <summary>
        /// Counts Functoid and Link elements at any depth in a map file and returns an HTML
        /// fragment with both counts in bold. incomplexity is set to ten times the sum; for
        /// example, 4 functoids and 6 links give 100 and " Functoids: &lt;b&gt;4&lt;/b&gt; Links:
        /// &lt;b&gt;6&lt;/b&gt;". For non-map files or read errors, it returns an empty string and
        /// leaves incomplexity unchanged.
        /// </summary>
        public string GetHTMLMapMetrics(string fileName, ref long incomplexity)
        {
            try
            {
                if (getArtifactType(fileName) == ArtifactType.map)
                {
                    string sXml = "";
                    XmlNamespaceManager manager;
                    System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();

                    sXml = System.IO.File.ReadAllText(fileName);
                    xDoc.LoadXml(sXml);

                    manager = new XmlNamespaceManager(xDoc.NameTable);
                    manager.AddNamespace("map", @"http://schemas.microsoft.com/BizTalk/2003/DesignerData");

                    XmlNodeList functoidsList = xDoc.SelectNodes(".//Functoid", manager);

                    XmlNodeList linksList = xDoc.SelectNodes(".//Link", manager);

                    // The counts are cast to long before multiplying, so the product is computed
                    // in 64-bit arithmetic.
                    incomplexity = ((long)functoidsList.Count * (long)10) + ((long)linksList.Count * (long)10);

                    return " Functoids: " + addBold(functoidsList.Count.ToString()) + " Links: " + addBold(linksList.Count.ToString());
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "SolutionHelper.GetHTMLMapMetrics:" + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Same counting as GetHTMLMapMetrics, but it returns the raw functoid and link counts
        /// through the ref parameters. For non-map files or on errors, both are left as the caller
        /// passed them.
        /// </summary>
        public void GetLongMapMetrics(string fileName, ref long nodesFunctoids, ref long nodesLinks)
        {
            try
            {
                if (getArtifactType(fileName) == ArtifactType.map)
                {
                    string sXml = "";
                    XmlNamespaceManager manager;
                    System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();

                    sXml = System.IO.File.ReadAllText(fileName);
                    xDoc.LoadXml(sXml);

                    manager = new XmlNamespaceManager(xDoc.NameTable);
                    manager.AddNamespace("map", @"http://schemas.microsoft.com/BizTalk/2003/DesignerData");

                    XmlNodeList functoidsList = xDoc.SelectNodes(".//Functoid", manager);

                    XmlNodeList linksList = xDoc.SelectNodes(".//Link", manager);

                    nodesFunctoids = (long)functoidsList.Count;
                    nodesLinks = (long)linksList.Count;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.Metrics, "SolutionHelper.GetLongMapMetrics:" + ex.Message);
            }
        }

        /// <summary>
        /// Wraps text in bold tags and uses the word Empty when the text has no characters; counts
        /// formatted with ToString are never empty, so the callers here always get a bold number.
        /// </summary>
        private string addBold(string text)
        {
            string result = (text.Length > 0) ? "<b>" + text + "</b>" : "<b>Empty</b>";
            return result;
        }
    }
}
