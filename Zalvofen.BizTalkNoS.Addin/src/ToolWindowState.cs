/*
 * Carries a settable Visual Studio automation object (DTE2) for a tool window; the constructor
 * does nothing.
 */
using EnvDTE80;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class ToolWindowState
    {
        #region Properties

        public DTE2 DTE { get; set; }

        #endregion

        #region Constructor

        public ToolWindowState()
        { 
            
        }

        #endregion
    }
}
