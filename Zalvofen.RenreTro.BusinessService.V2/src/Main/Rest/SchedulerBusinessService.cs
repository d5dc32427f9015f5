/*
 * Exposes scheduled process monitors and data monitors to REST callers as static methods that
 * share no fields. Each public method except GetSampleSchedule first resolves environment settings
 * and checks authorization for its operation before touching SchedulerDb. SchedulerMapper converts
 * between stored data rows and API objects in both directions. Results are wrapped in response
 * objects with success set to true, and failures leave as exceptions rather than as a false flag.
 * The download methods write files to disk and return either a URL or a server folder path, and
 * CreateDirectory must run before the archive is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// Usage of this service is tied to the RenreTro license provider through the component model
    /// licensing attribute.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class SchedulerBusinessService
    {
        /// <summary>
        /// Returns one process monitor schedule together with its task and alarm name. Environment
        /// resolution and the authorization check run before any parsing or database access, so an
        /// unauthorized caller never reaches the lookup.
        /// </summary>
        public static GetProcessMonitorScheduleResponse GetProcessMonitorSchedule(string environmentId, string scheduleId)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetProcessMonitorSchedule);
            // int.Parse runs before the database call, so a non-numeric or out-of-range scheduleId
            // throws before any query is made.
            ScheduleData scheduleData = SchedulerDb.GetScheduleData(int.Parse(scheduleId));
            // A returned id of 0 is treated as "no such schedule", so the task and alarm lookups
            // below only run for a schedule that exists.
            if (scheduleData.id == 0)
                throw new Exception("ScheduleId does not exist");
            Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);
            // The task is looked up by the schedule's id, and the alarm name is then resolved from
            // that task's alarmId.
            ProcessMonitorTaskData taskData = SchedulerDb.GetProcessMonitorTask(scheduleData.id);
            string alarmName = SchedulerDb.GetAlarmName(taskData.alarmId);
            ProcessMonitorTask task = SchedulerMapper.MapProcessMonitorTaskData(taskData);
            ProcessMonitorSchedule result = new ProcessMonitorSchedule { task = task, schedule = schedule, alarmName = alarmName };

            GetProcessMonitorScheduleResponse response = new GetProcessMonitorScheduleResponse { processMonitorSchedule = result, success = true };
            return response;
        }

        /// <summary>
        /// Lists the basic info of the environment's process monitor schedules. The Guid
        /// constructor throws a FormatException if environmentId is not a GUID, and this happens
        /// only after the authorization check has passed.
        /// </summary>
        public static GetProcessMonitorScheduleListResponse GetProcessMonitorScheduleList(string environmentId)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetProcessMonitorScheduleList);

            GetProcessMonitorScheduleListResponse response = new GetProcessMonitorScheduleListResponse
            {
                scheduleBasicInfoList = SchedulerDb.GetScheduleBasicInfoList(new Guid(environmentId)),
                success = true
            };
            return response;
        }

        /// <summary>
        /// Creates, deletes or modifies one process monitor schedule in one call. It maps the
        /// request to data rows, applies the requested operation, and for create and modify reads
        /// the stored rows back so the caller sees what was actually saved.
        /// </summary>
        public static ManageProcessMonitorScheduleResponse ManageProcessMonitorSchedule(ManageProcessMonitorScheduleRequest request)
        {
            // Settings come from the request context object here, while environmentId further down
            // is read straight from that same context, not from the enriched settings.
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.ManageProcessMonitorSchedule);
            ProcessMonitorSchedule processMonitorSchedule = request.processMonitorSchedule;
            Schedule schedule = processMonitorSchedule.schedule;
            ProcessMonitorTask processMonitorTask = processMonitorSchedule.task;
            string alarmName = processMonitorSchedule.alarmName;
            string environmentId = request.context.environmentSettings.id;
            // Both rows are mapped before the operation is known, so a delete still needs a
            // schedule object in the request in order to supply the id.
            ScheduleData scheduleData = SchedulerMapper.MapSchedule(schedule, environmentId);
            ProcessMonitorTaskData taskData = SchedulerMapper.MapProcesssMonitorTask(processMonitorTask, alarmName, environmentId);
            string executingUser = IdentityHelper.GetExecutingUser();
            string domain = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            // Joins the parsed parts as domain and user separated by a backslash; domain D and
            // user U give "D\U". Only the create path uses this value.
            string userWithDomain = $"{domain}\\{userName}";
            // Any operation value other than these three changes nothing in the database, and the
            // request's schedule is returned unchanged.
            switch (request.operation)
            {
                case ScheduleOperation.Create:
                    // InsertData returns the new schedule id. Storing it on scheduleData is what
                    // lets the read-back below find the new row.
                    int scheduleId = SchedulerDb.InsertData(userWithDomain, scheduleData, taskData);
                    scheduleData.id = scheduleId;
                    break;
                case ScheduleOperation.Delete:
                    // Delete removes everything tied to the schedule id. Nothing is read back
                    // afterwards, so the response echoes the schedule sent in the request.
                    SchedulerDb.DeleteAllDataAssociatedWithSchedule(scheduleData.id);
                    processMonitorSchedule = request.processMonitorSchedule;
                    break;
                case ScheduleOperation.Modify:
                    // The stored task is loaded by schedule id and its id is copied onto the
                    // mapped task, so the update is aimed at the existing task row whatever id the
                    // request carried.
                    ProcessMonitorTaskData taskOfSchedule = SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                    taskData.id = taskOfSchedule.id;
                    SchedulerDb.UpdateData(scheduleData, taskData);
                    break;
            }
            // Create and modify reload both rows by id and map them again, so the response
            // reflects database state rather than the request.
            if (request.operation == ScheduleOperation.Modify || request.operation == ScheduleOperation.Create)
            {
                scheduleData = SchedulerDb.GetScheduleData(scheduleData.id);
                schedule = SchedulerMapper.MapScheduleData(scheduleData);

                taskData = SchedulerDb.GetProcessMonitorTask(scheduleData.id);
                processMonitorTask = SchedulerMapper.MapProcessMonitorTaskData(taskData);
                // The alarm name is copied from the request and not looked up again from the
                // stored task.
                processMonitorSchedule = new ProcessMonitorSchedule { task = processMonitorTask, schedule = schedule, alarmName = request.processMonitorSchedule.alarmName };
            }
            ManageProcessMonitorScheduleResponse response = new ManageProcessMonitorScheduleResponse
            {
                processMonitorSchedule = processMonitorSchedule,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Deletes several process monitor schedules by their string ids and reports success. No
        /// per-id result is returned.
        /// </summary>
        public static SchedulerServiceResponse DeleteMultipleProcessMonitorSchedules(DeleteMultipleProcessMonitorSchedulesRequest request)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.DeleteMultipleProcessMonitorSchedules);

            List<string> scheduleIds = new List<string>();
            // The ids are copied into a new list before the call. A null scheduleIds makes
            // AddRange throw an ArgumentNullException.
            scheduleIds.AddRange(request.scheduleIds);
            SchedulerDb.DeleteAllDataAssociatedWithMultipleSchedulesForProcessMonitoring(scheduleIds);
            SchedulerServiceResponse response = new SchedulerServiceResponse
            {
                success = true
            };
            return response;
        }

        /// <summary>
        /// Month and year are passed on as strings without parsing; any validation or conversion
        /// happens in SchedulerDb.
        /// </summary>
        public static GetProcessMonitorStatusResponse GetProcessMonitorStatus(string environmentId, string month, string year)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetProcessMonitorStatus);
            ProcessMonitorStatuses status = SchedulerDb.GetProcessMonitorStatus(environmentId, month, year);
            GetProcessMonitorStatusResponse response = new GetProcessMonitorStatusResponse
            {
                statuses = status,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Same pattern as the monthly status query, narrowed to a single day given as day, month
        /// and year strings.
        /// </summary>
        public static GetProcessMonitorStatusByDayResponse GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetProcessMonitorStatusByDay);
            ProcessMonitorStatusesByDay status = SchedulerDb.GetProcessMonitorStatusByDay(environmentId, day, month, year);
            GetProcessMonitorStatusByDayResponse response = new GetProcessMonitorStatusByDayResponse
            {
                statuses = status,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Fetches process monitor execution results for the given activity number within the
        /// environment.
        /// </summary>
        public static GetProcessMonitorExecutionResultResponse GetProcessMonitorExecutionResult(string environmentId, int activity)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetProcessMonitorExecutionResults);
            ProcessMonitorResults results = SchedulerDb.GetProcessMonitorExecutionResult(environmentId, activity);
            GetProcessMonitorExecutionResultResponse response = new GetProcessMonitorExecutionResultResponse
            {
                results = results,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Data monitor counterpart of GetProcessMonitorSchedule. It has the same parse, not-found
        /// check on id 0, and task and alarm lookups, but reads a data monitor task.
        /// </summary>
        public static GetDataMonitorScheduleResponse GetDataMonitorSchedule(string environmentId, string scheduleId)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitorSchedule);
            ScheduleData scheduleData = SchedulerDb.GetScheduleData(int.Parse(scheduleId));
            if (scheduleData.id == 0)
                throw new Exception("ScheduleId does not exist");
            Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);
            DataMonitorTaskData taskData = SchedulerDb.GetDataMonitorTask(scheduleData.id);
            DataMonitorTask task = SchedulerMapper.MapDataMonitorTaskData(taskData);
            string alarmName = SchedulerDb.GetAlarmName(taskData.alarmId);
            DataMonitorSchedule dataMonitorScheduleResult = new DataMonitorSchedule { task = task, schedule = schedule, alarmName = alarmName };

            GetDataMonitorScheduleResponse response = new GetDataMonitorScheduleResponse { success = true, dataMonitorSchedule = dataMonitorScheduleResult };
            return response;
        }

        /// <summary>
        /// queryType is passed to the overload of GetScheduleBasicInfoList that takes a query type,
        /// which chooses which data monitor schedules are listed.
        /// </summary>
        public static GetDataMonitorScheduleListResponse GetDataMonitorScheduleList(string environmentId, DataMonitorQueryType queryType)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitorScheduleList);

            GetDataMonitorScheduleListResponse response = new GetDataMonitorScheduleListResponse
            {
                scheduleBasicInfoList = SchedulerDb.GetScheduleBasicInfoList(new Guid(environmentId), queryType),
                success = true
            };
            return response;
        }

        /// <summary>
        /// Data monitor counterpart of ManageProcessMonitorSchedule, with the same create, delete,
        /// modify and read-back flow. It adds a custom validation of the submitted task.
        /// </summary>
        public static ManageDataMonitorScheduleResponse ManageDataMonitorSchedule(ManageDataMonitorScheduleRequest request)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.ManageDataMonitorSchedule);
            DataMonitorSchedule dataMonitorSchedule = request.dataMonitorSchedule;
            // The task gets a further check against the environment and operation here. This runs
            // before any mapping or database write, so a rejected task changes nothing.
            ApiSecurityHelper.CustomApiValidation(environmentSettings, SchedulerServiceOperation.ManageDataMonitorSchedule, dataMonitorSchedule.task);
            Schedule schedule = dataMonitorSchedule.schedule;
            DataMonitorTask dataMonitorTask = dataMonitorSchedule.task;
            string alarmName = dataMonitorSchedule.alarmName;
            string environmentId = request.context.environmentSettings.id;
            ScheduleData scheduleData = SchedulerMapper.MapSchedule(schedule, environmentId);
            DataMonitorTaskData taskData = SchedulerMapper.MapDataMonitorTask(dataMonitorTask, alarmName, environmentId);
            string executingUser = IdentityHelper.GetExecutingUser();
            string domain = IdentityHelper.GetDomainName(executingUser);
            string userName = IdentityHelper.GetUserName(executingUser);
            string userWithDomain = $"{domain}\\{userName}";
            switch (request.operation)
            {
                case ScheduleOperation.Create:
                    int scheduleId = SchedulerDb.InsertData(userWithDomain, scheduleData, taskData);
                    scheduleData.id = scheduleId;
                    break;
                case ScheduleOperation.Delete:
                    SchedulerDb.DeleteAllDataAssociatedWithSchedule(scheduleData.id);
                    dataMonitorSchedule = request.dataMonitorSchedule;
                    break;
                case ScheduleOperation.Modify:
                    // As in the process monitor flow, the stored task's id replaces the mapped one
                    // so UpdateData modifies the existing task row.
                    DataMonitorTaskData taskOfSchedule = SchedulerDb.GetDataMonitorTask(scheduleData.id);
                    taskData.id = taskOfSchedule.id;
                    SchedulerDb.UpdateData(scheduleData, taskData);
                    break;
            }
            if (request.operation == ScheduleOperation.Modify || request.operation == ScheduleOperation.Create)
            {
                scheduleData = SchedulerDb.GetScheduleData(scheduleData.id);
                schedule = SchedulerMapper.MapScheduleData(scheduleData);

                taskData = SchedulerDb.GetDataMonitorTask(scheduleData.id);
                DataMonitorTask task = SchedulerMapper.MapDataMonitorTaskData(taskData);

                // alarmName is the value taken from the request earlier and is not read from the
                // database.
                dataMonitorSchedule = new DataMonitorSchedule { task = task, schedule = schedule, alarmName = alarmName };
            }
            ManageDataMonitorScheduleResponse response = new ManageDataMonitorScheduleResponse
            {
                dataMonitorSchedule = dataMonitorSchedule,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Deletes several data monitor schedules by their string ids, copying them into a list
        /// first just as the process monitor version does.
        /// </summary>
        public static SchedulerServiceResponse DeleteMultipleDataMonitorSchedules(DeleteMultipleDataMonitorSchedulesRequest request)
        {
            BizTalkEnvironmentSetting environmentSettings = RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, SchedulerServiceOperation.DeleteMultipleDataMonitorSchedules);

            List<string> scheduleIds = new List<string>();
            scheduleIds.AddRange(request.scheduleIds);
            SchedulerDb.DeleteAllDataAssociatedWithMultipleSchedulesForDataMonitoring(scheduleIds);
            SchedulerServiceResponse response = new SchedulerServiceResponse
            {
                success = true
            };
            return response;
        }

        /// <summary>
        /// Monthly data monitor statuses for the environment, with month and year forwarded as
        /// strings.
        /// </summary>
        public static GetDataMonitorStatusResponse GetDataMonitorStatus(string environmentId, string month, string year)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitorStatus);
            DataMonitorStatuses status = SchedulerDb.GetDataMonitorStatus(environmentId, month, year);
            GetDataMonitorStatusResponse response = new GetDataMonitorStatusResponse
            {
                statuses = status,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Daily data monitor statuses, with day, month and year forwarded as strings.
        /// </summary>
        public static GetDataMonitorStatusByDayResponse GetDataMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitorStatusByDay);
            DataMonitorStatusesByDay status = SchedulerDb.GetDataMonitorStatusByDay(environmentId, day, month, year);
            GetDataMonitorStatusByDayResponse response = new GetDataMonitorStatusByDayResponse
            {
                statuses = status,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Data monitor execution results for one activity in the environment.
        /// </summary>
        public static GetDataMonitorExecutionResultResponse GetDataMonitorExecutionResult(string environmentId, int activity)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitorExecutionResults);
            DataMonitorResults results = SchedulerDb.GetDataMonitorExecutionResult(environmentId, activity);
            GetDataMonitorExecutionResultResponse response = new GetDataMonitorExecutionResultResponse
            {
                results = results,
                success = true
            };
            return response;
        }

        /// <summary>
        /// Writes the archive for a task action to a zip under the application's download folder
        /// and returns a URL to it. The URL is empty when there is no web operation context.
        /// </summary>
        public static DownloadArchiveFileResponse DownloadArchiveFile(string environmentId, string taskActionId)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.DownloadArchiveFile);
            string downloadUrl;
            // CreateDirectory has to run first. It checks the path, makes sure the folder exists
            // and deletes any old zip, so SaveArchiveFileToDisk writes a fresh file.
            string zipFilePath = CreateDirectory(taskActionId, out downloadUrl);
            SchedulerDb.SaveArchiveFileToDisk(taskActionId, zipFilePath);
            DownloadArchiveFileResponse response = new DownloadArchiveFileResponse
            {
                success = true,
                downloadLink = downloadUrl
            };
            return response;
        }

        /// <summary>
        /// Writes all instances of a data monitor activity into a folder under the configured
        /// server download path and returns that folder path as downloadLink. Authorization uses
        /// the DownloadArchiveFile operation.
        /// </summary>
        public static DownloadArchiveFileResponse DownloadAllInstances(string environmentId, int activityID)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.DownloadArchiveFile);

            // The task's alarmId and name supply the last two folder levels of the target path.
            DataMonitorTaskData dataMonitorTaskData = SchedulerDb.GetDataMonitorTaskBasicInfo(activityID);
            var serverDownloadPathNotSetUp = "Server download location is not configured";
            var serverDownloadPath = AdminDb.GetServerDownloadPath();
            // A blank or whitespace-only configured path returns success with a warning and no
            // files written. The blank path itself is returned as downloadLink.
            if (string.IsNullOrEmpty(serverDownloadPath.Trim()))
            {
                return new DownloadArchiveFileResponse { success = true, warnings = new BaseWarnings { ErrorsWarningsHelper.CreateWarning(serverDownloadPathNotSetUp) }, downloadLink = serverDownloadPath };
            }
            // Builds base\environment\alarm\task, with spaces removed from the environment name
            // and alarmId but not from the task name. For example, base D:\Out, environment "Prod
            // Env", alarm "A 1" and task "Nightly" give D:\Out\ProdEnv\A1\Nightly.
            var downloadLink = serverDownloadPath + "\\" + environmentSetting.name.Replace(" ", "") + "\\" + dataMonitorTaskData.alarmId.Replace(" ", "") + "\\" + dataMonitorTaskData.name;
            // GetFullPath resolves ".." segments, so a task name that climbs out of the base fails
            // this prefix test and throws before any folder is created. The trailing backslash
            // stops a sibling such as D:\Output from matching D:\Out. The comparison ignores case.
            if (!Path.GetFullPath(downloadLink).StartsWith(Path.GetFullPath(serverDownloadPath + "\\"), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid data monitor task location", nameof(activityID));
            }
            if (!Directory.Exists(downloadLink))
            {
                Directory.CreateDirectory(downloadLink);
            }

            // The activity id is converted back to a string for the save call, and the instance
            // files are written into the folder just created.
            SchedulerDb.SaveActivityInstancesFileToDisk(Convert.ToString(activityID), downloadLink);
            DownloadArchiveFileResponse response = new DownloadArchiveFileResponse
            {
                success = true,
                downloadLink = downloadLink
            };
            return response;
        }

        /// <summary>
        /// Works out the zip path for a task action under the app's Download\ServiceInstances
        /// folder, prepares the folder, and sets downloadUrl to the matching web address. It
        /// returns the disk path.
        /// </summary>
        private static string CreateDirectory(string taskActionId, out string downloadUrl)
        {
            string appPath = System.Web.HttpRuntime.AppDomainAppPath;
            string downloadDir = $"{appPath}\\Download\\ServiceInstances\\";
            // For taskActionId 42 this is <app root>\Download\ServiceInstances\42.zip.
            string zipFilePath = $"{appPath}\\Download\\ServiceInstances\\{taskActionId}.zip";
            string fullDownloadDir = Path.GetFullPath(downloadDir);
            // Both paths are fully resolved before the prefix test. downloadDir ends in a
            // backslash, so an id containing ".." that resolves outside ServiceInstances throws.
            // The comparison ignores case.
            if (!Path.GetFullPath(zipFilePath).StartsWith(fullDownloadDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid task action id", nameof(taskActionId));
            }
            if (!Directory.Exists(downloadDir))
            {
                Directory.CreateDirectory(downloadDir);
            }
            // A zip left over from an earlier request is deleted before the archive is written
            // again.
            if (File.Exists(zipFilePath))
            {
                File.Delete(zipFilePath);
            }

            // downloadUrl stays empty when the method runs outside a WCF web request, because
            // WebOperationContext.Current is then null.
            downloadUrl = string.Empty;
            if (WebOperationContext.Current != null)
            {
                string baseUrl = WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri;
                // Removing the service segment from the request's base URI leaves the site root.
                // Download/ServiceInstances/<id>.zip is appended to it, mirroring the folder
                // layout on disk under the app root.
                baseUrl = baseUrl.Replace("Services.REST/SchedulerService.svc", "");
                downloadUrl = $"{baseUrl}Download/ServiceInstances/{taskActionId}.zip";
            }
            return zipFilePath;
        }

        /// <summary>
        /// Returns aggregated data monitoring statistics for the environment. A non-GUID
        /// environmentId throws when the Guid is constructed.
        /// </summary>
        public static GetDataMonitoringStatisticsResponse GetDataMonitoringStatistics(string environmentId)
        {
            BizTalkEnvironmentSetting environmentSetting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSetting, SchedulerServiceOperation.GetDataMonitoringStatistics);
            DataMonitoringStatistics statistics = SchedulerDb.GetDataMonitoringStatistics(new Guid(environmentId));
            GetDataMonitoringStatisticsResponse response = new GetDataMonitoringStatisticsResponse
            {
                success = true,
                statistics = statistics
            };
            return response;
        }

        /// <summary>
        /// Builds a fixed ScheduleData in memory and maps it to a Schedule. It makes no
        /// authorization call and no database access, so its output never depends on stored data.
        /// </summary>
        public static Schedule GetSampleSchedule()
        {
            ScheduleData scheduleData = new ScheduleData
            {
                activeEndDate = 30052015,
                activeStartDate = 01012014,
                activeStartTime = 090000,
                activeEndTime = 17000,
                environmentId = "C5399FE1-F505-4782-8508-EC4969C5F054",
                frequencyInterval = 1,
                frequencySubDayType = 8,
                frequencyRecurrenceFactor = 0,
                frequencyRelativeInterval = 0,
                frequencyType = 4,
                id = 1,
                name = "SampleSchedule",
                summary = "Occurs every hour from 9 to 17"
            };
            // The sample goes through the same mapper as stored rows, so the returned object has
            // the same shape as the one GetProcessMonitorSchedule returns.
            Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

            return schedule;
        }
    }
}
