/*
 * Looks up where tracking data is stored. GetTrackingDatabaseDetails queries adm_Group in the
 * management database named by the environment setting and reads the first returned row. It copies
 * that row's tracking server name, tracking database name and global tracking flag into a
 * BizTalkDTADetail. A null or empty result ends in an exception, so callers get either a filled
 * detail or none at all.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Newtonsoft.Json;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask
{
    internal class BizTalkDTADbHelper
    {
        internal static BizTalkDTADetail GetTrackingDatabaseDetails(BizTalkEnvironmentSetting setting)
        {
            BizTalkDTADetail detail = new BizTalkDTADetail();
            DatabaseManager dbManager = new DatabaseManager();
            DataTable adminGroupTable =  dbManager.ExecuteSQLQuery(setting.mgmtDbSqlInstanceName, setting.mgmtDbName, @"SELECT * FROM adm_Group WITH (NOLOCK)");

            if(adminGroupTable != null && adminGroupTable.Rows != null && adminGroupTable.Rows.Count > 0)
            {
                DataRow adminGroupRow = adminGroupTable.Rows[0];

                // Tracking counts as enabled only for the exact value 1; 0, 2 or any other number
                // gives false.
                bool isGlobalTrackingEnabled = Convert.ToInt32(adminGroupRow["GlobalTrackingOption"]) == 1;

                string trackingDatabaseServerName = Convert.ToString(adminGroupRow["TrackingDBServerName"]);
                string trackingDatabaseName = Convert.ToString(adminGroupRow["TrackingDBName"]);

                detail.SqlInstanceName = trackingDatabaseServerName;
                detail.DatabaseName = trackingDatabaseName;
                detail.IsGlobalTrackingEnabled = isGlobalTrackingEnabled;

                return detail;
            }

            throw new Exception("DTA server and database name cannot be retrieved");
        }
    }

    internal class BizTalkDTADetail
    {
        internal string SqlInstanceName { get; set; }

        internal string DatabaseName { get; set; }

        internal bool IsGlobalTrackingEnabled { get; set; }
    }
}
