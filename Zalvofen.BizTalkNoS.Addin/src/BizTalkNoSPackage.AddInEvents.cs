using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    public sealed partial class BizTalkNoSPackage
    {
        /// <summary>
        /// Hooks the events the package follows: document windows being shown (to refresh the
        /// dependencies window) and selection changes (to set the menus for the selected item).
        /// </summary>
        private void InitializeAddInEvents()
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            if (applicationObject != null)
            {
                windowVisibilityEvents = ((EnvDTE80.Events2)applicationObject.Events).get_WindowVisibilityEvents(null);
                windowVisibilityEvents.WindowShowing += windowVisibilityEvents_WindowShowing;
                windowVisibilityEvents.WindowHiding += windowVisibilityEvents_WindowHiding;
            }

            object monitorSelection = GetService(typeof(SVsShellMonitorSelection));
            selectionService = monitorSelection as IVsMonitorSelection2;
            selectionEventsHandler = new SelectionEventsHandler(this);
            (monitorSelection as IVsMonitorSelection)?.AdviseSelectionEvents(selectionEventsHandler, out contentCookie);
        }
    }
}
