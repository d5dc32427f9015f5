using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.Troubleshooter.Helper;

namespace Zalvofen.RenreTro.Troubleshooter
{

    /// <summary>
    /// A thin public facade over the internal helper classes; each method forwards to a single
    /// helper call.
    /// </summary>
    public class TroubleshooterHelp
    {
        #region Validating BizTalk GAC and Version

        /// <summary>
        /// Returns the general dependency information gathered by RegistryHelper for checking
        /// launch conditions.
        /// </summary>
        public Dependencies ValidateLaunchConditions()
        {
            return RegistryHelper.GetGeneralInfo();
        }

        #endregion

        #region GetLocalServerInformation

        /// <summary>
        /// Get BizTalk Information
        /// </summary>        
        public BizTalkInfo GetLocalServerInformation()
        {
            return RegistryHelper.GetBizTalkInfo();
        }
        #endregion

        #region GetWebConfiguration

        /// <summary>
        /// Get WebAdapterConfiguration Information
        /// </summary>        
        /// <returns>Web Configuration Model</returns>
        public WebConfiguration GetWebConfiguration(WebConfiguration web)
        {
            // The passed-in WebConfiguration is handed to the helper as-is, and whatever the
            // helper returns is passed back to the caller.
            return RegistryHelper.GetWebConfiguration(web);
        }

        #endregion

        #region GetIISInfo

        /// <summary>
        /// Get IIS Information
        /// </summary>        
        public WebConfiguration GetIISInfo(Dependencies info)
        {
            return RegistryHelper.GetIISInfo(info);
        }
        #endregion

        #region Monitoring and Analytics Configuration

        /// <summary>
        /// Get Monitoring Configuration
        /// </summary>        
        public MonitoringConfiguration GetMonitoringConfiguration()
        {
            return RegistryHelper.GetRenreTroMonitoringInfo();
        }

        /// <summary>
        /// Get Analytics Configuration
        /// </summary>        
        public AnalyticsConfiguration GetAnalyticsConfiguration()
        {
            return RegistryHelper.GetRenreTroAnalyticsInfo();
        }

        #endregion

        #region Get NTGroups

        /// <summary>
        /// Get NT Group
        /// </summary>
        /// <param name="info">BizTalk Information</param>
        /// <returns>NT Group</returns>
        public BizTalkNTGroups GetNTGroups(BizTalkInfo info)
        {
            // Queries the management database described by info to get the configured NT group
            // names.
            return BizTalkMgmtDbHelper.GetBizTalkNTGroups(info);
        }

        #endregion

        #region Database Information

        /// <summary>
        /// Get Database Information
        /// </summary>
        /// <param name="connectionString">Connection String</param>
        public DatabaseConfiguration GetDatabaseConfiguration(string connectionString)
        {
            // Errors are collected in the result's exceptionDetails rather than thrown, except
            // that SqlConnection still rejects a malformed connection string.
            return SqlInstanceHelper.GetDatabaseInformation(connectionString);
        }
        #endregion

        #region GetConfiguredEnviroments

        /// <summary>
        /// Get Configured Enviroments
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        public ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            // Returns null on any failure and an empty collection when there are no rows, so
            // callers must tell the two apart.
            return SqlInstanceHelper.GetConfiguredEnviroments(connectionString);
        }
        #endregion

        #region Validate All Enviroment

        /// <summary>
        /// Validate Enviroment
        /// </summary>
        /// <param name="iisPassword">IIS App Pool Password</param>
        /// <param name="monitorPassword">Monitoring Password</param>
        /// <param name="analyticsPassword">Analytics Password</param>
        public ConfigurationInformation ValidateEnviroments(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString)
        {
            // The passwords are passed through to the validation routine together with the
            // gathered configuration.
            return ValidateEnviroment.ExecuteValidation(con, iisPassword, monitorPassword, analyticsPassword, connectionString);
        }
        #endregion

        #region SerializerToJson

        /// <summary>
        /// Serialize To Json
        /// </summary>
        /// <param name="config">Config data that need's to be serialized</param>
        public string SerializerToJson(ConfigurationInformation config)
        {
            return SerializerHelper.SerializerToJson(config);
        }
        #endregion

        #region CreateZipFile

        /// <summary>
        /// Create Zip File
        /// </summary>
        /// <param name="zipFileName">Zip File Name</param>
        /// <param name="folderToZip">Folder Name</param>
        /// <param name="filesToZip">Files to Zip</param>
        /// <param name="configurationInfo">Config Info</param>
        public void CreateZipFile(string zipFileName, string folderToZip, string[] filesToZip, string configurationInfo)
        {
            // Packs the serialized configuration text and the given files or folder into the named
            // zip.
            SerializerHelper.CreateZipFile(zipFileName, folderToZip, filesToZip, configurationInfo);
        }
        #endregion

        #region GetSvcFilesFromPath

        /// <summary>
        /// Get SVC Files From Path
        /// </summary>
        /// <param name="path">Path to get Files</param>
        /// <returns>Array of Files</returns>
        public string[] GetSvcFilesFromPath(string path)
        {
            return SerializerHelper.GetSvcFilesFromPath(path);
        }
        #endregion

        #region DeserializerFromJson

        /// <summary>
        /// Deserializer
        /// </summary>
        /// <param name="jsonInput">Json Input</param>
        public ConfigurationInformation DeserializerFromJson(string jsonInput)
        {
            return SerializerHelper.DeserializerFromJson(jsonInput);
        }
        #endregion
    }
}
