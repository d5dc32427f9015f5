/*
 * Runs a notification cycle: for each licensed environment it walks the alarms due to fire, skips
 * disabled ones and those silenced by a business holiday or maintenance, builds per-group status
 * reports plus process and data monitoring results, and hands them to a delegate started with
 * BeginInvoke. That asynchronous part logs the results and asks IsNotificationRequired whether an
 * alert is due and of what type, which also updates the stored ASAP detection record. It then
 * renders XML through the alarm's XSLT template and queues emails, SMS rows, event-log entries and
 * HPOM rows. Initialize must run before Execute, since the static plugin handler it creates feeds
 * every report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using MailBee;
using MailBee.Mime;
using MailBee.SmtpMail;
using Alarm = Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.Alarm;
using FolderStructure = Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common.FolderStructure;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using GatewayProxy = Zalvofen.RenreTro.BusinessService.EntityObjects.GatewayProxy;
using EmailAttachments = SELVETRO.Common.EntityObjects.Notifier.EmailAttachments;
using EmailAttachment = SELVETRO.Common.EntityObjects.Notifier.EmailAttachment;
using PrerequisiteChecks = Zalvofen.RenreTro.InfoTrack.Utility.Common.PrerequisiteChecks;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using DateTimeHelper = Zalvofen.RenreTro.InfoTrack.Utility.Common.DateTimeHelper;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;
using Zalvofen.RenreTro.BusinessService.ExceptionHandling;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    /// <summary>
    /// The attribute names the provider that LicenseManager consults for this type; per-environment
    /// license checks are made separately in GenerateNotifications. All working state lives in
    /// static fields, so every instance shares it.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    internal class CreateMailActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Created by Initialize and passed to every MonitorGroupReportGenerator.ConstructReport
        /// call; it stays null until Initialize has run.
        /// </summary>
        private static InfoTrack.Utility.Common.PluginHandler pluginHandler;
        /// <summary>
        /// Class name written into every log line produced by LogInfo, LogWarning and the direct
        /// Logger calls.
        /// </summary>
        private const string className = "CreateMailActivityImpl";
        /// <summary>
        /// HPOM settings read at the start of each Execute; when null, GenerateNotificationsAsync
        /// skips HPOM entirely. Because the field is static and read later by asynchronous work, a
        /// new Execute call replaces the value that still-running deliveries see.
        /// </summary>
        private static HPOMSetting HPOM_SETTINGS;
        /// <summary>
        /// Gateway proxy settings refreshed by Execute and handed to each report builder.
        /// </summary>
        private static GatewayProxy PROXY_SETTINGS;
        /// <summary>
        /// Upper limit on attachments per email, refreshed by Execute; CreateEmailNotification only
        /// logs further files once this many are attached.
        /// </summary>
        private static int MAX_ATTACHMENTS;
        /// <summary>
        /// Attachment size budget per email in megabytes, refreshed by Execute; a file is attached
        /// only while the running total plus its size stays below this value.
        /// </summary>
        private static int MAX_ATTACHMENTS_SIZE_IN_MB;

        #region Constructor

        /// <summary>
        /// Holds no state; setup happens in Initialize and all work in Execute.
        /// </summary>
        internal CreateMailActivityImpl()
        {
        }

        #endregion Constructor

        #region IActivityImpl implementation

        /// <summary>
        /// Must be called before Execute. It replaces the shared static plugin handler that every
        /// instance uses.
        /// </summary>
        public void Initialize()
        {
            pluginHandler = new InfoTrack.Utility.Common.PluginHandler();
        }


        /// <summary>
        /// Reloads the shared static settings on every call before walking the environments, so
        /// configuration changes take effect on the next cycle. Only the synchronous loop runs
        /// inside this try; errors raised later by the asynchronous notification work do not come
        /// back here.
        /// </summary>
        public void Execute()
        {
            try
            {
                LogInfo("Execute", "Retrieving EmailFormat, HPOM Settings, Max attachments, Max Attachment Size before execution");
                // These four reads must come before GenerateNotifications, because
                // GenerateNotificationsAsync and CreateEmailNotification read the static fields
                // instead of taking them as arguments.
                HPOM_SETTINGS = SettingsHelper.HPOMSetting;
                PROXY_SETTINGS = SettingsHelper.GatewaySetting.proxy;
                MAX_ATTACHMENTS = DatabaseHelper.GetMaxAttachmentsCount();
                MAX_ATTACHMENTS_SIZE_IN_MB = DatabaseHelper.GetMaxAttachmentSizeInMB();
                LogInfo("Execute", "Starting Generate Notifications Sequence");
                GenerateNotifications();
            }
            catch (RenreTroException)
            {
                // Already wrapped exceptions pass through unchanged, keeping their activity type
                // and severity.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, including one from a single environment or alarm, is wrapped
                // as critical and ends the whole cycle, leaving the remaining environments
                // unprocessed until the next Execute.
                throw new RenreTroException(ExceptionActivityType.ServiceActivity, ExceptionSeverityType.Critical, Logger.ExceptionKey, "CreateMailActivityImpl.Execute", e.Message, string.Empty, e);
            }
        }

        /// <summary>
        /// Nothing to release; the static fields stay set after disposal and remain shared with
        /// other instances.
        /// </summary>
        public void Dispose()
        { }

        #endregion IActivityImpl implementation

        #region Private methods

        /// <summary>
        /// Works synchronously through environments and alarms. Everything up to building the
        /// reports happens on the caller's thread; only logging, the alert decision and delivery
        /// are pushed onto a thread-pool thread per alarm. An exception anywhere in this loop stops
        /// the cycle for every remaining environment.
        /// </summary>
        private static void GenerateNotifications()
        {
            BizTalkEnvironmentSettings environmentList = B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            LogInfo("GenerateNotifications", string.Format("1. Configured Environments Count: {0}", environmentList.Count));
            foreach (BizTalkEnvironmentSetting environmentSettings in environmentList)
            {
                // Environments without an active license are skipped with a warning before the
                // per-service license check below is made.
                if (!environmentSettings.isLicenseActive)
                {
                    LogWarning("GenerateNotifications", string.Format("Environment({0}) do not have a valid license. Hence no monitoring check performed", environmentSettings.name));
                    continue;
                }
                // Checks the license for this service type; anything it throws is not caught
                // inside the loop and so propagates to Execute.
                PrerequisiteChecks.LicenseCheck(environmentSettings, InfoTrack.Utility.Common.InfotrackServiceType.CreateMailActivity);
                LogInfo("GenerateNotifications", string.Format("##### - Processing ENVIRONMENT({0})", environmentSettings.name));
                // The calendar is null when none is assigned to the environment, in which case
                // isBusinessHolidayOn stays false.
                EnvironmentBusinessHolidayCalendar environmentPublicHolidayCalendar = B360Database.MonitoringDb.GetEnvironmentBusinessHolidayCalendar(environmentSettings.id);
                bool isEnvironmentUnderMaintenance = false;
                bool isBusinessHolidayOn = false;
                if (environmentPublicHolidayCalendar != null)
                {
                    isBusinessHolidayOn = IsBusinessHolidayOn(environmentSettings.id, environmentPublicHolidayCalendar);
                }
                // Maintenance is looked up on its own, whether or not a holiday calendar exists.
                isEnvironmentUnderMaintenance = DatabaseHelper.IsEnvironmentUnderMaintenance(environmentSettings.id);
                var alarmsToBeTriggered = DatabaseHelper.GetAlarmsToBeTriggered(environmentSettings.id);
                LogInfo("GenerateNotifications", string.Format("Environment({0}) NOT under maintenance. Alarms to be triggered, Count: {1} (if count=0, no emails will be generated)", environmentSettings.name, alarmsToBeTriggered.Count()));
                foreach (var alarm in alarmsToBeTriggered)
                {
                    LogInfo("GenerateNotifications", string.Format("##### - Processing ALARM({0})", alarm.Name));
                    // One id per alarm run ties together the monitor-execution rows, the process
                    // and data monitoring calls and the alert row inserted later in
                    // GenerateNotificationsAsync.
                    Guid executionId = Guid.NewGuid();
                    var isAlarmDisabled = DatabaseHelper.GetAlarmIsDisabled(alarm.AlarmId);
                    if (isAlarmDisabled)
                    {
                        LogInfo("GenerateNotifications", string.Format("Alarm({0}) is in Disabled state, no emails will be generated.", alarm.Name));
                        continue;
                    }
                    // A holiday silences the alarm unless its name is listed in the calendar's
                    // excludedAlarms. isBusinessHolidayOn is only set when a calendar was found,
                    // so here the null test only guards the dereference.
                    if (isBusinessHolidayOn && (environmentPublicHolidayCalendar == null || !environmentPublicHolidayCalendar.excludedAlarms.Contains(alarm.Name)))
                    {
                        LogInfo("GenerateNotifications", string.Format("Business Holiday Calendar is on for the day, Alarm({0} is set to stop alerts!) .", alarm.Name));
                        continue;
                    }
                    // Maintenance uses the same exclusion list, but here the null test decides the
                    // result: an environment under maintenance with no holiday calendar silences
                    // every alarm, since there is no list to exempt any.
                    if (isEnvironmentUnderMaintenance && (environmentPublicHolidayCalendar == null || !environmentPublicHolidayCalendar.excludedAlarms.Contains(alarm.Name)))
                    {
                        LogInfo("GenerateNotifications", string.Format("Environment(" + environmentSettings.name + ") is under maintenance, no emails will be generated for alarm " + alarm.Name + "."));
                        continue;
                    }
                    //If there are no subscriptions and monitoring tasks, then continue to the next alarm
                    if (!DatabaseHelper.IsEnvironmentGotMappings(alarm.AlarmId, environmentSettings.id) && !DatabaseHelper.IsDataMonitoringTasksPresentForAlarm(alarm.AlarmId))
                    {
                        LogInfo("GenerateNotifications", string.Format("Environment({0}) DO NOT have any mappings or data monitoring tasks, for the alarm ({1}), so no further processing done.", environmentSettings.name, alarm.Name));
                        continue;
                    }
                    LogInfo("GenerateNotifications", string.Format("Environment({0}) GOT some mappings or Process Monitoring enabled for the alarm {1}.", environmentSettings.name, alarm.Name));
                    // Each monitor group follows the same three steps: load the mapping for a
                    // group key, load this alarm's data for that mapping in this environment, and
                    // build a MonitorGroupReport with the shared plugin handler and proxy.
                    // GenerateNotificationsAsync uses the same key literals when it logs execution
                    // results, so a renamed key must change in both places.
                    var monitorGroupMapping = DatabaseHelper.GetMonitorGroupMapping("Application");
                    var monitorGroupData = DatabaseHelper.GetMonitorGroupData(monitorGroupMapping, alarm.AlarmId, environmentSettings.id, "Application");
                    var mgrApplication = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, monitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated Applications (Advanced) Report. Status: {0}", mgrApplication.monitorStatus));
                    //BizTalk Server
                    var bizTalkMonitorGroupMapping = DatabaseHelper.GetMonitorGroupMapping("BizTalk");
                    var biztalkMonitorGroupData = DatabaseHelper.GetMonitorGroupData(bizTalkMonitorGroupMapping, alarm.AlarmId, environmentSettings.id, "BizTalk");
                    var mgrBizTalk = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, biztalkMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated BizTalk Servers Report. Status: {0}", mgrBizTalk.monitorStatus));
                    //SQL Server
                    var sqlServerMonitorGroupMapping = DatabaseHelper.GetMonitorGroupMapping("SQLServer");
                    var sqlServerMonitorGroupData = DatabaseHelper.GetMonitorGroupData(sqlServerMonitorGroupMapping, alarm.AlarmId, environmentSettings.id, "SQLServer");
                    var mgrSQLServer = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, sqlServerMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated SqlServer Servers Report. Status: {0}", mgrSQLServer.monitorStatus));
                    //SqlServerInstance
                    var sqlServerInstanceMappings = DatabaseHelper.GetMonitorGroupMapping("SqlServerInstance");
                    var sqlInstanceMonitorGroupData = DatabaseHelper.GetMonitorGroupData(sqlServerInstanceMappings, alarm.AlarmId, environmentSettings.id, "SqlServerInstance");
                    var mgrSqlInstance = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, sqlInstanceMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated SqlServerInstance Report. Status: {0}", mgrSqlInstance.monitorStatus));
                    //BizTalkEnvironment
                    var bizTalkEnvironmentMonitorGroupMapping = DatabaseHelper.GetMonitorGroupMapping("BizTalkEnvironment");
                    var environmentMonitorGroupData = DatabaseHelper.GetMonitorGroupData(bizTalkEnvironmentMonitorGroupMapping, alarm.AlarmId, environmentSettings.id, "BizTalkEnvironment");
                    var mgrEnvironment = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, environmentMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated BizTalk Environment Report. Status: {0}", mgrEnvironment.monitorStatus));
                    //Azure Services
                    var azureServicesMappings = DatabaseHelper.GetMonitorGroupMapping("AzureServices");
                    var azureServicesMonitorGroupData = DatabaseHelper.GetMonitorGroupData(azureServicesMappings, alarm.AlarmId, environmentSettings.id, "AzureServices");
                    var mgrAzureServices = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, azureServicesMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated Azure Services Report. Status: {0}", mgrAzureServices.monitorStatus));
                    //Queues
                    var queuesMappings = DatabaseHelper.GetMonitorGroupMapping("Queues");
                    var queueMonitorGroupData = DatabaseHelper.GetMonitorGroupData(queuesMappings, alarm.AlarmId, environmentSettings.id, "Queues");
                    var mgrQueues = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, queueMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated Queues Report. Status: {0}", mgrQueues.monitorStatus));
                    //File Location
                    var fileLocationMappings = DatabaseHelper.GetMonitorGroupMapping("FileLocation");
                    var fileLocationMonitorGroupData = DatabaseHelper.GetMonitorGroupData(fileLocationMappings, alarm.AlarmId, environmentSettings.id, "FileLocation");
                    var mgrFileLocation = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, fileLocationMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated File Location Report. Status: {0}", mgrFileLocation.monitorStatus));
                    //Servers
                    var serversMappings = DatabaseHelper.GetMonitorGroupMapping("Servers");
                    var serversMonitorGroupData = DatabaseHelper.GetMonitorGroupData(serversMappings, alarm.AlarmId, environmentSettings.id, "Servers");
                    var mgrServers = MonitorGroupReportGenerator.ConstructReport(pluginHandler, environmentSettings, alarm, serversMonitorGroupData, PROXY_SETTINGS);
                    LogInfo("GenerateNotifications", string.Format("Generated Server Availability Report. Status: {0}", mgrServers.monitorStatus));
                    //Process Monitoring
                    var mgrProcessMonitoring = InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring.ProcessMonitoringHelper.GetMonitoringStatus(environmentSettings, alarm, executionId);
                    LogInfo("GenerateNotifications", string.Format("Generated Process Monitoring Report. Status: {0}", mgrProcessMonitoring.monitorStatus));
                    LogInfo("GenerateNotifications", string.Format("Before Generating Data Monitoring Report. Status: {0}", alarm.Name));
                    // Returns one report per data monitor query type; later code treats a null
                    // result as no data monitoring for the alarm.
                    var dataMonitoringReports = InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring.DataMonitoringHelper.GetMonitoringStatus(environmentSettings, alarm, executionId);
                    LogInfo("GenerateNotifications", string.Format("Generated Data Monitoring Report. Status: {0}", mgrProcessMonitoring.monitorStatus));
                    //Fire and forget
                    GenerateNotificationsOp d = new GenerateNotificationsOp(GenerateNotificationsAsync);
                    // The delegate runs on a thread-pool thread and the loop moves on at once, so
                    // work for several alarms can overlap. No callback is given and EndInvoke is
                    // never called, so an exception thrown inside GenerateNotificationsAsync is
                    // held in the async result and never reaches Execute.
                    d.BeginInvoke(environmentSettings, alarm, executionId, mgrBizTalk, mgrSQLServer, mgrSqlInstance, mgrApplication, mgrEnvironment, mgrAzureServices, mgrQueues, mgrFileLocation, mgrServers, mgrProcessMonitoring, dataMonitoringReports, null, null);
                }
            }
            LogInfo("GenerateNotifications", "Completed notification generation cycle.");
        }

        /// <summary>
        /// Logs the run, decides whether an alert is due and, if so, builds and queues every
        /// notification for one alarm. It runs on its own thread after GenerateNotifications has
        /// moved on, reading the static settings as they are at that moment.
        /// </summary>
        private static void GenerateNotificationsAsync(BizTalkEnvironmentSetting environment, Alarm alarm, Guid executionId, MonitorGroupReport mgr_biztalk, MonitorGroupReport mgr_sqlServer, MonitorGroupReport mgr_sqlInstance, MonitorGroupReport mgr_application, MonitorGroupReport mgr_environment, MonitorGroupReport mgr_azureServices, MonitorGroupReport mgr_queues, MonitorGroupReport mgr_fileLocation, MonitorGroupReport mgr_servers, MonitorGroupReport mgr_processMonitoring, Dictionary<DataMonitorQueryType, MonitorGroupReport> dataMonitoringReports)
        {
            try
            {
                //Log Monitor Execution
                LogInfo("GenerateNotificationsAsync", string.Format("Logging Notification Results to Alert Monitor Execution Table (START)"));
                // One timestamp is taken so every execution row of this run carries the same time.
                var timeStamp = Helper.GetTimeStamp();
                // Groups whose status is NoResult are not logged; process and data monitoring
                // results are never logged here.
                if (mgr_biztalk.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "BizTalk", mgr_biztalk.updatedMonitoringData, timeStamp);
                }
                if (mgr_sqlServer.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "SQLServer", mgr_sqlServer.updatedMonitoringData, timeStamp);
                }
                if (mgr_sqlInstance.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "SqlServerInstance", mgr_sqlInstance.updatedMonitoringData, timeStamp);
                }
                if (mgr_application.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "Application", mgr_application.updatedMonitoringData, timeStamp);
                }
                if (mgr_environment.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "BizTalkEnvironment", mgr_environment.updatedMonitoringData, timeStamp);
                }
                if (mgr_azureServices.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "AzureServices", mgr_azureServices.updatedMonitoringData, timeStamp);
                }
                if (mgr_queues.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "Queues", mgr_queues.updatedMonitoringData, timeStamp);
                }
                if (mgr_fileLocation.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "FileLocation", mgr_fileLocation.updatedMonitoringData, timeStamp);
                }
                if (mgr_servers.monitorStatus != MonitorStatus.NoResult)
                {
                    DatabaseHelper.LogMonitorExecution(executionId, environment.id, alarm.AlarmId, "Servers", mgr_servers.updatedMonitoringData, timeStamp);
                }
                LogInfo("GenerateNotificationsAsync", string.Format("Logging Notification Results to Alert Monitor Execution Table (END)"));
                // True when any of the nine mapped groups is Failed, Warn or Error. Process and
                // data monitoring statuses are not part of it; IsNotificationRequired handles them
                // with their own rules. For example, Queues at Warn with every other group at
                // Success is enough to make this true.
                bool isThresholdViolated =
                   mgr_biztalk.monitorStatus == MonitorStatus.Failed ||
                   mgr_biztalk.monitorStatus == MonitorStatus.Warn ||
                   mgr_biztalk.monitorStatus == MonitorStatus.Error ||
                   mgr_sqlServer.monitorStatus == MonitorStatus.Failed ||
                   mgr_sqlServer.monitorStatus == MonitorStatus.Warn ||
                   mgr_sqlServer.monitorStatus == MonitorStatus.Error ||
                   mgr_sqlInstance.monitorStatus == MonitorStatus.Failed ||
                   mgr_sqlInstance.monitorStatus == MonitorStatus.Warn ||
                   mgr_sqlInstance.monitorStatus == MonitorStatus.Error ||
                   mgr_application.monitorStatus == MonitorStatus.Failed ||
                   mgr_application.monitorStatus == MonitorStatus.Warn ||
                   mgr_application.monitorStatus == MonitorStatus.Error ||
                   mgr_environment.monitorStatus == MonitorStatus.Failed ||
                   mgr_environment.monitorStatus == MonitorStatus.Warn ||
                   mgr_environment.monitorStatus == MonitorStatus.Error ||
                   mgr_azureServices.monitorStatus == MonitorStatus.Failed ||
                   mgr_azureServices.monitorStatus == MonitorStatus.Warn ||
                   mgr_azureServices.monitorStatus == MonitorStatus.Error ||
                   mgr_queues.monitorStatus == MonitorStatus.Failed ||
                   mgr_queues.monitorStatus == MonitorStatus.Warn ||
                   mgr_queues.monitorStatus == MonitorStatus.Error ||
                   mgr_fileLocation.monitorStatus == MonitorStatus.Failed ||
                   mgr_fileLocation.monitorStatus == MonitorStatus.Warn ||
                   mgr_fileLocation.monitorStatus == MonitorStatus.Error ||
                   mgr_servers.monitorStatus == MonitorStatus.Failed ||
                   mgr_servers.monitorStatus == MonitorStatus.Warn ||
                   mgr_servers.monitorStatus == MonitorStatus.Error;

                LogInfo("GenerateNotificationsAsync", string.Format("Is Overall Threshold Violated (all subscribers check): {0}", isThresholdViolated));
                // Only six groups can mark the run auto-corrected; queues, file location and
                // servers are not consulted. If any one is set, IsNotificationRequired returns an
                // AutoCorrected alert ahead of every other rule.
                var isAutoCorrected =
                    mgr_application.isAutoCorrected ||
                    mgr_biztalk.isAutoCorrected ||
                    mgr_sqlServer.isAutoCorrected ||
                    mgr_sqlInstance.isAutoCorrected ||
                    mgr_environment.isAutoCorrected ||
                    mgr_azureServices.isAutoCorrected;
                LogInfo("GenerateNotificationsAsync", string.Format("Is Autocorrected (Overall): {0}", isAutoCorrected));

                IsNotificationRequiredType alertType;
                string detectionMessage;
                bool isMonitorError;

                // IsNotificationRequired changes the stored ASAP error-detection record while
                // deciding, so it must be called exactly once per alarm run; a second call would
                // update or clear that record again.
                if (IsNotificationRequired(alarm, environment, isAutoCorrected, isThresholdViolated, dataMonitoringReports, mgr_processMonitoring.monitorStatus, out alertType, out detectionMessage, out isMonitorError))
                {
                    // An empty setting means off. Any other text goes through Convert.ToBoolean,
                    // which accepts only True or False in any letter case and otherwise throws a
                    // FormatException that the catch below wraps.
                    var alertMonitorError = !string.IsNullOrEmpty(B360Database.AdminDb.GetIsAlertOnMonitorErrorEnabled()) ? Convert.ToBoolean(B360Database.AdminDb.GetIsAlertOnMonitorErrorEnabled()) : false;
                    // Collects the ten fixed reports, then every data monitoring report; this list
                    // drives the overall status, the monitor-error flag and the attachment set.
                    var monitorStatuslist = new List<MonitorGroupReport> { mgr_biztalk, mgr_sqlServer, mgr_sqlInstance, mgr_application, mgr_environment, mgr_processMonitoring, mgr_azureServices, mgr_queues, mgr_fileLocation, mgr_servers };
                    if (dataMonitoringReports != null)
                    {
                        monitorStatuslist.AddRange(dataMonitoringReports.Select(dataMonitoringReport => dataMonitoringReport.Value));
                    }

                    // Overall status is the most severe state present; for example Success, Warn
                    // and Error together give Error (see GetOverallMonitorStatus).
                    MonitorStatus overallMonitorStatus = GetOverallMonitorStatus(monitorStatuslist);
                    // True only when at least one report is in Error and alerting on monitor
                    // errors is switched on.
                    var detectMonitorErrors = monitorStatuslist.ToList().Any(thresholdStatus => thresholdStatus.monitorStatus == MonitorStatus.Error) && alertMonitorError;
                    // The alert row is written before any delivery is attempted, and even when the
                    // alarm has no email or SMS recipients.
                    DatabaseHelper.InsertAlertToBeNotified(executionId, environment.id, alarm.AlarmId, alertType, detectionMessage, detectMonitorErrors);
                    LogInfo("GenerateNotificationsAsync", string.Format("IsNotificationRequired:true."));

                    var monitoringContent = string.Empty;
                    EmailTemplate selectedEmailTemplate = new EmailTemplate();
                    // An id above zero selects the alarm's own template; zero or less falls back
                    // to the default template.
                    if (alarm.EmailTemplateId > 0)
                    {
                        int emailTemplateId = alarm.EmailTemplateId;
                        selectedEmailTemplate = B360Database.AdminDb.GetEmailTemplate(emailTemplateId.ToString());
                    }
                    else
                    {
                        selectedEmailTemplate = B360Database.AdminDb.GetDefaultEmailTemplate();
                    }
                    // The XML built here is the input to the template's XSLT, and the resulting
                    // HTML becomes the body of every email for this run.
                    var xmlData = ConstructXMLData(environment, alarm, alertType, isThresholdViolated, selectedEmailTemplate.emailFormat, detectionMessage, dataMonitoringReports, mgr_processMonitoring);
                    monitoringContent = TransformXMLToHTML(selectedEmailTemplate.templateContent, xmlData);
                    // The plain-text report is used only for the event log and HPOM rows; emails
                    // carry the HTML body.
                    var plainTextReport = CreateTextDescription(alarm, environment, alertType, mgr_biztalk, mgr_sqlInstance, mgr_application, mgr_environment, mgr_processMonitoring, mgr_azureServices, mgr_queues, mgr_fileLocation, mgr_servers, dataMonitoringReports);
                    // Attachment names come from all reports, data monitoring included, and the
                    // same set is offered to each email.
                    var attachments = GetAllAttachmentNames(monitorStatuslist);
                    LogInfo("GenerateNotificationsAsync", string.Format("Alarm Properties. Emails count: {0}", alarm.Emails.Count));
                    // Subject is the type prefix, a dot, the template prefix, the environment name
                    // and the alarm name in parentheses; for example an Error alert with prefix
                    // [RT], environment Prod and alarm Disk gives "DOWN alert. [RT] Prod(Disk)".
                    string subject = string.Format("{0}. {1} {2}({3})", GetEmailSubjectPrefix(alertType), selectedEmailTemplate.emailFormat.subjectPrefix, environment.name, alarm.Name);
                    if (alarm.Emails.Count > 0)
                    {
                        // Each non-empty address gets its own message file and history row; blank
                        // entries are skipped without logging.
                        foreach (string emailId in alarm.Emails)
                        {
                            if (!string.IsNullOrEmpty(emailId))
                            {
                                CreateEmailNotification(alarm, environment, monitoringContent, emailId, subject, selectedEmailTemplate.emailFormat.fromDisplayName, selectedEmailTemplate.emailFormat.fromEmailAddress, attachments);
                                Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. Email Generated for : {2}", className, "GenerateNotificationsAsync", emailId));
                            }
                        }
                    }
                    // Admins get a copy only when the overall status is exactly Error and a
                    // threshold is violated. GetOverallMonitorStatus ranks Failed above Error, so
                    // a single Failed report means no admin copy. The whole admin string is passed
                    // as one recipient.
                    if (overallMonitorStatus == MonitorStatus.Error && isThresholdViolated)
                    {
                        var adminEmails = B360Database.AdminDb.GetAdminUsersEmail().Trim();
                        if (!string.IsNullOrEmpty(adminEmails))
                        {
                            CreateEmailNotification(alarm, environment, monitoringContent, adminEmails, subject, selectedEmailTemplate.emailFormat.fromDisplayName, selectedEmailTemplate.emailFormat.fromEmailAddress, attachments);
                            Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. Email Generated for : {2}", className, "GenerateNotificationsAsync", adminEmails));
                        }
                    }
                    LogInfo("GenerateNotificationsAsync", string.Format("Alarm Properties. SMSs count: {0}", alarm.SMSNumbers.Count));
                    // Nothing is sent from here; CreateSMSNotification only writes one history row
                    // per non-empty number.
                    if (alarm.SMSNumbers.Count > 0)
                    {
                        foreach (string smsNumber in alarm.SMSNumbers)
                        {
                            if (!string.IsNullOrEmpty(smsNumber))
                            {
                                CreateSMSNotification(alarm, environment, alertType, smsNumber);
                                Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. SMS Generated for : {2}", className, "GenerateNotificationsAsync", smsNumber));
                            }
                        }
                    }
                    // Event log entries depend on the alarm flag alone, with no global setting
                    // involved.
                    if (alarm.IsAlertEventVwrEnabled)
                    {
                        CreateEventViewerNotification(alarm, overallMonitorStatus, plainTextReport, alertType);
                        Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. EventViewer Event Generated", className, "GenerateNotificationsAsync"));
                    }
                    // HPOM rows need the settings loaded by Execute, the alarm flag and the global
                    // setting not disabled; a null setting skips the block without logging.
                    if (HPOM_SETTINGS != null)
                    {
                        LogInfo("GenerateNotificationsAsync", string.Format("Is HP Operation Manager enabled? (Alarm Level:{0}, at HPOM Setting level: {1}. Both must be enabled.)", alarm.IsAlertHPOMEnabled, !HPOM_SETTINGS.isDisabled));
                        if (alarm.IsAlertHPOMEnabled && !HPOM_SETTINGS.isDisabled)
                        {
                            CreateHPOMNotification(alarm, environment, overallMonitorStatus, plainTextReport);
                        }
                    }
                }
            }
            catch (RenreTroException)
            {
                throw;
            }
            catch (Exception e)
            {
                // A failure here, such as a broken template, stops delivery for this alarm only,
                // possibly after some recipients were already handled; other alarms run in their
                // own calls.
                throw new RenreTroException(ExceptionActivityType.ServiceActivity, ExceptionSeverityType.Critical, Logger.ExceptionKey, "CreateMailActivityImpl.GenerateNotificationsAsync", e.Message, string.Empty, e);
            }
        }

        /// <summary>
        /// Writes the plain-text report to the Windows event log under the shared source, creating
        /// the source in the configured log on first use. Test mode or a correction alert is
        /// written as Information whatever the status; Failed and Warn are written as Error; any
        /// other status writes nothing.
        /// </summary>
        private static void CreateEventViewerNotification(Alarm alarm, MonitorStatus monitorStatus, string plainTextReport, IsNotificationRequiredType alertType)
        {
            // Creating an event source needs administrative rights; the existence check keeps it
            // from being attempted on every alert.
            if (!EventLog.SourceExists(Constants.EVENTLOG_SOURCE))
            {
                EventLog.CreateEventSource(Constants.EVENTLOG_SOURCE, Constants.EVENTLOG_LOG);
            }

            int result;
            // A null or non-numeric EventId makes TryParse fail, so result becomes -1 and the
            // entry is written without an event id; an id that parses to -1 takes the same path.
            if (!int.TryParse(alarm.EventId, out result))
            {
                result = -1;
            }
            //If alarm is in test mode or alert is an alert correction, publish as information.
            if (alarm.IsTestMode || alertType == IsNotificationRequiredType.Correction)
            {
                if (result != -1)
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Information, Convert.ToInt32(alarm.EventId));
                else
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Information);
            }
            //If error, then publish with error
            else if (monitorStatus == MonitorStatus.Failed)
            {
                if (result != -1)
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Error, Convert.ToInt32(alarm.EventId));
                else
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Error);
            }
            else if (monitorStatus == MonitorStatus.Warn)
            {
                if (result != -1)
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Error, Convert.ToInt32(alarm.EventId));
                else
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, plainTextReport, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Performs no delivery itself; it stores an SMS history row whose text is the short
        /// prefix, the environment and a fixed phrase, for example "DOWN. Env: Prod take a look.".
        /// </summary>
        private static void CreateSMSNotification(Alarm alarm, BizTalkEnvironmentSetting environment, IsNotificationRequiredType alertType, string toNumber)
        {
            string alert = GetSMSSubjectPrefix(alertType);
            string message = string.Format("{0}. Env: {1} {2}", alert, environment.name, "take a look.");
            DatabaseHelper.InsertSMSHistory(environment.id, alarm.AlarmId, alarm.Name, toNumber, message);
        }

        /// <summary>
        /// Builds one MailBee message for a single recipient and writes it as a .eml file into the
        /// pickup folder instead of sending it over SMTP, then stores an email history row keyed by
        /// that file name. Attachments are taken in descending importance, so the most important
        /// files use the count and size budget first.
        /// </summary>
        private static void CreateEmailNotification(Alarm alarm, BizTalkEnvironmentSetting environment, string htmlBody, string emailId, string subject, string fromDisplayName, string fromEmailAddress, EmailAttachments attachments)
        {
            // The library license key is a static setting, assigned on every call before a new
            // Smtp object is created.
            Smtp.LicenseKey = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants.MAILBEE_LICENSE_KEY;
            Smtp smtpObj = new Smtp();
            smtpObj.Message.From.DisplayName = fromDisplayName;
            smtpObj.Message.From.Email = fromEmailAddress;
            smtpObj.Message.To.Add(emailId);
            smtpObj.Message.Subject = subject;
            smtpObj.Message.BodyHtmlText = htmlBody;
            var alertAttachmentsPath = FolderStructure.GetAttachmentsFolder();
            var currentAttachmentCounter = 0;
            Double currentAttachmentSize = 0;
            foreach (EmailAttachment att in attachments.OrderByDescending(issue => issue.importance))
            {
                // Attachment names are resolved against the shared attachments folder; a file that
                // is not there is logged and skipped.
                var path = Path.Combine(alertAttachmentsPath, att.name);
                if (File.Exists(path))
                {
                    var file = new FileInfo(path);
                    //Convert byte to MB
                    Double sizeFile = file.Length / 1024.0f / 1024.0f;
                    // Size is checked before count, and the test uses >=, so a file that would
                    // make the total exactly equal to the limit is refused. A refused file does
                    // not stop the loop: with a 3 MB limit and files of 2, 1.5 and 0.8 MB in that
                    // order, the first is attached, the second is refused (total 3.5), and the
                    // third fits (total 2.8).
                    if ((currentAttachmentSize + sizeFile) >= MAX_ATTACHMENTS_SIZE_IN_MB)
                    {

                        Logger.Warn(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. The size of the attachment is above the configured limit. Alarm {2}. FileName :{3}. Configured Value :{4}. Current Limit: {5}", className, "CreateEmailNotification", alarm.Name, att.name, MAX_ATTACHMENTS_SIZE_IN_MB, currentAttachmentSize));
                    }
                    else if (currentAttachmentCounter >= MAX_ATTACHMENTS)
                    {
                        Logger.Warn(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. Maximum attachments count reached for alarm {2}. Configured Value :{3}. Current Limit: {4}", className, "CreateEmailNotification", alarm.Name, MAX_ATTACHMENTS, currentAttachmentCounter));
                    }
                    else
                    {
                        smtpObj.Message.Attachments.Add(path);
                        currentAttachmentSize = currentAttachmentSize + sizeFile;
                        currentAttachmentCounter++;
                    }
                }
                else
                {
                    Logger.Warn(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. Attachment file {2} cannot be found.", className, "CreateEmailNotification", att));
                }
            }
            // Priority follows the alarm's high-importance flag.
            smtpObj.Message.Priority = alarm.IsHighImportanceEmail ? MailPriority.Highest : MailPriority.Normal;
            // A fresh GUID file name keeps messages from concurrent alarms from overwriting each
            // other; the same name is stored in the history row.
            var messageName = string.Format("{0}.eml", Guid.NewGuid());
            var fileName = FolderStructure.GetEmailPickupFolderPath();
            // Writes the message into the pickup folder with the sender address and this one
            // recipient as the envelope.
            smtpObj.SubmitToPickupFolder(fileName, messageName, fromEmailAddress, emailId, false);
            Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0}:{1}. Published email message to : {2}", className, "CreateEmail", fileName));
            // History stores the generated file name, the subject and the HTML body for this
            // recipient.
            DatabaseHelper.InsertEmailHistory(environment.id, alarm.AlarmId, alarm.Name, messageName, emailId, subject, htmlBody);
        }

        /// <summary>
        /// As with SMS, HPOM delivery here is only a history row carrying test mode, the overall
        /// status and the plain-text report.
        /// </summary>
        private static void CreateHPOMNotification(Alarm alarm, BizTalkEnvironmentSetting environment, MonitorStatus monitorStatus, string plainTextReport)
        {
            DatabaseHelper.InsertHPOMHistory(environment.id, alarm.AlarmId, alarm.Name, alarm.IsTestMode, monitorStatus, plainTextReport);
        }

        /// <summary>
        /// Builds the plain-text report for the event log and HPOM: a header with environment,
        /// management server and database, alarm and notification type, then sections for groups in
        /// a bad state. For a Correction alert each of the eight mapped groups passed in is listed
        /// whatever its status.
        /// </summary>
        private static string CreateTextDescription(Alarm alarm, BizTalkEnvironmentSetting environment, IsNotificationRequiredType alertType, MonitorGroupReport mgr_biztalk, MonitorGroupReport mgr_sqlInstance, MonitorGroupReport mgr_application, MonitorGroupReport mgr_environment, MonitorGroupReport mgr_processMonitoring, MonitorGroupReport mgr_azureServices, MonitorGroupReport mgr_queues, MonitorGroupReport mgr_fileLocation, MonitorGroupReport mgr_servers, Dictionary<DataMonitorQueryType, MonitorGroupReport> dataMonitoringReports)
        {
            StringBuilder sbReasonForAlert = new StringBuilder();

            sbReasonForAlert.AppendLine(string.Format("Environment Details: {0}", environment.name));
            sbReasonForAlert.AppendLine(string.Format("Management Server: {0}, Management Database:{1}", environment.mgmtDbSqlInstanceName, environment.mgmtDbName));
            sbReasonForAlert.AppendLine(string.Format("Alarm Name: {0}", alarm.Name));
            sbReasonForAlert.AppendLine(string.Format("Notification Type: {0}", GetEmailSubjectPrefix(alertType)));
            // The first four groups below are included on Failed, Warn or Error; Azure services,
            // queues, file location and servers only on Failed or Error, so a Warn in those leaves
            // them out of the text.
            sbReasonForAlert.AppendLine();
            //Notification Plain Text
            if (mgr_application.monitorStatus == MonitorStatus.Failed ||
                mgr_application.monitorStatus == MonitorStatus.Warn ||
                mgr_application.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_application.updatedMonitoringData));
            }
            if (mgr_biztalk.monitorStatus == MonitorStatus.Failed ||
                mgr_biztalk.monitorStatus == MonitorStatus.Warn ||
                mgr_biztalk.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_biztalk.updatedMonitoringData));
            }
            if (mgr_sqlInstance.monitorStatus == MonitorStatus.Failed ||
                mgr_sqlInstance.monitorStatus == MonitorStatus.Warn ||
                mgr_sqlInstance.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_sqlInstance.updatedMonitoringData));
            }
            if (mgr_environment.monitorStatus == MonitorStatus.Failed ||
                mgr_environment.monitorStatus == MonitorStatus.Warn ||
                mgr_environment.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_environment.updatedMonitoringData));
            }
            if (mgr_azureServices.monitorStatus == MonitorStatus.Failed ||
                mgr_azureServices.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_azureServices.updatedMonitoringData));
            }
            if (mgr_queues.monitorStatus == MonitorStatus.Failed ||
                mgr_queues.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_queues.updatedMonitoringData));
            }
            if (mgr_fileLocation.monitorStatus == MonitorStatus.Failed ||
                mgr_fileLocation.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_fileLocation.updatedMonitoringData));
            }
            if (mgr_servers.monitorStatus == MonitorStatus.Failed ||
                mgr_servers.monitorStatus == MonitorStatus.Error ||
                alertType == IsNotificationRequiredType.Correction)
            {
                sbReasonForAlert.AppendLine(CreateTextDescription(mgr_servers.updatedMonitoringData));
            }
            // Process and data monitoring supply ready-made plainText and appear only on Failed or
            // Error, not for Correction alerts.
            if (mgr_processMonitoring.monitorStatus == MonitorStatus.Failed ||
                mgr_processMonitoring.monitorStatus == MonitorStatus.Error)
            {
                sbReasonForAlert.AppendLine(mgr_processMonitoring.plainText);
            }
            // Null means the alarm has no data monitoring results.
            if (dataMonitoringReports != null)
            {
                foreach (var dataMonitoringReport in dataMonitoringReports)
                {
                    if (dataMonitoringReport.Value.monitorStatus == MonitorStatus.Failed ||
                        dataMonitoringReport.Value.monitorStatus == MonitorStatus.Error)
                    {
                        sbReasonForAlert.AppendLine(dataMonitoringReport.Value.plainText);
                    }
                }
            }
            return sbReasonForAlert.ToString();
        }

        /// <summary>
        /// Flattens one group's data into lines: a heading of the data name, "Issues for", the
        /// group and its status, a dashed rule, then one line per issue of monitor name, issue type
        /// and description. For data G, group H in Failed and monitor M with one Error issue
        /// "stopped", the output is "G: Issues for H (Failed)", the rule, "M (Error) : stopped" and
        /// a blank line. Null monitor or issue lists are skipped; null groups give an empty string.
        /// </summary>
        private static string CreateTextDescription(MonitorGroupData mgd)
        {
            if (mgd.monitorGroups == null)
            {
                return string.Empty;
            }
            StringBuilder sbDescription = new StringBuilder();
            foreach (var monitoringGroup in mgd.monitorGroups)
            {
                sbDescription.AppendLine(string.Format("{0}: Issues for {1} ({2})", mgd.name, monitoringGroup.name, monitoringGroup.monitorStatus));
                sbDescription.AppendLine("--------------------------------------------");
                if (monitoringGroup.monitors != null)
                {
                    foreach (var monitor in monitoringGroup.monitors)
                    {
                        if (monitor.issues != null)
                        {
                            foreach (var issue in monitor.issues)
                            {
                                sbDescription.AppendLine(string.Format("{0} ({1}) : {2}", monitor.name, issue.type, issue.description));
                            }
                        }
                    }
                }
            }
            sbDescription.AppendLine();
            return sbDescription.ToString();
        }

        /// <summary>
        /// Assembles the XML the email template transforms, with root EmailNotification holding
        /// HeaderDetail, FooterDetail, AlarmDetail, EnvironmentDetail, the latest monitoring data
        /// and optional process and data monitoring results. The document is built by string
        /// concatenation, so the element names here are what the XSLT templates select, and the
        /// text goes through UtilityHelper.ValidateXMLData before it is returned.
        /// </summary>
        private static string ConstructXMLData(BizTalkEnvironmentSetting environmentSetting,
            Alarm alarm,
            IsNotificationRequiredType isNotificationRequiredType,
            bool isThresholdViolated,
            EmailFormat emailFormat,
            string detectionMessage,
            Dictionary<DataMonitorQueryType, MonitorGroupReport> dataMonitoringReports,
            MonitorGroupReport mgrProcessMonitoring)
        {
            StringBuilder sbData = new StringBuilder();
            string processMonitoringXMLData = string.Empty;
            string dataMonitoringXMLData = string.Empty;
            // The stored detection count is shown one lower; for example 3 becomes 2, while 0 or
            // no value becomes 0.
            var errorCount = DatabaseHelper.GetAlertASAPErrorDetectionCount(alarm.AlarmId);
            if (errorCount > 0)
            {
                errorCount = errorCount - 1;
            }
            else
            {
                errorCount = 0;
            }
            sbData.Append(" <EmailNotification>");
            // The header embeds the serialized email format as an XML element, not as text, next
            // to the local time.
            sbData.AppendLine(string.Format("<HeaderDetail><CurrentDateTime>{0}</CurrentDateTime> {1}</HeaderDetail>", Helper.GetLocalTimeStamp(), XmlSerializerHelper.SerializeUTF8Encoding(emailFormat, new XmlSerializerNamespaces()).OuterXml));
            sbData.AppendLine(string.Format("<FooterDetail><TestMode>{0}</TestMode><SendOnError>{1}</SendOnError></FooterDetail>", alarm.IsTestMode, alarm.IsContinuousErrorRestricted));
            // The alarm name passes through UtilityHelper.ReadXMLSafe and the description through
            // SecurityElement.Escape, which replaces angle brackets, ampersand, quote and
            // apostrophe with entities. Booleans appear as True or False and the notification type
            // by its enum name, such as Error.
            sbData.AppendLine(string.Format("<AlarmDetail><Name>{0}</Name><Description>{1}</Description><IsThresholdViolated>{2}</IsThresholdViolated><IsAlertASAP>{3}</IsAlertASAP><IsAlertProcessMonitoring>{4}</IsAlertProcessMonitoring><IsRegularAlarmTiming>{5}</IsRegularAlarmTiming><ContinuousErrorMaxCount>{6}</ContinuousErrorMaxCount><AlertASAPErrorDetectionCount>{7}</AlertASAPErrorDetectionCount><IsAlertOnCorrection>{8}</IsAlertOnCorrection><IsAlertProcessMonitoringOnSuccess>{9}</IsAlertProcessMonitoringOnSuccess><NotificationRequiredType>{10}</NotificationRequiredType></AlarmDetail>",
                UtilityHelper.ReadXMLSafe(alarm.Name), System.Security.SecurityElement.Escape(alarm.Description), isThresholdViolated, alarm.IsAlertASAP, alarm.IsAlertProcessMonitoring, alarm.IsRegularAlarmTiming, alarm.ContinuousErrorMaxCount, errorCount, alarm.IsAlertOnCorrection, alarm.IsAlertProcessMonitoringOnSuccess, Enum.GetName(typeof(IsNotificationRequiredType), isNotificationRequiredType)));
            // Environment values are concatenated straight into the element text; the name goes
            // through SecurityElement.Escape first.
            sbData.AppendLine("<EnvironmentDetail><Name>" + System.Security.SecurityElement.Escape(environmentSetting.name) + "</Name><ManagementInstance>" + environmentSetting.mgmtDbSqlInstanceName + "</ManagementInstance><ManagementDB>" + environmentSetting.mgmtDbName + "</ManagementDB><ColorCode>" + environmentSetting.colorCode + "</ColorCode></EnvironmentDetail>");
            HtmlEmailHelper.GetNotificationHtmlTemplate(emailFormat, alarm);
            // The most recent monitoring data for this alarm is appended as serialized XML when
            // any exists.
            MonitoringDataList monitoringData = B360Database.MonitoringDb.GetLatestMonitoringData(environmentSetting, alarm.AlarmId);
            if (monitoringData != null)
            {
                string content = string.Empty;
                content = XmlSerializerHelper.SerializeUTF8Encoding(monitoringData, new XmlSerializerNamespaces()).OuterXml;
                sbData.AppendLine(content);
            }

            // A process monitoring section is added only when its report carries XML; that xmlData
            // is inserted raw inside MonitorGroupReport, so it must already be well-formed for the
            // document to load.
            if (mgrProcessMonitoring != null && !string.IsNullOrEmpty(mgrProcessMonitoring.xmlData))
            {
                processMonitoringXMLData += "<ProcessMonitoringResults>";
                processMonitoringXMLData += "<ProcessMonitoringExecution>";
                processMonitoringXMLData += "<QueryType>Process Monitoring</QueryType>" +
                "<MonitorGroupReport>" + mgrProcessMonitoring.xmlData + " </MonitorGroupReport> ";
                processMonitoringXMLData += "</ProcessMonitoringExecution>";
                processMonitoringXMLData += "</ProcessMonitoringResults>";
                sbData.AppendLine(processMonitoringXMLData);
            }

            // Any non-null dictionary adds a DataMonitoringResults element, even an empty one.
            // Each entry becomes one DataMonitoringExecution holding the query type name, its
            // header color from DataMonitoringHelper and the report's raw XML.
            if (dataMonitoringReports != null)
            {
                dataMonitoringXMLData += "<DataMonitoringResults>";

                foreach (KeyValuePair<DataMonitorQueryType, MonitorGroupReport> reports in dataMonitoringReports)
                {
                    var value = reports.Value;
                    dataMonitoringXMLData += "<DataMonitoringExecution>";
                    dataMonitoringXMLData += string.Format("<QueryType>{0}</QueryType>" +
                    "<ColorCode>{1}</ColorCode>" +
                    "<MonitorGroupReport>{2}</MonitorGroupReport> ", reports.Key, ScheduledTask.DataMonitoring.DataMonitoringHelper.DataMonitorQuerytypeHtmlHeaderColor(reports.Key), value.xmlData);
                    dataMonitoringXMLData += "</DataMonitoringExecution>";
                }
                dataMonitoringXMLData += "</DataMonitoringResults>";

                sbData.AppendLine(dataMonitoringXMLData);
            }

            sbData.Append("</EmailNotification>");
            return UtilityHelper.ValidateXMLData(sbData.ToString());
        }

        /// <summary>
        /// Compiles the template's XSLT from the string on every call and applies it to the XML
        /// data, writing the output into a UTF8StringWriter. Malformed XSLT or XML throws while
        /// loading or transforming; in GenerateNotificationsAsync that happens after the alert row
        /// is inserted but before any email is created.
        /// </summary>
        private static string TransformXMLToHTML(string xsltString, string xmlData)
        {
            XslCompiledTransform xsl = new XslCompiledTransform();
            using (XmlReader reader = XmlReader.Create(new StringReader(xsltString)))
            {
                xsl.Load(reader);
            }
            UTF8StringWriter writer = new UTF8StringWriter();
            using (XmlReader reader = XmlReader.Create(new StringReader(xmlData)))
            {
                xsl.Transform(reader, null, writer);
            }
            return writer.ToString();
        }

        /// <summary>
        /// Picks at most one alert type per run by testing rules in a fixed order and returning at
        /// the first match: auto-correction, regular timing, test mode, process and data
        /// monitoring, ASAP on a threshold violation, then correction. Besides deciding, it
        /// creates, updates or clears the stored ASAP error-detection record, so the outcome
        /// depends on earlier runs. isMonitorError is set only by the process and data monitoring
        /// rules.
        /// </summary>
        private static bool IsNotificationRequired(Alarm alarm, BizTalkEnvironmentSetting environment, bool isAutoCorrected, bool isThresholdViolated, Dictionary<DataMonitorQueryType, MonitorGroupReport> dataMonitoringReports, MonitorStatus processMonitorStatus, out IsNotificationRequiredType isNotificationRequiredType, out string detectionMessage, out bool isMonitorError)
        {
            detectionMessage = string.Empty;
            isMonitorError = false;
            LogInfo("IsNotificationRequired", string.Format("IsAutoCorrected: {0}", isAutoCorrected));
            // Auto-correction wins over every other rule, test mode included.
            if (isAutoCorrected)
            {
                LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAutoCorrected"));
                detectionMessage = "You are receiving this alert, since the system auto corrected certain artifacts";
                isNotificationRequiredType = IsNotificationRequiredType.AutoCorrected;
                return true;
            }

            LogInfo("IsNotificationRequired", string.Format("IsRegularAlarmTiming: {0}", alarm.IsRegularAlarmTiming));
            // Regular timing sends on every run that reaches it, whatever the monitor status.
            if (alarm.IsRegularAlarmTiming)
            {
                LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsRegularAlarmTiming"));
                isNotificationRequiredType = IsNotificationRequiredType.Regular;
                detectionMessage = "You are receiving this alert, since a regular update time triggered";
                return true;
            }
            LogInfo("IsNotificationRequired", "Failed the rule IsRegularAlarmTiming");

            LogInfo("IsNotificationRequired", string.Format("IsTestMode: {0}", alarm.IsTestMode));
            if (alarm.IsTestMode)
            {
                LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsTestMode."));
                isNotificationRequiredType = IsNotificationRequiredType.Test;
                detectionMessage = "You are receving this alert, since testing mode is enabled for this alarm.";
                return true;
            }
            LogInfo("IsNotificationRequired", string.Format("Failed the rule IsTestMode."));

            LogInfo("IsNotificationRequired", string.Format("IsAlertProcessMonitoring: {0}", alarm.IsAlertProcessMonitoring));
            // When process monitoring is enabled but neither process nor data results call for an
            // alert, evaluation continues to the ASAP rule below.
            if (alarm.IsAlertProcessMonitoring)
            {
                // The on-success alert needs process status exactly Success; a Warn fits neither
                // this branch nor the violated branch below.
                if (alarm.IsAlertProcessMonitoringOnSuccess && processMonitorStatus == MonitorStatus.Success)
                {
                    LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAlertProcessMonitoringOnSuccess && !isProcessMonitorViolated."));
                    isNotificationRequiredType = IsNotificationRequiredType.ProcessMonitoring;
                    detectionMessage = "You are receving this alert, since process monitoring is enabled for this alarm and alert on success is enabled";
                    return true;
                }
                if (processMonitorStatus == MonitorStatus.Failed || processMonitorStatus == MonitorStatus.Error)
                {
                    if (processMonitorStatus == MonitorStatus.Error)
                    {
                        isMonitorError = true;
                    }
                    LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAlertProcessMonitoring."));
                    isNotificationRequiredType = IsNotificationRequiredType.ProcessMonitoring;
                    detectionMessage = "You are receving this alert, since process monitoring is enabled for this alarm and currently violated";
                    return true;
                }
                if (dataMonitoringReports != null)
                {

                    // All is true over an empty dictionary, so with alert-on-success set, an empty
                    // set of data reports counts as healthy and produces a DataMonitoring alert.
                    bool isAnyDataMoniotoringReportAllHealthy = dataMonitoringReports.Select(dataMonitoringReport => dataMonitoringReport.Value).All(mgr => mgr.monitorStatus == MonitorStatus.Success);
                    LogInfo("IsNotificationRequired", string.Format("Is Any Data Moniotoring Report (everything healthy): {0}", isAnyDataMoniotoringReportAllHealthy));
                    if (alarm.IsAlertProcessMonitoringOnSuccess & isAnyDataMoniotoringReportAllHealthy)
                    {
                        LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAlertProcessMonitoringOnSuccess && All Datamonitoring reports are healthy."));
                        isNotificationRequiredType = IsNotificationRequiredType.DataMonitoring;
                        detectionMessage = "You are receving this alert, since data monitoring is enabled for this alarm and alert on success is enabled";
                        return true;
                    }

                    // Unlike process monitoring, Warn also counts as a violation for data
                    // monitoring.
                    bool isAnyDataMoniotoringReportCritical = dataMonitoringReports.Select(dataMonitoringReport => dataMonitoringReport.Value).Any(mgr => mgr.monitorStatus == MonitorStatus.Failed || mgr.monitorStatus == MonitorStatus.Warn || mgr.monitorStatus == MonitorStatus.Error);
                    LogInfo("IsNotificationRequired", string.Format("Is Any Data Moniotoring Report Critical: {0}", isAnyDataMoniotoringReportCritical));
                    if (isAnyDataMoniotoringReportCritical)
                    {
                        if (dataMonitoringReports.Select(dataMonitoringReport => dataMonitoringReport.Value).ToList().Any(mgr => mgr.monitorStatus == MonitorStatus.Error))
                        {
                            isMonitorError = true;
                        }
                        LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAlertProcessMonitoring."));
                        isNotificationRequiredType = IsNotificationRequiredType.DataMonitoring;
                        detectionMessage = "You are receving this alert, since data monitoring is enabled for this alarm and currently violated";
                        return true;
                    }
                }
            }
            LogInfo("IsNotificationRequired", string.Format("Failed the rule IsAlertProcessMonitoring."));

            LogInfo("IsNotificationRequired", string.Format("IsAlertASAP: {0} and isThresholdViolated: {1}", alarm.IsAlertASAP, isThresholdViolated));
            // Needs both the alarm flag and a violation among the nine mapped groups. When this
            // path does not end in an alert, the correction rules below cannot apply either, since
            // they require no violation, so the method ends with NotRequired.
            if (alarm.IsAlertASAP & isThresholdViolated)
            {
                // An active restriction window blocks the alert without touching the detection
                // record.
                if (alarm.IsThresholdRestricted)
                {
                    LogInfo("IsNotificationRequired", "Notification Required: FALSE.Threshold condition violated, but threshold window is currently active.");
                    isNotificationRequiredType = IsNotificationRequiredType.NotRequired;
                    return false;
                }
                //Retry
                LogInfo("IsNotificationRequired", string.Format("AlertASAPWaitDurationInMinutes: {0}", alarm.AlertASAPWaitDurationInMinutes));
                DateTime? lastAlertASAPErrorDetectionTime = DatabaseHelper.GetAlertASAPErrorDetectionTime(alarm.AlarmId);
                // On first detection only the record is created and no alert is sent, so the first
                // DOWN alert can come only on a later run after the wait.
                if (!lastAlertASAPErrorDetectionTime.HasValue)
                {
                    LogInfo("IsNotificationRequired", "Updating Alert ASAP error detection time and count");
                    DatabaseHelper.UpdateAlertASAPErrorDetection(alarm.AlarmId);
                }
                else
                {
                    LogInfo("IsNotificationRequired", string.Format("IsContinuousErrorRestricted: {0}", alarm.IsContinuousErrorRestricted));
                    LogInfo("IsNotificationRequired", string.Format("ContinuousErrorMaxCount: {0}", alarm.ContinuousErrorMaxCount));
                    int? currentErrorCount = DatabaseHelper.GetAlertASAPErrorDetectionCount(alarm.AlarmId);
                    int? alarmMaxErrorCount = DatabaseHelper.GetContinuousErrorMaxCount(alarm.AlarmId);

                    // Once the stored count exceeds the alarm's maximum, DOWN alerts stop; with a
                    // maximum of 3, a count of 4 blocks. With a reset duration above zero, the
                    // record is cleared and a Reset audit written once that many minutes have
                    // passed since the alarm's AlertASAPErrorDetectionTime; otherwise only a log
                    // line is written.
                    if (alarm.IsContinuousErrorRestricted && currentErrorCount.HasValue && alarmMaxErrorCount.HasValue && currentErrorCount > alarmMaxErrorCount)
                    {
                        if (alarm.AlertResetDurationInMinutes > 0)
                        {
                            if (Helper.GetTimeStamp() > alarm.AlertASAPErrorDetectionTime.AddMinutes(alarm.AlertResetDurationInMinutes))
                            {
                                LogInfo("IsNotificationRequired", "Reset the alarm after X interval of time");
                                LogInfo("IsNotificationRequired", string.Format("AlertResetDurationInMinutes: {0}", alarm.AlertResetDurationInMinutes));
                                DatabaseHelper.RemoveAlertASAPErrorDetection(alarm.AlarmId);
                                AlarmAudit(alarm, environment);
                            }
                            else
                            {
                                LogInfo("IsNotificationRequired", string.Format("Maximum number of error alerts ({0}) already send, no more alert generated until the problem is corrected or retry interval is reached.", alarmMaxErrorCount));
                            }
                        }
                        else
                        {
                            LogInfo("IsNotificationRequired", string.Format("Maximum number of error alerts ({0}) already send, no more alert generated until the problem is corrected or retry interval is reached.", alarmMaxErrorCount));
                        }

                    }
                    else
                    {
                        // The wait is measured from the last stored detection time, converted to
                        // local time. With a 10-minute wait and a last detection at 10:00, a run
                        // at 10:05 sends nothing, while one at 10:11 calls
                        // UpdateAlertASAPErrorDetection again and returns a DOWN alert.
                        DateTime sendAlertTime = (lastAlertASAPErrorDetectionTime ?? DateTime.Now);
                        DateTime currentTime = Helper.ConvertToLocalTime(DateTime.UtcNow);
                        if (currentTime > Helper.ConvertToLocalTime(sendAlertTime).AddMinutes(alarm.AlertASAPWaitDurationInMinutes))
                        {
                            LogInfo("IsNotificationRequired", string.Format("IsNotificationRequired:true, Passed the rule IsAlertASAP after {0} minutes.", alarm.AlertASAPWaitDurationInMinutes));
                            LogInfo("IsNotificationRequired", "Updating Alert ASAP error detection time and count");
                            DatabaseHelper.UpdateAlertASAPErrorDetection(alarm.AlarmId);
                            isNotificationRequiredType = IsNotificationRequiredType.Error;
                            // The message shows the count read before this update against the
                            // maximum, for example "Sending alert 2 of 5".
                            detectionMessage = string.Format("You are receiving this alert, since a System threshold violation Condition is detected. Sending alert {0} of {1}", currentErrorCount, alarmMaxErrorCount);
                            return true;
                        }
                    }
                }
            }
            LogInfo("IsNotificationRequired", string.Format("Failed the rule IsAlertASAP."));
            LogInfo("IsNotificationRequired", string.Format("IsAlertOnCorrection: {0}", alarm.IsAlertOnCorrection));
            // A recovery sends an UP alert only when the stored count is above 1; a count of 1 or
            // no count just clears the record. Either way the record is removed, so the next
            // violation starts again from first detection.
            if (alarm.IsAlertOnCorrection && !isThresholdViolated)
            {
                int? currentErrorCount = DatabaseHelper.GetAlertASAPErrorDetectionCount(alarm.AlarmId);
                if (currentErrorCount.HasValue && currentErrorCount > 1)
                {
                    LogInfo("IsNotificationRequired", "IsNotificationRequired:true, Passed the rule IsAlertOnCorrection");
                    LogInfo("IsNotificationRequired", "Removing (reseting) Alert ASAP error detection time and count");
                    DatabaseHelper.RemoveAlertASAPErrorDetection(alarm.AlarmId);
                    isNotificationRequiredType = IsNotificationRequiredType.Correction;
                    detectionMessage = "You are receiving this alert, since the System recovered from previously down condition.";
                    return true;
                }
                LogInfo("IsNotificationRequired", "Removing (reseting) Alert ASAP error detection time and count");
                DatabaseHelper.RemoveAlertASAPErrorDetection(alarm.AlarmId);
            }
            // Without alert-on-correction the record is cleared silently once no threshold is
            // violated.
            if (!alarm.IsAlertOnCorrection && !isThresholdViolated)
            {
                //just remove the alarm, since it's corrected, and no notification is required
                LogInfo("IsNotificationRequired", "Removing (reseting) alarm, since threshold violation condition is corrected. No notification will be sent, since the user didn't choose the option");
                DatabaseHelper.RemoveAlertASAPErrorDetection(alarm.AlarmId);
            }
            LogInfo("IsNotificationRequired", "Did not match any triggering rules.");
            isNotificationRequiredType = IsNotificationRequiredType.NotRequired;
            return false;
        }

        /// <summary>
        /// Writes a Reset audit entry under the system user with a snapshot of the alarm's timing
        /// settings; isAlertHealthMonitoring takes IsRegularAlarmTiming and days of week are left
        /// null.
        /// </summary>
        private static void AlarmAudit(Alarm alarm, BizTalkEnvironmentSetting environment)
        {
            AuditHelper auditHelper = new AuditHelper(environment);
            var userAlarm = new UserAlarm()
            {
                alarmId = alarm.AlarmId,
                name = alarm.Name,
                alertASAPWaitDurationInMinutes = alarm.AlertASAPWaitDurationInMinutes,
                alertResetDurationInMinutes = alarm.AlertResetDurationInMinutes,
                isAlertASAP = alarm.IsAlertASAP,
                isAlertProcessMonitoring = alarm.IsAlertProcessMonitoring,
                isAlertHealthMonitoring = alarm.IsRegularAlarmTiming,
                daysOfWeek = null
            };
            auditHelper.AuditDeleteOrResetAlarm(Constants.System, userAlarm, RenreTroAuditOperation.Reset, string.Empty);
        }

        /// <summary>
        /// Maps the alert type to the leading words of the email subject and of the plain-text
        /// header; an unmapped value throws ArgumentOutOfRangeException, which ends that alarm's
        /// notification work.
        /// </summary>
        private static string GetEmailSubjectPrefix(IsNotificationRequiredType notificationRequiredType)
        {
            switch (notificationRequiredType)
            {
                case IsNotificationRequiredType.Regular:
                    return "REGULAR alert";
                case IsNotificationRequiredType.Test:
                    return "TEST alert";
                case IsNotificationRequiredType.Error:
                    return "DOWN alert";
                case IsNotificationRequiredType.Correction:
                    return "UP alert";
                case IsNotificationRequiredType.NotRequired:
                    return "NOT REQUIRED";
                case IsNotificationRequiredType.ProcessMonitoring:
                    return "PROCESS MONITORING alert";
                case IsNotificationRequiredType.DataMonitoring:
                    return "DATA MONITORING alert";
                case IsNotificationRequiredType.AutoCorrected:
                    return "AUTO CORRECTION alert";
                default:
                    throw new ArgumentOutOfRangeException("notificationRequiredType");
            }
        }

        /// <summary>
        /// Short form of the same mapping for SMS text; only the DataMonitoring entry keeps the
        /// word alert.
        /// </summary>
        private static string GetSMSSubjectPrefix(IsNotificationRequiredType notificationRequiredType)
        {
            switch (notificationRequiredType)
            {
                case IsNotificationRequiredType.Regular:
                    return "REGULAR";
                case IsNotificationRequiredType.Test:
                    return "TEST";
                case IsNotificationRequiredType.Error:
                    return "DOWN";
                case IsNotificationRequiredType.Correction:
                    return "UP";
                case IsNotificationRequiredType.NotRequired:
                    return "NOT REQUIRED";
                case IsNotificationRequiredType.ProcessMonitoring:
                    return "PROCESS MONITORING";
                case IsNotificationRequiredType.DataMonitoring:
                    return "DATA MONITORING alert";
                case IsNotificationRequiredType.AutoCorrected:
                    return "AUTO CORRECTION";
                default:
                    throw new ArgumentOutOfRangeException("notificationRequiredType");
            }
        }
        /// <summary>
        /// Ranks statuses: all Success gives Success; otherwise the first present of Failed, Error,
        /// Warn and NoResult in that order; anything else gives Unknown. An empty list gives
        /// Success because All holds over no items. For example Success, Warn and Error give Error,
        /// and a Failed beside an Error gives Failed.
        /// </summary>
        private static MonitorStatus GetOverallMonitorStatus(List<MonitorGroupReport> monitoringDataList)
        {
            if (monitoringDataList.All(c => c.monitorStatus == MonitorStatus.Success))
                return MonitorStatus.Success;
            if (monitoringDataList.Any(c => c.monitorStatus == MonitorStatus.Failed))
                return MonitorStatus.Failed;
            if (monitoringDataList.Any(c => c.monitorStatus == MonitorStatus.Error))
                return MonitorStatus.Error;
            if (monitoringDataList.Any(c => c.monitorStatus == MonitorStatus.Warn))
                return MonitorStatus.Warn;
            if (monitoringDataList.Any(c => c.monitorStatus == MonitorStatus.NoResult))
                return MonitorStatus.NoResult;
            return MonitorStatus.Unknown;
        }

        /// <summary>
        /// Concatenates each report's attachment names in list order, skipping null lists; repeated
        /// names are kept.
        /// </summary>
        private static EmailAttachments GetAllAttachmentNames(List<MonitorGroupReport> monitorGroupList)
        {
            EmailAttachments attachments = new EmailAttachments();
            foreach (var monitorGroup in monitorGroupList)
            {
                if (monitorGroup.attachmentNames != null)
                {
                    attachments.AddRange(monitorGroup.attachmentNames);
                }
            }
            return attachments;
        }

        /// <summary>
        /// Prefixes each message with the UTC time in 12-hour form with milliseconds and an AM/PM
        /// marker, then the class and method names.
        /// </summary>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.CreateMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }

        /// <summary>
        /// Same layout as LogInfo, written at warning level.
        /// </summary>
        private static void LogWarning(string methodName, string message)
        {
            Logger.Warn(InfotrackServiceType.CreateMailActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }

        /// <summary>
        /// Check whether business holiday calender is enabled or not
        /// </summary>
        private static bool IsBusinessHolidayOn(string environmentId, EnvironmentBusinessHolidayCalendar environmentPublicHolidayCalendar)
        {
            // Returns true when today, as given by DateTimeHelper.GetSystemDateTime, is a weekend
            // day the calendar includes or matches one of its listed month-and-day entries.
            bool isBusinessholiday = false;
            int businessHolidayCalendarId = 0;
            // The id is read through its string form; a value that does not parse as an integer
            // leaves it at 0, which means no holiday.
            if (environmentPublicHolidayCalendar.businessHolidayCalendarId != null)
            {
                int.TryParse(environmentPublicHolidayCalendar.businessHolidayCalendarId.ToString(), out businessHolidayCalendarId);
            }

            if (businessHolidayCalendarId > 0)
            {
                BusinessHolidayCalendar businessHolidayCalendar = B360Database.AdminDb.GetBusinessHolidayCalendar(businessHolidayCalendarId);
                DateTime localTime = DateTimeHelper.GetSystemDateTime();
                // Weekends are checked first and return at once; the null-conditional access makes
                // a missing calendar count as not including them.
                if ((businessHolidayCalendar?.serializedBusinessHolidayCalendar.canIncludeSaturday == true && localTime.DayOfWeek == System.DayOfWeek.Saturday)
                    || (businessHolidayCalendar?.serializedBusinessHolidayCalendar.canIncludeSunday == true && localTime.DayOfWeek == System.DayOfWeek.Sunday))
                {
                    return true;
                }

                // A missing calendar or key list yields an empty list, so the loop does nothing
                // and false is returned.
                foreach (KeyValuePair keyValuePair in businessHolidayCalendar?.serializedBusinessHolidayCalendar.keyValuePairList ?? new KeyValuePairList())
                {
                    // Each key is expected as a month name and a day number separated by a space;
                    // keys with fewer than two parts are ignored and extra parts are not read. A
                    // second part that is not a number makes Convert.ToInt32 throw, which ends the
                    // whole cycle through Execute.
                    var keyArray = keyValuePair.key?.Split(' ');
                    if (keyArray?.Length > 1)
                    {
                        // The month part is trimmed and compared without regard to case against
                        // the invariant-culture name of the current month, and the day must equal
                        // today's day; a key naming the current month with day 5 matches only on
                        // the fifth.
                        var day = Convert.ToInt32(keyArray[1]);
                        var month = keyArray[0];

                        //Get Curent Month
                        if (CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(localTime.Month).Trim().ToLower().Equals(month.Trim().ToLower()) && day == localTime.Day)
                        {
                            isBusinessholiday = true;
                            break;
                        }
                        else
                        {
                            if (businessHolidayCalendar.serializedBusinessHolidayCalendar.canIncludeSaturday && Convert.ToInt32(localTime.DayOfWeek) == 6)
                            {
                                isBusinessholiday = true;
                                break;
                            }
                            if (businessHolidayCalendar.serializedBusinessHolidayCalendar.canIncludeSunday && Convert.ToInt32(localTime.DayOfWeek) == 0)
                            {
                                isBusinessholiday = true;
                                break;
                            }
                        }
                    }
                }
            }
            return isBusinessholiday;
        }

        #endregion Private methods
    }
}
