/*
 * Shared names and settings for the troubleshooter: the connection string name, the gMSA object
 * class, group names and the default SQL timeout.
 */
using System;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    public class Constants
    {
        public static String RenreTroConnectionString = "RenreTroConnectionString";
        public static string GMSAStructuralObjectClass = "msDS-GroupManagedServiceAccount";
        public static string GMSAAccountNameIndicator = "$";
        public static string Administrators = "Administrators";
        /// <summary>
        /// In seconds; the parameterless DatabaseManager writes it into its connection string as
        /// Connection Timeout=7.
        /// </summary>
        public static int TIMEOUT_IN_SECONDS = 7;
        /// <summary>
        /// Must match the name in RenreTroConnectionString above.
        /// </summary>
        public const string ConnectionStringXPath = "/configuration/connectionStrings/add[@name='RenreTroConnectionString']";
        public const string LocalSystem = "LocalSystem";
        public const string BTS_ADMIN_USERS = "BTS_ADMIN_USERS";
    }
}
