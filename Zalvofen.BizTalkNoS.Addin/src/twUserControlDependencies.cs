using EnvDTE80;
using Zalvofen.BizTalkNoS.Addin;
using Microsoft.VisualStudio.Shell;
using System;
using System.Diagnostics;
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
    [Guid("553a7687-8ea1-4466-88f1-4afadca88470")]
    public class twUserControlDependencies : ToolWindowPane
    {
        private UserControlDependencies control = null;
        public string caption { get { return this.Caption; } set { this.Caption = value; } }

        /// <summary>
        /// htmlReport and appObject are write-only and forward to the hosted control; appObject
        /// maps to its appobject member.
        /// </summary>
        public string htmlReport { set { control.htmlReport = value; } }
        public DTE2 appObject { set { this.control.appobject = value; } }

        public twUserControlDependencies() : base(null)
        {
            control = new UserControlDependencies();
            // Hosted as WPF content; Window hands back the same object cast to IWin32Window.
            this.Content = control;
        }

        /// <summary>
        /// Construction errors are logged to the activity log and the debug output rather than
        /// thrown. Control may then stay null, and the setters above would throw
        /// NullReferenceException.
        /// </summary>
        public twUserControlDependencies(object context)
        {
            try
            {
                control = new UserControlDependencies();
                this.Content = control;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.ToString());
                ActivityLog.LogError("BizTalkNoS", ex.ToString());
            }
        }

        /// <summary>
        /// This property returns the handle to the user control that should
        /// be hosted in the Tool Window.
        /// </summary>
        override public IWin32Window Window
        {
            get
            {
                return (IWin32Window)control;
            }
        }
    }
}
