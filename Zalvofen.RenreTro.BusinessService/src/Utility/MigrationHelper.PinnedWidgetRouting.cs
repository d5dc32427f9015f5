/*
 * Rewrites navigation widgets on saved Administration and Analytics dashboards so that their
 * section names and hashes use the Administration value instead of the Operations value. It reads
 * the matching dashboard rows and parses each row's Widgets JSON as a dynamic object. It then
 * edits the navigation entries in place and serializes the whole widget list back into a
 * Dashboard. Each parsed row is written through DashboardDb, so rows with no navigation changes
 * are saved as well.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;


namespace Zalvofen.RenreTro.BusinessService.Utility
{
   public partial class MigrationHelper
    {
        public static void PinnedWidgetRoutingMigrationV101()
        {
            SqlCommand selectCommand = new SqlCommand("SELECT * FROM " + SqlTableNames.selvetro_admin_UserProfile_Dashboards + " WHERE Type = 'Administration' OR Type = 'Analytics'");
            DatabaseManager databaseManager = new DatabaseManager();
            DataTable dataTable = databaseManager.ExecuteSQLQuery(RenreTroConnectionString, selectCommand);

            if (dataTable.Rows != null && dataTable.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // A DBNull Widgets value becomes an empty string here, which deserializes to
                    // null, and the null check below then skips the row.
                    dynamic usrWidgtsConfig = Newtonsoft.Json.JsonConvert.DeserializeObject(Convert.ToString(dataRow["Widgets"]));

                    if (usrWidgtsConfig != null)
                    {
                        foreach (var item in usrWidgtsConfig)
                        {
                            // Only navigation widgets are rewritten; every other widget is
                            // serialized back unchanged.
                            if (item.key.ToString() == "navigation")
                            {
                                string hash = string.Empty;
                                string sectionName = string.Empty;

                                if (item?.dataparams.parameter["sectionName"] != null)
                                {
                                    sectionName = item?.dataparams.parameter?.sectionName.ToString();

                                    if (sectionName.Contains(Operations))
                                    {
                                        // Replace changes every occurrence of the Operations value
                                        // within the section name, not only the first one.
                                        string sectionNameAdmin = sectionName.Replace(Operations, Administration);
                                        item.dataparams.parameter.sectionName = sectionNameAdmin;
                                    }
                                }

                                // The hash is rewritten before the fallback below, so a copied
                                // hash already carries the Administration value.
                                if (item?.dataparams.parameter["hash"] != null)
                                {
                                    hash = item?.dataparams.parameter?.hash.ToString();

                                    if (hash.Contains(Operations))
                                    {
                                        string hashAdmin = hash.Replace(Operations, Administration);
                                        item.dataparams.parameter.hash = hashAdmin;
                                    }
                                }

                                // A missing or empty sectionName is filled from the hash; if the
                                // hash is also absent, sectionName becomes null.
                                if (item?.dataparams.parameter["sectionName"] == null || string.IsNullOrEmpty(item?.dataparams.parameter["sectionName"].ToString()))
                                {
                                    item.dataparams.parameter.sectionName = item.dataparams.parameter.hash;
                                }
                            }
                        }

                        // The edits above change the parsed objects in place, so serializing
                        // usrWidgtsConfig here picks them up.
                        var newWidgetConfig = new Dashboard
                        {
                            environmentId = Convert.ToString(dataRow["EnvironmentId"]),
                            name = Convert.ToString(dataRow["DashboardName"]),
                            type = Convert.ToString(dataRow["Type"]),
                            isGlobalDashboard = Convert.ToBoolean(dataRow["IsGlobalDashboard"]),
                            isBasicWidgetEnabled = Convert.ToBoolean(dataRow["IsBasicWidgetEnabled"]),
                            widgetConfigs = Newtonsoft.Json.JsonConvert.SerializeObject(usrWidgtsConfig)
                        };

                        // The domain and user name passed to the update come from the executing
                        // identity, not from the dashboard row.
                        string executingUser = IdentityHelper.GetExecutingUser();
                        string domainName = IdentityHelper.GetDomainName(executingUser);
                        string userName = IdentityHelper.GetUserName(executingUser);
                        DashboardDb.UpdateUserDashboard(domainName, userName, newWidgetConfig);

                    }
                }
            }
        }
    }
}
