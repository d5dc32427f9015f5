/*
 * Finds the Administration dashboards named Overview and removes navigation widgets whose route
 * key is listed as orphaned. It then rewrites the remaining navigation widgets' hash into a full
 * route and saves each dashboard whose widget JSON is not null. Orphan detection runs first, so
 * route rebuilding only sees the pruned widget list. Labels of the removed widgets are gathered
 * into one string and returned.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public partial class MigrationHelper
    {
        public static string PinnedWidgetMigration()
        {
            // Labels are appended with a " , " prefix, so a non-empty result starts with " , "; an
            // empty string is returned when nothing is orphaned. The Contains check stops a label
            // from being added twice across rows.
            string pinnedWidgets = "";
            var cmd = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_admin_UserProfile_Dashboards + " WHERE DashboardName = 'Overview' AND Type = 'Administration'");
            var dbManager = new Managers.Database.DatabaseManager();
            var dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            if (dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    dynamic widgetconfiguration = JsonConvert.DeserializeObject(Convert.ToString(row["Widgets"]));
                    List<string> orphanedWidgetsPresentInOverview = new List<string>();
                    if (widgetconfiguration != null)
                    {
                        foreach (dynamic widgetConfig in widgetconfiguration)
                        {
                            if (widgetConfig.key.ToString() == "navigation")
                            {
                                // The route key is the hash up to its first '/', so "#abc/12"
                                // gives "#abc"; a hash with no '/' is used whole.
                                string routeKey = widgetConfig.dataparams.parameter.hash.ToString().Contains("/") ? widgetConfig.dataparams.parameter.hash.ToString().Split('/')[0] : widgetConfig.dataparams.parameter.hash.ToString();
                                if (OrphanedWidgetDetails.orphanedWidgetsId.Contains(routeKey))
                                {
                                    orphanedWidgetsPresentInOverview.Add(widgetConfig.id.ToString());
                                    // The label comes from the static field named after the route
                                    // key minus its first character, so "#abc" reads field "abc".
                                    string widgetLabel = (string)typeof(OrphanedWidgetDetails).GetField(routeKey.Substring(1)).GetValue(null);
                                    if (!pinnedWidgets.Contains(widgetLabel))
                                    {
                                        pinnedWidgets = pinnedWidgets + " , " + widgetLabel;
                                    }
                                }
                            }
                        }
                        //Orphaned widget needs to be removed from Overview dashboard.
                        if (orphanedWidgetsPresentInOverview.Count > 0)
                        {
                            // Ids are collected during the loop and removed afterwards, because
                            // the widget collection is being enumerated at that point.
                            widgetconfiguration = deleteOrphanedWidgets(widgetconfiguration, orphanedWidgetsPresentInOverview);
                        }
                        foreach (dynamic widgetConfig in widgetconfiguration)
                        {
                            // This second pass runs on the pruned list, and only navigation hashes
                            // containing '#' are rebuilt.
                            if (widgetConfig.key.ToString() == "navigation" && widgetConfig.dataparams.parameter.hash.ToString().Contains("#"))
                            {
                                // The action name is the segment before the first '/' with its
                                // first character dropped, so "#abc/12" gives "abc".
                                string widgetNavigationAction = widgetConfig.dataparams.parameter.hash.ToString().Contains("/") ? widgetConfig.dataparams.parameter.hash.ToString().Split('/')[0].Substring(1) : widgetConfig.dataparams.parameter.hash.ToString().Substring(1);
                                // Actions with no matching ApplicationRoutes field keep their hash
                                // but still get the new icon and size below.
                                if (typeof(ApplicationRoutes).GetField(widgetNavigationAction) != null)
                                {
                                    string constructedRoute = (string)typeof(ApplicationRoutes).GetField(widgetNavigationAction).GetValue(null);
                                    if (widgetConfig.dataparams.parameter["params"] != null && widgetConfig.dataparams.parameter["params"].ToString().Length > 0)
                                    {
                                        // Listed route sections build their suffix through
                                        // ConstructMismatchedUrl instead of plain segment
                                        // appending.
                                        if (OldVersionsApplicationRoutes.routeSections.Contains(widgetNavigationAction))
                                        {
                                            constructedRoute = constructedRoute + ConstructMismatchedUrl(widgetNavigationAction, widgetConfig.dataparams.parameter["params"].ToString());
                                        }
                                        else
                                        {
                                            // Each comma-separated param becomes a path segment,
                                            // so route R with params "a,b" becomes R/a/b.
                                            foreach (var param in widgetConfig.dataparams.parameter["params"].ToString().Split(','))
                                            {
                                                constructedRoute = constructedRoute + "/" + param;
                                            }
                                        }
                                    }
                                    widgetConfig.dataparams.parameter.hash = constructedRoute;
                                    // sectionName falls back to the rebuilt route only when it is
                                    // missing or empty; an existing value is kept.
                                    if (widgetConfig?.dataparams.parameter["sectionName"] == null || string.IsNullOrEmpty(widgetConfig?.dataparams.parameter["sectionName"].ToString()))
                                    {
                                        widgetConfig.dataparams.parameter.sectionName = constructedRoute;
                                    }
                                }
                                widgetConfig.dataparams.parameter.icon = "fad fa-share-square";
                                widgetConfig.size = "N";
                            }
                        }
                        // The dashboard keeps the row's environment, name, type and flags, and its
                        // widgets are the re-serialized, modified configuration.
                        Dashboard dashboard = new Dashboard();
                        dashboard.environmentId = Convert.ToString(row["EnvironmentId"]);
                        dashboard.name = Convert.ToString(row["DashboardName"]);
                        dashboard.type = Convert.ToString(row["Type"]);
                        dashboard.isGlobalDashboard = Convert.ToBoolean(row["IsGlobalDashboard"]);
                        dashboard.isBasicWidgetEnabled = Convert.ToBoolean(row["IsBasicWidgetEnabled"]);
                        dashboard.widgetConfigs = JsonConvert.SerializeObject(widgetconfiguration);
                        string executingUser = IdentityHelper.GetExecutingUser();
                        // The update is keyed on the executing user's domain and user name, which
                        // are taken from the current identity rather than from the row.
                        DashboardDb.UpdateUserDashboard(IdentityHelper.GetDomainName(executingUser), IdentityHelper.GetUserName(executingUser), dashboard);
                    }
                }
            }
            // This is the accumulated label string, or empty when no orphaned widgets were found.
            return pinnedWidgets;
        }
    }
}
