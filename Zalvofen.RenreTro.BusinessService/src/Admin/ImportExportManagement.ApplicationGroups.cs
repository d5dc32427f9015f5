/*
 * Imports custom widgets and application groups into one environment, and copies application group
 * configurations for export, giving back one result per imported item. Each import walks its input
 * in order and looks up an existing item by name. It then creates the item, replaces it when the
 * item asks for overwrite, or records why it did neither. Application groups are first trimmed to
 * the applications the environment's BizTalk group actually has, and how many were trimmed decides
 * between success, partial success and failure. Exceptions from the create or save calls are
 * caught per item so the remaining items still run, and a null input list yields an empty result
 * list.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Returns one result per configuration, in the order given; a null configuration list
        /// gives an empty result list rather than an exception.
        /// </summary>
        private static ImportCustomWidgetResultList ImportCustomWidgetConfigurations(BizTalkEnvironmentSetting environment, CustomWidgetConfigurationList customWidgetConfigurations)
        {
            var importCustomWidgetResultList = new ImportCustomWidgetResultList();

            if (customWidgetConfigurations != null)
            {
                foreach (var customWidgetConfiguration in customWidgetConfigurations)
                {
                    // The result starts with the overwrite option the configuration asked for; the
                    // branches below replace it with what was actually done: Create, Overwrite, or
                    // ThrowError when the call failed.
                    var importCustomWidgetResult = new ImportCustomWidget
                                                       {
                                                           customWidget = customWidgetConfiguration.externalIntegrationWidget,
                                                           overwriteExistingCustomWidget = customWidgetConfiguration.overwriteExistingCustomWidget
                                                       };

                    // Only the widget name decides whether the widget counts as existing, so two
                    // widgets with the same name are treated as the same widget.
                    var customWidget = B360Database.EnvironmentDb.GetExternalIntegrationWidgetByName(customWidgetConfiguration.externalIntegrationWidget.name);
                    if (customWidget == null)
                    {
                        // An exception here is recorded on the item's result and the import
                        // moves on to the remaining widgets.
                        try
                        {
                            ExternalIntegration.CreateExternalIntegrationWidget(customWidgetConfiguration.externalIntegrationWidget, customWidgetConfiguration.widgetScript);

                            // Recorded as Create whatever option was requested, because nothing
                            // existed to overwrite.
                            importCustomWidgetResult.overwriteExistingCustomWidget = OverwriteOption.Create;
                            importCustomWidgetResult.importStatus = ImportStatus.Success;
                            importCustomWidgetResult.exceptionDetail = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            // Any exception is reduced to its message on the result; unlike the
                            // application group import below, nothing is logged.
                            importCustomWidgetResult.overwriteExistingCustomWidget = OverwriteOption.ThrowError;
                            importCustomWidgetResult.importStatus = ImportStatus.Failure;
                            importCustomWidgetResult.exceptionDetail = ex.Message;
                            importCustomWidgetResult.isAnyMappingException = true;
                        }
                    }
                    else if (customWidgetConfiguration.overwriteExistingCustomWidget == OverwriteOption.Overwrite)
                    {
                        try
                        {
                            // The incoming widget takes the stored widget's script path before the
                            // update, so the existing path is kept. This changes the configuration
                            // object the caller passed in.
                            customWidgetConfiguration.externalIntegrationWidget.scriptPath = customWidget.scriptPath;
                            ExternalIntegration.UpdateExternalIntegrationWidgetByName(customWidgetConfiguration.externalIntegrationWidget, customWidgetConfiguration.widgetScript);
                            importCustomWidgetResult.overwriteExistingCustomWidget = OverwriteOption.Overwrite;
                            importCustomWidgetResult.importStatus = ImportStatus.Success;
                            importCustomWidgetResult.exceptionDetail = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            importCustomWidgetResult.overwriteExistingCustomWidget = OverwriteOption.ThrowError;
                            importCustomWidgetResult.importStatus = ImportStatus.Failure;
                            importCustomWidgetResult.exceptionDetail = ex.Message;
                            importCustomWidgetResult.isAnyMappingException = true;
                        }
                    }

                    // When the widget exists and overwrite was not requested, neither branch runs.
                    // The result is then added with only the values copied from the configuration
                    // and no status set by this method.
                    importCustomWidgetResultList.Add(importCustomWidgetResult);
                }
            }

            return importCustomWidgetResultList;
        }

        /// <summary>
        /// Builds a new list object holding the given configurations, so adding to or removing from
        /// the returned list does not change the argument's list.
        /// </summary>
        private static ApplicationGroupsConfigurationList GetExportedApplicationGroupConfigurations(BizTalkEnvironmentSetting environment, ApplicationGroupsConfigurationList applicationGroupConfigurations)
        {
            var result = new ApplicationGroupsConfigurationList();

            result.AddRange(applicationGroupConfigurations);

            return result;
        }

        private static ImportApplicationGroupResultList ImportApplicationGroupConfigurations(BizTalkEnvironmentSetting environment, ApplicationGroupsConfigurationList applicationGroupList, string domainName, string userName)
        {
            var importApplicationList = new ImportApplicationGroupResultList();
            var groupSettings = new BizTalkGroupSettings(environment);
            // The names of all applications in the environment's BizTalk group are gathered once,
            // before the loop, and each group is checked against this one list. These calls sit
            // outside the per-group try blocks, so an exception here ends the whole import.
            var applications = groupSettings.GetBizTalkApplicationsList();
            var uapapplicationList = new uapApplicationList();
            uapapplicationList.AddRange(applications.Cast<BizTalkApplication>().Select(application => application.name));
            if (applicationGroupList != null)
            {
                foreach (var importApplicationGroup in applicationGroupList)
                {
                    var importApplicationGroupResult = new ImportApplicationGroupResult
                                                                {
                                                                    applicationList = importApplicationGroup.applicationList,
                                                                    environmentId = environment.id,
                                                                    groupName = importApplicationGroup.groupName,
                                                                    environmentName = environment.name
                                                                };
                    // Taken before orphaned applications are removed, so the comparison further
                    // down still sees the group's original size.
                    var initialNumberOfApplications = importApplicationGroup.applicationList.Count;

                    // Orphans are the group's names that the environment lacks. Except returns
                    // distinct values, so a repeated name counts once. Example: a group of [A, B,
                    // C] in an environment with only A and B gives [C].
                    var orphanedApplications = importApplicationGroup.applicationList.Except(uapapplicationList).ToList();

                    // Each name from a snapshot of the list is paired with each orphan, and only
                    // equal pairs are kept. Because the query is lazy, IndexOf runs on the live
                    // list after each earlier removal, which keeps the indexes valid. Example:
                    // list [A, B, C] with orphans [A, C]. A is found at 0 and removed, leaving [B,
                    // C]. C is then found at 1, leaving [B]. The snapshot keeps the enumeration
                    // off the list being changed.
                    foreach (var index in importApplicationGroup.applicationList.ToList().SelectMany(importApplication => orphanedApplications.ToList(), (importApplication, orphanedApplication) => new { importApplication, orphanedApplication }).Where(a => a.importApplication == a.orphanedApplication).Select(a => new { a, index = importApplicationGroup.applicationList.IndexOf(a.importApplication) }).Select(a => a.index))
                    {
                        importApplicationGroup.applicationList.RemoveAt(index);
                    }

                    // A group counts as existing when the returned object has a non-null
                    // groupName. The lookup is outside the try blocks, so an exception from it
                    // ends the whole import.
                    var checkIfGroupAlreadyExist = B360Database.EnvironmentDb.GetApplicationGroupByEnvironmentId(environment.id, importApplicationGroup.groupName);
                    // Carries the imported id and the trimmed application list, so only
                    // applications present in the environment are saved with the group.
                    var entityObject = new ApplicationGroup
                                           {
                                               groupName = importApplicationGroup.groupName,
                                               environmentId = environment.id,
                                               id = importApplicationGroup.id,
                                               applicationList = importApplicationGroup.applicationList
                                           };

                    if (checkIfGroupAlreadyExist.groupName == null)
                    {
                        try
                        {
                            // The orphan count picks the outcome. With no orphans, every
                            // application is saved. With some orphans, the rest are saved as a
                            // partial success. When orphans equal the original count, nothing is
                            // saved. Example: 1 orphan out of 3 gives PartialSuccess, saved with 2
                            // applications. An empty list has 0 orphans and is saved as an empty
                            // group with Success. Orphans are distinct, so [A, A] with A missing
                            // gives 1 against 2 and takes the partial branch.
                            if (orphanedApplications.Count == 0)
                            {
                                B360Database.EnvironmentDb.ManageApplicationGroupImportExport(environment.id, entityObject, domainName, userName);
                                importApplicationGroupResult.importStatus = ImportStatus.Success;
                                importApplicationGroupResult.exceptionDetail = string.Empty;
                                importApplicationGroupResult.overwriteStatus = OverwriteOption.Create;
                                importApplicationGroupResult.isAnyMappingException = false;
                            }
                            else if (orphanedApplications.Count > 0 && orphanedApplications.Count != initialNumberOfApplications)
                            {
                                B360Database.EnvironmentDb.ManageApplicationGroupImportExport(environment.id, entityObject, domainName, userName);
                                importApplicationGroupResult.importStatus = ImportStatus.PartialSuccess;
                                importApplicationGroupResult.exceptionDetail = "Some of the associated applications are not present in the environment";
                                importApplicationGroupResult.overwriteStatus = OverwriteOption.Create;
                                importApplicationGroupResult.isAnyMappingException = true;
                            }
                            else
                            {
                                // No database call is made, so the group is not created, although
                                // the overwrite status still reads Create.
                                importApplicationGroupResult.importStatus = ImportStatus.Failure;
                                importApplicationGroupResult.exceptionDetail = "None of the associated applications are present in the environment";
                                importApplicationGroupResult.overwriteStatus = OverwriteOption.Create;
                                importApplicationGroupResult.isAnyMappingException = true;
                            }
                        }
                        catch (Exception exception)
                        {
                            // Only exceptions from the save call reach here. The group's result
                            // records the message, and both message and stack trace are logged.
                            importApplicationGroupResult.importStatus = ImportStatus.Failure;
                            importApplicationGroupResult.exceptionDetail = exception.Message;
                            importApplicationGroupResult.isAnyMappingException = true;
                            LoggingHelper.Error(LoggingArea.General, exception.Message + "\r\n" + exception.StackTrace);
                        }
                    }
                    
                    else
                    {
                        // An existing group is replaced only when the imported item sets
                        // isOverWrite. The orphan rules and the save call are the same as for a
                        // new group, with Overwrite recorded instead of Create.
                        if (importApplicationGroup.isOverWrite)
                        {
                            try
                            {
                                if (orphanedApplications.Count == 0)
                                {
                                    B360Database.EnvironmentDb.ManageApplicationGroupImportExport(environment.id, entityObject, domainName, userName);
                                    importApplicationGroupResult.importStatus = ImportStatus.Success;
                                    importApplicationGroupResult.exceptionDetail = string.Empty;
                                    importApplicationGroupResult.overwriteStatus = OverwriteOption.Overwrite;
                                    importApplicationGroupResult.isAnyMappingException = false;
                                }
                                else if (orphanedApplications.Count > 0 && orphanedApplications.Count != initialNumberOfApplications)
                                {
                                    B360Database.EnvironmentDb.ManageApplicationGroupImportExport(environment.id, entityObject, domainName, userName);
                                    importApplicationGroupResult.importStatus = ImportStatus.PartialSuccess;
                                    importApplicationGroupResult.exceptionDetail = "Some of the associated applications are not present in the Environment";
                                    importApplicationGroupResult.overwriteStatus = OverwriteOption.Overwrite;
                                    importApplicationGroupResult.isAnyMappingException = true;
                                }
                                else
                                {
                                    // As with a new group, no application is left to save, so the
                                    // existing group stays as it was.
                                    importApplicationGroupResult.importStatus = ImportStatus.Failure;
                                    importApplicationGroupResult.exceptionDetail = "None of the associated applications are present in the Environment";
                                    importApplicationGroupResult.overwriteStatus = OverwriteOption.Overwrite;
                                    importApplicationGroupResult.isAnyMappingException = true;
                                }
                            }
                            catch (Exception exception)
                            {
                                importApplicationGroupResult.importStatus = ImportStatus.Failure;
                                importApplicationGroupResult.exceptionDetail = exception.Message;
                                importApplicationGroupResult.isAnyMappingException = true;
                                LoggingHelper.Error(LoggingArea.General, exception.Message + "\r\n" + exception.StackTrace);
                            }
                        }
                        else
                        {
                            // Without the overwrite flag the existing group is left unchanged and
                            // no database call is made. The overwrite status is not set on this
                            // path.
                            importApplicationGroupResult.importStatus = ImportStatus.Failure;
                            importApplicationGroupResult.exceptionDetail = $"Application Group with same name already exists";
                            importApplicationGroupResult.isAnyMappingException = true;
                        }
                    }
                    // Each group in the input adds exactly one result, whichever branch ran.
                    importApplicationList.Add(importApplicationGroupResult);
                }
            }

            return importApplicationList;
        }
    }
}
