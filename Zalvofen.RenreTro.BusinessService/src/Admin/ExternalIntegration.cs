/*
 * Manages external integration widgets and placeholders: the environment database stores the
 * records, and each widget's script is kept as a file under the application root. Creating a
 * widget gives it a new GUID, writes its script to a file named after that GUID, and stores the
 * relative path in the record. Reads, updates and deletes turn that stored relative path back into
 * a full path through a containment check. The check accepts only files under the scripts folder
 * that have the script extension. In update and delete, file work runs only after the database
 * call reports success.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Web;
using System.IO;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    class ExternalIntegration
    {
        /// <summary>
        /// These relative folders are appended directly to HttpRuntime.AppDomainAppPath, so they
        /// keep their trailing backslash.
        /// </summary>
        private const string INTEGRATION_SCRIPT_PATH = @"Integrations\Scripts\";
        private const string INTEGRATION_LOGO_PATH = @"Integrations\Logos\";
        private const string INTEGRATION_FILE_FORMAT = ".FILE";
        private const string INTEGRATION_DEFAULT_IMAGE_NAME = "integration-default.png";
        /// <summary>
        /// D6 pads a number to six digits, so 42 becomes "000042".
        /// </summary>
        private const string RANDOM_FORMAT = "D6";
        internal static ExternalIntegrationWidgetList GetExternalIntegrationWidgetList()
        {
            ExternalIntegrationWidgetList widgetlist = B360Database.EnvironmentDb.GetExternalIntegrationWidgetList();
            return widgetlist;
        }

        internal static ExternalIntegrationWidget GetExternalIntegrationWidget(string WidgetId)
        {
            ExternalIntegrationWidget widget = B360Database.EnvironmentDb.GetExternalIntegrationWidget(WidgetId);
            return widget;
        }

        /// <summary>
        /// Returns an empty string when the database gives no path, when the path fails the folder
        /// or extension check, or when the file does not exist.
        /// </summary>
        internal static string GetExternalIntegrationWidgetScript(string  WidgetId)
        {
            var path= B360Database.EnvironmentDb.GetExternalIntegrationWidgetScript(WidgetId);
            string content = string.Empty;
            if(!string.IsNullOrEmpty(path))
            {
                string scriptPath = GetScriptFilePath(path);
                if(scriptPath != null && File.Exists(scriptPath))
                {
                    content = File.ReadAllText(scriptPath);
                }
            }
            return content;
        }

        /// <summary>
        /// With a null or empty script nothing is written or stored, and the widget comes back
        /// unchanged with no new id. Otherwise the script file is written before the database
        /// record is created.
        /// </summary>
        internal static ExternalIntegrationWidget CreateExternalIntegrationWidget(ExternalIntegrationWidget widget,string script)
        {
            if (!string.IsNullOrEmpty(script))
            {
                widget.widgetId = Guid.NewGuid().ToString();
                
                string scriptPath = GetIntegrationPath(widget.widgetId);
                // Stores the path relative to the app root, such as
                // "Integrations\Scripts\<guid>.FILE". Later calls resolve it through
                // GetScriptFilePath.
                widget.scriptPath = string.Format("{0}", INTEGRATION_SCRIPT_PATH + widget.widgetId + INTEGRATION_FILE_FORMAT);
                File.WriteAllText(scriptPath, script);

                
                B360Database.EnvironmentDb.CreateExternalIntegrationWidget(widget);
            }
            return widget;
        }

        /// <summary>
        /// The script file is rewritten only when the database update returns true and a non-empty
        /// script is given. The target is the scriptPath already on the caller's widget, and it
        /// must pass the same containment check.
        /// </summary>
        internal static ExternalIntegrationWidget UpdateExternalIntegrationWidget(ExternalIntegrationWidget widget, string script)
        {
            if (B360Database.EnvironmentDb.UpdateExternalIntegrationWidget(widget))
            {
                if (!string.IsNullOrEmpty(script))
                {
                    string scriptIntegrationPath = GetScriptFilePath(widget.scriptPath);
                    if (scriptIntegrationPath != null)
                    {
                        if (File.Exists(scriptIntegrationPath))
                        {
                            File.Delete(scriptIntegrationPath);
                        }
                        File.WriteAllText(scriptIntegrationPath, script);
                    }
                }
            }
            
            return widget;
        }

        /// <summary>
        /// Works like UpdateExternalIntegrationWidget, but the record is updated through the
        /// by-name database call.
        /// </summary>
        internal static ExternalIntegrationWidget UpdateExternalIntegrationWidgetByName(ExternalIntegrationWidget widget, string script)
        {
            if (B360Database.EnvironmentDb.UpdateExternalIntegrationWidgetByName(widget))
            {
                if (!string.IsNullOrEmpty(script))
                {
                    string scriptIntegrationPath = GetScriptFilePath(widget.scriptPath);
                    if (scriptIntegrationPath != null)
                    {
                        if (File.Exists(scriptIntegrationPath))
                        {
                            File.Delete(scriptIntegrationPath);
                        }
                        File.WriteAllText(scriptIntegrationPath, script);
                    }
                }
            }

            return widget;
        }

        /// <summary>
        /// Files are removed only after the database delete succeeds. Files that fail their
        /// containment checks are left alone.
        /// </summary>
        internal static bool DeleteExternalIntegrationWidget(ExternalIntegrationWidget widget)
        {
            bool success = B360Database.EnvironmentDb.DeleteExternalIntegrationWidget(widget);
            if (success)
            {
                #region Script Deletion
                string scriptpath = GetScriptFilePath(widget.scriptPath);
                if (scriptpath != null && File.Exists(scriptpath))
                {
                    File.Delete(scriptpath);
                }

                #endregion
                #region Logopath Deletion
                // The logo URL is resolved against the app root and must fall inside the logos
                // folder. The shared default image is never deleted, even when it lies inside that
                // folder.
                string logopath = GetContainedPath(widget.logoUrl, INTEGRATION_LOGO_PATH);
                if (logopath != null && Path.GetFileName(logopath) != INTEGRATION_DEFAULT_IMAGE_NAME &&  File.Exists(logopath))
                {
                    File.Delete(logopath);
                } 
                #endregion                
            }

            return success;
        }

        /// <summary>
        /// Creates the scripts folder on demand so that the write in
        /// CreateExternalIntegrationWidget has a directory to land in.
        /// </summary>
        private static string GetIntegrationPath(string WidgetID)
        {
            if (!Directory.Exists(HttpRuntime.AppDomainAppPath + INTEGRATION_SCRIPT_PATH))
            {
                Directory.CreateDirectory(HttpRuntime.AppDomainAppPath + INTEGRATION_SCRIPT_PATH);
            }
            
            return string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, (INTEGRATION_SCRIPT_PATH + WidgetID + INTEGRATION_FILE_FORMAT));            
        }

        /// <summary>
        /// Path.GetFullPath collapses ".." segments before the prefix test, which ignores case. For
        /// example, "Integrations\Scripts\..\x.FILE" resolves to "&lt;root&gt;\x.FILE". That path
        /// does not start with "&lt;root&gt;\Integrations\Scripts\", so null is returned.
        /// </summary>
        private static string GetContainedPath(string relativePath, string folder)
        {
            string basePath = Path.GetFullPath(string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, folder));
            string fullPath = Path.GetFullPath(string.Format("{0}{1}", HttpRuntime.AppDomainAppPath, relativePath));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        /// <summary>
        /// Adds an extension test on top of the folder test, so that only ".FILE" paths inside the
        /// scripts folder are returned; any other path yields null.
        /// </summary>
        private static string GetScriptFilePath(string relativePath)
        {
            string fullPath = GetContainedPath(relativePath, INTEGRATION_SCRIPT_PATH);
            return fullPath != null && string.Equals(Path.GetExtension(fullPath), INTEGRATION_FILE_FORMAT, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }

        internal static ExternalIntegrationPlaceHolderList GetExternalIntegrationPlaceHolderList()
        {
            var placelholders = B360Database.EnvironmentDb.GetExternalIntegrationPlaceHolderList();
            return placelholders;
        }

        internal static ExternalIntegrationPlaceHolderList GetRequiredExternalIntegrationPlaceHolderList(string[] keys)
        {
            var placelholders = B360Database.EnvironmentDb.GetRequiredExternalIntegrationPlaceHolderList(keys);
            return placelholders;
        }

        internal static ExternalIntegrationPlaceHolder CreateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            placeholder.placeholderId = Guid.NewGuid().ToString();
            // The suffix is a random number from 0 to 999999 padded to six digits. For example,
            // the key "rate" with 4821 becomes "rate_004821". This method does not check whether
            // the key is already in use.
            Random random = new Random();
            placeholder.keyName = placeholder.keyName + "_"+ random.Next(0, 1000000).ToString(RANDOM_FORMAT);
            B360Database.EnvironmentDb.CreateExternalIntegrationPlaceHolder(placeholder);

            return placeholder;
        }

        internal static ExternalIntegrationPlaceHolder UpdateExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            B360Database.EnvironmentDb.UpdateExternalIntegrationPlaceHolder(placeholder);
            return placeholder;
        }

        /// <summary>
        /// Only the database record is deleted. No files are touched.
        /// </summary>
        internal static bool DeleteExternalIntegrationPlaceHolder(ExternalIntegrationPlaceHolder placeholder)
        {
            bool success = B360Database.EnvironmentDb.DeleteExternalIntegrationPlaceHolder(placeholder);            
            
            return success;
        }

    }
}
