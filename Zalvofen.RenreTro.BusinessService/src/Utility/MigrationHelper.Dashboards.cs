/*
 * Dashboard and monitoring data migrations for this partial helper. The public V10 and V101 entry
 * points that use a transaction scope call their worker methods inside it, complete the scope only
 * once every worker returns, and otherwise log the serialized exception and report failure through
 * a flag or status object. The BHM monitoring migration runs without a scope: it reads monitor
 * rows and passes each row's configuration through ProcessBHMMonitoringConfiguration and then
 * BHMMonitorMigration. DashboardsMigration removes layout fields from stored widget JSON and saves
 * each dashboard for the executing user. Two helpers filter widget lists by id and rebuild old
 * route strings into new URLs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Transactions;
using Newtonsoft.Json;
using SELVETRO.Common.EntityObjects;
using Zalvofen.RenreTro.BusinessService;
using Zalvofen.RenreTro.BusinessService.MigrationObjects;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public partial class MigrationHelper
    {
        #region v1.0.1 migration

        #region 1. PinToDashboardWidgetMigrationV101
        public static PinToDashboardWidgetMigrationStatus PinToDashboardWidgetRoutingMigrationV101()
        {
            PinToDashboardWidgetMigrationStatus status = new PinToDashboardWidgetMigrationStatus();
            // Complete is reached only if PinnedWidgetRoutingMigrationV101 returns normally; on an
            // exception the scope is disposed uncompleted, so its work is rolled back and
            // isSuccessfulMigration keeps its default.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                try
                {
                    PinnedWidgetRoutingMigrationV101();
                    scope.Complete();
                    status.isSuccessfulMigration = true;
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so callers learn of failure only
                    // through the returned status.
                    LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
                }
            }

            return status;

        }
        #endregion

        #region 2. BHMSystemProfileMonitoringMigrationV101
        public static bool BHMSystemProfileMonitoringMigrationV101()
        {
            bool result = false;

            // No transaction scope wraps this loop, so rows migrated before an exception remain
            // migrated even though the method returns false.
            try
            {
                SqlCommand sqlCommand = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_alert_Monitor + " WHERE MonitorGroupType='BizTalkEnvironment' AND MonitorGroupName='BizTalk Environment' AND MonitorName ='BizTalkHealthMonitor'");
                DatabaseManager databaseManager = new DatabaseManager();
                DataTable dtbizTalkHealthMonitorProfile = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

                // An empty result still reaches result = true, so having no matching monitor
                // counts as a successful migration.
                if (dtbizTalkHealthMonitorProfile.Rows != null && dtbizTalkHealthMonitorProfile.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtbizTalkHealthMonitorProfile.Rows)
                    {
                        MonitoringBHMProfileCollection monitorProfile = new MonitoringBHMProfileCollection();
                        string environmentId = Convert.ToString(dr["EnvironmentId"]);
                        string alarmId = Convert.ToString(dr["AlarmId"]);
                        string serializedMonitoringConfig = Convert.ToString(dr["SerializedMonitorConfig"]);
                        // Each row's serialized configuration is reprocessed with its environment
                        // id before that row is migrated.
                        string serializedConfig = ProcessBHMMonitoringConfiguration(environmentId, serializedMonitoringConfig);

                        BHMMonitorMigration(environmentId, alarmId, serializedConfig);
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
            }

            return result;
        }
        #endregion

        #region 3. deleteOrphanedWidgets
        /// <summary>
        /// Builds a new list of the widgets whose id, compared as a string, is not in
        /// orphanedWidgetsId, keeping their order and leaving widgetList unchanged; e.g. ids 1, 2,
        /// 3 with ["2"] yield widgets 1 and 3.
        /// </summary>
        public static object deleteOrphanedWidgets(dynamic widgetList, List<string> orphanedWidgetsId)
        {
            dynamic currentWidgets = new List<dynamic>();
            foreach (dynamic widget in widgetList)
            {
                if (!orphanedWidgetsId.Contains(widget.id.ToString()))
                {
                    currentWidgets.Add(widget);
                }
            }
            return currentWidgets;
        }
        #endregion

        #region 4. update old route in widget config
        /// <summary>
        /// It is used to construct a mismatched url into a valid url.
        /// </summary>
        public static string ConstructMismatchedUrl(string oldWidgetUrl, string parameters)
        {
            // "a,b" becomes ["a","b"], and input without a comma becomes a single element, so the
            // cases below can index routeParams[0] at least.
            string[] routeParams = parameters.Contains(",") ? parameters.ToString().Split(',') : new string[] { parameters };
            string mismatchedNewUrl = "";
            switch (oldWidgetUrl)
            {
                case "messagingPatterns":
                    // Every parameter but the last becomes a path segment: "x,y,z" gives "/x/y",
                    // and a single parameter gives an empty string.
                    for (int i = 0; i < routeParams.Length - 1; i++)
                    {
                        mismatchedNewUrl += "/" + routeParams[i];
                    }
                    break;
                case "ManageProcessMonitoring":
                    // "a,b" gives "/ProcessMonitoring/a/b".
                    mismatchedNewUrl += "/ProcessMonitoring";
                    foreach (var para in routeParams)
                    {
                        mismatchedNewUrl += "/" + para;
                    }
                    break;
                case "ManageDataMonitoring":
                    // The first parameter must parse as an integer index into dataMonitoringType
                    // and a second parameter must exist, otherwise this throws; "1,abc" gives "/"
                    // + dataMonitoringType[1] + "/abc".
                    mismatchedNewUrl = mismatchedNewUrl + "/" + OldVersionsApplicationRoutes.dataMonitoringType[Convert.ToInt32(routeParams[0])] + "/" + routeParams[1];
                    break;
                case "parties":
                    // The two parameters swap order: "p,q" gives "/agreements/q/p".
                    mismatchedNewUrl = mismatchedNewUrl + "/agreements/" + routeParams[1] + "/" + routeParams[0];
                    break;
                case "alrmapplications":
                case "biztalkservers":
                case "sqlservers":
                case "sqlserverinstance":
                    // "srv,cpu" gives "/srv?artifactName=srv&type=cpu"; a lone "srv" gives "/srv".
                    mismatchedNewUrl = (routeParams.Length > 1) ? mismatchedNewUrl + "/" + routeParams[0] + "?artifactName=" + routeParams[0] + "&type=" + routeParams[1] : mismatchedNewUrl + "/" + routeParams[0];
                    break;
                case "azureServicesMonitoring":
                case "fileLocation":
                    // Only a query string is produced: "x" gives "?type=x".
                    mismatchedNewUrl = mismatchedNewUrl + "?type=" + routeParams[0];
                    break;
                case "biztalkenvironment":
                    // The literal text "undefined" in the first parameter is replaced by the
                    // default type "Database Size".
                    mismatchedNewUrl = (routeParams[0] == "undefined") ? mismatchedNewUrl + "?type=Database Size" : mismatchedNewUrl + "?type=" + routeParams[0];
                    break;
                case "queues":
                    // As above, "undefined" falls back to the type "MSMQ".
                    mismatchedNewUrl = (routeParams[0] == "undefined") ? mismatchedNewUrl + "?type=MSMQ" : mismatchedNewUrl + "?type=" + routeParams[0];
                    break;
            }
            // An oldWidgetUrl that matches no case returns an empty string.
            return mismatchedNewUrl;
        }
        #endregion

        #endregion

        #region v1.0 migration

        #region 1.DashboardWidgetMigration
        public static bool DashboardsMigrationV10()
        {
            bool result = false;
            // All three migrations share one scope, so a failure in any of them rolls back the
            // others' work too.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                try
                {
                    DashboardsMigration();
                    ReportDashboardMigration();
                    ReportArchiveMigration();
                    scope.Complete();
                    result = true;
                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
                }
            }

            return result;
        }
        #endregion

        #region 2.AddSqlServerForMonitoringMigration
        public static bool AddSqlServerForMonitoringMigrationV10()
        {
            bool result = false;
            // Same pattern as above: the scope commits only if
            // AddSqlServerForDataCollectionMigration returns without throwing.
            using (var scope = DatabaseManager.CreateTransactionScope())
            {
                try
                {
                    AddSqlServerForDataCollectionMigration();
                    scope.Complete();
                    result = true;
                }
                catch (Exception ex)
                {
                    LoggingHelper.Error(LoggingArea.General, JsonConvert.SerializeObject(ex));
                }

            }
            return result;
        }
        #endregion

        #region DashboardsMigration
        public static void DashboardsMigration()
        {
            // ISNULL(Widgets,'')<>'' skips rows whose Widgets column is null or empty.
            SqlCommand sqlCommand = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_admin_UserProfile_Dashboards + " WHERE ISNULL(Widgets,'')<>''");
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, sqlCommand);

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dr in dataTable.Rows)
                {
                    // Deserializing without a target type gives a dynamic JSON token; JSON text
                    // "null" yields null and is skipped below.
                    dynamic serializedWidgets = JsonConvert.DeserializeObject(Convert.ToString(dr["Widgets"]));

                    #region Take out 'row', 'col', 'width', 'height' and save only needed widget details
                    if (serializedWidgets != null)
                    {
                        // Each element is expected to be a JSON object; Remove drops the named
                        // property when present, leaving only the widget's own settings.
                        foreach (var widget in serializedWidgets)
                        {
                            widget.Remove("row");
                            widget.Remove("col");
                            widget.Remove("width");
                            widget.Remove("height");
                        }
                        Dashboard dashBoard = new Dashboard()
                        {
                            environmentId = Convert.ToString(dr["EnvironmentId"]),
                            name = Convert.ToString(dr["DashboardName"]),
                            type = Convert.ToString(dr["Type"]),
                            isGlobalDashboard = Convert.ToBoolean(dr["IsGlobalDashboard"]),
                            isBasicWidgetEnabled = Convert.ToBoolean(dr["IsBasicWidgetEnabled"]),
                            widgetConfigs = JsonConvert.SerializeObject(serializedWidgets)
                        };

                        // The executing user's domain and name, not any user value from the row,
                        // are used to store the dashboard.
                        string userConfig = IdentityHelper.GetExecutingUser();
                        string domain = IdentityHelper.GetDomainName(userConfig);
                        string userName = IdentityHelper.GetUserName(userConfig);
                        B360Database.DashboardDb.UpdateUserDashboard(domain, userName, dashBoard);
                    }
                    #endregion
                }
            }
        }
        #endregion

        #endregion
    }
}
