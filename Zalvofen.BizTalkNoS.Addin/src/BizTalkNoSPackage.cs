/*
 * Hosts a Visual Studio extension that analyses BizTalk solutions and wires it into the IDE. The
 * constructor configures log4net and checks the license. InitializeAsync then switches to the UI
 * thread to register an async service, a solution event sink, every menu command and the pipeline
 * property extenders. Each menu callback passes a string key to Exec, which clears the
 * per-solution caches (solh, artfhelper) when the solution path changes and rechecks the license.
 * When the command needs it, Exec also rescans Solution Explorer and reopens conn1 and conn2
 * before dispatching to a handler object or a local routine. The static menu methods all work
 * through the static mcs field, so they only work after InitializeAsync has stored the command
 * service there.
 */
using Zalvofen.BizTalkNoS.Addin.Helper;
using Zalvofen.BizTalkNoS.Addin.License;
using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.BizTalk.ExplorerOM;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Task = System.Threading.Tasks.Task;
using Window = EnvDTE.Window;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    ///
    /// The package object is created when the environment requires a class from it, without providing the specified context.
    /// A proffered service is also created, to expose some functionalities to clients that may be looking for this service.
    /// </summary>

    [PackageRegistration(UseManagedResourcesOnly = true, AllowsBackgroundLoading = true)]
    [ProvideToolWindow(typeof(twOrchestrationUserControlDependencies), Orientation = Microsoft.VisualStudio.Shell.ToolWindowOrientation.Left, Style = Microsoft.VisualStudio.Shell.VsDockStyle.Float, Window = "{34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3}", MultiInstances = false, Transient = true, Width = 300, Height = 650, PositionX = 20, PositionY = 100)]
    [ProvideToolWindow(typeof(twUserControlDependencies))]
    [ProvideToolWindow(typeof(twucassemblyrefletor))]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [ProvideService(typeof(BizTalkNosService), IsAsyncQueryable = true)]

    [Guid("FC189A92-2208-4526-A5AC-1CA5E665DAC7")]
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [LicenseProvider(typeof(BizTalkNoSLicenseProvider))]
    public sealed partial class BizTalkNoSPackage : AsyncPackage
    {
        /// <summary>
        /// Static so that the static menu methods (ApplyMenuSecurity, ShowAddinMenus,
        /// ApplyProjectMenus, ApplyFileContextMenus) can reach the command service without a
        /// package instance. It is assigned in InitializeAsync and stays null until then, so
        /// calling those methods earlier fails on a null reference.
        /// </summary>
        private static OleMenuCommandService mcs;
        /// <summary>
        /// Admin database connections opened or reopened by CheckGlobalBTSConnectionsbtsDatabase
        /// and handed to the metrics report handler in Exec. Both are set back to null when opening
        /// either one fails, so the handler may receive null connections.
        /// </summary>
        private SqlConnection conn1;
        private SqlConnection conn2;
        private EnvDTE80.WindowVisibilityEvents windowVisibilityEvents;
        private PipelineUserControlDependencies pipelineuserControlDependencies;
        private TransformationUserControlDependencies transformationuserControlDependencies;
        private SchemaUserControlDependencies schemauserControlDependencies;
        /// <summary>
        /// DTE2 automation root assigned in InitializeAsync. Nearly every command, the scan and the
        /// tool window code dereference it, so they depend on that assignment having succeeded.
        /// </summary>
        private EnvDTE80.DTE2 applicationObject;
        private EnvDTE.AddIn addInInstance;
        /// <summary>
        /// Cached result of the last solution scan. VoidCommand_Scan replaces it with a new
        /// instance each time, and a change of solutionName sets it to null so that a stale scan
        /// from another solution is not reused.
        /// </summary>
        public SolutionHelper solh;
        /// <summary>
        /// Created lazily by Exec and by the document-window handler and cleared together with solh
        /// when the solution changes. voidCommand_GACIN and voidCommand_DeployAndBuild call it
        /// directly, so they depend on Exec having created it first.
        /// </summary>
        private ArtifactsHelper artfhelper;
        private IVsSolution _solution;
        private SolutionEventsHandler _solutionEventsHandler;
        private SelectionEventsHandler selectionEventsHandler;
        private static IVsMonitorSelection2 selectionService;
        /// <summary>
        /// Tool window handles for the pipeline, transformation and schema dependency views. Each
        /// stays null until its Show method first creates the window; later calls reuse the handle
        /// and only refresh its content and caption.
        /// </summary>
        private Window myToolWindowPipeline;
        private Window myToolWindowTransformation;
        private Window myToolWindowSchema;
        /// <summary>
        /// Full path of the solution seen on the last command or document event. Exec and
        /// windowVisibilityEvents_WindowShowing compare it with the current DTE solution path, and
        /// any difference resets solh and artfhelper before the new path is stored.
        /// </summary>
        private string solutionName = "";
        /// <summary>
        /// Reset to false at the start of each Exec dispatch.
        /// </summary>
        private bool circular = false;
        private string extensionfile = "";
        private long complexity = 0L;
        /// <summary>
        /// Receives the cookie returned by AdviseSolutionEvents in InitializeAsync; that cookie
        /// identifies the solution event subscription.
        /// </summary>
        private uint _solutionEventsCookie = 0u;
        private uint contentCookie = 0u;
        /// <summary>
        /// Used by the deploy and GAC routines to resolve a project's built assembly path and, for
        /// deploy, the application name stored in the project's .user file.
        /// </summary>
        private PackageCommonHelper packageCommonHelper = new PackageCommonHelper();
        /// <summary>
        /// Server and database names passed to GlobalHelper.GetBTSSQLConnection by the pipelines
        /// and transforms properties; they are distinct from the local server variables that other
        /// methods declare.
        /// </summary>
        private string server = "";
        private string btsdb = "";

        #region  BizTalkNoSPackage routing

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require
        /// any Visual Studio service because at this point the package object is created but
        /// not sited yet inside Visual Studio environment. The place to do all the other
        /// initialization is the InitializeAsync method.
        /// </summary>
        public BizTalkNoSPackage()
        {
            // The log4net configuration is read from log4net.config in the same folder as the
            // running assembly. Configure runs before the first log call, so the Info entry below
            // already uses that configuration.
            string loggerDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string configDirectory = loggerDirectory + "\\log4net.config";
            FileInfo fi = new FileInfo(configDirectory);
            log4net.Config.XmlConfigurator.Configure(fi);
            LoggerHelper.Info(LoggingArea.General, "BizTalk NoS Ultimate Starting...");
            // The license check runs here, before InitializeAsync. If it fails it opens the
            // settings dialog modally during package construction, and the flags it clears decide
            // the initial enabled state that ApplyMenuSecurity later gives the menu commands.
            ValidateLicense();
        }

        /// <summary>
        /// Startup runs in a fixed order: the service is registered, the solution event sink is
        /// attached, the DTE object is fetched, the add-in events are set up, the menus are
        /// registered and the extenders are installed. The menus need mcs, and the final log line
        /// needs applicationObject, so both services must be resolved before their users run.
        /// </summary>
        protected override async Task InitializeAsync(CancellationToken cancellationToken, IProgress<ServiceProgressData> progress)
        {
            // When initialized asynchronously, the current thread may be a background thread at this point.
            // Do any initialization that requires the UI thread after switching to the UI thread.
            await this.JoinableTaskFactory.SwitchToMainThreadAsync(cancellationToken);

            #region Packages initializations

            // Hands this package to the static initialization of MetricsReportsHandler before any
            // command handler is created by Exec.
            MetricsReportsHandler.InitializeAsync(this);

            // Registers only a factory. BizTalkNosService is built by CreateBizTalkNosServiceAsync
            // the first time a client asks for the service, not during package load.
            this.AddService(typeof(BizTalkNosService), CreateBizTalkNosServiceAsync);

            // When the solution service is unavailable, no solution event handler is created and
            // the cookie stays 0.
            _solution = GetService(typeof(SVsSolution)) as IVsSolution;
            if (_solution != null)
            {
                _solutionEventsHandler = new SolutionEventsHandler(this);
                // The handler receives this package so that solution events can call back into it.
                // The returned cookie identifies the subscription.
                _solution.AdviseSolutionEvents(_solutionEventsHandler, out _solutionEventsCookie);
            }

            // The DTE service is accepted only if it is a DTE2. Otherwise applicationObject stays
            // null, and every later use of it, including the log line at the end of this method,
            // depends on this cast having succeeded.
            if (await GetServiceAsync(typeof(EnvDTE.DTE)).ConfigureAwait(true) is EnvDTE80.DTE2 dte)
            {
                applicationObject = dte;
            }

            // Called only after applicationObject has been assigned above.
            this.InitializeAddInEvents();

            // Stored in the static field so the static menu methods can reach it. Menus are
            // registered only when the service was found.
            mcs = await GetServiceAsync(typeof(IMenuCommandService)).ConfigureAwait(true) as OleMenuCommandService;
            if (null != mcs)
            {
                initializeBTSMenus();
            }

            // Any failure here is logged inside RegisterPipelinePropertiesExtenders, so it does
            // not stop initialization.
            RegisterPipelinePropertiesExtenders();

            LoggerHelper.Info(LoggingArea.General, "Visual Studio Version: " + applicationObject.Version + ",  Solution Name: " + applicationObject.Solution.FullName);
            #endregion
        }

        /// <summary>
        /// Every tool window type is served by this package as its own async factory. The state
        /// object for the window comes from InitializeToolWindowAsync below.
        /// </summary>
        public override IVsAsyncToolWindowFactory GetAsyncToolWindowFactory(Guid toolWindowType)
        {
            return this;
        }

        /// <summary>
        /// The returned ToolWindowState carries the DTE2 object. The shell's async tool window
        /// mechanism passes this object to the tool window when it is created, so the window gets
        /// DTE access without querying for it itself.
        /// </summary>
        protected override async System.Threading.Tasks.Task<object> InitializeToolWindowAsync(Type toolWindowType, int id, CancellationToken cancellationToken)
        {
            // Perform any initialization required before opening the tool window, if appropriate.
            var dte = await GetServiceAsync(typeof(EnvDTE.DTE)).ConfigureAwait(true) as EnvDTE80.DTE2;

            return new ToolWindowState
            {
                DTE = dte,
            };
        }

        /// <summary>
        /// Factory passed to AddService. The service is fully initialized against this package
        /// before it is returned, so callers never receive a half-initialized instance.
        /// </summary>
        private async System.Threading.Tasks.Task<object> CreateBizTalkNosServiceAsync(IAsyncServiceContainer container, CancellationToken cancellationToken, Type serviceType)
        {
            var svc = new BizTalkNosService();
            await svc.InitializeAsync(this, cancellationToken).ConfigureAwait(true);
            return svc;
        }
        /// <summary>
        /// Drops the reference to the solution events handler before the base class disposes the
        /// package.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _solutionEventsHandler = null;
            base.Dispose(disposing);

        }

        /// <summary>
        /// Registers the property extenders for the pipeline context and instance files
        /// </summary>
        internal void RegisterPipelinePropertiesExtenders()
        {
            try
            {
                // The DTE ObjectExtenders service adds custom properties to items shown in the
                // Properties window. Both providers are registered under the same category ID
                // string with different extender names; the empty last argument is the localized
                // name.
                EnvDTE.ObjectExtenders extensionManager = (EnvDTE.ObjectExtenders)Package.GetGlobalService(typeof(EnvDTE.ObjectExtenders));
                if (extensionManager != null)
                {
                    extensionManager.RegisterExtenderProvider("{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}", "BizTalkNoSPipelineContextFile", new PipelineContextExtenderProvider(), "");
                    extensionManager.RegisterExtenderProvider("{8D58E6AF-ED4E-48B0-8C7B-C74EF0735451}", "BizTalkNoSPipelineInstanceFile", new PipelineInstanceExtenderProvider(), "");
                }
                else
                {
                    // Thrown only to reach the catch below, so a missing extender service ends as
                    // a Fatal log entry rather than an exception leaving this method.
                    throw new InvalidOperationException("Failed to resolve the extension manager.");
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Fatal(LoggingArea.General, string.Format("BTSGVSPackagePackage.RegisterPipelinePropertiesExtenders() Error: \n {0} at \n {1}", ex.Message, ex.StackTrace));
            }
        }
        #endregion

        #region GetSolutionArtifacts
        /// <summary>
        /// Static, so it builds its own SolutionHelper from the Solution Explorer root and leaves
        /// the package's cached solh untouched. It returns one ArtifactDetails per solution item
        /// whose file extension equals a requested type. The outer loop runs over types, so for
        /// {".odx", ".btm"} every orchestration comes before every map. The match uses
        /// case-sensitive Equals, so ".ODX" does not match ".odx", and a type listed twice yields
        /// each matching item twice.
        /// </summary>
        internal static List<ArtifactDetails> GetSolutionArtifacts(List<string> lstArtifactTypes)
        {
            SolutionHelper solh = new SolutionHelper();
            EnvDTE80.DTE2 applicationObject = (EnvDTE80.DTE2)Package.GetGlobalService(typeof(EnvDTE.DTE));
            List<ArtifactDetails> lstArtifactDetails = new List<ArtifactDetails>();
            object[] objProject = (object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
            if (objProject.Length != 0)
            {
                EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)objProject[0];
                EnvDTE.ProjectItem pitem = item.Object as EnvDTE.ProjectItem;
            }
            EnvDTE.UIHierarchy hierarchy = null;
            hierarchy = applicationObject.ToolWindows.SolutionExplorer;
            bool changed = false;
            // Scans the tree from the first top-level node of Solution Explorer and fills
            // listSolutionItems and listitemHierarchy.
            solh.LoadSolutionProject(applicationObject.ToolWindows.SolutionExplorer.UIHierarchyItems.Item(1), ref changed);
            // Each hierarchy link stores parent and child type names. This loop resolves them to
            // the UI items found during the scan. First throws when a name has no match; the empty
            // catch swallows that, so such a link keeps whatever UI items it already had.
            foreach (ItemHierarchy itemH in solh.listitemHierarchy)
            {
                try
                {
                    EnvDTE.UIHierarchyItem uIHitemFather = solh.listSolutionItems.Where(d => d.itemTypeName == itemH.itemTNFather)
                        .Select(d => d.uIHierarchyItem).First();
                    EnvDTE.UIHierarchyItem uIHitemChild = solh.listSolutionItems.Where(d => d.itemTypeName == itemH.itemTNChild)
                       .Select(d => d.uIHierarchyItem).First();
                    itemH.itemTNFatherUIH = uIHitemFather;
                    itemH.itemTNChildrUIH = uIHitemChild;
                }
                catch
                {
                }
            }
            List<ItemSolution> lstSolutionItems = solh.listSolutionItems;
            foreach (string artype in lstArtifactTypes)
            {
                foreach (ItemSolution item in lstSolutionItems)
                {
                    // The full path is read from the project item's FullPath property for every
                    // item, once per requested type. An item without that property makes
                    // Properties.Item throw, and no catch in this method handles it.
                    if (Path.GetExtension(item.projectItem.Properties.Item("FullPath").Value.ToString()).Equals(artype))
                    {
                        ArtifactDetails artifactdetails = new ArtifactDetails();
                        artifactdetails.projectFilePath = item.projectItem.Properties.Item("FullPath").Value.ToString();
                        artifactdetails.artifactName = item.itemTypeName;
                        artifactdetails.projectArtifactName = item.uIHierarchyItem.Name;
                        lstArtifactDetails.Add(artifactdetails);
                    }
                }

            }
            return lstArtifactDetails;

        }
        #endregion

        #region Validate License, Checks validation for the plugin.
        /// <summary>
        /// This is used to Validate the license and initialize the BizTalkNoSLicense
        /// </summary>
        internal static void ValidateLicense()
        {
            // LicenseManager.Validate uses the LicenseProvider attribute on this class, so
            // validation goes through BizTalkNoSLicenseProvider and throws a LicenseException when
            // no valid license is granted. A successful call changes neither GlobalHelper flag
            // here.
            try
            {
                BizTalkNoSLicense details = (BizTalkNoSLicense)System.ComponentModel.LicenseManager.Validate(typeof(BizTalkNoSPackage), null);
            }
            catch (Exception ex)
            {
                LoggerHelper.Fatal(LoggingArea.General, string.Format("License Validation Error\n {0} at \n {1}", ex.Message, ex.StackTrace));
                // On any failure both license flags are cleared, which disables the commands
                // listed in ApplyMenuSecurity the next time it runs. The settings form then opens
                // modally with its license section shown.
                GlobalHelper.hasValidLicense = false;
                GlobalHelper.isTrialLicense = false;
                addinsettings frmsetting = new addinsettings() { showLicense = true };
                frmsetting.ShowDialog();
            }
        }
        #endregion

        #region MenusVariables

        // Memu variables definitions
        private static CommandID menuCommandID_cmdWildSearchItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x2001); } }
        /// <summary>
        /// Each getter returns a new CommandID. CommandID compares by command-set GUID and numeric
        /// ID, so AddCommand and FindCommand still match across separate instances. The numeric IDs
        /// must equal those declared for the command set in the Menus.ctmenu resource, or the menu
        /// items will not bind to these handlers.
        /// </summary>
        private static CommandID menuCommandID_cmdSolutionSetting { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x10085); } }
        private static CommandID menuCommandID_cmdExpandSolutionItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1009); } }
        private static CommandID menuCommandID_cmdCriticalDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1014); } }
        private static CommandID menuCommandID_cmdBuildprojectItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1015); } }
        private static CommandID menuCommandID_cmdregisterinGACItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1023); } }
        private static CommandID menuCommandID_cmdunregisterinGACItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1024); } }
        private static CommandID menuCommandID_cmdTestPipelineItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1028); } }
        private static CommandID menuCommandID_cmdTestPipelineComponentItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1029); } }
        private static CommandID menuCommandID_cmdDeployassemblyItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1033); } }
        private static CommandID menuCommandID_cmdReflectorItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1037); } }
        private static CommandID menuCommandID_cmdReflectorItem_PRJ { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1055); } }
        private static CommandID menuCommandID_cmdReflectorItem_SOL { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1056); } }
        private static CommandID menuCommandID_cmdRefactoryItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1038); } }
        private static CommandID menuCommandID_cmdJackhammeringItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x10081); } }
        private static CommandID menuCommandID_cmdJackhammeringIndividualItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1042); } }
        private static CommandID menuCommandID_cmdExternalDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1043); } }
        private static CommandID menuCommandID_cmdInternalDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1044); } }
        private static CommandID menuCommandID_cmdHeuristicInternalPropagationItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1045); } }
        private static CommandID menuCommandID_cmdHeuristicExternalPropagationItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1046); } }
        private static CommandID menuCommandID_cmdHeuristicCircularPropagationItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1047); } }
        private static CommandID menuCommandID_cmdHeuristicAnchoringDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1048); } }
        private static CommandID menuCommandID_cmdHeuristicSimilarityDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1049); } }
        private static CommandID menuCommandID_cmdHeuristicContagionDependenciesItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1050); } }
        private static CommandID menuCommandID_cmdLocateItItem { get { return new CommandID(GuidList.guidBTSGVSPackageCmdSet, 0x1093); } }
        
        /// <summary>
        /// Keys that the callbacks pass to Exec and that Exec compares with ordinal string
        /// equality. LOOKMESSAGEINORCH, SCAN, COLLAPSE and CIRCULARDEPEND_OPEN are not bound to any
        /// MenuCommand in initializeBTSMenus, so they reach Exec only through other callers.
        /// </summary>
        public readonly string COMMAND_cmdCriticalDependenciesItem = "CRITICALDEP";
        public readonly string COMMAND_LOOKMESSAGEINORCH = "LOOKMESSAGEINORCH";
        public readonly string COMMAND_cmdregisterinGACItem = "GACIN";
        public readonly string COMMAND_cmdunregisterinGACItem = "GACOUT";
        public readonly string COMMAND_cmdJackhammeringItem = "ASSREFLECTOR";
        public readonly string COMMAND_cmdJackhammeringIndividualItem = "ASSREFLECTORIND";
        public readonly string COMMAND_cmdLocateItItem = "SEARCARTFC";
        public readonly string COMMAND_cmdWildSearchItem = "COMMAND_WILDSEARCH";
        public readonly string COMMAND_cmdScanSolutionItem = "SCAN";
        public readonly string COMMAND_cmdSolutionSetting = "SOLUTIONSETTINGS";
        public readonly string COMMAND_cmdExpandSolutionItem = "TOGGLE";
        public readonly string COMMAND_cmdCollapseSolutionItem = "COLLAPSE";
        public readonly string COMMAND_cmdExternalDependenciesItem = "EXTERNALDEPEND";
        public readonly string COMMAND_cmdInternalDependenciesItem = "INTERNALDEPEND";
        public readonly string COMMAND_cmdHeuristicInternalPropagationItem = "HEURISTICINTPROP";
        public readonly string COMMAND_cmdHeuristicExternalPropagationItem = "HEURISTICESTPROP";
        public readonly string COMMAND_cmdHeuristicCircularPropagationItem = "HEURISTICCAOSPROP";
        public readonly string COMMAND_cmdHeuristicSimilarityDependenciesItem = "HEURISTICHSDEPEND";
        public readonly string COMMAND_cmdHeuristicContagionDependenciesItem = "HEURISTICHCDEPEND";
        public readonly string COMMAND_cmdHeuristicAnchoringDependenciesItem = "HEURISTICHADEPEND";
        public readonly string COMMAND_cmdRefactoryItem = "CIRCULARDEPEND";
        public readonly string COMMAND_cmdRefactoryItem_OPEN = "CIRCULARDEPEND_OPEN";
        public readonly string COMMAND_cmdReflectorItem = "UC_DEPEND";
        public readonly string COMMAND_cmdReflectorItem_SOL = "UC_DEPENDSOL";
        public readonly string COMMAND_cmdReflectorItem_PRJ = "UC_DEPENDPRJ";
        public readonly string COMMAND_cmdBuildprojectItem = "BUILD";
        public readonly string COMMAND_cmdDeployassemblyItem = "DEPLOYWITHBINDINGS";
        public readonly string COMMAND_cmdTestPipelineItem = "TESTPIPELINE";
        public readonly string COMMAND_cmdTestPipelineComponentItem = "TESTPIPELINECOMPONENT";

        #endregion

        #region Initialize package menus

        /// <summary>
        /// This set all the package menus in the visual studio commandbar to be used by the plugin
        /// </summary>
        public void initializeBTSMenus()
        {
            // Registers one MenuCommand per command ID, each bound to its callback, and then
            // applies the license-based enabled state. If anything throws, the commands added so
            // far stay registered, the rest are skipped and the error is logged at Info level.
            // MenuCommandService rejects adding a command ID twice, so a second call to this
            // method fails at its first AddCommand.
            try
            {


                GlobalHelper.checkExistSettingFile();
                CommandID menuCommandID;
                MenuCommand menuItem;
                

                menuCommandID = menuCommandID_cmdWildSearchItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdWildSearchItem), menuCommandID);
                mcs.AddCommand(menuItem);


                menuCommandID = menuCommandID_cmdJackhammeringItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdJackhammeringItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdSolutionSetting;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdSolutionSetting), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdExpandSolutionItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdExpandSolutionItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdCriticalDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdCriticalDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                

                menuCommandID = menuCommandID_cmdBuildprojectItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdBuildprojectItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdregisterinGACItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdregisterinGACItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdunregisterinGACItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdunregisterinGACItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdTestPipelineItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdTestPipelineItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdTestPipelineComponentItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdTestPipelineComponentItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdDeployassemblyItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdDeployassemblyItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdReflectorItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdReflectorItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdReflectorItem_PRJ;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdReflectorItem_PRJ), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdReflectorItem_SOL;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdReflectorItem_SOL), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdRefactoryItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdRefactoryItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdJackhammeringIndividualItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdJackhammeringIndividualItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdExternalDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdExternalDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdInternalDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdInternalDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicInternalPropagationItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicInternalPropagationItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicExternalPropagationItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicExternalPropagationItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicCircularPropagationItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicCircularPropagationItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicAnchoringDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicAnchoringDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicSimilarityDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicSimilarityDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdHeuristicContagionDependenciesItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdHeuristicContagionDependenciesItem), menuCommandID);
                mcs.AddCommand(menuItem);

                menuCommandID = menuCommandID_cmdLocateItItem;
                menuItem = new MenuCommand(new EventHandler(MenuItemCallback_cmdLocateItItem), menuCommandID);
                mcs.AddCommand(menuItem);

                // Runs last, so the enabled state of the commands just added reflects the license
                // result obtained in the constructor.
                ApplyMenuSecurity();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "BTSGVSPackagePackage.initializeBTSMenus: " + ex.Message);
            }
        }

        /// <summary>
        /// This enables or disables the menus depending on the security status
        /// </summary>
        public static void ApplyMenuSecurity()
        {
            // Sets Enabled from GlobalHelper.hasValidLicense on each listed command. The solution
            // settings command is not in this list, so its state is not changed here, and Exec
            // skips the license check for it, leaving the settings dialog available without a
            // license. A null mcs or a FindCommand that returns null throws here; the catch logs
            // it and the remaining lines are skipped.
            try
            {
                mcs.FindCommand(menuCommandID_cmdWildSearchItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdExpandSolutionItem).Enabled = GlobalHelper.hasValidLicense;

                mcs.FindCommand(menuCommandID_cmdJackhammeringItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdCriticalDependenciesItem).Enabled = GlobalHelper.hasValidLicense;

                mcs.FindCommand(menuCommandID_cmdBuildprojectItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdregisterinGACItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdunregisterinGACItem).Enabled = GlobalHelper.hasValidLicense;

                mcs.FindCommand(menuCommandID_cmdTestPipelineItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdTestPipelineComponentItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdDeployassemblyItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdReflectorItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdReflectorItem_PRJ).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdReflectorItem_SOL).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdRefactoryItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdJackhammeringIndividualItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdExternalDependenciesItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdInternalDependenciesItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdHeuristicInternalPropagationItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdHeuristicExternalPropagationItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdHeuristicContagionDependenciesItem).Enabled = GlobalHelper.hasValidLicense;
                mcs.FindCommand(menuCommandID_cmdLocateItItem).Enabled = GlobalHelper.hasValidLicense;

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.ApplyMenuSecurity: " + ex.Message);
            }
        }

        /// <summary>
        /// This shows or hides the menus 
        /// </summary>
        public static void ShowAddinMenus(bool isShow)
        {
            // Changes visibility of only these four commands. There is no try block, so a null mcs
            // throws to the caller.
            mcs.FindCommand(menuCommandID_cmdWildSearchItem).Visible = isShow;
            mcs.FindCommand(menuCommandID_cmdJackhammeringItem).Visible = isShow;
            mcs.FindCommand(menuCommandID_cmdExpandSolutionItem).Visible = isShow;
            mcs.FindCommand(menuCommandID_cmdSolutionSetting).Visible = isShow;
        }

        /// <summary>
        /// Static callers have no package instance, so the loaded package is looked up through
        /// IVsShell by the class GUID. FindToolWindow is called with create set to true, so the
        /// orchestration dependencies window is created if absent and then hidden. If the package
        /// is not loaded, pack is null and the resulting exception is logged.
        /// </summary>
        internal static void HideWindowPanes()
        {
            try
            {
                IVsShell shell = Package.GetGlobalService(typeof(SVsShell)) as IVsShell;
                Guid packageGuid = typeof(BizTalkNoSPackage).GUID;
                IVsPackage loadedPackage = null;
                if (shell != null)
                {
                    shell.IsPackageLoaded(ref packageGuid, out loadedPackage);
                }
                BizTalkNoSPackage pack = loadedPackage as BizTalkNoSPackage;
                ToolWindowPane window = pack.FindToolWindow(typeof(twOrchestrationUserControlDependencies), 0, true);
                if ((null == window) || (null == window.Frame))
                {
                    throw new NotSupportedException(Resources.CanNotCreateWindow);
                }
                IVsWindowFrame frame = (IVsWindowFrame)window.Frame;
                ErrorHandler.ThrowOnFailure(frame.Hide());

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.HideWindowPanes: " + ex.Message);
            }
        }

        /// <summary>
        /// Uses a case-insensitive comparison via ToUpper: ".btproj" becomes ".BTPROJ" and enables
        /// deploy, while ".csproj" disables it. A null projectType throws to the caller, since
        /// there is no catch.
        /// </summary>
        public static void ApplyProjectMenus(string projectType)
        {
            //if btproj enable deploy button, otherwise disable deploy button
            if (projectType.ToUpper() == ".BTPROJ")
            {
                mcs.FindCommand(menuCommandID_cmdDeployassemblyItem).Enabled = true;
            }
            else
            {
                mcs.FindCommand(menuCommandID_cmdDeployassemblyItem).Enabled = false;
            }
        }

        public static void ApplyFileContextMenus(string extensionFile)
        {
            // Resets every command to the license state first, so the per-extension changes below
            // start from a known baseline on each call.
            ApplyMenuSecurity();
            // For the four BizTalk artifact extensions, only the pipeline test commands vary:
            // ".btp" sets them to true regardless of hasValidLicense, while ".odx", ".btm" and
            // ".xsd" turn them off and leave the others as the license set them. Exec still
            // rechecks the license before running a command.
            if (extensionFile.ToUpper().Equals(".ODX") || extensionFile.ToUpper().Equals(".BTP") || extensionFile.ToUpper().Equals(".BTM") || extensionFile.ToUpper().Equals(".XSD"))
            {

                if (extensionFile.ToUpper().Equals(".BTP"))
                {
                    mcs.FindCommand(menuCommandID_cmdTestPipelineItem).Enabled = true;
                    mcs.FindCommand(menuCommandID_cmdTestPipelineComponentItem).Enabled = true;
                }
                else
                {
                    mcs.FindCommand(menuCommandID_cmdTestPipelineItem).Enabled = false;
                    mcs.FindCommand(menuCommandID_cmdTestPipelineComponentItem).Enabled = false;
                }

                
            }
            else
            {
                // Any other extension, such as ".cs", disables the dependency, reflector and test
                // commands, because they only apply to BizTalk artifacts. Commands that are not
                // listed keep their license-based state.
                mcs.FindCommand(menuCommandID_cmdReflectorItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdRefactoryItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdTestPipelineItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdTestPipelineComponentItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdJackhammeringIndividualItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdExternalDependenciesItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdInternalDependenciesItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdHeuristicInternalPropagationItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdHeuristicExternalPropagationItem).Enabled = false;
                mcs.FindCommand(menuCommandID_cmdHeuristicContagionDependenciesItem).Enabled = false;
            }
        }
        #endregion

        #region MenusCallback
        /// <summary>
        /// This function is called by the associated event of the menu item the plugin.
        /// </summary>
        private void MenuItemCallback_cmdWildSearchItem(object sender, EventArgs e)
        {
            // Every callback follows the same pattern: it writes a Debug trace and passes its
            // command key to Exec. The sender and event arguments are not used.
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            // Exec is declared async void but contains no await, so it runs to completion on this
            // UI thread before the callback returns. Its own catch handles any exception.
            Exec(COMMAND_cmdWildSearchItem);
        }

        /// <summary>
        /// This function is called by the associated event of the menu item the plugin.
        /// </summary>
        private void MenuItemCallback_cmdSolutionSetting(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdSolutionSetting);
        }
        private void MenuItemCallback_cmdExpandSolutionItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdExpandSolutionItem);
        }

        /// <summary>
        /// Defined like the other callbacks, but initializeBTSMenus does not register a MenuCommand
        /// for it.
        /// </summary>
        private void MenuItemCallback_cmdCollapseSolutionItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdCollapseSolutionItem);
        }

        private void MenuItemCallback_cmdCriticalDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdCriticalDependenciesItem);
        }

        private void MenuItemCallback_cmdBuildprojectItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdBuildprojectItem);
        }

        private void MenuItemCallback_cmdregisterinGACItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            // GAC install and removal share voidCommand_GACIN; Exec chooses "gacin" or "gacout"
            // from the key.
            Exec(COMMAND_cmdregisterinGACItem);
        }

        private void MenuItemCallback_cmdunregisterinGACItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdunregisterinGACItem);

        }

        private void MenuItemCallback_cmdTestPipelineItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdTestPipelineItem);
        }

        private void MenuItemCallback_cmdTestPipelineComponentItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdTestPipelineComponentItem);
        }

        private void MenuItemCallback_cmdDeployassemblyItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdDeployassemblyItem);
        }

        private void MenuItemCallback_cmdReflectorItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdReflectorItem);
        }

        private void MenuItemCallback_cmdReflectorItem_PRJ(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdReflectorItem_PRJ);
        }

        private void MenuItemCallback_cmdReflectorItem_SOL(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdReflectorItem_SOL);
        }
        private void MenuItemCallback_cmdRefactoryItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdRefactoryItem);
        }

        private void MenuItemCallback_cmdJackhammeringItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdJackhammeringItem);
        }

        private void MenuItemCallback_cmdJackhammeringIndividualItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdJackhammeringIndividualItem);
        }

        private void MenuItemCallback_cmdExternalDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdExternalDependenciesItem);
        }

        private void MenuItemCallback_cmdInternalDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdInternalDependenciesItem);
        }

        private void MenuItemCallback_cmdHeuristicInternalPropagationItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicInternalPropagationItem);
        }

        private void MenuItemCallback_cmdHeuristicExternalPropagationItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicExternalPropagationItem);
        }

        private void MenuItemCallback_cmdHeuristicCircularPropagationItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicCircularPropagationItem);
        }

        private void MenuItemCallback_cmdHeuristicAnchoringDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicAnchoringDependenciesItem);
        }

        private void MenuItemCallback_cmdHeuristicSimilarityDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicSimilarityDependenciesItem);
        }

        private void MenuItemCallback_cmdHeuristicContagionDependenciesItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdHeuristicContagionDependenciesItem);
        }

        private void MenuItemCallback_cmdLocateItItem(object sender, EventArgs e)
        {
            Debug.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering event() of: {0}", this.ToString()));
            Exec(COMMAND_cmdLocateItItem);
        }

        #endregion

        #region Events

        /// <summary>
        /// On Window showing event, ,create the plugin's window
        /// </summary>
        private void windowVisibilityEvents_WindowShowing(Window window)
        {
            // Only document windows are handled; tool windows and other window types pass through
            // unchanged.
            if (window.Type == EnvDTE.vsWindowType.vsWindowTypeDocument)
            {
                try
                {
                    // Same cache reset as in Exec: opening a document from a different solution
                    // discards the previous scan and artifact helper.
                    if (solutionName != applicationObject.DTE.Solution.FullName)
                    {
                        solh = null;
                        artfhelper = null;
                        solutionName = applicationObject.DTE.Solution.FullName;
                    }
                    // The whole solution is rescanned every time a document window is shown, so
                    // the dependency view below works from current data.
                    VoidCommand_Scan();
                    if (artfhelper == null) artfhelper = new ArtifactsHelper();
                    string exten = Path.GetExtension(window.Document.FullName.ToString());
                    string filename = Path.GetFileName(window.Document.FullName.ToString());
                    // The extension is upper-cased, so "C:\p\Order.odx" gives ".ODX", filename
                    // "Order.odx" and caption "[Order.odx]". All four artifact types go to the
                    // same dependencies window; any other extension does nothing.
                    switch (exten.ToUpper())
                    {
                        case ".ODX":
                            ShowOrchestrationDependencieslWindow(filename, window.Document.FullName.ToString(), "[" + filename + "]");
                            break;
                        case ".BTP":
                            ShowOrchestrationDependencieslWindow(filename, window.Document.FullName.ToString(), "[" + filename + "]");
                            break;
                        case ".BTM":
                            ShowOrchestrationDependencieslWindow(filename, window.Document.FullName.ToString(), "[" + filename + "]");
                            break;
                        case ".XSD":
                            ShowOrchestrationDependencieslWindow(filename, window.Document.FullName.ToString(), "[" + filename + "]");
                            break;

                    }

                }
                catch (Exception ex)
                {
                    LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.windowVisibilityEvents_WindowShowing: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// On window hiding event handler
        /// </summary>
        private void windowVisibilityEvents_WindowHiding(Window window)
        {

        }

        /// <summary>
        /// Sets the state of a command when it is changed on the form.
        /// </summary>
        /// <param name="neededText"></param>
        /// <param name="status"></param>
        public void QueryStatus(EnvDTE.vsCommandStatusTextWanted neededText, ref EnvDTE.vsCommandStatus status)
        {

            // For the plain status query it reports the command as supported and enabled. Other
            // neededText values leave status unchanged. Errors are logged and shown through
            // VerboseMessage rather than thrown.
            try
            {
                string name = applicationObject.CommandBars.ToString();

                if (neededText == EnvDTE.vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
                {
                    EnvDTE.Solution csoloution = applicationObject.Solution;
                    status = EnvDTE.vsCommandStatus.vsCommandStatusSupported | EnvDTE.vsCommandStatus.vsCommandStatusEnabled;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.QueryStatus: " + ex.Message);
                GlobalHelper.VerboseMessage("Connect.QueryStatus", ex.Message, null);
            }

        }

        /// <summary>
        /// executes commands from menus
        /// </summary>
        /// <param name="commandName"></param>
        public async void Exec(string commandName)
        {
            try
            {
                // A different solution path discards solh and artfhelper, so no command runs
                // against a scan of a previously opened solution.
                if (solutionName != applicationObject.DTE.Solution.FullName)
                {
                    solh = null;
                    artfhelper = null;
                    solutionName = applicationObject.DTE.Solution.FullName;
                }

                // The handler objects are created fresh on every command. Only solh, artfhelper,
                // conn1 and conn2 carry state from one command to the next.
                SolutionMetrics solutionMetrics = new SolutionMetrics();
                DependenciesHandler dependeciesHandler = new DependenciesHandler();
                MetricsReportsHandler metricsReportHandler = new MetricsReportsHandler();
                PipelineHandler pipelineHandler = new PipelineHandler();
                AssemblyReflectorHandler assemblyReflectorHandler = new AssemblyReflectorHandler();

                logInOutputWindow("Load solution items...");
                // When the cache was cleared above, new helpers are created here. The scan step
                // below fills solh only for commands that need it.
                if (solh == null) solh = new SolutionHelper();
                if (artfhelper == null) artfhelper = new ArtifactsHelper();

                // The settings command skips the license check so a user without a license can
                // still open the settings. For every other command, a failed revalidation updates
                // the menu state and stops the command.
                if (commandName != COMMAND_cmdSolutionSetting)
                {
                    //if the valid license is not available, will try to revalidate.
                    ValidateLicense();
                    if (!GlobalHelper.hasValidLicense)
                    {
                        ApplyMenuSecurity();
                        return;
                    }
                }

                // Commands listed in needToScanSolution skip the rescan and the database check.
                // Every other key triggers a full rescan and a reopen of both admin connections
                // first.
                if (needToScanSolution(commandName))
                {
                    VoidCommand_Scan();
                    // The result is ignored; on failure conn1 and conn2 are null, and those nulls
                    // are what the metrics handler receives below.
                    CheckGlobalBTSConnectionsbtsDatabase();
                }

                // The handlers receive the current solh after any rescan above, so they see the
                // freshly scanned solution.
                dependeciesHandler.ApplicationObject = applicationObject;
                dependeciesHandler.SolutionHelperObject = solh;

                metricsReportHandler.ApplicationObject = applicationObject;
                metricsReportHandler.SolutionHelperObject = solh;
                metricsReportHandler.SqlConnectionObject1 = conn1;
                metricsReportHandler.SqlConnectionObject2 = conn2;

                pipelineHandler.ApplicationObject = applicationObject;
                assemblyReflectorHandler.ApplicationObject = applicationObject;

                assemblyReflectorHandler.SolutionHelperObject = solh;
                assemblyReflectorHandler.package = this;



                circular = false;

                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                logInOutputWindow("Run command..." + commandName);
                // Some branches return early while others fall through the remaining checks. The
                // keys are distinct strings, so only one branch can match either way. For example,
                // "TOGGLE" passes the license check, triggers a rescan and a connection check,
                // then reaches voidCommand_ExpandSolution.
                if (commandName == COMMAND_LOOKMESSAGEINORCH)
                {
                    voidCommand_LocateSchemaInOrchestration();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                if (commandName == COMMAND_cmdCriticalDependenciesItem)
                {
                    metricsReportHandler.voidCommand_UCProjectCriticalDependenciesReport();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                if (commandName == COMMAND_cmdregisterinGACItem)
                {
                    voidCommand_GACIN("gacin");
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                if (commandName == COMMAND_cmdunregisterinGACItem)
                {
                    voidCommand_GACIN("gacout");
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }

                if (commandName == COMMAND_cmdJackhammeringItem)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    assemblyReflectorHandler.voidCommand_AssemblyReflector(false);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdJackhammeringIndividualItem)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    assemblyReflectorHandler.voidCommand_AssemblyReflector(true);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                if (commandName == COMMAND_cmdWildSearchItem)
                {
                    voidCommand_Search();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }


                if (commandName == COMMAND_cmdLocateItItem)
                {
                    FindCurrentActiveDocumentInSolutionExplorer();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
                // The settings dialog is modal. The cursor is reset before it opens so the wait
                // cursor is not shown while the user edits settings.
                if (commandName == COMMAND_cmdSolutionSetting)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    addinsettings frmsetting = new addinsettings();
                    frmsetting.ShowDialog();
                    return;
                }
                if (commandName == COMMAND_cmdScanSolutionItem)
                {
                    VoidCommand_Scan();
                    MessageBox.Show("Solution scanned and ready to work.", GlobalHelper.AddinName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdExpandSolutionItem)
                {
                    voidCommand_ExpandSolution();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdCollapseSolutionItem)
                {
                    voidCommand_CollapseSolution();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdReflectorItem)
                {
                    metricsReportHandler.voidCommand_UCDependencies();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdReflectorItem_SOL)
                {
                    metricsReportHandler.voidCommand_UCSolutionReport();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdReflectorItem_PRJ)
                {
                    metricsReportHandler.voidCommand_UCProjectReflector();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                if (commandName == COMMAND_cmdHeuristicExternalPropagationItem
                    || commandName == COMMAND_cmdHeuristicCircularPropagationItem
                    || commandName == COMMAND_cmdHeuristicInternalPropagationItem
                    || commandName == COMMAND_cmdHeuristicAnchoringDependenciesItem
                    || commandName == COMMAND_cmdHeuristicSimilarityDependenciesItem
                    || commandName == COMMAND_cmdHeuristicContagionDependenciesItem)
                {
                    // Maps the command key to a short heuristic code, for example
                    // "HEURISTICHSDEPEND" to "HS" and "HEURISTICCAOSPROP" to "HCP". The trailing
                    // "" cannot be reached, because the surrounding if admits only these six keys.
                    string heuristictype = commandName == COMMAND_cmdHeuristicInternalPropagationItem ? "HIP" : commandName == COMMAND_cmdHeuristicExternalPropagationItem ? "HEP" : commandName == COMMAND_cmdHeuristicCircularPropagationItem ? "HCP" : commandName == COMMAND_cmdHeuristicAnchoringDependenciesItem ? "HA" : commandName == COMMAND_cmdHeuristicSimilarityDependenciesItem ? "HS" : commandName == COMMAND_cmdHeuristicContagionDependenciesItem ? "HC" : "";
                    dependeciesHandler.voidCommand_HeuristicDependencies(heuristictype);
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }

                if (commandName == COMMAND_cmdExternalDependenciesItem)
                {
                    dependeciesHandler.voidCommand_External_Dependencies();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdInternalDependenciesItem)
                {
                    dependeciesHandler.voidCommand_Internal_Dependencies();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }

                if (commandName == COMMAND_cmdRefactoryItem || commandName == COMMAND_cmdRefactoryItem_OPEN)
                {
                    metricsReportHandler.voidCommand_UCDependenciesCircular();
                    Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                if (commandName == COMMAND_cmdBuildprojectItem)
                {
                    voidCommand_Build();
                }
                if (commandName == COMMAND_cmdDeployassemblyItem)
                {
                    voidCommand_DeployAndBuild();
                }
                if (commandName == COMMAND_cmdTestPipelineItem)
                {
                    pipelineHandler.voidCommand_TestPipeline();
                }
                if (commandName == COMMAND_cmdTestPipelineComponentItem)
                {
                    pipelineHandler.voidCommand_TestPipelineComponent();
                }
            }
            catch (Exception ex)
            {
                // Any failure restores the normal cursor, logs the error and reports it through
                // VerboseMessage instead of propagating out of the callback.
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.Exec: " + ex.Message);

                GlobalHelper.VerboseMessage("Connect.Exec", ex.Message, null);
            }

        }

        #endregion

        #region Routines and Functions
        public void VoidCommand_Scan()
        {
            try
            {
                object[] objProject = (object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                if (objProject.Length != 0)
                {
                    EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)objProject[0];
                    EnvDTE.ProjectItem pitem = item.Object as EnvDTE.ProjectItem;
                }
                // solh is replaced before loading, so if LoadSolutionProject throws, the field
                // holds the new, partly filled helper rather than the previous scan.
                solh = new SolutionHelper();
                EnvDTE.UIHierarchy hierarchy = null;
                hierarchy = applicationObject.ToolWindows.SolutionExplorer;
                bool changed = false;
                // The scan starts from the first top-level Solution Explorer node. The changed
                // flag returned by reference is what triggers the warning below.
                solh.LoadSolutionProject(applicationObject.ToolWindows.SolutionExplorer.UIHierarchyItems.Item(1), ref changed);
                // Resolves each hierarchy link's parent and child type names to the UI items just
                // scanned. Links with an unknown name throw from First and are skipped silently,
                // keeping their previous values.
                foreach (ItemHierarchy itemH in solh.listitemHierarchy)
                {
                    try
                    {
                        EnvDTE.UIHierarchyItem uIHitemFather = solh.listSolutionItems.Where(d => d.itemTypeName == itemH.itemTNFather)
                            .Select(d => d.uIHierarchyItem).First();
                        EnvDTE.UIHierarchyItem uIHitemChild = solh.listSolutionItems.Where(d => d.itemTypeName == itemH.itemTNChild)
                           .Select(d => d.uIHierarchyItem).First();
                        itemH.itemTNFatherUIH = uIHitemFather;
                        itemH.itemTNChildrUIH = uIHitemChild;
                    }
                    catch
                    {
                    }
                }

                // A warning is shown only when LoadSolutionProject reported changed; the scan
                // still completes and is written out.
                if (changed)
                    GlobalHelper.message("Couldn't find class file for some of the artifacts." + Environment.NewLine + "Compile the project to obtain more accuracy in some " + GlobalHelper.AddinName + " features id reccomended.", MessageBoxIcon.Warning);
                // Writes the scanned items and their hierarchy links through the helper's
                // wirtefile routine.
                solh.wirtefile(solh.listSolutionItems, solh.listitemHierarchy);

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_Scan: " + ex.Message);
            }
        }

        /// <summary>
        /// Expand solution to have all project items loaded into memory, with addin running read project items and calculate metrics/relationships
        /// </summary>
        private void voidCommand_ExpandSolution()
        {
            try
            {
                // Uses a throwaway SolutionHelper, so expanding the tree does not alter the cached
                // solh.
                SolutionHelper solh = new SolutionHelper();
                solh.ExpandSolutionProject(applicationObject.ToolWindows.SolutionExplorer.UIHierarchyItems.Item(1));
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_ExpandSolution: " + ex.Message);
            }
        }

        private void voidCommand_CollapseSolution()
        {
            try
            {
                SolutionHelper solh = new SolutionHelper();
                EnvDTE.UIHierarchy hierarchy = null;
                hierarchy = applicationObject.ToolWindows.SolutionExplorer;
                // An empty Solution Explorer has no root to collapse, so the method returns before
                // touching SuppressUI.
                if (hierarchy.UIHierarchyItems.Count == 0)
                    return;

                EnvDTE.UIHierarchyItem root = hierarchy.UIHierarchyItems.Item(1);
                // SuppressUI is raised for the duration of the collapse and lowered again after
                // the root node is selected.
                root.DTE.SuppressUI = true;
                solh.CollapseSol(root, ref hierarchy);
                root.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
                root.DTE.SuppressUI = false;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_CollapseSolution: " + ex.Message);
            }
        }

        private List<Pipeline> pipelines
        {
            get
            {
                // Every read of this property opens a new catalog connection. The list is built
                // with ToList inside the using block because the pipelines must be enumerated
                // before the explorer is disposed.
                using (BtsCatalogExplorer ex = new BtsCatalogExplorer())
                {
                    ex.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, btsdb);
                    return ex.Pipelines.OfType<Pipeline>().ToList<Pipeline>();
                }

            }
        }
        private List<Transform> transforms
        {
            get
            {
                // Same pattern as pipelines: one catalog connection per read, with the list
                // materialized before disposal.
                using (BtsCatalogExplorer ex = new BtsCatalogExplorer())
                {
                    ex.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, btsdb);
                    return ex.Transforms.OfType<Transform>().ToList<Transform>();
                }

            }
        }
        #endregion

        private void voidCommand_Search()
        {
            try
            {
                // The form is modeless and receives the current solh reference. A later rescan
                // assigns a new object to the field, but this form keeps the instance it was
                // given.
                SearchArtifact frmSearch = new SearchArtifact(solh);
                frmSearch.StartPosition = FormStartPosition.CenterScreen;
                frmSearch.Show();
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_Search: " + ex.Message);
            }
        }

        private void voidCommand_Build()
        {
            try
            {
                // Every selected Solution Explorer node is checked, and only those backed by an
                // EnvDTE.Project are built; files and folders are skipped.
                object[] objProject = (object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems;

                foreach (EnvDTE.UIHierarchyItem myItem in objProject)
                {
                    if (myItem.Object is EnvDTE.Project)
                    {
                        EnvDTE.Project sp = (EnvDTE.Project)myItem.Object;
                        String fileIn = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\BatchFiles\\compile.bat";
                        String fileOut = Path.GetDirectoryName(sp.FullName) + "\\compile.bat";
                        // The compile.bat from the BatchFiles folder beside this assembly is
                        // copied into the project folder, overwriting any file of that name, and
                        // run with the project folder as working directory.
                        File.Copy(fileIn, fileOut, true);
                        LaunchCommandLineApp(fileOut, "", Path.GetDirectoryName(sp.FullName));
                    }
                }
            }
            catch(Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_Build: " + ex.Message);
            }
        }

        private void voidCommand_DeployAndBuild()
        {
            try
            {
                EnvDTE.Project activeProject = null;
                string assemblyPath = string.Empty;
                string userConfigPath = string.Empty;
                // Only the first active project is used. With no active project, or when the first
                // entry is not a Project, nothing happens and no message is shown.
                Array activeSolutionProjects = applicationObject.ActiveSolutionProjects as Array;
                if (activeSolutionProjects != null && activeSolutionProjects.Length > 0)
                {
                    activeProject = activeSolutionProjects.GetValue(0) as EnvDTE.Project;
                    if (activeProject != null)
                    {
                        assemblyPath = packageCommonHelper.GetAssemblyPath(activeProject);
                        string server = "";
                        string database = "";
                        string myapplication = "";
                        string env = "";
                        // Fills server and database for the binding step. These locals shadow the
                        // server field, and the application name it returns is replaced on the
                        // next lines.
                        GetAddinSettings(ref server, ref database, ref myapplication, ref env);

                        EnvDTE.Project prj = SelectionEventsHandler.GetSelectedProject();
                        if (prj != null)
                        {
                            userConfigPath = prj.FullName;
                        }

                        // The application name is read from the selected project's .user file,
                        // built by appending ".user" to the project path: "C:\s\P.btproj" becomes
                        // "C:\s\P.btproj.user".
                        myapplication = packageCommonHelper.GetBizTalkApplicationName(userConfigPath + ".user");
                        if (!string.IsNullOrEmpty(myapplication))
                        {
                            artfhelper.CreateBizTalkApplication(myapplication);
                            // Blocks the UI thread for 1000 ms between creating the application
                            // and adding the resource binding.
                            Thread.Sleep(1000);
                            string assemblyAssociate = assemblyPath;
                            // The bindings file name is the assembly path plus a suffix, so
                            // "bin\X.dll" gives "bin\X.dll.DevBindings.xml".
                            string filetowrite = assemblyPath + ".DevBindings.xml";
                            artfhelper.addResourceBinding(filetowrite, server, database, assemblyAssociate, myapplication);

                        }
                        else
                        {
                            GlobalHelper.message("Please configure the project deployment properties ", MessageBoxIcon.Warning);
                        }

                    }
                }
            }
            catch(Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_DeployAndBuild: " + ex.Message);
            }
        }

        private void voidCommand_GACIN(string commandname)
        {
            try
            {
                EnvDTE.Project activeProject = null;
                string assemblyPath = string.Empty;
                Array activeSolutionProjects = applicationObject.ActiveSolutionProjects as Array;
                if (activeSolutionProjects != null && activeSolutionProjects.Length > 0)
                {
                    activeProject = activeSolutionProjects.GetValue(0) as EnvDTE.Project;
                    if (activeProject != null)
                    {
                        assemblyPath = packageCommonHelper.GetAssemblyPath(activeProject);
                    }
                }
                // Only installation requires the built assembly to exist on disk; removal goes
                // straight to the administrator check.
                if (commandname == "gacin")
                {
                    if (!File.Exists(assemblyPath))
                    {
                        GlobalHelper.message("Please build the project and proceed the GAC In operation !", MessageBoxIcon.Warning);
                        return;
                    }
                }
                // The GAC operation runs only for an administrator. Otherwise the user is told to
                // restart Visual Studio elevated and nothing is changed.
                if (GlobalHelper.CurrentUserISAdministrator())
                {
                    artfhelper.DeployGAC(assemblyPath, commandname);
                }
                else
                {
                    GlobalHelper.message("Please run Visual Studio in the \"Run as Administrator\" mode to proceed with the GAC operation.", MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_GACIN: " + ex.Message);
            }
        }

        private void voidCommand_LocateSchemaInOrchestration()
        {
            try
            {
                SolutionHelper solh = new SolutionHelper();
                ArtifactsHelper artifactsHelper = new ArtifactsHelper();

                // Opens all four dependency views with fixed literal names, files and captions.
                ShowOrchestrationDependencieslWindow("orchname", "orchnamefile", "orchnamecaption");
                ShowPipelineDependencieslWindow("pipelinename", "pipelinefile", "pipelinenamecaption");
                ShowTransformationDependencieslWindow("tranfname", "tranfnamefile", "tranfcaption");
                ShowSchemaDependencieslWindow("schemaname", "schemanamefile", "schemanamecaption");
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_LocateSchemaInOrchestration: " + ex.Message);
            }
        }

        public enum typeOfOperation { SerachValueInItem, SerachValueInItemAndOpenIt, Other };

        /// <summary>
        /// This function searches in the solution explorer the current active document
        /// </summary>
        private void FindCurrentActiveDocumentInSolutionExplorer()
        {
            try
            {
                // Throws when there is no active document; the catch below logs it.
                EnvDTE.ProjectItem currentProjectItem = applicationObject.ActiveDocument.ProjectItem;

                EnvDTE.UIHierarchyItems hierarchyItems = applicationObject.ToolWindows.SolutionExplorer.UIHierarchyItems;

                // The search starts under the single root node, so it needs exactly one top-level
                // item; otherwise the method returns quietly.
                if (hierarchyItems.Count != 1)
                    return;

                EnvDTE.UIHierarchyItem hierarchyItem = FindHierarchyItem(hierarchyItems.Item(1).UIHierarchyItems, currentProjectItem);

                if (hierarchyItem != null)
                {
                    hierarchyItem.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.FindCurrentActiveDocumentInSolutionExplorer: " + ex.Message);
            }
        }

        /// <summary>
        /// This function searches recursevly in the hierarchy items in the solution explorer
        /// </summary>
        /// <param name="items"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        private EnvDTE.UIHierarchyItem FindHierarchyItem(EnvDTE.UIHierarchyItems items, object item)
        {
            // The stack holds the target item at the bottom and its outermost ancestor on top.
            // Popping walks from the outermost ancestor down. For a file in folder F of project P,
            // the pushes are file, F, P, so the pops are P, F, file, descending one Solution
            // Explorer level per match.
            Stack s = new Stack();
            CreateItemsStack(s, item);

            EnvDTE.UIHierarchyItem hierarchyItem = null;
            try
            {
                while (s.Count != 0)
                {
                    // Each level is expanded before its children are read, because collapsed nodes
                    // may not list their children.
                    if (!items.Expanded)
                    {
                        items.Expanded = true;
                    }
                    // If expanding did not take effect, the parent node is selected and its
                    // default action is run through Solution Explorer.
                    if (!items.Expanded)
                    {
                        EnvDTE.UIHierarchyItem hitem = (EnvDTE.UIHierarchyItem)items.Parent;
                        hitem.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeSelect);
                        applicationObject.ToolWindows.SolutionExplorer.DoDefaultAction();
                    }
                    object currentStackItem = s.Pop();
                    // The result is cleared for each level. It ends as the match for the last
                    // popped entry, or null when that entry was not found at the current level.
                    hierarchyItem = null;
                    foreach (EnvDTE.UIHierarchyItem nextHierarchyItem in items)
                    {
                        // Both operands are typed object, so == compares references; a match needs
                        // the same automation object that CreateItemsStack pushed.
                        if (nextHierarchyItem.Object == currentStackItem)
                        {
                            hierarchyItem = nextHierarchyItem;
                            items = nextHierarchyItem.UIHierarchyItems;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.FindCurrentActiveDocumentInSolutionExplorer: " + ex.Message);
            }
            return hierarchyItem;
        }

        /// <summary>
        /// This functions convert the current item selected in solution explorer and all it's parents into a stack of objects
        /// </summary>
        /// <param name="s"></param>
        /// <param name="item"></param>
        private void CreateItemsStack(Stack s, object item)
        {
            // Pushes the item and then recurses upward. A ProjectItem continues with its
            // collection's parent, which is a folder item or a project. A Project continues with
            // ParentProjectItem when it is nested under another item. Reaching the Solution ends
            // the recursion. Any other type throws; the catch logs it and leaves the stack partly
            // built.
            try
            {
                if (item is EnvDTE.ProjectItem)
                {
                    EnvDTE.ProjectItem projectItem = (EnvDTE.ProjectItem)item;
                    s.Push(projectItem);
                    CreateItemsStack(s, projectItem.Collection.Parent);
                }
                else if (item is EnvDTE.Project)
                {
                    EnvDTE.Project project = (EnvDTE.Project)item;
                    s.Push(project);
                    if (project.ParentProjectItem != null)
                    {
                        CreateItemsStack(s, project.ParentProjectItem);
                    }
                }
                else if (item is EnvDTE.Solution)
                {
                    return;
                }
                else
                {
                    throw new ApplicationException("unknown item");
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.CreateItemsStack: " + ex.Message);
            }
        }


        /// <summary>
        /// This check if needed set the scan solution as needed for addin use, not necessary for all services
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        private bool needToScanSolution(string commandName)
        {
            // These keys return false and run without a rescan or a database check; every other
            // key, including unknown ones, returns true.
            if (commandName == COMMAND_cmdScanSolutionItem
                || commandName == COMMAND_cmdLocateItItem
                || commandName == COMMAND_cmdSolutionSetting
                || commandName == COMMAND_cmdregisterinGACItem
                || commandName == COMMAND_cmdunregisterinGACItem
                || commandName == COMMAND_cmdBuildprojectItem
                || commandName == COMMAND_cmdDeployassemblyItem
                || commandName == COMMAND_cmdJackhammeringItem
                || commandName == COMMAND_cmdTestPipelineItem
                || commandName == COMMAND_cmdTestPipelineComponentItem)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Copies the current environment's server, database, application and environment names
        /// into the ref arguments and returns true. On failure the arguments keep their incoming
        /// values, which the error message displays, and the method returns false.
        /// </summary>
        public bool GetAddinSettings(ref string server, ref string database, ref string application, ref string env)
        {
            try
            {
                EnvironmentDetails BTSDetails = GlobalHelper.GetCurrentEnvironmentDetails();
                server = BTSDetails.BizTalkServer;
                database = BTSDetails.ConfigurationDatabase;
                application = BTSDetails.ApplicationName;
                env = BTSDetails.EnvironmentName;
                return true;
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.GetAddinSettings: " + ex.Message);
                GlobalHelper.message("Cannot access to admin database with the parameters set in your project." + Environment.NewLine +
                    "Application: " + application + Environment.NewLine +
                    "Server: " + server + Environment.NewLine +
                    "Database: " + database +
                    Environment.NewLine + "Some feature needs a BizTalk admin database connection and Application name set to get more information details." + Environment.NewLine +
                    "Some information will not be show in report." + Environment.NewLine +
                    Environment.NewLine + "Possible workaround:" + Environment.NewLine +
                    "1)Set an Application, Server and Database name in project Setting, close and reopen you project." +
                    Environment.NewLine + "2)Your project.user file doesn't still contain the application name, server and database settings." + Environment.NewLine +
                    "3)Check your network or SQL Server service status.", MessageBoxIcon.Error);
                GlobalHelper.VerboseMessage("GetServerDatabaseApplivactionapplication", "Unexpected error---" + ex.Message, null);
                return false;
            }
        }

        private bool CheckGlobalBTSConnectionsbtsDatabase()
        {
            string server = "";
            string database = "";
            string application = "";
            string env = "";
            logInOutputWindow("Check BTS admin connection...");

            try
            {

                // The boolean result is ignored; on failure server and database stay empty, and
                // the connection attempts below fail into the catch.
                GetAddinSettings(ref server, ref database, ref application, ref env);

                if (conn1 == null)
                {
                    conn1 = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                    conn1.Open();
                }
                else
                {
                    // An existing connection is closed first because SqlConnection only accepts a
                    // new ConnectionString while closed. The settings may have changed since the
                    // last command.
                    conn1.Close();
                    conn1.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    conn1.Open();
                }
                if (conn2 == null)
                {
                    conn2 = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                    conn2.Open();
                }
                else
                {
                    conn2.Close();
                    conn2.ConnectionString = GlobalHelper.GetBTSSQLConnection(server, database);
                    conn2.Open();
                }

                return true;
            }
            catch (Exception ex)
            {
                // Both fields are set to null on any failure, even when only the second connection
                // failed. The handlers then receive null connections, and the next check builds
                // new ones.
                conn1 = null;
                conn2 = null;
                logInOutputWindow("Error...Check BizTalk NoS admin connection..." + ex.Message);
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.CheckGlobalBTSConnectionsbtsDatabase: " + ex.Message);
                GlobalHelper.message("Database connection problem occured, some feature needs a BizTalk admin database connection to get more information details." + Environment.NewLine
                   + "Some information will not be show in report." + Environment.NewLine +
                   Environment.NewLine + "Possible workaround:" + Environment.NewLine +
                   "1)Set a Server and Database name in " + GlobalHelper.AddinName + "." + Environment.NewLine +
                   "2)Check your network or SQL Server service status" + Environment.NewLine +
                   Environment.NewLine + "Error details:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
                return false;
            }
        }

        private void logInOutputWindow(string message)
        {
            // Writes only to Debug listeners, not to a Visual Studio output pane. The time uses
            // hh, a 12-hour hour, so morning and afternoon entries look alike.
            Debug.WriteLine("-" + GlobalHelper.AddinName + "-" + message + "..." + DateTime.Now.ToString("hh.mm.ss.ffffff") + Environment.NewLine);
        }

        private static StringBuilder LaunchCommandLineApp(string command, string arguments, string currentdirectory)
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.CreateNoWindow = true;
            start.UseShellExecute = true;
            start.FileName = command;
            start.WindowStyle = ProcessWindowStyle.Maximized;
            start.Arguments = arguments;
            try
            {
                // Directory.SetCurrentDirectory changes the working directory of the whole Visual
                // Studio process, not only that of the started batch file.
                if (currentdirectory != null) Directory.SetCurrentDirectory(currentdirectory);
                using (Process proc = Process.Start(start))
                {
                    StringBuilder sb = new StringBuilder();
                    while (!proc.HasExited)
                    {
                        sb.Append(proc.StandardOutput.ReadToEnd());
                    }
                    proc.WaitForExit();
                    sb.Append(proc.StandardOutput.ReadToEnd());
                    return sb;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and null is returned; callers in this class ignore the
                // result.
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.LaunchCommandLineApp: " + ex.Message);
                return null;
            }
        }

        private CommandBarPopup CreateMenuPopupButton(string commandCaption, CommandBar commandBar)
        {
            // Adds a temporary popup control at position Count + 1, which places it after every
            // existing control on the bar.
            CommandBarPopup commandBarPopup =
                            (CommandBarPopup)commandBar.Controls.Add(MsoControlType.msoControlPopup,
                                                                  System.Type.Missing, System.Type.Missing, commandBar.Controls.Count + 1, true);

            commandBarPopup.Caption = commandCaption;
            return commandBarPopup;
        }

        #region Dependencies tool windows

        /// <summary>
        /// Creates or refreshes the schema dependencies tool window
        /// </summary>
        private void ShowSchemaDependencieslWindow(string _name, string _filename, string overridecaption)
        {
            // The first call creates the tool window through CreateToolWindow2 and initializes its
            // hosted control. Later calls reuse the window, reinitialize the same control and
            // update the caption. The caption is overridecaption + "." + name, for example
            // "schemanamecaption.schemaname", or just the name when overridecaption is empty.
            object programmableObject = null;
            try
            {
                if (myToolWindowSchema == null)
                {
                    EnvDTE80.Windows2 windows2 = applicationObject.Windows as EnvDTE80.Windows2;
                    string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    myToolWindowSchema = windows2.CreateToolWindow2(addInInstance, assemblyLocation, typeof(SchemaUserControlDependencies).FullName, overridecaption.Length > 0 ? overridecaption + "." + _name : _name, "{C86488DE-8EAF-4923-8241-F5018062A9AC}", ref programmableObject);
                    schemauserControlDependencies = (SchemaUserControlDependencies)programmableObject;
                    schemauserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowSchema.Visible = true;
                }
                else
                {
                    schemauserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowSchema.Caption = overridecaption.Length > 0 ? overridecaption + "." + _name : _name;
                    myToolWindowSchema.Visible = true;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.ShowSchemaDependencieslWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates or refreshes the pipeline dependencies tool window
        /// </summary>
        private void ShowPipelineDependencieslWindow(string _name, string _filename, string overridecaption)
        {
            // Same create-or-refresh pattern as the schema window, applied to the pipeline
            // dependencies control and its own window handle.
            object programmableObject = null;
            try
            {
                if (myToolWindowPipeline == null)
                {
                    EnvDTE80.Windows2 windows2 = applicationObject.Windows as EnvDTE80.Windows2;
                    string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    myToolWindowPipeline = windows2.CreateToolWindow2(addInInstance, assemblyLocation, typeof(PipelineUserControlDependencies).FullName, overridecaption.Length > 0 ? overridecaption + "." + _name : _name, "{593EAE67-E733-471F-8F7E-7B1EB3B878DC}", ref programmableObject);
                    pipelineuserControlDependencies = (PipelineUserControlDependencies)programmableObject;
                    pipelineuserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowPipeline.Visible = true;
                }
                else
                {
                    pipelineuserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowPipeline.Caption = overridecaption.Length > 0 ? overridecaption + "." + _name : _name;
                    myToolWindowPipeline.Visible = true;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.ShowPipelineDependencieslWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates or refreshes the transformation dependencies tool window
        /// </summary>
        private void ShowTransformationDependencieslWindow(string _name, string _filename, string overridecaption)
        {
            // Same create-or-refresh pattern as the schema window, applied to the transformation
            // dependencies control.
            object programmableObject = null;
            try
            {
                if (myToolWindowTransformation == null)
                {
                    EnvDTE80.Windows2 windows2 = applicationObject.Windows as EnvDTE80.Windows2;
                    string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    myToolWindowTransformation = windows2.CreateToolWindow2(addInInstance, assemblyLocation, typeof(TransformationUserControlDependencies).FullName, overridecaption.Length > 0 ? overridecaption + "." + _name : _name, "{A7E71830-360D-4AEB-BA3A-C6E7CF33A6ED}", ref programmableObject);
                    transformationuserControlDependencies = (TransformationUserControlDependencies)programmableObject;
                    transformationuserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowTransformation.Visible = true;
                }
                else
                {
                    transformationuserControlDependencies.initialize(_name, _filename, applicationObject);
                    myToolWindowTransformation.Caption = overridecaption.Length > 0 ? overridecaption + "." + _name : _name;
                    myToolWindowTransformation.Visible = true;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.ShowTransformationDependencieslWindow: " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the artifact dependencies tool window docked, or hides it when dynamic navigation is off
        /// </summary>
        private void ShowOrchestrationDependencieslWindow(string name, string filename, string overridecaption)
        {
            try
            {
                // FindToolWindow with create set to true returns the single instance, creating it
                // if needed. A null pane or frame is turned into an exception so the catch reports
                // it to the user.
                ToolWindowPane window = this.FindToolWindow(typeof(twOrchestrationUserControlDependencies), 0, true);
                if ((null == window) || (null == window.Frame))
                {
                    throw new NotSupportedException(Resources.CanNotCreateWindow);
                }
                IVsWindowFrame frame = (IVsWindowFrame)window.Frame;
                EnvironmentDetails environmentDetails = GlobalHelper.GetCurrentEnvironmentDetails();
                bool isDynamicNavigation = environmentDetails.IsDynamicNavigationFeature;
                // When dynamic navigation is off in the current environment settings, the window
                // is hidden and no dependencies are loaded.
                if (!isDynamicNavigation)
                {
                    ErrorHandler.ThrowOnFailure(frame.Hide());
                    return;
                }
                twOrchestrationUserControlDependencies orchestrationWindow = (twOrchestrationUserControlDependencies)window;
                ErrorHandler.ThrowOnFailure(frame.Show());
                if (frame != null)
                {
                    // The frame is switched to docked mode and then moved and sized to 450 by 650
                    // at position 20,20.
                    frame.SetProperty(-3008, VSFRAMEMODE.VSFM_Dock);
                    Guid emptyGuid = Guid.Empty;
                    frame.SetFramePos(VSSETFRAMEPOS.SFP_fSize | VSSETFRAMEPOS.SFP_fMove, ref emptyGuid, 20, 20, 450, 650);
                    // The caption is built here from the name alone, for example "Order.odx"
                    // becomes "[-Order.odx-]". Dependencies are loaded from the cached solh and
                    // artfhelper, which is why the callers scan first.
                    orchestrationWindow.caption = "[-" + name + "-]";
                    orchestrationWindow.GetArtifactDependencies(solh, artfhelper, filename);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "BTSGVSPackagePackage.ShowOrchestrationDependencieslWindow: " + ex.Message);
                // Unlike the other window methods, a failure here is also shown to the user,
                // including the full exception text.
                GlobalHelper.message("Error - " + ex.ToString(), MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
