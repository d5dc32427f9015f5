/*
 * Tool window pane that hosts a ucassemblyrefletor control. Its property setters and
 * SetEnvironmentSettings pass values straight to that control, so a constructor must have created
 * the control first.
 */
using EnvDTE80;
using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.VisualStudio.Shell;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zalvofen.BizTalkNoS.Addin
{
    [Guid("3B58DF3A-6B0E-4D59-AD84-954791F3012D")]
    public class twucassemblyrefletor : ToolWindowPane
    {
        private ucassemblyrefletor control = null;
        public string caption { get { return this.Caption; } set { this.Caption = value; } }

        public string selectedArtifact { set { this.control.selectedArtifact = value;} }
        public DTE2 appObject { set { this.control.appObject = value; } }
        public void SetEnvironmentSettings(List<EnvironmentDetails> lstEnvironmentDetails)
        {
            this.control.SetEnvironmentSettings(lstEnvironmentDetails);
        }

        public SolutionHelper solhp { set { this.control.solhp = value; } }
        public ArtifactsHelper artHp { set { this.control.artHp = value; } }

        public twucassemblyrefletor() : base(null)
        {
            control = new ucassemblyrefletor();
            // Content and Window both expose this same control instance.
            this.Content = control;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one skips base(null). If creating the control
        /// fails, the error goes to the debug output and the Visual Studio activity log, and
        /// control stays null; the setters then throw NullReferenceException and Window returns
        /// null.
        /// </summary>
        public twucassemblyrefletor(object context)
        {
            try
            {
                control = new ucassemblyrefletor();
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
