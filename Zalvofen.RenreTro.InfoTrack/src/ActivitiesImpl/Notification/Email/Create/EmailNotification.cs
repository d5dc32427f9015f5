/*
 * Builds the payload for one alarm email. It loads the decrypted SMTP settings, the notification
 * type, the attachment limits, the attachment list and the alarm's email template. From these it
 * assembles a single EmailNotification XML string with header, footer, alarm, environment,
 * monitoring, process monitoring and data monitoring sections. The XML, template content, subject
 * and limits go into an EmailMessageBody, and the SMTP settings are copied field by field into the
 * notifier's own SMTPSetting type. Both are returned with the attachments in an
 * EmailNotificationMessage, while private helpers serialize each data monitoring result and map
 * query types and notification types to strings, throwing on unknown values.
 */
using System;
using System.ComponentModel.Composition;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Diagnostics;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Common.EntityObjects.Notifier;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using log4net;
using Zalvofen.RenreTro.Gateway.Interfaces;
using Zalvofen.RenreTro.InfoTrack.ActivityMessage;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common;
using System.Collections.Generic;
using System.Reflection;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.InfoTrack.Utility;
using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
using System.Linq;
using Newtonsoft.Json;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using NET = SELVETRO.Common.EntityObjects.Notifier;
using Utl = Zalvofen.RenreTro.BusinessService.Utility;
using System.Text;
using System.Xml.Serialization;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Create
{
    public class EmailNotification
    {
        /// <summary>
        /// Builds the whole notification for one execution of an alarm in one environment. Every
        /// lookup is keyed by the alarm id, the environment id, or the execution and channel ids
        /// from dBNotificationExecutionDetail. An exception from any lookup or helper ends the
        /// build with no message returned.
        /// </summary>
        public static EmailNotificationMessage  ConstructXMLData(BE.BizTalkEnvironmentSetting environmentSetting, Alarm alarm,String className, String method_name, DBNotificationExecutionDetail dBNotificationExecutionDetail)
        {            
            NET.SMTPSetting NetSMTPSetting;

            // The stored SMTP settings object is decrypted first and cast to the business
            // SMTPSetting type. Its fields are copied into the notifier type near the end.
            BE.SMTPSetting SmtpSettings = (BE.SMTPSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(DatabaseHelper.GetSmtpSettings());
            // This one value drives three outputs: the subject prefix, the
            // NotificationRequiredType element and the body's notificationType string.
            IsNotificationRequiredType notificationRequiredType = DatabaseHelper.GetNotificationType(alarm.AlarmId, environmentSetting.id, dBNotificationExecutionDetail.executionId, dBNotificationExecutionDetail.channelId);
            int MaxAttachmentInMB = DatabaseHelper.GetMaxAttachmentSizeInMB();
            int MaxAttachmentCount = DatabaseHelper.GetMaxAttachmentsCount();
            BE.EmailTemplate emailTemplate = new BE.EmailTemplate();
            NET.EmailAttachments EmailAttachments = DatabaseHelper.GetAttachmentsList(dBNotificationExecutionDetail.executionId);
            // A template id of 0 or less means the alarm has no template of its own, so the
            // default template is used. The template created above is replaced in both branches.
            if (alarm.EmailTemplateId > 0)
            {
                emailTemplate = B360Database.AdminDb.GetEmailTemplate(alarm.EmailTemplateId.ToString());
            }
            else
            {
                emailTemplate = B360Database.AdminDb.GetDefaultEmailTemplate();
            }

            var Path = FolderStructure.GetAttachmentsFolder();
            StringBuilder message = new StringBuilder();
            // The stored count is lowered by one, and zero, negative or null all become 0, because
            // a comparison with a null int? is false. For example, 3 becomes 2, 1 becomes 0 and
            // null becomes 0.
            int? AlertASAPErrorDetectionCount = DatabaseHelper.GetAlertASAPErrorDetectionCount(alarm.AlarmId);
            AlertASAPErrorDetectionCount = AlertASAPErrorDetectionCount > 0 ? AlertASAPErrorDetectionCount - 1 : 0;
            
            // For example, an Error type, a template prefix "[Ops]", environment "Prod" and alarm
            // "Disk" give "DOWN alert. [Ops] Prod(Disk)".
            var subject = string.Format("{0}. {1} {2}({3})",GetEmailSubjectPrefix(notificationRequiredType), emailTemplate.emailFormat.subjectPrefix, environmentSetting.name, alarm.Name);
            // Each section below is appended in a fixed order inside this root element, and the
            // closing tag is added only after the last section.
            message.Append(" <EmailNotification>");
            // The header carries a local timestamp and the template's emailFormat, serialized with
            // empty namespaces so no namespace declarations appear in the fragment.
            message.AppendLine($"<HeaderDetail><CurrentDateTime>{Helper.GetLocalTimeStamp()}</CurrentDateTime> {XmlSerializerHelper.Serialize(emailTemplate.emailFormat, new XmlSerializerNamespaces()).OuterXml}</HeaderDetail>");
            message.AppendLine($"<FooterDetail><TestMode>{alarm.IsTestMode}</TestMode><SendOnError>{alarm.IsContinuousErrorRestricted}</SendOnError></FooterDetail>");
            // The alarm description goes through SecurityElement.Escape, which replaces XML
            // special characters so free text cannot break the markup. The decremented ASAP count
            // from above is written here.
            message.AppendLine($"<AlarmDetail><Name>{SELVETRO.Plugin.Common.UtilityHelper.ReadXMLSafe(alarm.Name)}</Name><Description>{System.Security.SecurityElement.Escape(alarm.Description)}</Description><IsAlertASAP>{alarm.IsAlertASAP}</IsAlertASAP><IsAlertProcessMonitoring>{alarm.IsAlertProcessMonitoring}</IsAlertProcessMonitoring><IsRegularAlarmTiming>{alarm.IsRegularAlarmTiming}</IsRegularAlarmTiming><ContinuousErrorMaxCount>{alarm.ContinuousErrorMaxCount}</ContinuousErrorMaxCount><AlertASAPErrorDetectionCount>{AlertASAPErrorDetectionCount}</AlertASAPErrorDetectionCount><IsAlertOnCorrection>{alarm.IsAlertOnCorrection}</IsAlertOnCorrection><IsAlertProcessMonitoringOnSuccess>{alarm.IsAlertProcessMonitoringOnSuccess}</IsAlertProcessMonitoringOnSuccess><NotificationRequiredType>{Enum.GetName(typeof(IsNotificationRequiredType), notificationRequiredType)}</NotificationRequiredType></AlarmDetail>");
            message.AppendLine($"<EnvironmentDetail><Name>{System.Security.SecurityElement.Escape(environmentSetting.name)}</Name><ManagementInstance>{environmentSetting.mgmtDbSqlInstanceName}</ManagementInstance><ManagementDB>{environmentSetting.mgmtDbName}</ManagementDB><ColorCode>{environmentSetting.colorCode}</ColorCode></EnvironmentDetail>");
            var htmlData = HtmlEmailHelper.GetNotificationHtmlTemplate(emailTemplate.emailFormat, alarm);

            BE.MonitoringDataList latestMonitoringData = B360Database.MonitoringDb.GetLatestMonitoringData(environmentSetting, alarm.AlarmId);
            // The global thresholds are the environment's global alarm's (the BizTalk group alarm); an environment
            // without one has none to merge.
            string globalAlarmId = B360Database.MonitoringDb.CheckAlarmExistorNot("BizTalk Group Alarm", environmentSetting.id);
            BE.MonitoringDataList globalTresholdMonitoringData = string.IsNullOrEmpty(globalAlarmId) ? null : B360Database.MonitoringDb.GetLatestMonitoringData(environmentSetting, globalAlarmId);

            if (globalTresholdMonitoringData != null)
            {
                // Global monitor data is merged into the alarm's own data only for group types the
                // alarm does not already have. Once one is added, the Any check finds it, so each
                // global item is added at most once.
                foreach (var monitorData in globalTresholdMonitoringData)
                {
                    foreach (MonitorGroup monitorGroup in monitorData.monitorGroupData.monitorGroups)
                    {
                        //Monitor status of not configured shouldn't be included
                        if (!monitorGroup.monitors.All(monitor => monitor.monitorStatus == MonitorStatus.NotConfigured))
                        {
                            if (!latestMonitoringData.Any(thresholdMonitor => thresholdMonitor.monitorGroupType.Equals(monitorData.monitorGroupType)))
                            {
                                latestMonitoringData.Add(monitorData);
                            }
                        }
                    }
                }
            }



            if (latestMonitoringData != null)
            {
                string monitoringDataValue = string.Empty;
                // The merged list is serialized as one XML fragment with UTF-8 encoding and no
                // namespace declarations, then placed directly after the environment section.
                monitoringDataValue = XmlSerializerHelper.SerializeUTF8Encoding(latestMonitoringData, new XmlSerializerNamespaces()).OuterXml;
                message.AppendLine($"{monitoringDataValue}");
            }

            string XmlMessagePath1 = string.Empty;

            BE.ProcessMonitorResults dataMonitoringAlertsToBeNotifiedExecutionResults = DatabaseHelper.GetProcessMonitoringAlertsToBeNotifiedExecutionResult(dBNotificationExecutionDetail.executionId);

            // The process monitoring section is written only when the execution has at least one
            // result. Otherwise the XML has no ProcessMonitoringResults element at all.
            if (dataMonitoringAlertsToBeNotifiedExecutionResults.Count > 0)
            {
                string MonitorGroupReportData = "";

                foreach (var monitoringResults in dataMonitoringAlertsToBeNotifiedExecutionResults)
                {
                    // Each result is serialized under the element name ProcessMonitorResult, and
                    // the results are concatenated in the order they are returned.
                    MonitorGroupReportData += XmlSerializerHelper.Serialize(monitoringResults, "ProcessMonitorResult").OuterXml;
                }
                XmlMessagePath1 += "<ProcessMonitoringResults>";
                XmlMessagePath1 += "<ProcessMonitoringExecution>";
                XmlMessagePath1 += "<QueryType>Process Monitoring</QueryType>" + "<MonitorGroupReport>" + MonitorGroupReportData + " </MonitorGroupReport> ";
                XmlMessagePath1 += "</ProcessMonitoringExecution>";
                XmlMessagePath1 += "</ProcessMonitoringResults>";
                message.AppendLine($"{XmlMessagePath1}");
            }


            string XmlMessagePath2 = string.Empty;

            BE.DataMonitorResults dataMonitoringAlertsToBeNotifiedExecutionResult = DatabaseHelper.GetDataMonitoringAlertsToBeNotifiedExecutionResults(dBNotificationExecutionDetail.executionId);

            // Each data monitoring result becomes its own DataMonitoringExecution element. Each
            // element holds the query type, its color code and the serialized result.
            if (dataMonitoringAlertsToBeNotifiedExecutionResult.Count > 0)
            {
                XmlMessagePath2 += "<DataMonitoringResults>";
                foreach (var DataMonitorResult in dataMonitoringAlertsToBeNotifiedExecutionResult)
                {
                    // The helper returns a two-item list: index 0 is the query type text and index
                    // 1 is the serialized result XML.
                    List<string> dataMonitorResult = GetDataMonitoringResult(dBNotificationExecutionDetail.executionId, DataMonitorResult);
                    XmlMessagePath2 += "<DataMonitoringExecution>";
                    // The color code is looked up from the query type text. A query type without a
                    // mapping throws here and ends the whole build.
                    XmlMessagePath2 = XmlMessagePath2 + "<QueryType>" + (dataMonitorResult[0]) + "</QueryType>" + "<ColorCode>" + (DataMonitorQuerytypeHtmlHeaderColorCode(dataMonitorResult[0])) + "</ColorCode>" + "<MonitorGroupReport>" + (dataMonitorResult[1]) + "</MonitorGroupReport> ";
                    XmlMessagePath2 += "</DataMonitoringExecution>";
                }
                XmlMessagePath2 += "</DataMonitoringResults>";
                message.AppendLine($"{XmlMessagePath2}");
            }

            message.Append("</EmailNotification>");

            var emailMessageBody = new NET.EmailMessageBody()
            {
                xmlData = SELVETRO.Plugin.Common.UtilityHelper.ValidateXMLData(message.ToString()),
                fromDisplayName = emailTemplate.emailFormat.fromDisplayName,
                fromEmailAddress = emailTemplate.emailFormat.fromEmailAddress,
                xslt = emailTemplate.templateContent,
                attachmentFolder = Path,
                maxAttachmentsSizeInMb = MaxAttachmentInMB,
                maxAttachments = MaxAttachmentCount,
                subject = subject,
                notificationType = Convert.ToString(notificationRequiredType)
            };

            // Both enums are converted by name: the business value is turned into a string and
            // parsed as the notifier enum. Enum.Parse throws if that name does not exist in the
            // notifier enum.
            NetSMTPSetting = new NET.SMTPSetting()
            {
                adminEmailAddress = SmtpSettings.adminEmailAddress,
                authentication = (NET.SMTPAuthentication)Enum.Parse(typeof(NET.SMTPAuthentication), Convert.ToString(SmtpSettings.authentication)),
                port = SmtpSettings.port,
                serverName = SmtpSettings.serverName,
                isDisabled = SmtpSettings.isDisabled,
                password = SmtpSettings.password,
                userName = SmtpSettings.userName,
                sslMode = (NET.SMTPSSLMode)Enum.Parse(typeof(NET.SMTPSSLMode), Convert.ToString(SmtpSettings.sslMode))
            };

            var EmailNotificationMessage = new EmailNotificationMessage()
            {
                emailAttachments = EmailAttachments,
                emailMessageBody = emailMessageBody,
                sMTPSetting = NetSMTPSetting
            };

            return EmailNotificationMessage;
        }

        /// <summary>
        /// Reads every public property of obj through reflection into a dictionary keyed by
        /// property name. Properties whose value is null are still added, with a null value, so the
        /// dictionary holds one entry for each property GetProperties returns.
        /// </summary>
        public static Dictionary<string, object> ObjectToDictionary(object obj)
        {
            Dictionary<String, object> dict = new Dictionary<String, object>();
            foreach (PropertyInfo prop in obj.GetType().GetProperties())
            {
                string propName = prop.Name;
                var val = obj.GetType().GetProperty(propName).GetValue(obj, null);
                if (val != null)
                {
                    dict.Add(propName, val);
                }
                else
                {
                    dict.Add(propName, null);
                }
            }

            return dict;
        }


        /// <summary>
        /// Normalizes the result's fromDate and toDate in place through Helper.ConvertToDateTime
        /// and Convert.ToString. Because of this, the object passed in keeps the converted strings
        /// after the call. It then returns a two-item list of the query type and the serialized
        /// result.
        /// </summary>
        private static List<string> GetDataMonitoringResult(string executionId, BE.DataMonitorResult dataMonitorResult)
        {
            List<string> dataMonitorResults = new List<string>();

            string dataMonitoringResult = string.Empty;
            string queryType = string.Empty;

            dataMonitorResult.fromDate = Convert.ToString(Helper.ConvertToDateTime(dataMonitorResult.fromDate));
            dataMonitorResult.toDate = Convert.ToString(Helper.ConvertToDateTime(dataMonitorResult.toDate));



            // The result is serialized under the element name DataMonitorResult after the dates
            // are rewritten, so the XML carries the converted date strings.
            dataMonitoringResult += XmlSerializerHelper.Serialize(dataMonitorResult, "DataMonitorResult").OuterXml;
            queryType += Convert.ToString(dataMonitorResult.queryType);


            dataMonitorResults.Add(queryType);
            dataMonitorResults.Add(dataMonitoringResult);
            return dataMonitorResults;
        }

        /// <summary>
        /// Maps a query type name to the color code written into the ColorCode element, matching
        /// the name exactly and case-sensitively. Any other name, including null, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string DataMonitorQuerytypeHtmlHeaderColorCode(string queryType)
        {
            switch (queryType)
            {
                case "MessageBoxQuery":
                    return "#F2F5A9";
                case "TrackingDataQuery":
                    return "#81DAF5";
                case "BAMQuery":
                    return "#81F7D8";
                case "ESBQuery":
                    return "#F5BCA9";
                case "EDIQuery":
                    return "#F5A9BC";
                case "LogicAppsQuery":
                    return "#55B5B1";
                case "EventLogQuery":
                    return "#47341D";
                default:
                    throw new ArgumentOutOfRangeException("queryType");
            }
        }


        /// <summary>
        /// Maps the notification type to the text that starts the subject. ProcessMonitoring and
        /// DataMonitoring share the same prefix, and a value with no case throws
        /// ArgumentOutOfRangeException.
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
                    return "DATA MONITORING alert";
                case IsNotificationRequiredType.DataMonitoring:
                    return "DATA MONITORING alert";
                case IsNotificationRequiredType.AutoCorrected:
                    return "AUTO CORRECTION alert";
                default:
                    throw new ArgumentOutOfRangeException("notificationRequiredType");
            }
        }
    }
}
