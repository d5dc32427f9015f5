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
    [Guid("632A5D63-9506-4C9A-878A-DA46A7635691")]
    public class twOrchestrationUserControlDependencies : ToolWindowPane
    {
        private OrchestrationUserControlDependencies control = null;
        /// <summary>
        /// Lowercase wrapper that exposes the pane Caption to callers.
        /// </summary>
        public string caption { get { return this.Caption; } set { this.Caption = value; } }

        public twOrchestrationUserControlDependencies() : base(null)
        {
            // Created in the constructor, so Window and GetArtifactDependencies never see a null
            // control.
            control = new OrchestrationUserControlDependencies();
        }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            get
            {
                // Hosted as a Windows Forms control through Window rather than through Content.
                return control;
            }
        }

        public void GetArtifactDependencies(SolutionHelper solh, ArtifactsHelper artH, string filename)
        {
            control.GetArtifactDependencies(solh, artH, filename);
        }
    }
}
