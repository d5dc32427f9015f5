/*
 * Defines an enum that classifies whether, and which kind of, notification is needed, and a void
 * delegate type for generating notifications. The delegate receives one alarm, an execution Guid,
 * ten separate MonitorGroupReport arguments and a dictionary of data-monitoring reports.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    /// <summary>
    /// The members take the implicit values 0 to 7 in declared order, from Regular = 0 to
    /// NotRequired = 7. Inserting a member in the middle shifts every later stored or compared
    /// integer.
    /// </summary>
    internal enum IsNotificationRequiredType {
        Regular, Test, Error, Correction, ProcessMonitoring, DataMonitoring, AutoCorrected, NotRequired
    }

    /// <summary>
    /// Data-monitoring reports arrive as one dictionary keyed by DataMonitorQueryType rather than
    /// as one argument per group.
    /// </summary>
    internal delegate void GenerateNotificationsOp(BizTalkEnvironmentSetting environment, Alarm alarm, Guid executionId, MonitorGroupReport mgr_biztalk,
                                    MonitorGroupReport mgr_sqlServer, MonitorGroupReport mgr_sqlInstance, MonitorGroupReport mgr_application,
                                    MonitorGroupReport mgr_environment, MonitorGroupReport mgr_azureServices, MonitorGroupReport mgr_queues,
                                    MonitorGroupReport mgr_folder, MonitorGroupReport mgr_servers, MonitorGroupReport mgr_processMonitoring, Dictionary<DataMonitorQueryType, MonitorGroupReport> dataMonitoringReports);
}
