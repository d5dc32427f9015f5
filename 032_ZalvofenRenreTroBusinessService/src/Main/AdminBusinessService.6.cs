using System;
using System.IO;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    public partial class AdminBusinessService
    {
        /// <summary>
        /// Refreshes the stored BHM profiles from the BHM tool directory after it changes: each profile file there
        /// (its name without the extension is the profile name, its content the profile configuration) is saved for
        /// every configured environment.
        /// </summary>
        private static void ManageBHMProfiles()
        {
            string toolDirectory = B360Database.AdminDb.GetMBVToolDirectory();
            if (string.IsNullOrWhiteSpace(toolDirectory) || !Directory.Exists(toolDirectory))
                return;

            BizTalkEnvironmentSettings environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(false);
            foreach (string profileFile in Directory.GetFiles(toolDirectory, "*.xml"))
            {
                string profileConfig = File.ReadAllText(profileFile);
                foreach (BizTalkEnvironmentSetting environment in environments)
                {
                    B360Database.BHMDb.UpdateBHMCustomProfiles(environment.id, Path.GetFileName(profileFile), Path.GetFileNameWithoutExtension(profileFile), profileConfig, Environment.MachineName);
                }
            }
        }
    }
}
