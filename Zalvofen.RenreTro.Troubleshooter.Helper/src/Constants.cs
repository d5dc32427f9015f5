/*
 * Holds the XPath that ConfigFileHelper uses to find the connection string entry, that entry's
 * name on its own, and two more name strings.
 */
namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    public class Constants
    {
        /// <summary>
        /// The name inside the XPath must match RenreTroConnectionString.
        /// </summary>
        public const string ConnectionStringXPath = "/configuration/connectionStrings/add[@name='RenreTroConnectionString']";
        public static string RenreTroConnectionString = "RenreTroConnectionString";
        public const string LocalSystem = "LocalSystem";
        public const string BTS_ADMIN_USERS = "BTS_ADMIN_USERS";        
    }    
}
