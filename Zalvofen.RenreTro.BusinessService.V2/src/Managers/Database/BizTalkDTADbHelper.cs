/*
 * Reads the first row of the adm_Group table in the BizTalk management database to find the
 * tracking database's SQL instance and name, and whether global tracking is on. The management
 * instance and database names come from the environment setting, and the result is returned as a
 * BizTalkDTADetail.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    public static class BizTalkDTADbHelper
    {
        internal static BizTalkDTADetail GetTrackingDatabaseDetails(BizTalkEnvironmentSetting setting)
        {
            BizTalkDTADetail objBizTalkDTADetail = new BizTalkDTADetail();

            BusinessService.Managers.Database.DatabaseManager dbMan = new BusinessService.Managers.Database.DatabaseManager();
            // This query runs before the try block, so a failure here reaches the caller unchanged
            // rather than as the generic message below.
            System.Data.DataTable dtAdmActivity = dbMan.ExecuteSQLQuery(setting.mgmtDbSqlInstanceName, setting.mgmtDbName, "SELECT * FROM adm_Group WITH (NOLOCK)");

            try
            {
                if (dtAdmActivity != null && dtAdmActivity.Rows != null && dtAdmActivity.Rows.Count > 0)
                {
                    System.Data.DataRow objRow = dtAdmActivity.Rows[0];

                    // Only a stored value of exactly 1 counts as enabled, so 0 and 2 both give
                    // false.
                    bool isGlobalTrackingEnabled = Convert.ToInt32(objRow["GlobalTrackingOption"]) == 1 ? true : false;

                    string dtaServerName = Convert.ToString(objRow["TrackingDBServerName"]);
                    string dtaDatabaseName = Convert.ToString(objRow["TrackingDBName"]);

                    objBizTalkDTADetail.SqlInstanceName = dtaServerName;
                    objBizTalkDTADetail.DatabaseName = dtaDatabaseName;
                    objBizTalkDTADetail.IsGlobalTrackingEnabled = isGlobalTrackingEnabled;

                    return objBizTalkDTADetail;
                }
                else
                {
                    throw new Exception("DTA server and database name cannot be retrieved");
                }
            }
            catch (Exception)
            {
                // Any failure inside the try ends here, including the empty-result throw and a
                // NULL GlobalTrackingOption that Convert.ToInt32 cannot convert, and the original
                // exception is discarded.
                throw new Exception("DTA server and database name cannot be retrieved");

            }

        }



    }

    internal class BizTalkDTADetail
    {
        internal string SqlInstanceName { get; set; }
        internal string DatabaseName { get; set; }
        internal bool IsGlobalTrackingEnabled { get; set; }
    }
}
