/*
 * Opens the assembly reflector tool window for the "Jackhammering" commands, either for every
 * artifact or for the one selected in Solution Explorer. voidCommand_AssemblyReflector resolves
 * the selection first through GetSelectedArtifactTypeName, which asks SolutionHelperObject for the
 * item's type name. It then finds or creates the window through package and hands it the DTE, the
 * shared solution helper, a new ArtifactsHelper and the environments read from the settings file
 * before showing its frame. package and SolutionHelperObject must be set before the command runs,
 * and both methods require the UI thread.
 */
using System;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Runs the "Jackhammering" commands: opens the assembly reflector tool window on the
    /// environments of the settings file, for every artifact or for the one selected in Solution
    /// Explorer.
    /// </summary>
    public class AssemblyReflectorHandler
    {
        public DTE2 ApplicationObject { get; set; }

        public SolutionHelper SolutionHelperObject { get; set; }

        public BizTalkNoSPackage package { get; set; }

        public void voidCommand_AssemblyReflector(bool individual)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            // In individual mode an empty result means nothing usable is selected, so the user
            // gets a message and no window is opened.
            string selectedArtifact = individual ? GetSelectedArtifactTypeName() : string.Empty;
            if (individual && string.IsNullOrEmpty(selectedArtifact))
            {
                GlobalHelper.message("Please select an orchestration, map, schema or pipeline of the solution.", System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            // The final true makes the package create instance 0 of the window when it does not
            // exist yet; a null window or frame means creation failed.
            ToolWindowPane window = package.FindToolWindow(typeof(twucassemblyrefletor), 0, true);
            if (window == null || window.Frame == null)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }
            twucassemblyrefletor reflectorWindow = (twucassemblyrefletor)window;
            reflectorWindow.caption = individual ? "[Jackhammering - " + selectedArtifact + "]" : "[Jackhammering]";
            reflectorWindow.appObject = ApplicationObject;
            // The shared helper gets the same DTE as the window, so both work on the same open
            // solution.
            SolutionHelperObject.appObject = ApplicationObject;
            reflectorWindow.solhp = SolutionHelperObject;
            reflectorWindow.artHp = new ArtifactsHelper();
            reflectorWindow.selectedArtifact = selectedArtifact;
            reflectorWindow.SetEnvironmentSettings(GlobalHelper.ReadEnvironmentSettings());
            ErrorHandler.ThrowOnFailure(((IVsWindowFrame)window.Frame).Show());
        }

        /// <summary>Type name of the artifact selected in Solution Explorer, or empty.</summary>
        private string GetSelectedArtifactTypeName()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            object[] selectedItems = (object[])ApplicationObject.ToolWindows.SolutionExplorer.SelectedItems;
            // SelectedItems comes back as an object array; only the first entry is used, and with
            // no helper set the result is empty.
            if (selectedItems.Length == 0 || SolutionHelperObject == null)
                return string.Empty;
            UIHierarchyItem selectedItem = (UIHierarchyItem)selectedItems[0];
            ProjectItem projectItem = selectedItem.Object as ProjectItem;
            if (projectItem == null)
                return string.Empty;
            // DTE's FileNames is 1-based, so index 1 is the item's first file path.
            return SolutionHelperObject.LoadArtifactTypeName(projectItem, selectedItem, projectItem.FileNames[1]);
        }
    }
}
