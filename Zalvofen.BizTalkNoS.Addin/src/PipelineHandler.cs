/*
 * Runs a pipeline test for the item selected in Solution Explorer, either in process or through a
 * separate program under the debugger. Both commands take the first selected item, check that its
 * file is a pipeline artifact, get the active project's built assembly and directory, and read the
 * item's instance and context file attributes. They stop with a message if the instance file is
 * unset or the assembly is missing. ApplicationObject must be set first, and each command logs and
 * swallows any exception.
 */
using System;
using System.IO;

using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class PipelineHandler
    {
        private DTE2 applicationObject;
        public DTE2 ApplicationObject
        {
            get { return applicationObject; }
            set { applicationObject = value; }
        }

        /// <summary>
        /// This shared helper is used only for the in-process TestPipeline call. Each command
        /// creates its own ArtifactsHelper for the type name lookup.
        /// </summary>
        ArtifactsHelper artfhelper = new ArtifactsHelper();
        public void voidCommand_TestPipeline()
        {
            try
            {
                SolutionHelper solutionHelper = new SolutionHelper();
                ArtifactsHelper artifactsHelper = new ArtifactsHelper();
                string strAssemblyFile = string.Empty;
                string strBTSProjectDir = string.Empty;
                string assemblyName = string.Empty;
                string BizTalkNoSPipelineInstanceFile = string.Empty;
                PackageCommonHelper packageCommonHelper = new PackageCommonHelper();
                packageCommonHelper.ApplicationObject = applicationObject;
                packageCommonHelper.SolutionHelperObject = solutionHelper;

                // Only the first selected item is used. With nothing selected the index throws,
                // and a selected node that is not a project item fails the cast. Both cases end in
                // the catch below and are only logged.
                object[] selectedObjects = (object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                UIHierarchyItem Item = (UIHierarchyItem)selectedObjects[0];
                ProjectItem item = (ProjectItem)Item.Object;
                // DTE file name indexes start at 1, so this is the item's full path. It is used to
                // classify the artifact and is passed on to the test.
                string f = item.get_FileNames(1);
                // For any other artifact type the command does nothing and shows no message.
                if (solutionHelper.getArtifactType(f) == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.BTSPipeline)
                {
                    // Fills both ref strings from the active project. If the assembly path stays
                    // empty, File.Exists below is false and the build warning is shown.
                    packageCommonHelper.GetAssemblyofAcriveProject(ref strAssemblyFile, ref strBTSProjectDir);
                    BizTalkNoSPipelineInstanceFile = ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineInstanceFile");
                    string inputcontextxml = ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineContextFile");

                    // The instance file is required but the context file is not, so an empty
                    // context attribute passes through to the test.
                    if (string.IsNullOrEmpty(BizTalkNoSPipelineInstanceFile))
                    {
                        GlobalHelper.message("Please specify the pipeline property (BizTalkNoS Input Instance Filename) value", MessageBoxIcon.Information);
                        return;
                    }
                    if (!File.Exists(strAssemblyFile))
                    {
                        GlobalHelper.message("Please Build the project and proceed to Test Pipeline", MessageBoxIcon.Warning);
                        return;
                    }
                    string typeName = artifactsHelper.LoadTypeNameForPipeline(f);
                    artfhelper.TestPipeline(strAssemblyFile, strBTSProjectDir, typeName, BizTalkNoSPipelineInstanceFile, inputcontextxml, f, applicationObject);
                }
            }
            catch (Exception ex1)
            {
                LoggerHelper.Info(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_TestPipeline: " + ex1.Message);
            }

        }


        public void voidCommand_TestPipelineComponent()
        {
            try
            {
                // The test program must sit in the same folder as this add-in's assembly. That
                // folder also becomes the working directory for the launch.
                string currentdirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);   
                string command = Path.Combine(currentdirectory, "Zalvofen.BizTalkNos.TestPipeline.exe");
                string BizTalkNoSPipelineContextFile = string.Empty;

                SolutionHelper solutionHelper = new SolutionHelper();
                ArtifactsHelper artifactsHelper = new ArtifactsHelper();
                PackageCommonHelper packageCommonHelper = new PackageCommonHelper();
                packageCommonHelper.ApplicationObject = applicationObject;
                packageCommonHelper.SolutionHelperObject = solutionHelper;


                object[] selectedObjects = (object[])applicationObject.ToolWindows.SolutionExplorer.SelectedItems;
                UIHierarchyItem Item = (UIHierarchyItem)selectedObjects[0];
                ProjectItem item = (ProjectItem)Item.Object;
                string f = item.get_FileNames(1);
                if (solutionHelper.getArtifactType(f) == Zalvofen.BizTalkNoS.EntityObjects.ArtifactType.BTSPipeline)
                {
                    string strAssemblyFile = string.Empty;
                    string strBTSProjectDir = string.Empty;
                    string BizTalkNoSPipelineInstanceFile = string.Empty;
                    packageCommonHelper.GetAssemblyofAcriveProject(ref strAssemblyFile, ref strBTSProjectDir);
                    BizTalkNoSPipelineInstanceFile = ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineInstanceFile");
                    BizTalkNoSPipelineContextFile = ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineContextFile");

                    if (string.IsNullOrEmpty(BizTalkNoSPipelineInstanceFile))
                    {
                        GlobalHelper.message("Please specify the pipeline property (BizTalkNoS Input Instance Filename) value", MessageBoxIcon.Information);
                        return;
                    }
                    if (!File.Exists(strAssemblyFile))
                    {
                        GlobalHelper.message("Assembly project " + strAssemblyFile + " doesn't exist, recompile the project to use Test Pipeline Component.", MessageBoxIcon.Error);
                        return;
                    }
                    string typename = artifactsHelper.LoadTypeNameForPipeline(f);

                    // All six values travel as one quoted argument joined by ampersands, so spaces
                    // in paths do not split it. For example, C:\b\a.dll, C:\b, Ns.P, in.xml, an
                    // empty context and C:\b\P.btp give "C:\b\a.dll&C:\b&Ns.P&in.xml&&C:\b\P.btp".
                    LaunchWindowsLineApp(command,"\"" + strAssemblyFile + "&" + strBTSProjectDir + "&" + typename + "&" + BizTalkNoSPipelineInstanceFile + "&" + BizTalkNoSPipelineContextFile + "&" + f+"\"", currentdirectory);
                }
            }
            catch (Exception ex1)
            {
                LoggerHelper.Info(LoggingArea.General, "BTSGVSPackagePackage.voidCommand_TestPipelineComponent: " + ex1.Message);
            }
        }

        /// <summary>
        /// Starts the program through the shell, then attaches the Visual Studio debugger to the
        /// new process by its ID. Failures, including a missing executable, are logged and not
        /// rethrown, so the calling command gets no signal.
        /// </summary>
        private void LaunchWindowsLineApp(string command, string arguments, string currentdirectory)
        {
            try
            {
                //Use ProcessStartInfo class
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = true;
                startInfo.FileName = command;
                startInfo.WindowStyle = ProcessWindowStyle.Normal;
                startInfo.Arguments = arguments;

                // Set Current Directory
                if (currentdirectory != null)
                    Directory.SetCurrentDirectory(currentdirectory);

                //Start the process with the info we specified.
                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(startInfo);
                // The new process must already appear in the debugger's local process list. If it
                // does not, nothing is attached and no error is raised.
                AttachToProcess(proc.Id);
            }
            catch (Exception executeException)
            {
                LoggerHelper.Info(LoggingArea.General, "BTSGVSPackagePackage.LaunchWindowsLineApp: " + executeException.Message);
            }
        }

        private void AttachToProcess(int processId)
        {
            foreach (EnvDTE.Process proc in ApplicationObject.Debugger.LocalProcesses)
            {
                if (proc.ProcessID == processId)
                {
                    proc.Attach();
                }
            }
        }
    }
}
