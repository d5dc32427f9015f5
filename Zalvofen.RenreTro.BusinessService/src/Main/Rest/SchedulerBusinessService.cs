/*
 * Exposes static REST-facing operations for process-monitoring and data-monitoring schedules.
 * These operations read, list, add, edit and delete schedules, report run statuses and results,
 * and prepare downloadable archive files. Every public operation except GetSampleSchedule first
 * enriches the caller's environment setting through RestHelper and passes it, with its
 * SchedulerServiceOperation value, to ApiSecurityHelper before any SchedulerDb read or write.
 * SchedulerMapper converts between request objects and database rows in both directions. The two
 * Manage methods write through SchedulerDb and then read the stored rows back, so the response
 * carries what the database holds.
 */
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using System;
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Web;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// The ComponentModel LicenseProvider attribute names RenreTroLicenseProvider as this class's
    /// license provider; none of the static methods below call LicenseManager themselves.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class SchedulerBusinessService
    {

        /// <summary>
        /// Loads one process-monitoring schedule by id and combines it with its task and an alarm
        /// name looked up from the task's alarmId. scheduleId must be a decimal integer string,
        /// since int.Parse throws FormatException for input such as "12a".
        /// </summary>
        public static GetProcessMonitorScheduleResponse GetProcessMonitorSchedule(string environmentId, string scheduleId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetProcessMonitorSchedule);

            ScheduleData scheduleData = B360Database.SchedulerDb.GetScheduleData(int.Parse(scheduleId));
            // A returned row whose id is 0 counts as a missing schedule, and the method throws
            // before any mapping or task lookup runs.
            if (scheduleData.id == 0)
            {
                throw new Exception("ScheduleId does not exist");
            }
            Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

            // The task is fetched by the schedule's id, and its alarmId is then used for the alarm
            // name lookup, so the task has to be read first.
            ProcessMonitorTaskData processMonitorTask = B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
            string alarmName = B360Database.SchedulerDb.GetAlarmName(processMonitorTask.alarmId);

            ProcessMonitorTask task = SchedulerMapper.MapProcessMonitorTaskData(processMonitorTask);
            ProcessMonitorSchedule processMonitorSchedule = new ProcessMonitorSchedule();
            processMonitorSchedule.task = task;
            processMonitorSchedule.schedule = schedule;
            processMonitorSchedule.alarmName = alarmName;

            return new GetProcessMonitorScheduleResponse { processMonitorSchedule = processMonitorSchedule, success = true };
        }

        /// <summary>
        /// Lists basic schedule info for one environment. environmentId must be a GUID string,
        /// because new Guid throws FormatException for anything else, and that parse happens only
        /// after authorization.
        /// </summary>
        public static GetProcessMonitorScheduleListResponse GetProcessMonitorScheduleList(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetProcessMonitorScheduleList);

            var scheduleBasicInfoList = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environmentId));
            return new GetProcessMonitorScheduleListResponse { scheduleBasicInfoList = scheduleBasicInfoList, success = true };
        }

        /// <summary>
        /// Adds, edits or deletes a process-monitoring schedule according to request.operation. For
        /// Add and Edit it then rereads the stored schedule and task, so the response carries
        /// database values such as a newly assigned id. Delete returns the request's own schedule
        /// object. An operation value matching no case writes nothing and also returns the request
        /// object with success true.
        /// </summary>
        public static ManageProcessMonitorScheduleResponse ManageProcessMonitorSchedule(ManageProcessMonitorScheduleRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings), SchedulerServiceOperation.ManageProcessMonitorSchedule);

            var schedule = request.processMonitorSchedule;

            Schedule scheduleInfo = schedule.schedule;
            ProcessMonitorTask task = schedule.task;
            string alarmName = schedule.alarmName;
            // The environment settings id is passed to both mappers as the server name.
            string serverName = request.context.environmentSettings.id;

            ScheduleData scheduleData = SchedulerMapper.MapSchedule(scheduleInfo, serverName);
            ProcessMonitorTaskData processMonitorData = SchedulerMapper.MapProcesssMonitorTask(task, alarmName, serverName);

            // Two values derived from the executing identity are joined with a backslash; for
            // example, parts DOMAIN and svc become DOMAIN\svc. Only the Add path passes this
            // string to the database.
            string userName = IdentityHelper.GetExecutingUser();
            string domain = IdentityHelper.GetDomainName(userName);
            string user = IdentityHelper.GetUserName(userName);
            string executionUser = string.Format("{0}\\{1}", domain, user);

            ScheduleOperation operation = request.operation;
            switch (operation)
            {
                case ScheduleOperation.Add:
                    // The existence check receives the alarm, the mapped task name and the
                    // request's schedule id. A true result throws, so no second row is inserted.
                    bool isExists = B360Database.SchedulerDb.IsProcessMonitorScheduleExists(processMonitorData.alarmId, processMonitorData.name, scheduleData.id);
                    if (!isExists)
                    {
                        // InsertData returns the new schedule id. Writing it back means the reload
                        // after the switch reads the inserted row rather than the id sent in the
                        // request.
                        int scheduleId = B360Database.SchedulerDb.InsertData(executionUser, scheduleData, processMonitorData);
                        scheduleData.id = scheduleId;
                    }
                    else
                    {
                        throw new Exception("Process Monitoring Schedule already exists..!");
                    }
                    break;

                case ScheduleOperation.Delete:
                    // Removes the schedule's data by id. Nothing is reread afterwards, so the
                    // response echoes the request.
                    B360Database.SchedulerDb.DeleteAllDataAssociatedWithSchedule(scheduleData.id);
                    schedule = request.processMonitorSchedule;
                    break;

                case ScheduleOperation.Edit:
                    // Check name already exist
                    bool editExists = B360Database.SchedulerDb.IsProcessMonitorScheduleExists(processMonitorData.alarmId, processMonitorData.name, scheduleData.id);
                    if (!editExists)
                    {
                        // The mapped task receives the stored task's id, read by schedule id, so
                        // that UpdateData updates that existing task row.
                        ProcessMonitorTaskData existingProcessMonitorData = B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                        processMonitorData.id = existingProcessMonitorData.id;
                        B360Database.SchedulerDb.UpdateData(scheduleData, processMonitorData);
                    }
                    else
                    {
                        throw new Exception("Process Monitoring Schedule already exists..!");
                    }
                    break;
            }

            // Rereads after the write so the response reflects stored values. At this point
            // scheduleData.id holds the new id for Add and the request's id for Edit.
            if (operation == ScheduleOperation.Add || operation == ScheduleOperation.Edit)
            {
                scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleData.id);
                scheduleInfo = SchedulerMapper.MapScheduleData(scheduleData);

                processMonitorData = B360Database.SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                task = SchedulerMapper.MapProcessMonitorTaskData(processMonitorData);
                schedule = new ProcessMonitorSchedule();
                schedule.task = task;
                schedule.schedule = scheduleInfo;
                // The alarm name is copied from the request instead of being looked up, unlike in
                // GetProcessMonitorSchedule.
                schedule.alarmName = request.processMonitorSchedule.alarmName;
            }

            return new ManageProcessMonitorScheduleResponse { processMonitorSchedule = schedule, success = true };
        }

        /// <summary>
        /// Deletes several process-monitoring schedules in one database call. The ids are copied
        /// into a new List&lt;string&gt;: a null collection makes AddRange throw
        /// ArgumentNullException, while an empty one passes an empty list through.
        /// </summary>
        public static SchedulerServiceResponse DeleteMultipleProcessMonitorSchedules(DeleteMultipleProcessMonitorSchedulesRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings), SchedulerServiceOperation.DeleteMultipleProcessMonitorSchedules);

            List<string> scheduleIds = new System.Collections.Generic.List<string>();
            scheduleIds.AddRange(request.scheduleIds);
            B360Database.SchedulerDb.DeleteAllDataAssociatedWithMultipleSchedulesForProcessMonitoring(scheduleIds);
            return new SchedulerServiceResponse { success = true };
        }

        /// <summary>
        /// Returns process-monitoring statuses for one month. month and year stay strings and are
        /// not parsed or validated here.
        /// </summary>
        public static GetProcessMonitorStatusResponse GetProcessMonitorStatus(string environmentId, string month, string year)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetProcessMonitorStatus);

            var statuses = B360Database.SchedulerDb.GetProcessMonitorStatus(environmentId, month, year);
            return new GetProcessMonitorStatusResponse { statuses = statuses, success = true };
        }

        /// <summary>
        /// Same as GetProcessMonitorStatus, narrowed to a single day; day, month and year are all
        /// passed through as strings.
        /// </summary>
        public static GetProcessMonitorStatusByDayResponse GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetProcessMonitorStatusByDay);

            var processMonitorStatusesByDay = B360Database.SchedulerDb.GetProcessMonitorStatusByDay(environmentId, day, month, year);
            return new GetProcessMonitorStatusByDayResponse { statuses = processMonitorStatusesByDay, success = true };

        }

        /// <summary>
        /// Returns process-monitoring execution results for the given activity id within the
        /// environment.
        /// </summary>
        public static GetProcessMonitorExecutionResultResponse GetProcessMonitorExecutionResult(string environmentId, int activity)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetProcessMonitorExecutionResult);

            var processMonitorResults = B360Database.SchedulerDb.GetProcessMonitorExecutionResult(environmentId, activity);
            return new GetProcessMonitorExecutionResultResponse { results = processMonitorResults, success = true };

        }

        /// <summary>
        /// Follows the same flow as GetProcessMonitorSchedule for a data-monitoring schedule. Here
        /// the task is mapped before the alarm name lookup, which works because both steps only
        /// read dataMonitorTaskData.
        /// </summary>
        public static GetDataMonitorScheduleResponse GetDataMonitorSchedule(string environmentId, string scheduleId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitorSchedule);

            ScheduleData scheduleData = B360Database.SchedulerDb.GetScheduleData(int.Parse(scheduleId));
            // As in the process-monitoring read, a row id of 0 means the schedule was not found.
            if (scheduleData.id == 0)
            {
                throw new Exception("ScheduleId does not exist");
            }
            Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

            DataMonitorTaskData dataMonitorTaskData = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
            DataMonitorTask task = SchedulerMapper.MapDataMonitorTaskData(dataMonitorTaskData);

            string alarmName = B360Database.SchedulerDb.GetAlarmName(dataMonitorTaskData.alarmId);

            DataMonitorSchedule dataMonitorSchedule = new DataMonitorSchedule();
            dataMonitorSchedule.task = task;
            dataMonitorSchedule.schedule = schedule;
            dataMonitorSchedule.alarmName = alarmName;

            return new GetDataMonitorScheduleResponse { success = true, dataMonitorSchedule = dataMonitorSchedule };
        }

        /// <summary>
        /// Lists data-monitoring schedules for a GUID environment id, filtered by the given query
        /// type.
        /// </summary>
        public static GetDataMonitorScheduleListResponse GetDataMonitorScheduleList(string environmentId, DataMonitorQueryType queryType)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitorScheduleList);

            var scheduleBasicInfoList = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environmentId), queryType);
            return new GetDataMonitorScheduleListResponse { scheduleBasicInfoList = scheduleBasicInfoList, success = true };
        }

        public static ManageDataMonitorScheduleResponse ManageDataMonitorSchedule(ManageDataMonitorScheduleRequest request)
        {
            // The enriched settings are kept in a local because both the authorization check and
            // the custom task validation below use them.
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.ManageDataMonitorSchedule);

            var schedule = request.dataMonitorSchedule;

            // Data Monitoring - add API validation - for adding filter inside advanced mode
            ApiSecurityHelper.CustomApiValidation(environmentSettings, SchedulerServiceOperation.ManageDataMonitorSchedule, schedule.task);

            Schedule scheduleInfo = schedule.schedule;
            DataMonitorTask task = schedule.task;
            string alarmName = schedule.alarmName;
            string serverName = request.context.environmentSettings.id;

            ScheduleData scheduleData = SchedulerMapper.MapSchedule(scheduleInfo, serverName);
            DataMonitorTaskData dataMonitorData = SchedulerMapper.MapDataMonitorTask(task, alarmName, serverName);

            string userName = IdentityHelper.GetExecutingUser();
            string domain = IdentityHelper.GetDomainName(userName);
            string user = IdentityHelper.GetUserName(userName);
            string executionUser = string.Format("{0}\\{1}", domain, user);

            ScheduleOperation operation = request.operation;
            switch (operation)
            {
                case ScheduleOperation.Add:
                    // Unlike the process-monitoring version, this check also takes the query type
                    // and uses the request task's name rather than the mapped row's, so query type
                    // takes part in deciding what counts as a duplicate.
                    bool isExists = B360Database.SchedulerDb.IsDataMonitorScheduleExists(dataMonitorData.alarmId, task.name, dataMonitorData.queryType, scheduleData.id);
                    // Add API Validation - If duplicate condition is true
                    if (!isExists)
                    {
                        // The returned id replaces the request's id so the reload after the switch
                        // reads the inserted row.
                        int scheduleId = B360Database.SchedulerDb.InsertData(executionUser, scheduleData, dataMonitorData);
                        scheduleData.id = scheduleId;
                    }
                    else
                    {
                        throw new Exception("Data Monitoring Schedule already exists..!");
                    }
                    break;

                case ScheduleOperation.Delete:
                    B360Database.SchedulerDb.DeleteAllDataAssociatedWithSchedule(scheduleData.id);
                    schedule = request.dataMonitorSchedule;
                    break;

                case ScheduleOperation.Edit:
                    // Check name already exist
                    bool isEditExists = B360Database.SchedulerDb.IsDataMonitorScheduleExists(dataMonitorData.alarmId, task.name, dataMonitorData.queryType, scheduleData.id);
                    // Add API Validation - If duplicate condition is true
                    if (!isEditExists)
                    {
                        // Copies the stored task's id onto the mapped task so UpdateData addresses
                        // the existing data-monitor task row.
                        DataMonitorTaskData existingDataMonitorData = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                        dataMonitorData.id = existingDataMonitorData.id;
                        B360Database.SchedulerDb.UpdateData(scheduleData, dataMonitorData);
                    }
                    else
                    {
                        throw new Exception("Data Monitoring Schedule already exists..!");
                    }
                    break;
            }

            // Rereads the stored schedule and task. The alarm name comes from the local captured
            // from the request before the switch.
            if (operation == ScheduleOperation.Add || operation == ScheduleOperation.Edit)
            {
                scheduleData = B360Database.SchedulerDb.GetScheduleData(scheduleData.id);
                scheduleInfo = SchedulerMapper.MapScheduleData(scheduleData);

                dataMonitorData = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                task = SchedulerMapper.MapDataMonitorTaskData(dataMonitorData);
                schedule = new DataMonitorSchedule();
                schedule.task = task;
                schedule.schedule = scheduleInfo;
                schedule.alarmName = alarmName;
            }

            return new ManageDataMonitorScheduleResponse { dataMonitorSchedule = schedule, success = true };
        }



        /// <summary>
        /// Bulk delete for data-monitoring schedules; the ids are copied the same way as in the
        /// process-monitoring bulk delete, then passed to the data-monitoring delete call.
        /// </summary>
        public static SchedulerServiceResponse DeleteMultipleDataMonitorSchedules(DeleteMultipleDataMonitorSchedulesRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings), SchedulerServiceOperation.DeleteMultipleDataMonitorSchedules);

            List<string> scheduleIds = new System.Collections.Generic.List<string>();
            scheduleIds.AddRange(request.scheduleIds);
            B360Database.SchedulerDb.DeleteAllDataAssociatedWithMultipleSchedulesForDataMonitoring(scheduleIds);
            return new SchedulerServiceResponse { success = true };
        }

        /// <summary>
        /// Passes the listed schedule ids to ResetScheduleNextRunDate in one call, after copying
        /// them into a new list.
        /// </summary>
        public static SchedulerServiceResponse ResetDataMonitoringSchedules(ResetDataMonitorSchedulesRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings), SchedulerServiceOperation.ResetDataMonitorSchedules);

            List<string> scheduleIds = new System.Collections.Generic.List<string>();
            scheduleIds.AddRange(request.scheduleIds);
            B360Database.SchedulerDb.ResetScheduleNextRunDate(scheduleIds);
            return new SchedulerServiceResponse { success = true };
        }

        /// <summary>
        /// Returns data-monitoring statuses for one month, with month and year passed through as
        /// unparsed strings.
        /// </summary>
        public static GetDataMonitorStatusResponse GetDataMonitorStatus(string environmentId, string month, string year)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitorStatus);

            var statuses = B360Database.SchedulerDb.GetDataMonitorStatus(environmentId, month, year);
            return new GetDataMonitorStatusResponse { statuses = statuses, success = true };
        }

        /// <summary>
        /// Returns data-monitoring statuses for a single day, with the date parts passed through
        /// unparsed.
        /// </summary>
        public static GetDataMonitorStatusByDayResponse GetDataMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitorStatusByDay);

            var dataMonitorStatusesByDay = B360Database.SchedulerDb.GetDataMonitorStatusByDay(environmentId, day, month, year);
            return new GetDataMonitorStatusByDayResponse { statuses = dataMonitorStatusesByDay, success = true };
        }

        public static GetConsolidatedDataMonitorResponse GetConsolidatedDataMonitorResults(GetConsolidatedDataMonitorRequest getConsolidatedDataMonitorRequest)
        {
            // Unlike the other operations, the environment comes from the request context's id
            // through null-conditional access. A missing context or settings therefore hands null
            // to EnrichBizTalkEnvironmentSetting instead of throwing on this line, and the query
            // below uses the enriched settings' id.
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(getConsolidatedDataMonitorRequest.context?.environmentSettings?.id);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.GetConsolidatedDataMonitorResults);

            // The from and to values go through Convert.ToDateTime before the range query, along
            // with the request's data-monitoring filters.
            var dataMonitorStatusesByDateRange = B360Database.SchedulerDb.GetConsoliatedDataMonitorStatusesByDateRange(environmentSettings.id, getConsolidatedDataMonitorRequest.dataMonitoringFilters, Convert.ToDateTime(getConsolidatedDataMonitorRequest.fromDateTime), Convert.ToDateTime(getConsolidatedDataMonitorRequest.toDateTime));

            return new GetConsolidatedDataMonitorResponse { dataMonitorStatuses = dataMonitorStatusesByDateRange, success = true };
        }

        /// <summary>
        /// Returns data-monitoring execution results for the given activity id within the
        /// environment.
        /// </summary>
        public static GetDataMonitorExecutionResultResponse GetDataMonitorExecutionResult(string environmentId, int activity)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitorExecutionResult);

            var dataMonitorResults = B360Database.SchedulerDb.GetDataMonitorExecutionResult(environmentId, activity);
            return new GetDataMonitorExecutionResultResponse { results = dataMonitorResults, success = true };
        }

        /// <summary>
        /// Prepares one archived file for download. CreateDirectory supplies the local zip path
        /// and, through its out parameter, the web link. SaveArchiveFileToDisk writes to the local
        /// path, and the response returns only the link.
        /// </summary>
        public static DownloadArchiveFileResponse DownloadArchiveFile(string environmentId, string taskActionId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.DownloadArchiveFile);

            string downloadFolder;
            string downloadFolderForHtml = CreateDirectory(taskActionId, out downloadFolder);
            B360Database.SchedulerDb.SaveArchiveFileToDisk(taskActionId, downloadFolderForHtml);
            return new DownloadArchiveFileResponse { success = true, downloadLink = downloadFolder };
        }

        /// <summary>
        /// Writes all instances of one data-monitoring activity into a folder under the configured
        /// server download path and returns that folder path rather than a web link. Authorization
        /// uses the DownloadArchiveFile operation value, the same one as single archive downloads.
        /// </summary>
        public static DownloadArchiveFileResponse DownloadAllInstances(string environmentId, int activityID)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.DownloadArchiveFile);

            DataMonitorTaskData dataMonitorTaskBasicInfo = B360Database.SchedulerDb.GetDataMonitorTaskBasicInfo(activityID);

            string warningMessage = "Server download location is not configured";
            string serverDownloadLocation = B360Database.AdminDb.GetServerDownloadPath();
            // A blank or whitespace-only configured path returns success with a warning and writes
            // no files; the returned link is that blank value.
            if (string.IsNullOrEmpty(serverDownloadLocation.Trim()))
            {
                return new DownloadArchiveFileResponse { success = true, warnings = new BaseWarnings { ErrorsWarningsHelper.CreateWarning(warningMessage) }, downloadLink = serverDownloadLocation };
            }
            // The folder path is root, environment name, alarm id and task name joined with
            // backslashes, with spaces removed from the environment name and alarm id only. For
            // example, Prod Env, Alarm 1 and Daily give root\ProdEnv\Alarm1\Daily.
            string environmentDownloadLocation = serverDownloadLocation + "\\" + environmentSettings.name.Replace(" ", "") + "\\" + dataMonitorTaskBasicInfo.alarmId.Replace(" ", "") + "\\" + dataMonitorTaskBasicInfo.name;
            // The root is normalized and given exactly one trailing separator so the prefix test
            // below compares whole folder names. For a root Dl, a target under Dl2 does not start
            // with Dl\ and is rejected.
            string fullServerDownloadLocation = System.IO.Path.GetFullPath(serverDownloadLocation).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // A target that resolves outside the root, for example through a task name containing
            // ..\.., throws before any directory is created.
            if (!System.IO.Path.GetFullPath(environmentDownloadLocation).StartsWith(fullServerDownloadLocation, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Invalid data monitor task name");
            }

            if (!System.IO.Directory.Exists(environmentDownloadLocation))
            {
                System.IO.Directory.CreateDirectory(environmentDownloadLocation);
            }

            // The activity id is converted to a string and passed with the folder that was just
            // made to exist.
            B360Database.SchedulerDb.SaveActivityInstancesFileToDisk(Convert.ToString(activityID), environmentDownloadLocation);
            return new DownloadArchiveFileResponse { success = true, downloadLink = environmentDownloadLocation };
        }

        /// <summary>
        /// Builds the zip path for a task action under the application's Download\ServiceInstances
        /// folder, ensures that folder exists and removes any earlier zip of the same name. It
        /// returns the local path and gives the web link through downloadUrl.
        /// </summary>
        private static string CreateDirectory(string taskActionId, out string downloadUrl)
        {
            string virtualDirectory = HttpRuntime.AppDomainAppPath;
            string directory = string.Format("{0}\\Download\\ServiceInstances\\",
                virtualDirectory);

            string downloadFolderForHtml = string.Format("{0}\\Download\\ServiceInstances\\{1}.zip",
                virtualDirectory, taskActionId);

            string fullDirectory = System.IO.Path.GetFullPath(directory);
            string fullDownloadFile = System.IO.Path.GetFullPath(downloadFolderForHtml);
            // Both paths are resolved with GetFullPath, and the zip must lie directly inside the
            // folder. The first test rejects an id that climbs out with ..; the second rejects one
            // naming a subfolder, since sub\42 yields ServiceInstances\sub\42.zip, whose parent is
            // not the folder.
            if (!fullDownloadFile.StartsWith(fullDirectory, StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(System.IO.Path.GetDirectoryName(fullDownloadFile) + System.IO.Path.DirectorySeparatorChar, fullDirectory, StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Invalid task action id");
            }

            if (!System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.CreateDirectory(directory);
            }

            // Deleting an existing zip of the same name means the archive saved afterwards starts
            // from no file.
            if (System.IO.File.Exists(downloadFolderForHtml))
            {
                System.IO.File.Delete(downloadFolderForHtml);
            }

            downloadUrl = string.Empty;
            // The link stays empty when there is no current WCF web operation context, so callers
            // outside an incoming web request get only the local path's file written.
            if (System.ServiceModel.Web.WebOperationContext.Current != null)
            {
                string baseUrl = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.UriTemplateMatch
                    .BaseUri.AbsoluteUri;
                // Removing the service segment leaves the application base. The link becomes that
                // base plus Download/ServiceInstances/{id}.zip, matching the local folder layout.
                baseUrl = baseUrl.Replace("Services.REST/SchedulerService.svc", "");
                downloadUrl = string.Format("{0}Download/ServiceInstances/{1}.zip", baseUrl, taskActionId);
            }
            return downloadFolderForHtml;
        }

        /// <summary>
        /// Returns data-monitoring statistics for the environment; environmentId must parse as a
        /// GUID after authorization succeeds.
        /// </summary>
        public static GetDataMonitoringStatisticsResponse GetDataMonitoringStatistics(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), SchedulerServiceOperation.GetDataMonitoringStatistics);

            DataMonitoringStatistics dataMonitoringStatistics = B360Database.SchedulerDb.GetDataMonitoringStatistics(new Guid(environmentId));
            return new GetDataMonitoringStatisticsResponse { success = true, statistics = dataMonitoringStatistics };
        }

        /// <summary>
        /// Builds a fixed example Schedule by mapping a hard-coded ScheduleData through
        /// SchedulerMapper; it reads no database and runs no authorization check.
        /// </summary>
        public static Schedule GetSampleSchedule()
        {
            Schedule sampleSchedule = SchedulerMapper.MapScheduleData(new ScheduleData
            {
                activeEndDate = 30052015,
                activeStartDate = 01012014,
                activeStartTime = 090000,
                activeEndTime = 17000,
                environmentId = "C5399FE1-F505-4782-8508-EC4969C5F054",
                frequencyInterval = 1,
                frequencySubDayType = 8, // Hour,
                frequencyRecurrenceFactor = 0,
                frequencyRelativeInterval = 0,
                frequencyType = 4,
                id = 1,
                name = "SampleSchedule",
                summary = "Occurs every hour from 9 to 17"
            });

            return sampleSchedule;
        }
    }
}
