/*
 * Ties the add-in's visibility to the solution lifecycle. Menus are shown once a solution opens
 * and hidden after it closes, and window panes are hidden before a project unloads. All other
 * solution events are acknowledged with S_OK and no action.
 */
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;



namespace Zalvofen.BizTalkNoS.Addin
{
    class SolutionEventsHandler : IVsSolutionEvents
    {
        BizTalkNoSPackage _package;
        internal SolutionEventsHandler(BizTalkNoSPackage package)
        {
            _package = package;
        }

        #region IVsSolutionEvents Members

        public int OnAfterCloseSolution(object pUnkReserved)
        {
            BizTalkNoSPackage.ShowAddinMenus(false);
            return VSConstants.S_OK;
        }

        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return VSConstants.S_OK;
        }

        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            BizTalkNoSPackage.ShowAddinMenus(true);
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Only unloading hides the panes. Closing a project through OnBeforeCloseProject leaves
        /// them as they are.
        /// </summary>
        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            BizTalkNoSPackage.HideWindowPanes();
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Returning S_OK without setting pfCancel never vetoes a close. The other two query
        /// handlers below behave the same way.
        /// </summary>
        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        #endregion
    }
}
