using System;
using System.IO;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity.Helper;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity
{
    /// <summary>
    /// Where the AppDynamics agent keeps its configuration file.
    /// The agent folder is read from the registry, with the agent's usual folder as default.
    /// </summary>
    class AppDynamicsConfiguration
    {
        private const string AgentRegistryKeyPath = @"SOFTWARE\AppDynamics\dotNet Agent";
        private const string AgentFolderValueName = "DotNetAgentFolder";

        public static string AgentConfigFullPath
        {
            get
            {
                string defaultFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "AppDynamics", "DotNetAgent");
                string agentFolder = RegistryHelper.GetAppDynamicsRegistryInfo(AgentRegistryKeyPath, AgentFolderValueName, defaultFolder);
                return Path.Combine(agentFolder, "Config", "config.xml");
            }
        }
    }
}
