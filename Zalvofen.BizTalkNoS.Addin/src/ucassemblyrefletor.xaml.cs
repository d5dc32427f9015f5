using EnvDTE;
using EnvDTE80;
using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml;
using CheckBox = System.Windows.Controls.CheckBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using UserControl = System.Windows.Controls.UserControl;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Interaction logic for ucassemblyrefletor.xaml
    /// </summary>
    public partial class ucassemblyrefletor : UserControl
    {
        /// <summary>
        /// SolutionHelper supplied through solhp. Both compare paths ask it for an artifact type by
        /// file name, and extraction and compare ask it to open written files, so it has to be set
        /// before those buttons are used; otherwise the resulting exception is caught by the
        /// calling method.
        /// </summary>
        SolutionHelper solh;
        ArtifactsHelper artH;
        /// <summary>
        /// Visual Studio automation object handed in through appObject. It is passed to every
        /// Report window and runs the Tools.DiffFiles command when a compare finds a difference.
        /// </summary>
        DTE2 applicationObject;

        /// <summary>
        /// The host injects the automation object after construction; there is no getter.
        /// </summary>
        public DTE2 appObject
        {
            set
            {
                applicationObject = value;
            }
        }

        /// <summary>
        /// Server and configuration database of the selected environment, filled by
        /// GetSelectedEnvironmentSettings. Every catalog property below builds its connection
        /// string from this pair, and the populate and extract steps first check the pair with
        /// CheckBTSConnectionsbtsDatabase.
        /// </summary>
        public string server { get; set; }

        public string database { get; set; }

        /// <summary>
        /// Artifact name to preselect after loading. It is compared by exact, case-sensitive
        /// equality with artifactName in the deployed grid, the local assembly list and both
        /// solution combos; when it is null or empty, no preselection happens.
        /// </summary>
        public string selectedArtifact { get; set; }

        /// <summary>
        /// No backing field: the environment is whatever cmbEnvironment holds. Setting a name
        /// changes the combo selection, which runs comboBoxENV_SelectedIndexChanged and so reloads
        /// that environment's settings.
        /// </summary>
        public string environment
        {
            get
            {
                return cmbEnvironment.SelectedValue as string;
            }

            set { cmbEnvironment.SelectedValue = value; }
        }

        /// <summary>
        /// Also backed only by the combo. Every catalog query reads the application name from here,
        /// so changing the combo selection changes which application the next query sees. Assigning
        /// a listed name selects it in the combo and triggers cmbApplication_SelectedIndexChanged
        /// when the selection changes.
        /// </summary>
        public string application
        {
            get
            {
                return cmbApplication.SelectedValue as string;
            }

            set
            {
                cmbApplication.SelectedValue = value;
            }
        }

        public SolutionHelper solhp
        {
            set
            {
                solh = value;
            }
        }


        public ArtifactsHelper artHp
        {
            set
            {
                artH = value;
            }
        }

        private List<BtsAssembly> assemblies
        {
            get
            {
                // The explorer is disposed at the end of the block; ToList runs inside it, so the
                // returned list is fully built while the connection is still open.
                using (BtsCatalogExplorer Explorer = new BtsCatalogExplorer())
                {
                    Explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    // Each access opens a new catalog connection and reads the whole collection,
                    // so callers copy the result into a local variable once per use. The indexer
                    // uses the current application name, which must exist in the catalog or the
                    // access throws.
                    return Explorer.Applications[application].Assemblies.OfType<BtsAssembly>().ToList();
                }
            }
        }

        private List<BtsOrchestration> orchestrations
        {
            get
            {
                using (BtsCatalogExplorer Explorer = new BtsCatalogExplorer())
                {
                    Explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    // Distinct uses the default equality of BtsOrchestration objects.
                    return Explorer.Applications[application].Orchestrations.OfType<BtsOrchestration>().Distinct().ToList();
                }
            }
        }

        /// <summary>
        /// Transforms, schemas and pipelines follow the same pattern as assemblies: a new explorer
        /// per access, a full read of the application's collection, and a list built before
        /// disposal. PopulateArtifacts and ExtractArtifactsFromApplication read each property once
        /// per selected type and then work on the local copy.
        /// </summary>
        private List<Transform> transforms
        {
            get
            {
                using (BtsCatalogExplorer Explorer = new BtsCatalogExplorer())
                {
                    Explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    return Explorer.Applications[application].Transforms.OfType<Transform>().ToList();
                }
            }
        }

        private List<Schema> schemas
        {
            get
            {
                using (BtsCatalogExplorer Explorer = new BtsCatalogExplorer())
                {
                    Explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    return Explorer.Applications[application].Schemas.OfType<Schema>().ToList();
                }
            }
        }

        private List<Pipeline> pipelines
        {
            get
            {
                using (BtsCatalogExplorer Explorer = new BtsCatalogExplorer())
                {
                    Explorer.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    return Explorer.Applications[application].Pipelines.OfType<Pipeline>().ToList();
                }
            }
        }

        /// <summary>
        /// Format text for the connection-check failure message; the {0} slot receives
        /// cmbEnvironment.Text, the displayed environment name.
        /// </summary>
        string environmentConfigurationMessage = "Please verify the {0} environment settings are configured appropriately.";
        bool isDifferentAssembly = false;
        /// <summary>
        /// Guard for bulk selection. It is set around SelectAssemblies in
        /// PopulateDeployedAssemblies and in cbSelectAllAssemblies_CheckStateChanged, and both
        /// overloads of clbDeployedAssemblies_SelectionChanged skip PopulateArtifacts while it is
        /// true. SelectAssemblies catches its own exceptions, so the flag is always cleared again.
        /// </summary>
        bool isSelectAssemblies = false;

        /// <summary>
        /// Appended with plain string concatenation, not Path.Combine, so it lands directly after
        /// whatever text the Extract*Assembly helper returns; the trailing backslash makes the
        /// result a folder path for GetExtractAssemblyInformation.
        /// </summary>
        string bizTalkAssemblyFolder = @"BizTalkAssembly\";

        public ucassemblyrefletor()
        {
            // InitializeControls is empty, so calling it before InitializeComponent touches no
            // named elements.
            InitializeControls();
            InitializeComponent();

            // Loaded can fire each time the control is put back into a visual tree, so
            // InitAssemblyReflector may run more than once; it only reloads the refresh images and
            // seeds the artifact types when none are selected.
            this.Loaded += new RoutedEventHandler(ucassemblyrefletor_Load);
        }

        public void InitializeControls()
        {
        }

        private void ucassemblyrefletor_Load(object sender, RoutedEventArgs e)
        {
            InitAssemblyReflector();
        }

        /// <summary>
        /// Returns the trimmed display names of the assemblies selected in clbDeployedAssemblies.
        /// Cast and ToList run before the loop, so a non-BTSAssembly item throws before any name is
        /// added and the result is empty; PopulateArtifacts then keeps no artifacts at all.
        /// </summary>
        private List<string> GetSelectedAssemblies()
        {
            List<string> selectedAssemblies = new List<string>();
            try
            {
                // Selection, not the isChecked flag, is what decides which assemblies are used.
                // The names are trimmed to match the names parsed in PopulateArtifacts.
                foreach (var selitem in clbDeployedAssemblies.SelectedItems.Cast<BTSAssembly>().ToList())
                {
                    var ba = selitem as BTSAssembly;
                    var assemblyname = ba.btsAssembly.DisplayName.Trim();
                    selectedAssemblies.Add(assemblyname);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.GetSelectedAssemblies : " + ex.Message);
            }
            return selectedAssemblies;
        }

        private List<ArtifactDetails> GetSelectedDeployedArtifacts()
        {
            List<ArtifactDetails> selectedArtifacts = new List<ArtifactDetails>();

            // The list selection defines the artifacts to extract or compare. The checkbox column
            // only mirrors the selection through ArtifactCheckBox_Click.
            if (grdDeployedArtifacts.Items?.Count > 0 && grdDeployedArtifacts.SelectedItems?.Count > 0)
            {
                selectedArtifacts = grdDeployedArtifacts.SelectedItems.Cast<ArtifactDetails>().ToList();
            }

            return selectedArtifacts;
        }

        /// <summary>
        /// Rebuilds the environment combo from the given list, adding names in list order. Only
        /// entries flagged IsCurrentEnvironment are selected, and each such selection loads that
        /// environment's settings. With two flagged entries the later one wins, and with none the
        /// combo is left unselected and no settings load. A null list throws and is logged.
        /// </summary>
        internal void SetEnvironmentSettings(List<EnvironmentDetails> lstEnvironmentDetails)
        {
            try
            {
                cmbEnvironment.Items.Clear();
                foreach (var environmentdetails in lstEnvironmentDetails)
                {
                    cmbEnvironment.Items.Add(environmentdetails.EnvironmentName);
                    // Selecting the current environment triggers comboBoxENV_SelectedIndexChanged
                    // as well as the direct call below, so its settings can load twice.
                    if (environmentdetails.IsCurrentEnvironment)
                    {
                        cmbEnvironment.SelectedItem = environmentdetails.EnvironmentName;
                        GetSelectedEnvironmentSettings(environmentdetails.EnvironmentName);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.GetEnvironmentSettings : " + ex.Message);
            }
        }

        /// <summary>
        /// Loads one environment's settings and rebuilds everything that depends on them; when
        /// GetEnvironmentDetails returns null, the control is left unchanged. The order matters:
        /// server and database must be set before PopulateApplications, because that call ends in
        /// PopulateDeployedAssemblies and PopulateArtifacts, which use both and read the selected
        /// types seeded just before.
        /// </summary>
        internal void GetSelectedEnvironmentSettings(string environmentName)
        {
            try
            {
                var selectedenvironmentdetails = GlobalHelper.GetEnvironmentDetails(environmentName);
                if (selectedenvironmentdetails != null)
                {
                    server = selectedenvironmentdetails.BizTalkServer;
                    database = selectedenvironmentdetails.ConfigurationDatabase;
                    // The application is set before PopulateApplications, which then selects it in
                    // the combo. A null name becomes empty, which later falls back to the first
                    // application.
                    application = selectedenvironmentdetails.ApplicationName ?? string.Empty;

                    lblServerValue.Text = server;
                    lblDatabaseValue.Text = database;

                    // The artifact types are seeded only when the list is empty or nothing is
                    // selected, so the user's current choice is kept.
                    if (clbArtifactType?.Items?.Count <= 0 || clbArtifactType?.SelectedItems?.Count <= 0)
                        SetArtifactTypes();

                    // Passes the application name explicitly so the combo can reselect it after
                    // its items are rebuilt.
                    PopulateApplications(server, database, application);

                    // Runs after the deployed grid is filled, so the preselection it may trigger
                    // can find the selected artifact's row in that grid.
                    PopulateSolutionArtifacts();

                    // Repeats the preselection for a solution with no comparable files:
                    // PopulateSolutionArtifacts skips it when its list is empty, while
                    // SetSelectedArtifact here still marks the deployed and local rows.
                    if (!string.IsNullOrEmpty(selectedArtifact))
                    {
                        SetSelectedSolutionItems();

                        SetSelectedArtifact();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.GetSelectedEnvironmentSettings : " + ex.Message);
            }
        }

        /// <summary>
        /// Replaces the type list with four fresh items, so any earlier type selection is dropped.
        /// The names must stay in step with PopulateArtifacts and ExtractArtifactsFromApplication,
        /// which lower-case them and match orchestrations, transforms, schemas and pipelines; an
        /// entry with another name would be selectable but would add no artifacts.
        /// </summary>
        public void SetArtifactTypes()
        {
            clbArtifactType.ItemsSource = new List<ArtifactTypeItem>()
            {
                new ArtifactTypeItem(){Name="Orchestrations", IsChecked=true },
                new ArtifactTypeItem(){Name="Transforms", IsChecked=true },
                new ArtifactTypeItem(){Name="Schemas",IsChecked =true  },
                new ArtifactTypeItem(){Name="Pipelines",IsChecked=true  }
            };
            // All four types are added to SelectedItems after clearing the index, so each starts
            // selected and PopulateArtifacts sees every type.
            clbArtifactType.SelectedIndex = -1;

            // Adding to SelectedItems one by one works only when the list box allows multiple
            // selection; in single mode WPF throws, and the calling method's catch logs it.
            for (int i = 0; i < clbArtifactType.Items.Count; i++)
            {
                clbArtifactType.SelectedItems.Add(clbArtifactType.Items[i]);
            }
        }

        /// <summary>
        /// Marks the preselected artifact in the deployed grid first and then in the local assembly
        /// list; each half does nothing when its list is empty or holds no matching name.
        /// </summary>
        public void SetSelectedArtifact()
        {
            SetSelectedArtifactInDeployedArtifacts();

            SetSelectedArtifactInAssemblyArtifacts();
        }

        public void SetSelectedArtifactInDeployedArtifacts()
        {
            if (!string.IsNullOrEmpty(selectedArtifact))
            {
                if (grdDeployedArtifacts?.Items?.Count > 0)
                {
                    var grideArtifacts = grdDeployedArtifacts.Items.Cast<ArtifactDetails>().ToList();
                    // If selectedArtifact matches no row, the existing selection is left as it is.
                    int artifactIndex = grideArtifacts.FindIndex(artifact => artifact.artifactName == selectedArtifact);

                    if (artifactIndex >= 0)
                    {
                        // Clearing first removes rows selected by select-all or by earlier clicks
                        // before the single match is selected.
                        grdDeployedArtifacts.SelectedIndex = -1;
                        grdDeployedArtifacts.UnselectAll();
                        // Walks ItemsSource, the bound data objects, and rewrites every flag:
                        // matching rows become checked and all others unchecked, so flags left
                        // from earlier clicks are cleared. Example: with the name at rows 0 and 3,
                        // both rows get isChecked true while only row 0 ends up selected.
                        foreach (var art in grdDeployedArtifacts.ItemsSource.Cast<ArtifactDetails>().ToList())
                        {
                            if (art.artifactName == selectedArtifact)
                            {
                                art.isChecked = true;
                                // SelectedIndex comes from the first match in Items. With
                                // duplicate names, the first matching row is the one that ends up
                                // selected.
                                grdDeployedArtifacts.SelectedIndex = artifactIndex;
                            }
                            else
                            {
                                art.isChecked = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same procedure as for the deployed grid, applied to the artifacts read from the local
        /// assembly; the local list is empty until an assembly file has been chosen.
        /// </summary>
        public void SetSelectedArtifactInAssemblyArtifacts()
        {
            if (!string.IsNullOrEmpty(selectedArtifact))
            {
                if (clbLocalAssemblyArtifacts?.Items?.Count > 0)
                {
                    var assemblyArtifacts = clbLocalAssemblyArtifacts.Items.Cast<ArtifactDetails>().ToList();
                    int artifactIndex = assemblyArtifacts.FindIndex(artifact => artifact.artifactName == selectedArtifact);

                    if (artifactIndex >= 0)
                    {
                        clbLocalAssemblyArtifacts.SelectedIndex = -1;
                        clbLocalAssemblyArtifacts.UnselectAll();
                        foreach (var art in clbLocalAssemblyArtifacts.ItemsSource.Cast<ArtifactDetails>().ToList())
                        {
                            if (art.artifactName == selectedArtifact)
                            {
                                art.isChecked = true;
                                clbLocalAssemblyArtifacts.SelectedIndex = artifactIndex;
                            }
                            else
                            {
                                art.isChecked = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refills the application combo from the catalog, then selects either the requested name
        /// or, when none is given, the first application. Clearing the items drops the current
        /// selection, so the SelectionChanged handler can run during the clear as well as during
        /// the new selection.
        /// </summary>
        private void PopulateApplications(string serverName, string databaseName, string applicationName)
        {
            List<string> lstApplications = GlobalHelper.GetApplicationListFromBTS(serverName, databaseName);
            cmbApplication.Items.Clear();
            foreach (var app in lstApplications)
            {
                cmbApplication.Items.Add(app);
            }

            if (!string.IsNullOrEmpty(applicationName))
            {
                // If applicationName is not among the listed applications, the combo stays
                // unselected, but the name is still used for the catalog queries.
                cmbApplication.SelectedItem = applicationName;
            }
            else if (cmbApplication.Items.Count > 0)
            {
                cmbApplication.SelectedIndex = 0;
            }

            // Changing the combo selection above already fires
            // cmbApplication_SelectedIndexChanged, which also repopulates. This explicit call
            // covers the case where the selection did not change.
            PopulateDeployedAssemblies();
        }

        /// <summary>
        /// Lists the solution's orchestration, map, schema and pipeline files in both solution
        /// combos. The wait cursor is set for the duration and cleared in finally, so an exception
        /// from the solution scan is logged without leaving the wait cursor in place.
        /// </summary>
        private void PopulateSolutionArtifacts()
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                // These are the solution file extensions listed as comparable artifacts:
                // orchestration, map, schema and pipeline.
                List<string> lstext = new List<string>() { ".odx", ".btm", ".xsd", ".btp" };

                // One list instance backs both combos: cmbSolutionArtifacts feeds the compare
                // against deployed artifacts and cmbSolutionArtifacts2 the compare against a local
                // DLL. A null result throws at the Count check below and is logged.
                var solutionArtifacts = BizTalkNoSPackage.GetSolutionArtifacts(lstext);

                cmbSolutionArtifacts.ItemsSource = solutionArtifacts;
                cmbSolutionArtifacts.DisplayMemberPath = "artifactName";
                // SelectedValuePath is projectArtifactName, so setting SelectedValue to
                // selectedArtifact only works when it holds a project item name. The index lookup
                // below goes by artifactName instead and overrides it, with -1 when nothing
                // matches.
                cmbSolutionArtifacts.SelectedValuePath = "projectArtifactName";

                // Current Project Artifact
                cmbSolutionArtifacts2.ItemsSource = solutionArtifacts;
                cmbSolutionArtifacts2.DisplayMemberPath = "artifactName";
                cmbSolutionArtifacts2.SelectedValuePath = "projectArtifactName";

                if (solutionArtifacts.Count > 0 && !string.IsNullOrEmpty(selectedArtifact))
                {
                    SetSelectedSolutionItems();

                    SetSelectedArtifact();
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.PopulateSolutionArtifacts : " + ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Selects the preselected artifact in both solution combos. Because both combos are bound
        /// to the same list, the index found in the first is valid for the second, so one lookup
        /// sets both.
        /// </summary>
        private void SetSelectedSolutionItems()
        {
            if (!string.IsNullOrEmpty(selectedArtifact))
            {
                if (cmbSolutionArtifacts?.Items?.Count > 0)
                {
                    cmbSolutionArtifacts.SelectedValue = selectedArtifact;
                    cmbSolutionArtifacts2.SelectedValue = selectedArtifact;
                    var solutionartifacts = cmbSolutionArtifacts.Items.Cast<ArtifactDetails>().ToList();
                    if (solutionartifacts?.Count > 0)
                    {
                        var artifactIndex = solutionartifacts.FindIndex(i => i.artifactName == selectedArtifact);
                        cmbSolutionArtifacts.SelectedIndex = artifactIndex;
                        cmbSolutionArtifacts2.SelectedIndex = artifactIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the deployed-assembly list for the current application and then the artifact grid.
        /// If the connection check fails, only the configuration message is shown and both lists
        /// keep their previous contents.
        /// </summary>
        private void PopulateDeployedAssemblies()
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                if (GlobalHelper.CheckBTSConnectionsbtsDatabase(server, database))
                {
                    if (string.IsNullOrEmpty(application))
                        setDefaultApplication();
                    var lstDeployedAssemblies = assemblies.OrderBy(d => d.DisplayName).ToList();
                    List<BTSAssembly> bTSAssemblies = new List<BTSAssembly>();
                    // Assemblies are sorted by display name and wrapped with isChecked false;
                    // SelectAssemblies(true) below then selects and checks all of them, so after a
                    // reload every deployed assembly starts selected and contributes artifacts.
                    lstDeployedAssemblies.ForEach(assembly => { bTSAssemblies.Add(new BTSAssembly { btsAssembly = assembly, isChecked = false }); });
                    clbDeployedAssemblies.ItemsSource = bTSAssemblies;
                    // isSelectAssemblies suppresses the repopulation that SelectAll's selection
                    // change would trigger, so the artifacts load once, through the explicit call.
                    isSelectAssemblies = true;
                    SelectAssemblies(true);
                    isSelectAssemblies = false;
                    PopulateArtifacts();
                }
                else
                {
                    GlobalHelper.message(string.Format(environmentConfigurationMessage, cmbEnvironment.Text), MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.PopulateDeployedAssemblies : " + ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Fills an empty application name from GlobalHelper.GetCurrentEnvironmentDetails rather
        /// than from the combo; when that source has no name either, application is left as it was.
        /// </summary>
        private void setDefaultApplication()
        {
            var selectedenvironmentdetails = GlobalHelper.GetCurrentEnvironmentDetails();
            if (!string.IsNullOrEmpty(selectedenvironmentdetails?.ApplicationName))
                application = selectedenvironmentdetails.ApplicationName;
        }

        /// <summary>
        /// Lists the artifacts found in the chosen DLL. A null result clears the list; an exception
        /// is logged and leaves the previous list in place, while lblAssemblyPath already shows the
        /// new path.
        /// </summary>
        private void PopulateLocalAssemblyArtifacts(string assemblyPath)
        {
            try
            {
                AssemblyReflectorHelper assref = new AssemblyReflectorHelper();
                var lstLocalAssemblyArtifacts = assref.GetFilesInAssembly(assemblyPath);
                if (lstLocalAssemblyArtifacts?.Count > 0)
                {
                    // Items are reset to unchecked, and the list selection starts empty to match.
                    lstLocalAssemblyArtifacts.ForEach(artifact => artifact.isChecked = false);
                }
                clbLocalAssemblyArtifacts.ItemsSource = lstLocalAssemblyArtifacts;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.PopulateLocalAssemblyArtifacts : " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the deployed artifact grid from the catalog, keeping only artifacts of the
        /// selected types whose assembly is among the selected assemblies. Each of the four
        /// artifact collections is read from the catalog only when its type is selected.
        /// </summary>
        private void PopulateArtifacts()
        {
            try
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                var selectedAssemblies = GetSelectedAssemblies();
                List<ArtifactDetails> listOfArtifacts = new List<ArtifactDetails>();
                List<string> selectedTypes = clbArtifactType.SelectedItems.Cast<ArtifactTypeItem>().Select(i => i.Name.ToString()).ToList();

                // With no artifact types selected, the grid is still reset to an empty list.
                if (selectedTypes.Count > 0)
                {
                    if (GlobalHelper.CheckBTSConnectionsbtsDatabase(server, database))
                    {
                        // Types are handled in the order of the type selection, and each branch
                        // appends its artifacts sorted by FullName, so the grid is grouped by type
                        // and sorted within each group. A type name outside the four known ones
                        // matches no branch and adds nothing.
                        foreach (var selectedType in selectedTypes)
                        {
                            if (selectedType.ToLower() == "orchestrations")
                            {
                                var lstOrchestration = orchestrations.OrderBy(d => d.FullName).ToList();
                                foreach (var orch in lstOrchestration)
                                {
                                    var assemblyName = orch.AssemblyQualifiedName.Substring(orch.AssemblyQualifiedName.IndexOf(",") + 1).Trim();
                                    if (selectedAssemblies.Contains(assemblyName))
                                    {
                                        listOfArtifacts.Add(new ArtifactDetails()
                                        {
                                            artifactName = orch.FullName,
                                            assemblyName = assemblyName,
                                            artifactType = ArtifactType.Orchestration,
                                            isChecked = false
                                        });
                                    }
                                }
                            }
                            if (selectedType.ToLower() == "transforms")
                            {
                                var lstTransforms = transforms.OrderBy(d => d.FullName).ToList();
                                foreach (var bmap in lstTransforms)
                                {
                                    var assemblyName = bmap.AssemblyQualifiedName.Substring(bmap.AssemblyQualifiedName.IndexOf(",") + 1).Trim();
                                    if (selectedAssemblies.Contains(assemblyName))
                                    {
                                        listOfArtifacts.Add(new ArtifactDetails()
                                        {
                                            artifactName = bmap.FullName,
                                            assemblyName = assemblyName,
                                            artifactType = ArtifactType.Transform,
                                            isChecked = false
                                        });
                                    }
                                }
                            }
                            if (selectedType.ToLower() == "schemas")
                            {
                                var lstSchemas = schemas.OrderBy(d => d.FullName).ToList();
                                foreach (var schemaDoc in lstSchemas)
                                {
                                    var assemblyName = schemaDoc.AssemblyQualifiedName.Substring(schemaDoc.AssemblyQualifiedName.IndexOf(",") + 1).Trim();
                                    if (selectedAssemblies.Contains(assemblyName))
                                    {
                                        // A schema already listed for the same assembly is
                                        // skipped, so each schema full name and assembly pair
                                        // appears only once.
                                        if (!listOfArtifacts.Any(a => a.artifactName.Trim() == schemaDoc.FullName && a.assemblyName == assemblyName))
                                        {
                                            listOfArtifacts.Add(new ArtifactDetails()
                                            {
                                                artifactName = schemaDoc.FullName,
                                                assemblyName = assemblyName,
                                                artifactType = ArtifactType.Schema,
                                                isChecked = false
                                            });
                                        }
                                    }
                                }
                            }
                            if (selectedType.ToLower() == "pipelines")
                            {
                                var lstPipelines = pipelines.OrderBy(d => d.FullName).ToList();
                                foreach (var pip in lstPipelines)
                                {
                                    var assemblyName = pip.AssemblyQualifiedName.Substring(pip.AssemblyQualifiedName.IndexOf(",") + 1).Trim();
                                    if (selectedAssemblies.Contains(assemblyName))
                                    {
                                        listOfArtifacts.Add(new ArtifactDetails()
                                        {
                                            artifactName = pip.FullName,
                                            assemblyName = assemblyName,
                                            artifactType = ArtifactType.Pipeline,
                                            isChecked = false
                                        });
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        GlobalHelper.message(string.Format(environmentConfigurationMessage, cmbEnvironment.Text), MessageBoxIcon.Information);
                    }
                }

                grdDeployedArtifacts.ItemsSource = listOfArtifacts;
                // The grid rows are rebuilt with isChecked false. Only the "select all" checkbox
                // decides the new grid selection.
                SelectArtifacts(chbSelectAllArtifacts.IsChecked == true);

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.PopulateArtifacts : " + ex.Message);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Compares one deployed artifact with one solution file. It checks that both sides have
        /// the same artifact type and asks for confirmation when their names differ. It then
        /// extracts the deployed assembly into a folder and passes the first extracted assembly,
        /// the deployed type name and the solution file path to checkdifferences.
        /// </summary>
        private void CompareInApplication()
        {
            try
            {
                string assemblyPath = string.Empty;
                string artifactTypeNameASM = string.Empty;
                string artifactTypeName = string.Empty;
                bool isSelectedValid = false;
                ArtifactType type = ArtifactType.Invalid;
                AssemblyReflectorHelper assref = new AssemblyReflectorHelper();
                var selectedArtifacts = GetSelectedDeployedArtifacts();

                // Compare needs exactly one deployed artifact and one solution artifact. A count
                // of zero with a solution item selected falls through to the last message.
                if (selectedArtifacts.Count == 1 && cmbSolutionArtifacts.SelectedIndex > -1)
                {
                    var artASMSelected = selectedArtifacts[0] as ArtifactDetails;
                    var artDevSelected = cmbSolutionArtifacts.SelectedItem as ArtifactDetails;

                    // The artifact type is taken from projectArtifactName here, but the
                    // local-assembly compare uses projectFilePath. The two must resolve to the
                    // same type for a match.
                    if (artASMSelected.artifactType.ToString().Trim() == solh.getArtifactType(artDevSelected.projectArtifactName).ToString().Trim())
                    {
                        if (artASMSelected.artifactName.Trim().Equals(artDevSelected.artifactName.Trim()))
                        {
                            isSelectedValid = true;
                        }
                        else
                        {
                            // Yes accepts the pair despite the name mismatch; No leaves
                            // isSelectedValid false, so the method ends without a further message.
                            MessageBoxResult result = System.Windows.MessageBox.Show("Artifact type names are different!"
                                + " Do you need to Compare the selected artifacts?", "Compare Artifacts", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (result == MessageBoxResult.Yes)
                                isSelectedValid = true;
                        }
                    }
                    else
                    {
                        isSelectedValid = false;
                        System.Windows.MessageBox.Show("Artifact types are different! Please select the same type of artifact to compare.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    if (isSelectedValid)
                    {
                        // The kind of extraction follows the solution file's extension,
                        // lower-cased so that .ODX and .odx behave alike. Example: Map1.btm
                        // selects the transform extraction and ArtifactType.Transform.
                        string ext = System.IO.Path.GetExtension(artDevSelected.projectArtifactName).ToLower();
                        switch (ext)
                        {
                            case ".odx":
                                type = ArtifactType.Orchestration;
                                // The Extract*Assembly helpers return a folder path;
                                // bizTalkAssemblyFolder is appended to it. The first assembly
                                // listed there is taken as the assembly to compare.
                                assemblyPath = assref.ExtractOrchestrationAssembly(server, database, application, selectedArtifacts) + bizTalkAssemblyFolder;
                                break;
                            case ".xsd":
                                type = ArtifactType.Schema;
                                assemblyPath = assref.ExtractSchemaAssembly(server, database, application, selectedArtifacts) + bizTalkAssemblyFolder;
                                break;
                            case ".btm":
                                type = ArtifactType.Transform;
                                assemblyPath = assref.ExtractTransformAssembly(server, database, application, selectedArtifacts) + bizTalkAssemblyFolder;
                                break;
                            case ".btp":
                                type = ArtifactType.Pipeline;
                                assemblyPath = assref.ExtractPipelineAssembly(server, database, application, selectedArtifacts) + bizTalkAssemblyFolder;
                                break;
                        }

                        List<ExtractAssemblyInformation> lstExtractAssemblies = assref.GetExtractAssemblyInformation(assemblyPath);

                        // When the extraction folder yields no assemblies, the method ends without
                        // a compare and without a message.
                        if (lstExtractAssemblies.Count > 0)
                        {
                            artifactTypeNameASM = lstExtractAssemblies[0].assemblyName;
                            artifactTypeName = selectedArtifacts[0].artifactName;
                            checkdifferences(artifactTypeNameASM, artifactTypeName, artifactTypeName, artDevSelected.projectFilePath, type);
                        }
                    }
                }
                else if (selectedArtifacts.Count > 1)
                {
                    System.Windows.MessageBox.Show("Please select any one of the artifact to compare.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else if (selectedArtifacts.Count == 0 || cmbSolutionArtifacts.SelectedIndex < 0)
                {
                    System.Windows.MessageBox.Show("Please select an artifact from deployed and solution artifact list to compare.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.CompareInApplication : " + ex.Message);
            }
        }

        /// <summary>
        /// Extracts the selected deployed artifacts into a user-chosen folder and reports each
        /// result. For every selected type, it asks the helper to extract the assemblies of the
        /// selected artifacts. It then pairs each catalog artifact that is also selected with the
        /// extracted file of its assembly, and writes the artifact text through
        /// ExtractArtifactFromDLL. Cancelling the folder dialog ends the method without a message.
        /// </summary>
        private void ExtractArtifactsFromApplication(List<ArtifactDetails> lstArtifactSelected)
        {
            bool isSuccess = false;
            var lstAssembliesOrch = new List<ExtractAssemblyInformation>();
            var lstAssembliesTransform = new List<ExtractAssemblyInformation>();
            var lstAssembliesPipeline = new List<ExtractAssemblyInformation>();
            var lstAssembliesSchema = new List<ExtractAssemblyInformation>();
            var reportDetails = new List<ReportDetails>();

            try
            {
                FolderBrowserDialog Browse = new FolderBrowserDialog();
                DialogResult result = Browse.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // When the connection check fails, nothing is extracted and no message is
                    // shown here.
                    if (GlobalHelper.CheckBTSConnectionsbtsDatabase(server, database))
                    {
                        string assembliesFolderPath = string.Empty;

                        AssemblyReflectorHelper assref = new AssemblyReflectorHelper();

                        // The loop is driven by the selected artifact types, not by the types of
                        // the selected rows; a selected row is extracted only under its own type's
                        // branch.
                        foreach (var type in clbArtifactType.SelectedItems.Cast<ArtifactTypeItem>().ToList())
                        {
                            var arttype = type;
                            string type1 = arttype.Name.ToString().Trim().ToLower();
                            bool openArtifact = false;
                            // The open-after-extract choice is read from the deployed tab's
                            // checkbox; the local tab uses chbAssemblyOpenArtifacts instead.
                            if (checkBoxOpenit?.IsChecked == true) openArtifact = true;

                            if (type1.ToLower() == "orchestrations")
                            {
                                // The helper receives the whole selection, including artifacts of
                                // other types, and returns the folder it extracted to.
                                assembliesFolderPath = assref.ExtractOrchestrationAssembly(server, database, application, lstArtifactSelected) + bizTalkAssemblyFolder;
                                lstAssembliesOrch = assref.GetExtractAssemblyInformation(assembliesFolderPath);
                                // This is a nested loop over deployed orchestrations and extracted
                                // assemblies. For each selected orchestration, the extracted
                                // assembly whose full name is the orchestration's assembly is used,
                                // and the inner loop then breaks, so the file is written once.
                                foreach (var orchestration in orchestrations.OrderBy(o => o.FullName).ToList())
                                {
                                    foreach (var assembly in lstAssembliesOrch)
                                    {
                                        // Finds the selected row for this catalog orchestration by
                                        // full name and exact assembly display name. The
                                        // orchestration and transform lookups do not trim the
                                        // assembly name, while the schema and pipeline lookups do.
                                        // The lookup does not depend on the inner loop's assembly.
                                        var orch = lstArtifactSelected.FirstOrDefault(a => a.artifactName.Equals(orchestration.FullName) && a.assemblyName.Equals(orchestration.BtsAssembly.DisplayName));
                                        // AssemblyName.GetAssemblyName reads the identity from the
                                        // extracted file at this path, so assemblyName here is a
                                        // file path. A file that is not a .NET assembly throws,
                                        // which ends the whole extraction in the catch below with
                                        // the failure message.
                                        if (orch != null && AssemblyName.GetAssemblyName(assembly.assemblyName).FullName == orchestration.BtsAssembly.DisplayName)
                                        {
                                            string fn;
                                            ReportDetails detailsreport = new ReportDetails() { artifactName = orchestration.FullName };
                                            // Each artifact type is written to its own subfolder
                                            // named after the enum value, for example <chosen
                                            // folder>\Orchestration.
                                            if (ExtractArtifactFromDLL(System.IO.Path.Combine(Browse.SelectedPath, ArtifactType.Orchestration.ToString()), assembly.assemblyName, orchestration.BtsAssembly.Version, orchestration.FullName, ArtifactType.Orchestration, openArtifact, out fn))
                                            {
                                                detailsreport.status = "Extraction completed successfully.";
                                                detailsreport.filePath = fn;
                                            }
                                            else
                                            {
                                                // False is also returned when opening was requested
                                                // and the editor did not open the written file, so
                                                // that case is reported with this status too.
                                                detailsreport.status = "Artifact is not found in the assembly: " + orchestration.BtsAssembly.DisplayName;
                                            }
                                            reportDetails.Add(detailsreport);
                                            break;
                                        }
                                    }
                                    // isSuccess becomes true as soon as any orchestration exists,
                                    // even if nothing was selected or extracted, so the report and
                                    // success message still appear.
                                    isSuccess = true;
                                }
                            }
                            if (type1.ToLower() == "transforms")
                            {
                                assembliesFolderPath = assref.ExtractTransformAssembly(server, database, application, lstArtifactSelected) + bizTalkAssemblyFolder;
                                lstAssembliesTransform = assref.GetExtractAssemblyInformation(assembliesFolderPath);
                                // Same pairing as for orchestrations, with the file written under
                                // the Transform subfolder.
                                foreach (var transform in transforms.OrderBy(t => t.FullName).ToList())
                                {
                                    foreach (var assembly in lstAssembliesTransform)
                                    {
                                        var tr = lstArtifactSelected.FirstOrDefault(a => a.artifactName.Equals(transform.FullName) && a.assemblyName.Equals(transform.BtsAssembly.DisplayName));
                                        if (tr != null && AssemblyName.GetAssemblyName(assembly.assemblyName).FullName == transform.BtsAssembly.DisplayName)
                                        {
                                            string fn;
                                            ReportDetails detailsreport = new ReportDetails() { artifactName = transform.FullName };
                                            if (ExtractArtifactFromDLL(System.IO.Path.Combine(Browse.SelectedPath, ArtifactType.Transform.ToString()), assembly.assemblyName, transform.BtsAssembly.Version, transform.FullName, ArtifactType.Transform, openArtifact, out fn))
                                            {
                                                detailsreport.status = "Extraction completed successfully.";
                                                detailsreport.filePath = fn;
                                            }
                                            else
                                            {
                                                detailsreport.status = "Artifact is not found in the assembly: " + transform.BtsAssembly.DisplayName;
                                            }
                                            reportDetails.Add(detailsreport);
                                            break;
                                        }
                                    }
                                    isSuccess = true;
                                }
                            }
                            if (type1.ToLower() == "schemas")
                            {
                                assembliesFolderPath = assref.ExtractSchemaAssembly(server, database, application, lstArtifactSelected) + bizTalkAssemblyFolder;
                                lstAssembliesSchema = assref.GetExtractAssemblyInformation(assembliesFolderPath);
                                // Records each schema name and assembly pair once it has been
                                // written; it is local to the schema branch, so it starts empty on
                                // every extraction run.
                                var extractedSchemaFromAssembly = new List<ArtifactDetails>();
                                foreach (var schema in schemas.OrderBy(s => s.FullName).ToList())
                                {
                                    foreach (var assembly in lstAssembliesSchema)
                                    {
                                        // extractedSchemaFromAssembly keeps a schema listed under
                                        // several extracted assemblies from being written more
                                        // than once.
                                        if (!extractedSchemaFromAssembly.Any(a => a.artifactName.Equals(schema.FullName) && a.assemblyName.Equals(schema.BtsAssembly.DisplayName)))
                                        {
                                            var sc = lstArtifactSelected.FirstOrDefault(a => a.artifactName.Equals(schema.FullName) && a.assemblyName.Trim() == schema.BtsAssembly.DisplayName.Trim());
                                            if (sc != null && AssemblyName.GetAssemblyName(assembly.assemblyName).FullName == schema.BtsAssembly.DisplayName)
                                            {
                                                extractedSchemaFromAssembly.Add(new ArtifactDetails() { artifactName = schema.FullName, assemblyName = schema.BtsAssembly.DisplayName });
                                                string fn;
                                                ReportDetails detailsreport = new ReportDetails() { artifactName = schema.FullName };
                                                if (ExtractArtifactFromDLL(System.IO.Path.Combine(Browse.SelectedPath, ArtifactType.Schema.ToString()), assembly.assemblyName, schema.BtsAssembly.Version, schema.FullName, ArtifactType.Schema, openArtifact, out fn))
                                                {
                                                    detailsreport.status = "Extraction completed successfully.";
                                                    detailsreport.filePath = fn;
                                                }
                                                else
                                                {
                                                    detailsreport.status = "Artifact is not found in the assembly: " + schema.BtsAssembly.DisplayName;
                                                }
                                                reportDetails.Add(detailsreport);
                                                break;
                                            }

                                        }
                                    }
                                    isSuccess = true;
                                }
                            }
                            if (type1.ToLower() == "pipelines")
                            {
                                assembliesFolderPath = assref.ExtractPipelineAssembly(server, database, application, lstArtifactSelected) + bizTalkAssemblyFolder;
                                lstAssembliesPipeline = assref.GetExtractAssemblyInformation(assembliesFolderPath);
                                // Same pairing for pipelines, written under the Pipeline
                                // subfolder, with trimmed assembly names in the lookup.
                                foreach (var pipeline in pipelines.OrderBy(p => p.FullName).ToList())
                                {
                                    foreach (var assembly in lstAssembliesPipeline)
                                    {
                                        var pip = lstArtifactSelected.FirstOrDefault(a => a.artifactName.Equals(pipeline.FullName) && a.assemblyName.Trim() == pipeline.BtsAssembly.DisplayName.Trim());
                                        if (pip != null && AssemblyName.GetAssemblyName(assembly.assemblyName).FullName == pipeline.BtsAssembly.DisplayName)
                                        {
                                            string fn;
                                            ReportDetails detailsreport = new ReportDetails() { artifactName = pipeline.FullName };
                                            if (ExtractArtifactFromDLL(System.IO.Path.Combine(Browse.SelectedPath, ArtifactType.Pipeline.ToString()), assembly.assemblyName, pipeline.BtsAssembly.Version, pipeline.FullName, ArtifactType.Pipeline, openArtifact, out fn))
                                            {
                                                detailsreport.status = "Extraction completed successfully.";
                                                detailsreport.filePath = fn;
                                            }
                                            else
                                            {
                                                detailsreport.status = "Artifact is not found in the assembly: " + pipeline.BtsAssembly.DisplayName;
                                            }
                                            reportDetails.Add(detailsreport);
                                            break;
                                        }
                                    }
                                    isSuccess = true;
                                }
                            }
                        }
                        if (isSuccess)
                        {
                            // The report is opened non-modally with Show, so the success message
                            // box appears while the report window is open; rows for artifacts that
                            // were not written carry their not-found status.
                            Report reportDetailsWindow = new Report()
                            {
                                appObject = applicationObject,
                                ReportTitle = "Jackhammering - Extract Artifacts from selected assemblies",
                                ReportDataSource = reportDetails
                            };
                            reportDetailsWindow.Show();
                            System.Windows.MessageBox.Show("Extraction process has been completed successfully!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // This path logs the stack trace as well and also informs the user, while most
                // other methods here only log.
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyreflector.ExtractArtifactsFromApplication : " + ex.Message + "\r\n" + ex.StackTrace);
                System.Windows.MessageBox.Show("There has been some failure in the extraction process, please verify the log file in %AppData% folder.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private bool ExtractArtifactFromDLL(string outputPath, string assemblyname, string assemblyVersion, string arttypetoInstance, ArtifactType type, bool openArtifact, out string extractFileName)
        {
            bool ret = false;
            extractFileName = string.Empty;
            try
            {

                string dataContent = string.Empty;
                if (!string.IsNullOrWhiteSpace(assemblyname))
                {
                    // A name that ends in ".dll" is treated as a file path and loaded with
                    // LoadFrom. Any other name is treated as a display name for Assembly.Load.
                    var isasslocation = assemblyname.ToLower().EndsWith(".dll");
                    dataContent = loadArtifactDataASM(type, assemblyname, arttypetoInstance, isasslocation);
                }

                // An empty or null artifact text means no file is written and the method returns
                // false. The report then shows the artifact as not found.
                if (!string.IsNullOrEmpty(dataContent))
                {
                    if (!System.IO.Directory.Exists(outputPath))
                    {
                        // CreateDirectory also creates missing parent folders, so the per-type
                        // subfolder under the chosen folder is made on first use.
                        System.IO.Directory.CreateDirectory(outputPath);
                    }
                    string fileName = string.Empty;
                    string newdataContent = createArtifactFile(type, ref fileName, arttypetoInstance, dataContent, assemblyVersion);
                    extractFileName = System.IO.Path.Combine(outputPath, fileName);
                    System.IO.File.WriteAllText(extractFileName, newdataContent);
                    if (openArtifact)
                    {
                        // When opening was requested, success also depends on the editor opening
                        // the file, even though the file has already been written.
                        if (solh.openartifact(extractFileName, type))
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.ExtractGetArtifactFromDLL : " + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// The parameters are used out of order. Callers pass the extracted assembly path as
        /// assemblyPath and the type name as artifactTypeNameASM. From the deployed tab, the first
        /// argument is the assembly name taken from the extraction list.
        /// </summary>
        private void checkdifferences(string assemblyPath, string artifactTypeNameASM, string artifactTypeName, string artifactFileName, ArtifactType type, bool isAssemblyView = false)
        {
            try
            {
                string dataFromASM = string.Empty;
                string dataFromVS = string.Empty;
                string vernum = string.Empty;

                // The solution file is read first; the assembly is then loaded from assemblyPath
                // only to read its version. If assemblyPath cannot be loaded, LoadFrom throws and
                // the catch shows the exception text.
                dataFromVS = loadArtifactDataVS(type, artifactFileName);
                Assembly assembly = Assembly.LoadFrom(assemblyPath);
                if (assembly != null)
                {
                    Version VS = assembly.GetName().Version;
                    vernum = string.Format("{0}.{1}.{2}.{3}", VS.Major, VS.Minor, VS.Build, VS.Revision);
                }

                // With an empty type name, no assembly text is loaded and dataFromASM stays empty,
                // so any non-empty solution text is then reported as different.
                if (!string.IsNullOrEmpty(artifactTypeName))
                {
                    dataFromASM = loadArtifactDataASM(type, assemblyPath, artifactTypeNameASM, assemblyPath.ToLower().EndsWith(".dll"));

                    // When the artifact type was not found in the assembly, the comparison stops
                    // here with an error and no diff is written.
                    if (isDifferentAssembly)
                    {
                        System.Windows.MessageBox.Show("Please make sure the selected artifacts are present in the assembly.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }

                // Line breaks are removed and the text is trimmed on both sides, so differences in
                // line endings or line wrapping alone never report a difference. A null result
                // from either loader throws here, and the catch shows the error.
                dg(ref dataFromVS);
                dg(ref dataFromASM);

                //replace the double quotes with single
                if (type == ArtifactType.Orchestration)
                {
                    // The solution orchestration text has its double quotes swapped for single
                    // quotes, apparently to match how the compiled designer XML quotes attributes.
                    // The assembly-side text is left untouched.
                    dataFromVS = dataFromVS.Replace("\"", "'");
                }

                if (type == ArtifactType.Pipeline)
                {
                    // This repeats the pipeline literal clean-up on the solution side. The
                    // assembly side is not touched here.
                    dataFromVS = dataFromVS.Replace("\\", "").Replace("+", "").Replace("\"\"", "");
                }

                // Ordinal, case-sensitive string comparison after the normalisation above; any
                // remaining character difference, including indentation inside the text, counts as
                // different.
                if (dataFromASM != dataFromVS)
                {
                    string artNamePath = "\nDeployed " + type.ToString() + " Artifact: " + artifactTypeName + " is different from artifact in this Solution\n";
                    // OK opens a folder dialog for the diff files; Cancel ends the compare without
                    // writing anything.
                    MessageBoxResult result = System.Windows.MessageBox.Show("Different!\n" + artNamePath + "\nSelect the directory to extract the differences.", "Warning", MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                    if (result == MessageBoxResult.OK)
                    {
                        FolderBrowserDialog Browse = new FolderBrowserDialog();
                        DialogResult results = Browse.ShowDialog();
                        if (results == DialogResult.OK)
                        {
                            string extractPath = Browse.SelectedPath;
                            string fileName = string.Empty;
                            string newDataFrmASM;
                            string newDataFrmVS;
                            Guid gid = Guid.NewGuid();
                            // A GUID is passed as the "assemblyVersion" part of the file name so
                            // that both generated files get unique names. The compiled file is
                            // then renamed to carry the real assembly version (vernum) instead.
                            newDataFrmASM = createArtifactFile(type, ref fileName, artifactTypeName, GlobalHelper.FormatXMLString(dataFromASM), gid.ToString());
                            string asmFile = System.IO.Path.Combine(extractPath, "COMPILED_" + System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + vernum + System.IO.Path.GetExtension(fileName));
                            System.IO.File.WriteAllText(asmFile, newDataFrmASM);
                            // The deployed tab's open checkbox is honoured in both views; the
                            // local view additionally honours its own checkbox.
                            if (checkBoxOpenit?.IsChecked == true) solh.openartifact(asmFile, type);
                            if (isAssemblyView)
                            {
                                if (chbAssemblyOpenArtifacts != null && chbAssemblyOpenArtifacts.IsChecked == true) solh.openartifact(asmFile, type);
                            }
                            // This second call sets fileName to the same value, because type, name
                            // and GUID are unchanged; only the returned text differs.
                            newDataFrmVS = createArtifactFile(type, ref fileName, artifactTypeName, GlobalHelper.FormatXMLString(dataFromVS), gid.ToString());
                            // The solution-side file is named after the project file, with the
                            // GUID, using the extension that createArtifactFile chose for the
                            // compiled side.
                            string devFile = System.IO.Path.Combine(extractPath, "VS_" + System.IO.Path.GetFileNameWithoutExtension(artifactFileName) + "_" + gid + System.IO.Path.GetExtension(fileName));

                            // The solution-side file is written as UTF-8 without a BOM. The
                            // compiled file uses WriteAllText's default encoding.
                            System.IO.File.WriteAllText(devFile, newDataFrmVS, new System.Text.UTF8Encoding(false));
                            // Unlike the check on the compiled file, this uses no
                            // null-conditional, so checkBoxOpenit must exist.
                            if (checkBoxOpenit.IsChecked == true) solh.openartifact(devFile, type);

                            // Compare both files in Visual Studio.
                            applicationObject.ExecuteCommand("Tools.DiffFiles", "\"" + asmFile + "\" \"" + devFile + "\" \"Compiled Artifact\" \"VS Artifact\"");
                        }
                    }
                }
                else
                {
                    // Identical here means identical after line breaks are removed, the ends are
                    // trimmed and the per-type rewrites above are applied.
                    System.Windows.MessageBox.Show("Compare process is completed successfully! Both files are identical.", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.CheckDifferences : " + ex.Message);
                System.Windows.MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private string createArtifactFile(ArtifactType type, ref string filename, string artypename, string content, string assemblyVersion)
        {
            try
            {
                switch (type)
                {
                    case ArtifactType.Orchestration:
                        // The name pattern is the same for all four kinds; only the extension
                        // differs. A null content needs no check here, because C# string
                        // concatenation treats null as empty.
                        filename = artypename + "_" + assemblyVersion + "_.odx";
                        // Orchestration output is wrapped in the same __DESIGNER_DATA preprocessor
                        // block and XML declaration that .odx files use, so the file can be opened
                        // in the orchestration designer.
                        content = "#if __DESIGNER_DATA\r\n#error Do not define __DESIGNER_DATA.\r\n<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>\r\n"
                                + content
                                + "\r\n#endif // __DESIGNER_DATA";
                        break;

                    case ArtifactType.Transform:
                        // Maps are written as .xslt, because the assembly holds the compiled XSLT
                        // rather than the .btm design file.
                        filename = artypename + "_" + assemblyVersion + "_.xslt";
                        content = content ?? "";
                        break;

                    case ArtifactType.Schema:
                        filename = artypename + "_" + assemblyVersion + "_.xsd";
                        content = content ?? "";
                        break;
                    case ArtifactType.Pipeline:
                        filename = artypename + "_" + assemblyVersion + "_.btp";
                        content = content ?? "";
                        break;
                }
                return content;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.createArtifactFile : " + ex.Message);
                return null;
            }


        }

        /// <summary>
        /// Dispatches by artifact type to the reflection loader that knows where the compiled text
        /// lives: maps and schemas share LoadInternalArtifactData, while orchestrations and
        /// pipelines have their own loaders. A null from a loader is passed straight through, and a
        /// type outside the four cases returns an empty string.
        /// </summary>
        private string loadArtifactDataASM(ArtifactType type, string assname, string artypename, bool isasslocation)
        {
            try
            {
                string dataResult = "";
                isDifferentAssembly = false;
                switch (type)
                {
                    case ArtifactType.Orchestration:
                        dataResult = LoadInternalDataOrchestration(assname, artypename, isasslocation);
                        break;

                    case ArtifactType.Transform:
                        dataResult = LoadInternalArtifactData(assname, artypename, isasslocation);
                        break;

                    case ArtifactType.Schema:
                        dataResult = LoadInternalArtifactData(assname, artypename, isasslocation);
                        break;

                    case ArtifactType.Pipeline:
                        dataResult = LoadInternalDataPipeline(assname, artypename, isasslocation);
                        break;
                }
                return dataResult;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.loadArtifactDataASM : " + ex.Message);
                return null;
            }

        }

        /// <summary>
        /// Reads the solution-side text of an artifact in the same shape as the matching assembly
        /// loader produces, so that checkdifferences can compare the two strings directly. Schemas
        /// are read from the file itself and orchestrations from the designer block in the .odx.
        /// Maps and pipelines are read from filename with .cs appended, for example Map1.btm.cs. A
        /// read failure is logged and returns null.
        /// </summary>
        private string loadArtifactDataVS(ArtifactType type, string filename)
        {
            try
            {
                string retdata = "";
                string dataFromFile = "";
                int startPos = 0;
                int endPos = 0;
                switch (type)
                {
                    case ArtifactType.Orchestration:
                        dataFromFile = System.IO.File.ReadAllText(filename);

                        // Only the text between the XML declaration's "?>" and the first "#endif
                        // // __DESIGNER_DATA" marker is kept. If either marker is missing or sits
                        // at index 0, the result stays empty, so the compare sees an empty source
                        // artifact rather than failing.
                        string strtext = dataFromFile.Substring(dataFromFile.IndexOf("#endif // __DESIGNER_DATA") + 1);

                        // The result of this Replace is discarded, so the encoding text in
                        // dataFromFile is left unchanged.
                        dataFromFile.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");

                        int startindex = dataFromFile.IndexOf("?>");
                        int lastindex = dataFromFile.IndexOf("#endif // __DESIGNER_DATA");
                        if (startindex > 0 && lastindex > 0)
                        {
                            // Example: with ?> at index 100 and the marker at 500, Substring(102,
                            // 398) keeps indices 102 to 499, everything between the two markers.
                            retdata = dataFromFile.Substring(startindex + 2, lastindex - (startindex + 2));
                        }
                        break;

                    case ArtifactType.Transform:
                        dataFromFile = System.IO.File.ReadAllText(filename + ".cs");
                        // The map XML is read from the generated code-behind file (filename +
                        // ".cs") as the verbatim string literal assigned to _strMap. The literal
                        // ends at the first ';' after the declaration, so a ';' inside the XML
                        // would cut the text short. The length arithmetic drops the closing quote.
                        // If the declaration is absent, startPos is -1 and Substring throws; the
                        // catch then returns null.
                        startPos = dataFromFile.IndexOf("private const string _strMap = @\"");
                        endPos = dataFromFile.IndexOf(";", (startPos + 1));

                        // Example: with the declaration at index 10 and the first semicolon at 60,
                        // the 33-character prefix ends at 43 and the length is 60 - 44 = 16, which
                        // keeps indices 43 to 58 and leaves out the closing quote at 59.
                        dataFromFile = dataFromFile.Substring(startPos + "private const string _strMap = @\"".Length, endPos - (startPos + "private const string _strMap = @\"".Length + 1));

                        // Inside a verbatim literal a quote is written as "". Collapsing "" to "
                        // restores the map XML as the assembly's XmlContent returns it.
                        retdata = dataFromFile.Replace("\"\"", "\"");
                        break;

                    case ArtifactType.Schema:
                        dataFromFile = System.IO.File.ReadAllText(filename);
                        // Only this exact declaration, with version and encoding and nothing else,
                        // is rewritten; LoadInternalArtifactData on the assembly side replaces
                        // every utf-16 occurrence instead.
                        dataFromFile = dataFromFile.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "<?xml version=\"1.0\" encoding=\"utf-8\"?>");

                        retdata = dataFromFile;
                        break;
                    case ArtifactType.Pipeline:
                        AssemblyReflectorHelper assref = new AssemblyReflectorHelper();
                        dataFromFile = System.IO.File.ReadAllText(filename + ".cs");
                        // The pipeline type is inferred here from the code-behind text and on the
                        // assembly side from the compiled type; ProcessPipelineData uses it on
                        // both sides.
                        PipelineType pipelineType = assref.GetPipelineType(dataFromFile);
                        // The pipeline XML is read from the code-behind as a regular string
                        // literal, which may be split across lines with '+' and uses backslash
                        // escapes. The next steps strip newlines, backslashes, '+' and "" so the
                        // text lines up with the compiled XmlContent after the same normalisation
                        // in checkdifferences.
                        startPos = dataFromFile.IndexOf("private const string _strPipeline = \"");
                        endPos = dataFromFile.IndexOf(";", (startPos + 1));
                        dataFromFile = dataFromFile.Substring(startPos + "private const string _strPipeline = \"".Length, endPos - (startPos + "private const string _strPipeline = \"".Length + 1));

                        // Every utf-16 occurrence in the text is replaced, not only the one in the
                        // declaration, as on the assembly side.
                        dataFromFile = dataFromFile.Replace("utf-16", "utf-8");

                        dataFromFile = dataFromFile.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
                        dataFromFile = dataFromFile.Replace("\\", "");
                        dataFromFile = dataFromFile.Replace("+", "");
                        dataFromFile = dataFromFile.Replace("\"\"", "");

                        // Both the source side and the assembly side go through
                        // ProcessPipelineData with the same pipeline type, so any policy-path and
                        // CategoryId rewrites cancel out in the comparison.
                        retdata = ProcessPipelineData(dataFromFile, pipelineType);
                        break;
                }
                return retdata;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.loadArtifactDataVS : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the orchestration designer XML compiled into the assembly, or an empty string
        /// with isDifferentAssembly set when the type is absent. isasslocation chooses between
        /// loading by file path and loading by display name.
        /// </summary>
        private string LoadInternalDataOrchestration(string parentAssemblyName, string artypename, bool isasslocation)
        {
            try
            {
                Assembly mapassemblyofparent;

                if (isasslocation)
                    mapassemblyofparent = Assembly.LoadFrom(parentAssemblyName);
                else
                    mapassemblyofparent = Assembly.Load(parentAssemblyName);

                // The assembly is reloaded from its Location, which yields a LoadFrom-context
                // assembly. When the name resolves to the GAC, this is the deployed copy.
                Assembly mapassembly = Assembly.LoadFrom(mapassemblyofparent.Location);
                // GetType with just a name returns null instead of throwing when no such type
                // exists, which is what the check below relies on.
                Type maptype = mapassembly.GetType(artypename);
                if (maptype == null)
                {
                    // isDifferentAssembly tells checkdifferences that the requested type is not in
                    // this assembly. loadArtifactDataASM resets it to false at the start of every
                    // call, so only the latest load counts.
                    isDifferentAssembly = true;
                    return string.Empty;
                }

                // The orchestration designer XML is read from the private static field _symODXML
                // of the orchestration type. The text up to and including the XML declaration is
                // stripped so that it aligns with loadArtifactDataVS. A missing field makes
                // GetField return null, and GetValue then throws; the catch returns null.
                FieldInfo fieldsym = maptype.GetField("_symInfo", BindingFlags.Static | BindingFlags.NonPublic);
                object valuesym = fieldsym.GetValue(maptype);
                var tempData = valuesym != null ? valuesym.ToString() : string.Empty;

                FieldInfo objinfo = maptype.GetField("_symODXML", BindingFlags.Static | BindingFlags.NonPublic);
                // For a static field, the object passed to GetValue is ignored, so passing the
                // Type itself works.
                object valueobj = objinfo.GetValue(maptype);

                var dataResultsym = valueobj != null ? valueobj.ToString() : string.Empty;

                int startindex = dataResultsym.IndexOf("?>");
                // Example: text that starts with an XML declaration followed by a line break and
                // <Module> keeps the line break and <Module>, and dg later removes the break.
                // Without ?> the text is returned whole.
                if (startindex > 0)
                {
                    dataResultsym = dataResultsym.Substring(startindex + 2);
                }
                return dataResultsym;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.LoadInternalDataOrchestration : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the XmlContent of a map or schema type from the assembly with utf-16 replaced by
        /// utf-8, or an empty string with isDifferentAssembly set when the type is absent. A
        /// missing XmlContent property makes GetProperty return null, and the GetValue call then
        /// throws into the catch, which logs and returns null.
        /// </summary>
        private string LoadInternalArtifactData(string parentAssemblyName, string artypename, bool isasslocation)
        {
            try
            {
                Assembly mapassemblyofparent;

                if (isasslocation)
                    mapassemblyofparent = Assembly.LoadFrom(parentAssemblyName);
                else
                    mapassemblyofparent = Assembly.Load(parentAssemblyName);

                Assembly mapassembly = Assembly.LoadFrom(mapassemblyofparent.Location);
                Type schemaType = mapassembly.GetType(artypename);
                if (schemaType == null)
                {
                    isDifferentAssembly = true;
                    return string.Empty;
                }

                // CreateInstance needs a public parameterless constructor. The generated map and
                // schema classes expose their XML through the public instance property XmlContent.
                object schemaRef = mapassembly.CreateInstance(artypename);

                PropertyInfo schemaProperty = schemaRef.GetType().GetProperty("XmlContent",
                    BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.GetProperty);
                object value = schemaProperty.GetValue(schemaRef, null);
                var data = value != null ? value.ToString() : string.Empty;

                // The utf-16 declaration is rewritten to utf-8 so that it matches the declaration
                // rewritten on the solution side.
                var newdata = data.Replace("utf-16", "utf-8");

                return newdata;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.LoadInternalArtifactData : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same loading and XmlContent read as in LoadInternalArtifactData, followed by the
        /// pipeline normalisation in ProcessPipelineData, so this text and the solution text pass
        /// through the same rewrite.
        /// </summary>
        private string LoadInternalDataPipeline(string parentAssemblyName, string artypename, bool isasslocation)
        {
            try
            {
                Assembly mapassemblyofparent;

                if (isasslocation)
                    mapassemblyofparent = Assembly.LoadFrom(parentAssemblyName);
                else
                    mapassemblyofparent = Assembly.Load(parentAssemblyName);

                Assembly mapassembly = Assembly.LoadFrom(mapassemblyofparent.Location);
                Type schemaType = mapassembly.GetType(artypename);
                if (schemaType == null)
                {
                    isDifferentAssembly = true;
                    return string.Empty;
                }


                object schemaRef = mapassembly.CreateInstance(artypename);

                PropertyInfo schemaProperty = schemaRef.GetType().GetProperty("XmlContent",
                    BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.GetProperty);
                object value = schemaProperty.GetValue(schemaRef, null);
                var data = value != null ? value.ToString() : string.Empty;

                var newdata = data.Replace("utf-16", "utf-8");

                AssemblyReflectorHelper assref = new AssemblyReflectorHelper();
                var fileversion = FileVersionInfo.GetVersionInfo(mapassembly.Location);
                // The pipeline type comes from the loaded assembly and the type name, which lets
                // ProcessPipelineData pick the receive or send policy file.
                PipelineType pipelineType = assref.GetPipelineType(mapassembly, artypename);
                newdata = ProcessPipelineData(newdata, pipelineType);
                return newdata;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.LoadInternalArtifactData : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Rewrites pipeline XML into a shape shared by both compare sides. The root's
        /// PolicyFilePath is set from the pipeline type, each Stage's PolicyFileStage child becomes
        /// a CategoryId attribute, and root-level CategoryId and FriendlyName children are dropped.
        /// The result is the document's InnerXml without formatting; parse errors are logged and
        /// give null.
        /// </summary>
        private string ProcessPipelineData(string xmlContent, PipelineType pipelineType)
        {
            string strFinalXML = string.Empty;
            try
            {
                string strPolicyFilePath = string.Empty;
                // For ReceiveOrchestration no rewrite is done, and the method returns an empty
                // string. Two such pipelines therefore always compare equal.
                if (pipelineType != PipelineType.ReceiveOrchestration)
                {
                    // A type other than a receive or send pipeline leaves PolicyFilePath set to
                    // an empty string.
                    if (pipelineType == PipelineType.ReceivePipeline) { strPolicyFilePath = "BTSReceivePolicy.xml"; }
                    if (pipelineType == PipelineType.SendPipeline) { strPolicyFilePath = "BTSTransmitPolicy.xml"; }
                    XmlDocument xmlPipeline = new XmlDocument();
                    // XmlResolver is set to null so that loading the pipeline XML resolves no
                    // external entities or DTDs.
                    xmlPipeline.XmlResolver = null;
                    xmlPipeline.LoadXml(xmlContent);
                    XmlElement xmlElementPipeline = xmlPipeline.DocumentElement;
                    // SetAttribute overwrites any existing PolicyFilePath value, so both sides end
                    // up with the same path for the same pipeline type.
                    xmlElementPipeline.SetAttribute("PolicyFilePath", strPolicyFilePath);

                    // Each Stage's PolicyFileStage child is folded into a CategoryId attribute
                    // holding its stageId.
                    foreach (XmlNode xmlNode in xmlElementPipeline.GetElementsByTagName("Stage"))
                    {
                        XmlAttribute xmlAttribute = xmlPipeline.CreateAttribute("CategoryId");
                        XmlNode xmlPolicyFileNode = xmlNode.SelectSingleNode("PolicyFileStage");
                        if (xmlPolicyFileNode != null)
                        {
                            xmlAttribute.Value = xmlPolicyFileNode.Attributes["stageId"].Value;
                        }
                        // When no PolicyFileStage child exists, RemoveChild receives null and
                        // throws. The catch then yields null, which checkdifferences reports as an
                        // error.
                        xmlNode.RemoveChild(xmlPolicyFileNode);
                        xmlNode.Attributes.Append(xmlAttribute);
                    }
                    // A bare name in SelectSingleNode matches direct children only, so just the
                    // first CategoryId and the first FriendlyName under the root are removed;
                    // deeper ones stay.
                    if (xmlElementPipeline.SelectSingleNode("CategoryId") != null)
                    {
                        xmlElementPipeline.RemoveChild(xmlElementPipeline.SelectSingleNode("CategoryId"));
                    }
                    if (xmlElementPipeline.SelectSingleNode("FriendlyName") != null)
                    {
                        xmlElementPipeline.RemoveChild(xmlElementPipeline.SelectSingleNode("FriendlyName"));
                    }
                    strFinalXML = xmlPipeline.InnerXml;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.ProcessPipelineData : " + ex.Message);
                strFinalXML = null;
            }
            return strFinalXML;
        }
        /// <summary>
        /// Compares one artifact from the local DLL in lblAssemblyPath with one solution file. The
        /// extension test is case-insensitive, so a path ending in .DLL passes; any other path
        /// stops with a warning before the selections are checked.
        /// </summary>
        private void CompareArtifactInLocalAssembly()
        {
            try
            {
                string assemblyPath = lblAssemblyPath.Text;
                if (System.IO.Path.GetExtension(assemblyPath).ToLower() != ".dll")
                {
                    System.Windows.MessageBox.Show("Select a BizTalk DLL.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // The comparison runs on the list selection, which the item checkboxes keep in
                // sync through OnAssemblyArtifactsChecked and OnAssemblyArtifactsUnchecked.
                if (clbLocalAssemblyArtifacts.SelectedItems.Count == 1 && cmbSolutionArtifacts2.SelectedIndex > -1)
                {
                    bool isValidInput = true;
                    var locArtifactSelected = ((ArtifactDetails)clbLocalAssemblyArtifacts.SelectedItem);
                    var prjArtifactSelected = cmbSolutionArtifacts2.SelectedItem as ArtifactDetails;
                    // The type check resolves the solution artifact from projectFilePath, while
                    // the type used for the compare below comes from projectArtifactName.
                    if (locArtifactSelected.artifactType == solh.getArtifactType(prjArtifactSelected.projectFilePath))
                    {
                        // The name check compares against the combo's display text, which is the
                        // artifactName shown through DisplayMemberPath.
                        if (!locArtifactSelected.artifactName.Trim().Equals(cmbSolutionArtifacts2.Text.Trim()))
                        {
                            System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show("Artifact type names are different! Do you need to compare the selected artifacts?", "Question", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            isValidInput = result == System.Windows.MessageBoxResult.Yes ? true : false;
                        }
                    }
                    else
                    {
                        isValidInput = false;
                        System.Windows.MessageBox.Show("Artifact types are different. Please select the same type of artifact to compare.", "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    if (isValidInput)
                    {
                        if (prjArtifactSelected != null && locArtifactSelected != null)
                        {
                            var type = solh.getArtifactType(prjArtifactSelected.projectArtifactName);
                            var devPath = prjArtifactSelected.projectFilePath;
                            var art = locArtifactSelected.artifactName;
                            // The DLL path is passed as the assembly, so it ends in .dll and
                            // loadArtifactDataASM loads it by file path; isAssemblyView lets the
                            // local tab's open checkbox apply to the compiled file.
                            checkdifferences(assemblyPath, art, art, devPath, type, true);
                        }
                    }
                }
                else if (clbLocalAssemblyArtifacts.SelectedItems.Count > 1)
                {
                    // More than one selected local artifact stops with a warning, since the first
                    // branch requires exactly one.
                    System.Windows.MessageBox.Show("Please select only one artifact to compare.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                else
                {
                    System.Windows.MessageBox.Show("Please select an artifact from local assembly and solution artifact list to compare.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.CompareArtifactInLocalAssembly() : " + ex.Message);
            }
        }

        /// <summary>
        /// Extracts every selected local artifact into per-type subfolders of a chosen folder, for
        /// example &lt;folder&gt;\Schema for a schema. The report window appears only when at least
        /// one artifact was written; when all fail, no report or message is shown.
        /// </summary>
        private void ExtractArtifactsInLocalAssembly()
        {
            try
            {

                string assemblyPath = lblAssemblyPath.Text;
                if (System.IO.Path.GetExtension(assemblyPath).ToLower() != ".dll")
                {
                    System.Windows.MessageBox.Show("Select a BizTalk DLL.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (clbLocalAssemblyArtifacts.SelectedItems.Count == 0)
                {
                    System.Windows.MessageBox.Show("Please select an artifact to extract.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                //Report(s)
                var reportDetails = new List<ReportDetails>();

                FolderBrowserDialog Browse = new FolderBrowserDialog();
                DialogResult result = Browse.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string tempextractPath = Browse.SelectedPath;
                    bool atleastOneSuccess = false;
                    // SelectedItems is walked in selection order, and each item becomes one report
                    // row, whether or not it was written.
                    foreach (var artName in clbLocalAssemblyArtifacts.SelectedItems)
                    {
                        var locArtifactSelected = ((ArtifactDetails)artName);
                        string fn = string.Empty;
                        ReportDetails detailsreport = new ReportDetails() { artifactName = locArtifactSelected.artifactName };
                        bool openArtifact = false;
                        // Only the local tab's open checkbox applies here; the deployed tab's
                        // checkbox is not read.
                        if (chbAssemblyOpenArtifacts != null && chbAssemblyOpenArtifacts.IsChecked == true) openArtifact = true;
                        // An empty version is passed, so local extracts have no version in their
                        // file name.
                        if (!ExtractArtifactFromDLL(System.IO.Path.Combine(tempextractPath, locArtifactSelected.artifactType.ToString()), assemblyPath, "", locArtifactSelected.artifactName, locArtifactSelected.artifactType, openArtifact, out fn))
                        {
                            detailsreport.status = "Artifact is not found in the assembly";
                        }
                        else
                        {
                            detailsreport.status = "Extraction completed successfully";
                            detailsreport.filePath = fn;
                            atleastOneSuccess = true;
                        }
                        reportDetails.Add(detailsreport);
                    }

                    if (atleastOneSuccess)
                    {
                        Report reportDetailsWindow = new Report()
                        {
                            appObject = applicationObject,
                            ReportTitle = "Jackhammering - Extract Artifacts from selected assembly: " + assemblyPath,
                            ReportDataSource = reportDetails
                        };
                        reportDetailsWindow.Show();
                        System.Windows.MessageBox.Show("Extraction process has been completed successfully!", "Information", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                else
                    return;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.ExtractArtifactsInLocalAssembly() : " + ex.Message);
            }
        }

        /// <summary>
        /// Changes only the grid selection; the isChecked flags are left as they are, unlike
        /// chbSelectAllArtifacts_CheckedChanged, which updates both.
        /// </summary>
        private void SelectArtifacts(bool isChecked)
        {
            try
            {
                if (isChecked)
                    grdDeployedArtifacts.SelectAll();
                else
                    grdDeployedArtifacts.UnselectAll();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.SelectArtifacts() : " + ex.Message);
            }
        }

        /// <summary>
        /// Selects or clears every deployed assembly and sets each item's isChecked to match. The
        /// selection changes made here can reach clbDeployedAssemblies_SelectionChanged, so callers
        /// set isSelectAssemblies first when they want a single PopulateArtifacts afterwards.
        /// </summary>
        private void SelectAssemblies(bool isChecked)
        {
            try
            {
                if (isChecked)
                {
                    clbDeployedAssemblies.SelectAll();
                    if (clbDeployedAssemblies?.Items?.Count > 0)
                    {
                        foreach (BTSAssembly bts in clbDeployedAssemblies.Items.Cast<BTSAssembly>())
                        {
                            bts.isChecked = true;
                        }
                    }
                }
                else
                {
                    clbDeployedAssemblies.UnselectAll();
                    foreach (BTSAssembly bts in clbDeployedAssemblies.Items.Cast<BTSAssembly>())
                    {
                        bts.isChecked = false;
                    }
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.SelectAssemblies() : " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the refresh icon for both refresh buttons from images\MenuImages\refresh.png under
        /// the folder of the executing add-in assembly, and seeds the artifact types when none are
        /// listed or selected. Failures are logged.
        /// </summary>
        private void InitAssemblyReflector()
        {
            try
            {
                string addinPathValue = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string pathToreft = System.IO.Path.Combine(addinPathValue, "images", "MenuImages", "refresh.png");
                pbRefresh.Source = new BitmapImage(new Uri(pathToreft, UriKind.Absolute));
                pbRefresh2.Source = new BitmapImage(new Uri(pathToreft, UriKind.Absolute));
                // This mirrors the guard in GetSelectedEnvironmentSettings, so whichever runs
                // first seeds the artifact types.
                if (clbArtifactType?.Items?.Count <= 0 || clbArtifactType?.SelectedItems?.Count <= 0)
                    SetArtifactTypes();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ucassemblyrefletor.InitAssemblyReflector() : " + ex.Message);
            }
        }

        internal class BizTalkApplicationResource
        {
            public string name { get; set; }

            public string fileType { get; set; }

            public string luid { get; set; }

            public string destinationLocation { get; set; }
        }

        #region Events

        /// <summary>
        /// This removes all CR and LF characters and trims the text, so that line endings are
        /// ignored when comparing.
        /// </summary>
        internal static void dg(ref string content)
        {
            // Example: two spaces, <a>, CRLF, two spaces, <b/>, CRLF, </a> becomes <a>  <b/></a>;
            // the indentation between lines stays and only the two ends are trimmed. A null
            // content throws.
            content = content.Replace("\r\n", "").Replace("\n", "").Replace("\r", "").Trim();
        }

        /// <summary>
        /// This overload takes EventArgs and is not wired to Loaded; the constructor wires the
        /// RoutedEventArgs overload.
        /// </summary>
        private void ucassemblyrefletor_Load(object sender, System.EventArgs e)
        {
            InitAssemblyReflector();
        }

        private void comboBoxENV_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared combo has no selected item, which is passed on as an empty environment
            // name.
            GetSelectedEnvironmentSettings(cmbEnvironment.SelectedItem as string ?? string.Empty);
        }

        private void cmbApplication_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbApplication?.Items?.Count > 0)
            {
                // SelectedItem is null after Items.Clear, so ToString throws there. The selection
                // that follows a real choice is the one that succeeds.
                application = cmbApplication.SelectedItem.ToString();
            }
            if (string.IsNullOrEmpty(application) && cmbApplication?.Items?.Count > 0)
            {
                application = cmbApplication.Items[0].ToString();
            }
            // Every application change reloads the deployed assemblies and, through them, the
            // artifact grid.
            PopulateDeployedAssemblies();
        }


        /// <summary>
        /// This is the SelectionChangedEventArgs overload, which is empty. The checkbox handlers
        /// call the RoutedEventArgs overload, which reloads the data.
        /// </summary>
        private void clbArtifactType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void cbSelectAllAssemblies_CheckStateChanged(object sender, RoutedEventArgs e)
        {
            // The hard cast expects the handler to be attached only to a CheckBox.
            CheckBox selectedCheckbox = (CheckBox)sender;
            // The flag stops per-item selection events from repopulating during the bulk select; a
            // single PopulateArtifacts runs afterwards.
            isSelectAssemblies = true;
            SelectAssemblies(selectedCheckbox.IsChecked == true);
            isSelectAssemblies = false;
            PopulateArtifacts();
        }

        private void clbDeployedAssemblies_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Fires for every selection change, including each one raised by SelectAll, hence the
            // guard.
            if (!isSelectAssemblies)
            {
                PopulateArtifacts();
            }
        }

        /// <summary>
        /// Selects or clears every grid row and sets each row's isChecked to match, so the flags
        /// that ArtifactCheckBox_Click resynchronises from stay consistent with the selection.
        /// </summary>
        private void chbSelectAllArtifacts_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (chbSelectAllArtifacts.IsChecked == true)
            {
                grdDeployedArtifacts.SelectAll();
                if (grdDeployedArtifacts.Items?.Count > 0)
                {
                    foreach (ArtifactDetails artifact in grdDeployedArtifacts.Items.Cast<ArtifactDetails>().ToList())
                    {
                        artifact.isChecked = true;
                    }
                }
            }
            else
            {
                grdDeployedArtifacts.UnselectAll();
                if (grdDeployedArtifacts.Items?.Count > 0)
                {
                    foreach (ArtifactDetails artifact in grdDeployedArtifacts.Items.Cast<ArtifactDetails>().ToList())
                    {
                        artifact.isChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the deployed select-all, applied to the local assembly list, without reloading
        /// anything.
        /// </summary>
        private void chbAssemblySelectAllArtifacts_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (chbAssemblySelectAllArtifacts.IsChecked == true)
            {
                clbLocalAssemblyArtifacts.SelectAll();
                if (clbLocalAssemblyArtifacts?.Items?.Count > 0)
                {
                    foreach (ArtifactDetails artifact in clbLocalAssemblyArtifacts.Items.Cast<ArtifactDetails>())
                    {
                        artifact.isChecked = true;
                    }
                }
            }
            else
            {
                clbLocalAssemblyArtifacts.UnselectAll();
                if (clbLocalAssemblyArtifacts?.Items?.Count > 0)
                {
                    foreach (ArtifactDetails artifact in clbLocalAssemblyArtifacts.Items.Cast<ArtifactDetails>())
                    {
                        artifact.isChecked = false;
                    }
                }
            }
        }

        private void btnCompareinApplication_Click(object sender, RoutedEventArgs e)
        {
            CompareInApplication();
        }

        private void btnExtractFromApplication_Click(object sender, RoutedEventArgs e)
        {
            // Extraction needs at least one selected grid row; the wait cursor is cleared in
            // finally whatever happens during extraction.
            var lstSelArtifacts = GetSelectedDeployedArtifacts();
            if (lstSelArtifacts.Count > 0)
            {
                var lstArtifactSelected = lstSelArtifacts;

                try
                {
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                    ExtractArtifactsFromApplication(lstArtifactSelected);
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }
            else
            {
                GlobalHelper.message("Please select the assemblies/artifact(s) to extract", MessageBoxIcon.Warning);
            }
        }


        private void btnSelectAssembly_Click(object sender, RoutedEventArgs e)
        {
            // No file filter is set, so any file can be chosen here;
            // PopulateLocalAssemblyArtifacts gets the path as chosen, and the .dll check happens
            // later in the compare and extract methods.
            OpenFileDialog fileopen = new OpenFileDialog();
            var result = fileopen.ShowDialog();
            if (result == true)
            {
                lblAssemblyPath.Text = fileopen.FileName;
                PopulateLocalAssemblyArtifacts(fileopen.FileName);
            }

        }

        private void buttonCheckInDLL_Click(object sender, RoutedEventArgs e)
        {
            CompareArtifactInLocalAssembly();
        }

        private void buttonExtracFromtDLL_Click(object sender, RoutedEventArgs e)
        {
            ExtractArtifactsInLocalAssembly();
            return;
        }

        private void pbRefresh_Click(object sender, MouseButtonEventArgs e)
        {
            // Refreshing rescans the solution files and reapplies the preselection.
            PopulateSolutionArtifacts();
        }

        #endregion

        #region Selection Events

        /// <summary>
        /// The checkbox's DataContext is the BTSAssembly item of its row. It is added to the
        /// selection only if it is missing, so no duplicate entry appears, and the artifacts are
        /// then refreshed.
        /// </summary>
        private void OnAssemblyChecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var assemblySelected = cb?.DataContext as object;
            bool selected = clbDeployedAssemblies.SelectedItems.Contains(assemblySelected);
            if (!selected)
                clbDeployedAssemblies.SelectedItems.Add(assemblySelected);
            // Checking an item adds it to the selection and refreshes the artifacts, unless a bulk
            // select is in progress.
            clbDeployedAssemblies_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Mirror of OnAssemblyChecked: removes the row from the selection and refreshes the
        /// artifacts.
        /// </summary>
        private void OnAssemblyUnchecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var assemblySelected = cb?.DataContext as object;
            bool isselected = clbDeployedAssemblies.SelectedItems.Contains(assemblySelected);
            if (isselected)
                clbDeployedAssemblies.SelectedItems.Remove(assemblySelected);
            clbDeployedAssemblies_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Keeps the local list selection in step with the item checkbox; unlike the assembly
        /// checkboxes, nothing is reloaded.
        /// </summary>
        private void OnAssemblyArtifactsChecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var assArtifactSelected = cb?.DataContext;
            bool selected = clbLocalAssemblyArtifacts.SelectedItems.Contains(assArtifactSelected);
            if (!selected)
                clbLocalAssemblyArtifacts.SelectedItems.Add(assArtifactSelected);
        }

        private void OnAssemblyArtifactsUnchecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var assArtifactSelected = cb?.DataContext;
            bool isselected = clbLocalAssemblyArtifacts.SelectedItems.Contains(assArtifactSelected);
            if (isselected)
                clbLocalAssemblyArtifacts.SelectedItems.Remove(assArtifactSelected);
        }

        /// <summary>
        /// RoutedEventArgs overload called by the assembly checkbox handlers; it applies the same
        /// bulk-select guard as the SelectionChanged overload.
        /// </summary>
        private void clbDeployedAssemblies_SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (!isSelectAssemblies)
            {
                PopulateArtifacts();
            }
        }

        /// <summary>
        /// Since e is a RoutedEventArgs, the call below binds to the RoutedEventArgs overload of
        /// clbArtifactType_SelectionChanged, the one that reloads.
        /// </summary>
        private void OnArtifactTypeChecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var typeSelected = cb?.DataContext as object;
            bool selected = clbArtifactType.SelectedItems.Contains(typeSelected);
            if (!selected)
                clbArtifactType.SelectedItems.Add(typeSelected);
            clbArtifactType_SelectionChanged(sender, e);
        }

        private void OnArtifactTypeUnchecked(object sender, RoutedEventArgs e)
        {
            var cb = sender as FrameworkElement;
            var typeSelected = cb?.DataContext as object;
            bool isselected = clbArtifactType.SelectedItems.Contains(typeSelected);
            if (isselected)
                clbArtifactType.SelectedItems.Remove(typeSelected);
            clbArtifactType_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Each toggle therefore costs a solution scan and a catalog reload of assemblies and
        /// artifacts.
        /// </summary>
        private void clbArtifactType_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Toggling a type refreshes both the solution list and the deployed assemblies, which
            // in turn rebuilds the artifacts grid.
            PopulateSolutionArtifacts();
            PopulateDeployedAssemblies();
        }

        private void ArtifactCheckBox_Click(object sender, RoutedEventArgs e)
        {
            var cb = sender as CheckBox;
            // Clicking a row checkbox sets that row's flag. The selection of every row is then
            // rebuilt from the isChecked flags, so the flags stay the source of truth.
            if (cb != null && cb?.DataContext is ArtifactDetails artifact)
            {
                if (grdDeployedArtifacts?.Items?.Count > 0)
                {
                    foreach (var item in grdDeployedArtifacts.Items)
                    {
                        if (item is ArtifactDetails)
                        {
                            var artDeployed = (ArtifactDetails)item;
                            // Only the clicked row's flag is updated here, from the checkbox
                            // state; the pass below then realigns the selection for all rows.
                            if (artifact == artDeployed)
                            {
                                artDeployed.isChecked = cb.IsChecked == true;
                                if (artDeployed.isChecked)
                                {
                                    bool selected = grdDeployedArtifacts.SelectedItems.Contains(artDeployed);
                                    if (!selected)
                                        grdDeployedArtifacts.SelectedItems.Add(artDeployed);
                                }
                                else
                                {
                                    bool selected = grdDeployedArtifacts.SelectedItems.Contains(artDeployed);
                                    if (selected)
                                        grdDeployedArtifacts.SelectedItems.Remove(artDeployed);
                                }
                            }
                        }
                    }
                    // The second pass makes each row's selection match its flag. Example: after
                    // select-all has checked every flag, unchecking one row removes only that row,
                    // and the rows whose flags are still true stay selected.
                    foreach (var item in grdDeployedArtifacts.Items)
                    {
                        if (item is ArtifactDetails)
                        {
                            var artDeployed = (ArtifactDetails)item;
                            if (artDeployed.isChecked)
                            {
                                bool selected = grdDeployedArtifacts.SelectedItems.Contains(artDeployed);
                                if (!selected)
                                    grdDeployedArtifacts.SelectedItems.Add(artDeployed);
                            }
                            else
                            {
                                bool selected = grdDeployedArtifacts.SelectedItems.Contains(artDeployed);
                                if (selected)
                                    grdDeployedArtifacts.SelectedItems.Remove(artDeployed);
                            }
                        }
                    }
                }
            }
        }

        #endregion

    }
}
