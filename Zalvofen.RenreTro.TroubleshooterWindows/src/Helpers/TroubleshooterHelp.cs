/*
 * Gives the troubleshooter a single instance object whose methods pass straight through to the
 * static helpers for registry data, BizTalk groups, SQL checks, environment validation and JSON or
 * zip output. It keeps no state of its own, so call order matters only through the values callers
 * pass from one method to the next. For example, GetConfiguredEnviroments feeds GetServerChecks.
 */
using System;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;


namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    public class TroubleshooterHelp
    {
        public Dependencies ValidateLaunchConditions()
        {
            return RegistryHelper.GetGeneralInfo();
        }
        public BizTalkInfo GetLocalServerInformation()
        {
            return RegistryHelper.GetBizTalkInfo();
        }

        public WebConfiguration GetWebConfiguration(WebConfiguration web)
        {
            return RegistryHelper.GetWebConfiguration(web);
        }

        public WebConfiguration GetIISInfo(Dependencies info)
        {
           return RegistryHelper.GetIISInfo(info);
        }

        public MonitoringConfiguration GetMonitoringConfiguration()
        {
            return RegistryHelper.GetRenreTroMonitoringInfo();
        }

        public AnalyticsConfiguration GetAnalyticsConfiguration()
        {
            return RegistryHelper.GetRenreTroAnalyticsInfo();
        }

        public BizTalkNTGroups GetNTGroups(BizTalkInfo info)
        {
            return BizTalkMgmtDbHelper.GetBizTalkNTGroups(info);
        }

        public DatabaseConfiguration GetDatabaseConfiguration(string connectionString)
        {
            return SqlInstanceHelper.GetDatabaseInformation(connectionString);
        }
        public ConfiguredEnviromentsCollection GetConfiguredEnviroments(string connectionString)
        {
            return SqlInstanceHelper.GetConfiguredEnviroments(connectionString);
        }

        /// <summary>
        /// Pass the result of GetConfiguredEnviroments here. That method returns null when reading
        /// fails, and a null argument makes the underlying call throw.
        /// </summary>
        public ServerChecks GetServerChecks(ConfiguredEnviromentsCollection configEnv)
        {
            return SqlInstanceHelper.GetAllServerChecks(configEnv);
        }
        /// <summary>
        /// The three passwords and the three GMSA flags go one pair per account, for IIS,
        /// monitoring and analytics, in the same order.
        /// </summary>
        public ConfigurationInformation ValidateEnviroments(ConfigurationInformation con, string iisPassword, string monitorPassword, string analyticsPassword, string connectionString, bool isIISAccountGMSA, bool isMonitoringAccountGMSA, bool isAnalyticsAccountGMSA)
        {
            return ValidateEnviroment.ExecuteValidation(con, iisPassword, monitorPassword, analyticsPassword, connectionString, isIISAccountGMSA, isMonitoringAccountGMSA, isAnalyticsAccountGMSA);
        }

        /// <summary>
        /// Produces the JSON text that can be passed as configurationInfo to CreateZipFile or read
        /// back with DeserializerFromJson.
        /// </summary>
        public string SerializerToJson(ConfigurationInformation config)
        {
          return  SerializerHelper.SerializerToJson(config);
        }
        public void CreateZipFile(string zipFileName, String folderToZip, String[] filesToZip, string configurationInfo)
        {
            SerializerHelper.CreateZipFile(zipFileName, folderToZip, filesToZip, configurationInfo);
        }

        public String[] GetSvcFilesFromPath(string path)
        {
            return SerializerHelper.GetSvcFilesFromPath(path);
        }
        public ConfigurationInformation DeserializerFromJson(string jsonInput)
        {
            return SerializerHelper.DeserializerFromJson(jsonInput);
        }

    }
}
