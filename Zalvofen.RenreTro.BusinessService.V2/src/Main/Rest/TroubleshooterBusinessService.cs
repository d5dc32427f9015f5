using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.Troubleshooter.Helper;
using System;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class TroubleshooterBusinessService
    {
        #region VariabledDeclarations

        /// <summary>
        /// The working fields are per thread, so concurrent calls to GetConfigurationInformation
        /// do not overwrite one another's results; the connection string is shared by every caller.
        /// </summary>
        [ThreadStatic] static ConfigurationInformation config;
        [ThreadStatic] static BizTalkInfo biztalkInfo;
        [ThreadStatic] static WebConfiguration webInfo;
        [ThreadStatic] static DatabaseConfiguration dbInfo;
        [ThreadStatic] static MonitoringConfiguration monitorInfo;
        [ThreadStatic] static AnalyticsConfiguration analyticsInfo;
        [ThreadStatic] static ConfiguredEnviromentsCollection configEnv;
        [ThreadStatic] static Components comp;
        [ThreadStatic] static Dependencies depend;
        static string connectionString;

        #endregion



        #region Methods

        /// <summary>
        /// Return configuration details
        /// </summary>
        /// <returns></returns>
        public static GetConfigurationInformationResponse GetConfigurationInformation()
        {

            config = new ConfigurationInformation();
            comp = new Components();
            depend = new Dependencies();
            configEnv = new ConfiguredEnviromentsCollection();

            //initialise components
            config.bt360Components = comp;
            // Set to an empty collection first and replaced once the environments are read.
            config.bt360ConfigEnviroments = configEnv;

            TroubleshooterHelp objTroubleShooter = new TroubleshooterHelp();

            //get components depedencies
            depend = objTroubleShooter.ValidateLaunchConditions();
            // The dependencies object is attached before it is filled, so the later assignments
            // show up through config.
            config.bt360Components.bt360Dependencies = depend; //add components dependency

            //get bizTalk server
            biztalkInfo = objTroubleShooter.GetLocalServerInformation();
            depend.bizTalkServer = biztalkInfo; //add biztalk info

            //get web configuration
            webInfo = objTroubleShooter.GetIISInfo(depend); //get iis info
            depend.bt360WebConfiguration = webInfo; //add web info
            // The extended web configuration builds on the IIS result, so GetIISInfo must run
            // first.
            webInfo = objTroubleShooter.GetWebConfiguration(webInfo);
            depend.bt360WebConfiguration = webInfo; //add extended web info
            //get monitoring configuration
            monitorInfo = objTroubleShooter.GetMonitoringConfiguration();
            depend.bt360MonitoringConfiguration = monitorInfo;

            //get analytics db configuration
            analyticsInfo = objTroubleShooter.GetAnalyticsConfiguration();
            depend.bt360AnalyticsConfiguration = analyticsInfo;

            // Taken after web, monitoring and analytics are attached; the web database setting
            // wins here; monitoring and analytics are only used when no web configuration exists.
            connectionString = GetConnectionString(depend); //get connection string to connect to renretro db

            //get db configuration
            dbInfo = objTroubleShooter.GetDatabaseConfiguration(connectionString);
            depend.bt360DatabaseConfiguration = dbInfo;

            // Reads the connection string again rather than using the stored field; both come from
            // the same dependencies, which by now also hold monitoring and analytics settings.
            configEnv = objTroubleShooter.GetConfiguredEnviroments(GetConnectionString(depend)); //get configured enviroments
            config.bt360ConfigEnviroments = configEnv; //add configured enviroments

            // success is always true; failures inside the helper are not reflected here.
            GetConfigurationInformationResponse rs = new GetConfigurationInformationResponse() { success = true, configuration = config };

            return rs;
        }

        /// <summary>
        /// validate configuration
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public ValidateConfigurationResponse ValidateConfiguration(ValidateConfigurationRequest data)
        {
            TroubleshooterHelp objTroubleShooter = new TroubleshooterHelp();
            ConfigurationInformation config = new ConfigurationInformation();

            // Validation that comes before any configuration read since the start runs one first,
            // for its connection string.
            if (connectionString == null) GetConfigurationInformation();
            //get configured enviroments
            config = objTroubleShooter.ValidateEnviroments(data.configuration, data.iisPassword, data.monitorPassword, data.analyticsPassword, connectionString);

            ValidateConfigurationResponse response = new ValidateConfigurationResponse() { success = true, configuration = config };

            return response;
        }

        #endregion


        #region MethodsHelp

        /// <summary>
        /// Picks the database setting from the first non-null source in the order web, monitoring,
        /// analytics; returns null when none is set or reading fails.
        /// </summary>
        private static string GetConnectionString(Dependencies depend)
        {
            WebConfiguration webInfo = depend.bt360WebConfiguration;
            MonitoringConfiguration monitorInfo = depend.bt360MonitoringConfiguration;
            AnalyticsConfiguration analyticsInfo = depend.bt360AnalyticsConfiguration;

            try
            {
                if (webInfo != null)
                    return webInfo.databaseConfiguration;
                else if (monitorInfo != null)
                    return monitorInfo.databaseConfiguration;
                else if (analyticsInfo != null)
                    return analyticsInfo.databaseConfiguration;
                else
                    return null;
            }
            catch (Exception)
            {
                // Any failure reading a source is reported as no connection string instead of
                // being thrown.
                return null;
            }
        }

        #endregion

    }
}
