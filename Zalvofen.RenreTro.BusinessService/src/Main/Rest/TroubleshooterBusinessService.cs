using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.Troubleshooter;
using System;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class TroubleshooterBusinessService
    {
        /// <summary>
        /// Static state is shared by every caller and replaced wholesale on each configuration
        /// read, so configuration reads are serialised by configLock.
        /// </summary>
        private static readonly object configLock = new object();
        private static ConfigurationInformation config;
        private static BizTalkInfo biztalkInfo;
        private static WebConfiguration webInfo;
        private static DatabaseConfiguration dbInfo;
        private static MonitoringConfiguration monitorInfo;
        private static AnalyticsConfiguration analyticsInfo;
        private static ConfiguredEnviromentsCollection configEnv;
        private static Components comp;
        private static Dependencies depend;
        /// <summary>
        /// Written only by GetConfigurationInformation; ValidateConfiguration reads it, and runs
        /// a configuration read first while it is still null.
        /// </summary>
        private static string connectionString;

        public static GetConfigurationInformationResponse GetConfigurationInformation()
        {
            lock (configLock)
            {
            config = new ConfigurationInformation();
            comp = new Components();
            depend = new Dependencies();
            configEnv = new ConfiguredEnviromentsCollection();

            //Asigning collections values to object
            config.bt360Components = comp;
            config.bt360ConfigEnviroments = configEnv;
          
            //Generate Troubleshooter help with prefilled data
            //Generate Dependency object
            Zalvofen.RenreTro.Troubleshooter.Helper.TroubleshooterHelp help = new Zalvofen.RenreTro.Troubleshooter.Helper.TroubleshooterHelp();
            depend = help.ValidateLaunchConditions();
            config.bt360Components.bt360Dependencies = depend;
            biztalkInfo = help.GetLocalServerInformation();
            depend.bizTalkServer = biztalkInfo;

            //Generate WebConfiguration object
            webInfo = help.GetIISInfo(depend);
            depend.bt360WebConfiguration = webInfo;
            // GetWebConfiguration takes the IIS result and returns the object that is stored;
            // assigning it again makes later steps see the filled-in web settings.
            webInfo = help.GetWebConfiguration(webInfo);
            depend.bt360WebConfiguration = webInfo;

            //Generate MonitoringConfiguration object
            monitorInfo = help.GetMonitoringConfiguration();
            depend.bt360MonitoringConfiguration = monitorInfo;
            //Generate AnalyticsConfiguration object
            analyticsInfo = help.GetAnalyticsConfiguration();
            depend.bt360AnalyticsConfiguration = analyticsInfo;

            // Resolved after monitoring and analytics are attached so any section can supply it.
            connectionString = GetConnectionString(depend);

            //Generate DatabaseConfiguration object
            dbInfo = help.GetDatabaseConfiguration(connectionString);
            depend.bt360DatabaseConfiguration = dbInfo;

            //Generate ConfiguredEnvironment object
            configEnv = help.GetConfiguredEnviroments(GetConnectionString(depend));

            //Finally assigning envirionemt to configuration 
            config.bt360ConfigEnviroments = configEnv;

            // success is always true; failures in the helper calls are not caught here and
            // propagate to the caller.
            return new GetConfigurationInformationResponse() { success = true, configuration = config };
            }
        }

        public ValidateConfigurationResponse ValidateConfiguration(ValidateConfigurationRequest data)
        {
            Troubleshooter.Helper.TroubleshooterHelp help = new Troubleshooter.Helper.TroubleshooterHelp();
            ConfigurationInformation res = new ConfigurationInformation();
            // The passwords come from the request rather than from stored state, and the
            // connection string is the one cached by the last configuration read, which runs
            // here first when none has run since the start.
            if (connectionString == null) GetConfigurationInformation();
            res = help.ValidateEnviroments(data.configuration, data.iisPassword, data.monitorPassword,data.analyticsPassword, connectionString);
            return new ValidateConfigurationResponse() { success = true, configuration = res };

        }

        /// <summary>
        /// Precedence is web, then monitoring, then analytics; the first non-null section wins even
        /// if its databaseConfiguration is null or empty. Returns null when none are set or on any
        /// exception.
        /// </summary>
        private static string GetConnectionString(Dependencies depend)
        {
            WebConfiguration webConfig = depend.bt360WebConfiguration;
            MonitoringConfiguration mntConfig = depend.bt360MonitoringConfiguration;
            AnalyticsConfiguration analyticsConfig = depend.bt360AnalyticsConfiguration;

            try
            {
                if (webConfig != null)
                {
                    return webConfig.databaseConfiguration;
                }
                else if (mntConfig != null)
                {
                    return mntConfig.databaseConfiguration;
                }
                else if (analyticsConfig != null)
                {
                    return analyticsConfig.databaseConfiguration;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
