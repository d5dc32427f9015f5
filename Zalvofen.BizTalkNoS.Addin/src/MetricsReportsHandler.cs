/*
 * Builds HTML reports about the BizTalk artifacts picked in Visual Studio's Solution Explorer and
 * shows them in one tool window. Each command method reads the first selected item and works out
 * which project, artifact or solution it is. It then either calls the metrics classes by artifact
 * type or queries the two SQL connections. The returned HTML fragments are joined with the style
 * sheet from GetStyleContent and passed to ShowDependencieslWindow. The command methods read the
 * application object, the solution helper, both connections and the static package, so these must
 * be set before a command runs. A command that fails inside its try block only logs the message
 * through LoggerHelper.Info, and no window appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Zalvofen.BizTalkNoS.Addin
{
	
	/// <summary>
	/// Callers set ApplicationObject, SolutionHelperObject, both connection properties and, once,
	/// InitializeAsync before calling any voidCommand_ method. A command that finds any of these
	/// null throws inside its own try block, so the only trace is a log entry.
	/// </summary>
	public class MetricsReportsHandler
	{
		/// <summary>
		/// Handed to every metrics class constructor. The critical dependencies report runs its
		/// receive-side query on this connection, and SqlCommand.ExecuteReader needs it already
		/// open.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		/// <summary>
		/// Handed to every metrics class constructor. The critical dependencies report runs its
		/// send-side query on this connection, so the two readers never share one connection.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection2;
		/// <summary>
		/// Referencia al objeto de la aplicación
		/// </summary>
		private EnvDTE80.DTE2 applicationObject;
		/// <summary>
		/// Objeto SolutionHelper
		/// </summary>
		private SolutionHelper solutionHelper;
		/// <summary>
		/// Passed by ref to every loadArtifactMetrics call in both the single-artifact and the
		/// solution commands. Nothing in this class resets it, so whatever those calls leave in it
		/// carries over for the life of this handler.
		/// </summary>
		private long complexity = 0;
		/// <summary>
		/// Static, so one package serves every handler instance. ShowDependencieslWindow uses it to
		/// find or create the report tool window.
		/// </summary>
		private static Microsoft.VisualStudio.Shell.AsyncPackage asyncPackage;
		private ArtifactsHelper artfhelper = new ArtifactsHelper();
			/// <summary>
		/// Consulta y actualiza el estado de la aplicación
		/// </summary>
		public EnvDTE80.DTE2 ApplicationObject
		{
			get
			{
				return applicationObject;
			}

			set
			{
				applicationObject = value;
			}
		}
		/// <summary>
		/// Consulta y actualiza el estado del objeto solutionHelper
		/// </summary>
		public SolutionHelper SolutionHelperObject
		{
			get
			{
				return solutionHelper;
			}

			set
			{
				solutionHelper = value;
			}
		}

		/// <summary>
		/// The command methods pass the connections through these properties, not through the
		/// fields, so a value set here is what every report uses.
		/// </summary>
		public System.Data.SqlClient.SqlConnection SqlConnectionObject1
		{
			get
			{
				return sqlConnection1;
			}

			set
			{
				sqlConnection1 = value;
			}
		}
		public System.Data.SqlClient.SqlConnection SqlConnectionObject2
		{
			get
			{
				return sqlConnection2;
			}

			set
			{
				sqlConnection2 = value;
			}
		}
		/// <summary>
		/// Only stores the package in the static field; nothing is awaited or loaded here.
		/// </summary>
		public static void InitializeAsync(Microsoft.VisualStudio.Shell.AsyncPackage package)
		{
			asyncPackage = package;
		}
		#region Metrics and reports commands functions
		/// <summary>
		/// Reports one project. The first selected Solution Explorer node must be a project:
		/// otherwise the as-cast yields null, reading FullName throws, and the catch only logs. The
		/// project's name is both the cache key for the metrics class and the window caption.
		/// </summary>
		public void voidCommand_UCProjectReflector()
		{
			try
			{
				//Get selected element in solution explorer
				object[] selectedItems = ((object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems);
				// Only the first selected node counts; an empty selection throws here and ends in
				// the catch.
				EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)selectedItems.GetValue(0);
				string strCacheKey = "";
				EnvDTE.Project selProject = (item.Object as EnvDTE.Project);
				
				string projectFullName = selProject.FullName;
				strCacheKey = selProject.Name;
				MetricsAndReportsProject mrProject = new MetricsAndReportsProject(projectFullName, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
				// Passes false as the last argument, while the solution report passes true for the
				// same call.
				string htmlcontent = mrProject.loadProjectMetrics(strCacheKey, projectFullName, false);
				// The style sheet goes in front so the report's tables and tree lists pick up the
				// rules from GetStyleContent.
				ShowDependencieslWindow(GetStyleContent() + htmlcontent, strCacheKey);
			}
			catch (Exception cmdProjectReflectorException)
			{
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.voidCommand_UCProjectReflector: " + cmdProjectReflectorException.Message);
			}
		}

		/// <summary>
		/// Reports one artifact file. The first selected node must be a project item, and its
		/// artifact type chooses the metrics class. Types other than Map, Pipeline, Schema and
		/// Orchestration fall to the default branch and show nothing.
		/// </summary>
		public void voidCommand_UCDependencies()
		{
			try
			{
				//Get selected element in solution explorer
				object[] selectedItems = ((object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems);
				EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)selectedItems.GetValue(0);
				EnvDTE.ProjectItem selItem = (item.Object as EnvDTE.ProjectItem);
				// EnvDTE's FileNames collection starts at index 1, so this is the item's first
				// file path on disk.
				string fileselected = selItem.FileNames[1];
				string typeNameSelected = "";
				// The type name found here is both the key passed to the metrics class and the
				// window caption.
				typeNameSelected =  solutionHelper.LoadArtifactTypeName(selItem, item, fileselected);
				string htmlcontent = "";
				Zalvofen.BizTalkNoS.EntityObjects.ArtifactType currentartType = solutionHelper.getArtifactType(fileselected);
				switch (currentartType)
				{					
					// Map, Pipeline and Schema share MetricsAndReportsArtifacts and differ only in
					// the label passed in, each with a trailing space: "Transform ", "Pipeline "
					// or "Schema ".
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map:
						MetricsAndReportsArtifacts mandra = new MetricsAndReportsArtifacts(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						htmlcontent = mandra.loadArtifactMetrics(typeNameSelected, currentartType, "Transform ", fileselected, ref complexity);
						ShowDependencieslWindow(GetStyleContent() + htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline:
						MetricsAndReportsArtifacts mandrpi = new MetricsAndReportsArtifacts(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						htmlcontent = mandrpi.loadArtifactMetrics(typeNameSelected, currentartType, "Pipeline ", fileselected, ref complexity);
						ShowDependencieslWindow(GetStyleContent() + htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema:
						MetricsAndReportsArtifacts mandrsch = new MetricsAndReportsArtifacts(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);  
						htmlcontent = mandrsch.loadArtifactMetrics(typeNameSelected, currentartType, "Schema ", fileselected, ref complexity);
						ShowDependencieslWindow(GetStyleContent() + htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration:
						//Load selected orchestration
						if (selItem != null && solutionHelper.getArtifactType(fileselected) == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration)
						{
							// The orchestration metrics class gets the solution helper through its
							// solh field, not its constructor, so solh is set before
							// loadOrchestrationMetrics runs.
							MetricsAndReportsOrchestration mando = new MetricsAndReportsOrchestration(fileselected, SqlConnectionObject1, SqlConnectionObject2);
							mando.solh = solutionHelper;
							// loadOrchestrationMetrics needs a SolutionMetrics by ref. A
							// single-orchestration report keeps no solution totals, so a fresh
							// object is passed and then dropped.
							Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics dummysm = new Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics();
							Zalvofen.BizTalkNoS.EntityObjects.Orchestration  ResultORCH = mando.loadOrchestrationMetrics(typeNameSelected, ref dummysm);
							// The orchestration report comes back as the Htmlreport property of
							// the returned Orchestration, not as a string.
							ShowDependencieslWindow(GetStyleContent() + ResultORCH.Htmlreport, typeNameSelected);
						}
						break;
					default:
						//Nothing to do
						break;
				}				
			}
			catch (Exception cmdGroupArtifactsException)
			{
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.voidCommand_UCDependencies: " + cmdGroupArtifactsException.Message);
			}
		}

		/// <summary>
		/// Builds one report for the whole solution. The first selected node must be the solution,
		/// but only its file name is taken from it. The artifacts themselves all come from
		/// solutionHelper.listSolutionItems. For each project the output holds, in order: the
		/// project section, then its orchestrations, maps, schemas and pipelines, while
		/// SolutionMetric gathers the totals for the summary.
		/// </summary>
		public void voidCommand_UCSolutionReport()
		{
			try
			{
				// Gathers the counts across every project and artifact loop, then feeds
				// SolutionMetricsReport at the end.
				Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics SolutionMetric = new Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics();
				logInOutputWindow("Load solution items...");
				//Get selected element in solution explorer
				object[] selectedItems = ((object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems);
				EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)selectedItems.GetValue(0);
				EnvDTE.Solution selSolution = (item.Object as EnvDTE.Solution);
				// For example, a solution file at C:\src\Orders.sln gives the name "Orders" in the
				// subtitle.
				string solutionName = System.IO.Path.GetFileNameWithoutExtension(selSolution.FullName);
				string htmlcontent = "";

				string htmltitle = "<div style=\"text-align:center\"><h2>BizTalk Solution Report</h2></div>";
				string htmlsubtitle = "<div style=\"font-size:18px;text-transform:uppercase\">" + addImageFromType(Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Solution, false) + "Solution name: " + solutionName + "</div>";
				string htmltitles = htmltitle + htmlsubtitle;
				string htmlinitcontent = "</head><body>";
				System.Text.StringBuilder sbuilderreflection = new System.Text.StringBuilder();
				//Obtain all the different projects names in the solution
				List<string> PRJitems = solutionHelper.listSolutionItems.OrderBy(d => d.containProject.Name).Select(d => d.containProject.Name).Distinct().ToList();
				logInOutputWindow("Childs projects nodes..." + PRJitems.Count.ToString());
				string projectFullNameOutPUT = "";
				//Cicle through projects
				foreach (string PRJitem in PRJitems)
				{
					string PRJitemtypename = PRJitem.ToString();
					logInOutputWindow("Reflection of project..." + PRJitemtypename);
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> SelectedProjects = solutionHelper.listSolutionItems.Where(d => d.containProject.Name == PRJitemtypename);
					// Takes the first item of this project whose project path is not empty. The
					// variable is declared outside the project loop, so when no item here has a
					// path it keeps the previous project's path, or "" for the first project.
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution selSolutionProject in SelectedProjects)
					{
						projectFullNameOutPUT = selSolutionProject.containProject.FullName;
						if (projectFullNameOutPUT.Length > 0)
						{
							break;
						}
					}
					logInOutputWindow("Create metrics of project..." + PRJitemtypename);
					MetricsAndReportsProject mrProject = new MetricsAndReportsProject(projectFullNameOutPUT, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
					string strCacheKey = PRJitemtypename;
					// Passes true as the last argument, where the single-project command passes
					// false.
					string htmlprojectmetric = mrProject.loadProjectMetrics(strCacheKey, projectFullNameOutPUT, true);
					sbuilderreflection.AppendLine(htmlprojectmetric + "<br/>");
					// Counts each distinct project name once.
					SolutionMetric.GBTotalProjects += 1;
					//Cicle through orchestrations
					logInOutputWindow("Orchestrations reflection...");
					var orchlist = solutionHelper.listSolutionItems.Where(d => d.artType ==  Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration && d.containProject.Name == PRJitemtypename).Distinct();
					foreach ( Zalvofen.BizTalkNoS.EntityObjects.ItemSolution orchitem in orchlist)
					{
						MetricsAndReportsOrchestration mando = new MetricsAndReportsOrchestration(orchitem.projectItem.FileNames[1], SqlConnectionObject1, SqlConnectionObject2);
						mando.solh = solutionHelper;
						logInOutputWindow("Orchestration reflection and metric..." + orchitem.itemTypeName);
						// SolutionMetric goes by ref, so whatever loadOrchestrationMetrics adds to
						// it stays. This loop then adds one orchestration and one artifact on top.
						Zalvofen.BizTalkNoS.EntityObjects.Orchestration Orch = mando.loadOrchestrationMetrics(orchitem.itemTypeName, ref SolutionMetric);
						sbuilderreflection.AppendLine(Orch.Htmlreport + "<br/>");
						SolutionMetric.GBTotalOrchestrations += 1;
						SolutionMetric.GBTotalArtifatcs += 1;
					}
					//Cicle through transformations
					logInOutputWindow("Transformations refletion...");
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> maplist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution mapitem in maplist)
					{
						logInOutputWindow("Transformation reflection..."  + mapitem.itemTypeName);
						MetricsAndReportsArtifacts mandra = new MetricsAndReportsArtifacts(mapitem.projectItem.FileNames[1], solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						// htmlcontent is reused by every artifact loop; each result is appended to
						// the builder before the next call overwrites it.
						htmlcontent = mandra.loadArtifactMetrics(mapitem.itemTypeName,  Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map, "Transform ", mapitem.projectItem.FileNames[1], ref complexity);
						sbuilderreflection.AppendLine(htmlcontent + "<br/>");
						SolutionMetric.GBTotalMaps += 1;
						// GBTotalArtifatcs counts orchestrations, maps, schemas and pipelines but
						// not projects. A project with 2 orchestrations, 1 map and 3 schemas adds
						// 6 through these loops.
						SolutionMetric.GBTotalArtifatcs += 1;
						// Both counters start at zero for each map and GetLongMapMetrics fills
						// them by ref. Two maps with 3 and 5 functoids raise
						// GBTotalFunctoidsMapsShape by 8 in all.
						long lfunctoids = 0; long llinks = 0;
						logInOutputWindow("Transformation metric..." + mapitem.itemTypeName);
						solutionHelper.GetLongMapMetrics(mapitem.projectItem.FileNames[1], ref lfunctoids, ref llinks);
						SolutionMetric.GBTotalFunctoidsMapsShape += lfunctoids;
						SolutionMetric.GBTotalLinksMapsShape += llinks;
					}
					logInOutputWindow("Schemas reflection...");
					//Cicle through schemas
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> schemalist = solutionHelper.listSolutionItems.Where(d => d.artType ==  Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution schemaitem in schemalist)
					{
						logInOutputWindow("Schemas reflection..." + schemaitem.itemTypeName);
						MetricsAndReportsArtifacts mandrsc = new MetricsAndReportsArtifacts(schemaitem.projectItem.FileNames[1], solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						htmlcontent = mandrsc.loadArtifactMetrics(schemaitem.itemTypeName, Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema, "Schema ", schemaitem.projectItem.FileNames[1], ref complexity);
						sbuilderreflection.AppendLine(htmlcontent + "<br/>");
						SolutionMetric.GBTotalSchemas += 1;
						SolutionMetric.GBTotalArtifatcs += 1;
					}
					logInOutputWindow("Pipelines reflection...");
					//Cicle through pipelines
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> pipelinelist = solutionHelper.listSolutionItems.Where(d => d.artType ==  Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution pipelineitem in pipelinelist)
					{
						logInOutputWindow("Pipelines reflection..." + pipelineitem.itemTypeName);
						MetricsAndReportsArtifacts mandrpip = new MetricsAndReportsArtifacts(pipelineitem.projectItem.FileNames[1], solutionHelper, SqlConnectionObject1, SqlConnectionObject2);  
						htmlcontent = mandrpip.loadArtifactMetrics(pipelineitem.itemTypeName, Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline, "Pipeline ", pipelineitem.projectItem.FileNames[1],ref complexity);
						sbuilderreflection.AppendLine(htmlcontent + "<br/>");
						SolutionMetric.GBTotalPipelines += 1;
						SolutionMetric.GBTotalArtifatcs += 1;
					}
				}
				// The summary is built before the question is asked, so it is prepared whatever
				// the answer.
				SolutionMetricsReport srmreport = new SolutionMetricsReport();
				string smreporthtml = srmreport.PrepareSolutionMetricsReaport(SolutionMetric);
				// Only an answer of No leaves the summary out; any other result puts it between
				// the titles and the per-artifact sections.
				if (GlobalHelper.messageDialogYN("Do you want the metrics report too?", System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
					ShowDependencieslWindow(GetStyleContent() + htmltitles + sbuilderreflection.ToString() + htmlinitcontent, "");
				else
					ShowDependencieslWindow(GetStyleContent() + htmltitles + smreporthtml + "<br/>" + sbuilderreflection.ToString() + htmlinitcontent, "");
			}
			catch (Exception cmdGroupArtifactsException)
			{
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.voidCommand_UCSolutionReport: " + cmdGroupArtifactsException.Message);
			}

		}
		/// <summary>
		/// Uses the same selection and type dispatch as voidCommand_UCDependencies, but with
		/// MetricsAndReportsArtifactsCircular. No GetStyleContent output is placed in front, so the
		/// HTML goes to the window exactly as the report classes return it.
		/// </summary>
		public void voidCommand_UCDependenciesCircular()
		{
			try
			{
				//Get selected element in solution explorer
				object[] selectedItems = ((object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems);
				EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)selectedItems.GetValue(0); 
				EnvDTE.ProjectItem selItem = (item.Object as EnvDTE.ProjectItem);
				string fileselected = selItem.FileNames[1];
				string typeNameSelected = "";
				typeNameSelected = solutionHelper.LoadArtifactTypeName(selItem, item, fileselected);
				string htmlcontent = "";
				Zalvofen.BizTalkNoS.EntityObjects.ArtifactType currentartType = solutionHelper.getArtifactType(fileselected);
				switch (currentartType)
				{
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map:
						MetricsAndReportsArtifactsCircular mandra = new MetricsAndReportsArtifactsCircular(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						// The IN part comes first and the OUT part is appended after it, so the
						// window shows both directions one after the other.
						htmlcontent = mandra.loadArtifactMetricsIN(typeNameSelected, currentartType, "Transform ", fileselected);
						htmlcontent += mandra.loadArtifactMetricsOUT(typeNameSelected, currentartType, "Transform ", fileselected);
						ShowDependencieslWindow( htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline:
						MetricsAndReportsArtifactsCircular mandrpi = new MetricsAndReportsArtifactsCircular(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						htmlcontent = mandrpi.loadArtifactMetricsIN(typeNameSelected, currentartType, "Pipeline ", fileselected);
						htmlcontent += mandrpi.loadArtifactMetricsOUT(typeNameSelected, currentartType, "Pipeline ", fileselected);
						ShowDependencieslWindow(htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema:
						MetricsAndReportsArtifactsCircular mandrsch = new MetricsAndReportsArtifactsCircular(fileselected, solutionHelper, SqlConnectionObject1, SqlConnectionObject2);
						htmlcontent = mandrsch.loadArtifactMetricsIN(typeNameSelected, currentartType, "Schema ", fileselected);
						htmlcontent += mandrsch.loadArtifactMetricsOUT(typeNameSelected, currentartType, "Schema ", fileselected);
						ShowDependencieslWindow(htmlcontent, typeNameSelected);
						break;
					case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration:
						//Load selected orchestration
						if (selItem != null && solutionHelper.getArtifactType(fileselected) == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration)
						{
							MetricsAndReportsOrchestration mando = new MetricsAndReportsOrchestration(fileselected, SqlConnectionObject1, SqlConnectionObject2);
							mando.solh = solutionHelper;
							Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics dummysm = new Zalvofen.BizTalkNoS.EntityObjects.SolutionMetrics();
							Zalvofen.BizTalkNoS.EntityObjects.Orchestration ResultORCH = mando.loadOrchestrationMetrics(typeNameSelected, ref dummysm);
							// Unlike voidCommand_UCDependencies, the orchestration report is shown
							// without the style sheet in front.
							ShowDependencieslWindow( ResultORCH.Htmlreport , typeNameSelected);
						}
						break;
					default:
						//Nothing to do
						break;
				}
			}
			catch (Exception cmdGroupArtifactsException)
			{
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.voidCommand_UCDependenciesCircular: " + cmdGroupArtifactsException.Message);
			}
		}
		
		/// <summary>
		/// Lists where the selected project's maps, schemas and pipelines are used by deployed
		/// receive and send configuration. It reads the BizTalk application name from the project's
		/// .user file and puts it into two SQL texts stored as resources. The receive query runs on
		/// the first connection and the send query on the second. Each row is then matched by
		/// substring against the project's artifact type names. The first selected node must be a
		/// project.
		/// </summary>
		public void voidCommand_UCProjectCriticalDependenciesReport()
		{
			try
			{
				// Given the same application object and solution helper, so it looks up the
				// assembly and application of the same solution this handler reports on.
				PackageCommonHelper pkg = new PackageCommonHelper();
				pkg.ApplicationObject = applicationObject;
				pkg.SolutionHelperObject = solutionHelper;
				//Get selected element in solution explorer
				object[] selectedItems = ((object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems);
				EnvDTE.UIHierarchyItem item = (EnvDTE.UIHierarchyItem)selectedItems.GetValue(0);
				string executionpath = "";
				string assembly_db_name = "";
				// Fills executionpath and assembly_db_name by reference; executionpath must point
				// to an assembly, or reading its name below throws and the whole report is
				// abandoned through the catch.
				pkg.GetAssemblyofAcriveProject(ref executionpath, ref assembly_db_name);
				EnvDTE.Project selProject = (item.Object as EnvDTE.Project);
				string projectFullName = selProject.FullName;
				string PRJitemtypename = selProject.Name;
				string htmlinitcontent = "</head><body>";
				string htmltablestart = "<table style=\"width:100%;\" cellspacing=\"0\" cellpadding=\"0\">";
				string htmltableend = "</table>";
				System.Text.StringBuilder sbuilderreflection = new System.Text.StringBuilder();
				//Obtain all the different projects names in the solution
				List<string> PRJitems = solutionHelper.listSolutionItems.OrderBy(d => d.containProject.Name).Select(d => d.containProject.Name).Distinct().ToList();
				sbuilderreflection.AppendLine(GetStyleContent());
				sbuilderreflection.AppendLine(htmltablestart);
				// The title row spans both columns of the table opened just above.
				sbuilderreflection.AppendLine(ReportTitle(addImage("Criticaldep") + "Critical dependencies project: " + addBold(PRJitemtypename)) + "<br/><br/><br/>");
				// Both SQL texts contain the token [APPLICATION], which is replaced by plain
				// string substitution before they run.
				string sqlrp = Zalvofen.BizTalkNoS.Addin.Properties.Resources.CriticalDEPReceivePorts;
				string sqlsp = Zalvofen.BizTalkNoS.Addin.Properties.Resources.CriticalDEPSendPorts;

				// The project file path with ".user" appended is what GetBizTalkApplicationName is
				// given, e.g. C:\src\Maps\Maps.btproj.user.
				string application_db_name = pkg.GetBizTalkApplicationName(projectFullName + ".user");
				// Only the assembly name of the built project is read; the assembly itself is not
				// loaded into the Visual Studio process.
				System.Reflection.AssemblyName SelectedAssembly = System.Reflection.AssemblyName.GetAssemblyName(executionpath);
				string selectedAssemblyName = SelectedAssembly.FullName.Substring(0, (SelectedAssembly.FullName.IndexOf(",")));
				// Set by any match on either side; if it stays false, the "No dependencies found"
				// block goes after the table.
				bool critical_dependenccies_exists = false;

				//Section of receive  
				logInOutputWindow("Create critical dependencies receive side...");
				sqlrp = sqlrp.Replace("[APPLICATION]", application_db_name);
				System.Data.SqlClient.SqlCommand cmdc2 = new System.Data.SqlClient.SqlCommand(sqlrp, SqlConnectionObject1);
				// Each row is checked against every map, schema and pipeline of the selected
				// project, so one row can add several blocks, one for each artifact it mentions.
				System.Data.SqlClient.SqlDataReader readert2 = cmdc2.ExecuteReader();
				while (readert2.Read())
				{
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> maplist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution maplistitem in maplist)
					{
						string mapname = readert2["MapName"].ToString();
						// A row matches when its MapName contains the map's type name anywhere,
						// case-sensitive. Empty type names are skipped because IndexOf("") returns
						// 0 and would match every row.
						if (!string.IsNullOrEmpty(maplistitem.itemTypeName) && mapname.IndexOf(maplistitem.itemTypeName) >= 0)
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Transform") + "Transformation:" + addBold(maplistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert2["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceivePort:" + readert2["ReceivePortName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceiveLocation:" + readert2["ReceiveLocationName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> schemalist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution schemalistitem in schemalist)
					{
						string FirstdocType = readert2["InDoc"].ToString();
						string SecondDocType = readert2["OutDoc"].ToString();
						// A schema matches when its type name appears in either the InDoc or the
						// OutDoc column of the row.
						if (!string.IsNullOrEmpty(schemalistitem.itemTypeName) && ((FirstdocType.IndexOf(schemalistitem.itemTypeName) >= 0) || (SecondDocType.IndexOf(schemalistitem.itemTypeName) >= 0)))
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Schema") + "Schema:" + addBold(schemalistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert2["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceivePort:" + readert2["ReceivePortName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceiveLocation:" + readert2["ReceiveLocationName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> pipelinelist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution pipelinelistitem in pipelinelist)
					{
						string FirstPipe = readert2["ReceivePipeline"].ToString();
						string SecondPipe = readert2["SendPipeline"].ToString();
						// A pipeline matches when its type name appears in either the
						// ReceivePipeline or the SendPipeline column.
						if (!string.IsNullOrEmpty(pipelinelistitem.itemTypeName) && ((FirstPipe.IndexOf(pipelinelistitem.itemTypeName) >= 0) || (SecondPipe.IndexOf(pipelinelistitem.itemTypeName) >= 0)))
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Pipeline") + "Pipeline:" + addBold(pipelinelistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert2["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceivePort:" + readert2["ReceivePortName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("ReceiveLocation:" + readert2["ReceiveLocationName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
				}
				logInOutputWindow("Critical dependencies receive side created...");
				// The receive reader is closed here, once every row has been read, before the send
				// section starts.
				if (!readert2.IsClosed) readert2.Close();

				//Section of sends
				logInOutputWindow("Create critical dependencies send side...");
				sqlsp = sqlsp.Replace("[APPLICATION]", application_db_name);
				// Send-side rows give a SendPortName and no receive location, so the blocks below
				// have one line fewer than on the receive side.
				System.Data.SqlClient.SqlCommand cmdc3 = new System.Data.SqlClient.SqlCommand(sqlsp, SqlConnectionObject2);
				System.Data.SqlClient.SqlDataReader readert3 = cmdc3.ExecuteReader();
				while (readert3.Read())
				{
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> maplist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution maplistitem in maplist)
					{
						string mapname = readert3["MapName"].ToString();
						if (!string.IsNullOrEmpty(maplistitem.itemTypeName) && mapname.IndexOf(maplistitem.itemTypeName) >= 0)
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Transform") + "Transformation:" + addBold(maplistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert3["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("SendPort:" + readert3["SendPortName"].ToString(), 0)));
							
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> schemalist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution schemalistitem in schemalist)
					{
						string FirstdocType = readert3["InDoc"].ToString();
						string SecondDocType = readert3["OutDoc"].ToString();
						if (!string.IsNullOrEmpty(schemalistitem.itemTypeName) && ((FirstdocType.IndexOf(schemalistitem.itemTypeName) >= 0) || (SecondDocType.IndexOf(schemalistitem.itemTypeName) >= 0)))
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Schema") + "Schema:" + addBold(schemalistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert3["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("SendPort:" + readert3["SendPortName"].ToString(), 0)));
							
							
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
					IEnumerable<Zalvofen.BizTalkNoS.EntityObjects.ItemSolution> pipelinelist = solutionHelper.listSolutionItems.Where(d => d.artType == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline && d.containProject.Name == PRJitemtypename).Distinct();
					foreach (Zalvofen.BizTalkNoS.EntityObjects.ItemSolution pipelinelistitem in pipelinelist)
					{
						string FirstPipe = readert3["ReceivePipeline"].ToString();
						string SecondPipe = readert3["SendPipeline"].ToString();
						if (!string.IsNullOrEmpty(pipelinelistitem.itemTypeName) && ((FirstPipe.IndexOf(pipelinelistitem.itemTypeName) >= 0) || (SecondPipe.IndexOf(pipelinelistitem.itemTypeName) >= 0)))
						{
							sbuilderreflection.AppendLine(ReportHeaderDetail(setDescription(addImage("Pipeline") + "Pipeline:" + addBold(pipelinelistitem.itemTypeName), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("Aplication:" + addBold(readert3["ApplicationName"].ToString()), 0)));
							sbuilderreflection.AppendLine(ReportDetail(setDescription("SendPort:" + readert3["SendPortName"].ToString(), 0)));
							sbuilderreflection.AppendLine(ReportDetail("<br/>"));
							critical_dependenccies_exists = true;
						}
					}
				}
				// Closed after both sections, so receive and send blocks sit in one table.
				sbuilderreflection.AppendLine(htmltableend);
				logInOutputWindow("Critical dependencies send side created...");
				if (!readert3.IsClosed) readert3.Close();
				string finalhtml = sbuilderreflection.ToString();
				if (!critical_dependenccies_exists)
				{
					// The message goes after the closed table, not inside it as a row.
					finalhtml = finalhtml + noDependenciesHtml();
				}
		
				// Every critical dependencies report uses the same caption, whatever the project.
				ShowDependencieslWindow(finalhtml + htmlinitcontent , "Critical Dependencies");
			}
			catch (Exception cmdGroupArtifactsException)
			{
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.voidCommand_UCProjectCriticalDependenciesReport: " + cmdGroupArtifactsException.Message);
			}
		}
		#endregion
		#region Reports functions
		/// <summary>
		/// Returns fixed HTML shown when no deployed port or location refers to any of the
		/// project's artifacts; on an exception it returns an empty string.
		/// </summary>
		public string noDependenciesHtml()
		{
			string result = string.Empty;
			try
			{
				result = "<br style=\"padding:30px\">" +
				  "       <p style=\"font-size:20px; text-align:center;\">" +
				  "           No dependencies found" +
				  "       </p>" +
				  "       <p style=\"font-size:16px; text-align:center;\">" +
				  "           Verify whether solution artifacts (pipelines, schemas, maps) are associated with any BizTalk Receive Locations or Send Ports." +
				  "       </p>" +
				  "     <br>";

			}
			catch (Exception)
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Maps an artifact type to an image base name; unlisted types leave the name empty. With
		/// mainpic true an "s" is appended, so Schema gives Schemas.fw.png.
		/// </summary>
		public string addImageFromType(Zalvofen.BizTalkNoS.EntityObjects.ArtifactType type, bool mainpic)
		{
			string imagename = "";
			switch (type)
			{
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Map:
					imagename = "Transform1";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Orchestration:
					imagename = "Orchestration";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Pipeline:
					imagename = "Pipeline";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Schema:
					imagename = "Schema";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Project:
					imagename = "Project";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Solution:
					imagename = "Solution";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.ReceiveLocation:
					imagename = "ReceiveLocation";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.ReceivePort:
					imagename = "ReceivePort";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.SendPort:
					imagename = "SendPort";
					break;
				case Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.Host:
					imagename = "Host";
					break;
				default:
					break;
			}
			if (mainpic) imagename = imagename + "s";
			// The image is referenced by an absolute file path under images\Reports beside the
			// running assembly, so the files must be deployed there for the report to show them.
			string assemblyexecutionpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\images\\Reports";
			return "<IMG SRC=\"" + assemblyexecutionpath + "\\" + imagename + ".fw.png\" border=\"0\">";
		}

		/// <summary>
		/// Same path rule as addImageFromType, but the caller gives the base name and ".fw.png" is
		/// appended.
		/// </summary>
		public string addImage(string imagename)
		{
			string assemblyexecutionpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\images\\Reports";
			return "<IMG SRC=\"" + assemblyexecutionpath + "\\" + imagename + ".fw.png\" border=\"0\">";
		}

		/// <summary>
		/// Returns one style block that every styled report puts in front. Besides the table rules
		/// it draws ul.tree lists with the vline, node and lastnode images.
		/// </summary>
		public string GetStyleContent()
		{
			string path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "/images/Reports";
			// CSS url() values need forward slashes, so C:\Ext\bin gives
			// C:/Ext/bin/images/Reports.
			path = path.Replace("\\", "/");
			System.Text.StringBuilder sbuilderreflection = new System.Text.StringBuilder();
			sbuilderreflection.AppendLine("<style>");
			sbuilderreflection.AppendLine("body{font-family:verdana; color:#0E0E0E;}");
			sbuilderreflection.AppendLine("table { font-size:13px; border: 1px solid #f4f4f4; padding:0px;margin:0px;border-spacing: 0; border-collapse: collapse;} ");
			sbuilderreflection.AppendLine("th,td {  border: 1px solid #d8d8d8; padding:4px;}");
			sbuilderreflection.AppendLine("th{background-color:#8B469B; color:#fff;}");
			sbuilderreflection.AppendLine("tr:nth-child(odd){ background: #F1F0F0;}");
			sbuilderreflection.AppendLine("tr td {white-space: nowrap;}");
			sbuilderreflection.AppendLine("td a{ text-decoration:none; color:#672A7A; }");
			sbuilderreflection.AppendLine("td a:hover{ text-decoration:underline }");
			sbuilderreflection.AppendLine("ul.tree, ul.tree ul {list-style-type: none; background: url(" + path + "/vline.png) repeat-y; margin: 0; padding: 0; }");
			sbuilderreflection.AppendLine("ul.tree ul {margin-left: 10px;}");
			sbuilderreflection.AppendLine("ul.tree li { margin: 0;padding: 0 12px; line-height: 20px; background: url(" + path + "/node.png) no-repeat; font-size:13px; color: #0E0E0E; font-family:verdana;  }");
			sbuilderreflection.AppendLine("ul.tree li:last-child {background: #fff url(" + path + "/lastnode.png) no-repeat; }");
			sbuilderreflection.AppendLine("</style>");
			return sbuilderreflection.ToString();
		}

		/// <summary>
		/// These row builders each return a whole table row and expect a two-column table. The
		/// single-text ones span both columns; the two-text ones fill one cell each.
		/// </summary>
		public string ReportTitle(string text)
		{
			return "<tr><td colspan=\"2\" style=\"background-color: #8B469B; font-family: verdana; color:#fff;font-size: 20px; border-style: solid; border-width: 1px\">" + text + "</td></tr>";
		}
		public string ReportStatistic(string text)
		{
			return "<tr><td  colspan=\"2\" style=\"font-family: verdana; font-size: 14px; background-color: #CCCCCC; border-style: solid; border-width: 1px\">" + text + "</td></tr>";
		}
		public string ReportHeaderDetail(string text)
		{
			return "<tr><td colspan=\"2\" style=\"border-style: solid; border-width: 1px; font-family: verdana; color:#fff; font-size: 14px; background-color: #8B469B;\">" + text + "</td></tr>";
		}
		/// <summary>
		/// With empty text the cell holds &amp;nbsp so the spacer row keeps its height.
		/// </summary>
		public string Reportblankline(string text)
		{
			if (text.Length > 0)
				return "<tr><td colspan=\"2\" style=\"border-style: solid; border-width: 1px; font-family: verdana; font-size: 12px\" >" + text + "</td></tr>";
			else
				return "<tr><td colspan=\"2\" style=\"border-style: solid; border-width: 1px\" >&nbsp</td></tr>";
		}

		public string ReportDetail(string text)
		{
			return "<tr><td colspan=\"2\" style=\"border-style: solid; border-width: 1px; font-family:verdana; font-size: 12px\" >" + text + "</td></tr>";
		}

		public string ReportDetail(string text1, string text2)
		{
			return "<tr><td style=\"font-family:verdana; font-size: 12px; border-style: solid; border-width: 1px\">" + text1 + "</td><td style=\"font-family: verdana; font-size: 12px; border-style: solid; border-width: 1px\">" + text2 + "</td></tr>";
		}

		public string ReportDetailRightAlign(string text1, string text2)
		{
			return "<tr><td style=\"font-family:verdana; font-size: 12px; border-style: solid; border-width: 1px\">" + text1 + "</td><td style=\"font-family: verdana; font-size: 12px; border-style: solid; border-width: 1px; text-align:right \">" + text2 + "</td></tr>";
		}

		/// <summary>
		/// Empty text shows as a bold "Empty" instead of an empty tag.
		/// </summary>
		public string addBold(string text)
		{
			string result = text.Length > 0 ? "<b>" + text + "</b>" : "<b>Empty</b>";
			return result;
		}

		/// <summary>
		/// Each nesting level doubles the indent width from 16: level 1 gives a 32 pixel bullet and
		/// level 2 gives 64. Level 0 gets no bullet, and every result ends with a line break.
		/// </summary>
		public string setDescription(string text, int innestednode)
		{
			string bullet = "";
			int fixlenght = 16;
			for (int i = 0; i < innestednode; i++) fixlenght += fixlenght;
			bullet = innestednode > 0 ? addImagebullet("bullet", fixlenght) : bullet;
			return bullet + text + "<br />";
		}

		/// <summary>
		/// The bullet image is stretched to the given width at a fixed height of 16, so it works as
		/// the indent.
		/// </summary>
		public string addImagebullet(string imagename, int lenght)
		{
			string executionpath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\images\\Reports";
			return "<IMG SRC=\"" + executionpath + "\\" + imagename + ".fw.png\" height=\"16\" width=\"" + lenght.ToString() + "\" border=\"0\">";
		}

		public string addHeading1(string text)
		{
			return "<H1>" + text + "</H1>";
		}

		public string addHeading2(string text)
		{
			return "<H1>" + text + "</H1>";
		}

		/// <summary>
		/// The size text goes straight into the tag name, so "3" gives &lt;H3&gt;text&lt;/H3&gt;.
		/// </summary>
		public string addHeading(string text, string size)
		{
			return "<H" + size + ">" + text + "</H" + size + ">";
		}

		/// <summary>
		/// The caller supplies the base directory, and lastwaswhile picks PersistentTNT.fw.png over
		/// Persistent.fw.png.
		/// </summary>
		public string addPeristentPoint(int innested, string assemblyexecutionpath, bool lastwaswhile)
		{
			string filepath = assemblyexecutionpath + "\\images\\Reports";
			string persitentpicHTML = "";
			if (lastwaswhile)
				persitentpicHTML = "<IMG SRC=\"" + filepath + "\\PersistentTNT.fw.png\" border=\"0\" >";
			else
				persitentpicHTML = "<IMG SRC=\"" + filepath + "\\Persistent.fw.png\" border=\"0\" >";


			return persitentpicHTML;
		}
		#endregion
		/// <summary>
		/// Muestro ventana con el informe solicitado
		/// </summary>
		/// <param name="htmlcontent">Contenido HTML a mostrar en el control Web Browser</param>
		private void ShowDependencieslWindow(string htmlcontent, string typeNameSelected)
		{
			try
			{

				// Window id 0 with create set to true returns the single report window and creates
				// it the first time, so each new report replaces the content of the one before.
				Microsoft.VisualStudio.Shell.ToolWindowPane window = ((Microsoft.VisualStudio.Shell.Package)asyncPackage).FindToolWindow(typeof(twUserControlDependencies), 0, true);
				if (window == null || window.Frame == null)
				{
					throw new NotSupportedException(Properties.Resources.CanNotCreateWindow);
				}
				//let's do only one instance
				Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = (Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame)window.Frame;
				// Switching the frame to an MDI child shows the report as a document tab, not as a
				// docked tool pane.
				if (windowFrame != null) windowFrame.SetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_FrameMode, (object)Microsoft.VisualStudio.Shell.Interop.VSFRAMEMODE.VSFM_MdiChild);

				// The caption, HTML and application object are set on the pane before Show is
				// called.
				twUserControlDependencies tw = ((twUserControlDependencies)window);
				tw.caption = "[Report - " + typeNameSelected + "]";
				tw.htmlReport = htmlcontent;
				tw.appObject = applicationObject;
				// ThrowOnFailure turns a failing HRESULT from Show into an exception, which the
				// catch below handles.
				Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());
			}
			catch (Exception cmdGroupPolFilterException)
			{
				// Unlike the command methods, failures here are both logged and shown to the user
				// in a message box.
				LoggerHelper.Info(LoggingArea.General, "MetricsReportsHandler.ShowDependencieslWindow: " + cmdGroupPolFilterException.Message);
				System.Windows.Forms.MessageBox.Show(cmdGroupPolFilterException.ToString());
			}
		}
		private void logInOutputWindow(string message)
		{
			// Debug.WriteLine only emits in builds with DEBUG defined. The hh.mm.ss.ffffff stamp
			// uses a 12-hour clock, e.g. 02.05.09.123456.
			System.Diagnostics.Debug.WriteLine("-" + GlobalHelper.AddinName + "-" + message + "..." + DateTime.Now.ToString("hh.mm.ss.ffffff")+ "\r\n");
		}
	}
}
