/*
 * Names the monitoring module kinds as static string fields whose values match their field names,
 * such as "FTP" for FTP.
 */
namespace Zalvofen.RenreTro.Common.Database
{
    public class MonitoirngModule
    {
        /// <summary>
        /// All fields are static, so no instance is needed to read the values.
        /// </summary>
        public MonitoirngModule()
        {
        }
        public static string LogicApps = "LogicApps";
        public static string APIApps = "APIApps";
        public static string WebEndpoints = "WebEndpoints";
        public static string File = "File";
        public static string FTP = "FTP";
        public static string SFTP = "SFTP";
        public static string MSMQ = "MSMQ";
        public static string AzureServiceBusQueue = "AzureServiceBusQueue";
        public static string IBMQueue = "IBMQueue";
        public static string DatabaseQuery = "DatabaseQuery";
        public static string AzureServiceBusTopics = "AzureServiceBusTopics";
    }
}
