/*
 * Imports user dashboard and custom widget configurations into a target environment and reports
 * one result record per incoming item. Each import method copies the item into a result, looks for
 * an existing match, creates the item when none exists, and updates it only when the item asked
 * for overwrite. Only the update calls are wrapped in try/catch, which turns an exception into a
 * Failed status carrying the exception message. An exception from a create call escapes the method
 * and abandons the remaining items and the results gathered so far.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// A null input list returns an empty result list. Items that arrive with a non-empty
        /// exceptionDetail were already marked as mapping failures, so they are recorded as failed
        /// without any database call; a null exceptionDetail also fails the comparison with "" and
        /// takes the same path.
        /// </summary>
        private static ImportUserDashboardResultList ImportUserDashboardConfigurations(BizTalkEnvironmentSetting environment, UserDashboardConfigurationList userDashboardConfigurations, string domainName, string userName)
        {
            ImportUserDashboardResultList resultList = new ImportUserDashboardResultList();
            if (userDashboardConfigurations != null)
            {
                foreach (UserDashboardConfiguration objUserDashboard in userDashboardConfigurations)
                {
                    ImportUserDashboard result = new ImportUserDashboard { domainName = objUserDashboard.domainName, userName = objUserDashboard.userName, ntGroupName = objUserDashboard.ntGroupName, userDashboard = objUserDashboard.userDashboard, overwriteExistingUserDashboard = objUserDashboard.overwriteExistingUserDashboard, exceptionDetail = objUserDashboard.exceptionDetail, isAnyMappingException = objUserDashboard.isAnyException };

                    if (result.exceptionDetail == "")
                    {
                        // The environment id is stamped onto the dashboard before the lookup and
                        // the create or update, so the stored dashboard belongs to the target
                        // environment rather than the one it was exported from.
                        result.userDashboard.environmentId = environment.id;
                        var profile = UserProfileHelper.GetUserProfile(result.domainName, result.userName);
                        // A match is keyed on dashboard type, domain, user, environment id and
                        // dashboard name together; any difference in one of these counts as a new
                        // dashboard.
                        var checkUserDashboard = DashboardDb.GetUserDashboard(result.userDashboard.type, result.domainName, result.userName, environment.id, result.userDashboard.name);
                        if (checkUserDashboard == null)
                        {
                            // The create call is not guarded, so a failure here propagates to the
                            // caller instead of being recorded in the result.
                            DashboardDb.CreateUserDashboard(result.domainName, result.userName, result.userDashboard);
                            result.overwriteExistingUserDashboard = OverwriteOption.No;
                            result.importStatus = ImportStatus.Imported;
                            result.exceptionDetail = string.Empty;
                        }
                        else
                        {
                            // When a dashboard exists and overwrite is anything other than Yes,
                            // nothing is written and the result keeps the copied overwrite option,
                            // with importStatus left unassigned.
                            if (result.overwriteExistingUserDashboard == OverwriteOption.Yes)
                            {
                                try
                                {
                                    DashboardDb.UpdateUserDashboard(result.domainName, result.userName, result.userDashboard);
                                    result.overwriteExistingUserDashboard = OverwriteOption.Yes;
                                    result.importStatus = ImportStatus.Imported;
                                    result.exceptionDetail = string.Empty;
                                }
                                catch (Exception ex)
                                {
                                    // Setting the overwrite option to Failed is how the result
                                    // reports that the requested overwrite was attempted and did
                                    // not succeed.
                                    result.overwriteExistingUserDashboard = OverwriteOption.Failed;
                                    result.importStatus = ImportStatus.Failed;
                                    result.exceptionDetail = ex.Message;
                                    result.isAnyMappingException = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        result.importStatus = ImportStatus.Failed;
                        result.isAnyMappingException = true;
                    }
                    // Every input item adds exactly one result, so the result list matches the
                    // input in count and order.
                    resultList.Add(result);
                }
            }
            return resultList;
        }

        /// <summary>
        /// Returns a new list holding the selected entries in their original order; the environment
        /// argument plays no part.
        /// </summary>
        private static CustomWidgetConfigurationList GetCustomWidgetConfigurations(BizTalkEnvironmentSetting environment, CustomWidgetConfigurationList SelectedCustomWidgetConfigurationList)
        {
            CustomWidgetConfigurationList widgetsList = new CustomWidgetConfigurationList();
            widgetsList.AddRange(SelectedCustomWidgetConfigurationList);
            return widgetsList;
        }

        /// <summary>
        /// Widgets are matched by name alone, with no environment in the lookup. Unlike dashboards,
        /// there is no mapping-exception check before the database is touched.
        /// </summary>
        private static ImportCustomWidgetResultList ImportCustomWidgetConfigurations(BizTalkEnvironmentSetting environment, CustomWidgetConfigurationList customWidgetConfigurations)
        {
            ImportCustomWidgetResultList resultList = new ImportCustomWidgetResultList();

            if (customWidgetConfigurations != null)
            {
                foreach (CustomWidgetConfiguration objCustomWidget in customWidgetConfigurations)
                {
                    ImportCustomWidget result = new ImportCustomWidget { customWidget = objCustomWidget.externalIntegrationWidget, overwriteExistingCustomWidget = objCustomWidget.overwriteExistingCustomWidget };
                    var checkCustomWidget = V2.Managers.B360Database.EnvironmentDb.GetExternalIntegrationWidgetByName(objCustomWidget.externalIntegrationWidget.name);
                    if (checkCustomWidget == null)
                    {
                        // The widget and its script are created together. Like the dashboard
                        // create, this call is unguarded.
                        ExternalIntegration.CreateExternalIntegrationWidget(objCustomWidget.externalIntegrationWidget, objCustomWidget.widgetScript);
                        result.overwriteExistingCustomWidget = OverwriteOption.No;
                        result.importStatus = ImportStatus.Imported;
                        result.exceptionDetail = string.Empty;
                    }
                    else
                    {
                        if (objCustomWidget.overwriteExistingCustomWidget == OverwriteOption.Yes)
                        {
                            try
                            {
                                // The incoming widget takes the stored widget's scriptPath before
                                // the update, so the update uses the existing script location.
                                // This also changes the caller's configuration object.
                                objCustomWidget.externalIntegrationWidget.scriptPath = checkCustomWidget.scriptPath;
                                ExternalIntegration.UpdateExternalIntegrationWidgetByName(objCustomWidget.externalIntegrationWidget, objCustomWidget.widgetScript);
                                result.overwriteExistingCustomWidget = OverwriteOption.Yes;
                                result.importStatus = ImportStatus.Imported;
                                result.exceptionDetail = string.Empty;
                            }
                            catch (Exception ex)
                            {
                                result.overwriteExistingCustomWidget = OverwriteOption.Failed;
                                result.importStatus = ImportStatus.Failed;
                                result.exceptionDetail = ex.Message;
                                result.isAnyMappingException = true;
                            }
                        }
                    }
                    // As with dashboards, every input item adds exactly one result, including
                    // skipped items whose overwrite option was not Yes.
                    resultList.Add(result);
                }
            }

            return resultList;
        }
    }
}
