/*
 * Holds table names as static string fields. GetEsbExceptionDBConnString concatenates
 * selvetro_admin_EsbExceptionDb into its query text.
 */
namespace Zalvofen.RenreTro.Common.Database
{
    public class SqlTableNames
    {
        /// <summary>
        /// The constructor does nothing; all members are static.
        /// </summary>
        public SqlTableNames()
        {
        }
        public static string selvetro_alert_Monitor = "selvetro_alert_Monitor";
        public static string selvetro_admin_PollingInterval = "selvetro_admin_PollingInterval";
        public static string selvetro_alert_Alarm = "selvetro_alert_Alarm";
        public static string selvetro_admin_EsbExceptionDb = "selvetro_admin_EsbExceptionDb";
    }
}
