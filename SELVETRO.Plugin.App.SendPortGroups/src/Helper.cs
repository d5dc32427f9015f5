/*
 * Gives the rest of the plugin a single static call that returns an application's send port
 * groups.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects;
using SELVETRO.Plugin.Common;
using System.ComponentModel.Composition;

namespace SELVETRO.Plugin.App.SendPortGroups
{
    class Helper
    {
        internal static SendPortGroupCollection GetPortGroupCollection(BizTalkEnvironmentSetting setting, string applicationName)
        {
            // A new manager per call rebuilds the connection string from the setting every time.
            ExplorerOMManager explorerOMManager = new ExplorerOMManager(setting);
            return explorerOMManager.GetSendPortGroups(applicationName);
        }
       
    }
}
