namespace Zalvofen.RenreTro.Troubleshooter.Helper
{
    public class Constants
    {
        /// <summary>
        /// The name inside this XPath repeats RenreTroConnectionString below, so change both
        /// together.
        /// </summary>
        public const string ConnectionStringXPath = "/configuration/connectionStrings/add[@name='RenreTroConnectionString']";
        public const string LocalSystem = "LocalSystem";
        public static string RenreTroConnectionString = "RenreTroConnectionString";
        public const string BTS_ADMIN_USERS = "BTS_ADMIN_USERS";
    }
}
