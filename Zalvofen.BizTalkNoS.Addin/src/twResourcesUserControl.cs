using EnvDTE80;
using Microsoft.VisualStudio.Shell;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("865AEE4A-EC41-451D-8BC0-B7C2FAECFB94")]
    public class twResourcesUserControl : ToolWindowPane
    {
        private ResourcesUserControl control = null;
        /// <summary>
        /// Lowercase wrapper that exposes the pane Caption to callers.
        /// </summary>
        public string caption { get { return this.Caption; } set { this.Caption = value; } }

        public twResourcesUserControl() : base(null)
        {
            // Created eagerly, so LoadTabs can be called any time after construction.
            control = new ResourcesUserControl();
        }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            get
            {
                return control;
            }
        }

        /// <summary>
        /// Forwards to the hosted control, which builds the tabs.
        /// </summary>
        public void LoadTabs()
        {
            control.LoadTabs();
        }
    }
}
