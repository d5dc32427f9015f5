/*
 * Manages external integration widgets and placeholders, keeping database records in step with
 * script files stored under the web application's root folder. Each widget record holds the
 * relative path of its script file. Reads, updates and deletes rebuild the absolute path by
 * prefixing HttpRuntime.AppDomainAppPath. Creation writes the script file before inserting the
 * record, while updates and deletes touch files only after the database call reports success.
 * Placeholder methods pass straight through to the environment database, except creation, which
 * assigns a new id and suffixes the key name.
 */
using System;
using System.IO;
using System.Web;
using System.Net.Mail;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.V2.Managers;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal class ExternalIntegration
    {
        /// <summary>
        /// Relative folders under the application root; each ends with a backslash so a file name
        /// can be appended directly.
        /// </summary>
        private const string INTEGRATION_SCRIPT_PATH = "Integrations\\Scripts\\";
        private const string INTEGRATION_LOGO_PATH = "Integrations\\Logos\\";
        private const string INTEGRATION_FILE_FORMAT = ".FILE";
        private const string INTEGRATION_DEFAULT_IMAGE_NAME = "integration-default.png";
        /// <summary>
        /// Pads a number to six digits, e.g. 42 becomes "000042".
        /// </summary>
        private const string RANDOM_FORMAT = "D6";

        #region Public Methods


        internal static ExternalIntegrationWidgetList GetExternalIntegrationWidgetList()
        {
            return B360Database.EnvironmentDb.GetExternalIntegrationWidgetList();
        }

        internal static ExternalIntegrationWidget GetExternalIntegrationWidget(string WidgetId)
        {
            return B360Database.EnvironmentDb.GetExternalIntegrationWidget(WidgetId);
        }

        /// <summary>
        /// Returns the text of the widget's script file, or an empty string when no path is stored
        /// or no file exists at the rebuilt path.
        /// </summary>
        internal static string GetExternalIntegrationWidgetScript(string WidgetId)
        {
            string SchriptUrl = B360Database.EnvironmentDb.GetExternalIntegrationWidgetScript(WidgetId);
            string SchriptContent = string.Empty;

            if (!string.IsNullOrEmpty(SchriptUrl))
            {

                string root = HttpRuntime.AppDomainAppPath;
                // The stored path is relative, e.g. "Integrations\Scripts\<id>.FILE", and is
                // appended straight onto the root path.
                string path = string.Format("{0}{1}", root, SchriptUrl);

                if (File.Exists(path))
                    SchriptContent = File.ReadAllText(path);
            }

            return SchriptContent;
        }

        /// <summary>
        /// A widget with a null or empty script is returned unchanged, with no id assigned and
        /// nothing written or stored.
        /// </summary>
        internal static ExternalIntegrationWidget CreateExternalIntegrationWidget(ExternalIntegrationWidget widget, string script)
        {

            if (!string.IsNullOrEmpty(script))
            {
                widget.widgetId = Guid.NewGuid().ToString();
                // Also creates the scripts folder if it is missing, before the write below needs
                // it.
                string path = GetIntegrationPath(widget.widgetId);
                // Only the relative path goes on the record; the other methods prefix the
                // application root to find the file.
                widget.scriptPath = string.Format("{0}", (INTEGRATION_SCRIPT_PATH + widget.widgetId + INTEGRATION_FILE_FORMAT));
                // The file is written before the record is inserted, so if the write throws, no
                // record is created.
                System.IO.File.WriteAllText(path, script);
                B360Database.EnvironmentDb.CreateExternalIntegrationWidget(widget);
            }

            return widget;
        }

        /// <summary>
        /// The record update runs first. The script file is replaced only when that update returns
        /// true and a non-empty script is given, at the path already on the widget.
        /// </summary>
        internal static ExternalIntegrationWidget UpdateExternalIntegrationWidget(ExternalIntegrationWidget widget, string script)
        {
            if (B360Database.EnvironmentDb.UpdateExternalIntegrationWidget(widget))
            {
                if (!string.IsNullOrEmpty(script))
                {
                    string scriptpath = string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, widget.scriptPath);
                    if (File.Exists(scriptpath))
                        File.Delete(scriptpath);
                    File.WriteAllText(scriptpath, script);
                }
            }

            return widget;
        }

        /// <summary>
        /// Same flow as UpdateExternalIntegrationWidget; only the database call differs.
        /// </summary>
        internal static ExternalIntegrationWidget UpdateExternalIntegrationWidgetByName(ExternalIntegrationWidget widget, string script)
        {
            if (B360Database.EnvironmentDb.UpdateExternalIntegrationWidgetByName(widget))
            {
                if (!string.IsNullOrEmpty(script))
                {
                    string scriptpath = string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, widget.scriptPath);
                    if (File.Exists(scriptpath))
                        File.Delete(scriptpath);
                    File.WriteAllText(scriptpath, script);
                }
            }

            return widget;
        }


        /// <summary>
        /// After a successful delete, removes the script file and the logo file. A logo whose file
        /// name is the default image name is never deleted.
        /// </summary>
        internal static bool DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            bool Success = B360Database.EnvironmentDb.DeleteExternalIntegrationWidget(widget);
            if (Success)
            {
                string scriptpath = string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, widget.scriptPath);
                if (File.Exists(scriptpath))
                    File.Delete(scriptpath);

                string logourl = string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, widget.logoUrl);
                string logoname = Path.GetFileName(logourl);
                if (logoname != INTEGRATION_DEFAULT_IMAGE_NAME && File.Exists(logourl))
                    File.Delete(logourl);
            }

            return Success;
        }

        /// <summary>
        /// Builds the absolute script path for a widget id, e.g. root + "Integrations\Scripts\" +
        /// id + ".FILE", creating the scripts folder first when missing.
        /// </summary>
        private static string GetIntegrationPath(string WidgetID)
        {
            if (!Directory.Exists(HttpRuntime.AppDomainAppPath + INTEGRATION_SCRIPT_PATH))
                Directory.CreateDirectory(HttpRuntime.AppDomainAppPath + INTEGRATION_SCRIPT_PATH);
            return string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, INTEGRATION_SCRIPT_PATH + WidgetID + INTEGRATION_FILE_FORMAT);
        }

        #endregion

        #region Placeholder

        internal static ExternalIntegrationPlaceHolderList GetExternalIntegrationPlaceHolderList()
        {
            return B360Database.EnvironmentDb.GetExternalIntegrationPlaceHolderList();
        }

        internal static ExternalIntegrationPlaceHolderList GetRequiredExternalIntegrationPlaceHolderList(string[] keys)
        {
            return B360Database.EnvironmentDb.GetRequiredExternalIntegrationPlaceHolderList(keys);
        }

        internal static ExternalIntegrationPlaceHolder CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            
            placeholder.placeholderId = Guid.NewGuid().ToString();
            Random rand = new Random();
            // The suffix is a value from 0 to 999999 padded to six digits, e.g. key "api" with
            // 4711 becomes "api_004711".
            placeholder.keyName = placeholder.keyName + "_" + rand.Next(0, 1000000).ToString(RANDOM_FORMAT);
            B360Database.EnvironmentDb.CreateExternalIntegrationPlaceHolder(placeholder);

            return placeholder;
        }

        internal static ExternalIntegrationPlaceHolder UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {            
            // The database call's result is not checked; the placeholder is returned as passed in.
            B360Database.EnvironmentDb.UpdateExternalIntegrationPlaceHolder(placeholder);

            return placeholder;
        }


        internal static bool DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            // Returns whatever success flag the database delete reports; no files are involved for
            // placeholders.
            return B360Database.EnvironmentDb.DeleteExternalIntegrationPlaceHolder(placeholder);
        }
        #endregion
    }
}
