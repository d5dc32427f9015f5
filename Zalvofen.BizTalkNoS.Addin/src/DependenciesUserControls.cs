/*
 * Shows a solution artifact's dependencies as a tree, and a deployed BizTalk application's
 * resources as tabs. initialize scans the open solution with a new SolutionHelper;
 * ShowDependencies then finds the item whose first file matches the file name. It lists the
 * hierarchy links where that item's type name is the father under "Uses" and those where it is the
 * child under "Used by". OrchestrationUserControlDependencies reuses a solution the caller has
 * already scanned. Each artifact node's tag holds the Solution Explorer node that a double click
 * selects. ResourcesUserControl reads the current environment and, when its configuration database
 * answers, lists the application's artifacts by kind through the BizTalk catalog explorer.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.BizTalkNoS.EntityObjects;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// A tree of one artifact's dependencies in the scanned solution: what it uses and what uses it.
    /// A double click selects the artifact in Solution Explorer.
    /// </summary>
    [ComVisible(true)]
    public class DependenciesTreeControl : UserControl
    {
        private readonly TreeView tree = new TreeView();

        public DependenciesTreeControl()
        {
            tree.Dock = DockStyle.Fill;
            // Nodes whose tag is not a UIHierarchyItem, such as the "Uses" and "Used by" headers,
            // ignore the double click.
            tree.NodeMouseDoubleClick += (s, e) => (e.Node.Tag as UIHierarchyItem)?.Select(vsUISelectionType.vsUISelectionTypeSelect);
            Controls.Add(tree);
        }

        protected void ShowDependencies(SolutionHelper solh, string filename)
        {
            // Clearing first means a file that is not in the solution leaves an empty tree rather
            // than the previous artifact's.
            tree.Nodes.Clear();
            // DTE's FileNames is 1-based, so index 1 is the item's first path; the compare ignores
            // case, and only the first match is shown.
            ItemSolution item = solh.listSolutionItems.FirstOrDefault(d => d.projectItem != null
                && string.Equals(d.projectItem.FileNames[1], filename, StringComparison.OrdinalIgnoreCase));
            if (item == null)
                return;
            TreeNode root = tree.Nodes.Add(item.itemTypeName);
            root.Tag = item.uIHierarchyItem;
            TreeNode uses = root.Nodes.Add("Uses");
            // Links are matched on the exact type name string; each child is shown with its kind
            // in brackets, and its tag lets a double click select it.
            foreach (ItemHierarchy h in solh.listitemHierarchy.Where(h => h.itemTNFather == item.itemTypeName))
                uses.Nodes.Add(new TreeNode(h.itemTNChild + " (" + h.itemTNChildType + ")") { Tag = h.itemTNChildrUIH });
            TreeNode usedBy = root.Nodes.Add("Used by");
            // The same link list read the other way: entries that name this artifact as the child,
            // shown by their father.
            foreach (ItemHierarchy h in solh.listitemHierarchy.Where(h => h.itemTNChild == item.itemTypeName))
                usedBy.Nodes.Add(new TreeNode(h.itemTNFather + " (" + h.itemTNFatherType + ")") { Tag = h.itemTNFatherUIH });
            tree.ExpandAll();
        }

        /// <summary>Scans the open solution, then shows the dependencies of the artifact in filename.</summary>
        public void initialize(string name, string filename, DTE2 applicationObject)
        {
            SolutionHelper solh = new SolutionHelper { appObject = applicationObject };
            bool changed = false;
            // Item(1) is the Solution Explorer root, since DTE collections are 1-based; changed
            // only satisfies the ref parameter and is not read here.
            solh.LoadSolutionProject(applicationObject.ToolWindows.SolutionExplorer.UIHierarchyItems.Item(1), ref changed);
            ShowDependencies(solh, filename);
        }
    }

    /// <summary>The artifact dependencies tool window's content (orchestrations, pipelines, maps and schemas).</summary>
    public class OrchestrationUserControlDependencies : DependenciesTreeControl
    {
        /// <summary>
        /// Skips the scan that initialize does, so solh must already hold the solution's items and
        /// links.
        /// </summary>
        public void GetArtifactDependencies(SolutionHelper solh, ArtifactsHelper artH, string filename)
        {
            ShowDependencies(solh, filename);
        }
    }

    [ComVisible(true)]
    public class PipelineUserControlDependencies : DependenciesTreeControl
    {
    }

    [ComVisible(true)]
    public class TransformationUserControlDependencies : DependenciesTreeControl
    {
    }

    [ComVisible(true)]
    public class SchemaUserControlDependencies : DependenciesTreeControl
    {
    }

    /// <summary>
    /// The resources of the current environment's BizTalk application, one tab per kind:
    /// assemblies, orchestrations, transforms, schemas and pipelines.
    /// </summary>
    public class ResourcesUserControl : UserControl
    {
        private readonly TabControl tabs = new TabControl();

        public ResourcesUserControl()
        {
            tabs.Dock = DockStyle.Fill;
            Controls.Add(tabs);
        }

        public void LoadTabs()
        {
            tabs.TabPages.Clear();
            // Nothing is shown when no environment is current or its configuration database cannot
            // be reached; the tabs were already cleared, so no stale lists remain.
            EnvironmentDetails environment = GlobalHelper.GetCurrentEnvironmentDetails();
            if (environment == null || !GlobalHelper.CheckBTSConnectionsbtsDatabase(environment.BizTalkServer, environment.ConfigurationDatabase))
                return;
            // The explorer is disposed once the tabs are filled; the list boxes hold only copied
            // name strings.
            using (BtsCatalogExplorer explorer = new BtsCatalogExplorer())
            {
                explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(environment.BizTalkServer, environment.ConfigurationDatabase);
                Microsoft.BizTalk.ExplorerOM.Application application = explorer.Applications[environment.ApplicationName];
                // Covers an application name that the catalog does not have, which leaves no tabs.
                if (application == null)
                    return;
                // OfType keeps only entries of the expected catalog type, so any other entries are
                // skipped.
                AddTab("Assemblies", application.Assemblies.OfType<BtsAssembly>().Select(a => a.DisplayName));
                AddTab("Orchestrations", application.Orchestrations.OfType<BtsOrchestration>().Select(o => o.FullName));
                AddTab("Transforms", application.Transforms.OfType<Transform>().Select(t => t.FullName));
                AddTab("Schemas", application.Schemas.OfType<Schema>().Select(s => s.FullName));
                AddTab("Pipelines", application.Pipelines.OfType<Pipeline>().Select(p => p.FullName));
            }
        }

        private void AddTab(string title, System.Collections.Generic.IEnumerable<string> names)
        {
            ListBox list = new ListBox { Dock = DockStyle.Fill };
            // Names are sorted with the default string comparer and cast to object because
            // AddRange takes an object array.
            list.Items.AddRange(names.OrderBy(n => n).Cast<object>().ToArray());
            TabPage page = new TabPage(title);
            page.Controls.Add(list);
            tabs.TabPages.Add(page);
        }
    }
}
