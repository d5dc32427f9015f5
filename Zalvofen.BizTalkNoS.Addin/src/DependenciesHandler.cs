/*
 * Implements the dependency commands that start from the first item selected in Solution Explorer.
 * Each command resolves that item to an artifact type name, looks it up in the solution helper's
 * hierarchy or solution item lists, selects the matching nodes and can open their files. The
 * direct commands look one level up or down. The heuristic command dispatches on a short code to
 * recursive walks or to text searches over the solution's files. The heuristic paths share the
 * prompt flag, the open choice, the visited sets and the found flag. These fields are reset at the
 * start of each heuristic command, so the "open artifacts" question is asked at most once per
 * command.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Zalvofen.BizTalkNoS.EntityObjects;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class DependenciesHandler
    {
        /// <summary>
        /// Set once the "open artifacts" question has been asked during the current heuristic
        /// command, so the recursive walks and repeated searches don't ask again.
        /// </summary>
        bool bopenitinwindows = false;
        /// <summary>
        /// The answer to that question, which the heuristic helpers read before opening files; the
        /// direct internal command uses its own local of the same name instead.
        /// </summary>
        bool openArtifacts = false;
        /// <summary>
        /// Type names already walked by the upward heuristic walk, so that cycles in the hierarchy
        /// end the recursion instead of looping.
        /// </summary>
        HashSet<string> visitedExternal = new HashSet<string>();
        /// <summary>
        /// Type names already walked by the downward heuristic walk, for the same reason.
        /// </summary>
        HashSet<string> visitedInternal = new HashSet<string>();
        /// <summary>
        /// Cleared before the heuristic switch and set by any helper that selects something; the
        /// switch reads it to decide whether to show a "not found" message.
        /// </summary>
        bool hasDependencies = true;
        private DTE2 _applicationObject;
        /// <summary>
        /// Shared helper that each command rewires to the current application object and solution
        /// helper before use.
        /// </summary>
        private PackageCommonHelper commonHelper = new PackageCommonHelper();

        private SolutionHelper _solutionHelper;
        ArtifactsHelper artfhelper = new ArtifactsHelper();

        /// <summary>
        /// Every public command dereferences this and SolutionHelperObject, so both must be
        /// assigned before any command runs.
        /// </summary>
        public DTE2 ApplicationObject
        {
            get { return this._applicationObject; }
            set { this._applicationObject = value; }
        }

        public SolutionHelper SolutionHelperObject
        {
            get { return this._solutionHelper; }
            set { this._solutionHelper = value; }
        }

        /// <summary>
        /// Finds the hierarchy entries whose child type name contains the selected type name and
        /// selects their father nodes. Because this is a substring test, a selection named "A.B"
        /// also matches a child "A.BC".
        /// </summary>
        public void voidCommand_External_Dependencies()
        {
            try
            {
                // A local helper is wired up here, so the shared commonHelper field is not changed
                // by this command.
                PackageCommonHelper commonHelper = new PackageCommonHelper();
                commonHelper.ApplicationObject = _applicationObject;
                commonHelper.SolutionHelperObject = this._solutionHelper;

                // Only the first selected item is used when several are selected.
                object[] objects = (object[])_applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                UIHierarchyItem uIHierarchyItemSelected = (UIHierarchyItem)objects[0];

                string typeNameSelected = "";
                ProjectItem projectItem = uIHierarchyItemSelected.Object as ProjectItem;
                string filenameSelected = "";
                if (projectItem != null)
                {
                    filenameSelected = projectItem.FileNames[1];
                    typeNameSelected = _solutionHelper.LoadArtifactTypeName(projectItem, uIHierarchyItemSelected, filenameSelected);
                    // An item that yields no type name ends the command without any message.
                    if (typeNameSelected.Length == 0)
                    {
                        return;
                    }
                }

                // For schemas the type name is replaced with the helper's result before matching,
                // so the lookup uses the same form as the hierarchy list.
                if (_solutionHelper.getArtifactType(filenameSelected) == EntityObjects.ArtifactType.schema)
                {
                    typeNameSelected = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected);
                }


                // Distinct removes repeated father nodes when several children match. The query is
                // deferred, so Count() and the foreach each enumerate it.
                var UIHierarchyItemSelectedExternalDependencies = _solutionHelper.listitemHierarchy.Where(d => d.itemTNChild.Contains(typeNameSelected)).Select(d => d.itemTNFatherUIH).Distinct();
                if (UIHierarchyItemSelectedExternalDependencies.Count() > 0)
                {
                    // The question is asked once, before the loop, and the answer applies to every
                    // matched node.
                    bool openArt = GlobalHelper.messageDialogYN("Do you want to open artifacts too?\r\n", MessageBoxIcon.Question) == DialogResult.Yes ? true : false;
                    foreach (var uIH in UIHierarchyItemSelectedExternalDependencies)
                    {
                        UIHierarchyItem uIHIp = uIH;
                        if (uIHIp != null)
                        {
                            // The owner of the node's UIHierarchyItems collection is what gets
                            // selected, and only if it isn't selected already, so adding it
                            // doesn't disturb the existing selection.
                            UIHierarchyItem parentFather = (UIHierarchyItem)uIHIp.UIHierarchyItems.Parent;
                            if (!parentFather.IsSelected)
                            {
                                parentFather.Select(vsUISelectionType.vsUISelectionTypeSelect);
                            }

                            if (openArt)
                            {
                                ProjectItem pjitempf = uIHIp.Object as ProjectItem;
                                // If the node's object is not a ProjectItem, this call throws; the
                                // outer catch then ends the loop and only logs the error.
                                pjitempf.DTE.ItemOperations.OpenFile(pjitempf.FileNames[0]);
                            }
                        }
                    }
                }
                else
                    GlobalHelper.message("No external dependencies found!", MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                // Errors are logged only at Info level and are not shown to the user.
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.voidCommand_External_Dependencies: " + e.Message);
            }
        }

        /// <summary>
        /// Selects the children recorded for the selected type. Unlike the external command,
        /// fathers are compared by exact equality, and an empty type name does not stop the
        /// command.
        /// </summary>
        public void voidCommand_Internal_Dependencies()
        {
            try
            {
                commonHelper.ApplicationObject = _applicationObject;
                commonHelper.SolutionHelperObject = this._solutionHelper;

                object[] objects = (object[])_applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                UIHierarchyItem uIHierarchyItemSelected = (UIHierarchyItem)objects[0];

                // This local hides the field of the same name; the heuristic helpers never see its
                // value.
                bool openArtifacts = false;

                string typeNameSelected = "";
                ProjectItem projectItem = uIHierarchyItemSelected.Object as ProjectItem;
                string filenameSelected = "";
                if (projectItem != null)
                {
                    filenameSelected = projectItem.FileNames[1];
                    typeNameSelected = _solutionHelper.LoadArtifactTypeName(projectItem, uIHierarchyItemSelected, filenameSelected);
                }

                if (_solutionHelper.getArtifactType(filenameSelected) == EntityObjects.ArtifactType.schema)
                {
                    typeNameSelected = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected);
                }

                // No Distinct here, so a child listed twice is visited twice, but the IsSelected
                // check keeps the second visit from selecting it again.
                var UIHierarchyItemSelectedInternalDependencies = _solutionHelper.listitemHierarchy.Where(d => d.itemTNFather == typeNameSelected).Select(d => d.itemTNChildrUIH);
                if (UIHierarchyItemSelectedInternalDependencies.Count() > 0)
                {
                    if (GlobalHelper.messageDialogYN("Do you want to open artifacts too?\r\n", MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        openArtifacts = true;
                    }

                    foreach (var uIH in UIHierarchyItemSelectedInternalDependencies)
                    {
                        UIHierarchyItem uIHIp = uIH;
                        if (uIHIp != null)
                        {
                            UIHierarchyItem parentFather = (UIHierarchyItem)uIHIp.UIHierarchyItems.Parent;
                            if (!parentFather.IsSelected)
                                parentFather.Select(vsUISelectionType.vsUISelectionTypeSelect);

                            if (openArtifacts)
                            {
                                ProjectItem pjitempf = uIHIp.Object as ProjectItem;
                                pjitempf.DTE.ItemOperations.OpenFile(pjitempf.FileNames[0]);
                            }
                        }
                    }
                }
                else
                    GlobalHelper.message("No internal dependencies found!", MessageBoxIcon.Asterisk);
            }
            catch (Exception e)
            {
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.voidCommand_Internal_Dependencies: " + e.Message);
            }
        }

        /// <summary>
        /// Runs one heuristic search chosen by code. HIP walks down, HEP walks up, and HCP does
        /// both. HA searches for the full name, HS for the part before the last dot, and HC for the
        /// part after it plus the schema's top-level element names. Any other code does nothing.
        /// </summary>
        public void voidCommand_HeuristicDependencies(string heuristictype)
        {
            // The wait cursor is restored on both the normal and the exception path.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                commonHelper.ApplicationObject = _applicationObject;
                commonHelper.SolutionHelperObject = this._solutionHelper;

                // Per-command state is reset here, so each run asks the question anew and walks
                // from empty visited sets.
                bopenitinwindows = false;
                openArtifacts = false;
                visitedExternal.Clear();
                visitedInternal.Clear();

                // The cases that use this variable reassign it before use; HIP, HEP and HCP never
                // read it.
                var artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName == "1234567890qwertyuiopasdfghjkl");

                object[] objects = (object[])_applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                UIHierarchyItem uIHierarchyItemSelected = (UIHierarchyItem)objects[0];

                string typeNameSelected = "";
                string typeNameSelectedSchema = "";
                ProjectItem projectItem = uIHierarchyItemSelected.Object as ProjectItem;
                string filenameSelected = "";
                if (projectItem != null)
                {
                    filenameSelected = projectItem.FileNames[1];
                    typeNameSelected = _solutionHelper.LoadArtifactTypeName(projectItem, uIHierarchyItemSelected, filenameSelected);
                    // Unlike the direct commands, the search continues after this warning, now
                    // using an empty name.
                    if (typeNameSelected.Length == 0)
                    {
                        GlobalHelper.message("The solution needs to be compiled to find out the dependencies", MessageBoxIcon.Warning);
                    }
                }

                XmlNodeList nl = null;

                // Only schemas get a second search name and a parsed element list. For other
                // artifacts, typeNameSelectedSchema stays empty and nl stays null.
                if (_solutionHelper.getArtifactType(filenameSelected) == EntityObjects.ArtifactType.schema)
                {
                    typeNameSelectedSchema = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected);

                    string content = File.ReadAllText(filenameSelected);
                    content.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(content);
                    var namespaceManager = new XmlNamespaceManager(doc.NameTable);
                    namespaceManager.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");

                    // Selects xs:element nodes that are direct children of an xs:schema element,
                    // that is, the schema's top-level elements; only the HC case uses them.
                    nl = doc.SelectNodes("//xs:schema/xs:element", namespaceManager);
                }
                string itemname = "";
                string typeNamePrefixSchema = "";
                // Reset here so that only helpers called by the chosen case can set it back to
                // true.
                hasDependencies = false;
                switch (heuristictype)
                {
                    case "HIP":
                        HEURISTIC_Internal_Dependencies(uIHierarchyItemSelected);
                        if (!hasDependencies)
                        {
                            GlobalHelper.message("No Heuristic internal dependencies found!", MessageBoxIcon.Asterisk);
                        }
                        break;
                    case "HEP":
                        HEURISTIC_External_Dependencies(uIHierarchyItemSelected);
                        if (!hasDependencies)
                        {
                            GlobalHelper.message("No Heuristic external dependencies found!", MessageBoxIcon.Asterisk);
                        }
                        break;
                    case "HCP":
                        // Both walks share bopenitinwindows and openArtifacts, so the question is
                        // asked once, but each walk keeps its own visited set.
                        HEURISTIC_Internal_Dependencies(uIHierarchyItemSelected);
                        HEURISTIC_External_Dependencies(uIHierarchyItemSelected);
                        if (!hasDependencies)
                        {
                            GlobalHelper.message("No Heuristic internal/external dependencies found!", MessageBoxIcon.Asterisk);
                        }
                        break;
                    case "HA":
                        // An item matches if its type name, its first file path or its file text
                        // contains the name. Because || short-circuits, a file is read only when
                        // the first two tests fail. The query is deferred and is enumerated again
                        // inside HeuristicHAHS.
                        artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(typeNameSelected) || d.projectItem.FileNames[0].Contains(typeNameSelected) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(typeNameSelected));
                        HeuristicHAHS(artifactsSolution);
                        // Non-empty only for schemas, so other artifacts get a single search pass.
                        if (typeNameSelectedSchema.Length > 0)
                        {
                            artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(typeNameSelectedSchema) || d.projectItem.FileNames[0].Contains(typeNameSelectedSchema) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(typeNameSelectedSchema));
                            HeuristicHAHS(artifactsSolution);
                        }
                        break;
                    case "HS":
                        // Keeps everything before the last dot, e.g. "Ns.Sub.Orders" becomes
                        // "Ns.Sub", so every artifact sharing that namespace prefix matches.
                        itemname = typeNameSelected.Substring(0, typeNameSelected.LastIndexOf("."));
                        // The schema name is cut only if it contains a dot; otherwise the prefix
                        // stays empty and the second search is skipped.
                        if (typeNameSelectedSchema.LastIndexOf(".") >= 0)
                            typeNamePrefixSchema = typeNameSelectedSchema.Substring(0, typeNameSelectedSchema.LastIndexOf("."));
                        artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(itemname) || d.projectItem.FileNames[0].Contains(itemname) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(itemname));
                        HeuristicHAHS(artifactsSolution);
                        if (typeNamePrefixSchema.Length > 0)
                        {
                            artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(typeNamePrefixSchema) || d.projectItem.FileNames[0].Contains(typeNamePrefixSchema) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(typeNamePrefixSchema));
                            HeuristicHAHS(artifactsSolution);
                        }
                        break;
                    case "HC":
                        // Keeps the text after the last dot. For "Ns.Orders", LastIndexOf gives 2,
                        // so start is 3 and length is (9-1)-2 = 6, giving "Orders". With no dot,
                        // start is 0 and the length is the whole string.
                        itemname = typeNameSelected.Substring(typeNameSelected.LastIndexOf(".") + 1, ((typeNameSelected.Length - 1) - typeNameSelected.LastIndexOf(".")));
                        // For a non-schema the name is empty: LastIndexOf returns -1, giving start
                        // 0 and length (0-1)-(-1) = 0. The result is "", so the search below is
                        // skipped.
                        typeNamePrefixSchema = typeNameSelectedSchema.Substring(typeNameSelectedSchema.LastIndexOf(".") + 1, ((typeNameSelectedSchema.Length - 1) - typeNameSelectedSchema.LastIndexOf(".")));
                        artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(itemname) || d.projectItem.FileNames[0].Contains(itemname) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(itemname));
                        HeuristicHAHS(artifactsSolution);
                        if (typeNamePrefixSchema.Length > 0)
                        {
                            artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(typeNamePrefixSchema) || d.projectItem.FileNames[0].Contains(typeNamePrefixSchema) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(typeNamePrefixSchema));
                            HeuristicHAHS(artifactsSolution);
                        }
                        // Each top-level element name of the selected schema becomes one more
                        // search term, and the results of all searches add up in the selection.
                        if (nl != null)
                        {
                            foreach (XmlNode node in nl)
                            {
                                string dvar = "";
                                dvar = node.Attributes.GetNamedItem("name").Value;
                                artifactsSolution = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName.Contains(dvar) || d.projectItem.FileNames[0].Contains(dvar) || File.ReadAllText(d.projectItem.FileNames[0]).Contains(dvar));
                                HeuristicHAHS(artifactsSolution);
                            }
                        }
                        if (!hasDependencies)
                        {
                            GlobalHelper.message("No Heuristic contagion dependencies found!", MessageBoxIcon.Asterisk);
                        }
                        break;
                    default:
                        break;
                }

                // Only HIP, HEP, HCP and HC show a message when nothing was found.
                Cursor.Current = Cursors.Default;
            }
            catch (Exception e)
            {
                Cursor.Current = Cursors.Default;
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.voidCommand_HeuristicDependencies: " + e.Message);
                GlobalHelper.VerboseMessage("voidCommand_HeuristicDependencies", "F.Error---" + e.Message, null);
            }
        }

        /// <summary>
        /// Selects and optionally opens every solution item in the given search result. It sets
        /// hasDependencies when the result is non-empty, and asks the open question only if no
        /// earlier step in this command has asked it.
        /// </summary>
        private void HeuristicHAHS(IEnumerable<ItemSolution> artifacts)
        {
            try
            {
                // Count() runs the deferred predicate, including any file reads, and the foreach
                // below runs it again.
                if (artifacts.Count() > 0)
                {
                    hasDependencies = true;
                    if (!bopenitinwindows)
                    {
                        bopenitinwindows = true;
                        if (GlobalHelper.messageDialogYN("Do you want to open artifacts too?\r\n", MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            openArtifacts = true;
                        }
                    }

                    foreach (var artf in artifacts)
                    {
                        UIHierarchyItem uIHier = artf.uIHierarchyItem;
                        if (uIHier != null)
                        {
                            // Here the item itself is tested for IsSelected, but the owner of its
                            // UIHierarchyItems collection is what gets selected.
                            if (!uIHier.IsSelected)
                            {
                                UIHierarchyItem parentFather = (UIHierarchyItem)uIHier.UIHierarchyItems.Parent;
                                parentFather.Select(vsUISelectionType.vsUISelectionTypeSelect);
                            }
                            if (openArtifacts)
                            {
                                ProjectItem pjitempf = uIHier.Object as ProjectItem;
                                // Heuristic paths open FileNames[1], while the direct commands
                                // open FileNames[0].
                                pjitempf.DTE.ItemOperations.OpenFile(pjitempf.FileNames[1]);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception here stops this batch only; the caller's remaining searches still
                // run.
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.HeuristicHAHS: " + e.Message);
            }
        }

        /// <summary>
        /// Starting from the selected node, this finds hierarchy entries whose father equals its
        /// type name. It selects each matching child and then recurses into that child, walking the
        /// dependency chain downward. Recursion stops when a node has no father entries or was walked
        /// already in this command.
        /// </summary>
        private void HEURISTIC_Internal_Dependencies(UIHierarchyItem uIHierarchyItemSelected)
        {
            try
            {
                string typeNameSelected = "";
                ProjectItem projectItem = uIHierarchyItemSelected.Object as ProjectItem;
                string filenameSelected = "";
                if (projectItem != null)
                {
                    filenameSelected = projectItem.FileNames[1];
                    typeNameSelected = _solutionHelper.LoadArtifactTypeName(projectItem, uIHierarchyItemSelected, filenameSelected);
                }
                if (_solutionHelper.getArtifactType(filenameSelected) == EntityObjects.ArtifactType.schema)
                {
                    typeNameSelected = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(typeNameSelected);
                }
                // HashSet.Add returns false for a name already walked in this command, which stops
                // the recursion. An empty name is also recorded, so it is walked once at most.
                if (!visitedInternal.Add(typeNameSelected))
                    return;
                // Fathers are compared by exact equality here, as in the direct internal command.
                var UIHierarchyItemSelectedInternalDependencies = _solutionHelper.listitemHierarchy.Where(d => d.itemTNFather == typeNameSelected);
                string itemname = "";
                if (UIHierarchyItemSelectedInternalDependencies.Count() > 0)
                {
                    if (!bopenitinwindows)
                    {
                        bopenitinwindows = true;
                        if (GlobalHelper.messageDialogYN("Do you want to open artifacts too?\r\n", MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            openArtifacts = true;
                        }
                    }
                    // ToList takes a snapshot, so the recursive calls below work on their own
                    // queries instead of re-enumerating this one mid-loop.
                    foreach (var UIHierarchyItemSelectedInternalDependency in UIHierarchyItemSelectedInternalDependencies.ToList())
                    {
                        ItemHierarchy itemHierarchy = UIHierarchyItemSelectedInternalDependency;
                        var UIHierarchyItemSelectedInternal = itemHierarchy.itemTNChild;
                        // Only a child equal to the one just handled is skipped; a repeat that
                        // isn't adjacent is processed again, and the visited set stops it in the
                        // recursive call.
                        if (itemname != UIHierarchyItemSelectedInternal)
                        {
                            itemname = UIHierarchyItemSelectedInternal;
                            string itemtypename = UIHierarchyItemSelectedInternal;
                            // The conversion is chosen by the child's own recorded type, so schema
                            // children are looked up in the form used by listSolutionItems.
                            if (itemHierarchy.itemTNChildType == EntityObjects.ArtifactType.schema)
                            {
                                itemtypename = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemtypename);
                            }
                            // Exact type name match; a child name with no matching solution item
                            // selects nothing and ends that branch.
                            var listUIHierarchyItemSelectedHInternal = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName == itemtypename).Select(d => d.uIHierarchyItem);

                            UIHierarchyItem UIHierarchyItem = null;
                            foreach (var uIHierarchyItemInternal in listUIHierarchyItemSelectedHInternal.ToList())
                            {
                                UIHierarchyItem uIHier = uIHierarchyItemInternal;
                                if (uIHier != null)
                                {
                                    // Skips only a node identical to the previous one in this
                                    // list.
                                    if (UIHierarchyItem != uIHier)
                                    {
                                        UIHierarchyItem = uIHier;
                                        UIHierarchyItem parentFather = (UIHierarchyItem)uIHier.UIHierarchyItems.Parent;
                                        if (!parentFather.IsSelected)
                                            parentFather.Select(vsUISelectionType.vsUISelectionTypeSelect);
                                        hasDependencies = true;
                                        // The walk is depth first: the whole subtree below this
                                        // node is selected, and its files opened, before this
                                        // node's own file is opened.
                                        HEURISTIC_Internal_Dependencies(parentFather);
                                        if (openArtifacts)
                                        {
                                            ProjectItem pjitempf = uIHier.Object as ProjectItem;
                                            pjitempf.DTE.ItemOperations.OpenFile(pjitempf.FileNames[1]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.HEURISTIC_Internal_Dependencies: " + e.Message);
            }
        }

        /// <summary>
        /// Walks the hierarchy upward from the given node: finds the fathers of entries whose child
        /// name contains the node's type name, selects their nodes, and recurses into each one.
        /// Cycles are stopped by visitedExternal. Like the downward walk, it shares the prompt and
        /// open flags with the calling command.
        /// </summary>
        private void HEURISTIC_External_Dependencies(UIHierarchyItem uIHierarchyItemSelected)
        {
            try
            {
                ProjectItem projectItem = uIHierarchyItemSelected.Object as ProjectItem;
                string typeNameSelected = "";
                string filenameSelected = "";
                if (projectItem != null)
                {
                    filenameSelected = projectItem.FileNames[1];
                    typeNameSelected = _solutionHelper.LoadArtifactTypeName(projectItem, uIHierarchyItemSelected, filenameSelected);
                    if (typeNameSelected.Length == 0)
                        return;
                }

                // When the node is not a ProjectItem, the name stays empty. Every string contains
                // the empty string, so the query below then matches every hierarchy entry.
                if (!visitedExternal.Add(typeNameSelected))
                    return;

                // Distinct over father names means each father is handled once per call, even when
                // several of its children match.
                var UIHierarchyItemSelectedHeuristicExternalDependencies = _solutionHelper.listitemHierarchy.Where(d => d.itemTNChild.Contains(typeNameSelected)).Select(d => d.itemTNFather).Distinct();
                string itemname = "";
                if (UIHierarchyItemSelectedHeuristicExternalDependencies.Count() > 0)
                {
                    if (!bopenitinwindows)
                    {
                        bopenitinwindows = true;
                        if (GlobalHelper.messageDialogYN("Do you want to open artifacts too?\r\n", MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            openArtifacts = true;
                        }
                    }
                    foreach (var UIHierarchyItemdp in UIHierarchyItemSelectedHeuristicExternalDependencies.ToList())
                    {
                        string itemtypename = UIHierarchyItemdp.ToString();
                        if (itemname != itemtypename)
                        {
                            itemname = itemtypename;
                            // This tests the file of the node being walked, not the father's type,
                            // when choosing whether to convert the father's name.
                            if (_solutionHelper.getArtifactType(filenameSelected) == EntityObjects.ArtifactType.schema)
                            {
                                itemtypename = commonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(itemtypename);
                            }

                            var listUIHierarchyItemSelectedHeuristicExternal = _solutionHelper.listSolutionItems.Where(d => d.itemTypeName == itemtypename).Select(d => d.uIHierarchyItem);

                            UIHierarchyItem UIHierarchyItem = null;
                            foreach (var uIHierarchyItemcf in listUIHierarchyItemSelectedHeuristicExternal.ToList())
                            {
                                UIHierarchyItem uIHier = uIHierarchyItemcf;
                                if (uIHier != null)
                                {
                                    if (UIHierarchyItem != uIHier)
                                    {
                                        UIHierarchyItem = uIHier;
                                        UIHierarchyItem parentFather = (UIHierarchyItem)uIHier.UIHierarchyItems.Parent;
                                        if (!parentFather.IsSelected)
                                            parentFather.Select(vsUISelectionType.vsUISelectionTypeSelect);
                                        hasDependencies = true;
                                        // The recursion goes up through the father's node, and its
                                        // visited entry makes any later path that reaches the same
                                        // type return at once.
                                        HEURISTIC_External_Dependencies(parentFather);
                                        if (openArtifacts)
                                        {
                                            ProjectItem pjitempf = uIHier.Object as ProjectItem;
                                            pjitempf.DTE.ItemOperations.OpenFile(pjitempf.FileNames[1]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure at any depth is logged and ends only that call, so the caller's loop
                // carries on with its next node.
                LoggerHelper.Info(LoggingArea.General, "DependenciesHandler.HEURISTIC_External_Dependencies: " + e.Message);
            }
        }
    }
}
