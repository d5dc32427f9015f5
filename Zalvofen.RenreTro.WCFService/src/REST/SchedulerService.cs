/*
 * Exposes scheduler operations for process monitoring and data monitoring as a WCF service. Each
 * operation forwards its arguments unchanged to the static SchedulerBusinessService and returns
 * that result, running the call inside an impersonation scope obtained from IdentityHelper. Any
 * exception, including one raised while getting or applying the identity, becomes a response with
 * success set to false and errors built by ExceptionHelper.CreateBaseErrors, so callers see
 * failures as data rather than faults. The class holds no state of its own. A separate group of
 * sample methods builds filled-in request objects that show the expected request shape, and these
 * let exceptions reach the caller.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.Diagnostics;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.WCFContracts;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// The ServiceBehaviorAttribute Namespace sets the XML namespace used in the service's
    /// generated metadata. AspNetCompatibilityRequirements with Allowed lets the host run the
    /// service with ASP.NET compatibility mode either on or off.
    /// </summary>
    [ServiceBehaviorAttribute(Namespace = "http://services.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SchedulerService : ISchedulerService
    {
        #region ProcessMonitor
        /// <summary>
        /// Fetches one process monitor schedule by environment id and schedule id. Both ids are
        /// strings passed through untouched, so a bad or unknown id can only fail in the business
        /// layer, and that failure comes back through the catch below.
        /// </summary>
        public GetProcessMonitorScheduleResponse GetProcessMonitorSchedule(string environmentId, string scheduleId)
        {
            try
            {
                // The object returned by Impersonate is disposed when the using block ends. The
                // business call therefore runs under the obtained identity, and the earlier
                // identity is restored before the method returns, whether it leaves by the return
                // statement or by an exception. Every forwarding operation below repeats this
                // pattern.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetProcessMonitorSchedule(environmentId, scheduleId);
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the using block, so the impersonation has already been
                // reverted by the time the error response is built. Only success and errors are
                // set, and every other member of the response keeps its default value.
                return new GetProcessMonitorScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Returns all process monitor schedules for one environment, with the same impersonation
        /// and error-to-response handling as the single-schedule lookup above.
        /// </summary>
        public GetProcessMonitorScheduleListResponse GetProcessMonitorScheduleList(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetProcessMonitorScheduleList(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetProcessMonitorScheduleListResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To manage the process monitor schedule
        /// </summary>
        /// <param name="request">Request should contain process monitor schedule information, <see cref="ManageProcessMonitorScheduleRequest"/></param>
        public ManageProcessMonitorScheduleResponse ManageProcessMonitorSchedule(ManageProcessMonitorScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request is forwarded, including its operation and context. This
                    // layer does not act on the operation field, so what Add or any other
                    // operation does is decided by the business layer.
                    return SchedulerBusinessService.ManageProcessMonitorSchedule(request);
                }
            }
            catch (Exception ex)
            {
                return new ManageProcessMonitorScheduleResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Deletes several process monitor schedules in one call, with the ids carried inside the
        /// request. It returns the shared SchedulerServiceResponse type, which the data monitor
        /// delete and reset operations also use.
        /// </summary>
        public SchedulerServiceResponse DeleteMultipleProcessMonitorSchedules(DeleteMultipleProcessMonitorSchedulesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.DeleteMultipleProcessMonitorSchedules(request);
                }
            }
            catch (Exception ex)
            {
                return new SchedulerServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To get the process monitoring status for the month.
        /// </summary>
        public GetProcessMonitorStatusResponse GetProcessMonitorStatus(string environmentId, string month, string year)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Month and year arrive as strings and are not parsed here. A value the
                    // business layer cannot read fails there and comes back as an unsuccessful
                    // response rather than a fault.
                    return SchedulerBusinessService.GetProcessMonitorStatus(environmentId, month, year);
                }
            }
            catch (Exception ex)
            {
                return new GetProcessMonitorStatusResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To get the process monitoring status for the day
        /// </summary>
        public GetProcessMonitorStatusByDayResponse GetProcessMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Works like the monthly status query with an added day string. All three date
                    // parts are forwarded exactly as given.
                    return SchedulerBusinessService.GetProcessMonitorStatusByDay(environmentId, day, month, year);
                }
            }
            catch (Exception ex)
            {
                return new GetProcessMonitorStatusByDayResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
       
        /// <summary>
        /// Takes the activity as an int rather than a string id. It is passed on without range
        /// checks, so zero or negative values reach the business layer unchanged.
        /// </summary>
        public GetProcessMonitorExecutionResultResponse GetProcessMonitorExecutionResult(string environmentId, int activity)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetProcessMonitorExecutionResult(environmentId, activity);
                }
            }
            catch (Exception ex)
            {
                return new GetProcessMonitorExecutionResultResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        #endregion

        #region DataMonitor
        /// <summary>
        /// To retrieve the DataMonitor Schedule from the database.
        /// </summary>
        public GetDataMonitorScheduleResponse GetDataMonitorSchedule(string environmentId, string scheduleId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetDataMonitorSchedule(environmentId, scheduleId);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitorScheduleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To get the list of DataMonitor schedules from the database
        /// </summary>
        /// <param name="queryType">context - Select for which type of data monitoring the schedules are required</param>
        public GetDataMonitorScheduleListResponse GetDataMonitorScheduleList(string environmentId, DataMonitorQueryType queryType)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // This method does no filtering of its own. queryType is forwarded unchanged
                    // to choose the kind of data monitoring schedules.
                    return SchedulerBusinessService.GetDataMonitorScheduleList(environmentId, queryType);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitorScheduleListResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To manage the data monitor schedule
        /// </summary>
        /// <param name="request">Request should contain data monitor schedule information, <see cref="ManageDataMonitorScheduleRequest"/></param>
        public ManageDataMonitorScheduleResponse ManageDataMonitorSchedule(ManageDataMonitorScheduleRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Mirrors ManageProcessMonitorSchedule: the whole request, including its
                    // operation, is passed on, and any exception becomes a failed
                    // ManageDataMonitorScheduleResponse.
                    return SchedulerBusinessService.ManageDataMonitorSchedule(request);
                }
            }
            catch (Exception ex)
            {
                return new ManageDataMonitorScheduleResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        public SchedulerServiceResponse DeleteMultipleDataMonitorSchedules(DeleteMultipleDataMonitorSchedulesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The ids to delete travel inside the request object. A failure at any point
                    // yields a SchedulerServiceResponse with success false.
                    return SchedulerBusinessService.DeleteMultipleDataMonitorSchedules(request);
                }
            }
            catch (Exception ex)
            {
                return new SchedulerServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Forwards a reset request for data monitoring schedules. Like the delete operations, it
        /// answers with the generic SchedulerServiceResponse on both the success and failure paths.
        /// </summary>
        public SchedulerServiceResponse ResetDataMonitoringSchedules(ResetDataMonitorSchedulesRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.ResetDataMonitoringSchedules(request);
                }
            }
            catch (Exception ex)
            {
                return new SchedulerServiceResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To get the data monitoring status.
        /// </summary>
        public GetDataMonitorStatusResponse GetDataMonitorStatus(string environmentId, string month, string year)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Month and year are forwarded as strings, as in the process monitor status
                    // query.
                    return SchedulerBusinessService.GetDataMonitorStatus(environmentId, month, year);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitorStatusResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// To get the data monitoring status for the day
        /// </summary>
        public GetDataMonitorStatusByDayResponse GetDataMonitorStatusByDay(string environmentId, string day, string month, string year)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetDataMonitorStatusByDay(environmentId, day, month, year);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitorStatusByDayResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Unlike the other queries, this one takes a single request object instead of separate id
        /// arguments, and forwards that object whole.
        /// </summary>
        public GetConsolidatedDataMonitorResponse GetConsolidatedDataMonitorResults(GetConsolidatedDataMonitorRequest getConsolidatedDataMonitorRequest)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetConsolidatedDataMonitorResults(getConsolidatedDataMonitorRequest);
                }
            }
            catch (Exception ex)
            {
                return new GetConsolidatedDataMonitorResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Mirrors GetProcessMonitorExecutionResult for data monitoring, with the same int activity
        /// argument.
        /// </summary>
        public GetDataMonitorExecutionResultResponse GetDataMonitorExecutionResult(string environmentId, int activity)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetDataMonitorExecutionResult(environmentId, activity);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitorExecutionResultResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Looks up an archive by a string task action id. DownloadAllInstances below returns the
        /// same response type but uses an int activity id.
        /// </summary>
        public DownloadArchiveFileResponse DownloadArchiveFile(string environmentId, string taskActionId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.DownloadArchiveFile(environmentId, taskActionId);
                }
            }
            catch (Exception ex)
            {
                return new DownloadArchiveFileResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Download all instances related to data monitoring
        /// </summary>
        public DownloadArchiveFileResponse DownloadAllInstances(string environmentId, int activityId)
        {
            // A failure is reported in a DownloadArchiveFileResponse, the same type
            // DownloadArchiveFile uses, so callers of either can handle errors the same way.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.DownloadAllInstances(environmentId, activityId);
                }
            }
            catch (Exception ex)
            {
                return new DownloadArchiveFileResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        /// <summary>
        /// Takes only an environment id and returns statistics computed in the business layer.
        /// </summary>
        public GetDataMonitoringStatisticsResponse GetDataMonitoringStatistics(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return SchedulerBusinessService.GetDataMonitoringStatistics(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetDataMonitoringStatisticsResponse() { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
        #endregion

        #region Samples
        /// <summary>
        /// Builds the shared context for every sample request. The four caller-supplied strings
        /// fill the environment settings as given, and callerReference is fixed to SAMPLE_REFERENCE
        /// so every sample carries the same reference. Nothing is validated, so null arguments
        /// simply become null fields.
        /// </summary>
        private static BaseRequestContext GetSampleBaseRequestContext(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            BaseRequestContext context = new BaseRequestContext
            {
                environmentSettings = new BizTalkEnvironmentSetting
                {
                    id = environmentId,
                    mgmtDbName = mgmtDbName,
                    mgmtDbSqlInstanceName = mgmtDbSqlInstanceName,
                    name = name
                },
                callerReference = "SAMPLE_REFERENCE"
            };
            return context;
        }
        /// <summary>
        /// Returns a ready-made Add request for a process monitor schedule without sending it
        /// anywhere. Its type matches the parameter of ManageProcessMonitorSchedule, so a caller
        /// can use it as a template for that operation.
        /// </summary>
        public ManageProcessMonitorScheduleRequest ManageProcessMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);

                    // The sample task has a message count of 30 compared with GreaterThan. It
                    // lists two ports, each with a name, a port type and a file system path.
                    var processMonitorTask = new ProcessMonitorTask()
                    {
                        name = "Test Process Monitor",
                        messageCount = 30,
                        messageOperator = MinMessagesOperator.GreaterThan,
                        monitoringPorts = new ProcessMonitorPorts
                        {
                            new ProcessMonitorPort()
                            {
                                portName = "Simple.File.ReceiveLocation",
                                portType = ProcessMonitorPortType.OnRamp,
                                portUrl = @"C:\SELVETRO\Samples\FileDrops\In\"
                            },
                            new ProcessMonitorPort()
                            {
                                portName = "Simple.Messaging.File.Send",
                                portType = ProcessMonitorPortType.OnRamp,
                                portUrl = @"C:\SELVETRO\Samples\FileDrops\Out\"
                            }
                        }
                    };

                    // This is the only business-layer call in the method. The timing part of the
                    // sample comes from there, so its contents are not fixed in this class.
                    var schedule = SchedulerBusinessService.GetSampleSchedule();
                    var processMonitorSchedule = new ProcessMonitorSchedule()
                    {
                        alarmName = "Test Alarm",
                        task = processMonitorTask,
                        schedule = schedule
                    };

                    // The request is marked as an Add operation and carries the sample context
                    // built above.
                    return new ManageProcessMonitorScheduleRequest
                    {
                        operation = ScheduleOperation.Add,
                        processMonitorSchedule = processMonitorSchedule,
                        context = context
                    };
                }

            }
            catch (Exception)
            {
                // The bare throw rethrows the caught exception with its original stack trace.
                // Unlike the operations above, a sample method's failure therefore reaches the
                // caller as an exception, not as a response object.
                throw;
            }
        }
        /// <summary>
        /// Builds a delete request from six fixed schedule id strings and the sample context. It
        /// has no try block, so exceptions pass straight to the caller, the same outcome as the
        /// rethrowing samples.
        /// </summary>
        public DeleteMultipleProcessMonitorSchedulesRequest DeleteMultipleProcessMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            using (IdentityHelper.GetIdentity().Impersonate())
            {
                var context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);

                // The ids are literal strings. Nothing here checks whether schedules with these
                // ids exist; it only builds the request.
                return new DeleteMultipleProcessMonitorSchedulesRequest
                {
                    scheduleIds = new StringList
                    {
                        "2",
                        "4", 
                        "5",
                        "6",
                        "7",
                        "8"
                    },
                    context = context
                };
            }
        }
        /// <summary>
        /// Returns a ready-made Add request for a data monitor schedule, matching the parameter
        /// type of ManageDataMonitorSchedule. Like the process monitor sample, it calls no business
        /// method except GetSampleSchedule.
        /// </summary>
        public ManageDataMonitorScheduleRequest ManageDataMonitorScheduleRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    var context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);
                    // The collection holds one descriptor, which compares the string member Type
                    // with IsEqualTo against the value Error.
                    var filterCollection = new FilterDescriptorCollection
                    {
                       new FilterDescriptor
                        {
                            member = "Type",
                            memberType = FilterMemberType.String,
                            filterOperator = FilterOperator.IsEqualTo,
                            value = "Error"
                        },
                    };
                    // Descriptors are combined with And. Only one descriptor is present, so any
                    // descriptor added later would also have to match.
                    var compositeFilter = new CompositeFilter
                    {
                        compositeFilterLogicalOperator = CompositeFilterLogicalOperator.And,
                        filterDescriptorCollection = filterCollection
                    };

                    // This variable holds the DataMonitorTask that becomes the schedule's task
                    // below. The sample sets an error threshold of 20 and a warning threshold of
                    // 10, both compared with GreaterThan, picks the MessageBoxQuery type with a
                    // sub type string, and attaches the composite filter.
                    var dataMonitorSchedule = new DataMonitorTask()
                    {
                        name = "Test Process Monitor",
                        messageErrorCount = 20,
                        messageErrorOperator = MinMessagesOperator.GreaterThan,
                        messageWarningCount = 10,
                        messageWarningOperator = MinMessagesOperator.GreaterThan,
                        queryType = DataMonitorQueryType.MessageBoxQuery,
                        querySubType = "All Service Instance",
                        compositeFilter = compositeFilter
                    };

                    var schedule = SchedulerBusinessService.GetSampleSchedule();
                    // The variable named processMonitorSchedule holds a DataMonitorSchedule that
                    // joins the alarm name, the task above and the sample schedule.
                    var processMonitorSchedule = new DataMonitorSchedule()
                    {
                        alarmName = "Test Alarm",
                        task = dataMonitorSchedule,
                        schedule = schedule
                    };

                    return new ManageDataMonitorScheduleRequest
                    {
                        operation = ScheduleOperation.Add,
                        dataMonitorSchedule = processMonitorSchedule,
                        context = context
                    };
                }

            }
            catch (Exception)
            {
                // As in the process monitor sample, the exception is rethrown unchanged rather
                // than turned into a response.
                throw;
            }
        }
        /// <summary>
        /// Builds a data monitor delete request from the same six fixed id strings as the process
        /// monitor delete sample, with no try block around it.
        /// </summary>
        public DeleteMultipleDataMonitorSchedulesRequest DeleteMultipleDataMonitorSchedulesRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            using (IdentityHelper.GetIdentity().Impersonate())
            {
                var context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);

                return new DeleteMultipleDataMonitorSchedulesRequest
                {
                    scheduleIds = new StringList
                    {
                        "2",
                        "4", 
                        "5",
                        "6",
                        "7",
                        "8"
                    },
                    context = context
                };
            }
        }
        #endregion
    }
}
