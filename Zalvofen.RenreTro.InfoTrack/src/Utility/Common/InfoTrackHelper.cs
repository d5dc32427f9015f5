/*
 * Locates files installed beside the program's assemblies and reports the Windows account the
 * process runs under. Each file lookup takes the directory of the assembly holding an activity
 * type and appends a fixed relative path. It returns the full path when the file exists and
 * otherwise throws FileNotFoundException, so a missing file stops the caller with an error instead
 * of handing back a path.
 */
using System.IO;
using System.Reflection;
using System.Security.Principal;
using Zalvofen.RenreTro.InfoTrack.ActivitiesMain;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal class InfoTrackHelper
    {
        internal static string GetMailBeeConfigFile()
        {
            string configFilename;
            // Assembly.Location is the path of the loaded assembly file, so the result follows
            // where that assembly was loaded from, not the current working directory.
            string currDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(SendMailActivity)).Location);

            configFilename = Path.Combine(currDir, "config.xml");

            if (File.Exists(configFilename))
            {
                return configFilename;
            }
            else
            {
                throw new FileNotFoundException("Email component settings files config.xml not found in the installation directory");
            }
        }

        internal static string GetEmailNotificationTemplateFile()
        {
            string fileName;
            string currDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(SendMailActivity)).Location);

            // The backslash makes Templates a subfolder on Windows, giving for example
            // C:\App\Templates\NotificationTemplate.htm.
            fileName = Path.Combine(currDir, @"Templates\NotificationTemplate.htm");

            if (File.Exists(fileName))
            {
                return fileName;
            }
            else
            {
                throw new FileNotFoundException("Email notification template file NotificationTemplate.htm not found in the installation directory (Templates folder)");
            }
        }

        internal static string GetMbvSettingTemplateFile()
        {
            string fileName;
            // Unlike the other lookups, this one starts from the assembly holding BHMActivity
            // instead of SendMailActivity.
            string SettingTemplateFolder = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BHMActivity)).Location);

            fileName = Path.Combine(SettingTemplateFolder, @"Templates\MBVSETTINGS.XML");

            if (File.Exists(fileName))
            {
                return fileName;
            }
            else
            {
                throw new FileNotFoundException("BHM Settings file not found in the template folder");
            }
        }

        internal static string GetExecutingDirectory()
        {
            string currDir = Path.GetDirectoryName(Assembly.GetAssembly(typeof(SendMailActivity)).Location);

            return currDir;
        }

        internal static string ExecutingUserName()
        {
            WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();

            // An empty string stands for no identity, so callers always get text back.
            if (currentIdentity == null)
            {
                return string.Empty;
            }

            return currentIdentity.Name;
        }

    }
}
