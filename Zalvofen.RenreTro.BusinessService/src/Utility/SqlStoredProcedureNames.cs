/*
 * Three procedure names, each value equal to its field name; the two ev procedures share the event
 * viewer area used by selvetro_ev_MonitoredServers.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{    
    public struct SqlStoredProcedureNames
    {
        public static string sp_selvetro_ev_DisableMonitoringServer = "sp_selvetro_ev_DisableMonitoringServer";
        public static string sp_selvetro_ev_EnableMonitoringServer = "sp_selvetro_ev_EnableMonitoringServer";
        public static string sp_selvetro_admin_BizTalkEnvironment_Delete = "sp_selvetro_admin_BizTalkEnvironment_Delete";
    }
}
