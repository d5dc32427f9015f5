/*
 * Switches the add-in's menus when the Solution Explorer selection changes. A selected project
 * gets the project menus for its file extension, and anything else gets the file context menus for
 * the selected item's name extension. The project check reads the shell's current selection
 * through GetSelectedProject, not the hierarchy passed with the event. Only OnSelectionChanged
 * acts; the other callbacks return S_OK, and errors are logged as fatal without reaching Visual
 * Studio.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE80;

using System.IO;
using log4net.Config;
using log4net;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class SelectionEventsHandler : IVsSelectionEvents
    {
        BizTalkNoSPackage _package;
        internal SelectionEventsHandler(BizTalkNoSPackage package)
        {
            _package = package;
        }

        #region IVsSelectionEvents Members
        int IVsSelectionEvents.OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        int IVsSelectionEvents.OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            return VSConstants.S_OK;
        }

        int IVsSelectionEvents.OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
        {
            if (pHierNew != null)
            {
                try
                {
                    object n2;
                    // This is the item's display name. It is used only when the selection is not a
                    // project, where its extension picks the file menus; for example, Map.xsd
                    // gives .xsd.
                    int hr = pHierNew.GetProperty(itemidNew, (int)__VSHPROPID.VSHPROPID_Name, out n2);

                    bool isProject = false;
                    bool isSolution = true;
                    string exName = string.Empty;

                    EnvDTE.Project selectedProject;
                    // A non-null result means a project node is selected. Any node whose
                    // automation object is not an EnvDTE.Project yields null.
                    selectedProject = GetSelectedProject();
                    if (selectedProject != null)
                    {
                        isProject = true;
                        // The extension comes from the project's full file path and includes the
                        // dot.
                        exName = Path.GetExtension(selectedProject.FullName);
                        BizTalkNoSPackage.ApplyProjectMenus(exName);
                    }

                    if (!isProject)
                    {
                        string extName = Path.GetExtension(n2.ToString());
                        BizTalkNoSPackage.ApplyFileContextMenus(extName);
                    }

                    return VSConstants.S_OK;

                }
                catch (Exception ex1)
                {
                    LoggerHelper.Fatal(LoggingArea.General, string.Format("SelectionEventsHandler.IVsSelectionEvents.OnSelectionChanged() Error : \n {0} at \n {1}", ex1.Message, ex1.StackTrace));
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Asks the shell selection service for the current hierarchy and item, then reads that
        /// item's automation object. It returns the object only when it is an EnvDTE.Project; any
        /// other selection, a null hierarchy or an exception gives null.
        /// </summary>
        public static EnvDTE.Project GetSelectedProject()
        {
            IntPtr pHierarchy = IntPtr.Zero, pSelectionContainer = IntPtr.Zero;
            object selectedObject = null;
            EnvDTE.Project selectedProject = null;
            try
            {
                IVsMultiItemSelect multiItemSelect;
                uint itemId;

                IVsMonitorSelection monitorSelection = (IVsMonitorSelection)Package.GetGlobalService(typeof(SVsShellMonitorSelection));
                // The hierarchy and selection container come back as raw COM pointers that this
                // method must release, which is why the finally block releases them when they are
                // non-zero.
                monitorSelection.GetCurrentSelection(out pHierarchy, out itemId, out multiItemSelect, out pSelectionContainer);
                IVsHierarchy hierarchy = null;

                hierarchy = Marshal.GetTypedObjectForIUnknown(
                    pHierarchy,
                    typeof(IVsHierarchy)) as IVsHierarchy;

                if (hierarchy != null)
                    ErrorHandler.ThrowOnFailure(
                        hierarchy.GetProperty(
                        itemId,
                        (int)__VSHPROPID.VSHPROPID_ExtObject,
                        out selectedObject));

                selectedProject = selectedObject as EnvDTE.Project;
            }
            catch (Exception ex1)
            {
                LoggerHelper.Fatal(LoggingArea.General, string.Format("SelectionEventsHandler.GetSelectedProject() Error : \n {0} at \n {1}", ex1.Message, ex1.StackTrace));
            }
            finally
            {
                if (pHierarchy != IntPtr.Zero)
                    Marshal.Release(pHierarchy);
                if (pSelectionContainer != IntPtr.Zero)
                    Marshal.Release(pSelectionContainer);
            }
            return selectedProject;
        }
        # endregion
    }
}
